/*
 * Gives the goods dictionary (tb_Goods) its business object: key and table from the tb_Goods
 * model, change logging on, and dalProduct for the signed-in user.
 */
using Common;
using Server.DataAccess;
using Core.BLL_Base;
using Models;

namespace Business
{
    /// <summary>
    /// 货品资料的业务逻辑对象 (tb_Goods), set up like bllProductCategory.
    /// </summary>
    public class bllProduct : bllBaseDataDict
    {
        public bllProduct()
        {
            _KeyFieldName = tb_Goods.__KeyName;
            _SummaryTableName = tb_Goods.__TableName;
            _WriteDataLog = true;

            _DAL = new dalProduct(Loginer.CurrentUser);
        }
    }
}
