-- Delivery notes (frmDelNote) and the reporting form's batches (frmReporting): the notes and their
-- order lines, the pick lists a note's header uses (ports, brokers, consignors, terminals; the
-- shippers are Tools → Shippers' table, in 02_orders.sql with the orders), the accounting-export
-- batches, their procedures and the seed of the pick lists, the shippers and the delivery-note
-- defaults (Defaults type 1).
-- A completed note (LoadCompleteDate set) refuses changes: its header, its lines and the note itself.

CREATE TABLE Port (
    ID INT NOT NULL PRIMARY KEY,
    Port VARCHAR(50) NOT NULL
);

CREATE TABLE Broker (
    ID INT NOT NULL PRIMARY KEY,
    Name VARCHAR(50) NOT NULL
);

CREATE TABLE Consignor (
    ID UUID NOT NULL PRIMARY KEY,
    Name VARCHAR(80) NOT NULL
);

CREATE TABLE Terminal (
    ID INT NOT NULL PRIMARY KEY,
    Terminal VARCHAR(50) NOT NULL
);

CREATE TABLE DelNote (
    ID UUID NOT NULL PRIMARY KEY,
    DelNoteID INT NOT NULL AUTO_INCREMENT UNIQUE,
    BusID INT NOT NULL,
    LoadName VARCHAR(50) NULL,
    Consignor UUID NULL,
    Consignee UUID NULL,
    Shipper UUID NULL,
    Broker INT NULL,
    ShipDate DATETIME NOT NULL,
    Terminal INT NULL,
    PointOfOrigin VARCHAR(20) NULL,
    Carrier VARCHAR(50) NULL,
    Truck VARCHAR(20) NULL,
    Trailer VARCHAR(10) NULL,
    Driver VARCHAR(50) NULL,
    CreateDate DATETIME NULL,
    Dispatcher UUID NULL,
    Clerk UUID NULL,
    Country INT NULL,
    PortOfArrival INT NULL,
    Notes VARCHAR(255) NULL,
    DriverNotes VARCHAR(255) NULL,
    TopNote VARCHAR(2000) NULL,
    BottomNote VARCHAR(2000) NULL,
    LoadCompleteDate DATETIME NULL,
    BOL INT NOT NULL DEFAULT 1,
    FreightCharge INT NOT NULL DEFAULT 1,
    Freight3rdParty VARCHAR(255) NULL,
    LastModBy UUID NOT NULL,
    LastModDate DATETIME NOT NULL
) AUTO_INCREMENT = 1001;

CREATE TABLE DelNoteItems (
    ID UUID NOT NULL PRIMARY KEY,
    DelNoteID UUID NOT NULL,
    OrdID UUID NOT NULL,
    SkidCount INT NOT NULL DEFAULT 0,
    Sort INT NOT NULL DEFAULT 0
);

CREATE TABLE ExpToActBatch (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    dtmDate DATETIME NOT NULL,
    BusID INT NOT NULL,
    EmpID INT NULL
);

DELIMITER //

CREATE OR REPLACE PROCEDURE GetPortLst()
BEGIN
    SELECT p.ID, p.Port FROM Port p ORDER BY p.Port;
END //

CREATE OR REPLACE PROCEDURE GetBrokerLst()
BEGIN
    SELECT b.ID, b.Name FROM Broker b ORDER BY b.Name;
END //

CREATE OR REPLACE PROCEDURE GetConsignorLst()
BEGIN
    SELECT c.ID, c.Name FROM Consignor c ORDER BY c.Name;
END //

