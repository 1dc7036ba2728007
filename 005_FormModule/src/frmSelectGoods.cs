/*
 * Searches goods through dalProduct for the current user and lets the user tick rows to return.
 * The constructor runs the first search, and each search rebinds the grid through BindTickable,
 * which adds the tick column that SelectedRows reads back through Ticked. BindTickable and Ticked
 * are also used by frmSelectBusinessDetail for its line grid.
 */
using System.Data;
using System.Windows.Forms;
using Common;
using Core.Interfaces;
using DevExpress.XtraEditors;
using Server.DataAccess;

namespace FormModule
{
    /// <summary>
    /// 选择货品: lists the goods (tb_Goods) whose number or name contains the text typed; the
    /// rows ticked (or the current row) go to the callback.
    /// </summary>
    public class frmSelectGoods : Form
    {
        private readonly TextBox txtContent = new TextBox();
        private readonly Button btnSearch = new Button();
        private readonly Button btnOK = new Button();
        private readonly DataGridView gcGoods = new DataGridView();
        private DataTable _Goods;

        public frmSelectGoods(string caption)
        {
            Text = "选择货品 - " + caption;
            Size = new System.Drawing.Size(640, 420);
            StartPosition = FormStartPosition.CenterParent;
            Panel top = new Panel { Dock = DockStyle.Top, Height = 30 };
            txtContent.SetBounds(4, 4, 300, 22);
            btnSearch.SetBounds(310, 3, 75, 24);
            btnSearch.Text = "查询";
            btnSearch.Click += delegate { DoSearch(); };
            btnOK.SetBounds(390, 3, 75, 24);
            btnOK.Text = "确定";
            btnOK.Click += delegate { DialogResult = DialogResult.OK; };
            top.Controls.Add(txtContent);
            top.Controls.Add(btnSearch);
            top.Controls.Add(btnOK);
            gcGoods.Dock = DockStyle.Fill;
            gcGoods.AllowUserToAddRows = false;
            gcGoods.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // A double-click confirms, and with nothing ticked SelectedRows then returns the
            // current row.
            gcGoods.CellDoubleClick += delegate { DialogResult = DialogResult.OK; };
            Controls.Add(gcGoods);
            Controls.Add(top);
            AcceptButton = btnSearch;
            // Runs the first search with an empty filter before the dialog is shown.
            DoSearch();
        }

        private void DoSearch()
        {
            _Goods = new dalProduct(Loginer.CurrentUser).SelectGoods(txtContent.Text.Trim());
            BindTickable(gcGoods, _Goods);
        }

        /// <summary>Shows table in grid behind a tick column (选择), the only one that can be edited.</summary>
        internal static void BindTickable(DataGridView grid, DataTable table)
        {
            // The column is put first so it shows leftmost. Add throws if the table already has a
            // column of this name, so each table passed in must be a fresh one.
            table.Columns.Add("选择", typeof(bool)).SetOrdinal(0);
            // Every row starts unticked with an explicit false rather than an empty value.
            foreach (DataRow row in table.Rows) row["选择"] = false;
            grid.DataSource = table;
            // Columns generated from the table take the column names, so every column but the tick
            // column is locked.
            foreach (DataGridViewColumn column in grid.Columns) column.ReadOnly = column.Name != "选择";
        }

        /// <summary>The rows of table ticked in grid.</summary>
        internal static DataTable Ticked(DataGridView grid, DataTable table)
        {
            // Commits a tick still held by the cell editor, so a box clicked just before OK is
            // counted.
            grid.EndEdit();
            // Clone copies the schema only; ImportRow then adds copies of the ticked rows.
            DataTable result = table.Clone();
            foreach (DataRow row in table.Rows)
                if (ConvertEx.ToBoolean(row["选择"])) result.ImportRow(row);
            return result;
        }

        /// <summary>The ticked rows; with none ticked, the current row.</summary>
        public DataTable SelectedRows
        {
            get
            {
                DataTable result = Ticked(gcGoods, _Goods);
                // With nothing ticked and no current row, the result is an empty table rather than
                // null.
                if (result.Rows.Count == 0 && gcGoods.CurrentRow != null && gcGoods.CurrentRow.DataBoundItem != null)
                    result.ImportRow(((DataRowView)gcGoods.CurrentRow.DataBoundItem).Row);
                return result;
            }
        }

        /// <summary>Opens the dialog; the goods picked go to callBack.</summary>
        public static void Execute(ButtonEdit editor, ISelectBusinessDetailable bll, BusinessDetailCallBack callBack, string caption)
        {
            using (frmSelectGoods form = new frmSelectGoods(caption))
            {
                if (form.ShowDialog() == DialogResult.OK) callBack(form.SelectedRows);
            }
        }
    }
}
