-- Tools → Set Up and Tools → Shippers: saving the defaults that GetDefaultByFld reads.

DELIMITER //

CREATE OR REPLACE PROCEDURE UpdDefaultByFld(IN type INT, IN fld VARCHAR(50), IN val VARCHAR(255))
BEGIN
    INSERT INTO Defaults (TypeID, Fld, Val) VALUES (type, fld, val)
    ON DUPLICATE KEY UPDATE Val = val;
END //

CREATE OR REPLACE PROCEDURE GetShipperLst()
BEGIN
    SELECT s.ID, CONCAT_WS(', ', s.Name, NULLIF(s.Address, ''), NULLIF(s.City, ''), NULLIF(s.Prov, '')) AS NameAddress
    FROM Shipper s ORDER BY s.Name;
END //

CREATE OR REPLACE PROCEDURE GetShipperByID(IN id UUID)
BEGIN
    SELECT s.ID, s.Name, s.Address, s.City, s.Prov, s.PCode, s.Phone FROM Shipper s WHERE s.ID = id;
END //

CREATE OR REPLACE PROCEDURE InsShipper(OUT id UUID, IN name VARCHAR(50), IN address VARCHAR(100), IN city VARCHAR(50),
    IN prov VARCHAR(50), IN pcode VARCHAR(20), IN phone VARCHAR(20))
BEGIN
    SET id = UUID();
    INSERT INTO Shipper (ID, Name, Address, City, Prov, PCode, Phone) VALUES (id, name, address, city, prov, pcode, phone);
END //

CREATE OR REPLACE PROCEDURE UpdShipper(IN id UUID, IN name VARCHAR(50), IN address VARCHAR(100), IN city VARCHAR(50),
    IN prov VARCHAR(50), IN pcode VARCHAR(20), IN phone VARCHAR(20))
BEGIN
    UPDATE Shipper s SET s.Name = name, s.Address = address, s.City = city, s.Prov = prov, s.PCode = pcode, s.Phone = phone
    WHERE s.ID = id;
END //

DELIMITER ;
