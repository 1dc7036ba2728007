namespace Server.DataAccess
{
    /// <summary>
    /// 促销/特价单 (时段促销, 时段特价, 商品特价): tb_Promotion with its goods lines and receive notes.
    /// </summary>
    public class dalPromotion : dalBaseBusiness
    {
        public dalPromotion(Common.Loginer loginer) : base(loginer)
        {
            _SummaryTableName = "tb_Promotion";
            _DetailTableNames = new string[] { "tb_PromotionDetail", "tb_PromotionReceiveNote" };
            _DocCode = "CX";
        }
    }
}
