/*
 * Points the base dictionary access at tb_Workers, with CustomerID as its key field.
 */
using Common;

namespace Server.DataAccess
{
    /// <summary>
    /// 员工资料 (tb_Workers).
    /// </summary>
    public class dalWorkers : dalBaseDataDict
    {
        public dalWorkers(Loginer loginer) : base(loginer)
        {
            _TableName = "tb_Workers";
            _KeyName = "CustomerID";
        }
    }
}
