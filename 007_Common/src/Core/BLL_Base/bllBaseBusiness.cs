using System;
using System.Data;
using Common;
using Models;
using Server.DataAccess;

namespace Core.BLL_Base
{
    /// <summary>
    /// 单据业务逻辑基类: the current document (a DataSet holding the summary table and its detail
    /// tables), its summary row the form's editors bind to, and the document operations.
    /// </summary>
    public abstract class bllBaseBusiness
    {
        protected string _KeyFieldName;
        protected string _SummaryTableName;
        protected string _CurrentFormName;
        protected DataSet _CurrentBusiness;
        private bool _OnChangeVersion;

        /// <summary>
        /// 当前单据
        /// </summary>
        public DataSet CurrentBusiness
        {
            get { return _CurrentBusiness; }
        }

        /// <summary>
        /// The summary table of the current document.
        /// </summary>
        public DataTable DataBinder
        {
            get { return _CurrentBusiness == null ? null : _CurrentBusiness.Tables[_SummaryTableName]; }
        }

        /// <summary>
        /// The summary row of the current document (null when there is none).
        /// </summary>
        public DataRow DataBindRow
        {
            get { return DataBinder == null || DataBinder.Rows.Count == 0 ? null : DataBinder.Rows[0]; }
        }

        /// <summary>
        /// True while the document is being saved as a new version (变更).
        /// </summary>
        public bool OnChangeVersion
        {
            get { return _OnChangeVersion; }
            set { _OnChangeVersion = value; }
        }

        public string KeyFieldName
        {
            get { return _KeyFieldName; }
        }

        public string SummaryTableName
        {
            get { return _SummaryTableName; }
        }

        public abstract DataSet GetBusinessByKey(string keyValue, bool resetCurrent);
        public abstract void NewBusiness();
        public abstract DataSet CreateSaveData(DataSet currentBusiness, UpdateType currentType);
        public abstract SaveResult Save(DataSet saveData);
        public abstract bool Delete(string keyValue);
        public abstract void ApprovalBusiness(DataRow summaryRow);
        public abstract void UNDOBusiness(DataRow summaryRow);
        public abstract DataSet GetBusinessLog(string docNo, string verNo);
        public abstract void WriteLog();
        public abstract void WriteLog(DataTable original, DataTable changes);
        public abstract void WriteLog(DataSet original, DataSet changes);

        /// <summary>
        /// 更改打印次数; a document kind that counts prints overrides it.
        /// </summary>
        public virtual void ReportPrintEnd(string OrderID)
        {
        }

        /// <summary>
        /// 单据是否已审核
        /// </summary>
        public bool IsApproved(DataRow summaryRow)
        {
            return ConvertEx.ToString(summaryRow["FlagApp"]) == "Y";
        }

        /// <summary>
        /// Saves the document's attachment rows (tb_AttachFile: added, changed, deleted).
        /// </summary>
        public void SaveAttachedFile(DataTable files)
        {
            DataProvider.SaveTable(files, tb_AttachFile.__TableName, tb_AttachFile.__KeyName);
            files.AcceptChanges();
        }

        /// <summary>
        /// Tells the document's creator that the signed-in user changed it (sys_Message).
        /// </summary>
        public void NotifyUser()
        {
            DataRow row = DataBindRow;
            if (row == null) return;
            DataProvider.ExecuteNonQuery("INSERT INTO sys_Message (Receiver, Sender, DocNo, Content, SendDate) VALUES (@p0,@p1,@p2,@p3,@p4)",
                ConvertEx.ToString(row["CreatedBy"]), Loginer.CurrentUser.Account, ConvertEx.ToString(row[_KeyFieldName]),
                Loginer.CurrentUser.AccountName + "变更了单据" + ConvertEx.ToString(row[_KeyFieldName]), DateTime.Now);
        }

        /// <summary>
        /// Numeric columns get 0 as default value, and loaded rows 0 in place of an empty value
        /// (the isid keys of detail rows excepted).
        /// </summary>
        protected void SetNumericDefaultValue(DataSet ds)
        {
            foreach (DataTable dt in ds.Tables)
            {
                foreach (DataColumn col in dt.Columns)
                {
                    if (col.ColumnName == "isid") continue;
                    Type t = col.DataType;
                    if (t != typeof(decimal) && t != typeof(double) && t != typeof(int) && t != typeof(long) && t != typeof(float)) continue;
                    col.DefaultValue = Convert.ChangeType(0, t);
                    foreach (DataRow row in dt.Rows)
                        if (row[col] == DBNull.Value) row[col] = col.DefaultValue;
                }
                dt.AcceptChanges();
            }
        }

        /// <summary>
        /// Marks the summary row as added (a new document) or modified, so that the save inserts
        /// or updates it.
        /// </summary>
        protected void UpdateSummaryRowState(DataRow summaryRow, UpdateType currentType)
        {
            if (summaryRow == null) return;
            if (currentType == UpdateType.Add && summaryRow.RowState != DataRowState.Added)
            {
                summaryRow.AcceptChanges();
                summaryRow.SetAdded();
            }
            else if (currentType == UpdateType.Modify && summaryRow.RowState == DataRowState.Unchanged)
                summaryRow.SetModified();
        }

        /// <summary>
        /// A new DataSet with a copy of the named table (row states kept).
        /// </summary>
        protected DataSet DoCreateTempData(DataSet currentBusiness, string tableName)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(currentBusiness.Tables[tableName].Copy());
            return ds;
        }

        /// <summary>
        /// Gives the detail rows the document number of the summary row.
        /// </summary>
        protected void UpdateDetailCommonValue(DataTable detail)
        {
            if (DataBindRow == null || !detail.Columns.Contains(_KeyFieldName)) return;
            string docNo = ConvertEx.ToString(DataBindRow[_KeyFieldName]);
            foreach (DataRow row in detail.Rows)
                if (row.RowState != DataRowState.Deleted && ConvertEx.ToString(row[_KeyFieldName]) != docNo)
                    row[_KeyFieldName] = docNo;
        }
    }
}
