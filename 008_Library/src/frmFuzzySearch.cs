using System.Data;
using System.Windows.Forms;
using Core.Interfaces;
using DevExpress.XtraEditors;
namespace Library
{
    /// <summary>Receives the row picked in a search.</summary>
    public delegate void SearchCallBack(DataRow resultRow);

    /// <summary>
    /// 模糊查询: searches with the business object's FuzzySearch for the text typed (starting with
    /// the editor's text) and hands the picked row to the callback.
    /// </summary>
    public class frmFuzzySearch : Form
    {
        private readonly TextBox txtContent = new TextBox();
        private readonly Button btnSearch = new Button();
        private readonly DataGridView gcResult = new DataGridView();
        private readonly IFuzzySearchSupportable _Search;

        public frmFuzzySearch(IFuzzySearchSupportable search, string content)
        {
            _Search = search;
            Text = search.FuzzySearchName;
            Size = new System.Drawing.Size(600, 400);
            StartPosition = FormStartPosition.CenterParent;
            Panel top = new Panel { Dock = DockStyle.Top, Height = 30 };
            txtContent.SetBounds(4, 4, 300, 22);
            txtContent.Text = content;
            btnSearch.SetBounds(310, 3, 75, 24);
            btnSearch.Text = "查询";
            btnSearch.Click += delegate { DoSearch(); };
            top.Controls.Add(txtContent);
            top.Controls.Add(btnSearch);
            gcResult.Dock = DockStyle.Fill;
            gcResult.ReadOnly = true;
            gcResult.AllowUserToAddRows = false;
            gcResult.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gcResult.CellDoubleClick += delegate { if (SelectedRow != null) DialogResult = DialogResult.OK; };
            Controls.Add(gcResult);
            Controls.Add(top);
            AcceptButton = btnSearch;
            DoSearch();
        }

        public DataRow SelectedRow
        {
            get { return gcResult.CurrentRow == null || gcResult.CurrentRow.DataBoundItem == null ? null : ((DataRowView)gcResult.CurrentRow.DataBoundItem).Row; }
        }

        private void DoSearch()
        {
            gcResult.DataSource = _Search.FuzzySearch(txtContent.Text.Trim());
        }

        /// <summary>Opens the search for editor's text; a picked row's goods code becomes the editor's
        /// value and the row goes to callBack.</summary>
        public static void Execute(ButtonEdit editor, IFuzzySearchSupportable search, SearchCallBack callBack)
        {
            if (search == null) return;
            using (frmFuzzySearch form = new frmFuzzySearch(search, editor == null ? "" : editor.Text))
            {
                if (form.ShowDialog() != DialogResult.OK || form.SelectedRow == null) return;
                if (editor != null) editor.EditValue = form.SelectedRow[Models.tb_Goods.GoodsID];
                callBack(form.SelectedRow);
            }
        }
    }
}
