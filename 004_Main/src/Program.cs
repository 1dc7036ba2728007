using System;
using System.Configuration;
using System.Windows.Forms;

namespace Main
{
    static class Program
    {
        /// <summary>
        /// Shows the main window. The optional argument names a form class to open in it.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Server.DataAccess.DataProvider.Start(ConfigurationManager.AppSettings["DatabaseFile"], ConfigurationManager.AppSettings["Account"]);
            Application.Run(new frmMain(args.Length > 0 ? args[0] : null));
        }
    }
}
