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
    /// 往来账BLL: statements and accounts kept in tb_Account (lines in tb_AccountDetail, receive
    /// notes in tb_AccountReceiveNote), one kind per form (frmPurchaseAccount, frmSalesAccount,
    /// frmCapitalBusinessAccount, frmCashBusinessAccount, frmOtherBusinessAccount,
    /// frmOutlayBusinessAccount). Their lines are picked from the documents in tb_Business.
    /// </summary>
    public class bllAccount : bllBaseBusiness, IBusinessLogBLL, ISelectBusinessDetailable
    {
        public bllAccount(string CurrentFormName)
        {
            this._KeyFieldName = tb_Account.__KeyName;
            this._SummaryTableName = tb_Account.__TableName;

            _CurrentFormName = CurrentFormName;
        }

        private dalAccount Dal
        {
            get { return new dalAccount(Loginer.CurrentUser); }
        }

        public override DataSet GetBusinessLog(string docNo, string verNo)
        {
            return Dal.GetBusinessLog(docNo, verNo);
        }

        public DataSet SearchBusinessLog(string docNo)
        {
            return docNo == string.Empty ? null : Dal.GetBusinessLogs(docNo);
        }

        public override DataSet GetBusinessByKey(string keyValue, bool resetCurrent)
        {
            DataSet ds = Dal.GetBusinessByKey(keyValue);
            SetNumericDefaultValue(ds);
            if (resetCurrent) _CurrentBusiness = ds;
            return ds;
        }

        public override bool Delete(string keyValue)
        {
            return Dal.Delete(keyValue);
        }

        public override void NewBusiness()
        {
            DataRow newRow = _CurrentBusiness.Tables[tb_Account.__TableName].Rows.Add();

            newRow[tb_Account.HappenDay] = DateTime.Today;
            newRow[tb_Account.OrderID] = "*自动生成*";
            newRow[tb_Account.VerNo] = "01";
            newRow[tb_Account.CreatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_Account.CreationDate] = DateTime.Now;
            newRow[tb_Account.LastUpdatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_Account.LastUpdateDate] = DateTime.Now;
        }

        public override void ApprovalBusiness(DataRow summaryRow)
        {
            summaryRow[tb_Account.AppDate] = DateTime.Now;
            summaryRow[tb_Account.AppUser] = Loginer.CurrentUser.Account;
            summaryRow[tb_Account.FlagApp] = "Y";
            Dal.ApprovalBusiness(ConvertEx.ToString(summaryRow[tb_Account.OrderID]), "Y", Loginer.CurrentUser.Account, DateTime.Now);
        }

        public override void UNDOBusiness(DataRow summaryRow)
        {
            summaryRow[tb_Account.AppDate] = DBNull.Value;
            summaryRow[tb_Account.AppUser] = DBNull.Value;
            summaryRow[tb_Account.FlagApp] = "N";
            Dal.UNDOBusiness(ConvertEx.ToString(summaryRow[tb_Account.OrderID]), "N", Loginer.CurrentUser.Account, DateTime.Now);
        }

        public override void ReportPrintEnd(string OrderID)
        {
            Dal.ReportPrintEnd(OrderID);
        }

        public override DataSet CreateSaveData(DataSet currentBusiness, UpdateType currentType)
        {
            UpdateSummaryRowState(this.DataBindRow, currentType);

            DataSet ds = this.DoCreateTempData(currentBusiness, tb_Account.__TableName);
            DataRow summary = ds.Tables[0].Rows[0];
            summary[tb_Account.LastUpdateDate] = DateTime.Now;
            summary[tb_Account.LastUpdatedBy] = Loginer.CurrentUser.Account;

            DataTable detail = currentBusiness.Tables[tb_AccountDetail.__TableName].Copy();
            this.UpdateDetailCommonValue(detail);
            ds.Tables.Add(detail);
            ds.Tables.Add(currentBusiness.Tables[tb_AccountReceiveNote.__TableName].Copy());
            return ds;
        }

        public override SaveResult Save(DataSet saveData)
        {
            return Dal.Update(saveData, _CurrentFormName, base.OnChangeVersion);
        }

        /// <summary>
        /// The form's accounts in the number and date ranges.
        /// </summary>
        public DataTable GetSummaryByParam(string docNoFrom, string docNoTo, DateTime docDateFrom, DateTime docDateTo)
        {
            return Dal.GetSummaryByParam(this._CurrentFormName, Globals.RemoveInjection(docNoFrom, 20), Globals.RemoveInjection(docNoTo, 20), docDateFrom, docDateTo);
        }

        /// <summary>
        /// 记录更改日志: the stored account against the changes about to be saved.
        /// </summary>
        public override void WriteLog()
        {
            string docNo = ConvertEx.ToString(DataBinder.Rows[0][tb_Account.OrderID]);
            WriteLog(GetBusinessByKey(docNo, false), CreateSaveData(CurrentBusiness, UpdateType.Modify));
        }

        public override void WriteLog(DataTable original, DataTable changes)
        {
        }

        public override void WriteLog(DataSet original, DataSet changes)
        {
            try
            {
                string logGuid = Guid.NewGuid().ToString().Replace("-", "");
                SystemLog.WriteLog(logGuid, original.Tables[0], changes.Tables[0], tb_Account.__TableName, tb_Account.__KeyName, true);
                SystemLog.WriteLog(logGuid, original.Tables[1], changes.Tables[1], tb_AccountDetail.__TableName, tb_AccountDetail.__KeyName, false);
            }
            catch
            {
                Msg.Warning("写入日志发生错误！");
            }
        }

        /// <summary>
        /// The documents (tb_Business) of that kind to pick lines from.
        /// </summary>
        public DataTable SelectBusiness(string content, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            return new dalBusiness(Loginer.CurrentUser).SelectBusiness(Globals.RemoveInjection(content, 20), txtdatefrom, txtdateto, CurrentBusinessFormName);
        }

        /// <summary>
        /// The document's lines with what this form's accounts have not yet settled of them.
        /// </summary>
        public DataTable SelectBusinessDetail(string OrderID, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            return Dal.SelectOpenDetail(OrderID, txtdatefrom, txtdateto, CurrentBusinessFormName, _CurrentFormName);
        }
    }
}
