using Common;
using Models;

namespace Server.DataAccess
{
    /// <summary>
    /// 供应商资料 (tb_Trader), set up like dalProductCategory.
    /// </summary>
    public class dalTrader : dalBaseDataDict
    {
        public dalTrader(Loginer loginer) : base(loginer)
        {
            _TableName = tb_Trader.__TableName;
            _KeyName = tb_Trader.__KeyName;
        }
    }
}
