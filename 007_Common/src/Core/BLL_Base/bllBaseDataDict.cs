using System;
using System.Data;
using Common;
using Core.Log;
using Server.DataAccess;

namespace Core.BLL_Base
{
    /// <summary>
    /// 数据字典业务逻辑基类: the table's rows (summary) and the one row being edited (DataBinder).
    /// </summary>
    public abstract class bllBaseDataDict
    {
        protected string _KeyFieldName;
        protected string _SummaryTableName;
        protected bool _WriteDataLog;
        protected dalBaseDataDict _DAL;
        protected DataTable _SummaryTable;
        protected DataTable _DataBinder;

        public DataTable SummaryTable
        {
            get { return _SummaryTable; }
        }

        /// <summary>
        /// The table holding the row being edited.
        /// </summary>
        public DataTable DataBinder
        {
            get { return _DataBinder; }
        }

        public DataRow DataBindRow
        {
            get { return _DataBinder == null || _DataBinder.Rows.Count == 0 ? null : _DataBinder.Rows[0]; }
        }

        public string KeyFieldName
        {
            get { return _KeyFieldName; }
        }

        public virtual DataTable GetSummaryData(bool resetCurrent)
        {
            DataTable dt = _DAL.GetSummaryData();
            if (resetCurrent) _SummaryTable = dt;
            return dt;
        }

        public virtual DataTable GetDataByKey(string keyValue)
        {
            return _DAL.GetDataByKey(keyValue);
        }

        /// <summary>
        /// Makes the row to edit: a new empty row when sourceRow is null, otherwise the stored row
        /// of sourceRow's key.
        /// </summary>
        public virtual void CreateDataBinder(DataRow sourceRow)
        {
            if (sourceRow == null)
            {
                _DataBinder = _DAL.GetDataByKey(null);
                _DataBinder.Rows.Add();
            }
            else
                _DataBinder = _DAL.GetDataByKey(ConvertEx.ToString(sourceRow[_KeyFieldName]));
        }

        /// <summary>
        /// Saves the edited row as a new row (Add) or over the stored one (Modify), writing the
        /// modify log (the added row or the changed fields) when _WriteDataLog is set.
        /// </summary>
        public virtual bool Update(UpdateType updateType)
        {
            DataRow row = DataBindRow;
            if (updateType == UpdateType.Add && row.RowState != DataRowState.Added)
            {
                row.AcceptChanges();
                row.SetAdded();
            }
            else if (updateType == UpdateType.Modify && row.RowState == DataRowState.Unchanged)
                row.SetModified();

            DataTable original = _DAL.GetDataByKey(ConvertEx.ToString(row[_KeyFieldName, row.HasVersion(DataRowVersion.Original) ? DataRowVersion.Original : DataRowVersion.Current]));
            bool ok = _DAL.Update(_DataBinder);
            if (ok && _WriteDataLog)
                SystemLog.WriteLog(Guid.NewGuid().ToString().Replace("-", ""), original, _DataBinder, _SummaryTableName, _KeyFieldName, true);
            if (ok) _DataBinder.AcceptChanges();
            return ok;
        }

        public virtual bool Delete(string keyValue)
        {
            return _DAL.Delete(keyValue);
        }

        public virtual bool CheckNoExists(string keyValue)
        {
            return _DAL.CheckNoExists(keyValue);
        }
    }
}
