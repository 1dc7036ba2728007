/*
 * Names the tb_Brand table with its key BrandID and its BrandName column; the values match their
 * identifiers.
 */
namespace Models
{
    /// <summary>
    /// 品牌档案 (tb_Brand)
    /// </summary>
    public class tb_Brand
    {
        public const string __TableName = "tb_Brand";
        public const string __KeyName = "BrandID";
        public const string BrandID = "BrandID";
        public const string BrandName = "BrandName";
    }
}
