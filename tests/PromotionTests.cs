/*
 * Drives three promotion forms the way a user would, through a FormHarness that opens the form,
 * reaches its private fields and buttons by name and records the messages it shows. Each saved
 * document is then read back through bllPromotion to check what reached the database. Every test
 * keeps the same order: DoAdd opens a new document, header fields and grid lines are filled, and
 * DoSave puts the number in txtSONO. Only after the save can that number be used for searches,
 * edits or approval. The xUnit collection attribute keeps these tests from running in parallel
 * with the other classes in the "Database" collection.
 */
using System;
using System.ComponentModel;
using System.Data;
using Business;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using FormModule;
using Server.DataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs F19 (时段促销 frmTimePromotion), F20 (时段特价 frmTimeSpecial) and F21 (商品特价
    /// frmGoodsSpecial) through the form, and the rules their checks rest on: a goods code must
    /// exist, blank lines are dropped on save, a modify is logged and notified.
    /// </summary>
    [Collection("Database")]
    public class PromotionTests
    {

        /// <summary>
        /// Reads a saved document back by its number through a new bllPromotion built for the given
        /// form name, so assertions check stored values rather than what the form still shows.
        /// </summary>
        private static DataSet Saved(string formName, string docNo)
        {
            return new bllPromotion(formName).GetBusinessByKey(docNo, false);
        }

        [Fact]
        public void TimePromotionSavesItsTimeRangeAndIsFoundByNumberAndDate()
        {
            using (var h = new FormHarness<frmTimePromotion>())
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                h.Field<BaseEdit>("txtdatefrom").EditValue = new DateTime(2026, 12, 20);
                h.Field<BaseEdit>("txtProfit").EditValue = "0.9";
                Assert.True(h.EnterLine(0, "Goods01", "Price", 39m));
                Assert.True(h.EnterLine(1, "Goods02", "Price", 99m));
                // The end date is typed last, and 保存 is clicked with the cursor still in it.
                h.Form.ActiveControl = h.Field<DateEdit>("txtdateto");
                // Text is set while the date editor is still the active control, so the save has
                // to pick up an edit that was never committed by leaving the field; the stored
                // dateto below shows that it does.
                h.Field<DateEdit>("txtdateto").Text = "2026-12-25";
                h.Form.DoSave(h.Button("btnSave"));
                string docNo = h.Field<TextEdit>("txtSONO").Text;
                // The number is SC, today's date and 001, which holds only while this is the first
                // such document saved today in the database the harness starts from.
                Assert.Equal("SC" + DateTime.Today.ToString("yyyyMMdd") + "001", docNo);

                DataRow head = Saved("frmTimePromotion", docNo).Tables["tb_Promotion"].Rows[0];
                Assert.Equal(new DateTime(2026, 12, 20), Convert.ToDateTime(head["datefrom"]));
                Assert.Equal(new DateTime(2026, 12, 25), Convert.ToDateTime(head["dateto"]));
                Assert.Equal(0.9m, Convert.ToDecimal(head["Profit"]));
                // Rate is never entered, so 1 is the value the save leaves in it.
                Assert.Equal(1m, Convert.ToDecimal(head["Rate"]));

                h.Field<TextEdit>("txt_DocNoFrom").Text = docNo;
                h.Field<TextEdit>("txt_DocNoTo").Text = docNo;
                h.Field<DateEdit>("txt_DocDateFrom").DateTime = DateTime.Today;
                h.Field<DateEdit>("txt_DocDateTo").DateTime = DateTime.Today;
                // DoSearchSummary is private and returns whether anything matched. The number
                // range with today's dates finds the document, while the same numbers with dates
                // from tomorrow on find nothing.
                Assert.True((bool)h.Call("DoSearchSummary"));
                h.Field<DateEdit>("txt_DocDateFrom").DateTime = DateTime.Today.AddDays(1);
                h.Field<DateEdit>("txt_DocDateTo").DateTime = DateTime.Today.AddDays(30);
                Assert.False((bool)h.Call("DoSearchSummary"));
            }
        }

        [Fact]
        public void TimeSpecialTakesTheGoodsPickedInSelectGoodsAndLogsAModify()
        {
            using (var h = new FormHarness<frmTimeSpecial>())
            {
                // The view is taken before DoAdd, so the same grid can be checked as editable
                // while adding and read-only after the save.
                GridView lines = h.Field<GridView>("gvDetail");
                h.Form.DoAdd(h.Button("btnAdd"));
                Assert.True(lines.OptionsBehavior.Editable);
                h.Field<BaseEdit>("txtContractID").EditValue = "99";
                // What frmSelectGoods hands on when the three goods are ticked.
                DataTable picked = new dalProduct(Common.Loginer.CurrentUser).SelectGoods("Goods0");
                // BusinessDetailCallBack receives the picked table and turns it into grid lines;
                // the price loop and the three saved rows depend on it creating rows 0 to 2.
                h.Call("BusinessDetailCallBack", picked);
                // The prices are 100, 101 and 102, so every saved line must come back at 100 or
                // more.
                for (int row = 0; row < 3; row++) lines.SetRowCellValue(row, lines.Columns["Price"], 100m + row);
                h.Form.DoSave(h.Button("btnSave"));
                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("SJ", docNo);
                Assert.False(lines.OptionsBehavior.Editable);

                DataSet saved = Saved("frmTimeSpecial", docNo);
                // The 99 typed into txtContractID is stored in the header's price column.
                Assert.Equal(99m, Convert.ToDecimal(saved.Tables["tb_Promotion"].Rows[0]["price"]));
                DataTable detail = saved.Tables["tb_PromotionDetail"];
                Assert.Equal(3, detail.Rows.Count);
                foreach (DataRow row in detail.Rows)
                {
                    // Every saved line carries the header's number and a goods name taken from the
                    // picked goods.
                    Assert.Equal(docNo, row["OrderID"]);
                    Assert.NotEqual("", Convert.ToString(row["GoodsName"]));
                    Assert.True(Convert.ToDecimal(row["Price"]) >= 100m);
                }

                // A modify is logged field by field and the creator is told.
                h.Form.DoEdit(h.Button("btnEdit"));
                // Row 1 changes from 101 to 79. The save must rewrite that line and log the new
                // value as the text "79".
                lines.SetRowCellValue(1, lines.Columns["Price"], 79m);
                h.Form.DoSave(h.Button("btnSave"));
                Assert.Equal(79m, Convert.ToDecimal(Saved("frmTimeSpecial", docNo).Tables["tb_PromotionDetail"].Rows[1]["Price"]));
                Assert.Equal("79", Convert.ToString(DataProvider.ExecuteScalar("SELECT NewValue FROM sys_ModifyLog WHERE TableName='tb_PromotionDetail' AND FieldName='Price'")));
                Assert.Equal(1, Convert.ToInt32(DataProvider.ExecuteScalar("SELECT COUNT(*) FROM sys_Message WHERE DocNo=@p0", docNo)));
                // The blank receive-note rows that add and edit put in are not saved.
                Assert.Equal(0, Saved("frmTimeSpecial", docNo).Tables["tb_PromotionReceiveNote"].Rows.Count);
            }
        }

        [Fact]
        public void GoodsSpecialRefusesAnUnknownCodeDropsBlankLinesAndIsApprovedAndUndone()
        {
            using (var h = new FormHarness<frmGoodsSpecial>())
            {
                GridView lines = h.Field<GridView>("gvDetail");
                h.Form.DoAdd(h.Button("btnAdd"));
                Assert.True(h.EnterLine(0, "Goods01", "Price", 29.9m));
                Assert.True(h.EnterLine(1, "Goods02", "Price", 89m));

                // Row 2 is the still-empty third line, and the validating handler acts on the
                // focused row.
                lines.FocusedRowHandle = 2;
                CancelEventArgs e = new CancelEventArgs();
                // The handler is called directly with an editor holding a code that is not among
                // the seeded goods. It must set Cancel, so no goods are filled into the third
                // line.
                h.Call("OnStockCode_Validating", new ButtonEdit { Text = "Goods9" }, e);
                Assert.True(e.Cancel);

                h.Form.DoSave(h.Button("btnSave"));
                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("TJ", docNo);
                // The first recorded message is the 警告 raised by that refusal. The blank third
                // line is dropped on save, which leaves 2 detail rows.
                Assert.Equal("警告", h.Messages[0]);
                Assert.Equal(2, Saved("frmGoodsSpecial", docNo).Tables["tb_PromotionDetail"].Rows.Count);

                // Approval writes FlagApp Y and DoApprovalRev writes N, each straight to the
                // database, as the re-read after each call shows.
                h.Form.DoApproval(h.Button("btnApproval"));
                Assert.Equal("Y", Saved("frmGoodsSpecial", docNo).Tables["tb_Promotion"].Rows[0]["FlagApp"]);
                h.Form.DoApprovalRev(h.Button("btnApprovalRev"));
                Assert.Equal("N", Saved("frmGoodsSpecial", docNo).Tables["tb_Promotion"].Rows[0]["FlagApp"]);
            }
        }
    }
}
