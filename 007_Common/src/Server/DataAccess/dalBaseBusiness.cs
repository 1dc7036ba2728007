using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Common;
using Mono.Data.Sqlite;

namespace Server.DataAccess
{
    /// <summary>
    /// 单据数据层: a summary table keyed by OrderID and detail tables linked by OrderID, keyed by
    /// isid. The subclasses name the tables.
    /// </summary>
    public abstract class dalBaseBusiness
    {
        protected Loginer _Loginer;
        protected string _SummaryTableName;
        protected string _KeyName = "OrderID";
        protected string[] _DetailTableNames;
        /// <summary>Document number letters when sys_BusinessTables has none for the form.</summary>
        protected string _DocCode = "DJ";

        protected dalBaseBusiness(Loginer loginer)
        {
            _Loginer = loginer;
        }

        internal static string Day(DateTime date)
        {
            return date.ToString("yyyy-MM-dd");
        }

        private DataSet Load(SqliteConnection conn, string keyValue)
        {
            DataSet ds = new DataSet();
            DataTable summary = DataProvider.GetTable(conn, "SELECT * FROM " + _SummaryTableName + " WHERE " + _KeyName + "=@p0", keyValue);
            summary.TableName = _SummaryTableName;
            ds.Tables.Add(summary);
            foreach (string name in _DetailTableNames)
            {
                DataTable detail = DataProvider.GetTable(conn, "SELECT * FROM " + name + " WHERE " + _KeyName + "=@p0 ORDER BY isid", keyValue);
                detail.TableName = name;
                ds.Tables.Add(detail);
            }
            return ds;
        }

        /// <summary>
        /// The document with its detail tables and its attachments (tb_AttachFile); for a missing
        /// key the tables are empty.
        /// </summary>
        public DataSet GetBusinessByKey(string keyValue)
        {
            using (SqliteConnection conn = DataProvider.Open())
            {
                DataSet ds = Load(conn, keyValue);
                DataTable files = DataProvider.GetTable(conn, "SELECT * FROM tb_AttachFile WHERE DocID=@p0 ORDER BY isid", keyValue);
                files.TableName = "tb_AttachFile";
                ds.Tables.Add(files);
                return ds;
            }
        }

        /// <summary>
        /// Deletes the document, its detail rows and attachments; false when there is no such document.
        /// </summary>
        public bool Delete(string keyValue)
        {
            using (SqliteConnection conn = DataProvider.Open())
            using (SqliteTransaction tran = conn.BeginTransaction())
            {
                foreach (string name in _DetailTableNames)
                    DataProvider.Command(conn, "DELETE FROM " + name + " WHERE " + _KeyName + "=@p0", new object[] { keyValue }).ExecuteNonQuery();
                DataProvider.Command(conn, "DELETE FROM tb_AttachFile WHERE DocID=@p0", new object[] { keyValue }).ExecuteNonQuery();
                int count = DataProvider.Command(conn, "DELETE FROM " + _SummaryTableName + " WHERE " + _KeyName + "=@p0", new object[] { keyValue }).ExecuteNonQuery();
                tran.Commit();
                return count > 0;
            }
        }

        /// <summary>
        /// True when the document number is already in the summary table.
        /// </summary>
        public bool CheckNoExists(string keyValue)
        {
            return Convert.ToInt32(DataProvider.ExecuteScalar("SELECT COUNT(*) FROM " + _SummaryTableName + " WHERE " + _KeyName + "=@p0", keyValue)) > 0;
        }

        public void ApprovalBusiness(string OrderID, string flagApp, string appUser, DateTime appDate)
        {
            DataProvider.ExecuteNonQuery("UPDATE " + _SummaryTableName + " SET FlagApp=@p1, AppUser=@p2, AppDate=@p3 WHERE " + _KeyName + "=@p0", OrderID, flagApp, appUser, appDate);
        }

        /// <summary>
        /// Undoes the approval: the flag is set, approval user and date are cleared, and the user
        /// and time are kept as the last update.
        /// </summary>
        public void UNDOBusiness(string OrderID, string flagApp, string appUser, DateTime appDate)
        {
            DataProvider.ExecuteNonQuery("UPDATE " + _SummaryTableName + " SET FlagApp=@p1, AppUser=NULL, AppDate=NULL, LastUpdatedBy=@p2, LastUpdateDate=@p3 WHERE " + _KeyName + "=@p0", OrderID, flagApp, appUser, appDate);
        }

        /// <summary>
        /// 打印次数加一
        /// </summary>
        public void ReportPrintEnd(string OrderID)
        {
            DataProvider.ExecuteNonQuery("UPDATE " + _SummaryTableName + " SET PrintQty=IFNULL(PrintQty,0)+1 WHERE " + _KeyName + "=@p0", OrderID);
        }

