-- Products, kits, items and assemblies (frmProd) with their look-up lists, component links,
-- alternate names, NetSuite charge codes and prices. Product, Tariff, ProdAltName and NSChargeCode
-- are shared with the other areas: they are in 02_orders.sql.
-- ItemType: 1 item, 2 product, 4 kit, 8 assembly. PD_ID is the key of a product's dimensions
-- (Length, Width, Height, Weight, NoOfLabels), given when they are first stored.

-- One line of a kit or assembly: KitID contains Qty of ItemID, in the order Sort.
CREATE TABLE IF NOT EXISTS ProdItem (
    ID UUID NOT NULL PRIMARY KEY,
    KitID UUID NOT NULL,
    ItemID UUID NOT NULL,
    Qty INT NOT NULL DEFAULT 1,
    Sort INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Plant (
    ID INT NOT NULL PRIMARY KEY,
    Name VARCHAR(50) NOT NULL
);

CREATE TABLE IF NOT EXISTS ProductType (
    ID INT NOT NULL PRIMARY KEY,
    Type VARCHAR(50) NOT NULL
);

-- Categories of three levels; ID 0 of each level stands for "none".
CREATE TABLE IF NOT EXISTS ProdCategory (
    CatLevel INT NOT NULL,
    ID INT NOT NULL,
    Category VARCHAR(50) NOT NULL,
    PRIMARY KEY (CatLevel, ID)
);

CREATE TABLE IF NOT EXISTS PriceList (
    ID INT NOT NULL PRIMARY KEY,
    Description VARCHAR(50) NOT NULL
);

CREATE TABLE IF NOT EXISTS ProdPrice (
    ID UUID NOT NULL DEFAULT UUID() PRIMARY KEY,
    PriceListID INT NOT NULL,
    ProdID UUID NOT NULL,
    Price DECIMAL(18,4) NULL,
    RetailPrice DECIMAL(18,4) NULL
);

DELIMITER //

CREATE OR REPLACE PROCEDURE GetPlantlst()
BEGIN
    SELECT p.ID, p.Name FROM Plant p ORDER BY p.ID;
END //

CREATE OR REPLACE PROCEDURE GetProductTypeLst()
BEGIN
    SELECT t.ID, t.Type FROM ProductType t ORDER BY t.ID;
END //

CREATE OR REPLACE PROCEDURE GetTariffLst()
BEGIN
    SELECT t.ID, t.Name FROM Tariff t ORDER BY t.ID;
END //

CREATE OR REPLACE PROCEDURE GetProdCatLst(IN cat_level INT)
BEGIN
    SELECT c.ID, c.Category FROM ProdCategory c WHERE c.CatLevel = cat_level ORDER BY c.ID;
END //

CREATE OR REPLACE PROCEDURE GetNSChrgCodeLst()
BEGIN
    SELECT n.NSCodeID, CONCAT(n.ChrgCode, ' - ', COALESCE(n.Description, '')) AS DisplayCode
    FROM NSChargeCode n ORDER BY n.ChrgCode;
END //

CREATE OR REPLACE PROCEDURE InsNSChrgCode(IN chrg_code VARCHAR(20), IN description VARCHAR(50), OUT rtn_id INT)
BEGIN
    INSERT INTO NSChargeCode (ChrgCode, Description) VALUES (chrg_code, description);
    SET rtn_id = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE GetProdCodeLst(IN bus_id INT, IN item_type INT)
BEGIN
    SELECT p.ID, p.PCode FROM Product p WHERE p.BusID = bus_id AND p.ItemType = item_type ORDER BY p.PCode;
END //

-- What a kit, an assembly or an item's parent can be picked from: everything but kits.
CREATE OR REPLACE PROCEDURE GetNonKitProdList(IN bus_id INT)
BEGIN
    SELECT p.ID, p.PCode, p.PName FROM Product p WHERE p.BusID = bus_id AND p.ItemType <> 4 ORDER BY p.PCode;
END //

CREATE OR REPLACE PROCEDURE GetProdByID(IN bus_id INT, IN prod_id UUID)
BEGIN
    SELECT p.ID, p.PCode, p.UPC, p.PName, p.Description, p.PlantID, p.ProdType, p.Tariff, p.ProdCat1,
        p.ProdCat2, p.ProdCat3, p.CustomsValue, p.OriginCountry, p.NoOfLabels, p.Length, p.Width,
        p.Height, p.Weight, p.NS_ID, p.ChargeCodeID, p.PD_ID, p.ItemType
    FROM Product p WHERE p.ID = prod_id AND p.BusID = bus_id;
END //

-- @rtn_guid comes back empty when the business already has a product of that code.
CREATE OR REPLACE PROCEDURE InsProduct(IN pcode VARCHAR(20), IN upc VARCHAR(5), IN pname VARCHAR(40),
    IN description VARCHAR(80), IN item_type INT, IN bus_id INT, IN plant_id INT, IN prod_type INT,
    IN tariff INT, IN prod_cat1 INT, IN prod_cat2 INT, IN prod_cat3 INT, IN customs_value DECIMAL(18,4),
    IN origin_country INT, IN no_of_labels INT, IN length INT, IN width INT, IN height INT, IN weight INT,
    IN ns_id INT, IN ns_chrg_id INT, INOUT rtn_dm_guid UUID, INOUT rtn_guid UUID)
BEGIN
    IF EXISTS (SELECT 1 FROM Product p WHERE p.BusID = bus_id AND p.PCode = pcode) THEN
        SET rtn_guid = '00000000-0000-0000-0000-000000000000';
    ELSE
        IF rtn_guid IS NULL OR rtn_guid = '00000000-0000-0000-0000-000000000000' THEN SET rtn_guid = UUID(); END IF;
        IF rtn_dm_guid IS NULL OR rtn_dm_guid = '00000000-0000-0000-0000-000000000000' THEN SET rtn_dm_guid = UUID(); END IF;
        INSERT INTO Product (ID, BusID, PCode, UPC, PName, Description, ItemType, PlantID, ProdType, Tariff,
            ProdCat1, ProdCat2, ProdCat3, CustomsValue, OriginCountry, NoOfLabels, Length, Width, Height,
            Weight, NS_ID, ChargeCodeID, PD_ID)
        VALUES (rtn_guid, bus_id, pcode, upc, pname, description, item_type, plant_id, prod_type, tariff,
            prod_cat1, prod_cat2, prod_cat3, customs_value, origin_country, no_of_labels, length, width,
            height, weight, ns_id, ns_chrg_id, rtn_dm_guid);
    END IF;
END //

-- @rtn_val is 0 when there is no such product. A product without a dimension key (@dm_guid
-- empty) gets one, and @dm_guid gives it back.
CREATE OR REPLACE PROCEDURE UpdateProduct(IN prod_guid UUID, IN pcode VARCHAR(20), IN upc VARCHAR(5),
    IN pname VARCHAR(40), IN description VARCHAR(80), IN item_type INT, IN bus_id INT, IN plant_id INT,
    IN prod_type INT, IN tariff INT, IN prod_cat1 INT, IN prod_cat2 INT, IN prod_cat3 INT,
    IN customs_value DECIMAL(18,4), IN origin_country INT, IN no_of_labels INT, IN length INT, IN width INT,
    IN height INT, IN weight INT, IN ns_id INT, IN ns_chrg_id INT, INOUT dm_guid UUID, OUT rtn_val INT)
BEGIN
    DECLARE found INT DEFAULT 0;
    SELECT COUNT(*) INTO found FROM Product p WHERE p.ID = prod_guid;
    IF found = 0 THEN
        SET rtn_val = 0;
    ELSE
        IF dm_guid IS NULL OR dm_guid = '00000000-0000-0000-0000-000000000000' THEN
            SET dm_guid = COALESCE((SELECT p.PD_ID FROM Product p WHERE p.ID = prod_guid), UUID());
        END IF;
        UPDATE Product p SET p.PCode = pcode, p.UPC = upc, p.PName = pname, p.Description = description,
            p.ItemType = item_type, p.BusID = bus_id, p.PlantID = plant_id, p.ProdType = prod_type,
            p.Tariff = tariff, p.ProdCat1 = prod_cat1, p.ProdCat2 = prod_cat2, p.ProdCat3 = prod_cat3,
            p.CustomsValue = customs_value, p.OriginCountry = origin_country, p.NoOfLabels = no_of_labels,
            p.Length = length, p.Width = width, p.Height = height, p.Weight = weight, p.NS_ID = ns_id,
            p.ChargeCodeID = ns_chrg_id, p.PD_ID = dm_guid
        WHERE p.ID = prod_guid;
        SET rtn_val = 1;
    END IF;
END //

-- A product some order item uses is not deleted: @rtn_num_in_use gives their count. Otherwise the
-- product goes with its component lines (as a kit or as a component) and alternate names.
CREATE OR REPLACE PROCEDURE DelProdByID(IN id UUID, OUT rtn_num_in_use INT)
BEGIN
    SELECT COUNT(*) INTO rtn_num_in_use FROM OrdItems i WHERE i.ProdID = id;
    IF rtn_num_in_use = 0 THEN
        DELETE i FROM ProdItem i WHERE i.KitID = id OR i.ItemID = id;
        DELETE a FROM ProdAltName a WHERE a.ProdID = id;
        DELETE pp FROM ProdPrice pp WHERE pp.ProdID = id;
        DELETE p FROM Product p WHERE p.ID = id;
    END IF;
END //

CREATE OR REPLACE PROCEDURE UpdateKitToProduct(IN prod_guid UUID, OUT rtn_success INT)
BEGIN
    UPDATE Product p SET p.ItemType = 2 WHERE p.ID = prod_guid AND p.ItemType = 4;
    SET rtn_success = IF(ROW_COUNT() > 0, 1, 0);
END //

CREATE OR REPLACE PROCEDURE UpdateProductToKit(IN prod_guid UUID, OUT rtn_success INT)
BEGIN
    UPDATE Product p SET p.ItemType = 4 WHERE p.ID = prod_guid AND p.ItemType = 2;
    SET rtn_success = IF(ROW_COUNT() > 0, 1, 0);
END //

-- The kits a product is in.
CREATE OR REPLACE PROCEDURE GetProdKitList(IN prod_id UUID)
BEGIN
    SELECT k.ID, k.PCode, k.PName
    FROM ProdItem i JOIN Product k ON k.ID = i.KitID
    WHERE i.ItemID = prod_id AND k.ItemType = 4 ORDER BY k.PCode;
END //

-- The component lines of a kit or assembly; EditState 0 = unchanged in the grid.
CREATE OR REPLACE PROCEDURE GetKitProducts(IN prod_guid UUID)
BEGIN
    DECLARE edit_state INT DEFAULT 0;
    SELECT i.ItemID AS ID, p.PName, i.ID AS PI_ID, i.Qty, i.Sort, p.Length, p.Width, p.Height, p.Weight,
        p.PD_ID, edit_state AS EditState
    FROM ProdItem i JOIN Product p ON p.ID = i.ItemID
    WHERE i.KitID = prod_guid ORDER BY i.Sort;
END //

-- The lines that contain an item: ProdID is the kit, product or assembly.
CREATE OR REPLACE PROCEDURE GetItemProducts(IN prod_guid UUID)
BEGIN
    DECLARE edit_state INT DEFAULT 0;
    SELECT i.ID, i.KitID AS ProdID, i.Qty, i.Sort, edit_state AS EditState
    FROM ProdItem i WHERE i.ItemID = prod_guid ORDER BY i.Sort;
END //

CREATE OR REPLACE PROCEDURE InsKitProduct(IN pi_guid UUID, IN kit_guid UUID, IN item_guid UUID, IN qty INT, IN sort INT)
BEGIN
    INSERT INTO ProdItem (ID, KitID, ItemID, Qty, Sort) VALUES (pi_guid, kit_guid, item_guid, qty, sort);
END //

CREATE OR REPLACE PROCEDURE UpdateKitProduct(IN pi_guid UUID, IN item_guid UUID, IN qty INT, IN sort INT)
BEGIN
    UPDATE ProdItem i SET i.ItemID = item_guid, i.Qty = qty, i.Sort = sort WHERE i.ID = pi_guid;
END //

CREATE OR REPLACE PROCEDURE UpdateItemProduct(IN pi_guid UUID, IN prod_guid UUID, IN qty INT, IN sort INT)
BEGIN
    UPDATE ProdItem i SET i.KitID = prod_guid, i.Qty = qty, i.Sort = sort WHERE i.ID = pi_guid;
END //

-- The program names the line's key @pi_guid when adding and @pi_id when editing.
CREATE OR REPLACE PROCEDURE DelKitProdByItemID(IN pi_id UUID, IN pi_guid UUID)
BEGIN
    DELETE i FROM ProdItem i WHERE i.ID = COALESCE(pi_id, pi_guid);
END //

CREATE OR REPLACE PROCEDURE GetAltProdCodesByProdID(IN prod_id UUID)
BEGIN
    SELECT a.ID, a.PartNum, a.PartDesc, a.Colour, a.NS_ID, a.ChrgCode
    FROM ProdAltName a WHERE a.ProdID = prod_id ORDER BY a.PartNum;
END //

CREATE OR REPLACE PROCEDURE InsAltProdCode(IN prod_id UUID, IN part_num VARCHAR(20), IN part_desc VARCHAR(80),
    IN colour VARCHAR(20), IN ns_id INT, IN ns_chrg_id INT)
BEGIN
    INSERT INTO ProdAltName (ID, ProdID, PartNum, PartDesc, Colour, NS_ID, ChrgCode)
    VALUES (UUID(), prod_id, part_num, part_desc, colour, ns_id, ns_chrg_id);
END //

CREATE OR REPLACE PROCEDURE UpdateAltProdCode(IN id UUID, IN part_num VARCHAR(20), IN part_desc VARCHAR(80),
    IN colour VARCHAR(20), IN ns_id INT, IN ns_chrg_id INT)
BEGIN
    UPDATE ProdAltName a SET a.PartNum = part_num, a.PartDesc = part_desc, a.Colour = colour,
        a.NS_ID = ns_id, a.ChrgCode = ns_chrg_id
    WHERE a.ID = id;
END //

CREATE OR REPLACE PROCEDURE DelAltProdCodesByID(IN id UUID)
BEGIN
    DELETE a FROM ProdAltName a WHERE a.ID = id;
END //

-- The product's price in each price list (empty where it has none); Margin is the part of the
-- retail price that is above the price, in percent.
CREATE OR REPLACE PROCEDURE GetProdPriceListByProdID(IN prod_id UUID)
BEGIN
    SELECT l.ID AS PriceListID, l.Description, pp.ID AS PriceID, prod_id AS ItemID, pp.Price, pp.RetailPrice,
        CASE WHEN pp.RetailPrice > 0 THEN ROUND((pp.RetailPrice - pp.Price) * 100 / pp.RetailPrice, 2) END AS Margin
    FROM PriceList l LEFT JOIN ProdPrice pp ON pp.PriceListID = l.ID AND pp.ProdID = prod_id
    ORDER BY l.ID;
END //

-- The business's price list for Excel: one row per product and price list it has a price in
-- (products without prices once, with empty prices).
CREATE OR REPLACE PROCEDURE GetProductExcel(IN BusID INT)
BEGIN
    SELECT p.PCode, p.PName, p.Description,
        CASE p.ItemType WHEN 1 THEN 'Item' WHEN 2 THEN 'Product' WHEN 4 THEN 'Kit' WHEN 8 THEN 'Assembly' END AS ItemType,
        l.Description AS PriceList, pp.Price, pp.RetailPrice
    FROM Product p
        LEFT JOIN ProdPrice pp ON pp.ProdID = p.ID
        LEFT JOIN PriceList l ON l.ID = pp.PriceListID
    WHERE p.BusID = BusID
    ORDER BY p.PCode, l.ID;
END //

DELIMITER ;

-- Look-up lists no screen enters.
INSERT IGNORE INTO Plant (ID, Name) VALUES (1, 'Sarnia'), (2, 'Windsor');
INSERT IGNORE INTO ProductType (ID, Type) VALUES (1, 'Finished Good'), (2, 'Component'), (3, 'Packaging');
INSERT IGNORE INTO Tariff (ID, Name) VALUES (1, '6109.10 Cotton knit'), (2, '9506.91 Exercise equipment'), (3, '4819.10 Cartons');
INSERT IGNORE INTO ProdCategory (CatLevel, ID, Category) VALUES
    (1, 0, '(none)'), (1, 1, 'Apparel'), (1, 2, 'Equipment'),
    (2, 0, '(none)'), (2, 1, 'Men'), (2, 2, 'Women'),
    (3, 0, '(none)'), (3, 1, 'Summer'), (3, 2, 'Winter');
INSERT IGNORE INTO PriceList (ID, Description) VALUES (1, 'Wholesale'), (2, 'Retail');
