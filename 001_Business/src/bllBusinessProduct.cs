using System;
using System.Data;
using Common;
using Server.DataAccess;
using Models;

namespace Business
{
    /// <summary>
    /// 商品资料 / 材料资料 (tb_BusinessProduct with its goods lines tb_BusinessProductDetail and
    /// supplier lines tb_BusinessProductReceiveNote), one form each; bllBusiness on its own tables.
    /// A saved record is also the goods of its code (tb_Goods).
    /// </summary>
    public class bllBusinessProduct : bllBusiness
    {
        public bllBusinessProduct(string CurrentFormName)
            : base(CurrentFormName, tb_BusinessProduct.__TableName, tb_BusinessProductDetail.__TableName, tb_BusinessProductReceiveNote.__TableName)
        {
        }

        protected override dalBaseBusiness Dal
        {
            get { return new dalBusinessProduct(Loginer.CurrentUser); }
        }

        /// <summary>
        /// Deletes the record and its goods.
        /// </summary>
        public override bool Delete(string keyValue)
        {
            dalBusinessProduct dac = new dalBusinessProduct(Loginer.CurrentUser);
            dac.DeleteGoods(keyValue);
            return dac.Delete(keyValue);
        }

        public override DataSet CreateSaveData(DataSet currentBusiness, UpdateType currentType)
        {
            DataSet ds = base.CreateSaveData(currentBusiness, currentType);
            this.UpdateDetailCommonValue(ds.Tables[tb_BusinessProductReceiveNote.__TableName]);
            return ds;
        }

        /// <summary>
        /// Saves the record, then its goods.
        /// </summary>
        public override SaveResult Save(DataSet saveData)
        {
            dalBusinessProduct dac = new dalBusinessProduct(Loginer.CurrentUser);
            SaveResult result = dac.Update(saveData, _CurrentFormName, base.OnChangeVersion);
            if (result.Success) dac.SaveGoods(result.DocNo);
            return result;
        }

        /// <summary>
        /// 获得摘要表的记录集: records of that kind (成品档案 / 材料档案) by number or goods code and date.
        /// </summary>
        public new DataTable GetSummaryByParam(string docNo, string category, DateTime docDateFrom, DateTime docDateTo)
        {
            dalBusinessProduct dac = new dalBusinessProduct(Loginer.CurrentUser);
            return dac.GetSummaryByParam(Globals.RemoveInjection(docNo, 20), category, docDateFrom, docDateTo);
        }
    }
}
