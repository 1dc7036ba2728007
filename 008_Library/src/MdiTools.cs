using System;
using System.Windows.Forms;
using Core.Interfaces;

namespace Library
{
    /// <summary>
    /// Opens forms as children of the main MDI window, one window per class.
    /// </summary>
    public static class MdiTools
    {
        public static Form OpenChildForm(IMdiForm mdi, Type formType)
        {
            return OpenChildForm(mdi, formType, null);
        }

        /// <summary>
        /// Brings the open window of this class to the front, or creates and shows one. The menu
        /// item, when given, names the window, and its tag sets the user's rights on it.
        /// </summary>
        public static Form OpenChildForm(IMdiForm mdi, Type formType, ToolStripMenuItem menuItem)
        {
            if (mdi != null)
            {
                foreach (Form child in mdi.MdiChildren)
                {
                    if (child.GetType() == formType)
                    {
                        child.WindowState = FormWindowState.Normal;
                        child.Activate();
                        return child;
                    }
                }
            }
            Form form = (Form)Activator.CreateInstance(formType);
            if (menuItem != null && form.Text == "") form.Text = menuItem.Text;
            if (menuItem != null && menuItem.Tag is MenuItemTag && form is frmBaseDataForm)
                ((frmBaseDataForm)form).FormAuthorities = frmModuleBase.UserAuthorities((MenuItemTag)menuItem.Tag);
            form.MdiParent = mdi as Form;
            form.Show();
            form.Activate();
            return form;
        }
    }
}
