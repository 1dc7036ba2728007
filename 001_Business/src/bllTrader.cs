using Common;
using Server.DataAccess;
using Core.BLL_Base;
using Models;

namespace Business
{
    /// <summary>
    /// 供应商资料的业务逻辑对象 (tb_Trader), set up like bllProductCategory.
    /// </summary>
    public class bllTrader : bllBaseDataDict
    {
        public bllTrader()
        {
            _KeyFieldName = tb_Trader.__KeyName;
            _SummaryTableName = tb_Trader.__TableName;
            _WriteDataLog = true;

            _DAL = new dalTrader(Loginer.CurrentUser);
        }
    }
}
