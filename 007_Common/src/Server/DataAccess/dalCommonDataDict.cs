using Common;
using Models;

namespace Server.DataAccess
{
    /// <summary>
    /// 公共数据字典 (tb_CommonDataDict), set up like dalProductCategory.
    /// </summary>
    public class dalCommonDataDict : dalBaseDataDict
    {
        public dalCommonDataDict(Loginer loginer) : base(loginer)
        {
            _TableName = tb_CommonDataDict.__TableName;
            _KeyName = tb_CommonDataDict.__KeyName;
        }
    }
}
