/*
 * Gives the tb_BusinessProduct table, its key OrderID and its columns. GoodsID, GoodsName,
 * Barcode, Standard, Unit and SellPrice carry the same names as columns in tb_Goods, while
 * tb_Goods has Color where this class has ColorID. Unit, Unit1 and Unit2 sit beside formula1 and
 * formula2, and Loss beside Loss1 and Loss2, all as separate column names. The values are
 * compile-time constants copied into the assemblies that use them.
 */
namespace Models
{
    /// <summary>
    /// 商品资料 / 材料资料 (tb_BusinessProduct): one product or material a record, saved also as
    /// its tb_Goods row
    /// </summary>
    public class tb_BusinessProduct
    {
        public const string __TableName = "tb_BusinessProduct";
        /// <summary>
        /// The key is OrderID, not GoodsID, so GoodsID is a plain column of this table.
        /// </summary>
        public const string __KeyName = "OrderID";
        public const string OrderID = "OrderID";
        public const string HappenDay = "HappenDay";
        public const string VerNo = "VerNo";
        public const string GoodsID = "GoodsID";
        public const string GoodsName = "GoodsName";
        public const string IsGoodsOrMaterial = "IsGoodsOrMaterial";
        public const string Barcode = "Barcode";
        public const string MnemonicCode = "MnemonicCode";
        public const string Brand = "Brand";
        public const string PlaceOrigin = "PlaceOrigin";
        public const string Type = "Type";
        public const string ColorID = "ColorID";
        public const string Standard = "Standard";
        public const string Unit = "Unit";
        public const string Unit1 = "Unit1";
        /// <summary>
        /// formula1 and formula2 are the only lower-case names in this class, and the constants
        /// hand that exact spelling to callers.
        /// </summary>
        public const string formula1 = "formula1";
        public const string Unit2 = "Unit2";
        public const string formula2 = "formula2";
        public const string Loss = "Loss";
        public const string Loss1 = "Loss1";
        public const string Loss2 = "Loss2";
        public const string SellPrice = "SellPrice";
        public const string CostPrice = "CostPrice";
        public const string Supplier = "Supplier";
        public const string UpperLimit = "UpperLimit";
        public const string LowerLimit = "LowerLimit";
        /// <summary>
        /// IsComputePartStandard, IsExtractPartStandard and IsExtractPartName are three separate
        /// column names, each spelled exactly as its identifier.
        /// </summary>
        public const string IsComputePartStandard = "IsComputePartStandard";
        public const string IsExtractPartStandard = "IsExtractPartStandard";
        public const string IsExtractPartName = "IsExtractPartName";
        public const string Remark = "Remark";
        public const string FlagApp = "FlagApp";
        public const string AppUser = "AppUser";
        public const string AppDate = "AppDate";
        public const string CreatedBy = "CreatedBy";
        public const string CreationDate = "CreationDate";
        public const string LastUpdatedBy = "LastUpdatedBy";
        public const string LastUpdateDate = "LastUpdateDate";
    }
}
