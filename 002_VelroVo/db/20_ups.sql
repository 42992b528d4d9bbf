-- UPS Scan (frmUPSScan, frmOrdEdit, frmMissingData): the ship-from data of each site and business,
-- the tracking numbers, and the procedures the scan form and its dialogs call (the order tables
-- are in 02_orders.sql). Conventions: see 01_shared.sql.

-- A tracking number per shipped package, on the order line it belongs to.
CREATE TABLE IF NOT EXISTS Tracking (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);
ALTER TABLE Tracking
    ADD COLUMN IF NOT EXISTS OrdItemsID UUID NOT NULL,
    ADD COLUMN IF NOT EXISTS TrackingNo VARCHAR(25) NOT NULL,
    ADD COLUMN IF NOT EXISTS ShipVia INT NULL,
    ADD COLUMN IF NOT EXISTS ServiceType VARCHAR(20) NULL,
    ADD COLUMN IF NOT EXISTS ShipFrom VARCHAR(25) NULL,
    ADD COLUMN IF NOT EXISTS ThirdParty VARCHAR(25) NULL,
    ADD COLUMN IF NOT EXISTS PublishRate DECIMAL(18,4) NULL,
    ADD COLUMN IF NOT EXISTS AreaSurChg DECIMAL(18,4) NULL,
    ADD COLUMN IF NOT EXISTS CreateDate DATETIME NULL,
    ADD COLUMN IF NOT EXISTS LastModDate DATETIME NULL,
    ADD COLUMN IF NOT EXISTS LastModBy INT NULL,
    ADD UNIQUE INDEX IF NOT EXISTS UX_Tracking_TrackingNo (TrackingNo);

-- Where a site ships each business's parcels from, with the carrier accounts.
CREATE TABLE IF NOT EXISTS ShipFrom (
    SiteID INT NOT NULL,
    BusID INT NOT NULL,
    ShipFromName VARCHAR(80) NOT NULL,
    ShipFromContact VARCHAR(50) NULL,
    ShipFromAddress1 VARCHAR(80) NULL,
    ShipFromAddress2 VARCHAR(80) NULL,
    ShipFromCity VARCHAR(50) NULL,
    ShipFromProv VARCHAR(50) NULL,
    ShipFromPCode VARCHAR(20) NULL,
    ShipFromCountry INT NOT NULL DEFAULT 1,
    ShipFromPhone VARCHAR(30) NULL,
    ShipFromFax VARCHAR(30) NULL,
    ShipFromEmail VARCHAR(255) NULL,
    ShipFromTaxID VARCHAR(30) NULL,
    ShipFromCustID VARCHAR(25) NULL,
    ShipFromAcctNo VARCHAR(25) NULL,
    ShipFromUPSAcctNo VARCHAR(25) NULL,
    ShipFromBrokerCode VARCHAR(25) NULL,
    PRIMARY KEY (SiteID, BusID)
);

-- Delivery modes (Ord.DelMode): 2 UPS Connect, 3 UPS Ground (OrderPro CSV), 4 UPS WorldShip (XML),
-- 8 FedEx (CSV).
CREATE TABLE IF NOT EXISTS DelMode (
    ID INT NOT NULL PRIMARY KEY,
    DelModeName VARCHAR(50) NOT NULL
);

DELIMITER //

