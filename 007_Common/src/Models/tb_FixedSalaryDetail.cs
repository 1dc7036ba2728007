/*
 * Names the tb_FixedSalaryDetail table and its columns, keyed by isid with OrderID and Queue.
 * WorkersID, WorkersName and Organization also appear in tb_OutputDetail, while FixedSalary
 * appears only here.
 */
namespace Models
{
    /// <summary>
    /// 固定工资明细 (tb_FixedSalaryDetail)
    /// </summary>
    public class tb_FixedSalaryDetail
    {
        public const string __TableName = "tb_FixedSalaryDetail";
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
        public const string Queue = "Queue";
        public const string WorkersID = "WorkersID";
        public const string WorkersName = "WorkersName";
        public const string Organization = "Organization";
        public const string FixedSalary = "FixedSalary";
        public const string Remark = "Remark";
    }
}
