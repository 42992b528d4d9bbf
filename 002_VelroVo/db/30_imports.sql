-- Imports: the import/export specs (frmImpExpSpecs, and the layouts frmImpOrders,
-- frmImpUPSTrackingNo and frmImpUPSInv read), what a product ships as per delivery mode,
-- imported UPS tracking numbers and UPS invoice lines (the order tables an order file fills and
-- the products an order line is checked against are in 02_orders.sql). Conventions: see
-- 01_shared.sql.

CREATE TABLE IF NOT EXISTS ImpExpSpecType (
    ID INT NOT NULL PRIMARY KEY,
    Name VARCHAR(50) NOT NULL
);

-- A spec item's DataType is a System.Data.SqlDbType code.
CREATE TABLE IF NOT EXISTS ImpExpSpecItemsDataType (
    ID INT NOT NULL PRIMARY KEY,
    Name VARCHAR(50) NOT NULL
);

CREATE TABLE IF NOT EXISTS ImpExpSpec (
    SpecID INT NOT NULL PRIMARY KEY,
    SpecName VARCHAR(50) NOT NULL,
    SpecType INT NOT NULL,
    dtmFormat VARCHAR(30) NULL,
    DateDelim VARCHAR(1) NULL,
    DateFourDigitYear BOOLEAN NOT NULL DEFAULT 1,
    DateLeadingZeros BOOLEAN NOT NULL DEFAULT 1,
    DateOrder VARCHAR(3) NULL,
    DecimalPoint VARCHAR(1) NULL,
    FieldSeparator VARCHAR(1) NULL,
    FileType VARCHAR(10) NULL,
    StartRow INT NOT NULL DEFAULT 0,
    TextDelim VARCHAR(1) NULL,
    TimeDelim VARCHAR(1) NULL
);

-- One row per field of a spec's file, Start being its position in the line (1 = first).
CREATE TABLE IF NOT EXISTS ImpExpSpecItems (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    SpecID INT NOT NULL,
    Start INT NOT NULL,
    DataType INT NOT NULL,
    FieldName VARCHAR(50) NOT NULL,
    ImportFieldName VARCHAR(50) NULL,
    SkipColumn BOOLEAN NOT NULL DEFAULT 0,
    Edit INT NOT NULL DEFAULT 0,
    Width INT NOT NULL DEFAULT 0,
    UNIQUE KEY (SpecID, Start)
);

-- What a product ships as by one delivery mode to one country (package surcharge, billable weight).
CREATE TABLE IF NOT EXISTS ProdDelMode (
    ProdID UUID NOT NULL,
    DelMode INT NOT NULL,
    Country INT NOT NULL,
    PkgSurChg INT NOT NULL DEFAULT 0,
    BillableWt DECIMAL(18,4) NOT NULL DEFAULT 0,
    PRIMARY KEY (ProdID, DelMode, Country)
);

-- Tracking numbers imported from UPS files (frmImpUPSTrackingNo).
CREATE TABLE IF NOT EXISTS UPSTrackingNo (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BusID INT NOT NULL,
    OrdID INT NULL,
    ProdCode VARCHAR(40) NULL,
    LeadTrackingNo VARCHAR(25) NULL,
    TrackingNo VARCHAR(25) NOT NULL,
    LastModBy INT NULL,
    LastModDate DATETIME NULL,
    KEY (TrackingNo)
);

-- Charge lines of UPS invoices (frmImpUPSInv).
CREATE TABLE IF NOT EXISTS UPSInvoice (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    InvoiceNo VARCHAR(20) NOT NULL,
    InvoiceDate DATETIME NULL,
    AccountNo VARCHAR(10) NULL,
    TrackingNo VARCHAR(25) NULL,
    Reference VARCHAR(40) NULL,
    ChargeDesc VARCHAR(50) NULL,
    BilledWt DECIMAL(18,2) NULL,
    NetAmt DECIMAL(18,2) NULL,
    LastModBy INT NULL,
    LastModDate DATETIME NULL
);

