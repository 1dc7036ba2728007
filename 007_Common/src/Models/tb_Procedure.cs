/*
 * Names the tb_Procedure table and its columns as constants. It has the same 21 column names as
 * tb_FixedSalary and tb_Output, but lists VerNo, ContractID, GoodsID and the four Created and
 * LastUpdated names first. The order of the constants has no effect on their values.
 */
namespace Models
{
    /// <summary>
    /// 工序工价单 (tb_Procedure)
    /// </summary>
    public class tb_Procedure
    {
        public const string __TableName = "tb_Procedure";
        public const string __KeyName = "OrderID";
        public const string OrderID = "OrderID";
        public const string VerNo = "VerNo";
        public const string ContractID = "ContractID";
        public const string GoodsID = "GoodsID";
        public const string CreatedBy = "CreatedBy";
        public const string CreationDate = "CreationDate";
        public const string LastUpdatedBy = "LastUpdatedBy";
        public const string LastUpdateDate = "LastUpdateDate";
        /// <summary>
        /// From here on the names follow the same relative sequence as in tb_FixedSalary, leaving
        /// out the ones already listed above.
        /// </summary>
        public const string HappenDay = "HappenDay";
        public const string CustomerID = "CustomerID";
        public const string GoodsName = "GoodsName";
        public const string Standard = "Standard";
        public const string Salesman = "Salesman";
        public const string IsAddStock = "IsAddStock";
        public const string Qty = "Qty";
        public const string DetailAmount = "DetailAmount";
        public const string ReceiveNoteAmount = "ReceiveNoteAmount";
        public const string Remark = "Remark";
        public const string FlagApp = "FlagApp";
        public const string AppUser = "AppUser";
        public const string AppDate = "AppDate";
    }
}
