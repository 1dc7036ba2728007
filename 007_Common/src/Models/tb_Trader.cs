/*
 * Names the tb_Trader table and its columns. TraderID is the key and is also a column name in
 * tb_BusinessProductReceiveNote, while Contact, Phone and Address match tb_Customer.
 */
namespace Models
{
    /// <summary>
    /// 供应商资料 (tb_Trader)
    /// </summary>
    public class tb_Trader
    {
        public const string __TableName = "tb_Trader";
        public const string __KeyName = "TraderID";
        public const string TraderID = "TraderID";
        public const string TraderName = "TraderName";
        public const string Contact = "Contact";
        public const string Phone = "Phone";
        public const string Address = "Address";
    }
}
