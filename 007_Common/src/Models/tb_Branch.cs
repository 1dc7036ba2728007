/*
 * Gives the tb_Branch table, its key BranchID and the BranchName and IsWarehouse columns, each
 * value equal to its identifier.
 */
namespace Models
{
    /// <summary>
    /// 部门资料 (tb_Branch)
    /// </summary>
    public class tb_Branch
    {
        public const string __TableName = "tb_Branch";
        public const string __KeyName = "BranchID";
        public const string BranchID = "BranchID";
        public const string BranchName = "BranchName";
        public const string IsWarehouse = "IsWarehouse";
    }
}