DELIMITER //

-- The order-file specs frmImpOrders offers (type 1).
CREATE OR REPLACE PROCEDURE GetImpExpListBySpecID()
BEGIN
    SELECT s.SpecName, s.SpecID FROM ImpExpSpec s WHERE s.SpecType = 1 ORDER BY s.SpecID;
END //

-- Read by position: [3] DataType, [4] FieldName, [6] SkipColumn, [8] Width.
CREATE OR REPLACE PROCEDURE GetImpExpItemsBySpecID(IN SpecID INT)
BEGIN
    SELECT i.ID, i.SpecID, i.Start, i.DataType, i.FieldName, i.ImportFieldName, i.SkipColumn, i.Edit, i.Width
    FROM ImpExpSpecItems i WHERE i.SpecID = SpecID ORDER BY i.Start;
END //

CREATE OR REPLACE PROCEDURE GetImpExpSpecLst()
BEGIN
    SELECT s.SpecID, s.SpecName FROM ImpExpSpec s ORDER BY s.SpecID;
END //

CREATE OR REPLACE PROCEDURE GetImpExpSpecTypeLst()
BEGIN
    SELECT t.ID, t.Name FROM ImpExpSpecType t ORDER BY t.ID;
END //

CREATE OR REPLACE PROCEDURE GetImpExpSpecItemsDataTypeLst()
BEGIN
    SELECT d.ID, d.Name FROM ImpExpSpecItemsDataType d ORDER BY d.Name;
END //

CREATE OR REPLACE PROCEDURE GetImpExpSpecBySpecID(IN SpecID INT)
BEGIN
    SELECT s.SpecID, s.SpecName, s.SpecType, s.dtmFormat, s.DateDelim, s.DateFourDigitYear, s.DateLeadingZeros,
        s.DateOrder, s.DecimalPoint, s.FieldSeparator, s.FileType, s.StartRow, s.TextDelim, s.TimeDelim
    FROM ImpExpSpec s WHERE s.SpecID = SpecID;
END //

CREATE OR REPLACE PROCEDURE GetImpExpSpecItemsBySpecID(IN SpecID INT)
BEGIN
    SELECT i.ID, i.DataType, i.FieldName, i.Start, i.Width, i.ImportFieldName, i.Edit
    FROM ImpExpSpecItems i WHERE i.SpecID = SpecID ORDER BY i.Start;
END //

CREATE OR REPLACE PROCEDURE GetBusIDByBusName(IN BusName VARCHAR(50), INOUT rtnVar INT)
BEGIN
    SET rtnVar = COALESCE((SELECT b.BusID FROM Business b WHERE b.BusName = TRIM(BusName) LIMIT 1), 0);
END //

CREATE OR REPLACE PROCEDURE GetCountryByProv(IN Prov VARCHAR(20))
BEGIN
    SELECT p.CountryID, c.Code2 FROM Province p JOIN Country c ON c.ID = p.CountryID WHERE p.Prov = TRIM(Prov);
END //

-- The country a postal code's form belongs to (A1A 1A1: Canada, 12345[-6789]: the US), with the
-- city and province of a known address of that code. No rows for any other form.
CREATE OR REPLACE PROCEDURE GetCountryCityProvByPostalCodeCountry(IN PostalCode VARCHAR(20), IN Country INT)
BEGIN
    DECLARE pc VARCHAR(20) DEFAULT UPPER(TRIM(PostalCode));
    DECLARE ctry INT DEFAULT CASE
        WHEN pc REGEXP '^[A-Z][0-9][A-Z] ?[0-9][A-Z][0-9]$' THEN 1
        WHEN pc REGEXP '^[0-9]{5}(-?[0-9]{4})?$' THEN 2 END;
    SELECT ctry AS CountryID,
        (SELECT a.City FROM Address a WHERE a.PostalCode = pc AND a.Country = ctry LIMIT 1) AS City,
        (SELECT a.Prov FROM Address a WHERE a.PostalCode = pc AND a.Country = ctry LIMIT 1) AS Prov
    FROM DUAL WHERE ctry IS NOT NULL AND (Country IS NULL OR Country = ctry);
