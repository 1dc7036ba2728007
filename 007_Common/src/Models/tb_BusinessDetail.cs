/*
 * Names the tb_BusinessDetail table and its columns. OrderID carries the name of tb_Business's
 * key, and the rows here are keyed by isid instead.
 */
namespace Models
{
    /// <summary>
    /// 单据明细 (tb_BusinessDetail)
    /// </summary>
    public class tb_BusinessDetail
    {
        public const string __TableName = "tb_BusinessDetail";
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
        public const string Queue = "Queue";
        public const string GoodsID = "GoodsID";
        public const string Price = "Price";
        public const string Qty = "Qty";
        /// <summary>
        /// buyqty, stknum and discount keep lower case as written, and stknum and discount also
        /// appear with that spelling in tb_Goods.
        /// </summary>
        public const string buyqty = "buyqty";
        public const string stknum = "stknum";
        public const string discount = "discount";
        public const string Giveaway = "Giveaway";
        public const string InOrderID = "InOrderID";
    }
}
