/*
 * Gives the tb_Account table name, its key column and its column names as string constants, each
 * value spelled exactly like its identifier. The set is tb_Business's without WarehouseID,
 * FromWarehouseID, PayType, PayAccount and FinishingData, and tb_PurchaseArrange's plus
 * ConnectedID, in the same order.
 */
namespace Models
{
    /// <summary>
    /// 往来账主表 (tb_Account): statements and accounts (对账, 资金账, 现金银行账, 其他账, 费用账), one
    /// kind per form.
    /// </summary>
    public class tb_Account
    {
        public const string __TableName = "tb_Account";
        /// <summary>
        /// The key column holds the same text as OrderID, so code reading it through either
        /// constant gets the same column name.
        /// </summary>
        public const string __KeyName = "OrderID";
        public const string OrderID = "OrderID";
        public const string HappenDay = "HappenDay";
        public const string VerNo = "VerNo";
        public const string ContractID = "ContractID";
        public const string ConnectedID = "ConnectedID";
        public const string CustomerID = "CustomerID";
        public const string Salesman = "Salesman";
        public const string IsAddStock = "IsAddStock";
        public const string Amount = "Amount";
        public const string Profit = "Profit";
        public const string Rate = "Rate";
        public const string GoodsID = "GoodsID";
        public const string GoodsName = "GoodsName";
        public const string Standard = "Standard";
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