-- The order header for a carrier export: ship-to, ship-from (site and business), bill-to (the
-- ordering party) and, when the order carries a carrier account, the third party billed.
CREATE OR REPLACE PROCEDURE GetOrdersHByID(IN ord_num INT, IN BusID INT, IN site_id INT)
BEGIN
    SELECT o.OrderID, o.DelMode, o.PONumber, o.Amount, o.Cur, o.ServiceType,
        (SELECT SUM(i.Amount) FROM OrdItems i WHERE i.OrdID = o.ID) AS InvoiceLineTotal,
        (SELECT MIN(p.Description) FROM OrdItems i JOIN Product p ON p.ID = i.ProdID WHERE i.OrdID = o.ID) AS DescriptionOfGoods,
        st.CustName AS ShipToName, o.Attention AS ShipToAttention, sa.Address1 AS ShipToAddress1, sa.Address2 AS ShipToAddress2,
        sa.City AS ShipToCity, sa.Prov AS ShipToProv, sa.PostalCode AS ShipToPostalCode, sc.Code2 AS ShipToCountry,
        sa.Country AS ShipToCountryID, sa.Phone AS ShipToPhone, COALESCE(o.Email, sa.Email) AS ShipToEmail,
        '' AS ShipToTaxID, IF(sa.Residential, '1', '') AS ResidentialIndicator,
        sf.ShipFromName, sf.ShipFromContact, sf.ShipFromAddress1, sf.ShipFromAddress2, sf.ShipFromCity, sf.ShipFromProv,
        sf.ShipFromPCode, fc.Code2 AS ShipFromCountryCode, sf.ShipFromPhone, sf.ShipFromFax, sf.ShipFromEmail,
        sf.ShipFromTaxID, sf.ShipFromCustID, sf.ShipFromAcctNo, sf.ShipFromUPSAcctNo, sf.ShipFromBrokerCode,
        sf.ShipFromCustID AS ClientID,
        op.CustName AS BillToName, oa.Address1 AS BillToAddress1, oa.Address2 AS BillToAddress2, oa.City AS BillToCity,
        oa.Prov AS BillToProv, oa.PostalCode AS BillToPostalCode, bc.Code2 AS BillToCountry, oa.Country AS BillToCountryID,
        op.IRNumber AS IRNumber,
        IF(COALESCE(o.CarrierAcctNo, '') = '', 'PP', 'TP') AS BillingOption,
        IF(COALESCE(o.CarrierAcctNo, '') = '', 'Shipper', 'Third Party') AS BillDutyTaxTo,
        COALESCE(o.CarrierAcctNo, '') AS Party3rdUpsAcctNo, COALESCE(o.CarrierAcctNo, '') AS Party3rdCustID,
        IF(COALESCE(o.CarrierAcctNo, '') = '', '', op.CustName) AS Party3rdName,
        IF(COALESCE(o.CarrierAcctNo, '') = '', '', o.Attention) AS Party3rdAttention,
        IF(COALESCE(o.CarrierAcctNo, '') = '', '', oa.Address1) AS Party3rdAddress1,
        IF(COALESCE(o.CarrierAcctNo, '') = '', '', oa.Address2) AS Party3rdAddress2,
        IF(COALESCE(o.CarrierAcctNo, '') = '', '', oa.City) AS Party3rdCity,
        IF(COALESCE(o.CarrierAcctNo, '') = '', '', oa.Prov) AS Party3rdProv,
        IF(COALESCE(o.CarrierAcctNo, '') = '', '', oa.PostalCode) AS Party3rdPCode,
        IF(COALESCE(o.CarrierAcctNo, '') = '', '', bc.Code2) AS Party3rdCountryCode,
        IF(COALESCE(o.CarrierAcctNo, '') = '', '', oa.Phone) AS Party3rdPhone,
        '' AS Party3rdTaxID
    FROM Ord o
    LEFT JOIN Customer st ON st.ID = o.ShipToID
    LEFT JOIN Address sa ON sa.ID = COALESCE(o.AddID, st.AddID)
    LEFT JOIN Country sc ON sc.ID = sa.Country
    LEFT JOIN Customer op ON op.ID = o.OrderPartyID
    LEFT JOIN Address oa ON oa.ID = op.AddID
    LEFT JOIN Country bc ON bc.ID = oa.Country
    LEFT JOIN ShipFrom sf ON sf.SiteID = site_id AND sf.BusID = o.BusID
    LEFT JOIN Country fc ON fc.ID = sf.ShipFromCountry
    WHERE o.OrderID = ord_num AND o.BusID = BusID;
END //

