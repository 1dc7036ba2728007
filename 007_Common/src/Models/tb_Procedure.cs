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
    }
}
