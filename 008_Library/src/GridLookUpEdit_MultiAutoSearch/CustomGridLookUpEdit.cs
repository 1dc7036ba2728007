using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Server.DataAccess;
namespace GridLookUpEdit_MultiAutoSearch
{
    /// <summary>A grid view whose lookups append FilterSqlPart (SQL such as " And (货号='A') ") to their query.</summary>
    public class CustomGridView : GridView
    {
        private string _FilterSqlPart = "";

        public string FilterSqlPart
        {
            get { return _FilterSqlPart; }
            set { _FilterSqlPart = value ?? ""; }
        }
    }

    /// <summary>A grid holding CustomGridViews.</summary>
    public class CustomGridControl : GridControl
    {
    }

    /// <summary>
    /// The settings of a lookup editor: its button lists the rows of SqlText (a query ending in a
    /// WHERE clause) with the FilterSqlPart of the CustomGridView it edits in, or of its own View
    /// (in a plain GridView or an editor), appended; the picked row's ValueMember column (the
    /// first column when empty) becomes the editor's value (a grid cell's editor ends the cell's
    /// edit with it, as typed text does).
    /// </summary>
    public class RepositoryItemCustomGridLookUpEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemCustomGridLookUpEdit()
        {
            View = new CustomGridView();
            ButtonClick += OnLookUpButtonClick;
        }

        public CustomGridView View { get; set; }
        public bool AutoComplete { get; set; }
        public Size PopupFormSize { get; set; }
        public string SqlText { get; set; }
        public string ValueMember { get; set; }

        /// <summary>The rows of the lookup query with filterSqlPart appended.</summary>
        public DataTable GetLookUpData(string filterSqlPart)
        {
            return DataProvider.GetTable(SqlText + " " + filterSqlPart);
        }

        private void OnLookUpButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (string.IsNullOrEmpty(SqlText)) return;
            ButtonEdit editor = sender as ButtonEdit;
            if (editor == null) return;
            GridView hostView = editor is CustomGridLookUpEdit ? null : FindHostView();
            string filter = hostView is CustomGridView ? (hostView as CustomGridView).FilterSqlPart : View.FilterSqlPart;
            DataRow picked = PickRow(GetLookUpData(filter));
            if (picked == null) return;
            object value = picked[string.IsNullOrEmpty(ValueMember) ? picked.Table.Columns[0].ColumnName : ValueMember];
            editor.EditValue = value;
        }

        /// <summary>The view of an open form with a column edited by this lookup.</summary>
        private GridView FindHostView()
        {
            foreach (Form form in Application.OpenForms)
            {
                GridView view = FindHostView(form);
                if (view != null) return view;
            }
            return null;
        }

        private GridView FindHostView(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                GridView view = control is GridControl ? (control as GridControl).MainView as GridView : null;
                if (view != null)
                {
                    foreach (GridColumn c in view.Columns)
                        if (c.ColumnEdit == this && view.FocusedRowHandle >= 0) return view;
                    continue;
                }
                view = FindHostView(control);
                if (view != null) return view;
            }
            return null;
        }

        /// <summary>Shows the rows; a double-click or Enter picks one.</summary>
        private DataRow PickRow(DataTable rows)
        {
            using (Form popup = new Form())
            {
                DataGridView grid = new DataGridView
                {
                    Dock = DockStyle.Fill, DataSource = rows, ReadOnly = true, AllowUserToAddRows = false,
                    SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false
                };
                popup.Text = "选择";
                popup.StartPosition = FormStartPosition.CenterParent;
                popup.Size = PopupFormSize.Width > 0 ? new Size(PopupFormSize.Width, Math.Max(PopupFormSize.Height, 300)) : new Size(480, 300);
                popup.Controls.Add(grid);
                // The row is taken when picked: the grid's own Enter handling then moves down a row.
                DataGridViewRow picked = null;
                grid.CellDoubleClick += delegate { picked = grid.CurrentRow; popup.DialogResult = DialogResult.OK; };
                grid.KeyDown += delegate(object s, KeyEventArgs k) { if (k.KeyCode == Keys.Enter) { k.Handled = true; picked = grid.CurrentRow; popup.DialogResult = DialogResult.OK; } };
                if (popup.ShowDialog() != DialogResult.OK || picked == null) return null;
                return ((DataRowView)picked.DataBoundItem).Row;
            }
        }
    }

    /// <summary>A lookup editor (see RepositoryItemCustomGridLookUpEdit).</summary>
    public class CustomGridLookUpEdit : ButtonEdit
    {
        public CustomGridLookUpEdit() : base(new RepositoryItemCustomGridLookUpEdit())
        {
        }

        public new RepositoryItemCustomGridLookUpEdit Properties
        {
            get { return (RepositoryItemCustomGridLookUpEdit)base.Properties; }
        }
    }
}
