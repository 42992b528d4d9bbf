-- Tools → Set Up and Tools → Shippers: saving the defaults that GetDefaultByFld reads.

DELIMITER //

CREATE OR REPLACE PROCEDURE UpdDefaultByFld(IN type INT, IN fld VARCHAR(50), IN val VARCHAR(255))
BEGIN
    INSERT INTO Defaults (TypeID, Fld, Val) VALUES (type, fld, val)
    ON DUPLICATE KEY UPDATE Val = val;
END //

DELIMITER ;
