/*
 * Names the tb_Unit table, its key UnitID and the UnitName column, with values equal to their
 * identifiers.
 */
namespace Models
{
    /// <summary>
    /// 单位档案 (tb_Unit)
    /// </summary>
    public class tb_Unit
    {
        public const string __TableName = "tb_Unit";
        public const string __KeyName = "UnitID";
        public const string UnitID = "UnitID";
        public const string UnitName = "UnitName";
    }
}
