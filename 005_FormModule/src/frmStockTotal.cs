/*
 * Sets up the stock summary report on the frmStockReport base. Warehouse, goods, specification and
 * colour form the row grouping, quantity is the only data value, and goods category is offered as
 * a filter.
 */
namespace FormModule
{
    using DevExpress.XtraPivotGrid;

    /// <summary>
    /// 库存汇总表: stock on hand by warehouse and goods.
    /// </summary>
    public class frmStockTotal : frmStockReport
    {
        public frmStockTotal()
        {
            this.Name = "frmStockTotal";
            this.Text = "库存汇总表";
            AddField(PivotArea.RowArea, "仓库", "WarehouseID");
            AddField(PivotArea.RowArea, "商品编号", "GoodsID");
            AddField(PivotArea.RowArea, "品名", "GoodsName");
            AddField(PivotArea.RowArea, "规格", "Standard");
            AddField(PivotArea.RowArea, "颜色", "ColorID");
            AddField(PivotArea.DataArea, "库存数量", "Qty");
            AddField(PivotArea.FilterArea, "商品类别", "type");
        }
    }
}