        /// <summary>
        /// A new number: the form's letters, the date and a three-digit sequence of the day.
        /// </summary>
        private string NewDocNo(SqliteConnection conn, string formName)
        {
            DataTable kind = DataProvider.GetTable(conn, "SELECT DocCode FROM sys_BusinessTables WHERE FormName=@p0", formName);
            string prefix = (kind.Rows.Count > 0 ? ConvertEx.ToString(kind.Rows[0]["DocCode"]) : _DocCode) + DateTime.Today.ToString("yyyyMMdd");
            object max = DataProvider.Command(conn, "SELECT MAX(" + _KeyName + ") FROM " + _SummaryTableName + " WHERE " + _KeyName + " LIKE @p0", new object[] { prefix + "%" }).ExecuteScalar();
            int seq = max == null || max == DBNull.Value ? 1 : int.Parse(max.ToString().Substring(prefix.Length)) + 1;
            return prefix + seq.ToString("000");
        }

        /// <summary>
        /// Saves the data made by the bll's CreateSaveData (summary first, then detail tables).
        /// A new document gets its number; on a version change the stored document is kept in
        /// sys_BusinessLog and the version number goes up by one (returned in Tag).
        /// </summary>
        public SaveResult Update(DataSet saveData, string formName, bool onChangeVersion)
        {
            SaveResult result = new SaveResult();
            DataRow summary = saveData.Tables[0].Rows[0];
            using (SqliteConnection conn = DataProvider.Open())
            using (SqliteTransaction tran = conn.BeginTransaction())
            {
                string docNo;
                if (summary.RowState == DataRowState.Added)
                {
                    docNo = NewDocNo(conn, formName);
                    summary[_KeyName] = docNo;
                    summary["FormName"] = formName;
                }
                else
                {
                    docNo = ConvertEx.ToString(summary[_KeyName]);
                    if (onChangeVersion)
                    {
                        DataSet stored = Load(conn, docNo);
                        string verNo = ConvertEx.ToString(stored.Tables[0].Rows[0]["VerNo"]);
                        StringWriter xml = new StringWriter();
                        stored.WriteXml(xml, XmlWriteMode.WriteSchema);
                        DataProvider.Command(conn, "INSERT INTO sys_BusinessLog (DocNo, VerNo, TableName, LogUser, LogDate, Data) VALUES (@p0,@p1,@p2,@p3,@p4,@p5)",
                            new object[] { docNo, verNo, _SummaryTableName, _Loginer.Account, DateTime.Now, xml.ToString() }).ExecuteNonQuery();
                        int ver;
                        int.TryParse(verNo, out ver);
                        summary["VerNo"] = (ver + 1).ToString("00");
                        result.Tag = summary["VerNo"];
                    }
                }
                DataProvider.SaveTable(conn, tran, saveData.Tables[0], _SummaryTableName, _KeyName);
                for (int i = 1; i < saveData.Tables.Count; i++)
                {
                    DataTable detail = saveData.Tables[i];
                    foreach (DataRow row in detail.Rows)
                        if (row.RowState != DataRowState.Deleted && ConvertEx.ToString(row[_KeyName]) != docNo) row[_KeyName] = docNo;
                    DataProvider.SaveTable(conn, tran, detail, detail.TableName, "isid");
                }
                tran.Commit();
                result.Success = true;
                result.DocNo = docNo;
            }
            return result;
        }

        /// <summary>
        /// 摘要: the form's documents whose number and date (HappenDay) lie in the ranges; an empty
        /// number bound is open.
        /// </summary>
        public DataTable GetSummaryByParam(string formName, string docNoFrom, string docNoTo, DateTime docDateFrom, DateTime docDateTo)
        {
            return DataProvider.GetTable("SELECT * FROM " + _SummaryTableName + " WHERE FormName=@p0 AND (@p1='' OR " + _KeyName + ">=@p1) AND (@p2='' OR " + _KeyName + "<=@p2)"
                + " AND substr(HappenDay,1,10) BETWEEN @p3 AND @p4 ORDER BY " + _KeyName, formName, docNoFrom, docNoTo, Day(docDateFrom), Day(docDateTo));
        }

        /// <summary>
        /// Documents in the number and date ranges with their detail tables, for printing.
        /// </summary>
        public DataSet GetReportData(string DocNoFrom, string DocNoTo, DateTime DateFrom, DateTime DateTo)
        {
            DataSet ds = new DataSet();
            string where = " WHERE " + _KeyName + " BETWEEN @p0 AND @p1 AND substr(HappenDay,1,10) BETWEEN @p2 AND @p3";
            object[] args = { DocNoFrom, DocNoTo, Day(DateFrom), Day(DateTo) };
            DataTable summary = DataProvider.GetTable("SELECT * FROM " + _SummaryTableName + where, args);
            summary.TableName = _SummaryTableName;
            ds.Tables.Add(summary);
            foreach (string name in _DetailTableNames)
            {
                DataTable detail = DataProvider.GetTable("SELECT * FROM " + name + " WHERE " + _KeyName + " IN (SELECT " + _KeyName + " FROM " + _SummaryTableName + where + ") ORDER BY isid", args);
                detail.TableName = name;
                ds.Tables.Add(detail);
            }
            return ds;
        }

