/*
 * Names the tb_BusinessProductDetail table and its columns. OrderID shares the name of
 * tb_BusinessProduct's key, while this table is keyed by isid and has its own Queue and Qty
 * columns.
 */
namespace Models
{
    /// <summary>
    /// 商品资料的货品明细 (tb_BusinessProductDetail)
    /// </summary>
    public class tb_BusinessProductDetail
    {
        public const string __TableName = "tb_BusinessProductDetail";
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
        public const string Queue = "Queue";
        public const string GoodsID = "GoodsID";
        public const string Qty = "Qty";
        public const string Remark = "Remark";
    }
}