-- Consignees are the ship-to customers and the shippers (a note's shipper may also receive it).
CREATE OR REPLACE PROCEDURE GetConsigneeLst()
BEGIN
    SELECT c.ID, c.CustName FROM Customer c WHERE c.CustName <> ''
    UNION ALL
    SELECT s.ID, s.Name FROM Shipper s
    ORDER BY 2;
END //

CREATE OR REPLACE PROCEDURE GetTerminalLst()
BEGIN
    SELECT t.ID, t.Terminal FROM Terminal t ORDER BY t.Terminal;
END //

CREATE OR REPLACE PROCEDURE GetDelNoteLstByBusID(IN bus_id INT, IN get_completed BOOLEAN)
BEGIN
    SELECT d.ID, d.DelNoteID FROM DelNote d
    WHERE d.BusID = bus_id AND (d.LoadCompleteDate IS NOT NULL) = COALESCE(get_completed, 0)
    ORDER BY d.DelNoteID;
END //

CREATE OR REPLACE PROCEDURE GetOrdIDbyOrderIDBusID(IN OrderID INT, IN BusID INT, OUT rtnVar UUID)
BEGIN
    SET rtnVar = (SELECT o.ID FROM Ord o WHERE o.OrderID = OrderID AND o.BusID = BusID LIMIT 1);
END //

-- The order is found by its number within the note's business. An all-zero id means it was not
-- added: no such order, or the note is complete.
CREATE OR REPLACE PROCEDURE InsDelNoteItem(IN delnote_id UUID, IN ord_id INT, IN skid_count INT, IN sort INT, OUT id UUID)
BEGIN
    DECLARE v_ord UUID DEFAULT NULL;
    SET v_ord = (SELECT o.ID FROM DelNote d JOIN Ord o ON o.BusID = d.BusID AND o.OrderID = ord_id
        WHERE d.ID = delnote_id AND d.LoadCompleteDate IS NULL LIMIT 1);
    IF v_ord IS NULL THEN
        SET id = '00000000-0000-0000-0000-000000000000';
    ELSE
        SET id = UUID();
        INSERT INTO DelNoteItems (ID, DelNoteID, OrdID, SkidCount, Sort)
        VALUES (id, delnote_id, v_ord, COALESCE(skid_count, 0), COALESCE(sort, 0));
    END IF;
END //

CREATE OR REPLACE PROCEDURE GetDelNoteItemsByDelNoteID(IN del_note_id UUID)
BEGIN
    SELECT i.ID AS DelNoteItemsID, o.BusID, o.OrderID AS ShipNum, c.CustName AS ShipTo, o.ShipToID,
        i.SkidCount, i.Sort
    FROM DelNoteItems i
    JOIN Ord o ON o.ID = i.OrdID
    LEFT JOIN Customer c ON c.ID = o.ShipToID
    WHERE i.DelNoteID = del_note_id
    ORDER BY i.Sort;
END //

CREATE OR REPLACE PROCEDURE GetDelNoteByID(IN id UUID)
BEGIN
    SELECT d.ID, d.DelNoteID, d.BusID, d.LoadName, d.Consignor, d.Consignee, d.Shipper, d.Broker, d.ShipDate,
        d.Terminal, d.Carrier, d.PointOfOrigin, d.Truck, d.Trailer, d.Driver, d.CreateDate, d.Dispatcher,
        d.Clerk, d.Country, d.PortOfArrival, d.Notes, d.DriverNotes, d.TopNote, d.BottomNote,
        d.LoadCompleteDate, d.BOL, d.FreightCharge, d.Freight3rdParty, d.LastModBy, d.LastModDate
    FROM DelNote d WHERE d.ID = id;
END //

CREATE OR REPLACE PROCEDURE GetDelNoteByDelNoteID(IN del_note_id INT)
BEGIN
    SELECT d.ID, d.DelNoteID, d.BusID, d.LoadName, d.Consignor, d.Consignee, d.Shipper, d.Broker, d.ShipDate,
        d.Terminal, d.Carrier, d.PointOfOrigin, d.Truck, d.Trailer, d.Driver, d.CreateDate, d.Dispatcher,
        d.Clerk, d.Country, d.PortOfArrival, d.Notes, d.DriverNotes, d.TopNote, d.BottomNote,
        d.LoadCompleteDate, d.BOL, d.FreightCharge, d.Freight3rdParty, d.LastModBy, d.LastModDate
    FROM DelNote d WHERE d.DelNoteID = del_note_id;
END //

CREATE OR REPLACE PROCEDURE InsDelNote(IN bus_id INT, IN load_name VARCHAR(50), IN consignor UUID, IN consignee UUID,
    IN shipper UUID, IN broker INT, IN ship_date DATETIME, IN terminal_id INT, IN point_of_origin VARCHAR(20),
    IN carrier VARCHAR(50), IN truck VARCHAR(20), IN trailer VARCHAR(10), IN driver VARCHAR(50), IN dispatcher UUID,
    IN clerk UUID, IN country INT, IN port_of_arrival INT, IN notes VARCHAR(255), IN driver_notes VARCHAR(255),
    IN bol INT, IN freight_charge INT, IN freight_3rd_party VARCHAR(255), IN top_note VARCHAR(2000),
    IN bottom_note VARCHAR(2000), IN last_mod_by UUID,
    OUT del_note_id INT, OUT create_date DATETIME, OUT rtn_id UUID)
BEGIN
    SET rtn_id = UUID();
    SET create_date = NOW();
    INSERT INTO DelNote (ID, BusID, LoadName, Consignor, Consignee, Shipper, Broker, ShipDate, Terminal, PointOfOrigin,
        Carrier, Truck, Trailer, Driver, CreateDate, Dispatcher, Clerk, Country, PortOfArrival, Notes, DriverNotes,
        TopNote, BottomNote, BOL, FreightCharge, Freight3rdParty, LastModBy, LastModDate)
    VALUES (rtn_id, bus_id, load_name, consignor, consignee, shipper, broker, ship_date, terminal_id, point_of_origin,
        carrier, truck, trailer, driver, create_date, dispatcher, clerk, country, port_of_arrival, notes, driver_notes,
        top_note, bottom_note, COALESCE(bol, 1), COALESCE(freight_charge, 1), freight_3rd_party, last_mod_by, create_date);
    SET del_note_id = (SELECT d.DelNoteID FROM DelNote d WHERE d.ID = rtn_id);
END //

CREATE OR REPLACE PROCEDURE UpdDelNote(IN id UUID, IN bus_id INT, IN del_note_id INT, IN load_name VARCHAR(50),
    IN consignor UUID, IN consignee UUID, IN shipper UUID, IN broker INT, IN ship_date DATETIME, IN terminal_id INT,
    IN point_of_origin VARCHAR(20), IN carrier VARCHAR(50), IN truck VARCHAR(20), IN trailer VARCHAR(10),
    IN driver VARCHAR(50), IN dispatcher UUID, IN clerk UUID, IN country INT, IN port_of_arrival INT,
    IN notes VARCHAR(255), IN driver_notes VARCHAR(255), IN bol INT, IN freight_charge INT,
    IN freight_3rd_party VARCHAR(255), IN top_note VARCHAR(2000), IN bottom_note VARCHAR(2000), IN last_mod_by UUID)
BEGIN
    IF EXISTS (SELECT 1 FROM DelNote d WHERE d.ID = id AND d.LoadCompleteDate IS NOT NULL) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'This delivery note is complete and can no longer be changed.';
    END IF;
    UPDATE DelNote d SET d.BusID = bus_id, d.LoadName = load_name, d.Consignor = consignor, d.Consignee = consignee,
        d.Shipper = shipper, d.Broker = broker, d.ShipDate = ship_date, d.Terminal = terminal_id,
        d.PointOfOrigin = point_of_origin, d.Carrier = carrier, d.Truck = truck, d.Trailer = trailer, d.Driver = driver,
        d.Dispatcher = dispatcher, d.Clerk = clerk, d.Country = country, d.PortOfArrival = port_of_arrival,
        d.Notes = notes, d.DriverNotes = driver_notes, d.TopNote = top_note, d.BottomNote = bottom_note,
        d.BOL = COALESCE(bol, d.BOL), d.FreightCharge = COALESCE(freight_charge, d.FreightCharge),
        d.Freight3rdParty = freight_3rd_party, d.LastModBy = last_mod_by, d.LastModDate = NOW()
    WHERE d.ID = id;
END //

CREATE OR REPLACE PROCEDURE DelDelNoteByID(IN del_note_id UUID)
BEGIN
    IF EXISTS (SELECT 1 FROM DelNote d WHERE d.ID = del_note_id AND d.LoadCompleteDate IS NOT NULL) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'A completed delivery note cannot be deleted.';
    END IF;
    DELETE i FROM DelNoteItems i WHERE i.DelNoteID = del_note_id;
    DELETE d FROM DelNote d WHERE d.ID = del_note_id;
END //

CREATE OR REPLACE PROCEDURE DelDelNoteItemByID(IN del_note_item_id UUID)
BEGIN
    IF EXISTS (SELECT 1 FROM DelNoteItems i JOIN DelNote d ON d.ID = i.DelNoteID
            WHERE i.ID = del_note_item_id AND d.LoadCompleteDate IS NOT NULL) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'An order cannot be removed from a completed delivery note.';
    END IF;
    DELETE i FROM DelNoteItems i WHERE i.ID = del_note_item_id;
END //

CREATE OR REPLACE PROCEDURE UpdDelNoteItem(IN id UUID, IN skid_count INT, IN sort INT)
BEGIN
    IF EXISTS (SELECT 1 FROM DelNoteItems i JOIN DelNote d ON d.ID = i.DelNoteID
            WHERE i.ID = id AND d.LoadCompleteDate IS NOT NULL) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The orders of a completed delivery note can no longer be changed.';
    END IF;
    UPDATE DelNoteItems i SET i.SkidCount = skid_count, i.Sort = sort WHERE i.ID = id;
END //

-- Completes the note now (a completed note keeps its first complete date) and returns the date.
CREATE OR REPLACE PROCEDURE UpdDelNoteCompleteDate(IN id UUID, OUT rtn_date DATETIME)
BEGIN
    UPDATE DelNote d SET d.LoadCompleteDate = COALESCE(d.LoadCompleteDate, NOW()) WHERE d.ID = id;
    SET rtn_date = (SELECT d.LoadCompleteDate FROM DelNote d WHERE d.ID = id);
END //

CREATE OR REPLACE PROCEDURE GetBusRptlst(IN emp_id INT)
BEGIN
    SELECT COALESCE(b.InvName, b.BusName) AS InvName, b.BusID FROM Business b ORDER BY b.BusID;
END //

CREATE OR REPLACE PROCEDURE GetTop10ExpToActBatch()
BEGIN
    SELECT b.ID, b.dtmDate FROM ExpToActBatch b ORDER BY b.ID DESC LIMIT 10;
END //

-- Orders ready for the accounting (AR) export: shipped (exported to the carrier) and in no batch yet.
CREATE OR REPLACE PROCEDURE GetOrdersToExpToARCount(IN BusID INT, OUT rtn_var INT)
BEGIN
    SET rtn_var = (SELECT COUNT(*) FROM Ord o
        WHERE o.BusID = BusID AND o.dtmExported IS NOT NULL AND o.ExpToActBatchID IS NULL);
END //

CREATE OR REPLACE PROCEDURE InsExpToActBatchUpdateOrders(IN dtmDate DATETIME, IN BusID INT, IN EmpID INT, OUT rtnID INT)
BEGIN
    SET rtnID = 0;
    IF EXISTS (SELECT 1 FROM Ord o WHERE o.BusID = BusID AND o.dtmExported IS NOT NULL AND o.ExpToActBatchID IS NULL) THEN
        INSERT INTO ExpToActBatch (dtmDate, BusID, EmpID) VALUES (COALESCE(dtmDate, NOW()), BusID, EmpID);
        SET rtnID = LAST_INSERT_ID();
        UPDATE Ord o SET o.ExpToActBatchID = rtnID
        WHERE o.BusID = BusID AND o.dtmExported IS NOT NULL AND o.ExpToActBatchID IS NULL;
    END IF;
END //

DELIMITER ;

INSERT INTO Port (ID, Port) VALUES (1, 'Sarnia'), (2, 'Port Huron'), (3, 'Windsor'), (4, 'Detroit');
INSERT INTO Broker (ID, Name) VALUES (1, 'Border Customs Brokers'), (2, 'Lakeshore Brokerage');
INSERT INTO Terminal (ID, Terminal) VALUES (1, 'Sarnia Yard'), (2, 'Windsor Cross-Dock');
INSERT INTO Consignor (ID, Name) VALUES
    ('6f1c2a10-5b7e-4c1a-9d3e-000000000001', 'Solvano Distribution, Sarnia ON'),
    ('6f1c2a10-5b7e-4c1a-9d3e-000000000002', 'Greenleaf Outfitters Warehouse, Sarnia ON');
INSERT INTO Shipper (ID, Name, Address, City, Prov, PCode, Phone) VALUES
    ('7a2d3b20-6c8f-4d2b-8e4f-000000000001', 'Bluewater Freight Lines', '1200 Exmouth St', 'Sarnia', 'ON', 'N7S 1W8', '519-555-0140');
INSERT INTO Defaults (TypeID, Fld, Val) VALUES
    (1, 'Consignor', '6f1c2a10-5b7e-4c1a-9d3e-000000000001'),
    (1, 'Shipper', '7a2d3b20-6c8f-4d2b-8e4f-000000000001'),
    (1, 'ShipTerminal', '1'),
    (1, 'Broker', '1'),
    (1, 'Country', '2'),
    (1, 'PortOfArrival', '2'),
    (1, 'PortOfOrigin', 'Sarnia')
ON DUPLICATE KEY UPDATE Val = Val;
