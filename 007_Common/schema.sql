-- Database of the program (SQLite). The start (Server.DataAccess.DataProvider.Start) creates the
-- database file from this script when the file is missing; the tests do the same in a temp folder.

-- Users: the start signs in the account that App.config names.
CREATE TABLE sys_User (
  Account VARCHAR(20) PRIMARY KEY,
  AccountName VARCHAR(50),
  Password VARCHAR(50)
);
INSERT INTO sys_User (Account, AccountName, Password) VALUES ('admin', '系统管理员', '');

-- Rights read by SetSecurity: one row per account, module (ModuleID, the value of the ModuleID
-- enum) and privilege (PrivilegeNo, the value of PrivilegeSetting.PrivilegeNo); Authorities is the
-- bitmask of the buttons the account may use there (a set bit = allowed).
-- The admin account gets every bit for modules 0-31 and privileges 0-255.
CREATE TABLE sys_UserRights (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  Account VARCHAR(20) NOT NULL,
  ModuleID INTEGER NOT NULL,
  PrivilegeNo INTEGER NOT NULL,
  Authorities INTEGER NOT NULL DEFAULT 0
);
WITH RECURSIVE m(x) AS (SELECT 0 UNION ALL SELECT x + 1 FROM m WHERE x < 31),
               p(y) AS (SELECT 0 UNION ALL SELECT y + 1 FROM p WHERE y < 255)
INSERT INTO sys_UserRights (Account, ModuleID, PrivilegeNo, Authorities)
SELECT 'admin', x, y, 2147483647 FROM m, p;

-- System parameters
CREATE TABLE tb_Parameter (
  ParameterName VARCHAR(50) PRIMARY KEY,
  ParameterValue VARCHAR(50),
  Remark VARCHAR(200)
);
INSERT INTO tb_Parameter (ParameterName, ParameterValue) VALUES ('是否允许负库存', '否');

-- Kinds of business documents (DataDictCache.Cache.BusinessTables): the form that keeps them,
-- their name, their summary table and the letters their document numbers start with.
CREATE TABLE sys_BusinessTables (
  FormName VARCHAR(50) PRIMARY KEY,
  BusinessName VARCHAR(50),
  TableName VARCHAR(50),
  DocCode VARCHAR(4)
);
INSERT INTO sys_BusinessTables (FormName, BusinessName, TableName, DocCode) VALUES
 ('frmStockTake', '库存盘点单', 'tb_Business', 'PD'),
 ('frmStockAllocate', '仓库调拨单', 'tb_Business', 'DB'),
 ('frmPurchaseOrder', '采购订单', 'tb_Business', 'PO'),
 ('frmPurchaseReceipt', '采购收货', 'tb_Business', 'PR'),
 ('frmPurchaseReturn', '采购退货', 'tb_Business', 'PT'),
 ('frmStockSaleReceipt', '配货发货单', 'tb_Business', 'FH'),
 ('frmStockReturn', '退仓单', 'tb_Business', 'TC'),
 ('frmRetailReceipt', '零售开单', 'tb_Business', 'LS'),
 ('frmRetailReturn', '零售退货', 'tb_Business', 'LT'),
 ('frmSalesReturn', '销售退货', 'tb_Business', 'ST'),
 ('frmProductionReceipt', '成品入库', 'tb_Business', 'CR'),
 ('frmProductionReturn', '成品退货', 'tb_Business', 'CT'),
 ('frmCuttingBed', '裁床单', 'tb_CuttingBed', 'CB'),
 ('Procedure', '工序工价', 'tb_Procedure', 'GX');

-- Modify log (SystemLog.WriteLog): one row per changed field, or per added or deleted row; the
-- rows of one save share LogGUID. Read by the modify history screen.
CREATE TABLE sys_ModifyLog (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  LogGUID VARCHAR(32),
  TableName VARCHAR(50),
  KeyFieldName VARCHAR(50),
  KeyValue VARCHAR(50),
  IsMaster INTEGER,
  Action VARCHAR(10),
  FieldName VARCHAR(50),
  OldValue TEXT,
  NewValue TEXT,
  LogUser VARCHAR(20),
  LogDate DATETIME
);

