/*
 * Business logic for the document stored in tb_Procedure, whose data set holds that summary table,
 * a detail table and a receive-note table. Each storage call builds a new dalProcedure for
 * Loginer.CurrentUser, so no data-layer object is kept between calls. Product search goes to
 * dalProduct, and the selection lookups go to the shared dalBusiness. The edited set is the base
 * field _CurrentBusiness: NewBusiness appends a summary row, GetBusinessByKey with resetCurrent
 * true swaps the whole set, and CreateSaveData copies it into the set that Save hands on. WriteLog
 * compares a newly loaded stored copy with such a save set.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Common;
using Server.DataAccess;
using Core.Log;
using Core.Interfaces;
using Core.BLL_Base;
using Models;

namespace Business
{
    /// <summary>
    /// 单据对象
    /// </summary>
    public class bllProcedure : bllBaseBusiness,IBusinessLogBLL,IFuzzySearchSupportable,ISelectBusinessDetailable
    {
        public bllProcedure(string CurrentFormName)
        {
            // NewBusiness and CreateSaveData find the summary table by tb_Procedure.__TableName,
            // so these base fields must refer to the same table.
            this._KeyFieldName = tb_Procedure.__KeyName;
            this._SummaryTableName = tb_Procedure.__TableName;

            // Save and GetSummaryByParam later send this form name to the data layer.
            _CurrentFormName = CurrentFormName;
        }

        /// <summary>
        /// 根据编号和版本号获得单据日志，用于显示日志
        /// </summary>
        /// <param name="docNo"></param>
        /// <param name="verNo"></param>
        /// <returns></returns>
        /// <remarks>过时了</remarks>
        public override DataSet GetBusinessLog(string docNo, string verNo)
        {
            dalProcedure dac = new dalProcedure(Loginer.CurrentUser);
            DataSet ds = dac.GetBusinessLog(docNo, verNo);
            return ds;
        }

        /// <summary>
        /// 通过编号获得业务数据集
        /// </summary>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public override DataSet GetBusinessByKey(string keyValue, bool resetCurrent)
        {
            dalProcedure dac = new dalProcedure(Loginer.CurrentUser);
            DataSet ds = dac.GetBusinessByKey(keyValue);

            // This pass runs on every load, so callers that do not make the set current get the
            // same data.
            SetNumericDefaultValue(ds);

            // A true resetCurrent discards whatever unsaved edits _CurrentBusiness held.
            if (resetCurrent) _CurrentBusiness = ds;
            
            return ds;        
        }

        /// <summary>
        /// 删除单据
        /// </summary>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public override bool Delete(string keyValue)
        {
            dalProcedure dac = new dalProcedure(Loginer.CurrentUser);
            // Only the stored record is deleted, and rows loaded in _CurrentBusiness are not
            // touched.
            return dac.Delete(keyValue);
        }

        /// <summary>
        /// 检测编号在表中是否已存在
        /// </summary>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public bool CheckNoExists(string keyValue)
        {
            dalProcedure dac = new dalProcedure(Loginer.CurrentUser);
            // The answer comes from the store, so unsaved rows in _CurrentBusiness do not count.
            return dac.CheckNoExists(keyValue);
        }

        /// <summary>
        /// 新增单据对象
        /// </summary>
        public override void NewBusiness()
        {
            // Precondition: _CurrentBusiness must already contain the procedure summary table.
            // The form has no date editor: a new sheet is dated today, so the date range finds it.
            DataTable dt = _CurrentBusiness.Tables[tb_Procedure.__TableName];
            // Rows.Add() with no values appends a blank row and returns it, so everything set
            // below lands on a row already in the table.
            DataRow newRow = dt.Rows.Add();

            newRow[tb_Procedure.HappenDay] = DateTime.Today;
            // The number starts as a fixed marker text, and the version starts at "01".
            newRow[tb_Procedure.OrderID] = "*自动生成*";
            newRow[tb_Procedure.VerNo] = "01";
            // Creator and last updater are the same account, and each timestamp is its own
            // DateTime.Now read.
            newRow[tb_Procedure.CreatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_Procedure.CreationDate] = DateTime.Now;
            newRow[tb_Procedure.LastUpdatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_Procedure.LastUpdateDate] = DateTime.Now;
        }


        /// <summary>
        /// 审核单据
        /// </summary>
        public override void ApprovalBusiness(DataRow summaryRow)
        {
            // The row shows approval before the store is updated, so if the call below throws, the
            // row and the store disagree.
            summaryRow["AppDate"] = DateTime.Now;
            summaryRow["AppUser"] = Loginer.CurrentUser.Account;
            summaryRow["FlagApp"] = "Y";

            string OrderID = ConvertEx.ToString(summaryRow[tb_Procedure.OrderID]);
            dalProcedure dac = new dalProcedure(Loginer.CurrentUser);
            // The time sent here is read anew and may differ slightly from the row's AppDate.
            dac.ApprovalBusiness(OrderID, "Y", Loginer.CurrentUser.Account, DateTime.Now);
        }

        /// <summary>
        /// 反审单据
        /// </summary>
        public override void UNDOBusiness(DataRow summaryRow)
        {
            // Reversal stores DBNull in the approval date and user and N in the flag.
            summaryRow["AppDate"] = DBNull.Value;
            summaryRow["AppUser"] = DBNull.Value;
            summaryRow["FlagApp"] = "N";

            string OrderID = ConvertEx.ToString(summaryRow[tb_Procedure.OrderID]);
            dalProcedure dac = new dalProcedure(Loginer.CurrentUser);
            // The current account and time are still passed on reversal.
            dac.UNDOBusiness(OrderID, "N", Loginer.CurrentUser.Account, DateTime.Now);
        }

        /// <summary>
        /// 创建用于保存的数据。
        /// </summary>
        /// <param name="currentBusiness">当前业务数据集对象</param>
        /// <returns>包含用于保存数据的DataSet</returns>
        public override DataSet CreateSaveData(DataSet currentBusiness, UpdateType currentType)
        {
            // This acts on DataBindRow, not on the currentBusiness argument, and runs before the
            // summary is copied.
            UpdateSummaryRowState(this.DataBindRow, currentType);//核心方法，将摘要记录改为新增或修改状态

            DataSet ds = this.DoCreateTempData(currentBusiness, tb_Procedure.__TableName);//复制摘要记录

            DataTable mainDT = ds.Tables[0];
            // Rows[0] throws if the save set's summary table is empty; the stamps go into that
            // summary row.
            mainDT.Rows[0]["LastUpdateDate"] = DateTime.Now;
            mainDT.Rows[0]["LastUpdatedBy"] = Loginer.CurrentUser.Account;

            // Copy() is needed because a DataTable can belong to only one DataSet; it also keeps
            // UpdateDetailCommonValue off the edited rows.
            DataTable itemDT = currentBusiness.Tables[tb_ProcedureDetail.__TableName].Copy();
            this.UpdateDetailCommonValue(itemDT);   //向明细表的非绑定字段赋值


            // Receive notes are copied but skip the common-value pass.
            DataTable bizreceivenote = currentBusiness.Tables[tb_ProcedureReceiveNote.__TableName].Copy();

            // With the summary at index 0, detail becomes index 1 and receive notes index 2;
            // WriteLog uses indexes 0 and 1.
            ds.Tables.Add(itemDT);

            ds.Tables.Add(bizreceivenote);
            return ds;
        }


        /// <summary>
        /// 保存单据，这是对Update方法的封装
        /// </summary>
        /// <returns></returns>
        public override SaveResult Save(DataSet saveData)
        {
            dalProcedure dac = new dalProcedure(Loginer.CurrentUser);
            // The set goes out with the form name and base.OnChangeVersion, and the SaveResult is
            // returned as is.
            SaveResult sr = dac.Update(saveData, _CurrentFormName, base.OnChangeVersion);
            return sr;
        }

        /// <summary>
        /// 获得摘要表的记录集
        /// </summary>
        /// <returns></returns>
        public DataTable GetSummaryByParam(string docNoFrom, string docNoTo, DateTime docDateFrom, DateTime docDateTo)
        {
            dalProcedure dac = new dalProcedure(Loginer.CurrentUser);
            // Globals.RemoveInjection with the argument 20 is applied to both document numbers but
            // not to the dates.
            return dac.GetSummaryByParam(this._CurrentFormName, Globals.RemoveInjection(docNoFrom, 20), Globals.RemoveInjection(docNoTo, 20), docDateFrom, docDateTo);
        }

        /// <summary>
        /// 当前业务窗体的名称
        /// </summary>
        public string CurrentFormName
        {
            get
            {
                return this._CurrentFormName;
            }
        }

        /// <summary>
        /// 摘要表的列表
        /// </summary>
        public DataTable BusinessNameList
        {
            get
            {
                // The table is taken from the shared cache at each access.
                return DataDictCache.Cache.BusinessTables;
            }
        }


        public DataSet SearchBusinessLog(string docNo)
        {
            // An empty string gives null, but null itself differs from string.Empty and goes on to
            // the data layer.
            if (docNo != string.Empty)
            {
                dalProcedure dac = new dalProcedure(Loginer.CurrentUser);
                return dac.GetBusinessLogs(docNo);
            }
            return null;
        }

        public DataSet GetReportData(string DocNoFrom, string DocNoTo, DateTime DateFrom, DateTime DateTo)
        {
            dalProcedure dac = new dalProcedure(Loginer.CurrentUser);
            // Numbers and dates are forwarded as given.
            return dac.GetReportData(DocNoFrom, DocNoTo, DateFrom, DateTo);
        }

        /// <summary>
        /// 记录更改日志
        /// </summary>
        public override void WriteLog()
        {
            // Precondition: DataBinder holds a row, whose order number picks the stored copy.
            string docNO = DataBinder.Rows[0][tb_Procedure.OrderID].ToString();
            // Passing false keeps the unsaved edits in CurrentBusiness for the change set below.
            DataSet original = GetBusinessByKey(docNO, false);
            // This call also sets the bound row's state as Modify through UpdateSummaryRowState.
            DataSet changes = CreateSaveData(CurrentBusiness, UpdateType.Modify);
            WriteLog(original, changes);
        }
        public override void WriteLog(DataTable original, DataTable changes)
        {
        }


        /// <summary>
        /// 写入日志
        /// </summary>
        public override void WriteLog(DataSet original, DataSet changes)
        {
            try
            {
                // A single id of 32 hex digits links the summary and detail log calls.
                string logGuid = System.Guid.NewGuid().ToString().Replace("-", "");

                // Receive notes at index 2 are not compared; the last argument is true for the
                // summary and false for the detail.
                SystemLog.WriteLog(logGuid, original.Tables[0], changes.Tables[0],
                   tb_Procedure.__TableName, tb_Procedure.__KeyName, true);
                SystemLog.WriteLog(logGuid, original.Tables[1], changes.Tables[1],
                    tb_ProcedureDetail.__TableName, tb_ProcedureDetail.__KeyName, false);
            }
            catch
            {
                // A failure in either log call ends here as a warning and never reaches the
                // caller; the summary may already be logged when the detail call fails.
                Msg.Warning("写入日志发生错误！");
            }
        }

        #region 实现 ISearchSupportable 接口
        public string FuzzySearchName
        {
            get { return "搜索货品资料"; }
        }

        public DataTable FuzzySearch(string content)
        {
            dalProduct dac = new dalProduct(Loginer.CurrentUser);
            // Product rows come from dalProduct.SalesSearch.
            return dac.SalesSearch(content);
        }
        #endregion

        public DataTable SelectBusiness(string content, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            dalBusiness dac = new dalBusiness(Loginer.CurrentUser);
            // Selection goes through dalBusiness rather than dalProcedure, using the caller's form
            // name instead of _CurrentFormName.
            return dac.SelectBusiness(content, txtdatefrom, txtdateto, CurrentBusinessFormName);
        }

        public DataTable SelectBusinessDetail(string OrderID, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            dalBusiness dac = new dalBusiness(Loginer.CurrentUser);
            return dac.SelectBusinessDetail(OrderID, txtdatefrom, txtdateto, CurrentBusinessFormName);
        }
    }

}
