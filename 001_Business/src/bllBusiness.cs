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
    /// 单据类BLL: the documents kept in tb_Business (detail and receive-note lines), one kind per
    /// form; written after bllBusinessSize without the size table.
    /// </summary>
    public class bllBusiness : bllBaseBusiness, IBusinessLogBLL, IFuzzySearchSupportable, ISelectBusinessDetailable
    {
        public bllBusiness(string CurrentFormName)
        {
            this._KeyFieldName = tb_Business.__KeyName;
            this._SummaryTableName = tb_Business.__TableName;

            _CurrentFormName = CurrentFormName;
        }

        public override DataSet GetBusinessLog(string docNo, string verNo)
        {
            dalBusiness dac = new dalBusiness(Loginer.CurrentUser);
            return dac.GetBusinessLog(docNo, verNo);
        }

        public override DataSet GetBusinessByKey(string keyValue, bool resetCurrent)
        {
            dalBusiness dac = new dalBusiness(Loginer.CurrentUser);
            DataSet ds = dac.GetBusinessByKey(keyValue);

            SetNumericDefaultValue(ds);

            if (resetCurrent) _CurrentBusiness = ds;

            return ds;
        }

        public override bool Delete(string keyValue)
        {
            dalBusiness dac = new dalBusiness(Loginer.CurrentUser);
            return dac.Delete(keyValue);
        }

        public bool CheckNoExists(string keyValue)
        {
            dalBusiness dac = new dalBusiness(Loginer.CurrentUser);
            return dac.CheckNoExists(keyValue);
        }

        public override void NewBusiness()
        {
            DataTable dt = _CurrentBusiness.Tables[tb_Business.__TableName];
            DataRow newRow = dt.Rows.Add();

            newRow[tb_Business.HappenDay] = DateTime.Today;
            newRow[tb_Business.OrderID] = "*自动生成*";
            newRow[tb_Business.VerNo] = "01";
            newRow[tb_Business.CreatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_Business.CreationDate] = DateTime.Now;
            newRow[tb_Business.LastUpdatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_Business.LastUpdateDate] = DateTime.Now;
        }

        public override void ApprovalBusiness(DataRow summaryRow)
        {
            summaryRow["AppDate"] = DateTime.Now;
            summaryRow["AppUser"] = Loginer.CurrentUser.Account;
            summaryRow["FlagApp"] = "Y";

            string OrderID = ConvertEx.ToString(summaryRow[tb_Business.OrderID]);
            dalBusiness dac = new dalBusiness(Loginer.CurrentUser);
            dac.ApprovalBusiness(OrderID, "Y", Loginer.CurrentUser.Account, DateTime.Now);
        }

        public override void UNDOBusiness(DataRow summaryRow)
        {
            summaryRow["AppDate"] = DBNull.Value;
            summaryRow["AppUser"] = DBNull.Value;
            summaryRow["FlagApp"] = "N";

            string OrderID = ConvertEx.ToString(summaryRow[tb_Business.OrderID]);
            dalBusiness dac = new dalBusiness(Loginer.CurrentUser);
            dac.UNDOBusiness(OrderID, "N", Loginer.CurrentUser.Account, DateTime.Now);
        }

        public override void ReportPrintEnd(string OrderID)
        {
            dalBusiness dac = new dalBusiness(Loginer.CurrentUser);
            dac.ReportPrintEnd(OrderID);
        }

        public override DataSet CreateSaveData(DataSet currentBusiness, UpdateType currentType)
        {
            UpdateSummaryRowState(this.DataBindRow, currentType);

            DataSet ds = this.DoCreateTempData(currentBusiness, tb_Business.__TableName);

            DataTable mainDT = ds.Tables[0];
            mainDT.Rows[0]["LastUpdateDate"] = DateTime.Now;
            mainDT.Rows[0]["LastUpdatedBy"] = Loginer.CurrentUser.Account;

            DataTable itemDT = currentBusiness.Tables[tb_BusinessDetail.__TableName].Copy();
            this.UpdateDetailCommonValue(itemDT);

            DataTable bizreceivenote = currentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Copy();

            ds.Tables.Add(itemDT);
            ds.Tables.Add(bizreceivenote);
            return ds;
        }

        public override SaveResult Save(DataSet saveData)
        {
            dalBusiness dac = new dalBusiness(Loginer.CurrentUser);
            return dac.Update(saveData, _CurrentFormName, base.OnChangeVersion);
        }

        /// <summary>
        /// 获得摘要表的记录集
        /// </summary>
        public DataTable GetSummaryByParam(string docNoFrom, string docNoTo, DateTime docDateFrom, DateTime docDateTo)
        {
            dalBusiness dac = new dalBusiness(Loginer.CurrentUser);
            return dac.GetSummaryByParam(this._CurrentFormName, Globals.RemoveInjection(docNoFrom, 20), Globals.RemoveInjection(docNoTo, 20), docDateFrom, docDateTo);
        }

        public string CurrentFormName
        {
            get { return this._CurrentFormName; }
        }

        public DataTable BusinessNameList
        {
            get { return DataDictCache.Cache.BusinessTables; }
        }

        public DataSet SearchBusinessLog(string docNo)
        {
            if (docNo != string.Empty)
            {
                dalBusiness dac = new dalBusiness(Loginer.CurrentUser);
                return dac.GetBusinessLogs(docNo);
            }
            return null;
        }

        public DataSet GetReportData(string DocNoFrom, string DocNoTo, DateTime DateFrom, DateTime DateTo)
        {
            dalBusiness dac = new dalBusiness(Loginer.CurrentUser);
            return dac.GetReportData(DocNoFrom, DocNoTo, DateFrom, DateTo);
        }

        /// <summary>
        /// 记录更改日志: the stored document against the changes about to be saved.
        /// </summary>
        public override void WriteLog()
        {
            string docNO = DataBinder.Rows[0][tb_Business.OrderID].ToString();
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
                   tb_Business.__TableName, tb_Business.__KeyName, true);
                SystemLog.WriteLog(logGuid, original.Tables[1], changes.Tables[1],
                    tb_BusinessDetail.__TableName, tb_BusinessDetail.__KeyName, false);
            }
            catch
            {
                Msg.Warning("写入日志发生错误！");
            }
        }

        public string FuzzySearchName
        {
            get { return "搜索货品资料"; }
        }

        public DataTable FuzzySearch(string content)
        {
            dalProduct dac = new dalProduct(Loginer.CurrentUser);
            return dac.FuzzySearch(content);
        }

        public DataTable SelectBusiness(string content, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            dalBusiness dac = new dalBusiness(Loginer.CurrentUser);
            return dac.SelectBusiness(content, txtdatefrom, txtdateto, CurrentBusinessFormName);
        }

        public DataTable SelectBusinessDetail(string OrderID, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            dalBusiness dac = new dalBusiness(Loginer.CurrentUser);
            return dac.SelectBusinessDetail(OrderID, txtdatefrom, txtdateto, CurrentBusinessFormName);
        }
    }
}
