-- The order, customer, address and product tables every area shares (Word reports, delivery
-- notes, UPS scan, imports, products, e-mail orders), with the products' tariffs, alternate names
-- and NetSuite charge codes and the shippers delivery notes pick from. Defined here once; the
-- areas' files only add their own tables, procedures and seeds. Conventions: see 01_shared.sql.

-- An address: ID is its key, AddID the number the program shows.
CREATE TABLE Address (
    ID UUID NOT NULL DEFAULT UUID() PRIMARY KEY,
    Address1 VARCHAR(80) NOT NULL DEFAULT '',
    Address2 VARCHAR(80) NOT NULL DEFAULT '',
    City VARCHAR(50) NULL,
    Prov VARCHAR(50) NULL,
    Country INT NULL,
    PostalCode VARCHAR(50) NULL,
    AddID INT NOT NULL AUTO_INCREMENT UNIQUE,
    AddBit INT NOT NULL DEFAULT 0,
    Residential BOOLEAN NOT NULL DEFAULT 0,
    Phone VARCHAR(30) NULL,
    Email VARCHAR(255) NULL,
    LastModBy INT NULL,
    LastModDate DATETIME NULL,
    Fax VARCHAR(30) NULL,
    Verified BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE Customer (
    ID UUID NOT NULL DEFAULT UUID() PRIMARY KEY,
    BusID INT NOT NULL DEFAULT 0,
    CustName VARCHAR(80) NOT NULL DEFAULT '',
    AddID UUID NULL,
    IRNumber VARCHAR(20) NULL,
    LastModBy INT NULL,
    LastModDate DATETIME NULL,
    AddressBit INT NOT NULL DEFAULT 0,
    CustBit INT NOT NULL DEFAULT 0,
    OrderPartyID UUID NULL,
    ShipNotes VARCHAR(1000) NULL,
    Notes VARCHAR(2000) NULL,
    Cur VARCHAR(3) NULL,
    CustCode VARCHAR(50) NULL
);

-- One order: OrderID is the order number of the file, the one the user scans (unique within its
-- business), ID its key; dtmExported is set when its labels are processed or it is marked
-- complete; ExpToActBatchID is the accounting-export batch it went out in.
CREATE TABLE Ord (
    ID UUID NOT NULL DEFAULT UUID() PRIMARY KEY,
    OrderID INT NOT NULL DEFAULT 0,
    BusID INT NOT NULL DEFAULT 0,
    AddID UUID NULL,
    ShipToID UUID NULL,
    PONumber VARCHAR(25) NULL,
    Cur VARCHAR(3) NULL,
    Attention VARCHAR(50) NULL,
    ShipDate DATETIME NULL,
    dtmExported DATETIME NULL,
    ExpToActBatchID INT NULL,
    ShipVia INT NULL,
    DelMode INT NULL,
    OrderPartyID UUID NULL,
    Amount DECIMAL(18,4) NOT NULL DEFAULT 0,
    Email VARCHAR(50) NULL,
    CarrierAcctNo VARCHAR(20) NULL,
    ServiceType VARCHAR(50) NULL,
    LastModBy INT NULL,
    LastModDate DATETIME NULL,
    Express BOOLEAN NOT NULL DEFAULT 0,
    ServiceLevel INT NULL,
    ShipNotes VARCHAR(512) NULL,
    OrderDate DATETIME NULL
);

CREATE TABLE OrdItems (
    ID UUID NOT NULL DEFAULT UUID() PRIMARY KEY,
    OrdID UUID NOT NULL,
    Qty INT NOT NULL DEFAULT 1,
    ProdID UUID NULL,
    Amount DECIMAL(18,4) NOT NULL DEFAULT 0,
    Sort INT NOT NULL DEFAULT 1,
    PkgSurChg INT NOT NULL DEFAULT 0,
    Notes VARCHAR(50) NULL,
    LastModBy INT NULL,
    LastModDate DATETIME NULL
);

-- Tariff: a product's harmonized (customs) code.
CREATE TABLE Tariff (
    ID INT NOT NULL PRIMARY KEY,
    Name VARCHAR(50) NOT NULL
);

-- Products, kits, items and assemblies. ItemType: 1 item, 2 product, 4 kit, 8 assembly. PD_ID is
-- the key of a product's dimensions (Length, Width, Height, Weight, NoOfLabels), given when they
-- are first stored.
CREATE TABLE Product (
    ID UUID NOT NULL DEFAULT UUID() PRIMARY KEY,
    BusID INT NULL,
    PCode VARCHAR(20) NULL,
    PName VARCHAR(40) NULL,
    CustomsValue DECIMAL(18,4) NULL,
    Description VARCHAR(80) NULL,
    Tariff INT NULL,
    OriginCountry INT NULL,
    Length INT NULL,
    Width INT NULL,
    Height INT NULL,
    Weight INT NULL,
    UPC VARCHAR(5) NULL,
    ItemType INT NOT NULL DEFAULT 2,
    PlantID INT NULL,
    ProdType INT NULL,
    ProdCat1 INT NULL,
    ProdCat2 INT NULL,
    ProdCat3 INT NULL,
    NoOfLabels INT NULL,
    NS_ID INT NULL,
    ChargeCodeID INT NULL,
    PD_ID UUID NULL
);

-- A product's other part numbers and colours, as the PDF orders name it, with its NetSuite codes.
CREATE TABLE ProdAltName (
    ID UUID NOT NULL PRIMARY KEY,
    ProdID UUID NOT NULL,
    PartNum VARCHAR(20) NOT NULL,
    PartDesc VARCHAR(80) NULL,
    Colour VARCHAR(20) NULL,
    NS_ID INT NULL,
    ChrgCode INT NULL
);

-- The NetSuite handling-charge items: ChrgCode is the item's NetSuite internal id.
CREATE TABLE NSChargeCode (
    NSCodeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ChrgCode VARCHAR(20) NOT NULL,
    Description VARCHAR(50) NULL
);

-- The shippers delivery notes pick from (Tools → Shippers).
CREATE TABLE Shipper (
    ID UUID NOT NULL DEFAULT UUID() PRIMARY KEY,
    Name VARCHAR(50) NOT NULL,
    Address VARCHAR(100) NULL,
    City VARCHAR(50) NULL,
    Prov VARCHAR(50) NULL,
    PCode VARCHAR(20) NULL,
    Phone VARCHAR(20) NULL
);
