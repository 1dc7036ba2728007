/*
 * Sets up the type dictionary form, with a bllDataDict over tb_Type and its key, and captions for
 * the type code and name columns.
 */
namespace FormModule
{
    using Business;
    using Library;
    using Models;

    /// <summary>
    /// 类型档案: types (tb_Type).
    /// </summary>
    public class frmType : frmBaseDataDictionary
    {
        public frmType()
        {
            this.Name = "frmType";
            this.Text = "类型档案";
            _BLL = new bllDataDict(tb_Type.__TableName, tb_Type.__KeyName);
            AddField(tb_Type.TypeID, "类型编号");
            AddField(tb_Type.TypeName, "类型名称");
        }
    }
}
