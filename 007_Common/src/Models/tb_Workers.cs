/*
 * String constants naming the tb_Workers table, its key column and two more columns; the key name
 * and its column constant hold the same text.
 */
namespace Models
{
    /// <summary>
    /// 员工资料 (tb_Workers)
    /// </summary>
    public class tb_Workers
    {
        public const string __TableName = "tb_Workers";
        public const string __KeyName = "CustomerID";
        public const string CustomerID = "CustomerID";
        public const string CustomerName = "CustomerName";
        public const string Organization = "Organization";
    }
}
