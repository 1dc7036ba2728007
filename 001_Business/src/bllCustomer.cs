using Common;
using Server.DataAccess;
using Core.BLL_Base;
using Models;

namespace Business
{
    /// <summary>
    /// 客户资料的业务逻辑对象 (tb_Customer), set up like bllProductCategory.
    /// </summary>
    public class bllCustomer : bllBaseDataDict
    {
        public bllCustomer()
        {
            _KeyFieldName = tb_Customer.__KeyName;
            _SummaryTableName = tb_Customer.__TableName;
            _WriteDataLog = true;

            _DAL = new dalCustomer(Loginer.CurrentUser);
        }
    }
}
