/*
 * Names the tb_Customer table and its columns. Contact, Phone and Address share their names with
 * tb_Trader, whose key is TraderID instead of CustomerID.
 */
namespace Models
{
    /// <summary>
    /// 客户资料 (tb_Customer)
    /// </summary>
    public class tb_Customer
    {
        public const string __TableName = "tb_Customer";
        public const string __KeyName = "CustomerID";
        public const string CustomerID = "CustomerID";
        public const string CustomerName = "CustomerName";
        public const string Contact = "Contact";
        public const string Phone = "Phone";
        public const string Address = "Address";
    }
}
