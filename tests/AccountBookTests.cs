using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using FormModule;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs F29-F32 (资金账, 现金银行账, 其他账, 费用账) through their forms on bllAccount, and the rules
    /// their totals rest on: a line's amounts are its price times its quantities, the document's
    /// amount is (settled amounts + 会计科目 line amounts) x profit rate x exchange rate.
    /// </summary>
    [Collection("Database")]
    public class AccountBookTests
    {
        private const string Accounts = "INSERT INTO tb_Accounting (AccountingID, AccountingName) VALUES ('1001', '库存现金'), ('1002', '银行存款')";

        /// <summary>A 会计科目 line (签收/收付记录) with its amount.</summary>
        private static void EnterAccountLine<T>(FormHarness<T> h, int row, string accountingID, decimal amount) where T : Form, new()
        {
            GridView notes = h.Field<GridView>("gvReceiveNote");
            notes.SetRowCellValue(row, notes.Columns["ReceiveUser"], accountingID);
            notes.SetRowCellValue(row, notes.Columns["Amount"], amount);
        }

        /// <summary>The saved account: tb_Account, tb_AccountDetail, tb_AccountReceiveNote.</summary>
        private static DataSet Stored(string docNo)
        {
            return new Business.bllAccount("").GetBusinessByKey(docNo, false);
        }

        private static DataRow Saved(string docNo)
        {
            return Stored(docNo).Tables["tb_Account"].Rows[0];
        }

        /// <summary>
        /// The job of one account form: a document with lines and 会计科目 lines is saved and numbered,
        /// found by number and date, edited and saved, approved and the approval taken back.
        /// </summary>
        private static void RunJob<T>(string docCode) where T : Library.frmBaseBusinessForm, new()
        {
            using (FormHarness<T> h = new FormHarness<T>(Accounts))
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                h.Field<BaseEdit>("txtCustomer").EditValue = "C001";
                Assert.True(h.EnterLine(0, "Goods01", "Qty", 3, "Price", 12.5m, "YQty", 2));
                Assert.True(h.EnterLine(1, "Goods02", "Qty", 2, "Price", 10, "YQty", 1));
                EnterAccountLine(h, 0, "1001", 100);
                EnterAccountLine(h, 1, "1002", 50);
                h.Form.DoSave(h.Button("btnSave"));
                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.Equal(docCode + DateTime.Today.ToString("yyyyMMdd") + "001", docNo);
                Assert.Equal(185m, Convert.ToDecimal(Saved(docNo)["Amount"]));
                Assert.Equal("C001", Saved(docNo)["CustomerID"]);
                Assert.Equal(2, Stored(docNo).Tables["tb_AccountDetail"].Rows.Count);

                h.Field<TextEdit>("txt_DocNoFrom").Text = docNo;
                h.Field<TextEdit>("txt_DocNoTo").Text = docNo;
                h.Field<DateEdit>("txt_DocDateFrom").EditValue = DateTime.Today.AddDays(-1);
                h.Field<DateEdit>("txt_DocDateTo").EditValue = DateTime.Today;
                Assert.True((bool)h.Call("DoSearchSummary"));

                h.Form.DoEdit(h.Button("btnEdit"));
                Assert.True(h.EnterLine(1, "Goods02", "Qty", 2, "Price", 10, "YQty", 2));
                h.Form.DoSave(h.Button("btnSave"));
                Assert.Equal(195m, Convert.ToDecimal(Saved(docNo)["Amount"]));
                // A new price reprices the settled quantity too: 25 + 12 x 2 + 150.
                h.Form.DoEdit(h.Button("btnEdit"));
                h.Set(1, "Price", 12m);
                h.Form.DoSave(h.Button("btnSave"));
                Assert.Equal(199m, Convert.ToDecimal(Saved(docNo)["Amount"]));

                h.Form.DoApproval(h.Button("btnApproval"));
                Assert.Equal("Y", Saved(docNo)["FlagApp"]);
                h.Form.DoApprovalRev(h.Button("btnApprovalRev"));
                Assert.Equal("N", Saved(docNo)["FlagApp"]);
            }
        }

        [Fact]
        public void CapitalAccountJob() { RunJob<frmCapitalBusinessAccount>("ZJ"); }

        [Fact]
        public void CashAccountJobKeepsCustomerAndConnectedDocumentApart()
        {
            using (FormHarness<frmCashBusinessAccount> h = new FormHarness<frmCashBusinessAccount>(Accounts))
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                h.Field<BaseEdit>("txtCustomer").EditValue = "C001";
                h.Field<BaseEdit>("txtConnectedID").EditValue = "XS0001";
                Assert.True(h.EnterLine(0, "Goods01", "Qty", 1, "Price", 10, "YQty", 1));
                h.Form.DoSave(h.Button("btnSave"));
                DataRow saved = Saved(h.Field<TextEdit>("txtSONO").Text);
                Assert.Equal("C001", saved["CustomerID"]);
                Assert.Equal("XS0001", saved["ConnectedID"]);
            }
            RunJob<frmCashBusinessAccount>("XJ");
        }

        [Fact]
        public void OtherAccountJob() { RunJob<frmOtherBusinessAccount>("QT"); }

        [Fact]
        public void OutlayAccountJob() { RunJob<frmOutlayBusinessAccount>("FY"); }

        /// <summary>
        /// Line amount = price x quantity and settled amount = price x settled quantity, rounded to
        /// cents half to even; the document amount scales the settled and 会计科目 sums by profit
        /// and rate; blank lines, and 会计科目 lines without an account, are not saved; an unknown
        /// goods code is refused.
        /// </summary>
        [Fact]
        public void TotalsRestOnSettledAndAccountLinesTimesProfitAndRate()
        {
            using (FormHarness<frmOtherBusinessAccount> h = new FormHarness<frmOtherBusinessAccount>(Accounts))
            {
                GridView lines = h.Field<GridView>("gvDetail");
                h.Form.DoAdd(h.Button("btnAdd"));
                Assert.True(h.EnterLine(0, "Goods01", "Qty", 1, "Price", 0.125m, "YQty", 3));
                Assert.Equal(0.12m, Convert.ToDecimal(lines.GetRowCellValue(0, "Amount")));
                Assert.Equal(0.38m, Convert.ToDecimal(lines.GetRowCellValue(0, "YAmount")));
                Assert.True(h.EnterLine(1, "Goods02", "Qty", 4, "Price", 10, "YQty", 2));
                EnterAccountLine(h, 0, "1001", 100);
                EnterAccountLine(h, 1, "", 70);
                h.Field<BaseEdit>("txtProfit").EditValue = "1.5";
                h.Field<BaseEdit>("txtRate").EditValue = "2";

                CancelEventArgs e = new CancelEventArgs();
                lines.FocusedRowHandle = 2;
                h.Call("OnStockCode_Validating", new ButtonEdit { Text = "NOPE" }, e);
                Assert.True(e.Cancel);
                Assert.Contains("货品编号不存在！", h.Messages);

                h.Form.DoSave(h.Button("btnSave"));
                string docNo = h.Field<TextEdit>("txtSONO").Text;
                // (0.38 + 20 + 100) x 1.5 x 2
                Assert.Equal(361.14m, Convert.ToDecimal(Saved(docNo)["Amount"]));
                Assert.Equal(2, Stored(docNo).Tables["tb_AccountDetail"].Rows.Count);
                Assert.Equal(1, Stored(docNo).Tables["tb_AccountReceiveNote"].Rows.Count);
            }
        }
    }
}
