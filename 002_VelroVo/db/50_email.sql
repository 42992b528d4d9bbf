-- E-mail and PDF orders (frmEmailOrders): the NetSuite codes of products and of their alternate
-- (PDF) part numbers, the customer code look-up, the postal-code check and the PDF companies.
-- The product, alternate-name, charge-code, customer and address tables are in 02_orders.sql.

CREATE TABLE IF NOT EXISTS PostCode (
    PostCode VARCHAR(10) NOT NULL PRIMARY KEY,
    City VARCHAR(50) NOT NULL,
    Prov VARCHAR(2) NOT NULL,
    CountryID INT NOT NULL
);

DELIMITER //

-- The product's NetSuite item id and its handling charge (code and NetSuite id) for the business.
CREATE OR REPLACE PROCEDURE GetNSProdCodes(IN bus_id INT, IN prod_code VARCHAR(20), OUT chrg_code VARCHAR(20),
    OUT ns_id INT, OUT chrg_ns_id INT)
BEGIN
    -- An unknown product gives NULL ids; a known one 0 for an id it lacks.
    IF EXISTS (SELECT 1 FROM Product p WHERE p.BusID = bus_id AND p.PCode = prod_code) THEN
        SET ns_id = COALESCE((SELECT p.NS_ID FROM Product p WHERE p.BusID = bus_id AND p.PCode = prod_code LIMIT 1), 0);
        SET chrg_code = (SELECT n.ChrgCode FROM Product p JOIN NSChargeCode n ON n.NSCodeID = p.ChargeCodeID
            WHERE p.BusID = bus_id AND p.PCode = prod_code LIMIT 1);
        SET chrg_ns_id = IF(chrg_code REGEXP '^[0-9]+$', CAST(chrg_code AS INT), 0);
    END IF;
END //

-- The customer code of the business that a code or a customer name stands for; NULL if none.
CREATE OR REPLACE PROCEDURE GetCustIDLookUp(IN CustCode VARCHAR(50), IN BusID INT, OUT CustID VARCHAR(50))
BEGIN
    SET CustID = (SELECT c.CustCode FROM Customer c
        WHERE c.BusID = BusID AND (c.CustCode = CustCode OR c.CustName = CustCode) LIMIT 1);
END //

-- City, province and two-letter country of a postal code; NULL for each when the code is unknown.
CREATE OR REPLACE PROCEDURE VerifyPostCodeCityCountry(IN PostCode VARCHAR(20), INOUT City VARCHAR(50),
    INOUT Prov VARCHAR(50), OUT CntryCode2 VARCHAR(2))
BEGIN
    DECLARE pc VARCHAR(20) DEFAULT UPPER(REPLACE(TRIM(PostCode), ' ', ''));
    SET City = (SELECT z.City FROM PostCode z WHERE z.PostCode = pc);
    SET Prov = (SELECT z.Prov FROM PostCode z WHERE z.PostCode = pc);
    SET CntryCode2 = (SELECT c.Code2 FROM PostCode z JOIN Country c ON c.ID = z.CountryID WHERE z.PostCode = pc);
END //

-- Our product (code, name) and its NetSuite item and charge ids for a PDF part number and colour.
CREATE OR REPLACE PROCEDURE GetPDFProdNSCodes(IN part_num VARCHAR(50), IN color VARCHAR(3), OUT p_code VARCHAR(20),
    OUT p_name VARCHAR(40), OUT ns_id VARCHAR(20), OUT chrg_code VARCHAR(20))
BEGIN
    DECLARE alt UUID DEFAULT (SELECT a.ID FROM ProdAltName a WHERE a.PartNum = part_num AND a.Colour = color LIMIT 1);
    SET p_code = (SELECT p.PCode FROM ProdAltName a JOIN Product p ON p.ID = a.ProdID WHERE a.ID = alt);
    SET p_name = (SELECT p.PName FROM ProdAltName a JOIN Product p ON p.ID = a.ProdID WHERE a.ID = alt);
    SET ns_id = (SELECT CAST(a.NS_ID AS CHAR) FROM ProdAltName a WHERE a.ID = alt);
    SET chrg_code = (SELECT n.ChrgCode FROM ProdAltName a JOIN NSChargeCode n ON n.NSCodeID = a.ChrgCode WHERE a.ID = alt);
END //

-- Every PDF part number there is (the return orders' product text is searched for each).
CREATE OR REPLACE PROCEDURE GetPDFGardenerProdCodesList()
BEGIN
    SELECT DISTINCT a.PartNum FROM ProdAltName a ORDER BY a.PartNum;
END //

-- The companies PDF orders come for: ID and "name, city".
CREATE OR REPLACE PROCEDURE GetPDFCoList()
BEGIN
    SELECT c.ID, CONCAT(c.CustName, ', ', COALESCE(ad.City, '')) AS CoName
    FROM Customer c LEFT JOIN Address ad ON ad.ID = c.AddID ORDER BY c.CustName;
END //

DELIMITER ;

INSERT INTO PostCode (PostCode, City, Prov, CountryID) VALUES
    ('98101', 'SEATTLE', 'WA', 2), ('97201', 'PORTLAND', 'OR', 2), ('90210', 'BEVERLY HILLS', 'CA', 2),
    ('10001', 'NEW YORK', 'NY', 2), ('60601', 'CHICAGO', 'IL', 2), ('T5J0N3', 'EDMONTON', 'AB', 1),
    ('V6B1A1', 'VANCOUVER', 'BC', 1), ('M5V2T6', 'TORONTO', 'ON', 1);
