-- The tables every area shares (businesses, sites and their paths, employees, countries and
-- provinces, defaults), the procedures that Program and the shared helpers call, and their seed.
-- MariaDB dialect. Conventions for every schema file here:
--   * a GUID column or parameter is of type UUID (it reaches the program as a Guid);
--   * a flag the program casts to bool is BOOLEAN, an int it casts with (int) is INT (COUNT is
--     BIGINT in MariaDB: select it into an INT);
--   * a procedure's parameters are named as the program's (@ dropped); columns inside a procedure
--     are always qualified with their table's alias, since a bare name means the parameter.

CREATE TABLE Business (
    BusID INT NOT NULL PRIMARY KEY,
    BusName VARCHAR(50) NOT NULL,
    InvName VARCHAR(50) NULL
);

CREATE TABLE Site (
    ID INT NOT NULL PRIMARY KEY,
    SiteName VARCHAR(50) NOT NULL,
    WorldShip INT NOT NULL DEFAULT 0,
    TradeDirect INT NOT NULL DEFAULT 0,
    WorldEase INT NOT NULL DEFAULT 0,
    ShipFromCountry INT NOT NULL DEFAULT 1
);

CREATE TABLE SitePath (
    SiteID INT NOT NULL,
    PathType VARCHAR(50) NOT NULL,
    Path VARCHAR(1280) NOT NULL,
    PRIMARY KEY (SiteID, PathType)
);

CREATE TABLE Employee (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    GID UUID NOT NULL DEFAULT UUID(),
    Login VARCHAR(50) NOT NULL,
    EmpName VARCHAR(50) NOT NULL
);

CREATE TABLE Country (
    ID INT NOT NULL PRIMARY KEY,
    EN VARCHAR(50) NOT NULL,
    Code2 CHAR(2) NOT NULL,
    Code3 CHAR(3) NOT NULL
);

CREATE TABLE Province (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    CountryID INT NOT NULL,
    Prov VARCHAR(5) NOT NULL,
    ProvName VARCHAR(50) NOT NULL
);

CREATE TABLE Defaults (
    TypeID INT NOT NULL,
    Fld VARCHAR(50) NOT NULL,
    Val VARCHAR(255) NULL,
    PRIMARY KEY (TypeID, Fld)
);

DELIMITER //

CREATE PROCEDURE GetSiteByName(IN site_name VARCHAR(50))
BEGIN
    SELECT s.ID, s.SiteName, s.WorldShip, s.TradeDirect, s.WorldEase, s.ShipFromCountry
    FROM Site s WHERE s.SiteName = site_name;
END //

CREATE PROCEDURE GetSiteByID(IN site_id INT)
BEGIN
    SELECT s.ID, s.SiteName, s.WorldShip, s.TradeDirect, s.WorldEase, s.ShipFromCountry
    FROM Site s WHERE s.ID = site_id;
END //

CREATE PROCEDURE GetPathBySiteByID(IN site_id INT, IN path_type VARCHAR(50), OUT rtn_path VARCHAR(1280))
BEGIN
    SET rtn_path = (SELECT p.Path FROM SitePath p WHERE p.SiteID = site_id AND p.PathType = path_type);
END //

CREATE PROCEDURE GetEmployeeByLogin(IN login VARCHAR(50))
BEGIN
    SELECT e.ID, e.GID, e.EmpName FROM Employee e WHERE e.Login = login;
END //

CREATE PROCEDURE GetEmployeeList()
BEGIN
    SELECT e.GID, e.EmpName, e.ID FROM Employee e ORDER BY e.EmpName;
END //

CREATE PROCEDURE GetBusinesslst()
BEGIN
    SELECT b.BusID, b.BusName FROM Business b ORDER BY b.BusID;
END //

CREATE PROCEDURE GetCountrylst()
BEGIN
    SELECT c.ID, c.EN, c.Code2, c.Code3 FROM Country c ORDER BY c.ID;
END //

CREATE PROCEDURE GetCountryProvList()
BEGIN
    SELECT c.ID AS CountryID, p.ProvName, c.Code2 AS CountryCode, p.Prov, c.Code2, c.Code3, c.EN
    FROM Province p JOIN Country c ON c.ID = p.CountryID ORDER BY c.ID, p.Prov;
END //

CREATE PROCEDURE GetStateCode(IN state VARCHAR(50), OUT rtn_code VARCHAR(50))
BEGIN
    SET rtn_code = (SELECT p.Prov FROM Province p WHERE p.ProvName = TRIM(state) OR p.Prov = TRIM(state) LIMIT 1);
END //

