using System.Collections.Generic;
using System.Data;
using Server.DataAccess;

namespace Common
{
    /// <summary>
    /// 数据字典缓存: tables read once from the database and kept until refreshed.
    /// </summary>
    public class DataDictCache
    {
        public static readonly DataDictCache Cache = new DataDictCache();

        private readonly Dictionary<string, DataTable> _tables = new Dictionary<string, DataTable>();

        private DataTable GetTable(string tableName)
        {
            DataTable dt;
            if (!_tables.TryGetValue(tableName, out dt))
            {
                dt = DataProvider.GetTable("SELECT * FROM " + tableName);
                dt.TableName = tableName;
                _tables[tableName] = dt;
            }
            return dt;
        }

        /// <summary>
        /// 单据类型列表 (FormName, BusinessName, TableName, DocCode)
        /// </summary>
        public DataTable BusinessTables
        {
            get { return GetTable("sys_BusinessTables"); }
        }

        /// <summary>
        /// 销售员 (PersonID, PersonName), 单位 (UnitID, UnitName), 品牌 (BrandID, BrandName),
        /// 类型 (TypeID, TypeName)
        /// </summary>
        public DataTable Person { get { return GetTable("tb_Person"); } }
        public DataTable Unit { get { return GetTable("tb_Unit"); } }
        public DataTable Brand { get { return GetTable("tb_Brand"); } }
        public DataTable Type { get { return GetTable("tb_Type"); } }

        /// <summary>
        /// Drops the cached copy of the table so that the next read loads it again.
        /// </summary>
        public static void RefreshCache(string tableName, string caption)
        {
            Cache._tables.Remove(tableName);
        }
    }
}
