/*
 * Sets up the stock detail pivot report. It has seven row fields (from WarehouseID down to
 * BusinessName), Qty as the data field, and Standard as a filter.
 */
namespace FormModule
{
    using DevExpress.XtraPivotGrid;

    /// <summary>
    /// 库存明细表: each stock movement by warehouse, goods and document.
    /// </summary>
    public class frmStockDetail : frmStockReport
    {
        public frmStockDetail()
        {
            this.Name = "frmStockDetail";
            this.Text = "库存明细表";
            // Each area orders its fields by call: WarehouseID is row index 0 and BusinessName is
            // row index 6, unless a saved layout replaces this order.
            AddField(PivotArea.RowArea, "仓库", "WarehouseID");
            AddField(PivotArea.RowArea, "商品编号", "GoodsID");
            AddField(PivotArea.RowArea, "品名", "GoodsName");
            AddField(PivotArea.RowArea, "颜色", "ColorID");
            AddField(PivotArea.RowArea, "单据日期", "CreationDate");
            AddField(PivotArea.RowArea, "单据编号", "OrderID");
            AddField(PivotArea.RowArea, "单据类型", "BusinessName");
            AddField(PivotArea.DataArea, "数量", "Qty");
            AddField(PivotArea.FilterArea, "规格", "Standard");
        }
    }
}