END //

CREATE OR REPLACE PROCEDURE GetCountryByPCode(IN PCode VARCHAR(20))
BEGIN
    DECLARE pc VARCHAR(20) DEFAULT UPPER(TRIM(PCode));
    SELECT c.ID AS DestCountry, c.Code2 FROM Country c
    WHERE (c.ID = 1 AND pc REGEXP '^[A-Z][0-9][A-Z] ?[0-9][A-Z][0-9]$')
       OR (c.ID = 2 AND pc REGEXP '^[0-9]{5}(-?[0-9]{4})?$');
END //

CREATE OR REPLACE PROCEDURE GetProductInfoByDelModeCountryID(IN PCode VARCHAR(20), IN DelMode INT, IN Country INT)
BEGIN
    SELECT p.ID AS ProdID, p.PCode, d.PkgSurChg, d.BillableWt, p.Weight, 1 AS Qty
    FROM Product p JOIN ProdDelMode d ON d.ProdID = p.ID
    WHERE p.PCode = PCode AND d.DelMode = DelMode AND d.Country = Country;
END //

-- @ID is the empty GUID when the business has no product of that code.
CREATE OR REPLACE PROCEDURE VerifyProductByPCodeBusID(IN PCode VARCHAR(50), IN BusID INT, OUT ID UUID)
BEGIN
    SET ID = COALESCE((SELECT p.ID FROM Product p WHERE p.PCode = PCode AND p.BusID = BusID LIMIT 1),
        '00000000-0000-0000-0000-000000000000');
END //

-- Finds the address by street, postal code and country, or adds it; gives its int and GUID keys.
CREATE OR REPLACE PROCEDURE InsAddress(IN add_bit INT, IN is_resid BOOLEAN, IN adrs1 VARCHAR(80), IN adrs2 VARCHAR(80),
    IN city VARCHAR(50), IN prov VARCHAR(50), IN country INT, IN postal_code VARCHAR(50), IN phone VARCHAR(30),
    IN fax VARCHAR(30), IN e_mail VARCHAR(255), IN verified BOOLEAN, IN last_mod_by INT, OUT add_id INT, OUT id UUID)
BEGIN
    SET id = (SELECT a.ID FROM Address a
        WHERE a.Address1 = COALESCE(adrs1, '') AND a.PostalCode <=> postal_code AND a.Country <=> country LIMIT 1);
    IF id IS NULL THEN
        SET id = UUID();
        INSERT INTO Address (ID, AddBit, Residential, Address1, Address2, City, Prov, Country, PostalCode, Phone, Fax, Email,
            Verified, LastModBy, LastModDate)
        VALUES (id, COALESCE(add_bit, 0), COALESCE(is_resid, 0), COALESCE(adrs1, ''), COALESCE(adrs2, ''), city, prov, country,
            postal_code, phone, fax, e_mail, COALESCE(verified, 0), last_mod_by, NOW());
    END IF;
    SET add_id = (SELECT a.AddID FROM Address a WHERE a.ID = id);
END //

-- Finds the customer of that business, name, address and ordering party, or adds it.
CREATE OR REPLACE PROCEDURE InsCustomer(IN bus_id INT, IN cust_name VARCHAR(80), IN add_id UUID, IN add_bit INT,
    IN cust_bit INT, IN ord_party_id UUID, IN ship_notes VARCHAR(1000), IN notes VARCHAR(2000), IN cur VARCHAR(3),
    IN ir_num VARCHAR(20), IN last_mod_by INT, OUT id UUID)
