/*
 * Sets up the unit dictionary form, with a bllDataDict over tb_Unit and its key, and captions for
 * the unit code and name columns.
 */
namespace FormModule
{
    using Business;
    using Library;
    using Models;

    /// <summary>
    /// 单位档案: units (tb_Unit).
    /// </summary>
    public class frmUnit : frmBaseDataDictionary
    {
        public frmUnit()
        {
            this.Name = "frmUnit";
            this.Text = "单位档案";
            _BLL = new bllDataDict(tb_Unit.__TableName, tb_Unit.__KeyName);
            AddField(tb_Unit.UnitID, "单位编号");
            AddField(tb_Unit.UnitName, "单位名称");
        }
    }
}
