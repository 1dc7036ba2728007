/*
 * Names only the tb_PromotionDetail table, its isid key and OrderID, Queue and GoodsID; this class
 * has no quantity or price constant.
 */
namespace Models
{
    /// <summary>
    /// 促销/特价单的货品明细 (tb_PromotionDetail)
    /// </summary>
    public class tb_PromotionDetail
    {
        public const string __TableName = "tb_PromotionDetail";
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
        public const string Queue = "Queue";
        public const string GoodsID = "GoodsID";
    }
}
