/*
 * Names the tb_CommonDataDict table, its key DataCode and the DataName and DataType columns, with
 * values equal to their identifiers.
 */
namespace Models
{
    /// <summary>
    /// 公共数据字典 (tb_CommonDataDict)
    /// </summary>
    public class tb_CommonDataDict
    {
        public const string __TableName = "tb_CommonDataDict";
        public const string __KeyName = "DataCode";
        public const string DataCode = "DataCode";
        public const string DataName = "DataName";
        public const string DataType = "DataType";
    }
}
