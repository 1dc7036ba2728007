using System.Windows.Forms;
using Core.Interfaces;

namespace Library
{
    /// <summary>
    /// Base of the report forms: the report fills pnlSummary (no document tabs), and the button
    /// strip holds 导出 (btnExport) and 打印 (btnPrint), which run DoExport and DoPrint.
    /// </summary>
    public class frmBaseBusinessFormForQuery : frmBaseDataForm
    {
        public frmBaseBusinessFormForQuery()
        {
            pnlSummary.Controls.Remove(tcBusiness);
            FormClosing += frmBaseBusinessFormForQuery_FormClosing;
        }

        /// <summary>Adds the report buttons, each enabled when the user holds its right.</summary>
        protected override void InitializeForm()
        {
            base.InitializeForm();
            AddButton("btnExport", "导出", BUTTON_EXPORT, DoExport).Enable = ButtonAuthorized(BUTTON_EXPORT);
            AddButton("btnPrint", "打印", BUTTON_PRINT, DoPrint).Enable = ButtonAuthorized(BUTTON_PRINT);
        }

        public virtual void DoExport(IButtonInfo button) { }

        public virtual void DoPrint(IButtonInfo button) { }

        protected virtual void frmBaseBusinessFormForQuery_FormClosing(object sender, FormClosingEventArgs e) { }
    }
}
