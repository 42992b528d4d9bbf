-- Word reports (Classes/WordRpt.cs): the report definitions GetWordRptParams reads (ReportSProc,
-- ReportParam), the report procedures they name (the order tables those read are in 02_orders.sql).
-- ReportParam.DataTypeID holds the NEADB.SQLDatatypes codes: 1 varchar, 2 int, 3 uniqueidentifier,
-- 4-7 decimal(18,2/4/5/6), 8 bit, 9 datetime. A report procedure returns the main row first (its
-- columns are the template's form field names), then one result set per sub-report, whose rows fill
-- the template's table named by its SubReport<table no> field, SubNesting rows per page; a column
-- named Formula is written as a cell formula, [Row] standing for the row.

CREATE TABLE ReportSProc (
    RptName VARCHAR(50) NOT NULL PRIMARY KEY,
    SProc VARCHAR(128) NOT NULL,
    DocFile VARCHAR(255) NOT NULL,
    SubRptCount INT NOT NULL DEFAULT 0,
    SubNesting INT NOT NULL DEFAULT 0
);

CREATE TABLE ReportParam (
    RptName VARCHAR(50) NOT NULL,
    Sort INT NOT NULL,
    ParamName VARCHAR(50) NOT NULL,
    DataTypeID INT NOT NULL,
    LengthOf INT NOT NULL DEFAULT 0,
    PRIMARY KEY (RptName, Sort)
);

DELIMITER //

CREATE OR REPLACE PROCEDURE GetWordRptParams(IN rpt_name VARCHAR(50))
BEGIN
    SELECT r.SProc, r.DocFile, r.SubRptCount, r.SubNesting FROM ReportSProc r WHERE r.RptName = rpt_name;
    SELECT p.ParamName, p.DataTypeID, p.LengthOf FROM ReportParam p WHERE p.RptName = rpt_name ORDER BY p.Sort;
END //

-- Bill of lading of one order (ship number) on a delivery note (its number as text): the note's
-- load, carrier, parties and terms with the order's ship-to as consignee; the sub-report lists the
-- note's orders going to that same ship-to with their skids and pieces.
CREATE OR REPLACE PROCEDURE rptBillOfLading(IN del_note_no VARCHAR(10), IN ship_num INT, IN page_no INT)
BEGIN
    DECLARE v_note UUID DEFAULT NULL;
    DECLARE v_ship_to UUID DEFAULT NULL;
    SET v_note = (SELECT d.ID FROM DelNote d
        JOIN DelNoteItems i ON i.DelNoteID = d.ID
        JOIN Ord o ON o.ID = i.OrdID
        WHERE d.DelNoteID = CAST(NULLIF(TRIM(del_note_no), '') AS INT) AND o.OrderID = ship_num LIMIT 1);
    SET v_ship_to = (SELECT o.ShipToID FROM DelNoteItems i JOIN Ord o ON o.ID = i.OrdID
        WHERE i.DelNoteID = v_note AND o.OrderID = ship_num LIMIT 1);

    SELECT CAST(d.DelNoteID AS CHAR) AS DelNoteNo, CAST(o.OrderID AS CHAR) AS ShipNum, o.PONumber,
        d.LoadName, DATE_FORMAT(d.ShipDate, '%b %d, %Y') AS ShipDate, d.Carrier, d.Truck, d.Trailer,
        d.Driver, d.PointOfOrigin, t.Terminal, pt.Port AS PortOfArrival, cr.Name AS Consignor,
        s.Name AS Shipper, s.Address AS ShipperAddress, c.CustName AS Consignee,
        a.Address1, a.Address2, a.City, a.Prov, a.PostalCode AS PCode, ct.EN AS Country, b.Name AS Broker,
        CASE d.FreightCharge WHEN 1 THEN 'Prepaid' WHEN 2 THEN 'Collect'
            ELSE CONCAT('Third Party: ', COALESCE(d.Freight3rdParty, '')) END AS FreightTerms,
        d.Notes, d.DriverNotes, d.TopNote, d.BottomNote,
        (SELECT CAST(SUM(i2.SkidCount) AS INT) FROM DelNoteItems i2 JOIN Ord o2 ON o2.ID = i2.OrdID
            WHERE i2.DelNoteID = d.ID AND o2.ShipToID <=> v_ship_to) AS TotalSkids
    FROM DelNote d
    JOIN DelNoteItems i ON i.DelNoteID = d.ID
    JOIN Ord o ON o.ID = i.OrdID
    LEFT JOIN Customer c ON c.ID = o.ShipToID
    LEFT JOIN Address a ON a.ID = COALESCE(o.AddID, c.AddID)
    LEFT JOIN Country ct ON ct.ID = a.Country
    LEFT JOIN Terminal t ON t.ID = d.Terminal
    LEFT JOIN Port pt ON pt.ID = d.PortOfArrival
    LEFT JOIN Consignor cr ON cr.ID = d.Consignor
    LEFT JOIN Shipper s ON s.ID = d.Shipper
    LEFT JOIN Broker b ON b.ID = d.Broker
    WHERE d.ID = v_note AND o.OrderID = ship_num
    LIMIT 1;

    SELECT CAST(o.OrderID AS CHAR) AS OrderNo, COALESCE(o.PONumber, '') AS PONumber, i.SkidCount,
        (SELECT CAST(COALESCE(SUM(oi.Qty), 0) AS INT) FROM OrdItems oi WHERE oi.OrdID = o.ID) AS Pieces
    FROM DelNoteItems i
    JOIN Ord o ON o.ID = i.OrdID
    WHERE i.DelNoteID = v_note AND o.ShipToID <=> v_ship_to
    ORDER BY i.Sort;
END //

-- Commercial invoice of an order (number, business): seller, buyer and ship-to; the sub-report
-- lists the order lines with their value, the line total as a formula (quantity x unit value).
CREATE OR REPLACE PROCEDURE rptCommercialInvoice(IN ord_num INT, IN bus_id INT, IN page_no INT)
BEGIN
    SELECT CAST(o.OrderID AS CHAR) AS OrderNo, DATE_FORMAT(NOW(), '%b %d, %Y') AS InvDate,
        bz.BusName, o.PONumber, COALESCE(o.Cur, 'CAD') AS Cur, c.CustName AS ShipToName, o.Attention AS Attn,
        a.Address1, a.Address2, a.City, a.Prov, a.PostalCode AS PCode, ct.EN AS Country,
        DATE_FORMAT(o.ShipDate, '%b %d, %Y') AS ShipDate,
        (SELECT FORMAT(COALESCE(SUM(oi.Qty * oi.Amount), 0), 2) FROM OrdItems oi WHERE oi.OrdID = o.ID) AS TotalValue
    FROM Ord o
    JOIN Business bz ON bz.BusID = o.BusID
    LEFT JOIN Customer c ON c.ID = o.ShipToID
    LEFT JOIN Address a ON a.ID = COALESCE(o.AddID, c.AddID)
    LEFT JOIN Country ct ON ct.ID = a.Country
    WHERE o.OrderID = ord_num AND o.BusID = bus_id;

    SELECT oi.Qty, p.PCode, p.PName AS Description, FORMAT(COALESCE(oi.Amount, 0), 2) AS UnitValue,
        '=A[Row]*D[Row]' AS Formula
    FROM Ord o
    JOIN OrdItems oi ON oi.OrdID = o.ID
    LEFT JOIN Product p ON p.ID = oi.ProdID
    WHERE o.OrderID = ord_num AND o.BusID = bus_id
    ORDER BY oi.Sort, p.PCode;
END //

-- Packing list of an order (number, business): ship-to and the order lines with their quantities.
CREATE OR REPLACE PROCEDURE rptPackingList(IN ord_num INT, IN bus_id INT, IN page_no INT)
BEGIN
    SELECT CAST(o.OrderID AS CHAR) AS OrderNo, bz.BusName, o.PONumber, c.CustName AS ShipToName, o.Attention AS Attn,
        a.Address1, a.Address2, a.City, a.Prov, a.PostalCode AS PCode, ct.EN AS Country,
        DATE_FORMAT(o.ShipDate, '%b %d, %Y') AS ShipDate,
        (SELECT CAST(COALESCE(SUM(oi.Qty), 0) AS INT) FROM OrdItems oi WHERE oi.OrdID = o.ID) AS TotalQty
    FROM Ord o
    JOIN Business bz ON bz.BusID = o.BusID
    LEFT JOIN Customer c ON c.ID = o.ShipToID
    LEFT JOIN Address a ON a.ID = COALESCE(o.AddID, c.AddID)
    LEFT JOIN Country ct ON ct.ID = a.Country
    WHERE o.OrderID = ord_num AND o.BusID = bus_id;

    SELECT oi.Qty, p.PCode, p.PName AS Description
    FROM Ord o
    JOIN OrdItems oi ON oi.OrdID = o.ID
    LEFT JOIN Product p ON p.ID = oi.ProdID
    WHERE o.OrderID = ord_num AND o.BusID = bus_id
    ORDER BY oi.Sort, p.PCode;
END //

DELIMITER ;

INSERT INTO ReportSProc (RptName, SProc, DocFile, SubRptCount, SubNesting) VALUES
    ('Bill Of Lading', 'rptBillOfLading', 'BillOfLading.dot', 1, 10),
    ('Commercial Invoice', 'rptCommercialInvoice', 'CommercialInvoice.dot', 1, 10),
    ('Packing List', 'rptPackingList', 'PackingList.dot', 1, 15);

INSERT INTO ReportParam (RptName, Sort, ParamName, DataTypeID, LengthOf) VALUES
    ('Bill Of Lading', 1, '@del_note_no', 1, 10),
    ('Bill Of Lading', 2, '@ship_num', 2, 0),
    ('Bill Of Lading', 3, '@page_no', 2, 0),
    ('Commercial Invoice', 1, '@ord_num', 2, 0),
    ('Commercial Invoice', 2, '@bus_id', 2, 0),
    ('Commercial Invoice', 3, '@page_no', 2, 0),
    ('Packing List', 1, '@ord_num', 2, 0),
    ('Packing List', 2, '@bus_id', 2, 0),
    ('Packing List', 3, '@page_no', 2, 0);
