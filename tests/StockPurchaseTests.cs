/*
 * Drives the store purchase receipt, store order and purchase plan forms through FormHarness. Each
 * test checks what the save writes: the document number, the header amount found again through the
 * form's own search, the stock and the modify log. For the plan it also checks the supplier copied
 * onto a line and the version and approval flags. The plan test walks the button states in order:
 * after saving, after approval, after a refused edit, and after 变更 and a second save. No stock is
 * seeded in these tests, so every expected stock figure starts from zero.
 */
using System;
using System.ComponentModel;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using FormModule;
using Library;
using Server.DataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs F8 (配货收货单 frmStockPurchaseReceipt), F9 (配货订单 frmStockOrder) and F6 (采购计划
    /// frmPurchaseArrange) through the form, and the approval rules of 采购计划.
    /// </summary>
    [Collection("Database")]
    public class StockPurchaseTests
    {

        /// <summary>Finds the document by its number and today's date in the search panel.</summary>
        private static DataTable Find<T>(FormHarness<T> h, string docNo) where T : System.Windows.Forms.Form, new()
        {
            h.Field<TextEdit>("txt_DocNoFrom").Text = docNo;
            h.Field<TextEdit>("txt_DocNoTo").Text = docNo;
            // The range starts a day early so a document dated today falls inside it.
            h.Field<DateEdit>("txt_DocDateFrom").EditValue = DateTime.Today.AddDays(-1);
            h.Field<DateEdit>("txt_DocDateTo").EditValue = DateTime.Today;
            // The boolean that DoSearchSummary returns is ignored; callers read the first row of
            // the summary grid's bound table.
            h.Call("DoSearchSummary");
            return (DataTable)h.Field<GridView>("gvSummary").GridControl.DataSource;
        }

        [Fact]
        public void StockPurchaseReceiptAddsItsLinesToStock()
        {
            using (var h = new FormHarness<frmStockPurchaseReceipt>())
            {
                frmStockPurchaseReceipt form = h.Form;
                form.DoAdd(h.Button("btnAdd"));
                h.Field<BaseEdit>("txtWarehouseID").EditValue = "01";
                // The code is typed and GoodsID is set as well; the line is 10 × 20.5 = 205.
                h.EnterLine(0, "Goods01", "GoodsID", "Goods01", "Qty", 10, "Price", 20.5m);
                h.EnterLine(1, "Goods02", "GoodsID", "Goods02", "Qty", 3, "Price", 129);
                // An unknown goods code is refused with the form's warning (货品编号不存在！).
                Assert.False(h.EnterLine(2, "NOPE", "GoodsID", "NOPE", "Qty", 1, "Price", 1));
                // Messages holds exactly these three strings in this order, so the two accepted
                // lines recorded nothing.
                Assert.Equal(new[] { "警告", "OK", "货品编号不存在！" }, h.Messages);
                form.DoSave(h.Button("btnSave"));
                string docNo = h.Field<TextEdit>("txtSONO").Text;
                // Expects SH, today's date and 001, so this must be the first such document today.
                Assert.Equal("SH" + DateTime.Today.ToString("yyyyMMdd") + "001", docNo);

                DataRow found = Find(h, docNo).Rows[0];
                // IsAddStock is 1 for this receipt, and the total is 205 + 3 × 129 = 205 + 387 =
                // 592.
                Assert.Equal(1, Convert.ToInt32(found["IsAddStock"]));
                Assert.Equal(592m, Convert.ToDecimal(found["Amount"]));
                Assert.Equal(10m, FormHarness.Stock("Goods01"));
                Assert.Equal(3m, FormHarness.Stock("Goods02"));
            }
        }

        [Fact]
        public void StockOrderLeavesStockAndLogsItsEdits()
        {
            using (var h = new FormHarness<frmStockOrder>())
            {
                frmStockOrder form = h.Form;
                form.DoAdd(h.Button("btnAdd"));
                h.Field<BaseEdit>("txtWarehouseID").EditValue = "01";
                h.EnterLine(0, "Goods01", "GoodsID", "Goods01", "Qty", 4, "Price", 59);
                // CreateOneDetail is called directly on the grid to append row 1 before it is
                // filled.
                h.Call("CreateOneDetail", h.Field<GridView>("gvDetail"), 0);
                h.EnterLine(1, "Goods03", "GoodsID", "Goods03", "Qty", 1, "Price", 299);
                form.DoSave(h.Button("btnSave"));
                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("DH", docNo);
                // The total is 4 × 59 + 1 × 299 = 236 + 299 = 535, and Goods01 stock stays 0
                // because an order does not move it.
                Assert.Equal(535m, Convert.ToDecimal(Find(h, docNo).Rows[0]["Amount"]));
                Assert.Equal(0m, FormHarness.Stock("Goods01"));

                form.DoEdit(h.Button("btnEdit"));
                // Row 0 is re-entered at 8, giving 8 × 59 + 299 = 472 + 299 = 771, read straight
                // from tb_Business; the modify log must have at least one row keyed by the number.
                h.EnterLine(0, "Goods01", "GoodsID", "Goods01", "Qty", 8, "Price", 59);
                form.DoSave(h.Button("btnSave"));
                Assert.Equal(771m, Convert.ToDecimal(DataProvider.ExecuteScalar("SELECT Amount FROM tb_Business WHERE OrderID=@p0", docNo)));
                Assert.True(Convert.ToInt32(DataProvider.ExecuteScalar("SELECT COUNT(*) FROM sys_ModifyLog WHERE KeyValue=@p0", docNo)) > 0);
                Assert.Equal(0m, FormHarness.Stock("Goods01"));
            }
        }

        [Fact]
        public void PurchaseArrangeCopiesTheSupplierAndLocksAnApprovedPlanUntilItsNewVersion()
        {
            using (var h = new FormHarness<frmPurchaseArrange>())
            {
                frmPurchaseArrange form = h.Form;
                form.DoAdd(h.Button("btnAdd"));
                h.EnterLine(0, "Goods01", "GoodsID", "Goods01", "Qty", 100, "Price", 30);
                h.Call("CreateOneDetail", h.Field<GridView>("gvDetail"), 0);
                // Goods03 picked through the fuzzy search of the cell's button.
                h.Pick(1, "GoodsID", 2);
                h.Set(1, "Qty", 20, "Price", 150);
                // Choosing the goods fills the line's TraderGoodsID with its supplier, and the
                // save keeps that value in tb_PurchaseArrangeDetail.
                Assert.Equal("华东服装厂", h.Field<GridView>("gvDetail").GetRowCellValue(1, "TraderGoodsID"));
                form.DoSave(h.Button("btnSave"));
                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("JH", docNo);
                // The total is 100 × 30 + 20 × 150 = 3000 + 3000 = 6000.
                Assert.Equal(6000m, Convert.ToDecimal(Find(h, docNo).Rows[0]["Amount"]));
                Assert.Equal("华东服装厂", DataProvider.ExecuteScalar("SELECT TraderGoodsID FROM tb_PurchaseArrangeDetail WHERE OrderID=@p0 AND GoodsID='Goods03'", docNo));

                // Unapproved: edit and approve, never delete.
                Assert.True(h.Button("btnEdit").Enable);
                Assert.True(h.Button("btnApproval").Enable);
                Assert.False(h.Button("btnDelete").Enable);

                // Approved: no edit, delete, approval or its undoing; only a new version reopens it.
                form.DoApproval(h.Button("btnApproval"));
                Assert.False(h.Button("btnEdit").Enable);
                Assert.False(h.Button("btnDelete").Enable);
                Assert.False(h.Button("btnApproval").Enable);
                Assert.False(h.Button("btnApprovalRev").Enable);
                Assert.True(h.Button("btnChangeVersion").Enable);
                // The messages so far are counted so the one DoEdit adds can be read by index.
                int shown = h.Messages.Count;
                form.DoEdit(h.Button("btnEdit"));
                Assert.Equal("警告", h.Messages[shown]);   // 单据已经审核，不能修改！
                // The refused edit leaves DataChanged false, so the form never entered edit mode.
                Assert.False(form.DataChanged);

                // 变更 and save: the plan comes back as a new, unapproved version.
                form.DoChangeVersion(h.Button("btnChangeVersion"));
                Assert.True(form.DataChanged);
                form.DoSave(h.Button("btnSave"));
                // After the second save the plan's VerNo is 02 and FlagApp is N, and editing is
                // enabled again.
                Assert.Equal("02", DataProvider.ExecuteScalar("SELECT VerNo FROM tb_PurchaseArrange WHERE OrderID=@p0", docNo));
                Assert.Equal("N", DataProvider.ExecuteScalar("SELECT FlagApp FROM tb_PurchaseArrange WHERE OrderID=@p0", docNo));
                Assert.True(h.Button("btnEdit").Enable);
            }
        }
    }
}
