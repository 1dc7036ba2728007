using Common;
using Models;

namespace Server.DataAccess
{
    /// <summary>
    /// 会计科目 (tb_Accounting), set up like dalProductCategory.
    /// </summary>
    public class dalAccounting : dalBaseDataDict
    {
        public dalAccounting(Loginer loginer) : base(loginer)
        {
            _TableName = tb_Accounting.__TableName;
            _KeyName = tb_Accounting.__KeyName;
        }
    }
}
