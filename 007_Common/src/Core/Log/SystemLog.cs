/*
 * Records row-level and field-level changes in sys_ModifyLog. WriteLog first indexes the stored
 * rows by key. It then walks the changed table on one SQLite connection under a transaction,
 * calling Insert once per deleted row, once per added or unmatched row, and once per differing
 * field of a matched row. All entries from one call share logGuid, and Insert stamps each one with
 * the current user and time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common;
using Mono.Data.Sqlite;
using Server.DataAccess;

namespace Core.Log
{
    /// <summary>
    /// 修改日志 (sys_ModifyLog), read by the modify history screen.
    /// </summary>
    public static class SystemLog
    {
        /// <summary>
        /// Compares the changed rows with the stored ones (matched by keyName) and logs each
        /// changed field of a modified row, and each added or deleted row, under logGuid.
        /// </summary>
        public static void WriteLog(string logGuid, DataTable original, DataTable changes, string tableName, string keyName, bool isMaster)
        {
            // Stored rows are keyed by their key text; a later duplicate key replaces an earlier
            // one.
            Dictionary<string, DataRow> stored = new Dictionary<string, DataRow>();
            foreach (DataRow row in original.Rows)
                if (row.RowState != DataRowState.Deleted) stored[ConvertEx.ToString(row[keyName])] = row;

            // The transaction is committed only after the loop, and one disposed without Commit is
            // rolled back.
            using (SqliteConnection conn = DataProvider.Open())
            using (SqliteTransaction tran = conn.BeginTransaction())
            {
                foreach (DataRow row in changes.Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                    {
                        // A deleted row's current values cannot be read, so its key comes from the
                        // Original version.
                        Insert(conn, logGuid, tableName, keyName, ConvertEx.ToString(row[keyName, DataRowVersion.Original]), isMaster, "删除", null, null, null);
                        continue;
                    }
                    string key = ConvertEx.ToString(row[keyName]);
                    DataRow old;
                    // A row with no stored match is treated as added, but an unmatched Unchanged
                    // row writes nothing.
                    if (row.RowState == DataRowState.Added || !stored.TryGetValue(key, out old))
                    {
                        if (row.RowState != DataRowState.Unchanged)
                            Insert(conn, logGuid, tableName, keyName, key, isMaster, "新增", null, null, null);
                        continue;
                    }
                    foreach (DataColumn col in changes.Columns)
                    {
                        // Columns missing from the stored table are skipped. Equals compares boxed
                        // values, so decimal 1 equals 1.0, while int 1 and decimal 1 differ.
                        if (!original.Columns.Contains(col.ColumnName)) continue;
                        object before = old[col.ColumnName], after = row[col];
                        if (!Equals(before, after))
                            Insert(conn, logGuid, tableName, keyName, key, isMaster, "修改", col.ColumnName, ConvertEx.ToString(before), ConvertEx.ToString(after));
                    }
                }
                tran.Commit();
            }
        }

        private static void Insert(SqliteConnection conn, string logGuid, string tableName, string keyName, string keyValue, bool isMaster, string action, string fieldName, string oldValue, string newValue)
        {
            // The parameters @p0 to @p10 follow the array order. IsMaster is stored as 1 or 0, and
            // fieldName and both values are null for add and delete entries.
            DataProvider.Command(conn, "INSERT INTO sys_ModifyLog (LogGUID, TableName, KeyFieldName, KeyValue, IsMaster, Action, FieldName, OldValue, NewValue, LogUser, LogDate) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10)",
                new object[] { logGuid, tableName, keyName, keyValue, isMaster ? 1 : 0, action, fieldName, oldValue, newValue, Loginer.CurrentUser.Account, DateTime.Now }).ExecuteNonQuery();
        }
    }
}