-- Version history: the stored document (a DataSet as XML) as it was before each version change.
CREATE TABLE sys_BusinessLog (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  DocNo VARCHAR(20),
  VerNo VARCHAR(10),
  TableName VARCHAR(50),
  LogUser VARCHAR(20),
  LogDate DATETIME,
  Data TEXT
);

-- Notices to a document's creator that someone changed it (bllBaseBusiness.NotifyUser).
CREATE TABLE sys_Message (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  Receiver VARCHAR(20),
  Sender VARCHAR(20),
  DocNo VARCHAR(20),
  Content VARCHAR(200),
  SendDate DATETIME
);

-- Business documents. Stock on hand of a goods in a warehouse is the sum over tb_Business /
-- tb_BusinessDetail of Qty * IsAddStock where WarehouseID is that warehouse, less the same sum
-- where FromWarehouseID is (a transfer moves Qty from FromWarehouseID to WarehouseID).
CREATE TABLE tb_Business (
  OrderID VARCHAR(20) PRIMARY KEY,
  FormName VARCHAR(50),
  HappenDay DATETIME,
  VerNo VARCHAR(10),
  ContractID VARCHAR(20),
  ConnectedID VARCHAR(20),
  CustomerID VARCHAR(20),
  Salesman VARCHAR(20),
  WarehouseID VARCHAR(20),
  FromWarehouseID VARCHAR(20),
  IsAddStock INTEGER DEFAULT 0,
  Amount DECIMAL(18,4) DEFAULT 0,
  Profit DECIMAL(18,4) DEFAULT 0,
  Rate DECIMAL(18,4) DEFAULT 0,
  GoodsID VARCHAR(20),
  GoodsName VARCHAR(50),
  Standard VARCHAR(50),
  PayType VARCHAR(20),
  PayAccount VARCHAR(20),
  FinishingData DATETIME,
  Remark VARCHAR(200),
  FlagApp VARCHAR(1) DEFAULT 'N',
  AppUser VARCHAR(20),
  AppDate DATETIME,
  IsPrint VARCHAR(10),
  PrintQty INTEGER DEFAULT 0,
  CreatedBy VARCHAR(20),
  CreationDate DATETIME,
  LastUpdatedBy VARCHAR(20),
  LastUpdateDate DATETIME
);
CREATE TABLE tb_BusinessDetail (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  GoodsID VARCHAR(20),
  GoodsName VARCHAR(50),
  Standard VARCHAR(50),
  Color VARCHAR(20),
  Unit VARCHAR(10),
  Price DECIMAL(18,4) DEFAULT 0,
  Qty DECIMAL(18,4) DEFAULT 0,
  Amount DECIMAL(18,4) DEFAULT 0,
  buyqty DECIMAL(18,4) DEFAULT 0,
  stknum DECIMAL(18,4) DEFAULT 0,
  discount DECIMAL(18,4) DEFAULT 0,
  Giveaway INTEGER DEFAULT 0,
  InOrderID VARCHAR(20),
  ToWarehouseID VARCHAR(20),
  Remark VARCHAR(200)
);
CREATE TABLE tb_BusinessSizeDetail (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  GoodsID VARCHAR(20),
  Qty DECIMAL(18,4) DEFAULT 0
);
CREATE TABLE tb_BusinessReceiveNote (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  ReceiveUser VARCHAR(20),
  ReceiveDate DATETIME,
  Remark VARCHAR(200)
);

