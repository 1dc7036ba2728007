/*
 * Tests for the four account forms: supplier statement, payment, sales statement and receipt. Each
 * test seeds one purchase receipt (PR001, 700) and one sales document (FH001, 793), then opens the
 * form in a FormHarness. It picks lines from a seeded document through the selection dialog and
 * saves. It then reads the saved header and lines back through bllAccount for statements or
 * bllBusiness for payments and receipts. Pick drives the dialog from a timer, because the dialog
 * opens while the form's button handler is still running.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Business;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using FormModule;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs F4 (供应商对账 frmPurchaseAccount), F5 (付款单 frmPurchaseAccount2), F10 (销售对账
    /// frmSalesAccount) and F11 (收款单 frmSalesAccount2): each picks from a saved purchase receipt
    /// or sales document through frmSelectBusinessDetail, and the amounts it saves; the open
    /// quantity and amount the pick dialog offers (bllAccount).
    /// </summary>
    [Collection("Database")]
    public class AccountTests
    {
        // A purchase receipt (10 x 30 + 5 x 80) and a sales document (4 x 59 + 2 x 129 + 1 x 299).
        private static readonly string[] Documents =
        {
            "INSERT INTO tb_Business (OrderID, FormName, HappenDay, CustomerID, ContractID, IsAddStock, Amount) VALUES ('PR001', 'frmPurchaseReceipt', @p0, 'S001', 'HT-P', 1, 700), ('FH001', 'frmStockSaleReceipt', @p0, 'C001', 'HT-S', -1, 793)",
            "INSERT INTO tb_BusinessDetail (OrderID, GoodsID, GoodsName, Qty, Price, Amount) VALUES ('PR001', 'Goods01', 'T恤', 10, 30, 300), ('PR001', 'Goods02', '衬衫', 5, 80, 400),"
                + " ('FH001', 'Goods01', 'T恤', 4, 59, 236), ('FH001', 'Goods02', '衬衫', 2, 129, 258), ('FH001', 'Goods03', '夹克', 1, 299, 299)",
        };

        /// <summary>
        /// Presses the form's 关联单号 button and, in the dialog that opens, lists the documents of
        /// that kind, ticks the lines given (none: all are taken) and presses 确定.
        /// </summary>
        private static void Pick<T>(FormHarness<T> h, string kind, params int[] lines) where T : Form, new()
        {
            // A Windows Forms timer ticks on the UI thread whenever messages are pumped. It can
            // therefore reach a dialog opened inside the button handler called below, checking
            // every 50 ms.
            Timer picker = new Timer { Interval = 50 };
            picker.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    frmSelectBusinessDetail dialog = f as frmSelectBusinessDetail;
                    if (dialog == null) continue;
                    // The timer is stopped before the clicks below, so later ticks cannot act on
                    // the same dialog a second time.
                    picker.Stop();
                    // The dialog's controls and its table are private instance fields, read by
                    // reflection. A wrong name makes GetField return null, and the call then
                    // throws.
                    Func<string, object> field = name => typeof(frmSelectBusinessDetail).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                    ((ComboBox)field("txtKind")).SelectedValue = kind;
                    ((Button)field("btnSearch")).PerformClick();
                    // _Detail is the table the search fills. The indexes in lines are row
                    // positions in it after btnSearch. For FH001, row 0 is the T恤 line and row 1
                    // the 衬衫 line.
                    DataTable detail = (DataTable)field("_Detail");
                    // With no indexes, nothing is ticked here. The callers that pass none still
                    // get the whole document, as the supplier statement's 720 and the receipt's
                    // 793 show.
                    foreach (int line in lines) detail.Rows[line]["选择"] = true;
                    ((Button)field("btnOK")).PerformClick();
                    // Only the first open dialog of that type is handled.
                    return;
                }
            };
            picker.Start();
            // The handler is called with null event arguments. It runs only when the form reaches
            // it, and the picker acts during this call.
            h.Call("txtConnectedID_ButtonClick", h.Field<ButtonEdit>("txtConnectedID"), null);
            // Disposing also stops a timer that never found a dialog.
            picker.Dispose();
        }

        /// <summary>
        /// Statements are read from tb_Account through bllAccount; payments and receipts are read
        /// from tb_Business through bllBusiness. Rows[0] throws if the number was not saved.
        /// </summary>
        private static DataRow SavedHeader(string table, string docNo)
        {
            DataSet saved = table == "tb_Account" ? new bllAccount("").GetBusinessByKey(docNo, false) : new bllBusiness("").GetBusinessByKey(docNo, false);
            return saved.Tables[table].Rows[0];
        }

        [Fact]
        public void SalesStatementSettlesPartOfTheSalesDocumentAndTheNextOneOffersTheRest()
        {
            using (var h = new FormHarness<frmSalesAccount>(Documents))
            {
                GridView lines = h.Field<GridView>("gvDetail");
                h.Form.DoAdd(h.Button("btnAdd"));
                Pick(h, "frmStockSaleReceipt", 0, 1);
                Assert.Equal("FH001", h.Field<ButtonEdit>("txtConnectedID").Text);
                Assert.Equal("C001", h.Field<BaseEdit>("txtCustomer").EditValue);
                // Of the 4 T恤 this statement settles 3: 3 x 59.
                for (int i = 0; i < lines.RowCount; i++)
                    if (Convert.ToString(lines.GetRowCellValue(i, "GoodsID")) == "Goods01")
                    {
                        // The row is focused before its cell is set, so any form logic that works
                        // on the focused row sees this line.
                        lines.FocusedRowHandle = i;
                        lines.SetRowCellValue(i, lines.Columns["YQty"], 3m);
                    }
                h.Form.DoSave(h.Button("btnSave"));
                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("XD", docNo);

                DataRow saved = SavedHeader("tb_Account", docNo);
                // 衬衫 fully settled is 258, and 3 T恤 x 59 is 177, so the header totals 435.
                Assert.Equal(258m + 177m, Convert.ToDecimal(saved["Amount"]));
                Assert.Equal("FH001", saved["ConnectedID"]);
                Assert.Equal("C001", saved["CustomerID"]);
                Assert.Equal(2, new bllAccount("frmSalesAccount").GetBusinessByKey(docNo, false).Tables["tb_AccountDetail"].Rows.Count);

                // What is left open of the sales document: 1 T恤 (59) and all of the 夹克; the settled 衬衫 is not offered.
                DataTable open = new bllAccount("frmSalesAccount").SelectBusinessDetail("FH001", DateTime.Today, DateTime.Today, "frmStockSaleReceipt");
                // T恤 has 4 - 3 = 1 left open. 衬衫 has 2 - 2 = 0, so only T恤 and 夹克 remain.
                Assert.Equal(2, open.Rows.Count);
                Assert.Equal(new object[] { 1m, 59m }, new object[] { Convert.ToDecimal(open.Rows[0]["未结数量"]), Convert.ToDecimal(open.Rows[0]["未结金额"]) });
                Assert.Equal(299m, Convert.ToDecimal(open.Rows[1]["未结金额"]));
                // Other kinds of account settle their own: the supplier statements see it all open.
                Assert.Equal(236m, Convert.ToDecimal(new bllAccount("frmPurchaseAccount").SelectBusinessDetail("FH001", DateTime.Today, DateTime.Today, "frmStockSaleReceipt").Rows[0]["未结金额"]));
            }
        }

        [Fact]
        public void SupplierStatementTotalsTheSettledLinesAndItsReceiveNotes()
        {
            using (var h = new FormHarness<frmPurchaseAccount>(Documents))
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                // An unknown goods code is refused with a warning (货品编号不存在！).
                var e = new System.ComponentModel.CancelEventArgs();
                // Row 0 is focused so the validation applies to the first line.
                h.Field<GridView>("gvDetail").FocusedRowHandle = 0;
                // A fresh ButtonEdit is passed as the sender, carrying the unknown code NOPE. The
                // handler is expected to set Cancel.
                h.Call("OnStockCode_Validating", new ButtonEdit { Text = "NOPE" }, e);
                Assert.True(e.Cancel);
                Assert.Contains("警告", h.Messages);

                // No indexes are given; the saved 720 shows both lines of PR001 taken: 300 + 400.
                Pick(h, "frmPurchaseReceipt");
                GridView notes = h.Field<GridView>("gvReceiveNote");
                notes.SetRowCellValue(0, notes.Columns["ReceiveUser"], "Zhang");
                // This 20 received is what raises the total from 700 to 720.
                notes.SetRowCellValue(0, notes.Columns["Amount"], 20m);
                h.Form.DoSave(h.Button("btnSave"));
                string docNo = h.Field<TextEdit>("txtSONO").Text;

                // (300 + 400 settled + 20 received) x profit 1 x rate 1
                DataRow saved = SavedHeader("tb_Account", docNo);
                Assert.Equal(720m, Convert.ToDecimal(saved["Amount"]));
                Assert.Equal("S001", saved["CustomerID"]);
                Assert.Equal("PR001", saved["ConnectedID"]);
            }
        }

        [Fact]
        public void PaymentPaysThePickedLinesOfTheReceiptAndIsFoundApprovedAndUndone()
        {
            using (var h = new FormHarness<frmPurchaseAccount2>(Documents))
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                // The customer is set before the pick, matching PR001's supplier S001.
                h.Field<BaseEdit>("txtCustomer").EditValue = "S001";
                Pick(h, "frmPurchaseReceipt", 0);
                h.Form.DoSave(h.Button("btnSave"));
                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("FK", docNo);
                DataSet saved = new bllBusiness("frmPurchaseAccount2").GetBusinessByKey(docNo, false);
                Assert.Equal(300m, Convert.ToDecimal(saved.Tables["tb_Business"].Rows[0]["Amount"]));
                // The payment line points back to the receipt through InOrderID.
                Assert.Equal("PR001", saved.Tables["tb_BusinessDetail"].Rows[0]["InOrderID"]);
                Assert.Single(saved.Tables["tb_BusinessDetail"].Rows);

                // Number and date range are narrowed to this payment, so the summary search finds
                // the document that approval then acts on.
                h.Field<TextEdit>("txt_DocNoFrom").Text = docNo;
                h.Field<TextEdit>("txt_DocNoTo").Text = docNo;
                h.Field<DateEdit>("txt_DocDateFrom").EditValue = DateTime.Today.AddDays(-1);
                h.Field<DateEdit>("txt_DocDateTo").EditValue = DateTime.Today;
                // DoSearchSummary returns a bool, true here when the search ran.
                Assert.True((bool)h.Call("DoSearchSummary"));
                h.Form.DoApproval(h.Button("btnApproval"));
                Assert.Equal("Y", SavedHeader("tb_Business", docNo)["FlagApp"]);
                h.Form.DoApprovalRev(h.Button("btnApprovalRev"));
                // Undoing the approval resets FlagApp to N in the stored header.
                Assert.Equal("N", SavedHeader("tb_Business", docNo)["FlagApp"]);
            }
        }

        [Fact]
        public void ReceiptNeedsTheCustomerThenTakesTheSalesDocumentsAmount()
        {
            using (var h = new FormHarness<frmSalesAccount2>(Documents))
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                // Without the customer the pick is refused with a warning (客户不能为空!).
                h.Call("txtConnectedID_ButtonClick", h.Field<ButtonEdit>("txtConnectedID"), null);
                // Without a customer the pick stops at a warning and no dialog is opened, so Pick
                // is not used here.
                Assert.Contains("警告", h.Messages);

                h.Field<BaseEdit>("txtCustomer").EditValue = "C001";
                Pick(h, "frmStockSaleReceipt");
                h.Form.DoSave(h.Button("btnSave"));
                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("SK", docNo);
                DataRow saved = SavedHeader("tb_Business", docNo);
                // The whole sales document is taken: 236 + 258 + 299 = 793.
                Assert.Equal(793m, Convert.ToDecimal(saved["Amount"]));
                Assert.Equal("FH001", saved["ConnectedID"]);
                Assert.Equal("frmSalesAccount2", saved["FormName"]);
            }
        }
    }
}
