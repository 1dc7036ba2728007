/*
 * Loads, creates, approves, saves and logs one kind of document made of a summary row, detail
 * lines and receive-note lines. The constructor's form name sets which kind. Every database call
 * goes through the virtual Dal property, so a subclass that overrides it and names its own three
 * tables reuses the whole flow. The loaded document is held as _CurrentBusiness: NewBusiness adds
 * a blank summary row to it, CreateSaveData builds from it a dataset of summary, detail and
 * receive-note tables in that order, and Save hands that dataset to the data access. WriteLog
 * compares the stored document with that dataset before the save.
 */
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
    /// form; written after bllBusinessSize without the size table. A document kind kept in its own
    /// summary, detail and receive-note tables (bllAccount, bllPromotion, ...) extends it, naming
    /// its tables and its data access (Dal).
    /// </summary>
    public class bllBusiness : bllBaseBusiness, IBusinessLogBLL, IFuzzySearchSupportable, ISelectBusinessDetailable
    {
        /// <summary>
        /// Name of the detail-lines table; CreateSaveData copies it as the second table of the save
        /// data, and WriteLog logs it under this name.
        /// </summary>
        private readonly string _DetailTableName;
        /// <summary>
        /// Name of the receive-note table, copied as the third table of the save data; WriteLog
        /// does not pass this table to the change log.
        /// </summary>
        private readonly string _ReceiveNoteTableName;

        /// <summary>
        /// Documents in tb_Business and its detail and receive-note tables, for the named form.
        /// </summary>
        public bllBusiness(string CurrentFormName)
            : this(CurrentFormName, tb_Business.__TableName, tb_BusinessDetail.__TableName, tb_BusinessReceiveNote.__TableName)
        {
        }

        /// <summary>
        /// Documents in the given tables, whose columns are named as tb_Business's and
        /// tb_BusinessDetail's (summary keyed by OrderID, lines by isid).
        /// </summary>
        protected bllBusiness(string CurrentFormName, string summaryTableName, string detailTableName, string receiveNoteTableName)
        {
            // The key field is tb_Business's even when another summary table is named, so those
            // tables must call their key column the same way.
            this._KeyFieldName = tb_Business.__KeyName;
            this._SummaryTableName = summaryTableName;
            _DetailTableName = detailTableName;
            _ReceiveNoteTableName = receiveNoteTableName;

            // The form name limits the summary lists, the saves and the line pickers to this
            // form's kind of document.
            _CurrentFormName = CurrentFormName;
        }

        /// <summary>
        /// The data access of the document's tables.
        /// </summary>
        protected virtual dalBaseBusiness Dal
        {
            // Each read builds a new data access object for the signed-in user, so no instance is
            // shared between calls; subclasses return their own data access here.
            get { return new dalBusiness(Loginer.CurrentUser); }
        }

        public override DataSet GetBusinessLog(string docNo, string verNo)
        {
            return Dal.GetBusinessLog(docNo, verNo);
        }

        public override DataSet GetBusinessByKey(string keyValue, bool resetCurrent)
        {
            DataSet ds = Dal.GetBusinessByKey(keyValue);

            SetNumericDefaultValue(ds);

            // With resetCurrent false the loaded copy is only returned; WriteLog uses this to read
            // the stored original without replacing the document being edited.
            if (resetCurrent) _CurrentBusiness = ds;

            return ds;
        }

        public override bool Delete(string keyValue)
        {
            return Dal.Delete(keyValue);
        }

        public bool CheckNoExists(string keyValue)
        {
            return Dal.CheckNoExists(keyValue);
        }

        public override void NewBusiness()
        {
            // Needs _CurrentBusiness already loaded with the summary table; the new row is added
            // straight into it and becomes the document shown.
            DataTable dt = _CurrentBusiness.Tables[_SummaryTableName];
            DataRow newRow = dt.Rows.Add();

            newRow[tb_Business.HappenDay] = DateTime.Today;
            // A placeholder number: the real OrderID comes back from Save as result.DocNo, and the
            // form writes it into the key column after an added document is saved.
            newRow[tb_Business.OrderID] = "*自动生成*";
            newRow[tb_Business.VerNo] = "01";
            newRow[tb_Business.CreatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_Business.CreationDate] = DateTime.Now;
            newRow[tb_Business.LastUpdatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_Business.LastUpdateDate] = DateTime.Now;
        }

        public override void ApprovalBusiness(DataRow summaryRow)
        {
            // The row is marked approved in memory, and the same flag and user are written through
            // the data access; each step reads DateTime.Now on its own, so the two times can
            // differ slightly.
            summaryRow["AppDate"] = DateTime.Now;
            summaryRow["AppUser"] = Loginer.CurrentUser.Account;
            summaryRow["FlagApp"] = "Y";

            string OrderID = ConvertEx.ToString(summaryRow[tb_Business.OrderID]);
            Dal.ApprovalBusiness(OrderID, "Y", Loginer.CurrentUser.Account, DateTime.Now);
        }

        public override void UNDOBusiness(DataRow summaryRow)
        {
            // Undo clears the approval date and user to DBNull and sets the flag to N, both in the
            // row and through the data access.
            summaryRow["AppDate"] = DBNull.Value;
            summaryRow["AppUser"] = DBNull.Value;
            summaryRow["FlagApp"] = "N";

            string OrderID = ConvertEx.ToString(summaryRow[tb_Business.OrderID]);
            Dal.UNDOBusiness(OrderID, "N", Loginer.CurrentUser.Account, DateTime.Now);
        }

        public override void ReportPrintEnd(string OrderID)
        {
            Dal.ReportPrintEnd(OrderID);
        }

        public override DataSet CreateSaveData(DataSet currentBusiness, UpdateType currentType)
        {
            // The summary row's state is set for the update type before the temporary copy is
            // made, so the copy carries that state.
            UpdateSummaryRowState(this.DataBindRow, currentType);

            DataSet ds = this.DoCreateTempData(currentBusiness, _SummaryTableName);

            DataTable mainDT = ds.Tables[0];
            // The stamps go on row 0 of the copied summary table, so that table must hold at least
            // one row.
            mainDT.Rows[0]["LastUpdateDate"] = DateTime.Now;
            mainDT.Rows[0]["LastUpdatedBy"] = Loginer.CurrentUser.Account;

            // Copies are needed because a DataTable can belong to only one DataSet, and adding the
            // document's own tables would throw. Copy keeps each row's state, so added, changed
            // and deleted lines still reach Save.
            DataTable itemDT = currentBusiness.Tables[_DetailTableName].Copy();
            this.UpdateDetailCommonValue(itemDT);

            DataTable bizreceivenote = currentBusiness.Tables[_ReceiveNoteTableName].Copy();

            // The order matters: WriteLog reads table 0 as the summary and table 1 as the detail.
            ds.Tables.Add(itemDT);
            ds.Tables.Add(bizreceivenote);
            return ds;
        }

        public override SaveResult Save(DataSet saveData)
        {
            // OnChangeVersion tells the data access whether this save is a version change.
            return Dal.Update(saveData, _CurrentFormName, base.OnChangeVersion);
        }

        /// <summary>
        /// 获得摘要表的记录集
        /// </summary>
        public DataTable GetSummaryByParam(string docNoFrom, string docNoTo, DateTime docDateFrom, DateTime docDateTo)
        {
            // Only the two number bounds pass through RemoveInjection; the dates are passed as
            // given.
            return Dal.GetSummaryByParam(this._CurrentFormName, Globals.RemoveInjection(docNoFrom, 20), Globals.RemoveInjection(docNoTo, 20), docDateFrom, docDateTo);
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
            // An empty number gives null instead of a query.
            return docNo != string.Empty ? Dal.GetBusinessLogs(docNo) : null;
        }

        public DataSet GetReportData(string DocNoFrom, string DocNoTo, DateTime DateFrom, DateTime DateTo)
        {
            return Dal.GetReportData(DocNoFrom, DocNoTo, DateFrom, DateTo);
        }

        /// <summary>
        /// 记录更改日志: the stored document against the changes about to be saved.
        /// </summary>
        public override void WriteLog()
        {
            // Reads the number from the first bound summary row. It loads the stored version
            // without touching the current document, then builds the same save data the save will
            // use, so the log sets stored values against about-to-be-saved ones.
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
                // One id, with its hyphens removed (32 hex characters), ties together the summary
                // and detail entries of this change.
                string logGuid = System.Guid.NewGuid().ToString().Replace("-", "");

                SystemLog.WriteLog(logGuid, original.Tables[0], changes.Tables[0],
                   _SummaryTableName, tb_Business.__KeyName, true);
                SystemLog.WriteLog(logGuid, original.Tables[1], changes.Tables[1],
                    _DetailTableName, tb_BusinessDetail.__KeyName, false);
            }
            catch
            {
                // Any failure while logging is only shown as a warning and does not stop the
                // caller, so the save that follows still runs.
                Msg.Warning("写入日志发生错误！");
            }
        }

        public string FuzzySearchName
        {
            get { return "搜索货品资料"; }
        }

        public DataTable FuzzySearch(string content)
        {
            // The fuzzy search always looks in the goods data, whatever tables this document uses.
            dalProduct dac = new dalProduct(Loginer.CurrentUser);
            return dac.FuzzySearch(content);
        }

        public virtual DataTable SelectBusiness(string content, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            // Virtual, so a document kind can pick lines from another source; bllAccount overrides
            // both pickers.
            return Dal.SelectBusiness(content, txtdatefrom, txtdateto, CurrentBusinessFormName);
        }

        public virtual DataTable SelectBusinessDetail(string OrderID, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            return Dal.SelectBusinessDetail(OrderID, txtdatefrom, txtdateto, CurrentBusinessFormName);
        }
    }
}