-- The order's invoice (customs) lines, WorldShip layout.
CREATE OR REPLACE PROCEDURE GetOrdersIByID(IN ord_num INT, IN bus_id INT)
BEGIN
    SELECT p.PCode AS PartNumber, p.Description AS DescriptionOfGood, t.Name AS InvNAFTATariffCode,
        c.Code2 AS InvNAFTACOCountryTerritoryOfOrigin, i.Qty AS InvoiceUnits, 'PCS' AS InvoiceUnitOfMeasure,
        p.CustomsValue AS InvoiceSEDUnitPricePerUnit, o.Cur AS InvoiceCurrencyCode
    FROM Ord o
    JOIN OrdItems i ON i.OrdID = o.ID
    JOIN Product p ON p.ID = i.ProdID
    LEFT JOIN Country c ON c.ID = p.OriginCountry
    LEFT JOIN Tariff t ON t.ID = p.Tariff
    WHERE o.OrderID = ord_num AND o.BusID = bus_id
    ORDER BY i.Sort;
END //

-- The order's invoice lines, UPS Connect (OrderPro) layout: CustomsValue the unit value,
-- InvoiceSEDUnitPrice the line value.
CREATE OR REPLACE PROCEDURE GetOrdersIByIDConnect(IN ord_num INT, IN bus_id INT)
BEGIN
    SELECT p.PCode AS PartNumber, p.Description AS DescriptionOfGood2, t.Name AS HarmCode, t.Name AS InvNAFTATariffCode,
        c.Code2 AS CountryTerritoryOrigin2, c.Code2 AS InvNAFTACOCountryTerritoryOfOrigin, i.Qty AS InvoiceUnits,
        'PCS' AS InvoiceUnitOfMeasure, p.CustomsValue, i.Amount AS InvoiceSEDUnitPrice, o.Cur AS InvoiceCurrencyCode
    FROM Ord o
    JOIN OrdItems i ON i.OrdID = o.ID
    JOIN Product p ON p.ID = i.ProdID
    LEFT JOIN Country c ON c.ID = p.OriginCountry
    LEFT JOIN Tariff t ON t.ID = p.Tariff
    WHERE o.OrderID = ord_num AND o.BusID = bus_id
    ORDER BY i.Sort;
END //

-- The order's packages: one row per order line, Qty packages each. Reference3 is the order number
-- and Reference4 the product code (as the UPS tracking import reads them back); Reference5
-- "business|order|product" (the WorldShip read-back takes its 2nd part).
CREATE OR REPLACE PROCEDURE GetOrdersPByID(IN ord_num INT, IN BusID INT)
BEGIN
    SELECT i.ID AS OrdItemsID, i.Qty, p.Weight, p.Length, p.Width, p.Height,
        CEILING(GREATEST(p.Weight, p.Length * p.Width * p.Height / 166)) AS BillableWt,
        COALESCE(o.PONumber, '') AS Reference1, p.PName AS Reference2, CAST(o.OrderID AS CHAR) AS Reference3,
        p.PCode AS Reference4, CONCAT(o.BusID, '|', o.OrderID, '|', p.PCode) AS Reference5,
        COALESCE(o.PONumber, '') AS OrdRef1, CAST(o.OrderID AS CHAR) AS OrdRef2,
        IF(p.Length + 2 * p.Width + 2 * p.Height > 130, 'Y', '') AS LargePackageIndicator,
        IF(i.PkgSurChg > 0, 'Y', '') AS AdditionalHandlingOption, i.PkgSurChg
    FROM Ord o
    JOIN OrdItems i ON i.OrdID = o.ID
    JOIN Product p ON p.ID = i.ProdID
    WHERE o.OrderID = ord_num AND o.BusID = BusID
    ORDER BY i.Sort;
END //

CREATE OR REPLACE PROCEDURE InsTracking(IN OrdItemsID UUID, IN TrackingNo VARCHAR(25), IN ShipVia INT,
    IN ServiceType VARCHAR(20), IN ShipFrom VARCHAR(25), IN ThirdParty VARCHAR(25), IN PublishRate DECIMAL(18,4),
    IN AreaSurChg DECIMAL(18,4), IN CreateDate DATETIME, IN LastModDate DATETIME, IN LastModBy INT, OUT rtnID INT)