CREATE PROCEDURE GetDefaultByFld(IN type INT, IN fld VARCHAR(50), OUT rtn_val VARCHAR(255))
BEGIN
    SET rtn_val = (SELECT d.Val FROM Defaults d WHERE d.TypeID = type AND d.Fld = fld);
END //

DELIMITER ;

INSERT INTO Business (BusID, BusName, InvName) VALUES
    (1, 'Solvano', 'Solvano'),
    (2, 'Greenleaf Outfitters', 'Greenleaf Outfitters');

INSERT INTO Site (ID, SiteName, WorldShip, TradeDirect, WorldEase, ShipFromCountry) VALUES
    (1, 'Sarnia', 1, 0, 0, 1);

INSERT INTO SitePath (SiteID, PathType, Path) VALUES
    (1, 'UPS Export', CONCAT(@files_root, '/UPS/UPSExport.xml')),
    (1, 'UPS XML Out', CONCAT(@files_root, '/UPS/UPSXmlOut.xml')),
    (1, 'UPS Track Out', CONCAT(@files_root, '/UPS/UPSTrackOut.csv')),
    (1, 'FedEx Export', CONCAT(@files_root, '/FedEx/FedExExport.csv')),
    (1, 'FedEx CSV Out', CONCAT(@files_root, '/FedEx/FedExOut.csv')),
    (1, 'UPS Log', CONCAT(@files_root, '/UPS/')),
    (1, 'UPS Import', CONCAT(@files_root, '/Import/Orders.csv'));

INSERT INTO Employee (Login, EmpName) VALUES (@os_user, 'Shipping Clerk');

INSERT INTO Country (ID, EN, Code2, Code3) VALUES
    (1, 'Canada', 'CA', 'CAN'),
    (2, 'United States', 'US', 'USA');

INSERT INTO Province (CountryID, Prov, ProvName) VALUES
    (1, 'AB', 'Alberta'), (1, 'BC', 'British Columbia'), (1, 'MB', 'Manitoba'), (1, 'NB', 'New Brunswick'),
    (1, 'NL', 'Newfoundland and Labrador'), (1, 'NS', 'Nova Scotia'), (1, 'NT', 'Northwest Territories'),
    (1, 'NU', 'Nunavut'), (1, 'ON', 'Ontario'), (1, 'PE', 'Prince Edward Island'), (1, 'QC', 'Quebec'),
    (1, 'SK', 'Saskatchewan'), (1, 'YT', 'Yukon'),
    (2, 'AL', 'Alabama'), (2, 'AK', 'Alaska'), (2, 'AZ', 'Arizona'), (2, 'AR', 'Arkansas'), (2, 'CA', 'California'),
    (2, 'CO', 'Colorado'), (2, 'CT', 'Connecticut'), (2, 'DE', 'Delaware'), (2, 'DC', 'District of Columbia'),
    (2, 'FL', 'Florida'), (2, 'GA', 'Georgia'), (2, 'HI', 'Hawaii'), (2, 'ID', 'Idaho'), (2, 'IL', 'Illinois'),
    (2, 'IN', 'Indiana'), (2, 'IA', 'Iowa'), (2, 'KS', 'Kansas'), (2, 'KY', 'Kentucky'), (2, 'LA', 'Louisiana'),
    (2, 'ME', 'Maine'), (2, 'MD', 'Maryland'), (2, 'MA', 'Massachusetts'), (2, 'MI', 'Michigan'),
    (2, 'MN', 'Minnesota'), (2, 'MS', 'Mississippi'), (2, 'MO', 'Missouri'), (2, 'MT', 'Montana'),
    (2, 'NE', 'Nebraska'), (2, 'NV', 'Nevada'), (2, 'NH', 'New Hampshire'), (2, 'NJ', 'New Jersey'),
    (2, 'NM', 'New Mexico'), (2, 'NY', 'New York'), (2, 'NC', 'North Carolina'), (2, 'ND', 'North Dakota'),
    (2, 'OH', 'Ohio'), (2, 'OK', 'Oklahoma'), (2, 'OR', 'Oregon'), (2, 'PA', 'Pennsylvania'),
    (2, 'RI', 'Rhode Island'), (2, 'SC', 'South Carolina'), (2, 'SD', 'South Dakota'), (2, 'TN', 'Tennessee'),
    (2, 'TX', 'Texas'), (2, 'UT', 'Utah'), (2, 'VT', 'Vermont'), (2, 'VA', 'Virginia'), (2, 'WA', 'Washington'),
    (2, 'WV', 'West Virginia'), (2, 'WI', 'Wisconsin'), (2, 'WY', 'Wyoming');