-- 裁床单
CREATE TABLE tb_CuttingBed (
  OrderID VARCHAR(20) PRIMARY KEY,
  FormName VARCHAR(50),
  HappenDay DATETIME,
  VerNo VARCHAR(10),
  ContractID VARCHAR(20),
  GoodsID VARCHAR(20),
  Remark VARCHAR(200),
  FlagApp VARCHAR(1) DEFAULT 'N',
  AppUser VARCHAR(20),
  AppDate DATETIME,
  CreatedBy VARCHAR(20),
  CreationDate DATETIME,
  LastUpdatedBy VARCHAR(20),
  LastUpdateDate DATETIME
);
CREATE TABLE tb_CuttingBedDetail (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  GoodsID VARCHAR(20),
  Color VARCHAR(20),
  Qty DECIMAL(18,4) DEFAULT 0,
  Remark VARCHAR(200)
);
CREATE TABLE tb_CuttingBedReceiveNote (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  ReceiveUser VARCHAR(20),
  ReceiveDate DATETIME,
  Remark VARCHAR(200)
);

-- 工序工价
CREATE TABLE tb_Procedure (
  OrderID VARCHAR(20) PRIMARY KEY,
  FormName VARCHAR(50),
  HappenDay DATETIME,
  VerNo VARCHAR(10),
  ContractID VARCHAR(20),
  GoodsID VARCHAR(20),
  Remark VARCHAR(200),
  FlagApp VARCHAR(1) DEFAULT 'N',
  AppUser VARCHAR(20),
  AppDate DATETIME,
  CreatedBy VARCHAR(20),
  CreationDate DATETIME,
  LastUpdatedBy VARCHAR(20),
  LastUpdateDate DATETIME
);
CREATE TABLE tb_ProcedureDetail (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  ProcedureID VARCHAR(20),
  Price DECIMAL(18,4) DEFAULT 0,
  Remark VARCHAR(200)
);
CREATE TABLE tb_ProcedureReceiveNote (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  ReceiveUser VARCHAR(20),
  ReceiveDate DATETIME,
  Remark VARCHAR(200)
);

-- Goods (IsGoodsOrMaterial: 成品档案 or 材料档案), goods categories, pay types
CREATE TABLE tb_Goods (
  GoodsID VARCHAR(20) PRIMARY KEY,
  GoodsName VARCHAR(50),
  Standard VARCHAR(50),
  Color VARCHAR(20),
  Unit VARCHAR(10),
  Barcode VARCHAR(30),
  SellPrice DECIMAL(18,4) DEFAULT 0,
  discount DECIMAL(18,4) DEFAULT 1,
  CategoryID VARCHAR(20),
  IsGoodsOrMaterial VARCHAR(10)
);
CREATE TABLE tb_GoodsCategory (
  CategoryID VARCHAR(20) PRIMARY KEY,
  CategoryName VARCHAR(50)
);
CREATE TABLE tb_PayType (
  PayTypeID VARCHAR(20) PRIMARY KEY,
  PayTypeName VARCHAR(50)
);

-- Attachments of a document (DocID = its number), loaded with the document.
CREATE TABLE tb_AttachFile (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  DocID VARCHAR(20),
  FileTitle VARCHAR(100),
  FileName VARCHAR(200),
  FileExt VARCHAR(10),
  FileSize INTEGER DEFAULT 0,
  FileBody BLOB,
  CreatedBy VARCHAR(20),
  CreationDate DATETIME
);

-- A few finished goods to enter on documents until the product form has made some.
INSERT INTO tb_Goods (GoodsID, GoodsName, Standard, Color, Unit, SellPrice, IsGoodsOrMaterial) VALUES
 ('Goods01', 'T恤', 'M', '白色', '件', 59, '成品档案'),
 ('Goods02', '衬衫', 'L', '蓝色', '件', 129, '成品档案'),
 ('Goods03', '夹克', 'XL', '黑色', '件', 299, '成品档案');

