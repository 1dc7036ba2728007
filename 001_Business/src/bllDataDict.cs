using Common;
using Server.DataAccess;
using Core.BLL_Base;

namespace Business
{
    /// <summary>
    /// The business object of a 基础资料 dictionary (frmCustomer, frmTrader, frmBranch, ...): the
    /// table and key its form names, set up like bllProductCategory.
    /// </summary>
    public class bllDataDict : bllBaseDataDict
    {
        public bllDataDict(string tableName, string keyName)
        {
            _KeyFieldName = keyName;
            _SummaryTableName = tableName;
            _WriteDataLog = true;

            _DAL = new dalDataDict(Loginer.CurrentUser, tableName, keyName);
        }
    }
}
