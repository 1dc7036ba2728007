/*
 * Lists the logged field changes of one form's documents in a read-only grid, highest isid first.
 * ShowModifyLog finds the business table that holds the form's documents. It then selects every
 * log row that shares a LogGUID with a master log row keyed by one of that table's OrderIDs, and
 * labels each row with that master row's key as the document number.
 */
using System.Data;
using System.Windows.Forms;
using Common;
using Server.DataAccess;
namespace Library
{
    /// <summary>
    /// 修改历史: the logged changes (sys_ModifyLog) of the documents a form keeps, newest first.
    /// </summary>
    public class frmModifyLog : frmBaseChild
    {
        private readonly DataGridView gcLog = new DataGridView();

        public frmModifyLog()
        {
            Text = "修改历史";
            Name = "frmModifyLog";
            Size = new System.Drawing.Size(800, 450);
            gcLog.Dock = DockStyle.Fill;
            gcLog.ReadOnly = true;
            gcLog.AllowUserToAddRows = false;
            Controls.Add(gcLog);
        }

        /// <summary>Shows the changes of the documents of the form named formName.</summary>
        public void ShowModifyLog(string formName)
        {
            Text = "修改历史 - " + formName;
            DataTable kind = DataProvider.GetTable("SELECT TableName FROM sys_BusinessTables WHERE FormName=@p0", formName);
            // A form with no sys_BusinessTables row falls back to tb_Business.
            string table = kind.Rows.Count > 0 ? ConvertEx.ToString(kind.Rows[0]["TableName"]) : "tb_Business";
            // @p0 and @p1 take formName and table in that order, while the table name itself is
            // joined into the SQL text.
            gcLog.DataSource = DataProvider.GetTable(
                "SELECT (SELECT m.KeyValue FROM sys_ModifyLog m WHERE m.LogGUID=l.LogGUID AND m.IsMaster=1 LIMIT 1) AS 单据号,"
                + " l.TableName AS 表名, l.Action AS 操作, l.FieldName AS 字段, l.OldValue AS 原值, l.NewValue AS 新值,"
                + " l.LogUser AS 修改人, l.LogDate AS 修改时间 FROM sys_ModifyLog l"
                + " WHERE l.LogGUID IN (SELECT LogGUID FROM sys_ModifyLog WHERE IsMaster=1 AND TableName=@p1"
                + " AND KeyValue IN (SELECT OrderID FROM " + table + " WHERE FormName=@p0))"
                + " ORDER BY l.isid DESC", formName, table);
        }
    }
}
