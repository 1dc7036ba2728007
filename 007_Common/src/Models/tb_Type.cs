/*
 * Names the tb_Type table, its key TypeID and the TypeName column, with values equal to their
 * identifiers.
 */
namespace Models
{
    /// <summary>
    /// 类型档案 (tb_Type)
    /// </summary>
    public class tb_Type
    {
        public const string __TableName = "tb_Type";
        public const string __KeyName = "TypeID";
        public const string TypeID = "TypeID";
        public const string TypeName = "TypeName";
    }
}
