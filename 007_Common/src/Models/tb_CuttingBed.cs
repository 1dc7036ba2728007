/*
 * Gives the tb_CuttingBed table, its OrderID key and five more columns: VerNo plus CreatedBy,
 * CreationDate, LastUpdatedBy and LastUpdateDate, names that tb_Procedure also carries.
 */
namespace Models
{
    /// <summary>
    /// 裁床单 (tb_CuttingBed)
    /// </summary>
    public class tb_CuttingBed
    {
        public const string __TableName = "tb_CuttingBed";
        public const string __KeyName = "OrderID";
        public const string OrderID = "OrderID";
        public const string VerNo = "VerNo";
        public const string CreatedBy = "CreatedBy";
        public const string CreationDate = "CreationDate";
        public const string LastUpdatedBy = "LastUpdatedBy";
        public const string LastUpdateDate = "LastUpdateDate";
    }
}
