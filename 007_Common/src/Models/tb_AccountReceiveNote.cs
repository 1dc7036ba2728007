/*
 * Names the tb_AccountReceiveNote table and its columns; next to tb_BusinessReceiveNote's four
 * names it adds Amount.
 */
namespace Models
{
    /// <summary>
    /// 往来账收付记录 (tb_AccountReceiveNote): who, how much, when.
    /// </summary>
    public class tb_AccountReceiveNote
    {
        public const string __TableName = "tb_AccountReceiveNote";
        /// <summary>
        /// Rows are keyed by isid, and OrderID is only a plain column here.
        /// </summary>
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
        public const string Queue = "Queue";
        public const string ReceiveUser = "ReceiveUser";
        public const string Amount = "Amount";
    }
}