-- 基础资料: 商品资料 / 材料资料 records (frmBusinessProduct, frmBusinessProduct1):
-- the product with its goods lines and supplier lines; a saved record is also the tb_Goods row
-- of its code. The module's menu entries check privilege 131175 in module 1.
CREATE TABLE tb_BusinessProduct (
  OrderID VARCHAR(20) PRIMARY KEY,
  FormName VARCHAR(50),
  HappenDay DATETIME,
  VerNo VARCHAR(10),
  GoodsID VARCHAR(20),
  GoodsName VARCHAR(50),
  IsGoodsOrMaterial VARCHAR(10),
  Barcode VARCHAR(30),
  MnemonicCode VARCHAR(20),
  Brand VARCHAR(20),
  PlaceOrigin VARCHAR(50),
  Type VARCHAR(20),
  ColorID VARCHAR(20),
  Standard VARCHAR(50),
  Unit VARCHAR(10),
  Unit1 VARCHAR(10),
  formula1 DECIMAL(18,4) DEFAULT 0,
  Unit2 VARCHAR(10),
  formula2 DECIMAL(18,4) DEFAULT 0,
  Loss DECIMAL(18,4) DEFAULT 0,
  Loss1 DECIMAL(18,4) DEFAULT 0,
  Loss2 DECIMAL(18,4) DEFAULT 0,
  SellPrice DECIMAL(18,4) DEFAULT 0,
  CostPrice DECIMAL(18,4) DEFAULT 0,
  Supplier VARCHAR(50),
  UpperLimit DECIMAL(18,4) DEFAULT 0,
  LowerLimit DECIMAL(18,4) DEFAULT 0,
  IsComputePartStandard BIT DEFAULT 0,
  IsExtractPartStandard BIT DEFAULT 0,
  IsExtractPartName BIT DEFAULT 0,
  Remark VARCHAR(200),
  FlagApp VARCHAR(1) DEFAULT 'N',
  AppUser VARCHAR(20),
  AppDate DATETIME,
  IsPrint VARCHAR(10),
  PrintQty INTEGER DEFAULT 0,
  CreatedBy VARCHAR(20),
  CreationDate DATETIME,
  LastUpdatedBy VARCHAR(20),
  LastUpdateDate DATETIME
);
CREATE TABLE tb_BusinessProductDetail (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  GoodsID VARCHAR(20),
  Qty DECIMAL(18,4) DEFAULT 0,
  Remark VARCHAR(200)
);
CREATE TABLE tb_BusinessProductReceiveNote (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  TraderID VARCHAR(20),
  Price DECIMAL(18,4) DEFAULT 0,
  Remark VARCHAR(200)
);
INSERT INTO sys_BusinessTables (FormName, BusinessName, TableName, DocCode) VALUES
 ('frmBusinessProduct', '商品资料', 'tb_BusinessProduct', 'SP'),
 ('frmBusinessProduct1', '材料资料', 'tb_BusinessProduct', 'CL');
INSERT INTO sys_UserRights (Account, ModuleID, PrivilegeNo, Authorities) VALUES ('admin', 1, 131175, 2147483647);

-- 基础资料 dictionaries (frmCustomer, frmTrader, frmBranch, frmUnit, frmType, frmBrand, frmPerson,
-- frmAccounting, frmCommonDataDict): one table each, keyed by the code.
CREATE TABLE tb_Customer (
  CustomerID VARCHAR(20) PRIMARY KEY,
  CustomerName VARCHAR(100),
  Contact VARCHAR(50),
  Phone VARCHAR(50),
  Address VARCHAR(200)
);
CREATE TABLE tb_Trader (
  TraderID VARCHAR(20) PRIMARY KEY,
  TraderName VARCHAR(100),
  Contact VARCHAR(50),
  Phone VARCHAR(50),
  Address VARCHAR(200)
);
CREATE TABLE tb_Branch (
  BranchID VARCHAR(20) PRIMARY KEY,
  BranchName VARCHAR(50),
  IsWarehouse BOOLEAN DEFAULT 0
);
CREATE TABLE tb_Unit (
  UnitID VARCHAR(20) PRIMARY KEY,
  UnitName VARCHAR(50)
);
CREATE TABLE tb_Type (
  TypeID VARCHAR(20) PRIMARY KEY,
  TypeName VARCHAR(50)
);
CREATE TABLE tb_Brand (
  BrandID VARCHAR(20) PRIMARY KEY,
  BrandName VARCHAR(50)
);
CREATE TABLE tb_Person (
  PersonID VARCHAR(20) PRIMARY KEY,
  PersonName VARCHAR(50)
);
CREATE TABLE tb_Accounting (
  AccountingID VARCHAR(20) PRIMARY KEY,
  AccountingName VARCHAR(50),
  ParentID VARCHAR(20)
);
CREATE TABLE tb_CommonDataDict (
  DataCode VARCHAR(20) PRIMARY KEY,
  DataName VARCHAR(50),
  DataType VARCHAR(50)
);

