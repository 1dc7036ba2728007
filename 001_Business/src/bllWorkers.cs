/*
 * Gives the employee dictionary (tb_Workers) its business object: key and table from the
 * tb_Workers model, change logging on, and dalWorkers for the signed-in user.
 */
using Common;
using Server.DataAccess;
using Core.BLL_Base;
using Models;

namespace Business
{
    /// <summary>
    /// 员工资料的业务逻辑对象 (tb_Workers), set up like bllProductCategory.
    /// </summary>
    public class bllWorkers : bllBaseDataDict
    {
        public bllWorkers()
        {
            _KeyFieldName = tb_Workers.__KeyName;
            _SummaryTableName = tb_Workers.__TableName;
            _WriteDataLog = true;

            _DAL = new dalWorkers(Loginer.CurrentUser);
        }
    }
}
