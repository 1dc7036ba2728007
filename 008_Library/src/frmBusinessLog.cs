/*
 * Shows the stored versions of one document in a read-only grid along the top and, below it, one
 * read-only grid tab per table of the version selected there. ShowBusinessLog must run first: it
 * stores the business object and document number that ShowVersion reads, binds the version list
 * and builds the tabs once; each later selection change in the version grid rebuilds them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Common;
using Core.Interfaces;
namespace Library
{
    /// <summary>
    /// 版本历史: the earlier versions of a document, kept at each version change (变更); picking a
    /// version shows that version's header and lines.
    /// </summary>
    public class frmBusinessLog : frmBaseChild
    {
        private readonly DataGridView gcVersion = new DataGridView();
        private readonly TabControl tcContent = new TabControl();
        private IBusinessLogBLL _BLL;
        private string _DocNo;

        public frmBusinessLog()
        {
            Text = "版本历史";
            Name = "frmBusinessLog";
            Size = new System.Drawing.Size(800, 500);
            gcVersion.Dock = DockStyle.Top;
            gcVersion.Height = 150;
            gcVersion.ReadOnly = true;
            gcVersion.AllowUserToAddRows = false;
            gcVersion.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gcVersion.SelectionChanged += delegate { ShowVersion(); };
            tcContent.Dock = DockStyle.Fill;
            Controls.Add(tcContent);
            // The top-docked grid is added after the fill control because docking lays out the
            // later-added control first, so the grid takes its top strip and the tabs get the
            // rest.
            Controls.Add(gcVersion);
        }

        /// <summary>Lists the stored versions of document docNo of a form of type formType.</summary>
        public void ShowBusinessLog(IBusinessLogBLL bll, string docNo, Type formType)
        {
            _BLL = bll;
            _DocNo = docNo;
            Text = "版本历史 - " + docNo;
            // A null business object or a result with no tables leaves the grid unbound, so
            // ShowVersion finds no current row and shows no tabs.
            DataSet versions = bll == null ? null : bll.SearchBusinessLog(docNo);
            gcVersion.DataSource = versions == null || versions.Tables.Count == 0 ? null : versions.Tables[0];
            ShowVersion();
        }

        private void ShowVersion()
        {
            // Cleared before the checks so that a missing row or missing content never leaves the
            // previous version's tabs showing.
            tcContent.TabPages.Clear();
            if (_BLL == null || gcVersion.CurrentRow == null || gcVersion.CurrentRow.DataBoundItem == null) return;
            string verNo = ConvertEx.ToString(((DataRowView)gcVersion.CurrentRow.DataBoundItem)["VerNo"]);
            DataSet content = _BLL.GetBusinessLog(_DocNo, verNo);
            if (content == null) return;
            foreach (DataTable table in content.Tables)
            {
                TabPage page = new TabPage(table.TableName);
                page.Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = table });
                tcContent.TabPages.Add(page);
            }
        }
    }
}
