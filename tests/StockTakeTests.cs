using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Core.Interfaces;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using FormModule;
using Library;
using Server.DataAccess;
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
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly List<string> messages = new List<string>();
        private readonly Timer closer = new Timer { Interval = 50 };
        private readonly frmStockTake form;

        public StockTakeTests()
        {
            Directory.CreateDirectory(dir);
            DataProvider.Start(Path.Combine(dir, "erp.db"), "admin");
            // 12 of Goods01 in warehouse 01 before the count.
            DataProvider.ExecuteNonQuery("INSERT INTO tb_Business (OrderID, FormName, HappenDay, WarehouseID, IsAddStock) VALUES ('PR0001', 'frmPurchaseReceipt', @p0, '01', 1)", DateTime.Today);
            DataProvider.ExecuteNonQuery("INSERT INTO tb_BusinessDetail (OrderID, GoodsID, Qty) VALUES ('PR0001', 'Goods01', 12)");
            // Message boxes are closed as they come up and their captions kept.
            closer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f.Modal && f.GetType().Name.Contains("MessageBox")) { messages.Add(f.Text); f.Close(); break; }
            };
            closer.Start();
            form = new frmStockTake();
            form.Show();
        }

        public void Dispose()
        {
            closer.Dispose();
            form.Dispose();
            Directory.Delete(dir, true);
        }

        private IButtonInfo Button(string name)
        {
            var buttons = (ButtonInfoCollection)typeof(frmBaseDataForm).GetField("_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            return buttons.GetButtonByName(name);
        }

        private T Field<T>(string name)
        {
            return (T)typeof(frmStockTake).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Types a goods code into line row (as the goods cell does) and then its counted quantity.</summary>
        private void EnterLine(int row, string goodsID, decimal counted)
        {
            GridView view = Field<GridView>("gvDetail");
            view.FocusedRowHandle = row;
            ButtonEdit cell = new ButtonEdit { Text = goodsID };
            CancelEventArgs e = new CancelEventArgs();
            typeof(frmStockTake).GetMethod("OnStockCode_Validating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { cell, e });
            Assert.False(e.Cancel);
            view.SetRowCellValue(row, view.Columns["buyqty"], counted);
        }

        private string SaveNewStockTake()
        {
            form.DoAdd(Button("btnAdd"));
            Field<BaseEdit>("txtWarehouseID").EditValue = "01";
            EnterLine(0, "Goods01", 10);
            EnterLine(1, "Goods02", 5);
            EnterLine(2, "Goods03", 0);
            form.DoSave(Button("btnSave"));
            return Field<TextEdit>("txtSONO").Text;
        }

        [Fact]
        public void StockTakeSavesDifferencesSoStockBecomesTheCount()
        {
            GridView lines = Field<GridView>("gvDetail");
            form.DoAdd(Button("btnAdd"));
            Field<BaseEdit>("txtWarehouseID").EditValue = "01";
            EnterLine(0, "Goods01", 10);
            Assert.Equal(12m, Convert.ToDecimal(lines.GetRowCellValue(0, "stknum")));
            Assert.Equal(-2m, Convert.ToDecimal(lines.GetRowCellValue(0, "Qty")));

            // A goods code that does not exist is refused with the form's warning.
            lines.FocusedRowHandle = 1;
            CancelEventArgs e = new CancelEventArgs();
            typeof(frmStockTake).GetMethod("OnStockCode_Validating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new ButtonEdit { Text = "NOPE" }, e });
            Assert.True(e.Cancel);

            EnterLine(1, "Goods02", 5);
            form.DoSave(Button("btnSave"));
            string docNo = Field<TextEdit>("txtSONO").Text;
            DataSet saved = new Business.bllBusiness("frmStockTake").GetBusinessByKey(docNo, false);
            Assert.Equal(2, saved.Tables["tb_BusinessDetail"].Rows.Count);
            Assert.Equal(10m, Convert.ToDecimal(new dalProduct(Common.Loginer.CurrentUser).SearchBy("成品档案", "Goods01", "01").Rows[0]["stknum"]));
            Assert.Equal(5m, Convert.ToDecimal(new dalProduct(Common.Loginer.CurrentUser).SearchBy("成品档案", "Goods02", "01").Rows[0]["stknum"]));
        }

        [Fact]
        public void StockAllocateMovesStockFromOneWarehouseToTheOther()
        {
            using (frmStockAllocate allocate = new frmStockAllocate())
            {
                allocate.Show();
                Func<string, object> field = name => typeof(frmStockAllocate).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(allocate);
                GridView lines = (GridView)field("gvDetail");
                allocate.DoAdd(null);
                ((BaseEdit)field("txtFromWarehouseID")).EditValue = "01";
                ((BaseEdit)field("txtToWarehouseID")).EditValue = "02";
                typeof(frmStockAllocate).GetMethod("OnStockCode_Validating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(allocate, new object[] { new ButtonEdit { Text = "Goods01" }, new CancelEventArgs() });
                lines.SetRowCellValue(0, lines.Columns["Qty"], 4m);
                allocate.DoSave(null);
                Assert.StartsWith("DB", ((TextEdit)field("txtSONO")).Text);
            }
            dalProduct stock = new dalProduct(Common.Loginer.CurrentUser);
            Assert.Equal(8m, Convert.ToDecimal(stock.SearchBy("成品档案", "Goods01", "01").Rows[0]["stknum"]));
            Assert.Equal(4m, Convert.ToDecimal(stock.SearchBy("成品档案", "Goods01", "02").Rows[0]["stknum"]));
        }

        [Fact]
        public void SavingANewDocumentNumbersItAndListsIt()
        {
            string docNo = SaveNewStockTake();
            Assert.Equal("PD" + DateTime.Today.ToString("yyyyMMdd") + "001", docNo);
            Assert.Contains("提示", messages);
            Assert.False(form.DataChanged);
            DataTable list = (DataTable)Field<GridView>("gvSummary").GridControl.DataSource;
            Assert.Equal(docNo, list.Rows[0]["OrderID"]);
        }

        [Fact]
        public void ApprovalLocksTheDocumentUntilUndone()
        {
            SaveNewStockTake();
            Assert.True(Button("btnEdit").Enable);
            IButtonInfo change = Button("btnChangeVersion");
            form.DoChangeVersion(change);
            Assert.True(change.ErrorOccurred);

            form.DoApproval(Button("btnApproval"));
            Assert.False(Button("btnEdit").Enable);
            Assert.False(Button("btnDelete").Enable);
            Assert.False(Button("btnApproval").Enable);
            Assert.True(Button("btnApprovalRev").Enable);
            Assert.True(Button("btnChangeVersion").Enable);
            form.DoEdit(Button("btnEdit"));
            Assert.False(form.DataChanged);

            form.DoApprovalRev(Button("btnApprovalRev"));
            Assert.True(Button("btnEdit").Enable);
            form.DoEdit(Button("btnEdit"));
            Assert.True(form.DataChanged);
        }
    }
}
