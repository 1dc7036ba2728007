/*
 * Names the tb_PurchaseArrangeReceiveNote table, its isid key and OrderID, Queue and ReceiveUser,
 * the same four names as tb_BusinessReceiveNote.
 */
namespace Models
{
    /// <summary>
    /// 采购计划签收记录 (tb_PurchaseArrangeReceiveNote)
    /// </summary>
    public class tb_PurchaseArrangeReceiveNote
    {
        public const string __TableName = "tb_PurchaseArrangeReceiveNote";
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
        public const string Queue = "Queue";
        public const string ReceiveUser = "ReceiveUser";
    }
}
