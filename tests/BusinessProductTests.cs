using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Core.BLL_Base;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using FormModule;
using Server.DataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs D1 (商品资料 frmBusinessProduct) and F28 (材料资料 frmBusinessProduct1): a record with
    /// goods lines and supplier lines is saved, found, edited and deleted, and is the goods of its
    /// code (tb_Goods); P1: the main window with both module menus and the 基础资料 rights.
    /// </summary>
    [Collection("Database")]
    public class BusinessProductTests
    {
        private static string Value(string sql, params object[] args)
        {
            return Convert.ToString(DataProvider.ExecuteScalar(sql, args));
        }

        /// <summary>Starts a new record with name and standard (the code left empty) and one supplier line.</summary>
        private static void AddRecord<T>(FormHarness<T> h, string name, string standard) where T : Library.frmBaseBusinessForm, new()
        {
            h.Form.DoAdd(h.Button("btnAdd"));
            h.Field<TextEdit>("txtPname").EditValue = name;
            h.Field<TextEdit>("TxtStandard").EditValue = standard;
            h.Field<TextEdit>("txtPrice").EditValue = 199m;
            GridView suppliers = h.Field<GridView>("gvReceiveNote");
            suppliers.SetRowCellValue(0, suppliers.Columns["TraderID"], "S01");
            suppliers.SetRowCellValue(0, suppliers.Columns["Price"], 150m);
        }

        [Fact]
        public void ProductIsSavedWithItsLinesFoundEditedAndDeleted()
        {
            using (var h = new FormHarness<frmBusinessProduct>())
            {
                AddRecord(h, "Shoe", "42");
                GridView lines = h.Field<GridView>("gvDetail");
                lines.SetRowCellValue(0, lines.Columns["GoodsID"], "Goods01");
                lines.SetRowCellValue(0, lines.Columns["Qty"], 2m);
                lines.SetRowCellValue(1, lines.Columns["GoodsID"], "Goods02");
                lines.SetRowCellValue(1, lines.Columns["Qty"], 3m);
                h.Form.DoSave(h.Button("btnSave"));
                Assert.Equal("提示", h.Messages[0]);

                // The blank lines are dropped; the empty code is name and standard; the record is a
                // finished goods record and the goods of its code.
                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("SP" + DateTime.Today.ToString("yyyyMMdd"), docNo);
                Assert.Equal("Goods01:2,Goods02:3", Value("SELECT GROUP_CONCAT(GoodsID || ':' || Qty) FROM tb_BusinessProductDetail WHERE OrderID=@p0", docNo));
                Assert.Equal("S01:150", Value("SELECT GROUP_CONCAT(TraderID || ':' || Price) FROM tb_BusinessProductReceiveNote WHERE OrderID=@p0", docNo));
                Assert.Equal("成品档案:199", Value("SELECT IsGoodsOrMaterial || ':' || SellPrice FROM tb_Goods WHERE GoodsID='Shoe42'"));

                // Found by number and date range.
                h.Field<TextEdit>("txt_DocNoFrom").EditValue = docNo;
                h.Field<DateEdit>("txt_DocDateFrom").DateTime = DateTime.Today.AddDays(-1);
                h.Field<DateEdit>("txt_DocDateTo").DateTime = DateTime.Today;
                h.Call("DoSearchSummary");
                GridView summary = h.Field<GridView>("gvSummary");
                Assert.Equal(1, summary.RowCount);

                // Edited: a third line and a new price reach the record and its goods.
                summary.FocusedRowHandle = 0;
                h.Form.DoEdit(h.Button("btnEdit"));
                lines.SetRowCellValue(2, lines.Columns["GoodsID"], "Goods03");
                h.Field<TextEdit>("txtPrice").EditValue = 219m;
                // Every supplier line is deleted (删除行), then 插入行 on the empty grid adds one.
                GridView suppliers = h.Field<GridView>("gvReceiveNote");
                var buttons = suppliers.GridControl.EmbeddedNavigator.Buttons;
                for (int i = suppliers.RowCount; i > 0; i--) buttons.DoClick(buttons.CustomButtons[2]);
                buttons.DoClick(buttons.CustomButtons[1]);
                suppliers.SetRowCellValue(0, suppliers.Columns["TraderID"], "S02");
                suppliers.SetRowCellValue(0, suppliers.Columns["Price"], 160m);
                h.Form.DoSave(h.Button("btnSave"));
                Assert.Equal("3", Value("SELECT COUNT(*) FROM tb_BusinessProductDetail WHERE OrderID=@p0", docNo));
                Assert.Equal("S02:160", Value("SELECT GROUP_CONCAT(TraderID || ':' || Price) FROM tb_BusinessProductReceiveNote WHERE OrderID=@p0", docNo));
                Assert.Equal("219", Value("SELECT SellPrice FROM tb_Goods WHERE GoodsID='Shoe42'"));

                // The same code again is refused (货品编号已存在！).
                AddRecord(h, "Shoe", "42");
                h.Form.DoSave(h.Button("btnSave"));
                Assert.Contains("警告", h.Messages);
                Assert.Equal("1", Value("SELECT COUNT(*) FROM tb_BusinessProduct"));
                h.Form.DoUNDO(h.Button("btnUNDO"));

                // Deleted with its lines and its goods.
                Assert.True(h.Field<bllBaseBusiness>("_BLL").Delete(docNo));
                Assert.Equal("0", Value("SELECT COUNT(*) FROM tb_BusinessProductDetail WHERE OrderID=@p0", docNo));
                Assert.Equal("0", Value("SELECT COUNT(*) FROM tb_Goods WHERE GoodsID='Shoe42'"));
            }
        }

        [Fact]
        public void MaterialTakesTheGoodsPickedAsLines()
        {
            using (var h = new FormHarness<frmBusinessProduct1>())
            {
                AddRecord(h, "Bolt", "M8");
                // The goods picked in the pick dialog (frmSelectGoods) become lines.
                DataTable picked = new dalProduct(Common.Loginer.CurrentUser).SelectGoods("Goods0");
                h.Call("BusinessDetailCallBack", picked);
                h.Form.DoSave(h.Button("btnSave"));

                string docNo = h.Field<TextEdit>("txtSONO").Text;
                Assert.StartsWith("CL", docNo);
                Assert.Equal("Goods01,Goods02,Goods03", Value("SELECT GROUP_CONCAT(GoodsID) FROM (SELECT GoodsID FROM tb_BusinessProductDetail WHERE OrderID=@p0 ORDER BY GoodsID)", docNo));
                Assert.Equal("材料档案", Value("SELECT IsGoodsOrMaterial FROM tb_Goods WHERE GoodsID='BoltM8'"));

                // A material with a finished goods' code leaves that goods as it is, saved and deleted.
                AddRecord(h, "Thread", "");
                h.Field<TextEdit>("txtPcode").EditValue = "Goods01";
                h.Form.DoSave(h.Button("btnSave"));
                Assert.Equal("T恤:成品档案", Value("SELECT GoodsName || ':' || IsGoodsOrMaterial FROM tb_Goods WHERE GoodsID='Goods01'"));
                Assert.True(h.Field<bllBaseBusiness>("_BLL").Delete(h.Field<TextEdit>("txtSONO").Text));
                Assert.Equal("T恤:成品档案", Value("SELECT GoodsName || ':' || IsGoodsOrMaterial FROM tb_Goods WHERE GoodsID='Goods01'"));
            }
        }

        /// <summary>The main window's menus, the 商品资料 entry and button, and whether both are enabled;
        /// the 部门资料 button follows its entry too.</summary>
        private static bool ProductEntryEnabled()
        {
            using (Main.frmMain main = new Main.frmMain(null))
            {
                main.Show();
                var menus = main.Controls.OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().ToList();
                Assert.Equal(new[] { "基础资料", "库存管理" }, menus.Select(m => m.Text));
                ToolStripItem entry = menus[0].DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "商品资料");
                Form module = main.MdiChildren.Single(f => f is DataDictionary.frmDataDictionaryMain);
                Assert.Equal(entry.Enabled, module.Controls.Find("btnProduct", true).Single().Enabled);
                Assert.Equal(entry.Enabled, module.Controls.Find("btnBranch", true).Single().Enabled);
                return entry.Enabled;
            }
        }

        [Fact]
        public void MainWindowShowsBothModulesWithTheDataDictionaryRights()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                DataProvider.Start(Path.Combine(dir, "erp.db"), "admin");
                Assert.True(ProductEntryEnabled());
                DataProvider.ExecuteNonQuery("DELETE FROM sys_UserRights WHERE ModuleID=1 AND PrivilegeNo=131175");
                Assert.False(ProductEntryEnabled());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
