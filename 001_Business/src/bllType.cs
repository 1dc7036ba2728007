using Common;
using Server.DataAccess;
using Core.BLL_Base;
using Models;

namespace Business
{
    /// <summary>
    /// 类型档案的业务逻辑对象 (tb_Type), set up like bllProductCategory.
    /// </summary>
    public class bllType : bllBaseDataDict
    {
        public bllType()
        {
            _KeyFieldName = tb_Type.__KeyName;
            _SummaryTableName = tb_Type.__TableName;
            _WriteDataLog = true;

            _DAL = new dalType(Loginer.CurrentUser);
        }
    }
}
