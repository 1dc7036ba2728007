/*
 * Sets up the 销售员 dictionary form over tb_Person by its key column, showing two fields: the ID as
 * 销售员编号 and the name as 姓名.
 */
namespace FormModule
{
    using Business;
    using Library;
    using Models;

    /// <summary>
    /// 销售员: salespeople (tb_Person).
    /// </summary>
    public class frmPerson : frmBaseDataDictionary
    {
        public frmPerson()
        {
            this.Name = "frmPerson";
            this.Text = "销售员";
            _BLL = new bllDataDict(tb_Person.__TableName, tb_Person.__KeyName);
            AddField(tb_Person.PersonID, "销售员编号");
            AddField(tb_Person.PersonName, "姓名");
        }
    }
}
