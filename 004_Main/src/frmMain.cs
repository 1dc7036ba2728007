using System;
using System.Reflection;
using System.Windows.Forms;
using Core.Interfaces;
using Library;

namespace Main
{
    /// <summary>
    /// The main MDI window.
    /// </summary>
    public class frmMain : Form, IMdiForm
    {
        private readonly string _startForm;

        public frmMain(string startForm)
        {
            _startForm = startForm;
            IsMdiContainer = true;
            MainMenuStrip = new MenuStrip();
            Controls.Add(MainMenuStrip);
            Text = "ERP";
            Bounds = Screen.PrimaryScreen.WorkingArea;
            Load += frmMain_Load;
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            if (_startForm != null) MdiTools.OpenChildForm(this, FindForm(_startForm));
        }

        /// <summary>
        /// The form class named by its full or short name, in this program or the parts it uses.
        /// </summary>
        public static Type FindForm(string name)
        {
            Assembly main = typeof(frmMain).Assembly;
            foreach (AssemblyName an in main.GetReferencedAssemblies())
                Assembly.Load(an);
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { types = ex.Types; }
                foreach (Type t in types)
                    if (t != null && typeof(Form).IsAssignableFrom(t) && (t.FullName == name || t.Name == name))
                        return t;
            }
            throw new ArgumentException("没有这个窗体: " + name);
        }
    }
}
