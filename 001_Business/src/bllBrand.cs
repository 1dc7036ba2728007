using Common;
using Server.DataAccess;
using Core.BLL_Base;
using Models;

namespace Business
{
    /// <summary>
    /// 品牌档案的业务逻辑对象 (tb_Brand), set up like bllProductCategory.
    /// </summary>
    public class bllBrand : bllBaseDataDict
    {
        public bllBrand()
        {
            _KeyFieldName = tb_Brand.__KeyName;
            _SummaryTableName = tb_Brand.__TableName;
            _WriteDataLog = true;

            _DAL = new dalBrand(Loginer.CurrentUser);
        }
    }
}
