namespace FormModule
{
    using Business;
    using Library;
    using Models;

    /// <summary>
    /// 部门资料: branches; a branch may be a warehouse (tb_Branch).
    /// </summary>
    public class frmBranch : frmBaseDataDictionary
    {
        public frmBranch()
        {
            this.Name = "frmBranch";
            this.Text = "部门资料";
            _BLL = new bllDataDict(tb_Branch.__TableName, tb_Branch.__KeyName);
            AddField(tb_Branch.BranchID, "部门编号");
            AddField(tb_Branch.BranchName, "部门名称");
            AddField(tb_Branch.IsWarehouse, "是仓库", true);
        }
    }
}