BEGIN
    SET id = (SELECT c.ID FROM Customer c WHERE c.BusID = bus_id AND c.CustName = COALESCE(cust_name, '')
        AND c.AddID <=> add_id AND c.OrderPartyID <=> ord_party_id LIMIT 1);
    IF id IS NULL THEN
        SET id = UUID();
        INSERT INTO Customer (ID, BusID, CustName, AddID, AddressBit, CustBit, OrderPartyID, ShipNotes, Notes, Cur, IRNumber,
            LastModBy, LastModDate)
        VALUES (id, bus_id, COALESCE(cust_name, ''), add_id, COALESCE(add_bit, 0), COALESCE(cust_bit, 0), ord_party_id,
            ship_notes, notes, cur, ir_num, last_mod_by, NOW());
    END IF;
END //

-- Adds the order. One of the same number and business already there is replaced (with its items)
-- when del_existing is set; otherwise nothing is added and RETURN_VALUE is 1.
CREATE OR REPLACE PROCEDURE InsOrd(OUT RETURN_VALUE INT, IN ord_id INT, IN bus_id INT, IN add_id UUID, IN ship_via INT,
    IN del_mode INT, IN express BOOLEAN, IN service_lvl INT, IN ord_party_id UUID, IN ship_to_id UUID,
    IN po_number VARCHAR(25), IN amt DECIMAL(18,4), IN cur VARCHAR(3), IN ship_notes VARCHAR(512), IN email VARCHAR(50),
    IN attn VARCHAR(50), IN ord_date DATETIME, IN ship_date DATETIME, IN carrier_acct_no VARCHAR(20),
    IN service_type VARCHAR(50), IN last_mod_by INT, IN del_existing BOOLEAN, OUT id UUID)
BEGIN
    SET RETURN_VALUE = 0;
    SET id = NULL;
    IF EXISTS (SELECT 1 FROM Ord o WHERE o.OrderID = ord_id AND o.BusID = bus_id) THEN
        IF COALESCE(del_existing, 0) = 0 THEN
            SET RETURN_VALUE = 1;
        ELSE
            DELETE i FROM OrdItems i JOIN Ord o ON o.ID = i.OrdID WHERE o.OrderID = ord_id AND o.BusID = bus_id;
            DELETE o FROM Ord o WHERE o.OrderID = ord_id AND o.BusID = bus_id;
        END IF;
    END IF;
    IF RETURN_VALUE = 0 THEN
        SET id = UUID();
        INSERT INTO Ord (ID, OrderID, BusID, AddID, ShipVia, DelMode, Express, ServiceLevel, OrderPartyID, ShipToID, PONumber,
            Amount, Cur, ShipNotes, Email, Attention, OrderDate, ShipDate, CarrierAcctNo, ServiceType, LastModBy, LastModDate)
        VALUES (id, ord_id, bus_id, add_id, ship_via, del_mode, COALESCE(express, 0), service_lvl, ord_party_id, ship_to_id,
            po_number, COALESCE(amt, 0), cur, ship_notes, email, attn, ord_date, ship_date, carrier_acct_no, service_type,
            last_mod_by, NOW());
    END IF;
END //

CREATE OR REPLACE PROCEDURE InsOrdItem(IN ord_id UUID, IN qty INT, IN prod_id UUID, IN amt DECIMAL(18,4), IN notes VARCHAR(50),
    IN pkg_sur_chg INT, IN sort INT, IN last_mod_by INT, OUT id UUID)
BEGIN
    SET id = UUID();
    INSERT INTO OrdItems (ID, OrdID, Qty, ProdID, Amount, Notes, PkgSurChg, Sort, LastModBy, LastModDate)
    VALUES (id, ord_id, COALESCE(qty, 1), prod_id, COALESCE(amt, 0), notes, COALESCE(pkg_sur_chg, 0), COALESCE(sort, 1),
        last_mod_by, NOW());
END //

-- How many times the tracking number is stored already (0: new).
CREATE OR REPLACE PROCEDURE GetUPSTrackingNoByTrackingNo(IN TrackingNo VARCHAR(40), OUT rtnVar INT)
BEGIN
    SELECT COUNT(*) INTO rtnVar FROM UPSTrackingNo t WHERE t.TrackingNo = TrackingNo;
END //

