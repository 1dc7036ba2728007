/*
 * Names the tb_PromotionReceiveNote table, keyed by isid, with OrderID, Queue and ReceiveUser, the
 * same set as tb_PurchaseArrangeReceiveNote.
 */
namespace Models
{
    /// <summary>
    /// 促销/特价单的签收记录 (tb_PromotionReceiveNote)
    /// </summary>
    public class tb_PromotionReceiveNote
    {
        public const string __TableName = "tb_PromotionReceiveNote";
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
        public const string Queue = "Queue";
        public const string ReceiveUser = "ReceiveUser";
    }
}
