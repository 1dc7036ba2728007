using Common;
using Server.DataAccess;
using Models;

namespace Business
{
    /// <summary>
    /// 促销/特价单 (tb_Promotion): 时段促销 frmTimePromotion, 时段特价 frmTimeSpecial and 商品特价
    /// frmGoodsSpecial, one kind per form; bllBusiness on its own tables.
    /// </summary>
    public class bllPromotion : bllBusiness
    {
        public bllPromotion(string CurrentFormName)
            : base(CurrentFormName, tb_Promotion.__TableName, tb_PromotionDetail.__TableName, tb_PromotionReceiveNote.__TableName)
        {
        }

        protected override dalBaseBusiness Dal
        {
            get { return new dalPromotion(Loginer.CurrentUser); }
        }
    }
}