BEGIN
    DECLARE EXIT HANDLER FOR 1062
        SIGNAL SQLSTATE '23000' SET MESSAGE_TEXT = 'Cannot insert duplicate key row in object ''Tracking'' with unique index ''UX_Tracking_TrackingNo''.';
    INSERT INTO Tracking (OrdItemsID, TrackingNo, ShipVia, ServiceType, ShipFrom, ThirdParty, PublishRate, AreaSurChg,
        CreateDate, LastModDate, LastModBy)
    VALUES (OrdItemsID, TrackingNo, ShipVia, ServiceType, ShipFrom, ThirdParty, PublishRate, AreaSurChg,
        CreateDate, LastModDate, LastModBy);
    SET rtnID = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE GetTrackingNoByOrderID(IN OrderID INT, IN BusID INT)
BEGIN
    SELECT t.TrackingNo, t.ShipVia, t.ServiceType, t.PublishRate, t.CreateDate
    FROM Ord o
    JOIN OrdItems i ON i.OrdID = o.ID
    JOIN Tracking t ON t.OrdItemsID = i.ID
    WHERE o.OrderID = OrderID AND o.BusID = BusID
    ORDER BY t.ID;
END //

-- Always one row: does the order exist, its tracking numbers, when it was exported, one tracking
-- number and the carrier (the tracking's, else the order's).
CREATE OR REPLACE PROCEDURE GetOrdProcessVerifyByOrderIDBusID(IN OrderID INT, IN BusID INT)
BEGIN
    DECLARE vOrdCnt INT;
    DECLARE vTrkCnt INT;
    SELECT COUNT(*) INTO vOrdCnt FROM Ord o WHERE o.OrderID = OrderID AND o.BusID = BusID;
    SELECT COUNT(*) INTO vTrkCnt FROM Ord o JOIN OrdItems i ON i.OrdID = o.ID JOIN Tracking t ON t.OrdItemsID = i.ID
        WHERE o.OrderID = OrderID AND o.BusID = BusID;
    SELECT vOrdCnt AS OrdCnt, vTrkCnt AS TrackingNoCnt,
        (SELECT DATE_FORMAT(o.dtmExported, '%Y-%m-%d %H:%i:%s') FROM Ord o WHERE o.OrderID = OrderID AND o.BusID = BusID) AS sDateTimeExported,
        (SELECT t.TrackingNo FROM Ord o JOIN OrdItems i ON i.OrdID = o.ID JOIN Tracking t ON t.OrdItemsID = i.ID
            WHERE o.OrderID = OrderID AND o.BusID = BusID ORDER BY t.ID LIMIT 1) AS TrackingNo,
        COALESCE((SELECT t.ShipVia FROM Ord o JOIN OrdItems i ON i.OrdID = o.ID JOIN Tracking t ON t.OrdItemsID = i.ID
            WHERE o.OrderID = OrderID AND o.BusID = BusID ORDER BY t.ID LIMIT 1),
            (SELECT o.ShipVia FROM Ord o WHERE o.OrderID = OrderID AND o.BusID = BusID), 0) AS ShipVia;
END //

-- Export time stamp after a carrier export; rtnvar = orders stamped.
CREATE OR REPLACE PROCEDURE UpdateOrdersExpTimeStamp(IN ID INT, IN BusID INT, IN dtmStamp DATETIME, INOUT rtnvar INT)
BEGIN
    SELECT COUNT(*) INTO rtnvar FROM Ord o WHERE o.OrderID = ID AND o.BusID = BusID;
    UPDATE Ord o SET o.dtmExported = dtmStamp WHERE o.OrderID = ID AND o.BusID = BusID;
END //

-- Mark complete (a date) or incomplete (NULL); rtnvar = orders updated.
CREATE OR REPLACE PROCEDURE UpdateOrd_dtmDateExportedbyIDBusID(IN OrderID INT, IN BusID INT, IN dtmExported DATETIME, INOUT rtnvar INT)
BEGIN
    SELECT COUNT(*) INTO rtnvar FROM Ord o WHERE o.OrderID = OrderID AND o.BusID = BusID;
    UPDATE Ord o SET o.dtmExported = dtmExported WHERE o.OrderID = OrderID AND o.BusID = BusID;
END //

