/*
 * Names only the tb_CuttingBedReceiveNote table, its isid key and OrderID; this class has no
 * ReceiveUser constant.
 */
namespace Models
{
    /// <summary>
    /// 裁床单签收记录 (tb_CuttingBedReceiveNote)
    /// </summary>
    public class tb_CuttingBedReceiveNote
    {
        public const string __TableName = "tb_CuttingBedReceiveNote";
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
    }
}
