/*
 * Names the tb_GoodsCategory table with its key CategoryID and the CategoryName column; each value
 * equals its identifier.
 */
namespace Models
{
    /// <summary>
    /// 货品类别 (tb_GoodsCategory)
    /// </summary>
    public class tb_GoodsCategory
    {
        public const string __TableName = "tb_GoodsCategory";
        public const string __KeyName = "CategoryID";
        public const string CategoryID = "CategoryID";
        public const string CategoryName = "CategoryName";
    }
}
