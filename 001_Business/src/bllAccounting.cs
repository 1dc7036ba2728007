using Common;
using Server.DataAccess;
using Core.BLL_Base;
using Models;

namespace Business
{
    /// <summary>
    /// 会计科目的业务逻辑对象 (tb_Accounting), set up like bllProductCategory.
    /// </summary>
    public class bllAccounting : bllBaseDataDict
    {
        public bllAccounting()
        {
            _KeyFieldName = tb_Accounting.__KeyName;
            _SummaryTableName = tb_Accounting.__TableName;
            _WriteDataLog = true;

            _DAL = new dalAccounting(Loginer.CurrentUser);
        }
    }
}
