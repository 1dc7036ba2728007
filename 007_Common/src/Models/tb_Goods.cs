/*
 * Gives the tb_Goods table, its key GoodsID and its columns as constants whose values equal their
 * identifiers.
 */
namespace Models
{
    /// <summary>
    /// 货品资料 (tb_Goods); stknum is computed by dalProduct.SearchBy, not stored
    /// </summary>
    public class tb_Goods
    {
        public const string __TableName = "tb_Goods";
        public const string __KeyName = "GoodsID";
        public const string GoodsID = "GoodsID";
        public const string GoodsName = "GoodsName";
        public const string Standard = "Standard";
        /// <summary>
        /// The column is Color here, where tb_BusinessProduct uses ColorID.
        /// </summary>
        public const string Color = "Color";
        public const string Unit = "Unit";
        public const string Barcode = "Barcode";
        public const string SellPrice = "SellPrice";
        /// <summary>
        /// discount and stknum are lower case, matching the same constants in tb_BusinessDetail.
        /// </summary>
        public const string discount = "discount";
        public const string stknum = "stknum";
    }
}
