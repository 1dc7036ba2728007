/*
 * Drives the purchase forms through FormHarness and checks each save's document number, header and
 * line amounts, and the stock that FormHarness.Stock reports afterwards. Line amounts are quantity
 * times price and the header total is their sum, so each expected figure can be traced from the
 * entered lines. Seed SQL passed to the harness constructor adds a person, an earlier receipt or a
 * parameter value before the form opens. The return test runs once for each 是否允许负库存 setting. A
 * document must be saved before it can be read back, searched or edited.
 */
using System;
using System.ComponentModel;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPivotGrid;
using FormModule;
using Server.DataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs F1 (采购订单 frmPurchaseOrder), F2 (采购收货 frmPurchaseReceipt), F3 (采购退货
    /// frmPurchaseReturn, its stock check) and F7 (采购入库单明细表) through the forms.
    /// </summary>
    [Collection("Database")]
    public class PurchaseTests
    {

        [Fact]
        public void PurchaseOrderSavesItsLinesAndTotalAndLeavesStock()
        {
            // Seeds one person row so the 业务员 lookup has a code to select.
            using (var h = new FormHarness<frmPurchaseOrder>("INSERT INTO tb_Person VALUES ('P01', '张伟')"))
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                h.Field<BaseEdit>("txtCustomer").EditValue = "S001";
                // 业务员 lists 销售员 (tb_Person): the code is kept, the name shown.
                h.Field<LookUpEdit>("txtSalesman").EditValue = "P01";
                Assert.Equal("张伟", h.Field<LookUpEdit>("txtSalesman").Text);
                Assert.True(h.EnterLine(0, "Goods01", "Qty", 10, "Price", 20));
                // The row button (追加行) gives the next line; an unknown code is refused.
                var grid = h.Field<GridView>("gvDetail").GridControl;
                // The navigator's first custom button appends the row that the second line is
                // entered into.
                grid.EmbeddedNavigator.Buttons.DoClick(grid.EmbeddedNavigator.Buttons.CustomButtons[0]);
                // EnterLine returns false when the code is refused, and the form's message is
                // recorded in Messages.
                Assert.False(h.EnterLine(1, "NOPE", "Qty", 1, "Price", 1));
                Assert.Contains("货品编号不存在！", h.Messages);
                Assert.True(h.EnterLine(1, "Goods02", "Qty", 5, "Price", 30));
                h.Form.DoSave(h.Button("btnSave"));

                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.Equal("PO" + DateTime.Today.ToString("yyyyMMdd") + "001", docNo);
                DataSet saved = new Business.bllBusiness("frmPurchaseOrder").GetBusinessByKey(docNo, false);
                // The total is 200 + 5 × 30 = 350, and the second line's own Amount is 150.
                Assert.Equal(350m, Convert.ToDecimal(saved.Tables["tb_Business"].Rows[0]["Amount"]));
                Assert.Equal("P01", saved.Tables["tb_Business"].Rows[0]["Salesman"]);
                // IsAddStock is 0 and Goods01 still shows 0 stock after the save, so an order does
                // not move stock.
                Assert.Equal(0, Convert.ToInt32(saved.Tables["tb_Business"].Rows[0]["IsAddStock"]));
                Assert.Equal(150m, Convert.ToDecimal(saved.Tables["tb_BusinessDetail"].Rows[1]["Amount"]));
                Assert.Equal(0m, FormHarness.Stock("Goods01"));

                // Found again by its number and date range.
                h.Field<TextEdit>("txt_DocNoFrom").Text = docNo;
                h.Field<TextEdit>("txt_DocNoTo").Text = docNo;
                h.Field<DateEdit>("txt_DocDateFrom").DateTime = DateTime.Today;
                h.Field<DateEdit>("txt_DocDateTo").DateTime = DateTime.Today;
                Assert.True((bool)h.Call("DoSearchSummary"));
            }
        }

        [Fact]
        public void PurchaseReceiptAddsStockAndTheReportListsItsLines()
        {
            using (var h = new FormHarness<frmPurchaseReceipt>())
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                h.Field<BaseEdit>("txtWarehouseID").EditValue = "01";
                h.EnterLine(0, "Goods01", "Qty", 20, "Price", 18);
                h.EnterLine(1, "Goods02", "Qty", 10, "Price", 25);
                h.Form.DoSave(h.Button("btnSave"));
                Assert.StartsWith("PR", h.Field<TextEdit>("txtSONO").Text);

                // Edited: the second line's price changes, and with it its amount and the total.
                h.Form.DoEdit(h.Button("btnEdit"));
                GridView lines = h.Field<GridView>("gvDetail");
                // Row 1 is focused as a user would have it, then its price changes from 25 to 26.
                lines.FocusedRowHandle = 1;
                lines.SetRowCellValue(1, lines.Columns["Price"], 26m);
                h.Form.DoSave(h.Button("btnSave"));
                // Only the integer part of the shown total is compared, so decimal formatting does
                // not matter: 20 × 18 + 10 × 26 = 360 + 260 = 620.
                Assert.Equal("620", h.Field<TextEdit>("txtAmount").Text.Split('.')[0]);
                // Stock equals the received quantities, not double them, so re-saving the edited
                // lines did not add them a second time.
                Assert.Equal(20m, FormHarness.Stock("Goods01"));
                Assert.Equal(10m, FormHarness.Stock("Goods02"));

                using (var report = new frmPurchaseReceiptReport())
                {
                    report.Show();
                    report.DoExport(null);
                    // The pivot grid field is private, so its bound DataTable is read by
                    // reflection. It lists both receipt lines, and the Goods02 line stands at the
                    // edited 10 × 26 = 260.
                    DataTable listed = (DataTable)((PivotGridControl)typeof(frmPurchaseReceiptReport).GetField("pivotGridControl1",
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(report)).DataSource;
                    Assert.Equal(2, listed.Rows.Count);
                    Assert.Equal(260m, Convert.ToDecimal(listed.Select("GoodsID='Goods02'")[0]["Amount"]));
                }
            }
        }

        /// <summary>
        /// 4 of Goods01 are in stock. A return within stock goes through; one above it is refused
        /// with the form's message while 是否允许负库存 is 否, and goes through when it is 是.
        /// </summary>
        [Theory]
        [InlineData("否", 3, true, 1)]
        [InlineData("否", 6, false, 4)]
        [InlineData("是", 6, true, -2)]
        public void PurchaseReturnTakesStockAwayWithinTheStockCheck(string allowNegative, int qty, bool saved, int stockAfter)
        {
            // Seeds a receipt of 4 Goods01 into warehouse 01 and sets the negative-stock parameter
            // to the case's value.
            using (var h = new FormHarness<frmPurchaseReturn>(
                "INSERT INTO tb_Business (OrderID, FormName, HappenDay, WarehouseID, IsAddStock) VALUES ('PR0001', 'frmPurchaseReceipt', @p0, '01', 1)",
                "INSERT INTO tb_BusinessDetail (OrderID, GoodsID, Qty) VALUES ('PR0001', 'Goods01', 4)",
                "UPDATE tb_Parameter SET ParameterValue='" + allowNegative + "' WHERE ParameterName='是否允许负库存'"))
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                h.Field<BaseEdit>("txtWarehouseID").EditValue = "01";
                h.EnterLine(0, "Goods01", "Qty", qty, "Price", 10);
                // stknum shows the 4 on hand as soon as the code is entered.
                Assert.Equal(4m, Convert.ToDecimal(h.Field<GridView>("gvDetail").GetRowCellValue(0, "stknum")));
                h.Form.DoSave(h.Button("btnSave"));

                // A PT number appears only when the save went through. The refusal message names
                // stock 4 and quantity 6, so only the refused case records it.
                Assert.Equal(saved, h.Field<TextEdit>("txtSONO").Text.StartsWith("PT"));
                Assert.Equal(!saved, h.Messages.Contains("库存数：4小于出库数：6请重新核对数量！"));
                // A return of 3 leaves 4 − 3 = 1; a refused 6 leaves 4; an allowed 6 leaves 4 − 6
                // = −2.
                Assert.Equal(stockAfter, FormHarness.Stock("Goods01"));
            }
        }
    }
}
