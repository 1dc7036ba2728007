/*
 * Names the tb_Person table, its key PersonID and the PersonName column, with values equal to
 * their identifiers.
 */
namespace Models
{
    /// <summary>
    /// 销售员 (tb_Person)
    /// </summary>
    public class tb_Person
    {
        public const string __TableName = "tb_Person";
        public const string __KeyName = "PersonID";
        public const string PersonID = "PersonID";
        public const string PersonName = "PersonName";
    }
}
