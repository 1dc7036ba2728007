/*
 * Sets up the 公共数据字典 form: a data-dictionary business object over tb_CommonDataDict and its key
 * column, with three captioned fields for code, name and 类别.
 */
namespace FormModule
{
    using Business;
    using Library;
    using Models;

    /// <summary>
    /// 公共数据字典: common dictionary entries by kind (tb_CommonDataDict).
    /// </summary>
    public class frmCommonDataDict : frmBaseDataDictionary
    {
        public frmCommonDataDict()
        {
            this.Name = "frmCommonDataDict";
            this.Text = "公共数据字典";
            _BLL = new bllDataDict(tb_CommonDataDict.__TableName, tb_CommonDataDict.__KeyName);
            AddField(tb_CommonDataDict.DataCode, "编号");
            AddField(tb_CommonDataDict.DataName, "名称");
            AddField(tb_CommonDataDict.DataType, "类别");
        }
    }
}
