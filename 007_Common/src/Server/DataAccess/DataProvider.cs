using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Common;
using Mono.Data.Sqlite;

namespace Server.DataAccess
{
    /// <summary>
    /// The SQLite database: its file, parameterised queries (values bound as @p0, @p1, ...) and
    /// the saving of a DataTable's added, modified and deleted rows.
    /// </summary>
    public static class DataProvider
    {
        public static string DatabaseFile;

        /// <summary>
        /// Opens the database (a path relative to the program's folder), creates it from the
        /// program's schema.sql when the file is missing, and signs in the account.
        /// </summary>
        public static void Start(string databaseFile, string account)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            DatabaseFile = Path.Combine(folder, databaseFile);
            if (!File.Exists(DatabaseFile))
            {
                SqliteConnection.CreateFile(DatabaseFile);
                ExecuteNonQuery(File.ReadAllText(Path.Combine(folder, "schema.sql"), Encoding.UTF8));
            }
            DataTable user = GetTable("SELECT Account, AccountName FROM sys_User WHERE Account=@p0", account);
            if (user.Rows.Count == 0) throw new Exception("用户不存在：" + account);
            Loginer.CurrentUser = new Loginer { Account = ConvertEx.ToString(user.Rows[0]["Account"]), AccountName = ConvertEx.ToString(user.Rows[0]["AccountName"]) };
        }

        public static SqliteConnection Open()
        {
            SqliteConnection conn = new SqliteConnection("Data Source=" + DatabaseFile + ";Version=3;");
            conn.Open();
            return conn;
        }

        public static SqliteCommand Command(SqliteConnection conn, string sql, object[] args)
        {
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        public static DataTable GetTable(string sql, params object[] args)
        {
            using (SqliteConnection conn = Open())
                return GetTable(conn, sql, args);
        }

        public static DataTable GetTable(SqliteConnection conn, string sql, params object[] args)
        {
            DataTable dt = new DataTable();
            using (SqliteCommand cmd = Command(conn, sql, args))
            using (SqliteDataAdapter da = new SqliteDataAdapter(cmd))
                da.Fill(dt);
            return dt;
        }

        public static int ExecuteNonQuery(string sql, params object[] args)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = Command(conn, sql, args))
                return cmd.ExecuteNonQuery();
        }

        public static object ExecuteScalar(string sql, params object[] args)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = Command(conn, sql, args))
                return cmd.ExecuteScalar();
        }

        /// <summary>
        /// Column names of a database table.
        /// </summary>
        public static List<string> GetColumns(SqliteConnection conn, string tableName)
        {
            List<string> columns = new List<string>();
            foreach (DataRow row in GetTable(conn, "PRAGMA table_info(" + tableName + ")").Rows)
                columns.Add(ConvertEx.ToString(row["name"]));
            return columns;
        }

        /// <summary>
        /// Writes the changed rows of data into the table: added rows are inserted, modified rows
        /// updated and deleted rows deleted by their original key. Only columns the table has are
        /// written; an empty value of an added row, the key (isid autoincrement) among them, is left
        /// to the database's default, and the row gets the key the database gave.
        /// </summary>
        public static void SaveTable(SqliteConnection conn, SqliteTransaction tran, DataTable data, string tableName, string keyName)
        {
            List<string> dbColumns = GetColumns(conn, tableName);
            List<string> columns = new List<string>();
            foreach (DataColumn col in data.Columns)
                if (dbColumns.Contains(col.ColumnName)) columns.Add(col.ColumnName);

            foreach (DataRow row in data.Rows)
            {
                List<object> args = new List<object>();
                string sql;
                if (row.RowState == DataRowState.Added)
                {
                    List<string> names = new List<string>(), marks = new List<string>();
                    foreach (string c in columns)
                    {
                        if (row[c] == DBNull.Value) continue;
                        names.Add(c);
                        marks.Add("@p" + args.Count);
                        args.Add(row[c]);
                    }
                    sql = "INSERT INTO " + tableName + " (" + string.Join(",", names) + ") VALUES (" + string.Join(",", marks) + ")";
                }
                else if (row.RowState == DataRowState.Modified)
                {
                    List<string> sets = new List<string>();
                    foreach (string c in columns)
                    {
                        sets.Add(c + "=@p" + args.Count);
                        args.Add(row[c]);
                    }
                    sql = "UPDATE " + tableName + " SET " + string.Join(",", sets) + " WHERE " + keyName + "=@p" + args.Count;
                    args.Add(row.HasVersion(DataRowVersion.Original) ? row[keyName, DataRowVersion.Original] : row[keyName]);
                }
                else if (row.RowState == DataRowState.Deleted)
                {
                    sql = "DELETE FROM " + tableName + " WHERE " + keyName + "=@p0";
                    args.Add(row[keyName, DataRowVersion.Original]);
                }
                else continue;

                using (SqliteCommand cmd = Command(conn, sql, args.ToArray()))
                {
                    cmd.Transaction = tran;
                    cmd.ExecuteNonQuery();
                }
                if (row.RowState == DataRowState.Added && row[keyName] == DBNull.Value)
                    row[keyName] = Command(conn, "SELECT last_insert_rowid()", new object[0]).ExecuteScalar();
            }
        }

        /// <summary>
        /// SaveTable in a transaction of its own.
        /// </summary>
        public static void SaveTable(DataTable data, string tableName, string keyName)
        {
            using (SqliteConnection conn = Open())
            using (SqliteTransaction tran = conn.BeginTransaction())
            {
                SaveTable(conn, tran, data, tableName, keyName);
                tran.Commit();
            }
        }
    }
}
