using Common;
using Models;

namespace Server.DataAccess
{
    /// <summary>
    /// 单位档案 (tb_Unit), set up like dalProductCategory.
    /// </summary>
    public class dalUnit : dalBaseDataDict
    {
        public dalUnit(Loginer loginer) : base(loginer)
        {
            _TableName = tb_Unit.__TableName;
            _KeyName = tb_Unit.__KeyName;
        }
    }
}