CREATE OR REPLACE PROCEDURE InsUPSTrackingNo(IN BusID INT, IN OrdID INT, IN ProdCode VARCHAR(40), IN LeadTrackingNo VARCHAR(25),
    IN TrackingNo VARCHAR(25), IN LastModBy INT, IN LastModDate DATETIME, OUT rtnID INT)
BEGIN
    INSERT INTO UPSTrackingNo (BusID, OrdID, ProdCode, LeadTrackingNo, TrackingNo, LastModBy, LastModDate)
    VALUES (BusID, OrdID, ProdCode, LeadTrackingNo, TrackingNo, LastModBy, COALESCE(LastModDate, NOW()));
    SET rtnID = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE InsUPSInvoice(IN InvoiceNo VARCHAR(20), IN InvoiceDate DATETIME, IN AccountNo VARCHAR(10),
    IN TrackingNo VARCHAR(25), IN Reference VARCHAR(40), IN ChargeDesc VARCHAR(50), IN BilledWt DECIMAL(18,2),
    IN NetAmt DECIMAL(18,2), IN LastModBy INT, IN LastModDate DATETIME, OUT rtnID INT)
BEGIN
    INSERT INTO UPSInvoice (InvoiceNo, InvoiceDate, AccountNo, TrackingNo, Reference, ChargeDesc, BilledWt, NetAmt,
        LastModBy, LastModDate)
    VALUES (InvoiceNo, InvoiceDate, AccountNo, TrackingNo, Reference, ChargeDesc, BilledWt, NetAmt, LastModBy,
        COALESCE(LastModDate, NOW()));
    SET rtnID = LAST_INSERT_ID();
END //

DELIMITER ;

INSERT INTO ImpExpSpecType (ID, Name) VALUES
    (1, 'Order Import'), (2, 'Tracking Number Import'), (3, 'UPS Invoice Import');

INSERT INTO ImpExpSpecItemsDataType (ID, Name) VALUES
    (2, 'Bit'), (4, 'DateTime'), (5, 'Decimal'), (6, 'Float'), (8, 'Int'), (16, 'SmallInt'), (22, 'VarChar');

-- StartRow: the zero-based line holding the column titles.
INSERT INTO ImpExpSpec (SpecID, SpecName, SpecType, dtmFormat, DateDelim, DateFourDigitYear, DateLeadingZeros, DateOrder,
    DecimalPoint, FieldSeparator, FileType, StartRow, TextDelim, TimeDelim) VALUES
    (2, 'NetSuite Orders', 1, 'yyyy-MM-dd', '-', 1, 1, 'YMD', '.', ',', 'CSV', 1, '"', ':'),
    (6, 'UPS WorldShip Tracking Numbers', 2, 'yyyyMMdd', '', 1, 1, 'YMD', '.', ',', 'CSV', 0, '"', ':'),
    (7, 'UPS Shipment Tracking Numbers', 2, 'yyyyMMdd', '', 1, 1, 'YMD', '.', ',', 'CSV', 0, '"', ':'),
    (11, 'NetSuite Orders (Ship To Only)', 1, 'yyyy-MM-dd', '-', 1, 1, 'YMD', '.', ',', 'CSV', 1, '"', ':'),
    (12, 'UPS Invoice', 3, 'yyyy-MM-dd', '-', 1, 1, 'YMD', '.', ',', 'CSV', 0, '"', ':');

