using System;
using System.Collections.Generic;
using System.IO;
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
        /// <summary>
        /// The main menu, holding the module menus. It is not the form's MainMenuStrip, so that
        /// activating a child window doesn't undo the modules' merge into it.
        /// </summary>
        private readonly MenuStrip menuMain = new MenuStrip();

        public frmMain(string startForm)
        {
            _startForm = startForm;
            IsMdiContainer = true;
            Controls.Add(menuMain);
            Text = "ERP";
            Bounds = Screen.PrimaryScreen.WorkingArea;
            Load += frmMain_Load;
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            LoadModule(new DataDictionary.frmDataDictionaryMain());
            LoadModule(new InventoryModule.frmInventoryModuleMain());
            if (_startForm != null) MdiTools.OpenChildForm(this, FindForm(_startForm));
        }

        /// <summary>
        /// Shows a module screen as a child window with its buttons, merges its menu into the main
        /// menu and applies the signed-in user's rights to both.
        /// </summary>
        private void LoadModule(frmModuleBase module)
        {
            module.MdiParent = this;
            module.Show();
            // The module menu's items move to the main menu (what Merge does with their default
            // MergeAction, Append): Mono's ToolStripManager.Merge refuses a second merge into the
            // same strip.
            MenuStrip moduleMenu = module.GetModuleMenu();
            while (moduleMenu.Items.Count > 0)
            {
                ToolStripItem item = moduleMenu.Items[0];
                moduleMenu.Items.Remove(item);
                menuMain.Items.Add(item);
            }
            module.SetSecurity(menuMain);
        }

        /// <summary>
        /// The form class named by its full or short name, in this program or the parts it uses.
        /// </summary>
        public static Type FindForm(string name)
        {
            LoadReferences(typeof(frmMain).Assembly, new HashSet<string>());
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

        /// <summary>
        /// Loads the program's own assemblies (those beside it) that a uses, and the ones they use.
        /// </summary>
        private static void LoadReferences(Assembly a, HashSet<string> loaded)
        {
            foreach (AssemblyName an in a.GetReferencedAssemblies())
                if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, an.Name + ".dll")) && loaded.Add(an.Name))
                    LoadReferences(Assembly.Load(an), loaded);
        }
    }
}
