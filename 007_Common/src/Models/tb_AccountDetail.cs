namespace Models
{
    /// <summary>
    /// 往来账明细 (tb_AccountDetail): a line of a document picked (InOrderID, InDate), its
    /// quantity and amount, what was still open (WQty, WAmount) and what this account settles
    /// (YQty, YAmount).
    /// </summary>
    public class tb_AccountDetail
    {
        public const string __TableName = "tb_AccountDetail";
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
        public const string Queue = "Queue";
        public const string GoodsID = "GoodsID";
        public const string Price = "Price";
        public const string Qty = "Qty";
        public const string Amount = "Amount";
        public const string InOrderID = "InOrderID";
        public const string InDate = "InDate";
        public const string WQty = "WQty";
        public const string WAmount = "WAmount";
        public const string YQty = "YQty";
        public const string YAmount = "YAmount";
    }
}
