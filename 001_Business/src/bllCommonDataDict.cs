using Common;
using Server.DataAccess;
using Core.BLL_Base;
using Models;

namespace Business
{
    /// <summary>
    /// 公共数据字典的业务逻辑对象 (tb_CommonDataDict), set up like bllProductCategory.
    /// </summary>
    public class bllCommonDataDict : bllBaseDataDict
    {
        public bllCommonDataDict()
        {
            _KeyFieldName = tb_CommonDataDict.__KeyName;
            _SummaryTableName = tb_CommonDataDict.__TableName;
            _WriteDataLog = true;

            _DAL = new dalCommonDataDict(Loginer.CurrentUser);
        }
    }
}
