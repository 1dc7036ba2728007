using Common;
using Models;

namespace Server.DataAccess
{
    /// <summary>
    /// 客户资料 (tb_Customer), set up like dalProductCategory.
    /// </summary>
    public class dalCustomer : dalBaseDataDict
    {
        public dalCustomer(Loginer loginer) : base(loginer)
        {
            _TableName = tb_Customer.__TableName;
            _KeyName = tb_Customer.__KeyName;
        }
    }
}
