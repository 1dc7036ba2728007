/*
 * Tests the stock reports and the inventory module of the main window against documents seeded in
 * the constructor. These are transfer DB0001 of G1, G2 and G3 from warehouse 01 to 02, stock take
 * PD0001 in 01, and receipt SK0001, whose only line has an amount and no goods. Each report form
 * is queried through DoExport, and its lines are read from the pivot grid's data source. xunit
 * creates a new instance per test, so every test gets its own database folder, which Dispose
 * deletes.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraPivotGrid;
using FormModule;
using Library;
using Server.DataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs P1 (main window with the 库存管理 module screen and its rights) and I3-I6 (the four
    /// stock reports) on a transfer of three lines from warehouse 01 to 02 and a stock take.
    /// </summary>
    [Collection("Database")]
    public class InventoryModuleTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public InventoryModuleTests()
        {
            Directory.CreateDirectory(dir);
            DataProvider.Start(Path.Combine(dir, "erp.db"), "admin");
            // All documents share one creation time, now, so a query limited to today includes
            // them all.
            DateTime made = DateTime.Now;
            DataProvider.ExecuteNonQuery("INSERT INTO tb_Business (OrderID, FormName, WarehouseID, FromWarehouseID, IsAddStock, CreationDate) VALUES ('DB0001', 'frmStockAllocate', '02', '01', 1, @p0)", made);
            DataProvider.ExecuteNonQuery("INSERT INTO tb_Business (OrderID, FormName, WarehouseID, IsAddStock, CreationDate) VALUES ('PD0001', 'frmStockTake', '01', 1, @p0)", made);
            DataProvider.ExecuteNonQuery("INSERT INTO tb_BusinessDetail (OrderID, GoodsID, Qty) VALUES ('DB0001', 'G1', 5), ('DB0001', 'G2', 3), ('DB0001', 'G3', 2)");
            // The stock take's Qty of 15 for G1 is what the totals count as the movement in
            // warehouse 01.
            DataProvider.ExecuteNonQuery("INSERT INTO tb_BusinessDetail (OrderID, GoodsID, stknum, buyqty, Qty) VALUES ('PD0001', 'G1', -5, 10, 15)");
            // A 收款单 moves money, not stock: its line has no goods.
            DataProvider.ExecuteNonQuery("INSERT INTO tb_Business (OrderID, FormName, IsAddStock, CreationDate) VALUES ('SK0001', 'frmSalesAccount2', 1, @p0)", made);
            DataProvider.ExecuteNonQuery("INSERT INTO tb_BusinessDetail (OrderID, Amount) VALUES ('SK0001', 50)");
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Reads a private field declared on frmStockReport, so every form passed in must derive
        /// from it.
        /// </summary>
        private static T Field<T>(object form, string name)
        {
            return (T)typeof(frmStockReport).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Opens the report form, queries as its export button does, and returns the lines.</summary>
        private static DataTable Query<T>(DateTime? from = null) where T : frmBaseBusinessFormForQuery, new()
        {
            using (T form = new T())
            {
                form.Show();
                // From and to are both set to the same day, so the query covers that single day.
                if (from != null) Field<DateEdit>(form, "txt_GoodsDateFrom").DateTime = from.Value;
                if (from != null) Field<DateEdit>(form, "txt_GoodsDateTo").DateTime = from.Value;
                form.DoExport(null);
                return (DataTable)Field<PivotGridControl>(form, "pivotGridControl1").DataSource;
            }
        }

        private static decimal Sum(DataTable lines, string column, string filter)
        {
            // Compute sums the rows that match the filter, and an empty filter takes every row. A
            // filter that matches nothing gives DBNull, which Convert.ToDecimal refuses with an
            // exception.
            return Convert.ToDecimal(lines.Compute("SUM(" + column + ")", filter));
        }

        [Fact]
        public void StockTotalShowsTheTransferMovingStockBetweenWarehouses()
        {
            DataTable lines = Query<frmStockTotal>(DateTime.Today);
            // No line may lack goods, so the money-only receipt does not appear.
            Assert.Empty(lines.Select("ISNULL(GoodsID, '') = ''"));
            // G1 in 01 is the 15 counted by the stock take less the 5 transferred out, which is
            // 10.
            Assert.Equal(10m, Sum(lines, "Qty", "WarehouseID='01' AND GoodsID='G1'"));
            // G2 only left 01, so it stands at -3 there. Warehouse 02 gains 3 of G2 and 2 of G3,
            // giving the 5 in the check after next.
            Assert.Equal(-3m, Sum(lines, "Qty", "WarehouseID='01' AND GoodsID='G2'"));
            Assert.Equal(5m, Sum(lines, "Qty", "WarehouseID='02' AND GoodsID='G1'"));
            Assert.Equal(5m, Sum(lines, "Qty", "WarehouseID='02' AND GoodsID IN ('G2','G3')"));
            // A day long before the seeding gives no rows.
            Assert.Empty(Query<frmStockTotal>(new DateTime(2000, 1, 1)).Rows);
        }

        [Fact]
        public void StockDetailListsEachMovementByDocument()
        {
            DataTable lines = Query<frmStockDetail>();
            // Seven lines fit the transfer's three goods listed once out of 01 and once into 02,
            // plus the stock take's single line.
            Assert.Equal(7, lines.Rows.Count);
            Assert.Equal(-5m, Sum(lines, "Qty", "OrderID='DB0001' AND WarehouseID='01' AND GoodsID='G1'"));
            Assert.Equal("库存盘点单", lines.Select("OrderID='PD0001'")[0]["BusinessName"]);
        }

        [Fact]
        public void StockTakeReportListsTheCountedLines()
        {
            DataRow line = Query<frmStockTakeReport>().Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "PD0001", "G1", -5m, 10m, 15m },
                new[] { line["OrderID"], line["GoodsID"], line["stknum"], line["buyqty"], line["Qty"] }.Select(v => v is string ? v : (object)Convert.ToDecimal(v)));
        }

        [Fact]
        public void StockAllocateReportListsTheTransferLines()
        {
            DataTable lines = Query<frmStockAllocateReport>();
            Assert.Equal(3, lines.Select("OrderID='DB0001' AND FromWarehouseID='01' AND WarehouseID='02'").Length);
            // The three transfer lines total 5 + 3 + 2 = 10.
            Assert.Equal(10m, Sum(lines, "Qty", ""));
            // An unknown report name is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => new dalReport(Common.Loginer.CurrentUser).ReportSearch("没有的报表", "", "", "", "", "", "", "", "", DateTime.Today, DateTime.Today));
        }

        /// <summary>The main window of the account, with its module menu item and button.</summary>
        private static void OpenMain(Action<ToolStripItem, Control> check)
        {
            // The inventory module opens as an MDI child of the main window, and its
            // btnStockAllocate is found by a recursive search of its controls.
            using (Main.frmMain main = new Main.frmMain(null))
            {
                main.Show();
                ToolStripMenuItem top = main.Controls.OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "库存管理");
                ToolStripItem menu = top.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "仓库调拨单");
                Control button = main.MdiChildren.Single(f => f is InventoryModule.frmInventoryModuleMain).Controls.Find("btnStockAllocate", true).Single();
                check(menu, button);
            }
        }

        [Fact]
        public void MainWindowShowsTheModuleWithTheUsersRights()
        {
            OpenMain((menu, button) => Assert.True(menu.Enabled && button.Enabled));
            // Removes the stock-transfer right of the inventory module. A main window opened
            // afterwards must disable both the menu item and the module button.
            DataProvider.ExecuteNonQuery("DELETE FROM sys_UserRights WHERE ModuleID=@p0 AND PrivilegeNo=@p1",
                (int)ModuleID.Inventory, (int)PrivilegeSetting.PrivilegeNo.库存调拨单);
            OpenMain((menu, button) => Assert.False(menu.Enabled || button.Enabled));
        }
    }
}
