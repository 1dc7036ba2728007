using Common;

namespace Server.DataAccess
{
    /// <summary>
    /// 采购计划 (tb_PurchaseArrange with its lines and receive notes).
    /// </summary>
    public class dalPurchaseArrange : dalBaseBusiness
    {
        public dalPurchaseArrange(Loginer loginer) : base(loginer)
        {
            _SummaryTableName = "tb_PurchaseArrange";
            _DetailTableNames = new string[] { "tb_PurchaseArrangeDetail", "tb_PurchaseArrangeReceiveNote" };
            _DocCode = "JH";
        }
    }
}
