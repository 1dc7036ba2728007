/*
 * Names the tb_FixedSalaryReceiveNote table and its columns. Its seven names, from isid to Remark,
 * match tb_OutputReceiveNote exactly, and Amount, ReceiveDate and Remark go beyond
 * tb_BusinessReceiveNote's set.
 */
namespace Models
{
    /// <summary>
    /// 固定工资签收记录 (tb_FixedSalaryReceiveNote)
    /// </summary>
    public class tb_FixedSalaryReceiveNote
    {
        public const string __TableName = "tb_FixedSalaryReceiveNote";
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
