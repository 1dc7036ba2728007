/*
 * Gives the tb_BusinessReceiveNote table with its isid key and OrderID, Queue and ReceiveUser, the
 * same four names as tb_PromotionReceiveNote and tb_PurchaseArrangeReceiveNote.
 */
namespace Models
{
    /// <summary>
    /// 单据签收记录 (tb_BusinessReceiveNote)
    /// </summary>
    public class tb_BusinessReceiveNote
    {
        public const string __TableName = "tb_BusinessReceiveNote";
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
        public const string Queue = "Queue";
        public const string ReceiveUser = "ReceiveUser";
    }
}