-- 促销与特价: 时段促销 frmTimePromotion, 时段特价 frmTimeSpecial, 商品特价 frmGoodsSpecial.
-- A document's time range (datefrom, dateto), its special price (price), multiple (Rate) and
-- discount points (Profit); its goods lines carry their special price (Price).
CREATE TABLE tb_Promotion (
  OrderID VARCHAR(20) PRIMARY KEY,
  FormName VARCHAR(50),
  HappenDay DATETIME,
  VerNo VARCHAR(10),
  ConnectedID VARCHAR(20),
  CustomerID VARCHAR(20),
  Salesman VARCHAR(20),
  WarehouseID VARCHAR(20),
  IsAddStock INTEGER DEFAULT 0,
  Amount DECIMAL(18,4) DEFAULT 0,
  Profit DECIMAL(18,4) DEFAULT 0,
  Rate DECIMAL(18,4) DEFAULT 0,
  GoodsID VARCHAR(20),
  GoodsName VARCHAR(50),
  Standard VARCHAR(50),
  datefrom DATETIME,
  dateto DATETIME,
  price DECIMAL(18,4) DEFAULT 0,
  Remark VARCHAR(200),
  FlagApp VARCHAR(1) DEFAULT 'N',
  AppUser VARCHAR(20),
  AppDate DATETIME,
  IsPrint VARCHAR(10),
  PrintQty INTEGER DEFAULT 0,
  CreatedBy VARCHAR(20),
  CreationDate DATETIME,
  LastUpdatedBy VARCHAR(20),
  LastUpdateDate DATETIME
);
CREATE TABLE tb_PromotionDetail (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  GoodsID VARCHAR(20),
  GoodsName VARCHAR(50),
  Standard VARCHAR(50),
  Color VARCHAR(20),
  Unit VARCHAR(10),
  Price DECIMAL(18,4) DEFAULT 0,
  Remark VARCHAR(200)
);
CREATE TABLE tb_PromotionReceiveNote (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  ReceiveUser VARCHAR(20),
  Amount DECIMAL(18,4) DEFAULT 0,
  ReceiveDate DATETIME,
  Remark VARCHAR(200)
);
INSERT INTO sys_BusinessTables (FormName, BusinessName, TableName, DocCode) VALUES
 ('frmTimePromotion', '时段促销', 'tb_Promotion', 'SC'),
 ('frmTimeSpecial', '时段特价', 'tb_Promotion', 'SJ'),
 ('frmGoodsSpecial', '商品特价', 'tb_Promotion', 'TJ');

-- 配货收货单 (frmStockPurchaseReceipt, adds stock) and 配货订单 (frmStockOrder,
-- leaves stock) in tb_Business; 采购计划 (frmPurchaseArrange) in its own tables. The goods row
-- carries its supplier (CustomerName), which 采购计划 copies onto a line (Models.tb_TraderSearch).
INSERT INTO sys_BusinessTables (FormName, BusinessName, TableName, DocCode) VALUES
 ('frmStockPurchaseReceipt', '配货收货单', 'tb_Business', 'SH'),
 ('frmStockOrder', '配货订单', 'tb_Business', 'DH'),
 ('frmPurchaseArrange', '采购计划', 'tb_PurchaseArrange', 'JH');
