/*
 * Business logic for one kind of document whose data set holds a summary table, item details, size
 * details and receive notes. Nearly every call goes to a new dalBusinessSize built for
 * Loginer.CurrentUser. The object's own state lives in base fields it fills: the key and table
 * names, the form name, and _CurrentBusiness, which is the set being edited. NewBusiness adds a
 * summary row to that set, and GetBusinessByKey with resetCurrent true replaces it. CreateSaveData
 * copies its tables into a fresh set, which Save hands to the data layer. WriteLog compares a
 * fresh load of the stored document with such a set.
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
    /// 单据类BLL ，单据类包含事务逻辑。
    /// </summary>
    public class bllBusinessSize : bllBaseBusiness, IBusinessLogBLL, IFuzzySearchSupportable, ISelectBusinessDetailable
    {
        /// <summary>
        /// 构造函数 业务对象
        /// </summary>
        /// <param name="CurrentFormName">当前窗体名称</param>
        public bllBusinessSize(string CurrentFormName)
        {
            // NewBusiness and CreateSaveData address the summary table by tb_Business.__TableName,
            // so these base fields must name that same table.
            this._KeyFieldName = tb_Business.__KeyName;
            this._SummaryTableName = tb_Business.__TableName;

            // The form name is kept for Save and GetSummaryByParam, which pass it on to the data
            // layer.
            _CurrentFormName = CurrentFormName;
        }

        /// <summary>
        /// 根据编号和版本号获得单据日志，用于显示日志
        /// </summary>
        /// <param name="docNo"></param>
        /// <param name="verNo"></param>
        /// <returns></returns>
        /// <remarks>过时了</remarks>
        public override System.Data.DataSet GetBusinessLog(string docNo, string verNo)
        {
            // The set comes back exactly as the data layer builds it, without the
            // SetNumericDefaultValue pass that GetBusinessByKey applies.
            dalBusinessSize dac = new dalBusinessSize(Loginer.CurrentUser);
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
            dalBusinessSize dac = new dalBusinessSize(Loginer.CurrentUser);
            DataSet ds = dac.GetBusinessByKey(keyValue);

            // This runs before the set can become current, so a caller passing resetCurrent false,
            // as WriteLog does, still gets the treated data.
            SetNumericDefaultValue(ds);

            // With resetCurrent true, the loaded set replaces _CurrentBusiness and any unsaved
            // edits held there are dropped.
            if (resetCurrent) _CurrentBusiness = ds;

            return ds;
        }

        /// <summary>
        /// 通过传入的SQL语句获取数据集
        /// </summary>
        /// <param name="tempSql">String</param>
        /// <returns></returns>
        public DataTable QueryBySql(string tempSql)
        {
            dalBusinessSize dac = new dalBusinessSize(Loginer.CurrentUser);
            // The statement reaches the data layer exactly as the caller built it.
            return dac.QueryBySql(tempSql);
        }
        /// <summary>
        /// 单据统计表报
        /// </summary>
        /// <param name="ReportName">String</param>
        /// <param name="OrderType">String</param>
        /// <param name="FrmDate">DateTime</param>
        /// <param name="ToDate">DateTime</param>
        /// <param name="OrderID">String </param>
        /// <param name="TraderID">String</param>
        /// <param name="GoodsID">String</param>
        /// <param name="GoodsName">String</param>
        /// <param name="Standard">String</param>
        /// <param name="Color">String</param>
        /// <param name="OtherName">String</param>
        public DataTable StockReportSql(string ReportName, string OrderType, DateTime FrmDate, DateTime ToDate, string OrderID, string TraderID, string GoodsID, string GoodsName, string Standard, string Color, string OtherName)
        {
            dalBusinessSize dac = new dalBusinessSize(Loginer.CurrentUser);
            // All eleven filters, both dates included, go through in the order received.
            return dac.StockReportSql(ReportName, OrderType, FrmDate, ToDate, OrderID, TraderID, GoodsID, GoodsName, Standard, Color, OtherName);
        }

        /// <summary>
        /// 删除单据
        /// </summary>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public override bool Delete(string keyValue)
        {
            dalBusinessSize dac = new dalBusinessSize(Loginer.CurrentUser);
            // The record is removed by key in the store only, and rows already in _CurrentBusiness
            // stay as they are.
            return dac.Delete(keyValue);
        }

        /// <summary>
        /// 检测编号在表中是否已存在
        /// </summary>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public bool CheckNoExists(string keyValue)
        {
            dalBusinessSize dac = new dalBusinessSize(Loginer.CurrentUser);
            // This asks the store, not _CurrentBusiness, so a number that exists only in unsaved
            // rows counts as not existing.
            return dac.CheckNoExists(keyValue);
        }

        /// <summary>
        /// 新增单据对象
        /// </summary>
        public override void NewBusiness()
        {
            // Precondition: _CurrentBusiness is set and contains the summary table; otherwise a
            // missing table yields null and the next line throws.
            DataTable dt = _CurrentBusiness.Tables[tb_Business.__TableName];
            // Rows.Add() with no values creates, appends and returns an empty row, so the
            // assignments below fill a row that is already in the table.
            DataRow newRow = dt.Rows.Add();

            // HappenDay gets today's date with a zero time, while the audit stamps below get the
            // full current time.
            newRow[tb_Business.HappenDay] = DateTime.Today;
            // OrderID starts as a fixed marker text rather than a real number, and VerNo starts at
            // "01".
            newRow[tb_Business.OrderID] = "*自动生成*";
            newRow[tb_Business.VerNo] = "01";
            // Creator and last updater are both the current account; each DateTime.Now is read
            // separately, so the two times can differ by a few ticks.
            newRow[tb_Business.CreatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_Business.CreationDate] = DateTime.Now;
            newRow[tb_Business.LastUpdatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_Business.LastUpdateDate] = DateTime.Now;
        }


        /// <summary>
        /// 审核单据
        /// </summary>
        public override void ApprovalBusiness(DataRow summaryRow)
        {
            // The bound row is changed first, so if the data-layer call below throws, this row
            // still shows the approved values.
            summaryRow["AppDate"] = DateTime.Now;
            summaryRow["AppUser"] = Loginer.CurrentUser.Account;
            summaryRow["FlagApp"] = "Y";

            string OrderID = ConvertEx.ToString(summaryRow[tb_Business.OrderID]);
            dalBusinessSize dac = new dalBusinessSize(Loginer.CurrentUser);
            // DateTime.Now is read again here, so the stored approval time can differ slightly
            // from the AppDate just set on the row.
            dac.ApprovalBusiness(OrderID, "Y", Loginer.CurrentUser.Account, DateTime.Now);
        }

        /// <summary>
        /// 反审单据
        /// </summary>
        public override void UNDOBusiness(DataRow summaryRow)
        {
            // Reversal sets the approval date and user to DBNull rather than to empty values, and
            // sets the flag back to N.
            summaryRow["AppDate"] = DBNull.Value;
            summaryRow["AppUser"] = DBNull.Value;
            summaryRow["FlagApp"] = "N";

            string OrderID = ConvertEx.ToString(summaryRow[tb_Business.OrderID]);
            dalBusinessSize dac = new dalBusinessSize(Loginer.CurrentUser);
            // The data layer still receives the current account and time, even though the row's
            // approval fields are now empty.
            dac.UNDOBusiness(OrderID, "N", Loginer.CurrentUser.Account, DateTime.Now);
        }

        /// <summary>
        /// 更改打印次数
        /// </summary>
        public override void ReportPrintEnd(string OrderID)
        {
            dalBusinessSize dac = new dalBusinessSize(Loginer.CurrentUser);
            // Only the order number is sent, and this object keeps no print state of its own.
            dac.ReportPrintEnd(OrderID);
        }

        /// <summary>
        /// 创建用于保存的数据。
        /// </summary>
        /// <param name="currentBusiness">当前业务数据集对象</param>
        /// <returns>包含用于保存数据的DataSet</returns>
        public override DataSet CreateSaveData(DataSet currentBusiness, UpdateType currentType)
        {
            // The state change is applied to DataBindRow, not to the currentBusiness argument, and
            // it runs before the summary copy is taken.
            UpdateSummaryRowState(this.DataBindRow, currentType);//核心方法，将摘要记录改为新增或修改状态

            DataSet ds = this.DoCreateTempData(currentBusiness, tb_Business.__TableName);//复制摘要记录

            // The first table of the save set is the summary; it must hold at least one row, or
            // Rows[0] throws.
            DataTable mainDT = ds.Tables[0];
            mainDT.Rows[0]["LastUpdateDate"] = DateTime.Now;
            mainDT.Rows[0]["LastUpdatedBy"] = Loginer.CurrentUser.Account;

            // Copy() is needed because a DataTable can belong to only one DataSet, so adding the
            // live table to ds would throw; the copy also keeps UpdateDetailCommonValue away from
            // the rows being edited.
            DataTable itemDT = currentBusiness.Tables[tb_BusinessDetail.__TableName].Copy();
            this.UpdateDetailCommonValue(itemDT);   //向明细表的非绑定字段赋值

            // The size-detail table gets the same copy and common-value pass as the item detail.
            DataTable size = currentBusiness.Tables[tb_BusinessSizeDetail.__TableName].Copy();
            this.UpdateDetailCommonValue(size);   //向明细表的非绑定字段赋值

            // The receive-note table is copied but gets no common-value pass.
            DataTable bizreceivenote = currentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Copy();

            // With the summary at index 0, these adds place item detail at 1, size detail at 2 and
            // receive notes at 3; WriteLog reads only indexes 0 and 1.
            ds.Tables.Add(itemDT);
            ds.Tables.Add(size);
            ds.Tables.Add(bizreceivenote);
            return ds;
        }

        /// <summary>
        /// 保存单据，这是对Update方法的封装
        /// </summary>
        /// <returns></returns>
        public override SaveResult Save(DataSet saveData)
        {
            dalBusinessSize dac = new dalBusinessSize(Loginer.CurrentUser);
            // The form name and base.OnChangeVersion go to the data layer together with the set,
            // and its SaveResult is returned as is.
            SaveResult sr = dac.Update(saveData, _CurrentFormName, base.OnChangeVersion);
            return sr;
        }

        /// <summary>
        /// 获得摘要表的记录集
        /// </summary>
        /// <returns></returns>
        public DataTable GetSummaryByParam(string docNoFrom, string docNoTo, DateTime docDateFrom, DateTime docDateTo)
        {
            dalBusinessSize dac = new dalBusinessSize(Loginer.CurrentUser);
            // Both document numbers pass through Globals.RemoveInjection with the argument 20,
            // while the dates are sent untouched.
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
                // The table is read from the shared DataDictCache on every access, and this object
                // stores nothing of it.
                return DataDictCache.Cache.BusinessTables;
            }
        }


        public DataSet SearchBusinessLog(string docNo)
        {
            // Returns null for an empty string; otherwise the kept versions of the document.
            if (docNo != string.Empty)
            {
                // A null docNo is not equal to string.Empty, so it also reaches the data layer.
                dalBusinessSize dac = new dalBusinessSize(Loginer.CurrentUser);
                return dac.GetBusinessLogs(docNo);
            }
            return null;
        }

        public DataSet GetReportData(string DocNoFrom, string DocNoTo, DateTime DateFrom, DateTime DateTo)
        {
            dalBusinessSize dac = new dalBusinessSize(Loginer.CurrentUser);
            return dac.GetReportData(DocNoFrom, DocNoTo, DateFrom, DateTo);
        }

        /// <summary>
        /// 记录更改日志
        /// </summary>
        public override void WriteLog()
        {
            // Precondition: DataBinder holds at least one row, and its order number selects the
            // stored copy to compare against.
            string docNO = DataBinder.Rows[0][tb_Business.OrderID].ToString();
            // Passing false keeps CurrentBusiness holding the edits that the next line turns into
            // the change set.
            DataSet original = GetBusinessByKey(docNO, false);
            // UpdateType.Modify is passed only to build the change set for comparison; this call
            // also runs UpdateSummaryRowState on the bound row.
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
                // The GUID's 32 hex digits, with hyphens removed, form one id that both log calls
                // share.
                string logGuid = System.Guid.NewGuid().ToString().Replace("-", "");

                // Only tables 0 and 1, the summary and item detail, are compared, so size details
                // and receive notes are not logged; the last argument is true here and false for
                // the detail call.
                SystemLog.WriteLog(logGuid, original.Tables[0], changes.Tables[0],
                   tb_Business.__TableName, tb_Business.__KeyName, true);
                SystemLog.WriteLog(logGuid, original.Tables[1], changes.Tables[1],
                    tb_BusinessDetail.__TableName, tb_BusinessDetail.__KeyName, false);
            }
            catch
            {
                // Exceptions from either call end here as a warning and do not reach the caller;
                // if the detail call throws, the summary entries may already have been written.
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
            // The search runs on product data through dalProduct.FuzzySearch, not through this
            // document's data layer.
            dalProduct dac = new dalProduct(Loginer.CurrentUser);
            return dac.FuzzySearch(content);
        }
        #endregion
        public DataTable SelectBusiness(string content, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            dalBusinessSize dac = new dalBusinessSize(Loginer.CurrentUser);
            // The caller's form name is passed on here, not _CurrentFormName.
            return dac.SelectBusiness(content,txtdatefrom,txtdateto, CurrentBusinessFormName);
        }

        public DataTable SelectBusinessDetail(string OrderID, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            dalBusinessSize dac = new dalBusinessSize(Loginer.CurrentUser);
            return dac.SelectBusinessDetail(OrderID, txtdatefrom, txtdateto, CurrentBusinessFormName);
        }
    }

}
