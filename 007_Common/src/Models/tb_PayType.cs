/*
 * Names the tb_PayType table, its key PayTypeID and the PayTypeName column, with values equal to
 * their identifiers.
 */
namespace Models
{
    /// <summary>
    /// 付款方式 (tb_PayType)
    /// </summary>
    public class tb_PayType
    {
        public const string __TableName = "tb_PayType";
        public const string __KeyName = "PayTypeID";
        public const string PayTypeID = "PayTypeID";
        public const string PayTypeName = "PayTypeName";
    }
}
