/*
 * Names the tb_ProcedureReceiveNote table, its isid key and OrderID, ReceiveUser and Queue, the
 * same four names as tb_BusinessReceiveNote in a different order.
 */
namespace Models
{
    /// <summary>
    /// 工序工价签收记录 (tb_ProcedureReceiveNote)
    /// </summary>
    public class tb_ProcedureReceiveNote
    {
        public const string __TableName = "tb_ProcedureReceiveNote";
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
        public const string ReceiveUser = "ReceiveUser";
        public const string Queue = "Queue";
    }
}
