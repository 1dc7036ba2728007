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
    /// 计件产量单 (tb_Output, lines tb_OutputDetail, receive notes tb_OutputReceiveNote), written after bllBusiness.
    /// </summary>
    public class bllOutput : bllBaseBusiness, IBusinessLogBLL
    {
        public bllOutput(string CurrentFormName)
        {
            this._KeyFieldName = tb_Output.__KeyName;
            this._SummaryTableName = tb_Output.__TableName;

            _CurrentFormName = CurrentFormName;
        }

        public override DataSet GetBusinessLog(string docNo, string verNo)
        {
            return new dalOutput(Loginer.CurrentUser).GetBusinessLog(docNo, verNo);
        }

        public override DataSet GetBusinessByKey(string keyValue, bool resetCurrent)
        {
            DataSet ds = new dalOutput(Loginer.CurrentUser).GetBusinessByKey(keyValue);

            SetNumericDefaultValue(ds);

            if (resetCurrent) _CurrentBusiness = ds;

            return ds;
        }

        public override bool Delete(string keyValue)
        {
            return new dalOutput(Loginer.CurrentUser).Delete(keyValue);
        }

        public override void NewBusiness()
        {
            DataTable dt = _CurrentBusiness.Tables[tb_Output.__TableName];
            DataRow newRow = dt.Rows.Add();

            newRow[tb_Output.HappenDay] = DateTime.Today;
            newRow[tb_Output.OrderID] = "*自动生成*";
            newRow[tb_Output.VerNo] = "01";
            newRow[tb_Output.CreatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_Output.CreationDate] = DateTime.Now;
            newRow[tb_Output.LastUpdatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_Output.LastUpdateDate] = DateTime.Now;
        }

        public override void ApprovalBusiness(DataRow summaryRow)
        {
            summaryRow["AppDate"] = DateTime.Now;
            summaryRow["AppUser"] = Loginer.CurrentUser.Account;
            summaryRow["FlagApp"] = "Y";

            string OrderID = ConvertEx.ToString(summaryRow[tb_Output.OrderID]);
            new dalOutput(Loginer.CurrentUser).ApprovalBusiness(OrderID, "Y", Loginer.CurrentUser.Account, DateTime.Now);
        }

        public override void UNDOBusiness(DataRow summaryRow)
        {
            summaryRow["AppDate"] = DBNull.Value;
            summaryRow["AppUser"] = DBNull.Value;
            summaryRow["FlagApp"] = "N";

            string OrderID = ConvertEx.ToString(summaryRow[tb_Output.OrderID]);
            new dalOutput(Loginer.CurrentUser).UNDOBusiness(OrderID, "N", Loginer.CurrentUser.Account, DateTime.Now);
        }

        public override void ReportPrintEnd(string OrderID)
        {
            new dalOutput(Loginer.CurrentUser).ReportPrintEnd(OrderID);
        }

        public override DataSet CreateSaveData(DataSet currentBusiness, UpdateType currentType)
        {
            UpdateSummaryRowState(this.DataBindRow, currentType);

            DataSet ds = this.DoCreateTempData(currentBusiness, tb_Output.__TableName);

            DataTable mainDT = ds.Tables[0];
            mainDT.Rows[0]["LastUpdateDate"] = DateTime.Now;
            mainDT.Rows[0]["LastUpdatedBy"] = Loginer.CurrentUser.Account;

            DataTable itemDT = currentBusiness.Tables[tb_OutputDetail.__TableName].Copy();
            this.UpdateDetailCommonValue(itemDT);

            DataTable bizreceivenote = currentBusiness.Tables[tb_OutputReceiveNote.__TableName].Copy();

            ds.Tables.Add(itemDT);
            ds.Tables.Add(bizreceivenote);
            return ds;
        }

        public override SaveResult Save(DataSet saveData)
        {
            return new dalOutput(Loginer.CurrentUser).Update(saveData, _CurrentFormName, base.OnChangeVersion);
        }

        /// <summary>
        /// 获得摘要表的记录集
        /// </summary>
        public DataTable GetSummaryByParam(string docNoFrom, string docNoTo, DateTime docDateFrom, DateTime docDateTo)
        {
            return new dalOutput(Loginer.CurrentUser).GetSummaryByParam(this._CurrentFormName, Globals.RemoveInjection(docNoFrom, 20), Globals.RemoveInjection(docNoTo, 20), docDateFrom, docDateTo);
        }

        public DataSet SearchBusinessLog(string docNo)
        {
            if (docNo != string.Empty)
                return new dalOutput(Loginer.CurrentUser).GetBusinessLogs(docNo);
            return null;
        }

        /// <summary>
        /// 记录更改日志: the stored document against the changes about to be saved.
        /// </summary>
        public override void WriteLog()
        {
            string docNO = DataBinder.Rows[0][tb_Output.OrderID].ToString();
            DataSet original = GetBusinessByKey(docNO, false);
            DataSet changes = CreateSaveData(CurrentBusiness, UpdateType.Modify);
            WriteLog(original, changes);
        }

        public override void WriteLog(DataTable original, DataTable changes)
        {
        }

        public override void WriteLog(DataSet original, DataSet changes)
        {
            try
            {
                string logGuid = System.Guid.NewGuid().ToString().Replace("-", "");

                SystemLog.WriteLog(logGuid, original.Tables[0], changes.Tables[0],
                   tb_Output.__TableName, tb_Output.__KeyName, true);
                SystemLog.WriteLog(logGuid, original.Tables[1], changes.Tables[1],
                    tb_OutputDetail.__TableName, tb_OutputDetail.__KeyName, false);
            }
            catch
            {
                Msg.Warning("写入日志发生错误！");
            }
        }
    }
}