ALTER TABLE tb_Goods ADD COLUMN CustomerName VARCHAR(50);
UPDATE tb_Goods SET CustomerName = CASE GoodsID WHEN 'Goods03' THEN '华东服装厂' ELSE '广州纺织公司' END;
CREATE TABLE tb_PurchaseArrange (
  OrderID VARCHAR(20) PRIMARY KEY,
  FormName VARCHAR(50),
  HappenDay DATETIME,
  VerNo VARCHAR(10),
  ContractID VARCHAR(20),
  CustomerID VARCHAR(20),
  Salesman VARCHAR(20),
  IsAddStock INTEGER DEFAULT 0,
  Amount DECIMAL(18,4) DEFAULT 0,
  Profit DECIMAL(18,4) DEFAULT 0,
  Rate DECIMAL(18,4) DEFAULT 0,
  GoodsID VARCHAR(20),
  GoodsName VARCHAR(50),
  Standard VARCHAR(50),
  Remark VARCHAR(200),
  FlagApp VARCHAR(1) DEFAULT 'N',
  AppUser VARCHAR(20),
  AppDate DATETIME,
  IsPrint VARCHAR(10),
  PrintQty INTEGER DEFAULT 0,
  CreatedBy VARCHAR(20),
  CreationDate DATETIME,
  LastUpdatedBy VARCHAR(20),
  LastUpdateDate DATETIME
);
CREATE TABLE tb_PurchaseArrangeDetail (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  GoodsID VARCHAR(20),
  TraderGoodsID VARCHAR(50),
  Price DECIMAL(18,4) DEFAULT 0,
  Qty DECIMAL(18,4) DEFAULT 0,
  Amount DECIMAL(18,4) DEFAULT 0,
  DeliveryDay DATETIME,
  Remark VARCHAR(200)
);
CREATE TABLE tb_PurchaseArrangeReceiveNote (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  ReceiveUser VARCHAR(20),
  Amount DECIMAL(18,4) DEFAULT 0,
  ReceiveDate DATETIME,
  Remark VARCHAR(200)
);

-- 往来账 (bllAccount): statements, payments and accounts. The statements and
-- accounts are kept in tb_Account; their lines name the document picked (InOrderID, InDate) with
-- its quantity and amount, what was open (WQty, WAmount) and what this account settles (YQty,
-- YAmount). The payments (付款单, 收款单) are tb_Business documents.
CREATE TABLE tb_Account (
  OrderID VARCHAR(20) PRIMARY KEY,
  FormName VARCHAR(50),
  HappenDay DATETIME,
  VerNo VARCHAR(10),
  ContractID VARCHAR(20),
  ConnectedID VARCHAR(20),
  CustomerID VARCHAR(20),
  Salesman VARCHAR(20),
  IsAddStock INTEGER DEFAULT 0,
  Amount DECIMAL(18,4) DEFAULT 0,
  Profit DECIMAL(18,4) DEFAULT 0,
  Rate DECIMAL(18,4) DEFAULT 0,
  GoodsID VARCHAR(20),
  GoodsName VARCHAR(50),
  Standard VARCHAR(50),
  Remark VARCHAR(200),
  FlagApp VARCHAR(1) DEFAULT 'N',
  AppUser VARCHAR(20),
  AppDate DATETIME,
  IsPrint VARCHAR(10),
  PrintQty INTEGER DEFAULT 0,
  CreatedBy VARCHAR(20),
  CreationDate DATETIME,
  LastUpdatedBy VARCHAR(20),
  LastUpdateDate DATETIME
);
CREATE TABLE tb_AccountDetail (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  GoodsID VARCHAR(20),
  GoodsName VARCHAR(50),
  Standard VARCHAR(50),
  Color VARCHAR(20),
  Unit VARCHAR(10),
  Price DECIMAL(18,4) DEFAULT 0,
  Qty DECIMAL(18,4) DEFAULT 0,
  Amount DECIMAL(18,4) DEFAULT 0,
  InOrderID VARCHAR(20),
  InDate DATETIME,
  WQty DECIMAL(18,4) DEFAULT 0,
  WAmount DECIMAL(18,4) DEFAULT 0,
  YQty DECIMAL(18,4) DEFAULT 0,
  YAmount DECIMAL(18,4) DEFAULT 0,
  Remark VARCHAR(200)
);
CREATE TABLE tb_AccountReceiveNote (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  ReceiveUser VARCHAR(20),
  Amount DECIMAL(18,4) DEFAULT 0,
  ReceiveDate DATETIME,
  Remark VARCHAR(200)
);
INSERT INTO sys_BusinessTables (FormName, BusinessName, TableName, DocCode) VALUES
 ('frmPurchaseAccount', '供应商对账', 'tb_Account', 'GD'),
 ('frmPurchaseAccount2', '付款单', 'tb_Business', 'FK'),
 ('frmSalesAccount', '销售对账', 'tb_Account', 'XD'),
 ('frmSalesAccount2', '收款单', 'tb_Business', 'SK'),
 ('frmCapitalBusinessAccount', '资金账', 'tb_Account', 'ZJ'),
 ('frmCashBusinessAccount', '现金银行账', 'tb_Account', 'XJ'),
 ('frmOtherBusinessAccount', '其他账', 'tb_Account', 'QT'),
 ('frmOutlayBusinessAccount', '费用账', 'tb_Account', 'FY');

