/*
 * Names the tb_Accounting table and its three columns, with ParentID a plain column beside the key
 * AccountingID.
 */
namespace Models
{
    /// <summary>
    /// 会计科目 (tb_Accounting)
    /// </summary>
    public class tb_Accounting
    {
        public const string __TableName = "tb_Accounting";
        public const string __KeyName = "AccountingID";
        public const string AccountingID = "AccountingID";
        public const string AccountingName = "AccountingName";
        public const string ParentID = "ParentID";
    }
}
