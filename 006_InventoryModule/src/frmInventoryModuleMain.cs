/*
 * Serves as the inventory module's entry form inside an MDI host. The constructor sets the module
 * id and name, makes the hidden menu strip the form's main menu, and gives each menu item a
 * MenuItemTag carrying a menu type, module id and privilege number. The host reads that strip
 * through GetModuleMenu and later passes security info to SetSecurity, which copies the menu
 * items' Enabled states onto the matching buttons. The click handlers open child forms through
 * MdiTools.OpenChildForm, always passing a menu item so that each child form is tied to its tagged
 * item.
 */
using System;
using System.Windows.Forms;
using Library;
using Core.Interfaces;
using DevExpress.XtraEditors;
using Common;


namespace InventoryModule
{
    public partial class frmInventoryModuleMain : frmModuleBase
    {
        public frmInventoryModuleMain()
        {
            InitializeComponent();
            this._ModuleID = ModuleID.Inventory;
            this._ModuleName = "库存管理";

            menuStrip1.Text = "库存管理";
            this.MainMenuStrip = menuStrip1;

            // Must follow InitializeComponent, since the tags are set on menu items that
            // InitializeComponent creates.
            this.SetMenuTag();
        }

        public override MenuStrip GetModuleMenu()
        {
            // The strip is returned even though the designer hides it, so the host can display it.
            return menuStrip1;
        }

        private void SetMenuTag()
        {
            // The top-level item uses MenuType.Report with privilege number 0, unlike the items
            // below it.
            menuInventoryMain.Tag = new MenuItemTag(MenuType.Report, (int)ModuleID.Inventory, 0);


            // Both document items share one privilege number.
            menuStockAllocate.Tag = new MenuItemTag(MenuType.Update, (int)ModuleID.Inventory, (int)PrivilegeSetting.PrivilegeNo.库存调拨单);
            menuStockTake.Tag = new MenuItemTag(MenuType.Update, (int)ModuleID.Inventory, (int)PrivilegeSetting.PrivilegeNo.库存调拨单);

            // The four report items are registered under ModuleID.Report, not ModuleID.Inventory,
            // and all share one privilege number.
            menuStockTotalReport.Tag = new MenuItemTag(MenuType.Update, (int)ModuleID.Report, (int)PrivilegeSetting.PrivilegeNo.库存统计表);
            menuStockDetailReport.Tag = new MenuItemTag(MenuType.Update, (int)ModuleID.Report, (int)PrivilegeSetting.PrivilegeNo.库存统计表);
            menuStockTakeReport.Tag = new MenuItemTag(MenuType.Update, (int)ModuleID.Report, (int)PrivilegeSetting.PrivilegeNo.库存统计表);
            menuStockAllocateReport.Tag= new MenuItemTag(MenuType.Update, (int)ModuleID.Report, (int)PrivilegeSetting.PrivilegeNo.库存统计表);


        }

        public override void SetSecurity(object securityInfo)
        {
            // The base call runs first, so the button states below copy the menu states as they
            // stand after it.
            base.SetSecurity(securityInfo);
           
            if (securityInfo is ToolStrip)
            {
                btnPurchaseReturn.Enabled = btnPurchaseReturn.Enabled;
                btnSalesReceipt.Enabled = btnSalesReceipt.Enabled;

                // Each button mirrors its menu item, so a menu item that is disabled also disables
                // the button that opens the same form.
                btnStockTake.Enabled = menuStockTake.Enabled;
                btnStockAllocate.Enabled = menuStockAllocate.Enabled;
            }
        }

        private void OnModuleMenuClick(object sender, EventArgs e)
        {
            // Resolves a type from the string form of the sender's Tag; Type.GetType returns null
            // when that string names no loadable type.
            Type type = Type.GetType((sender as ToolStripMenuItem).Tag.ToString());
            // When this form has no MDI parent, or the parent does not implement IMdiForm, the
            // cast yields null.
            MdiTools.OpenChildForm(this.MdiParent as IMdiForm, type, sender as ToolStripMenuItem);
        }


        #region 采购模块


        private void menuItemPO_Click(object sender, EventArgs e)
        {
            
          
        }

        private void pnlContainer_Paint(object sender, PaintEventArgs e)
        {

        }

        private void MenuPurchaseReturn_Click(object sender, EventArgs e)
        {
         
        }
        #endregion

        #region 销售模块
        private void btnAccountPay_Click(object sender, EventArgs e)
        {
           
        }
        #endregion

        private void btnPurchaseReturn_Click(object sender, EventArgs e)
        {
           
        }

        private void MenuPurchaseReceipt_Click(object sender, EventArgs e)
        {

        }

        private void btnPurchaseReceipt_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// The designer wires btnStockTake to this handler. It passes menuStockTake rather than the
        /// button, so the button and the menu open the stock-take form with the same item.
        /// </summary>
        private void btnPurchaseDetail_Click(object sender, EventArgs e)
        {
            MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmStockTake), menuStockTake);
        }

        private void menuStockTake_Click(object sender, EventArgs e)
        {
            MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmStockTake), menuStockTake);
        }

        /// <summary>
        /// Like the stock-take button, this passes the menu item, matching menuStockAllocate_Click.
        /// </summary>
        private void btnStockAllocate_Click(object sender, EventArgs e)
        {
            MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmStockAllocate), menuStockAllocate);
        }

       

        private void menuStockAllocate_Click(object sender, EventArgs e)
        {
            MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmStockAllocate), menuStockAllocate);
        }

        private void menuStockDetailReport_Click(object sender, EventArgs e)
        {
            MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmStockDetail), menuStockDetailReport);
        }

        private void menuStockTotalReport_Click(object sender, EventArgs e)
        {
            MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmStockTotal), menuStockTotalReport);
        }

        private void menuStockLowerLimitDetail_Click(object sender, EventArgs e)
        {

        }

        private void menuStockUpperLimitDetail_Click(object sender, EventArgs e)
        {

        }

        private void menuSalesReceipt_Click(object sender, EventArgs e)
        {

        }

      

        private void menuPurchaseReceiptReport_Click(object sender, EventArgs e)
        {
           

        }

        private void menuSalesReceiptReport_Click(object sender, EventArgs e)
        {

        }

        private void menuSalesReturnReport_Click(object sender, EventArgs e)
        {

        }

        private void menuPurchaseReturnReport_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The report items each open their own report form, passing their own tagged item.
        /// </summary>
        private void menuStockTakeReport_Click(object sender, EventArgs e)
        {
            MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmStockTakeReport), menuStockTakeReport);
        }

        private void menuStockAllocateReport_Click(object sender, EventArgs e)
        {
            MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmStockAllocateReport), menuStockAllocateReport);
        }

    }
}
