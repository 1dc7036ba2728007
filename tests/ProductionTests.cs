/*
 * Drives the production forms through FormHarness on fresh databases. A document is started with
 * DoAdd, its lines are entered with the harness's Type, Set and Pick, and it is saved with DoSave.
 * Each saved document is then read back through the business classes, using the number the form
 * puts in txtSONO. A rejected code shows up as a false Type result plus a captured warning. The
 * ProcedureSheet seed gives sheet GX0001 for 100 pieces of Goods02, with step 1 at 0.5 and step 2
 * at 1.5, and the piece-rate tests price their lines from it.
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
    /// Jobs F22-F27: 成品入库 and 成品退货 (stock), 成品入库明细表, 工序工价, 计件产量 priced from the
    /// procedure sheet, 固定工资; each through its form on a fresh database.
    /// </summary>
    [Collection("Database")]
    public class ProductionTests
    {
        /// <summary>
        /// Two statements in one string. HappenDay is bound to the harness's parameter, which is
        /// today.
        /// </summary>
        private const string ProcedureSheet =
            "INSERT INTO tb_Procedure (OrderID, FormName, HappenDay, GoodsID, ContractID, Qty) VALUES ('GX0001', 'Procedure', @p0, 'Goods02', 'HT01', 100);"
            + "INSERT INTO tb_ProcedureDetail (OrderID, ProcedureID, ProcedureName, Price) VALUES ('GX0001', '1', 'cut', 0.5), ('GX0001', '2', 'sew', 1.5)";

        [Fact]
        public void ProductionReceiptAddsStockAndTheReportListsItsLines()
        {
            using (var h = new FormHarness<frmProductionReceipt>())
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                h.Field<BaseEdit>("txtWarehouseID").EditValue = "01";
                // Type runs the stock-code validating handler as the cell would, and true means
                // Goods01 was accepted.
                Assert.True(h.Type(0, "Goods01"));
                h.Set(0, "Qty", 10m);
                h.Set(0, "Price", 50m);
                Assert.True(h.Type(1, "Goods02"));
                h.Set(1, "Qty", 4m);
                h.Set(1, "Price", 80m);
                // The unknown code is refused, and the warning box it raises is captured by the
                // harness.
                Assert.False(h.Type(2, "NOPE"));
                Assert.Contains("警告", h.Messages);
                h.Form.DoSave(h.Button("btnSave"));

                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("CR", docNo);
                DataSet saved = new Business.bllBusiness("frmProductionReceipt").GetBusinessByKey(docNo, false);
                // Amount totals the lines: 10 × 50 + 4 × 80 = 820.
                Assert.Equal(820m, Convert.ToDecimal(saved.Tables["tb_Business"].Rows[0]["Amount"]));
                Assert.Equal(2, saved.Tables["tb_BusinessDetail"].Rows.Count);
                // Stock of Goods01 in warehouse 01 is the 10 just received.
                Assert.Equal(10m, FormHarness.Stock("Goods01"));

                using (var report = new frmProductionReceiptReport())
                {
                    report.Show();
                    report.DoExport(null);
                    DataTable lines = (DataTable)((PivotGridControl)typeof(frmProductionReceiptReport).GetField("pivotGridControl1",
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(report)).DataSource;
                    // The report has one line for each saved detail line of the document.
                    Assert.Equal(2, lines.Select("OrderID = '" + docNo + "'").Length);
                }
            }
        }

        [Fact]
        public void ProductionReturnTakesStockAway()
        {
            // The seeded receipt of 12 Goods01 into 01 is the stock the return form shows once the
            // code is typed.
            using (var h = new FormHarness<frmProductionReturn>(
                "INSERT INTO tb_Business (OrderID, FormName, HappenDay, WarehouseID, IsAddStock) VALUES ('CR0001', 'frmProductionReceipt', @p0, '01', 1)",
                "INSERT INTO tb_BusinessDetail (OrderID, GoodsID, Qty) VALUES ('CR0001', 'Goods01', 12)"))
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                h.Field<BaseEdit>("txtWarehouseID").EditValue = "01";
                Assert.True(h.Type(0, "Goods01"));
                Assert.Equal(12m, Convert.ToDecimal(h.Field<GridView>("gvDetail").GetRowCellValue(0, "stknum")));
                h.Set(0, "Qty", 3m);
                h.Form.DoSave(h.Button("btnSave"));

                Assert.StartsWith("CT", h.Field<TextEdit>("txtSONO").Text);
                // The 12 received less the 3 returned leaves 9.
                Assert.Equal(9m, FormHarness.Stock("Goods01"));
            }
        }

        [Fact]
        public void ProcedureSheetNumbersItsStepsAndTotalsTheRates()
        {
            using (var h = new FormHarness<Procedure>())
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                h.Field<BaseEdit>("txtGoodsID").EditValue = "Goods01";
                string[] names = { "cut", "sew", "iron" };
                decimal[] rates = { 0.5m, 1.2m, 0.3m };
                for (int i = 0; i < 3; i++)
                {
                    // Steps get no ProcedureID, and the saved sheet numbers them 1, 2 and 3 in
                    // line order.
                    h.Set(i, "ProcedureName", names[i]);
                    h.Set(i, "Price", rates[i]);
                }
                h.Form.DoSave(h.Button("btnSave"));

                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("GX", docNo);
                DataSet saved = new Business.bllProcedure("Procedure").GetBusinessByKey(docNo, false);
                // DetailAmount is the sum of the step rates: 0.5 + 1.2 + 0.3 = 2.0.
                Assert.Equal(2.0m, Convert.ToDecimal(saved.Tables["tb_Procedure"].Rows[0]["DetailAmount"]));
                DataTable steps = saved.Tables["tb_ProcedureDetail"];
                Assert.Equal(new[] { "1", "2", "3" }, new[] { steps.Rows[0]["ProcedureID"], steps.Rows[1]["ProcedureID"], steps.Rows[2]["ProcedureID"] });
                // Using the document number as both bounds and today as the date range finds
                // exactly this sheet.
                Assert.Equal(1, new Business.bllProcedure("Procedure").GetSummaryByParam(docNo, docNo, DateTime.Today, DateTime.Today).Rows.Count);
            }
        }

        [Fact]
        public void OutputIsPricedFromTheProcedureSheet()
        {
            using (var h = new FormHarness<Output>(ProcedureSheet))
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                // The default validating handler refuses the unknown code W999.
                Assert.False(h.Type(0, "W999"));
                Assert.Contains("警告", h.Messages);
                // Picked through the cells' lookups: W002 and the sheet of Goods02.
                h.Pick(0, "WorkersID", 1);
                h.Pick(0, "GoodsID", 0);
                // Step 2 of the sheet is chosen, so its rate of 1.5 becomes the line price.
                h.Set(0, "ProcedureID", "2");
                h.Set(0, "Qty", 80m);
                h.Form.DoSave(h.Button("btnSave"));

                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("JJ", docNo);
                DataRow line = new Business.bllOutput("Output").GetBusinessByKey(docNo, false).Tables["tb_OutputDetail"].Rows[0];
                Assert.Equal("李四", line["WorkersName"]);
                Assert.Equal("GX0001", line["ProcedureOrderID"]);
                Assert.Equal(1.5m, Convert.ToDecimal(line["Price"]));
                // Amount is 80 pieces × 1.5 = 120.
                Assert.Equal(120m, Convert.ToDecimal(line["Amount"]));
                // The sheet's 100 pieces of step 2 less the 80 now entered.
                Assert.Equal(20m, Convert.ToDecimal(new dalProcedure(Common.Loginer.CurrentUser).SelectProcedure("GX0001", "2").Rows[0]["OutPutDiffQty"]));
            }
        }

        [Fact]
        public void PieceRateFollowsTheQuantityAndAStepMissingFromTheSheetLeavesTheRate()
        {
            using (var h = new FormHarness<Output>(ProcedureSheet))
            {
                GridView lines = h.Field<GridView>("gvDetail");
                h.Form.DoAdd(h.Button("btnAdd"));
                h.Type(0, "W001");
                // The goods cell uses its own validating handler, named in the third argument.
                h.Type(0, "Goods02", "OnGoodsID_Validating");
                h.Set(0, "ProcedureID", "1");
                h.Set(0, "Qty", 100m);
                // Step 1 at 0.5 for 100 pieces gives 50. The amount follows a change of Qty, so 30
                // pieces give 15.
                Assert.Equal(50m, Convert.ToDecimal(lines.GetRowCellValue(0, "Amount")));
                h.Set(0, "Qty", 30m);
                Assert.Equal(15m, Convert.ToDecimal(lines.GetRowCellValue(0, "Amount")));

                // Step 9 is not on the sheet, so the price stays at step 1's rate of 0.5.
                h.Set(0, "ProcedureID", "9");
                Assert.Equal(0.5m, Convert.ToDecimal(lines.GetRowCellValue(0, "Price")));
            }
        }

        [Fact]
        public void FixedSalaryTotalsTheSalaries()
        {
            using (var h = new FormHarness<frmFixedSalary>())
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                Assert.True(h.Type(0, "W001"));
                h.Set(0, "FixedSalary", 3000m);
                // The second worker is picked from the lookup dialog rather than typed.
                h.Pick(1, "WorkersID", 1);
                h.Set(1, "FixedSalary", 3200m);
                Assert.False(h.Type(2, "W999"));
                h.Form.DoSave(h.Button("btnSave"));

                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("GZ", docNo);
                DataSet saved = new Business.bllFixedSalary("frmFixedSalary").GetBusinessByKey(docNo, false);
                // The total is 3000 + 3200 = 6200.
                Assert.Equal(6200m, Convert.ToDecimal(saved.Tables["tb_FixedSalary"].Rows[0]["DetailAmount"]));
                // The second line carries the organization of the worker picked for it.
                Assert.Equal("车缝组", saved.Tables["tb_FixedSalaryDetail"].Rows[1]["Organization"]);
            }
        }
    }
}
