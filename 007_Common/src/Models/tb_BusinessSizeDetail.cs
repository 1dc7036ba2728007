/*
 * Names only the tb_BusinessSizeDetail table, its isid key and the OrderID column; no other column
 * has a constant.
 */
namespace Models
{
    /// <summary>
    /// 单据尺码明细 (tb_BusinessSizeDetail)
    /// </summary>
    public class tb_BusinessSizeDetail
    {
        public const string __TableName = "tb_BusinessSizeDetail";
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
    }
}