        /// <summary>
        /// The stored document as it was in that version (before the version change).
        /// </summary>
        public DataSet GetBusinessLog(string docNo, string verNo)
        {
            DataSet ds = new DataSet();
            object xml = DataProvider.ExecuteScalar("SELECT Data FROM sys_BusinessLog WHERE DocNo=@p0 AND VerNo=@p1 AND TableName=@p2 ORDER BY isid DESC LIMIT 1", docNo, verNo, _SummaryTableName);
            if (xml != null && xml != DBNull.Value) ds.ReadXml(new StringReader(xml.ToString()), XmlReadMode.ReadSchema);
            return ds;
        }

        /// <summary>
        /// The kept versions of the document (number, version, who and when).
        /// </summary>
        public DataSet GetBusinessLogs(string docNo)
        {
            DataSet ds = new DataSet();
            DataTable dt = DataProvider.GetTable("SELECT DocNo, VerNo, LogUser, LogDate FROM sys_BusinessLog WHERE DocNo=@p0 AND TableName=@p1 ORDER BY isid", docNo, _SummaryTableName);
            dt.TableName = "sys_BusinessLog";
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// 选单: documents of the given form whose number contains content, in the date range.
        /// </summary>
        public DataTable SelectBusiness(string content, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            return DataProvider.GetTable("SELECT * FROM " + _SummaryTableName + " WHERE FormName=@p0 AND " + _KeyName + " LIKE @p1 AND substr(HappenDay,1,10) BETWEEN @p2 AND @p3 ORDER BY " + _KeyName,
                CurrentBusinessFormName, "%" + content + "%", Day(txtdatefrom), Day(txtdateto));
        }

        /// <summary>
        /// The detail lines of a document of the given form in the date range.
        /// </summary>
        public DataTable SelectBusinessDetail(string OrderID, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            return DataProvider.GetTable("SELECT d.* FROM " + _DetailTableNames[0] + " d JOIN " + _SummaryTableName + " s ON s." + _KeyName + "=d." + _KeyName
                + " WHERE s." + _KeyName + "=@p0 AND s.FormName=@p1 AND substr(s.HappenDay,1,10) BETWEEN @p2 AND @p3 ORDER BY d.isid",
                OrderID, CurrentBusinessFormName, Day(txtdatefrom), Day(txtdateto));
        }
    }

    public class dalBusiness : dalBaseBusiness
    {
        public dalBusiness(Loginer loginer) : base(loginer)
        {
            _SummaryTableName = "tb_Business";
            _DetailTableNames = new string[] { "tb_BusinessDetail", "tb_BusinessReceiveNote" };
        }
    }

    public class dalCuttingBed : dalBaseBusiness
    {
        public dalCuttingBed(Loginer loginer) : base(loginer)
        {
            _SummaryTableName = "tb_CuttingBed";
            _DetailTableNames = new string[] { "tb_CuttingBedDetail", "tb_CuttingBedReceiveNote" };
            _DocCode = "CB";
        }
    }

    public class dalProcedure : dalBaseBusiness
    {
        public dalProcedure(Loginer loginer) : base(loginer)
        {
            _SummaryTableName = "tb_Procedure";
            _DetailTableNames = new string[] { "tb_ProcedureDetail", "tb_ProcedureReceiveNote" };
            _DocCode = "GX";
        }

        /// <summary>
        /// The line procedureID of 工序工价单 orderID with its piece rate (Price), the sheet's
        /// quantity (Qty), the quantity already entered on 计件产量 lines (OutPutfQty) and what
        /// remains (OutPutDiffQty).
        /// </summary>
        public DataTable SelectProcedure(string orderID, string procedureID)
        {
            return DataProvider.GetTable("SELECT d.ProcedureID, d.ProcedureName, d.Price, p.Qty, o.OutPutfQty, p.Qty - o.OutPutfQty AS OutPutDiffQty"
                + " FROM tb_ProcedureDetail d JOIN tb_Procedure p ON p.OrderID = d.OrderID,"
                + " (SELECT IFNULL(SUM(Qty), 0) AS OutPutfQty FROM tb_OutputDetail WHERE ProcedureOrderID = @p0 AND ProcedureID = @p1) o"
                + " WHERE d.OrderID = @p0 AND d.ProcedureID = @p1", orderID, procedureID);
        }
    }
}
