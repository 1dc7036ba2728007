/*
 * Names the tb_BusinessProductReceiveNote table and its columns. Unlike most receive-note classes
 * it has no ReceiveUser; it has TraderID, Price and Remark instead, keyed by isid.
 */
namespace Models
{
    /// <summary>
    /// 商品资料的供应商记录 (tb_BusinessProductReceiveNote)
    /// </summary>
    public class tb_BusinessProductReceiveNote
    {
        public const string __TableName = "tb_BusinessProductReceiveNote";
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
        public const string Queue = "Queue";
        public const string TraderID = "TraderID";
        public const string Price = "Price";
        public const string Remark = "Remark";
    }
}
