/*
 * Names the tb_PurchaseArrangeDetail table and its columns. Keyed by isid, it carries GoodsID and
 * TraderGoodsID side by side, plus Price, Qty and Amount, the same three names as in
 * tb_AccountDetail.
 */
namespace Models
{
    /// <summary>
    /// 采购计划明细 (tb_PurchaseArrangeDetail)
    /// </summary>
    public class tb_PurchaseArrangeDetail
    {
        public const string __TableName = "tb_PurchaseArrangeDetail";
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
        public const string Queue = "Queue";
        public const string GoodsID = "GoodsID";
        public const string TraderGoodsID = "TraderGoodsID";
        public const string Price = "Price";
        public const string Qty = "Qty";
        public const string Amount = "Amount";
    }
}
