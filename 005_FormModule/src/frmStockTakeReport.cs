/*
 * Sets up the stock-take detail report on the frmStockReport base. Each AddField call names a
 * pivot area, a caption and a data field. Document, date, warehouse, goods and colour fields group
 * the rows, and the stock, counted and gain/loss quantities are the values.
 */
namespace FormModule
{
    using DevExpress.XtraPivotGrid;

    /// <summary>
    /// 库存盘点单明细表: the lines of the stock takes.
    /// </summary>
    public class frmStockTakeReport : frmStockReport
    {
        public frmStockTakeReport()
        {
            this.Name = "frmStockTakeReport";
            this.Text = "库存盘点单明细表";
            AddField(PivotArea.RowArea, "单据编号", "OrderID");
            AddField(PivotArea.RowArea, "单据日期", "CreationDate");
            AddField(PivotArea.RowArea, "盘点仓库", "WarehouseID");
            AddField(PivotArea.RowArea, "商品编号", "GoodsID");
            AddField(PivotArea.RowArea, "品名", "GoodsName");
            AddField(PivotArea.RowArea, "颜色", "ColorID");
            AddField(PivotArea.DataArea, "库存数量", "stknum");
            AddField(PivotArea.DataArea, "盘点数量", "buyqty");
            AddField(PivotArea.DataArea, "盈亏数量", "Qty");
            AddField(PivotArea.FilterArea, "制单人", "CreatedBy");
        }
    }
}
