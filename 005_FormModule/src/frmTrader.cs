/*
 * Defines the supplier dictionary form. Its constructor sets the name and caption, gives the form
 * a bllDataDict over tb_Trader and its key, and registers five supplier columns with captions.
 */
namespace FormModule
{
    using Business;
    using Library;
    using Models;

    /// <summary>
    /// 供应商资料: suppliers (tb_Trader).
    /// </summary>
    public class frmTrader : frmBaseDataDictionary
    {
        public frmTrader()
        {
            this.Name = "frmTrader";
            this.Text = "供应商资料";
            _BLL = new bllDataDict(tb_Trader.__TableName, tb_Trader.__KeyName);
            AddField(tb_Trader.TraderID, "供应商编号");
            AddField(tb_Trader.TraderName, "供应商名称");
            AddField(tb_Trader.Contact, "联系人");
            AddField(tb_Trader.Phone, "电话");
            AddField(tb_Trader.Address, "地址");
        }
    }
}
