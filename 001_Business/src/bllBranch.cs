using Common;
using Server.DataAccess;
using Core.BLL_Base;
using Models;

namespace Business
{
    /// <summary>
    /// 部门资料的业务逻辑对象 (tb_Branch), set up like bllProductCategory.
    /// </summary>
    public class bllBranch : bllBaseDataDict
    {
        public bllBranch()
        {
            _KeyFieldName = tb_Branch.__KeyName;
            _SummaryTableName = tb_Branch.__TableName;
            _WriteDataLog = true;

            _DAL = new dalBranch(Loginer.CurrentUser);
        }
    }
}
