/*
 * Module form for basic data records. It hands its menu strip to the host, tags each menu item
 * with a MenuItemTag, and opens a child MDI form for each kind of record. The panel buttons either
 * share the menu items' handlers or pass the same menu item, so a button and its menu entry open
 * the same form. Security is applied to the menu items first and then copied onto the buttons, so
 * the two stay in step.
 */
using System;
using System.Windows.Forms;
using Core.Interfaces;
using Common;
using Library;
using DevExpress.XtraEditors;

namespace DataDictionary
{
    public partial class frmDataDictionaryMain : Library.frmModuleBase
    {
        /// <summary>
        /// InitializeComponent must run first, because SetMenuTag writes to menu item fields that
        /// stay null until the designer code creates them.
        /// </summary>
        public frmDataDictionaryMain()
        {
            InitializeComponent();
            _ModuleID = ModuleID.DataDictionary;
            _ModuleName = "基础资料";
            this.menuMainDataDict.Text = "基础资料";
            this.MainMenuStrip = menuStrip1;
            SetMenuTag();
        }


        #region 基类虚方法的重写
        /// <summary>
        /// Hands the host the strip built in InitializeComponent, and its items carry the tags that
        /// SetMenuTag sets.
        /// </summary>
        public override System.Windows.Forms.MenuStrip GetModuleMenu()
        {
            return menuStrip1;
        }

        //为菜单标价
        private void SetMenuTag()
        {
            // The root item gets MenuType.Root and every function item below gets the same two
            // trailing arguments, so a new menu item needs a matching line here.
            menuMainDataDict.Tag = new MenuItemTag(MenuType.Root, 1, 0);
            menuSales.Tag = new MenuItemTag(MenuType.Function, 1, 131175);
            menuCommonDataDict.Tag = new MenuItemTag(MenuType.Function, 1, 131175);
            menuItemCustomer.Tag = new MenuItemTag(MenuType.Function, 1, 131175);
            menuProduct.Tag = new MenuItemTag(MenuType.Function, 1, 131175);
            menuItemTrader.Tag = new MenuItemTag(MenuType.Function, 1, 131175);
            menuBranch.Tag = new MenuItemTag(MenuType.Function, 1, 131175);
            menuAccounting.Tag = new MenuItemTag(MenuType.Function, 1, 131175);
            menuunit.Tag = new MenuItemTag(MenuType.Function, 1, 131175);//单位
            menutype.Tag = new MenuItemTag(MenuType.Function, 1, 131175);//类型
            menubrand.Tag = new MenuItemTag(MenuType.Function, 1, 131175);//品牌
        }

        //权限控制
        public override void SetSecurity(object securityInfo)
        {
            // The base call runs before the copy below, so each button takes the Enabled state its
            // menu item holds after the base call.
            base.SetSecurity(securityInfo);

            // Only a ToolStrip argument triggers the copy; with any other securityInfo the buttons
            // keep their current Enabled values. menuunit, menutype and menubrand have no button
            // and are not copied.
            if (securityInfo is ToolStrip)
            {
                btnSales.Enabled = menuSales.Enabled;
                btnCommonDataDict.Enabled = menuCommonDataDict.Enabled;
                btnCustomer.Enabled = menuItemCustomer.Enabled;
                btnProduct.Enabled = menuProduct.Enabled;
                btnAccounting.Enabled = menuAccounting.Enabled;
                btnTrader.Enabled = menuItemTrader.Enabled;
                btnBranch.Enabled = menuBranch.Enabled;
            }
        }
        #endregion

        #region 菜单项重写
        private void menuItemCustomer_Click(object sender, EventArgs e)
        {
            // Handlers pass the menu item, not the clicked control, so OpenChildForm gets the same
            // item whichever control raised the click. btnProduct, btnCustomer, btnSales and
            // btnCommonDataDict are wired straight to these menu handlers.
            Library.MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmCustomer), this.menuItemCustomer);
        }

        private void menuSales_Click(object sender, EventArgs e)
        {
            Library.MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmPerson), this.menuSales);
        }

        private void menuCommonDataDict_Click(object sender, EventArgs e)
        {
            Library.MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmCommonDataDict), this.menuCommonDataDict);
        }

        private void menuProduct_Click(object sender, EventArgs e)
        {
            Library.MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmBusinessProduct), this.menuProduct);
        }

        /// <summary>
        /// Does the same as menuItemTrader_Click below; the branch and accounting button and menu
        /// pairs follow the same pattern.
        /// </summary>
        private void btnTrader_Click(object sender, EventArgs e)
        {
            Library.MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmTrader), this.menuItemTrader);
        }

        private void menuItemTrader_Click(object sender, EventArgs e)
        {
            Library.MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmTrader), this.menuItemTrader);
        }

        private void btnBranch_Click(object sender, EventArgs e)
        {
            Library.MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmBranch), this.menuBranch);
        }

        private void menuBranch_Click(object sender, EventArgs e)
        {
            Library.MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmBranch), this.menuBranch);
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            Library.MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmBusinessProduct), this.menuProduct);
        }

        private void btnVip_Click(object sender, EventArgs e)
        {

        }

        private void menuVip_Click(object sender, EventArgs e)
        {
        }

        private void btnAccounting_Click(object sender, EventArgs e)
        {
            Library.MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmAccounting), this.menuAccounting);
        }

        private void menuAccounting_Click(object sender, EventArgs e)
        {
            Library.MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmAccounting), this.menuAccounting);
        }

        /// <summary>
        /// The unit, type and brand entries exist only in the menu, with no panel button.
        /// </summary>
        private void menuunit_Click(object sender, EventArgs e)
        {
            Library.MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmUnit), this.menuunit);
        }

        private void menutype_Click(object sender, EventArgs e)
        {
            Library.MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmType), this.menutype);
        }

        private void menubrand_Click(object sender, EventArgs e)
        {
            Library.MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(FormModule.frmBrand), this.menubrand);
        }
        #endregion



        private void menuSizeGroup_Click(object sender, EventArgs e)
        {

        }

        private void menuProduct1_Click(object sender, EventArgs e)
        {

        }









    }

}