-- Sales and retail documents: the collected amount and barcode of a retail sale's lines
-- (frmRetailReceipt); the document kinds of these forms are among the rows of sys_BusinessTables above.
ALTER TABLE tb_BusinessDetail ADD COLUMN CollectAmount DECIMAL(18,4) DEFAULT 0;
ALTER TABLE tb_BusinessDetail ADD COLUMN Barcode VARCHAR(30);

-- Production: 工序工价 (Procedure) header and line columns, 计件产量 (Output),
-- 固定工资 (frmFixedSalary) and the workers they name (tb_Workers).
ALTER TABLE tb_Procedure ADD COLUMN CustomerID VARCHAR(20);
ALTER TABLE tb_Procedure ADD COLUMN GoodsName VARCHAR(50);
ALTER TABLE tb_Procedure ADD COLUMN Standard VARCHAR(50);
ALTER TABLE tb_Procedure ADD COLUMN Salesman VARCHAR(20);
ALTER TABLE tb_Procedure ADD COLUMN IsAddStock INTEGER DEFAULT 0;
ALTER TABLE tb_Procedure ADD COLUMN Qty DECIMAL(18,4) DEFAULT 0;
ALTER TABLE tb_Procedure ADD COLUMN DetailAmount DECIMAL(18,4) DEFAULT 0;
ALTER TABLE tb_Procedure ADD COLUMN ReceiveNoteAmount DECIMAL(18,4) DEFAULT 0;
ALTER TABLE tb_Procedure ADD COLUMN IsPrint VARCHAR(10);
ALTER TABLE tb_Procedure ADD COLUMN PrintQty INTEGER DEFAULT 0;
ALTER TABLE tb_ProcedureDetail ADD COLUMN ProcedureName VARCHAR(50);
ALTER TABLE tb_ProcedureReceiveNote ADD COLUMN Amount DECIMAL(18,4) DEFAULT 0;

CREATE TABLE tb_Workers (
  CustomerID VARCHAR(20) PRIMARY KEY,
  CustomerName VARCHAR(50),
  Organization VARCHAR(50)
);
INSERT INTO tb_Workers (CustomerID, CustomerName, Organization) VALUES
 ('W001', '张三', '裁剪组'),
 ('W002', '李四', '车缝组'),
 ('W003', '王五', '整烫组');

