using System;
using System.Windows.Forms;
using Common;
using Server.DataAccess;

namespace Library
{
    /// <summary>
    /// Base of a module screen: the buttons on pnlContainer open the module's forms, and its menu
    /// (GetModuleMenu) joins the main window's menu. SetSecurity enables each tagged menu item
    /// by the signed-in user's rights.
    /// </summary>
    public class frmModuleBase : frmBaseChild
    {
        protected ModuleID _ModuleID;
        protected string _ModuleName;
        protected DevExpress.XtraEditors.PanelControl pnlContainer;
        protected ImageList ilReports;

        public frmModuleBase()
        {
            pnlContainer = new DevExpress.XtraEditors.PanelControl();
            pnlContainer.Dock = DockStyle.Fill;
            ilReports = new ImageList();
            Controls.Add(pnlContainer);
        }

        public virtual MenuStrip GetModuleMenu()
        {
            return null;
        }

        /// <summary>
        /// Enables each menu item tagged with a MenuItemTag when its privilege is 0 or the user
        /// has a right (any authority) for its module and privilege, and disables it otherwise.
        /// The items are those of securityInfo when it is the strip the module menu was merged
        /// into, else those of the module menu.
        /// </summary>
        public virtual void SetSecurity(object securityInfo)
        {
            ToolStrip strip = securityInfo as ToolStrip ?? GetModuleMenu();
            if (strip != null) SetItemsSecurity(strip.Items);
        }

        /// <summary>
        /// The signed-in user's authorities (BUTTON_* values added up) on the function a menu item
        /// opens: all of them for privilege 0, else the user's sys_UserRights row, or none.
        /// </summary>
        public static int UserAuthorities(MenuItemTag tag)
        {
            if (tag.MenuPrivilege == 0) return frmBaseDataForm.BUTTON_ALL;
            return Convert.ToInt32(DataProvider.ExecuteScalar(
                "SELECT IFNULL(MAX(Authorities), 0) FROM sys_UserRights WHERE Account=@p0 AND ModuleID=@p1 AND PrivilegeNo=@p2",
                Loginer.CurrentUser.Account, tag.ModuleID, tag.MenuPrivilege));
        }

        private static void SetItemsSecurity(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                MenuItemTag tag = item.Tag as MenuItemTag;
                if (tag != null)
                    item.Enabled = UserAuthorities(tag) != 0;
                if (item is ToolStripMenuItem)
                    SetItemsSecurity(((ToolStripMenuItem)item).DropDownItems);
            }
        }
    }
}