-- The order files' last field is never read (frmImpOrders reads all fields but the last), so
-- their layouts end with the file's skipped InternalID field.
INSERT INTO ImpExpSpecItems (SpecID, Start, DataType, FieldName, SkipColumn, Width) VALUES
    (2, 1, 8, 'ID', 0, 0), (2, 2, 8, 'BusID', 0, 0), (2, 3, 22, 'ProdID', 0, 20),
    (2, 4, 22, 'CompanyName', 0, 80), (2, 5, 22, 'ShipTo', 0, 80), (2, 6, 22, 'Address1', 0, 80),
    (2, 7, 22, 'Address2', 0, 80), (2, 8, 22, 'City', 0, 50), (2, 9, 22, 'Prov', 0, 50),
    (2, 10, 22, 'PCode', 0, 20), (2, 11, 22, 'Country', 0, 50), (2, 12, 22, 'OPAddress1', 0, 80),
    (2, 13, 22, 'OPAddress2', 0, 80), (2, 14, 22, 'OPCity', 0, 50), (2, 15, 22, 'OPProv', 0, 50),
    (2, 16, 22, 'OPPCode', 0, 20), (2, 17, 22, 'OPCountry', 0, 50), (2, 18, 22, 'Residential', 0, 20),
    (2, 19, 22, 'Phone', 0, 30), (2, 20, 22, 'Email', 0, 255), (2, 21, 22, 'ShipNotes', 0, 1000),
    (2, 22, 22, 'BaseCurrency', 0, 5), (2, 23, 22, 'IRNumber', 0, 20), (2, 24, 22, 'ShipVia', 0, 50),
    (2, 25, 22, 'PONumber', 0, 50), (2, 26, 5, 'Amount', 0, 0), (2, 27, 22, 'Attention', 0, 100),
    (2, 28, 4, 'ShipDate', 0, 0), (2, 29, 22, 'CarrerAcctNo', 0, 20), (2, 30, 8, 'Quantity', 0, 0),
    (2, 31, 22, 'InternalID', 1, 20),
    (11, 1, 8, 'ID', 0, 0), (11, 2, 22, 'ProdID', 0, 20), (11, 3, 22, 'Name', 0, 80),
    (11, 4, 22, 'Address1', 0, 80), (11, 5, 22, 'Address2', 0, 80), (11, 6, 22, 'City', 0, 50),
    (11, 7, 22, 'Prov', 0, 50), (11, 8, 22, 'PCode', 0, 20), (11, 9, 22, 'OPAddress1', 0, 80),
    (11, 10, 22, 'OPPCode', 0, 20), (11, 11, 22, 'Phone', 0, 30), (11, 12, 22, 'Email', 0, 255),
    (11, 13, 22, 'ShipNotes', 0, 1000), (11, 14, 22, 'ShipVia', 0, 50), (11, 15, 22, 'PONumber', 0, 50),
    (11, 16, 5, 'Amount', 0, 0), (11, 17, 22, 'Attention', 0, 100), (11, 18, 4, 'ShipDate', 0, 0),
    (11, 19, 22, 'CarrerAcctNo', 0, 20), (11, 20, 8, 'Quantity', 0, 0), (11, 21, 22, 'InternalID', 1, 20),
    (6, 1, 22, 'ShipmentInformationLeadTrackingNumber', 0, 25), (6, 2, 22, 'PackageTrackingNumber', 0, 25),
    (6, 3, 22, 'ShipmentInformationVoidIndicator', 0, 1), (6, 4, 22, 'ShipToCompanyOrName', 1, 35),
    (6, 5, 8, 'PackageReference3', 0, 0), (6, 6, 22, 'PackageReference4', 0, 40),
    (7, 1, 22, 'SHIPDATE', 1, 8), (7, 2, 22, 'TRACK_NO', 0, 25), (7, 3, 22, 'LEAD_TRACK_NO', 0, 25),
    (7, 4, 22, 'Invoice_NO', 0, 20), (7, 5, 5, 'WEIGHT', 1, 0),
    (12, 1, 4, 'InvoiceDate', 0, 0), (12, 2, 22, 'InvoiceNumber', 0, 20), (12, 3, 22, 'AccountNumber', 0, 10),
    (12, 4, 22, 'ReceiverName', 1, 35), (12, 5, 22, 'TrackingNumber', 0, 25), (12, 6, 22, 'Reference1', 0, 40),
    (12, 7, 22, 'ChargeDescription', 0, 50), (12, 8, 5, 'BilledWeight', 0, 0), (12, 9, 5, 'NetAmount', 0, 0);
