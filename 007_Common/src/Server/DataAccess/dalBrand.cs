using Common;
using Models;

namespace Server.DataAccess
{
    /// <summary>
    /// 品牌档案 (tb_Brand), set up like dalProductCategory.
    /// </summary>
    public class dalBrand : dalBaseDataDict
    {
        public dalBrand(Loginer loginer) : base(loginer)
        {
            _TableName = tb_Brand.__TableName;
            _KeyName = tb_Brand.__KeyName;
        }
    }
}
