using Common;
using Server.DataAccess;
using Models;

namespace Business
{
    /// <summary>
    /// 采购计划: the documents kept in tb_PurchaseArrange (detail and receive-note lines);
    /// bllBusiness on its own tables.
    /// </summary>
    public class bllPurchaseArrange : bllBusiness
    {
        public bllPurchaseArrange(string CurrentFormName)
            : base(CurrentFormName, tb_PurchaseArrange.__TableName, tb_PurchaseArrangeDetail.__TableName, tb_PurchaseArrangeReceiveNote.__TableName)
        {
        }

        protected override dalBaseBusiness Dal
        {
            get { return new dalPurchaseArrange(Loginer.CurrentUser); }
        }
    }
}