CREATE TABLE tb_Output (
  OrderID VARCHAR(20) PRIMARY KEY,
  FormName VARCHAR(50),
  HappenDay DATETIME,
  VerNo VARCHAR(10),
  ContractID VARCHAR(20),
  CustomerID VARCHAR(20),
  GoodsID VARCHAR(20),
  GoodsName VARCHAR(50),
  Standard VARCHAR(50),
  Salesman VARCHAR(20),
  IsAddStock INTEGER DEFAULT 0,
  Qty DECIMAL(18,4) DEFAULT 0,
  DetailAmount DECIMAL(18,4) DEFAULT 0,
  ReceiveNoteAmount DECIMAL(18,4) DEFAULT 0,
  Remark VARCHAR(200),
  FlagApp VARCHAR(1) DEFAULT 'N',
  AppUser VARCHAR(20),
  AppDate DATETIME,
  IsPrint VARCHAR(10),
  PrintQty INTEGER DEFAULT 0,
  CreatedBy VARCHAR(20),
  CreationDate DATETIME,
  LastUpdatedBy VARCHAR(20),
  LastUpdateDate DATETIME
);
-- ProduceDate and BalanceDate are text: the form copies them from the line above as text.
CREATE TABLE tb_OutputDetail (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  WorkersID VARCHAR(20),
  WorkersName VARCHAR(50),
  Organization VARCHAR(50),
  GoodsID VARCHAR(20),
  ContractID VARCHAR(20),
  ProcedureOrderID VARCHAR(20),
  ProcedureID VARCHAR(20),
  ProcedureName VARCHAR(50),
  ProcedureQty DECIMAL(18,4) DEFAULT 0,
  OutPutfQty DECIMAL(18,4) DEFAULT 0,
  OutPutDiffQty DECIMAL(18,4) DEFAULT 0,
  Price DECIMAL(18,4) DEFAULT 0,
  Qty DECIMAL(18,4) DEFAULT 0,
  Amount DECIMAL(18,4) DEFAULT 0,
  ProduceDate VARCHAR(20),
  BalanceDate VARCHAR(20),
  Remark VARCHAR(200)
);
CREATE TABLE tb_OutputReceiveNote (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  ReceiveUser VARCHAR(20),
  Amount DECIMAL(18,4) DEFAULT 0,
  ReceiveDate DATETIME,
  Remark VARCHAR(200)
);

CREATE TABLE tb_FixedSalary (
  OrderID VARCHAR(20) PRIMARY KEY,
  FormName VARCHAR(50),
  HappenDay DATETIME,
  VerNo VARCHAR(10),
  ContractID VARCHAR(20),
  CustomerID VARCHAR(20),
  GoodsID VARCHAR(20),
  GoodsName VARCHAR(50),
  Standard VARCHAR(50),
  Salesman VARCHAR(20),
  IsAddStock INTEGER DEFAULT 0,
  Qty DECIMAL(18,4) DEFAULT 0,
  DetailAmount DECIMAL(18,4) DEFAULT 0,
  ReceiveNoteAmount DECIMAL(18,4) DEFAULT 0,
  Remark VARCHAR(200),
  FlagApp VARCHAR(1) DEFAULT 'N',
  AppUser VARCHAR(20),
  AppDate DATETIME,
  IsPrint VARCHAR(10),
  PrintQty INTEGER DEFAULT 0,
  CreatedBy VARCHAR(20),
  CreationDate DATETIME,
  LastUpdatedBy VARCHAR(20),
  LastUpdateDate DATETIME
);
CREATE TABLE tb_FixedSalaryDetail (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  WorkersID VARCHAR(20),
  WorkersName VARCHAR(50),
  Organization VARCHAR(50),
  FixedSalary DECIMAL(18,4) DEFAULT 0,
  Remark VARCHAR(200)
);
CREATE TABLE tb_FixedSalaryReceiveNote (
  isid INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderID VARCHAR(20),
  Queue INTEGER,
  ReceiveUser VARCHAR(20),
  Amount DECIMAL(18,4) DEFAULT 0,
  ReceiveDate DATETIME,
  Remark VARCHAR(200)
);
INSERT INTO sys_BusinessTables (FormName, BusinessName, TableName, DocCode) VALUES
 ('Output', '计件产量', 'tb_Output', 'JJ'),
 ('frmFixedSalary', '固定工资', 'tb_FixedSalary', 'GZ');
