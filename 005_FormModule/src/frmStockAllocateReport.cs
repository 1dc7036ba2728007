/*
 * Sets up the pivot layout of the transfer-line report. It has seven row fields (document number
 * through ColorID), Qty as its only data field, and CreatedBy as a filter.
 */
namespace FormModule
{
    using DevExpress.XtraPivotGrid;

    /// <summary>
    /// 仓库调拨单明细表: the lines of the transfers between warehouses.
    /// </summary>
    public class frmStockAllocateReport : frmStockReport
    {
        public frmStockAllocateReport()
        {
            this.Name = "frmStockAllocateReport";
            // frmStockReport passes Text to ReportSearch and uses it to name the saved layout
            // file, so changing it changes both.
            this.Text = "仓库调拨单明细表";
            AddField(PivotArea.RowArea, "单据编号", "OrderID");
            AddField(PivotArea.RowArea, "单据日期", "CreationDate");
            AddField(PivotArea.RowArea, "调出仓库", "FromWarehouseID");
            AddField(PivotArea.RowArea, "调入仓库", "WarehouseID");
            AddField(PivotArea.RowArea, "商品编号", "GoodsID");
            AddField(PivotArea.RowArea, "品名", "GoodsName");
            AddField(PivotArea.RowArea, "颜色", "ColorID");
            AddField(PivotArea.DataArea, "数量", "Qty");
            AddField(PivotArea.FilterArea, "制单人", "CreatedBy");
        }
    }
}
