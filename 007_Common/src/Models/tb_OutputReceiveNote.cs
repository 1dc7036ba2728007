/*
 * Names the tb_OutputReceiveNote table and its columns. isid, OrderID, Queue, ReceiveUser, Amount,
 * ReceiveDate and Remark are the same seven names as in tb_FixedSalaryReceiveNote.
 */
namespace Models
{
    /// <summary>
    /// 计件产量签收记录 (tb_OutputReceiveNote)
    /// </summary>
    public class tb_OutputReceiveNote
    {
        public const string __TableName = "tb_OutputReceiveNote";
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
        public const string Queue = "Queue";
        public const string ReceiveUser = "ReceiveUser";
        public const string Amount = "Amount";
        public const string ReceiveDate = "ReceiveDate";
        public const string Remark = "Remark";
    }
}
