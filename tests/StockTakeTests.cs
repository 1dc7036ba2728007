/*
 * Drives the stock-count form through one FormHarness held as a field and seeded with 12 of
 * Goods01 in warehouse 01. xUnit creates a new class instance for each test and calls Dispose
 * after it, so each test gets its own form. The count test checks that a line's Qty is the counted
 * amount minus stock, so saving brings stock to the count. The transfer test opens
 * frmStockAllocate without the harness and reaches its private members by reflection. The last two
 * tests check the base form's numbering, list refresh and button states around approval, undoing
 * it and 变更.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Core.Interfaces;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using FormModule;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs I1 (库存盘点单 frmStockTake) and I2 (仓库调拨单 frmStockAllocate) through the form and its
    /// business object, and the document rules of the base form (P2): a saved new document gets its
    /// number, approval locks it.
    /// </summary>
    [Collection("Database")]
    public class StockTakeTests : IDisposable
    {
        // 12 of Goods01 in warehouse 01 before the count.
        private readonly FormHarness<frmStockTake> h = new FormHarness<frmStockTake>(
            "INSERT INTO tb_Business (OrderID, FormName, HappenDay, WarehouseID, IsAddStock) VALUES ('PR0001', 'frmPurchaseReceipt', @p0, '01', 1)",
            "INSERT INTO tb_BusinessDetail (OrderID, GoodsID, Qty) VALUES ('PR0001', 'Goods01', 12)");

        public void Dispose()
        {
            // Closes the form that the harness field opened for this test.
            h.Dispose();
        }

        /// <summary>Types a goods code into line row (as the goods cell does) and then its counted quantity.</summary>
        private void EnterLine(int row, string goodsID, decimal counted)
        {
            // buyqty is the counted column, and the code must be accepted.
            Assert.True(h.EnterLine(row, goodsID, "buyqty", counted));
        }

        /// <summary>
        /// Saves a three-line count, with Goods03 counted at 0, and returns the number shown after
        /// the save.
        /// </summary>
        private string SaveNewStockTake()
        {
            h.Form.DoAdd(h.Button("btnAdd"));
            h.Field<BaseEdit>("txtWarehouseID").EditValue = "01";
            EnterLine(0, "Goods01", 10);
            EnterLine(1, "Goods02", 5);
            EnterLine(2, "Goods03", 0);
            h.Form.DoSave(h.Button("btnSave"));
            return h.Field<TextEdit>("txtSONO").Text;
        }

        [Fact]
        public void StockTakeSavesDifferencesSoStockBecomesTheCount()
        {
            GridView lines = h.Field<GridView>("gvDetail");
            h.Form.DoAdd(h.Button("btnAdd"));
            h.Field<BaseEdit>("txtWarehouseID").EditValue = "01";
            EnterLine(0, "Goods01", 10);
            // stknum shows 12, and Qty is 10 − 12 = −2, the difference the save applies.
            Assert.Equal(12m, Convert.ToDecimal(lines.GetRowCellValue(0, "stknum")));
            Assert.Equal(-2m, Convert.ToDecimal(lines.GetRowCellValue(0, "Qty")));

            // A goods code that does not exist is refused with the form's warning.
            Assert.False(h.Type(1, "NOPE"));

            // Row 1 is reused for Goods02, which has no stock, so the save takes it from 0 to 5.
            EnterLine(1, "Goods02", 5);
            h.Form.DoSave(h.Button("btnSave"));
            string docNo = h.Field<TextEdit>("txtSONO").Text;
            DataSet saved = new Business.bllBusiness("frmStockTake").GetBusinessByKey(docNo, false);
            // Only the two accepted lines are saved.
            Assert.Equal(2, saved.Tables["tb_BusinessDetail"].Rows.Count);
            Assert.Equal(10m, FormHarness.Stock("Goods01"));
            Assert.Equal(5m, FormHarness.Stock("Goods02"));
        }

        [Fact]
        public void StockAllocateMovesStockFromOneWarehouseToTheOther()
        {
            using (frmStockAllocate allocate = new frmStockAllocate())
            {
                allocate.Show();
                // Reads a private field of the allocation form by name, since this form is not
                // wrapped in a harness.
                Func<string, object> field = name => typeof(frmStockAllocate).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(allocate);
                GridView lines = (GridView)field("gvDetail");
                allocate.DoAdd(null);
                ((BaseEdit)field("txtFromWarehouseID")).EditValue = "01";
                ((BaseEdit)field("txtToWarehouseID")).EditValue = "02";
                // The private validating handler is invoked with Goods01 to fill row 0 before that
                // row's quantity is set to 4.
                typeof(frmStockAllocate).GetMethod("OnStockCode_Validating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(allocate, new object[] { new ButtonEdit { Text = "Goods01" }, new CancelEventArgs() });
                lines.SetRowCellValue(0, lines.Columns["Qty"], 4m);
                allocate.DoSave(null);
                Assert.StartsWith("DB", ((TextEdit)field("txtSONO")).Text);
            }
            // Checked after the form is disposed: 12 − 4 = 8 stay in warehouse 01 and 4 arrive in
            // warehouse 02.
            Assert.Equal(8m, FormHarness.Stock("Goods01", "01"));
            Assert.Equal(4m, FormHarness.Stock("Goods01", "02"));
        }

        [Fact]
        public void SavingANewDocumentNumbersItAndListsIt()
        {
            string docNo = SaveNewStockTake();
            // The first 盘点单 of the day gets PD, today's date and 001. The save shows a 提示 message,
            // clears DataChanged and lists the new document first in the summary grid.
            Assert.Equal("PD" + DateTime.Today.ToString("yyyyMMdd") + "001", docNo);
            Assert.Contains("提示", h.Messages);
            Assert.False(h.Form.DataChanged);
            DataTable list = (DataTable)h.Field<GridView>("gvSummary").GridControl.DataSource;
            Assert.Equal(docNo, list.Rows[0]["OrderID"]);
        }

        [Fact]
        public void ApprovalLocksTheDocumentUntilUndone()
        {
            SaveNewStockTake();
            Assert.True(h.Button("btnEdit").Enable);
            IButtonInfo change = h.Button("btnChangeVersion");
            // 变更 on an unapproved document is refused, which sets ErrorOccurred on the button
            // info.
            h.Form.DoChangeVersion(change);
            Assert.True(change.ErrorOccurred);

            // After approval only undoing it and 变更 stay enabled among these buttons, and DoEdit
            // does not enter edit mode.
            h.Form.DoApproval(h.Button("btnApproval"));
            Assert.False(h.Button("btnEdit").Enable);
            Assert.False(h.Button("btnDelete").Enable);
            Assert.False(h.Button("btnApproval").Enable);
            Assert.True(h.Button("btnApprovalRev").Enable);
            Assert.True(h.Button("btnChangeVersion").Enable);
            h.Form.DoEdit(h.Button("btnEdit"));
            Assert.False(h.Form.DataChanged);

            // Undoing the approval enables editing again, and DoEdit now sets DataChanged.
            h.Form.DoApprovalRev(h.Button("btnApprovalRev"));
            Assert.True(h.Button("btnEdit").Enable);
            h.Form.DoEdit(h.Button("btnEdit"));
            Assert.True(h.Form.DataChanged);
        }
    }
}
