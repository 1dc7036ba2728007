/*
 * Sets up the 品牌档案 dictionary form over tb_Brand: a data-dictionary business object with the
 * table's key, and two captioned fields.
 */
namespace FormModule
{
    using Business;
    using Library;
    using Models;

    /// <summary>
    /// 品牌档案: brands (tb_Brand).
    /// </summary>
    public class frmBrand : frmBaseDataDictionary
    {
        public frmBrand()
        {
            this.Name = "frmBrand";
            this.Text = "品牌档案";
            _BLL = new bllDataDict(tb_Brand.__TableName, tb_Brand.__KeyName);
            AddField(tb_Brand.BrandID, "品牌编号");
            AddField(tb_Brand.BrandName, "品牌名称");
        }
    }
}
