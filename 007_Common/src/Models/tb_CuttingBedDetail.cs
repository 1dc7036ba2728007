/*
 * Names only the tb_CuttingBedDetail table, its isid key and OrderID, which matches
 * tb_CuttingBed's key name.
 */
namespace Models
{
    /// <summary>
    /// 裁床单明细 (tb_CuttingBedDetail)
    /// </summary>
    public class tb_CuttingBedDetail
    {
        public const string __TableName = "tb_CuttingBedDetail";
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
    }
}