-- Deletes the order with its lines and their tracking numbers; rtnvar = orders deleted.
CREATE OR REPLACE PROCEDURE DeleteOrdbyIDBusID(IN OrderID INT, IN BusID INT, INOUT rtnvar INT)
BEGIN
    DELETE t FROM Tracking t JOIN OrdItems i ON i.ID = t.OrdItemsID JOIN Ord o ON o.ID = i.OrdID
        WHERE o.OrderID = OrderID AND o.BusID = BusID;
    DELETE i FROM OrdItems i JOIN Ord o ON o.ID = i.OrdID WHERE o.OrderID = OrderID AND o.BusID = BusID;
    DELETE o FROM Ord o WHERE o.OrderID = OrderID AND o.BusID = BusID;
    SET rtnvar = ROW_COUNT();
END //

-- Deletes the order's tracking numbers; rtnvar = tracking numbers deleted.
CREATE OR REPLACE PROCEDURE DeleteTrackingByOrderIDBusID(IN OrderID INT, IN BusID INT, INOUT rtnvar INT)
BEGIN
    DELETE t FROM Tracking t JOIN OrdItems i ON i.ID = t.OrdItemsID JOIN Ord o ON o.ID = i.OrdID
        WHERE o.OrderID = OrderID AND o.BusID = BusID;
    SET rtnvar = ROW_COUNT();
END //

-- One row per order line with what the scan form checks before an export: ship-to (City, St,
-- PostalCode, Address1, ShipTo), ordering party (OP*, CompanyName, IRNumber), carrier and the
-- package's size (DimLWH = length + girth, inches) and weight (lbs).
CREATE OR REPLACE PROCEDURE GetOrderForMissingDataByID(IN ID INT, IN BusID INT)
BEGIN
    SELECT o.OrderID, o.DelMode, d.DelModeName AS txtDelMode, o.ShipVia, o.PONumber,
        st.CustName AS ShipTo, sa.Address1 AS Address1, sa.City, sa.Prov AS St, sa.PostalCode, sa.Country AS CountryID,
        op.CustName AS CompanyName, op.IRNumber AS IRNumber, oa.Address1 AS OPAddress1, oa.City AS OPCity, oa.Prov AS OPSt,
        p.PCode AS Product, p.Length + 2 * p.Width + 2 * p.Height AS DimLWH, p.Weight
    FROM Ord o
    LEFT JOIN DelMode d ON d.ID = o.DelMode
    LEFT JOIN Customer st ON st.ID = o.ShipToID
    LEFT JOIN Address sa ON sa.ID = COALESCE(o.AddID, st.AddID)
    LEFT JOIN Customer op ON op.ID = o.OrderPartyID
    LEFT JOIN Address oa ON oa.ID = op.AddID
    LEFT JOIN OrdItems i ON i.OrdID = o.ID
    LEFT JOIN Product p ON p.ID = i.ProdID
    WHERE o.OrderID = ID AND o.BusID = BusID
    ORDER BY i.Sort;
END //

-- frmMissingData: saves the completed ordering party (company, IR number) and ship-to (name,
-- address 1, city, state, postal code); rtnvar = orders found.
CREATE OR REPLACE PROCEDURE UpdateOrdMissingDataByID(IN ID INT, IN BusID INT, IN IRNumber VARCHAR(20),
    IN CompanyName VARCHAR(80), IN ShipTo VARCHAR(80), IN Address1 VARCHAR(80), IN City VARCHAR(50), IN St VARCHAR(50),
    IN PostalCode VARCHAR(50), IN LastModBy INT, INOUT rtnvar INT)
BEGIN
    SELECT COUNT(*) INTO rtnvar FROM Ord o WHERE o.OrderID = ID AND o.BusID = BusID;
    UPDATE Ord o JOIN Customer op ON op.ID = o.OrderPartyID
        SET op.CustName = CompanyName, op.IRNumber = IRNumber, op.LastModBy = LastModBy, op.LastModDate = NOW()
        WHERE o.OrderID = ID AND o.BusID = BusID;
    UPDATE Ord o JOIN Customer st ON st.ID = o.ShipToID
        SET st.CustName = ShipTo, st.LastModBy = LastModBy, st.LastModDate = NOW()
        WHERE o.OrderID = ID AND o.BusID = BusID;
    UPDATE Ord o JOIN Customer st ON st.ID = o.ShipToID JOIN Address sa ON sa.ID = COALESCE(o.AddID, st.AddID)
        SET sa.Address1 = Address1, sa.City = City, sa.Prov = St, sa.PostalCode = PostalCode, sa.LastModBy = LastModBy,
            sa.LastModDate = NOW()
        WHERE o.OrderID = ID AND o.BusID = BusID;
