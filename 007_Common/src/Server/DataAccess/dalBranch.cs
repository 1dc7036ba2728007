using Common;
using Models;

namespace Server.DataAccess
{
    /// <summary>
    /// 部门资料 (tb_Branch), set up like dalProductCategory.
    /// </summary>
    public class dalBranch : dalBaseDataDict
    {
        public dalBranch(Loginer loginer) : base(loginer)
        {
            _TableName = tb_Branch.__TableName;
            _KeyName = tb_Branch.__KeyName;
        }
    }
}
