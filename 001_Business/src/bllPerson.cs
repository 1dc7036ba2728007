using Common;
using Server.DataAccess;
using Core.BLL_Base;
using Models;

namespace Business
{
    /// <summary>
    /// 销售员的业务逻辑对象 (tb_Person), set up like bllProductCategory.
    /// </summary>
    public class bllPerson : bllBaseDataDict
    {
        public bllPerson()
        {
            _KeyFieldName = tb_Person.__KeyName;
            _SummaryTableName = tb_Person.__TableName;
            _WriteDataLog = true;

            _DAL = new dalPerson(Loginer.CurrentUser);
        }
    }
}
