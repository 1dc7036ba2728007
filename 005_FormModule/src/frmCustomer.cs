/*
 * Sets up the 客户资料 dictionary form: the constructor names and titles it, binds a data-dictionary
 * business object to tb_Customer and its key, and adds five captioned fields.
 */
namespace FormModule
{
    using Business;
    using Library;
    using Models;

    /// <summary>
    /// 客户资料: customers (tb_Customer).
    /// </summary>
    public class frmCustomer : frmBaseDataDictionary
    {
        public frmCustomer()
        {
            this.Name = "frmCustomer";
            this.Text = "客户资料";
            _BLL = new bllDataDict(tb_Customer.__TableName, tb_Customer.__KeyName);
            AddField(tb_Customer.CustomerID, "客户编号");
            AddField(tb_Customer.CustomerName, "客户名称");
            AddField(tb_Customer.Contact, "联系人");
            AddField(tb_Customer.Phone, "电话");
            AddField(tb_Customer.Address, "地址");
        }
    }
}