END //

-- frmOrdEdit: saves the order header's ship-to fields, PO number and service; rtnvar = orders found.
CREATE OR REPLACE PROCEDURE UpdateOrdersHByID(IN ord_num INT, IN BusID INT, IN ShipToName VARCHAR(80),
    IN ShipToAttention VARCHAR(50), IN ShipToAddress1 VARCHAR(80), IN ShipToAddress2 VARCHAR(80), IN ShipToCity VARCHAR(50),
    IN ShipToProv VARCHAR(50), IN ShipToPostalCode VARCHAR(50), IN ShipToPhone VARCHAR(30), IN ShipToEmail VARCHAR(50),
    IN PONumber VARCHAR(25), IN ServiceType VARCHAR(50), IN LastModBy INT, INOUT rtnvar INT)
BEGIN
    SELECT COUNT(*) INTO rtnvar FROM Ord o WHERE o.OrderID = ord_num AND o.BusID = BusID;
    UPDATE Ord o SET o.Attention = ShipToAttention, o.Email = ShipToEmail, o.PONumber = PONumber, o.ServiceType = ServiceType,
            o.LastModBy = LastModBy, o.LastModDate = NOW()
        WHERE o.OrderID = ord_num AND o.BusID = BusID;
    UPDATE Ord o JOIN Customer st ON st.ID = o.ShipToID
        SET st.CustName = ShipToName, st.LastModBy = LastModBy, st.LastModDate = NOW()
        WHERE o.OrderID = ord_num AND o.BusID = BusID;
    UPDATE Ord o JOIN Customer st ON st.ID = o.ShipToID JOIN Address sa ON sa.ID = COALESCE(o.AddID, st.AddID)
        SET sa.Address1 = ShipToAddress1, sa.Address2 = ShipToAddress2, sa.City = ShipToCity, sa.Prov = ShipToProv,
            sa.PostalCode = ShipToPostalCode, sa.Phone = ShipToPhone, sa.LastModBy = LastModBy, sa.LastModDate = NOW()
        WHERE o.OrderID = ord_num AND o.BusID = BusID;
END //

DELIMITER ;

INSERT INTO DelMode (ID, DelModeName) VALUES
    (1, 'Pick Up'), (2, 'UPS Connect'), (3, 'UPS Ground'), (4, 'UPS WorldShip'), (5, 'LTL'), (8, 'FedEx')
    ON DUPLICATE KEY UPDATE DelModeName = VALUES(DelModeName);

INSERT INTO ShipFrom (SiteID, BusID, ShipFromName, ShipFromContact, ShipFromAddress1, ShipFromAddress2, ShipFromCity,
    ShipFromProv, ShipFromPCode, ShipFromCountry, ShipFromPhone, ShipFromFax, ShipFromEmail, ShipFromTaxID,
    ShipFromCustID, ShipFromAcctNo, ShipFromUPSAcctNo, ShipFromBrokerCode) VALUES
    (1, 1, 'Solvano', 'Shipping', '1200 Industrial Rd', '', 'Sarnia', 'ON', 'N7T 7H4', 1, '5195550100', '5195550101',
        'shipping@solvano.example', '', 'SOLV01', 'A1B2C3', 'A1B2C3', 'BRK01'),
    (1, 2, 'Greenleaf Outfitters', 'Shipping', '1200 Industrial Rd', 'Unit 2', 'Sarnia', 'ON', 'N7T 7H4', 1, '5195550102',
        '', 'ship@greenleaf.example', '', 'GRNL01', 'D4E5F6', 'D4E5F6', 'BRK01');
