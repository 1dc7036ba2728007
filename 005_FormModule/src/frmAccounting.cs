/*
 * Sets up the 会计科目 dictionary form: a data-dictionary business object over tb_Accounting and its
 * key column, with three captioned fields for code, name and parent account.
 */
namespace FormModule
{
    using Business;
    using Library;
    using Models;

    /// <summary>
    /// 会计科目: accounts, each under its parent account (tb_Accounting).
    /// </summary>
    public class frmAccounting : frmBaseDataDictionary
    {
        public frmAccounting()
        {
            this.Name = "frmAccounting";
            this.Text = "会计科目";
            _BLL = new bllDataDict(tb_Accounting.__TableName, tb_Accounting.__KeyName);
            AddField(tb_Accounting.AccountingID, "科目编号");
            AddField(tb_Accounting.AccountingName, "科目名称");
            AddField(tb_Accounting.ParentID, "上级科目");
        }
    }
}
