/*
 * Drives the sales, retail, shipment and store-return forms through FormHarness. Warehouse 01 is
 * seeded with one earlier purchase receipt, and each test checks the document prefix, the saved
 * lines and the per-warehouse stock that FormHarness.Stock reports. Outgoing documents subtract
 * their quantities and incoming ones add them, so each expected stock figure is the seeded amount
 * plus or minus the entered lines. The shipment is tested under both settings of 是否允许负库存; the
 * second setting comes from an UPDATE appended to the same seed. The retail test also checks the
 * grid's Amount and CollectAmount columns and the header total before saving.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using FormModule;
using Library;
using Server.DataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs F12 (销售退货 frmSalesReturn), F13 (零售开单 frmRetailReceipt), F14 (零售退货
    /// frmRetailReturn), F16 (配货发货单 frmStockSaleReceipt) and F18 (退仓单 frmStockReturn) through
    /// the forms, with the stock check of the shipment (是否允许负库存 否 / 是) and the retail amounts.
    /// </summary>
    [Collection("Database")]
    public class SalesRetailTests
    {
        /// <summary>12 of Goods01 and 3 of Goods02 in warehouse 01 before each document.</summary>
        private static readonly string[] Stock =
        {
            "INSERT INTO tb_Business (OrderID, FormName, HappenDay, WarehouseID, IsAddStock) VALUES ('PR0001', 'frmPurchaseReceipt', @p0, '01', 1)",
            "INSERT INTO tb_BusinessDetail (OrderID, GoodsID, Qty) VALUES ('PR0001', 'Goods01', 12)",
            "INSERT INTO tb_BusinessDetail (OrderID, GoodsID, Qty) VALUES ('PR0001', 'Goods02', 3)",
        };

        /// <summary>
        /// Reads a saved document's lines back by its number through bllBusiness.
        /// </summary>
        private static DataTable SavedLines(string docNo)
        {
            return new Business.bllBusiness("").GetBusinessByKey(docNo, false).Tables["tb_BusinessDetail"];
        }

        [Fact]
        public void StockSaleReceiptShipsWithinStockAndRefusesALineAboveIt()
        {
            using (var h = new FormHarness<frmStockSaleReceipt>(Stock))
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                h.Field<BaseEdit>("txtWarehouseID").EditValue = "01";
                Assert.True(h.EnterLine(0, "Goods01", "Qty", 5m, "Price", 59m));
                // stknum shows the 12 of Goods01 seeded in warehouse 01.
                Assert.Equal(12m, Convert.ToDecimal(h.Field<GridView>("gvDetail").GetRowCellValue(0, "stknum")));
                // The unknown code is refused. The same row is then used for Goods02 at 4, one
                // more than the 3 on hand.
                Assert.False(h.EnterLine(1, "NOPE"));
                Assert.True(h.EnterLine(1, "Goods02", "Qty", 4m));

                // 是否允许负库存 is 否: 4 above the 3 on hand stops the save with the form's message and
                // zeroes that line, wherever the focus is.
                h.Field<GridView>("gvDetail").FocusedRowHandle = 0;
                h.Form.DoSave(h.Button("btnSave"));
                Assert.Contains(h.Messages, m => m.Contains("库存数：3小于出库数：4"));
                // Row 0 keeps its 5 while row 1 is set to 0, and DataChanged stays true, so the
                // document is still open for correction.
                Assert.Equal(new[] { 5m, 0m }, new[] { 0, 1 }.Select(i => Convert.ToDecimal(h.Field<GridView>("gvDetail").GetRowCellValue(i, "Qty"))));
                Assert.True(h.Form.DataChanged);

                // Lowering row 1 to the 3 on hand lets the save through, leaving 12 − 5 = 7 and 3
                // − 3 = 0.
                h.Field<GridView>("gvDetail").SetRowCellValue(1, h.Field<GridView>("gvDetail").Columns["Qty"], 3m);
                h.Form.DoSave(h.Button("btnSave"));
                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("FH", docNo);
                Assert.Equal(2, SavedLines(docNo).Rows.Count);
                Assert.Equal(7m, FormHarness.Stock("Goods01", "01"));
                Assert.Equal(0m, FormHarness.Stock("Goods02", "01"));
            }
        }

        [Fact]
        public void StockSaleReceiptShipsAboveStockWhileNegativeStockIsAllowed()
        {
            // Same seed plus the parameter set to 是, so 5 of Goods02 against 3 on hand is saved
            // and leaves 3 − 5 = −2.
            string[] seed = { Stock[0], Stock[1], Stock[2], "UPDATE tb_Parameter SET ParameterValue = '是' WHERE ParameterName = '是否允许负库存'" };
            using (var h = new FormHarness<frmStockSaleReceipt>(seed))
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                h.Field<BaseEdit>("txtWarehouseID").EditValue = "01";
                h.EnterLine(0, "Goods02", "Qty", 5m);
                h.Form.DoSave(h.Button("btnSave"));
                Assert.StartsWith("FH", h.Field<TextEdit>("txtSONO").Text);
                Assert.Equal(-2m, FormHarness.Stock("Goods02", "01"));
            }
        }

        [Fact]
        public void StockReturnBringsStockBackFromTheStore()
        {
            using (var h = new FormHarness<frmStockReturn>(Stock))
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                // Goods move from warehouse 02, which holds nothing, into warehouse 01.
                h.Field<BaseEdit>("txtFromWarehouseID").EditValue = "02";
                h.Field<BaseEdit>("txtToWarehouseID").EditValue = "01";
                h.EnterLine(0, "Goods01", "Qty", 2m, "Price", 59m);
                h.EnterLine(1, "Goods02", "Qty", 1m, "Price", 129m);
                h.Form.DoSave(h.Button("btnSave"));
                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("TC", docNo);
                // The total is 2 × 59 + 1 × 129 = 118 + 129 = 247.
                Assert.Equal(247m, Convert.ToDecimal(h.Field<TextEdit>("txtAmount").EditValue));
                // Warehouse 01 gains 2 over its 12, and warehouse 02, which held none, goes to −2.
                Assert.Equal(14m, FormHarness.Stock("Goods01", "01"));
                Assert.Equal(-2m, FormHarness.Stock("Goods01", "02"));
            }
        }

        [Fact]
        public void SalesReturnTakesTheGoodsBackIntoStock()
        {
            using (var h = new FormHarness<frmSalesReturn>(Stock))
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                h.Field<BaseEdit>("txtWarehouseID").EditValue = "01";
                h.EnterLine(0, "Goods01", "Qty", 3m, "Price", 59m);
                // Goods03 has no seeded stock, so the return alone brings it to 1, while Goods01
                // goes from 12 to 15.
                h.EnterLine(1, "Goods03", "Qty", 1m, "Price", 299m);
                h.Form.DoSave(h.Button("btnSave"));
                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("ST", docNo);
                Assert.Equal(2, SavedLines(docNo).Rows.Count);
                Assert.Equal(15m, FormHarness.Stock("Goods01", "01"));
                Assert.Equal(1m, FormHarness.Stock("Goods03", "01"));
            }
        }

        [Fact]
        public void RetailReturnTakesTheGoodsBackIntoStock()
        {
            using (var h = new FormHarness<frmRetailReturn>(Stock))
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                h.Field<BaseEdit>("txtWarehouseID").EditValue = "01";
                h.EnterLine(0, "Goods02", "Qty", 2m, "Price", 129m);
                h.Form.DoSave(h.Button("btnSave"));
                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("LT", docNo);
                // The line amount is 2 × 129 = 258, and Goods02 rises from 3 to 5.
                Assert.Equal(258m, Convert.ToDecimal(SavedLines(docNo).Rows[0]["Amount"]));
                Assert.Equal(5m, FormHarness.Stock("Goods02", "01"));
            }
        }

        [Fact]
        public void RetailReceiptAmountsArePriceTimesQuantityTimesDiscountAndTakeStock()
        {
            using (var h = new FormHarness<frmRetailReceipt>(Stock))
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                h.Field<BaseEdit>("txtWarehouseID").EditValue = "01";
                // The goods' own price (59) and discount (1, full price) come with the code: 59 × 2 = 118.
                h.EnterLine(0, "Goods01", "Qty", 2m);
                // 19.99 × 3 × 0.85 = 50.9745, kept to cents: 50.97.
                h.EnterLine(1, "Goods02", "Price", 19.99m, "Qty", 3m, "discount", 0.85m);
                GridView lines = h.Field<GridView>("gvDetail");
                // Row 0's Amount is 59 × 2 = 118 at full price. Row 1's CollectAmount is the
                // discounted 50.97. textEdit2 holds their sum, 118 + 50.97 = 168.97.
                Assert.Equal(118m, Convert.ToDecimal(lines.GetRowCellValue(0, "Amount")));
                Assert.Equal(50.97m, Convert.ToDecimal(lines.GetRowCellValue(1, "CollectAmount")));
                Assert.Equal(168.97m, Convert.ToDecimal(h.Field<TextEdit>("textEdit2").EditValue));

                h.Form.DoSave(h.Button("btnSave"));
                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("LS", docNo);
                DataTable saved = SavedLines(docNo);
                Assert.Equal(2, saved.Rows.Count);
                // The discounted line is saved with the rounded 50.97 as its Amount, the same as
                // the grid's CollectAmount.
                Assert.Equal(50.97m, Convert.ToDecimal(saved.Rows[1]["Amount"]));
                // Stock left is 12 − 2 = 10 of Goods01 and 3 − 3 = 0 of Goods02.
                Assert.Equal(10m, FormHarness.Stock("Goods01", "01"));
                Assert.Equal(0m, FormHarness.Stock("Goods02", "01"));
            }
        }
    }
}
