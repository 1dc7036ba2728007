using Common;
using Models;

namespace Server.DataAccess
{
    /// <summary>
    /// 类型档案 (tb_Type), set up like dalProductCategory.
    /// </summary>
    public class dalType : dalBaseDataDict
    {
        public dalType(Loginer loginer) : base(loginer)
        {
            _TableName = tb_Type.__TableName;
            _KeyName = tb_Type.__KeyName;
        }
    }
}
