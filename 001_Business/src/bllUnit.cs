using Common;
using Server.DataAccess;
using Core.BLL_Base;
using Models;

namespace Business
{
    /// <summary>
    /// 单位档案的业务逻辑对象 (tb_Unit), set up like bllProductCategory.
    /// </summary>
    public class bllUnit : bllBaseDataDict
    {
        public bllUnit()
        {
            _KeyFieldName = tb_Unit.__KeyName;
            _SummaryTableName = tb_Unit.__TableName;
            _WriteDataLog = true;

            _DAL = new dalUnit(Loginer.CurrentUser);
        }
    }
}
