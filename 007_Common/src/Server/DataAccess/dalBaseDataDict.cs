using System;
using System.Data;
using Common;
using Mono.Data.Sqlite;

namespace Server.DataAccess
{
    /// <summary>
    /// 数据字典数据层: one table with a key column.
    /// </summary>
    public abstract class dalBaseDataDict
    {
        protected Loginer _Loginer;
        protected string _TableName;
        protected string _KeyName;

        protected dalBaseDataDict(Loginer loginer)
        {
            _Loginer = loginer;
        }

        public virtual DataTable GetSummaryData()
        {
            DataTable dt = DataProvider.GetTable("SELECT * FROM " + _TableName + " ORDER BY " + _KeyName);
            dt.TableName = _TableName;
            return dt;
        }

        /// <summary>
        /// The row of the key; an empty table (with the columns) for a missing key.
        /// </summary>
        public virtual DataTable GetDataByKey(string keyValue)
        {
            DataTable dt = DataProvider.GetTable("SELECT * FROM " + _TableName + " WHERE " + _KeyName + "=@p0", keyValue);
            dt.TableName = _TableName;
            return dt;
        }

        /// <summary>
        /// Writes the added, modified and deleted rows; a key that is already there makes the
        /// insert fail (SqliteException) and nothing is written.
        /// </summary>
        public virtual bool Update(DataTable data)
        {
            using (SqliteConnection conn = DataProvider.Open())
            using (SqliteTransaction tran = conn.BeginTransaction())
            {
                DataProvider.SaveTable(conn, tran, data, _TableName, _KeyName);
                tran.Commit();
            }
            return true;
        }

        /// <summary>
        /// False when there is no row with the key.
        /// </summary>
        public virtual bool Delete(string keyValue)
        {
            return DataProvider.ExecuteNonQuery("DELETE FROM " + _TableName + " WHERE " + _KeyName + "=@p0", keyValue) > 0;
        }

        /// <summary>
        /// True when the key is already in the table.
        /// </summary>
        public virtual bool CheckNoExists(string keyValue)
        {
            return Convert.ToInt32(DataProvider.ExecuteScalar("SELECT COUNT(*) FROM " + _TableName + " WHERE " + _KeyName + "=@p0", keyValue)) > 0;
        }
    }

    public class dalProductCategory : dalBaseDataDict
    {
        public dalProductCategory(Loginer loginer) : base(loginer)
        {
            _TableName = "tb_GoodsCategory";
            _KeyName = "CategoryID";
        }
    }

    public class dalPayType : dalBaseDataDict
    {
        public dalPayType(Loginer loginer) : base(loginer)
        {
            _TableName = "tb_PayType";
            _KeyName = "PayTypeID";
        }
    }

    public class dalParameter : dalBaseDataDict
    {
        public dalParameter(Loginer loginer) : base(loginer)
        {
            _TableName = "tb_Parameter";
            _KeyName = "ParameterName";
        }
    }

    /// <summary>
    /// A 基础资料 dictionary table named by its business object (bllDataDict).
    /// </summary>
    public class dalDataDict : dalBaseDataDict
    {
        public dalDataDict(Loginer loginer, string tableName, string keyName) : base(loginer)
        {
            _TableName = tableName;
            _KeyName = keyName;
        }
    }
}
