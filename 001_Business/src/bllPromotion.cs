using System;
using System.Data;
using Common;
using Server.DataAccess;
using Core.Log;
using Core.Interfaces;
using Core.BLL_Base;
using Models;

namespace Business
{
    /// <summary>
    /// 促销/特价单 (tb_Promotion): 时段促销 frmTimePromotion, 时段特价 frmTimeSpecial and 商品特价
    /// frmGoodsSpecial, one kind per form; set up like bllBusiness.
    /// </summary>
    public class bllPromotion : bllBaseBusiness, IBusinessLogBLL, ISelectBusinessDetailable
    {
        public bllPromotion(string CurrentFormName)
        {
            this._KeyFieldName = tb_Promotion.__KeyName;
            this._SummaryTableName = tb_Promotion.__TableName;

            _CurrentFormName = CurrentFormName;
        }

        private dalPromotion DAL
        {
            get { return new dalPromotion(Loginer.CurrentUser); }
        }

        public override DataSet GetBusinessLog(string docNo, string verNo)
        {
            return DAL.GetBusinessLog(docNo, verNo);
        }

        public DataSet SearchBusinessLog(string docNo)
        {
            return docNo != string.Empty ? DAL.GetBusinessLogs(docNo) : null;
        }

        public override DataSet GetBusinessByKey(string keyValue, bool resetCurrent)
        {
            DataSet ds = DAL.GetBusinessByKey(keyValue);
            SetNumericDefaultValue(ds);
            if (resetCurrent) _CurrentBusiness = ds;
            return ds;
        }

        public override bool Delete(string keyValue)
        {
            return DAL.Delete(keyValue);
        }

        public override void NewBusiness()
        {
            DataRow newRow = _CurrentBusiness.Tables[tb_Promotion.__TableName].Rows.Add();

            newRow[tb_Promotion.HappenDay] = DateTime.Today;
            newRow[tb_Promotion.OrderID] = "*自动生成*";
            newRow[tb_Promotion.VerNo] = "01";
            newRow[tb_Promotion.CreatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_Promotion.CreationDate] = DateTime.Now;
            newRow[tb_Promotion.LastUpdatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_Promotion.LastUpdateDate] = DateTime.Now;
        }

        public override void ApprovalBusiness(DataRow summaryRow)
        {
            summaryRow[tb_Promotion.AppDate] = DateTime.Now;
            summaryRow[tb_Promotion.AppUser] = Loginer.CurrentUser.Account;
            summaryRow[tb_Promotion.FlagApp] = "Y";
            DAL.ApprovalBusiness(ConvertEx.ToString(summaryRow[tb_Promotion.OrderID]), "Y", Loginer.CurrentUser.Account, DateTime.Now);
        }

        public override void UNDOBusiness(DataRow summaryRow)
        {
            summaryRow[tb_Promotion.AppDate] = DBNull.Value;
            summaryRow[tb_Promotion.AppUser] = DBNull.Value;
            summaryRow[tb_Promotion.FlagApp] = "N";
            DAL.UNDOBusiness(ConvertEx.ToString(summaryRow[tb_Promotion.OrderID]), "N", Loginer.CurrentUser.Account, DateTime.Now);
        }

        public override void ReportPrintEnd(string OrderID)
        {
            DAL.ReportPrintEnd(OrderID);
        }

        /// <summary>
        /// The header (marked new or changed), the goods lines with the document number, and the
        /// receive notes.
        /// </summary>
        public override DataSet CreateSaveData(DataSet currentBusiness, UpdateType currentType)
        {
            UpdateSummaryRowState(this.DataBindRow, currentType);

            DataSet ds = this.DoCreateTempData(currentBusiness, tb_Promotion.__TableName);
            ds.Tables[0].Rows[0][tb_Promotion.LastUpdateDate] = DateTime.Now;
            ds.Tables[0].Rows[0][tb_Promotion.LastUpdatedBy] = Loginer.CurrentUser.Account;

            DataTable itemDT = currentBusiness.Tables[tb_PromotionDetail.__TableName].Copy();
            this.UpdateDetailCommonValue(itemDT);

            ds.Tables.Add(itemDT);
            ds.Tables.Add(currentBusiness.Tables[tb_PromotionReceiveNote.__TableName].Copy());
            return ds;
        }

        public override SaveResult Save(DataSet saveData)
        {
            return DAL.Update(saveData, _CurrentFormName, base.OnChangeVersion);
        }

        /// <summary>
        /// 摘要: this form's documents in the number and date ranges.
        /// </summary>
        public DataTable GetSummaryByParam(string docNoFrom, string docNoTo, DateTime docDateFrom, DateTime docDateTo)
        {
            return DAL.GetSummaryByParam(this._CurrentFormName, Globals.RemoveInjection(docNoFrom, 20), Globals.RemoveInjection(docNoTo, 20), docDateFrom, docDateTo);
        }

        /// <summary>
        /// 记录更改日志: the stored document against the changes about to be saved.
        /// </summary>
        public override void WriteLog()
        {
            string docNO = DataBinder.Rows[0][tb_Promotion.OrderID].ToString();
            WriteLog(GetBusinessByKey(docNO, false), CreateSaveData(CurrentBusiness, UpdateType.Modify));
        }

        public override void WriteLog(DataTable original, DataTable changes)
        {
        }

        public override void WriteLog(DataSet original, DataSet changes)
        {
            try
            {
                string logGuid = System.Guid.NewGuid().ToString().Replace("-", "");
                SystemLog.WriteLog(logGuid, original.Tables[0], changes.Tables[0], tb_Promotion.__TableName, tb_Promotion.__KeyName, true);
                SystemLog.WriteLog(logGuid, original.Tables[1], changes.Tables[1], tb_PromotionDetail.__TableName, tb_PromotionDetail.__KeyName, false);
            }
            catch
            {
                Msg.Warning("写入日志发生错误！");
            }
        }

        public DataTable SelectBusiness(string content, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            return DAL.SelectBusiness(content, txtdatefrom, txtdateto, CurrentBusinessFormName);
        }

        public DataTable SelectBusinessDetail(string OrderID, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            return DAL.SelectBusinessDetail(OrderID, txtdatefrom, txtdateto, CurrentBusinessFormName);
        }
    }
}
