/*
 * Tests for the business layer's document rules, run against a fresh database. Each test gets its
 * own temporary folder and database file, started through DataProvider in the constructor and
 * removed in Dispose. Document tests follow one order: GetBusinessByKey with an empty key,
 * NewBusiness, AddLine on CurrentBusiness, then Save of CreateSaveData. They then reload, approve,
 * undo, search and delete through the same bll object. Master-data tests use CreateDataBinder and
 * Update instead. The Database collection keeps these tests from running in parallel with other
 * tests that share DataProvider.
 */
using System;
using System.Data;
using System.IO;
using Business;
using Common;
using Models;
using Server.DataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs L7, L8, L9 and the data layer's rules, each on a fresh database made from schema.sql.
    /// </summary>
    [Collection("Database")]
    public class BusinessTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder name and
        /// database.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public BusinessTests()
        {
            Directory.CreateDirectory(dir);
            // DataProvider.Start is static, so this database serves every call made in the test.
            DataProvider.Start(Path.Combine(dir, "erp.db"), "admin");
        }

        public void Dispose()
        {
            // The recursive delete removes the database file along with the folder.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Rows.Add with no arguments adds a row of column defaults. Only GoodsID and Qty are set,
        /// and the rest is left to the save.
        /// </summary>
        private static void AddLine(DataSet doc, string table, string goodsID, decimal qty)
        {
            DataRow row = doc.Tables[table].Rows.Add();
            row["GoodsID"] = goodsID;
            row["Qty"] = qty;
        }

        [Fact]
        public void CuttingBedDocumentLifecycle()
        {
            var bll = new bllCuttingBed("frmCuttingBed");
            // An empty key with true is loaded before NewBusiness. This gives CurrentBusiness its
            // header and detail tables, which AddLine needs.
            bll.GetBusinessByKey("", true);
            bll.NewBusiness();
            bll.DataBindRow["HappenDay"] = DateTime.Today;
            AddLine(bll.CurrentBusiness, tb_CuttingBedDetail.__TableName, "G1", 3);
            AddLine(bll.CurrentBusiness, tb_CuttingBedDetail.__TableName, "G2", 4);
            SaveResult saved = bll.Save(bll.CreateSaveData(bll.CurrentBusiness, UpdateType.Add));
            Assert.True(saved.Success);
            // Number format is the prefix, today's date, then a three-digit counter. A fresh
            // database makes this the first of the day, 001.
            Assert.Equal("CB" + DateTime.Today.ToString("yyyyMMdd") + "001", saved.DocNo);

            DataSet doc = bll.GetBusinessByKey(saved.DocNo, true);
            Assert.Equal(2, doc.Tables[tb_CuttingBedDetail.__TableName].Rows.Count);
            // The save writes the header's number into each detail row's OrderID.
            Assert.Equal(saved.DocNo, doc.Tables[tb_CuttingBedDetail.__TableName].Rows[1]["OrderID"]);

            bll.ApprovalBusiness(bll.DataBindRow);
            Assert.Equal("Y", bll.GetBusinessByKey(saved.DocNo, false).Tables[0].Rows[0]["FlagApp"]);
            bll.UNDOBusiness(bll.DataBindRow);
            DataRow undone = bll.GetBusinessByKey(saved.DocNo, false).Tables[0].Rows[0];
            Assert.Equal("N", undone["FlagApp"]);
            // Undo clears the approver as well as the flag.
            Assert.Equal(DBNull.Value, undone["AppUser"]);

            Assert.Single(bll.GetSummaryByParam(saved.DocNo, saved.DocNo, DateTime.Today, DateTime.Today).Rows);
            // A date range that starts tomorrow finds no document.
            Assert.Empty(bll.GetSummaryByParam("", "", DateTime.Today.AddDays(1), DateTime.Today.AddDays(2)).Rows);

            // An edited line goes to the modify log; a version change keeps version 01 and saves as 02.
            bll.CurrentBusiness.Tables[tb_CuttingBedDetail.__TableName].Rows[1]["Qty"] = 6m;
            // WriteLog compares the edited rows before the save. Row 1 is G2, so Qty goes from 4
            // to 6.
            bll.WriteLog();
            Assert.Equal("6", DataProvider.ExecuteScalar("SELECT NewValue FROM sys_ModifyLog WHERE TableName='tb_CuttingBedDetail' AND FieldName='Qty'"));
            bll.OnChangeVersion = true;
            // With OnChangeVersion set, the save keeps the old state as version 01 and returns the
            // new version, 02, in Tag.
            Assert.Equal("02", bll.Save(bll.CreateSaveData(bll.CurrentBusiness, UpdateType.Modify)).Tag);
            Assert.Single(bll.SearchBusinessLog(saved.DocNo).Tables[0].Rows);
            // Version 01 still holds the pre-edit quantity, 4, while the current document holds 6.
            Assert.Equal(4m, bll.GetBusinessLog(saved.DocNo, "01").Tables[tb_CuttingBedDetail.__TableName].Rows[1]["Qty"]);
            Assert.Equal(6m, bll.GetBusinessByKey(saved.DocNo, false).Tables[tb_CuttingBedDetail.__TableName].Rows[1]["Qty"]);

            Assert.True(bll.Delete(saved.DocNo));
            Assert.Empty(bll.GetBusinessByKey(saved.DocNo, false).Tables[tb_CuttingBedDetail.__TableName].Rows);
            // A second delete of the same number finds nothing and returns false.
            Assert.False(bll.Delete(saved.DocNo));
        }

        [Fact]
        public void SizeDocumentLifecycleWithLogReportAndPrintCount()
        {
            // The form name picks the document kind, and frmPurchaseOrder numbers start with PO.
            var bll = new bllBusinessSize("frmPurchaseOrder");
            bll.GetBusinessByKey("", true);
            bll.NewBusiness();
            AddLine(bll.CurrentBusiness, tb_BusinessDetail.__TableName, "G1", 2);
            AddLine(bll.CurrentBusiness, tb_BusinessDetail.__TableName, "G2", 5);
            // The size table takes its own line alongside the two ordinary lines; after reload it
            // holds exactly one row.
            AddLine(bll.CurrentBusiness, tb_BusinessSizeDetail.__TableName, "G1", 2);
            string docNo = bll.Save(bll.CreateSaveData(bll.CurrentBusiness, UpdateType.Add)).DocNo;
            Assert.StartsWith("PO", docNo);

            bll.GetBusinessByKey(docNo, true);
            Assert.Single(bll.CurrentBusiness.Tables[tb_BusinessSizeDetail.__TableName].Rows);
            bll.ApprovalBusiness(bll.DataBindRow);
            Assert.Equal("Y", bll.GetBusinessByKey(docNo, false).Tables[0].Rows[0]["FlagApp"]);
            bll.UNDOBusiness(bll.DataBindRow);

            // Edit: the modify log records the changed quantity before the save.
            bll.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[0]["Qty"] = 9m;
            // The log is written before the save, while the old quantity 2 is still known.
            bll.WriteLog();
            Assert.True(bll.Save(bll.CreateSaveData(bll.CurrentBusiness, UpdateType.Modify)).Success);
            DataTable log = bll.QueryBySql("SELECT OldValue, NewValue FROM sys_ModifyLog WHERE TableName='tb_BusinessDetail' AND FieldName='Qty'");
            Assert.Equal(2m, ConvertEx.ToDecimal(log.Rows[0]["OldValue"]));
            Assert.Equal(9m, ConvertEx.ToDecimal(log.Rows[0]["NewValue"]));
            Assert.NotNull(bll.SearchBusinessLog(docNo));

            DataTable report = bll.StockReportSql("", "frmPurchaseOrder", DateTime.Today, DateTime.Today, docNo, "", "", "", "", "", "");
            // Line quantities after the edit are 9 + 5 = 14.
            Assert.Equal(14m, ConvertEx.ToDecimal(report.Compute("SUM(Qty)", "")));
            Assert.Single(bll.GetSummaryByParam(docNo, docNo, DateTime.Today, DateTime.Today).Rows);

            bll.ReportPrintEnd(docNo);
            // Each ReportPrintEnd adds one to PrintQty; the database returns it as a long.
            Assert.Equal(1L, bll.GetBusinessByKey(docNo, false).Tables[0].Rows[0]["PrintQty"]);
            Assert.True(bll.Delete(docNo));
            Assert.False(bll.CheckNoExists(docNo));
        }

        [Fact]
        public void CategoryAndPayTypeAreAddedAndReadBack()
        {
            var category = new bllProductCategory();
            // With null, CreateDataBinder gives a new blank row to fill for an add.
            category.CreateDataBinder(null);
            category.DataBindRow[tb_GoodsCategory.__KeyName] = "C01";
            category.DataBindRow["CategoryName"] = "上衣";
            Assert.True(category.Update(UpdateType.Add));
            Assert.Equal("上衣", category.GetDataByKey("C01").Rows[0]["CategoryName"]);
            Assert.True(category.CheckNoExists("C01"));

            var payType = new bllPayType();
            payType.CreateDataBinder(null);
            payType.DataBindRow[tb_PayType.__KeyName] = "P01";
            payType.DataBindRow["PayTypeName"] = "现金";
            payType.Update(UpdateType.Add);
            // P01 is the only pay type, so row 0 of the summary is the one being edited.
            payType.CreateDataBinder(payType.GetSummaryData(true).Rows[0]);
            payType.DataBindRow["PayTypeName"] = "银行转账";
            payType.Update(UpdateType.Modify);
            Assert.Equal("银行转账", payType.GetDataByKey("P01").Rows[0]["PayTypeName"]);
        }

        [Fact]
        public void DuplicateKeyIsRejectedAndMissingKeyFindsNothing()
        {
            var category = new bllProductCategory();
            category.CreateDataBinder(null);
            category.DataBindRow[tb_GoodsCategory.__KeyName] = "C01";
            category.Update(UpdateType.Add);
            category.CreateDataBinder(null);
            category.DataBindRow[tb_GoodsCategory.__KeyName] = "C01";
            category.DataBindRow["CategoryName"] = "重复";
            // The second add with key C01 fails in the database.
            Assert.ThrowsAny<System.Data.Common.DbException>(() => category.Update(UpdateType.Add));
            // The first record stays as added; its name was never set, so it is DBNull.
            Assert.Equal(DBNull.Value, category.GetDataByKey("C01").Rows[0]["CategoryName"]);

            Assert.Empty(category.GetDataByKey("none").Rows);
            Assert.False(category.Delete("none"));
            Assert.Empty(new bllCuttingBed("frmCuttingBed").GetBusinessByKey("none", false).Tables[0].Rows);
        }

        [Fact]
        public void StockOnHandComesFromSavedDocuments()
        {
            DataProvider.ExecuteNonQuery("INSERT INTO tb_Goods (GoodsID, GoodsName, IsGoodsOrMaterial) VALUES ('G1', '衬衫', '成品档案')");
            // A stock take adds 12 of G1 to W1.
            SaveStock("frmStockTake", "W1", "", 12);
            // An allocation moves 5 from W1 to W2, leaving W1 at 12 - 5 = 7 and W2 at 5, with 12
            // in total.
            SaveStock("frmStockAllocate", "W2", "W1", 5);
            var product = new dalProduct(Loginer.CurrentUser);
            Assert.Equal(7m, ConvertEx.ToDecimal(product.SearchBy("成品档案", "G1", "W1").Rows[0][tb_Goods.stknum]));
            Assert.Equal(5m, ConvertEx.ToDecimal(product.SearchBy("成品档案", "G1", "W2").Rows[0][tb_Goods.stknum]));
            Assert.Equal(12m, ConvertEx.ToDecimal(product.SearchBy("成品档案", "G1", "").Rows[0][tb_Goods.stknum]));
            // G1 is a finished goods record, so a material search returns no row.
            Assert.Empty(product.SearchBy("材料档案", "G1", "").Rows);
        }

        private static void SaveStock(string formName, string warehouse, string fromWarehouse, decimal qty)
        {
            var bll = new bllBusiness(formName);
            bll.GetBusinessByKey("", true);
            bll.NewBusiness();
            bll.DataBindRow[tb_Business.WarehouseID] = warehouse;
            bll.DataBindRow["FromWarehouseID"] = fromWarehouse;
            // IsAddStock is set to 1 for both the take and the allocation.
            bll.DataBindRow[tb_Business.IsAddStock] = 1;
            AddLine(bll.CurrentBusiness, tb_BusinessDetail.__TableName, "G1", qty);
            Assert.True(bll.Save(bll.CreateSaveData(bll.CurrentBusiness, UpdateType.Add)).Success);
        }
    }
}
