using Common;
using Models;

namespace Server.DataAccess
{
    /// <summary>
    /// 销售员 (tb_Person), set up like dalProductCategory.
    /// </summary>
    public class dalPerson : dalBaseDataDict
    {
        public dalPerson(Loginer loginer) : base(loginer)
        {
            _TableName = tb_Person.__TableName;
            _KeyName = tb_Person.__KeyName;
        }
    }
}
