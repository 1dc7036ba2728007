// Stand-in for the DevExpress XtraGrid (GridControl, GridView, GridColumn) and its embedded
// navigator, built on a WinForms DataGridView: only the members the program's code uses.
// A row handle is the index of a row in the DataView the grid shows (the bound DataTable's
// DefaultView, or the bound DataView).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraEditors
{
    public enum NavigatorButtonType { Custom, First, PrevPage, Prev, Next, NextPage, Last, Append, Remove, Edit, EndEdit, CancelEdit }

    public class NavigatorButtonBase
    {
        private bool _enabled = true, _visible = true;
        internal event EventHandler Changed;
        internal NavigatorButtonBase(NavigatorButtonType type) { ButtonType = type; }
        public NavigatorButtonType ButtonType { get; private set; }
        public string Hint { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get { return _enabled; } set { _enabled = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool Visible { get { return _visible; } set { _visible = value; Changed?.Invoke(this, EventArgs.Empty); } }
    }

    public class NavigatorButton : NavigatorButtonBase
    {
        internal NavigatorButton(NavigatorButtonType type) : base(type) { }
    }

    public class NavigatorCustomButton : NavigatorButton
    {
        public NavigatorCustomButton() : base(NavigatorButtonType.Custom) { }
        public NavigatorCustomButton(int index, int imageIndex, bool enabled, bool visible, string hint, object tag) : this()
        {
            ImageIndex = imageIndex; Enabled = enabled; Visible = visible; Hint = hint; Tag = tag;
        }
        public int ImageIndex { get; set; }
    }

    public class NavigatorCustomButtons : List<NavigatorCustomButton>
    {
        internal event EventHandler Changed;
        public new void AddRange(IEnumerable<NavigatorCustomButton> buttons) { base.AddRange(buttons); Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class NavigatorButtonClickEventArgs : EventArgs
    {
        public NavigatorButtonClickEventArgs(NavigatorButtonBase button) { Button = button; }
        public NavigatorButtonBase Button { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void NavigatorButtonClickEventHandler(object sender, NavigatorButtonClickEventArgs e);

    /// <summary>The buttons of a navigator: the standard ones move through, add and remove rows of
    /// the grid; custom ones only raise the navigator's ButtonClick.</summary>
    public class NavigatorButtons
    {
        private readonly ControlNavigator _owner;
        internal readonly List<NavigatorButton> Standard = new List<NavigatorButton>();

        internal NavigatorButtons(ControlNavigator owner)
        {
            _owner = owner;
            foreach (NavigatorButtonType t in Enum.GetValues(typeof(NavigatorButtonType)))
                if (t != NavigatorButtonType.Custom) Standard.Add(new NavigatorButton(t));
        }

        private NavigatorButton Get(NavigatorButtonType type) { return Standard.First(b => b.ButtonType == type); }
        public NavigatorButton First { get { return Get(NavigatorButtonType.First); } }
        public NavigatorButton PrevPage { get { return Get(NavigatorButtonType.PrevPage); } }
        public NavigatorButton Prev { get { return Get(NavigatorButtonType.Prev); } }
        public NavigatorButton Next { get { return Get(NavigatorButtonType.Next); } }
        public NavigatorButton NextPage { get { return Get(NavigatorButtonType.NextPage); } }
        public NavigatorButton Last { get { return Get(NavigatorButtonType.Last); } }
        public NavigatorButton Append { get { return Get(NavigatorButtonType.Append); } }
        public NavigatorButton Remove { get { return Get(NavigatorButtonType.Remove); } }
        public NavigatorButton Edit { get { return Get(NavigatorButtonType.Edit); } }
        public NavigatorButton EndEdit { get { return Get(NavigatorButtonType.EndEdit); } }
        public NavigatorButton CancelEdit { get { return Get(NavigatorButtonType.CancelEdit); } }
        public NavigatorCustomButtons CustomButtons { get; } = new NavigatorCustomButtons();

        /// <summary>Presses a button: raises ButtonClick and, unless handled, does the button's
        /// standard action on the grid's main view.</summary>
        public void DoClick(NavigatorButtonBase button)
        {
            if (button == null || !button.Enabled) return;
            NavigatorButtonClickEventArgs e = new NavigatorButtonClickEventArgs(button);
            _owner.RaiseButtonClick(e);
            ColumnView view = _owner.NavigatableControl == null ? null : _owner.NavigatableControl.MainView as ColumnView;
            if (e.Handled || view == null) return;
            // Edit has no case here, so pressing it does nothing beyond raising ButtonClick in
            // this stub, unlike XtraGrid, where it opens the focused cell's editor.
            switch (button.ButtonType)
            {
                case NavigatorButtonType.First: view.FocusedRowHandle = 0; break;
                case NavigatorButtonType.Prev: view.FocusedRowHandle = Math.Max(0, view.FocusedRowHandle - 1); break;
                // PrevPage and NextPage move by a fixed 10 rows in this stub, unlike XtraGrid,
                // which moves by a page of the rows the view shows.
                case NavigatorButtonType.PrevPage: view.FocusedRowHandle = Math.Max(0, view.FocusedRowHandle - 10); break;
                case NavigatorButtonType.Next: view.FocusedRowHandle = Math.Min(view.RowCount - 1, view.FocusedRowHandle + 1); break;
                case NavigatorButtonType.NextPage: view.FocusedRowHandle = Math.Min(view.RowCount - 1, view.FocusedRowHandle + 10); break;
                case NavigatorButtonType.Last: view.MoveLast(); break;
                case NavigatorButtonType.Append: view.AddNewRow(); break;
                case NavigatorButtonType.Remove: view.DeleteRow(view.FocusedRowHandle); break;
                case NavigatorButtonType.EndEdit: view.UpdateCurrentRow(); break;
                case NavigatorButtonType.CancelEdit: view.CancelUpdateCurrentRow(); break;
            }
        }
    }

    /// <summary>A strip of navigator buttons working on a GridControl (NavigatableControl).</summary>
    public class ControlNavigator : FlowLayoutPanel
    {
        public event NavigatorButtonClickEventHandler ButtonClick;

        public ControlNavigator()
        {
            Buttons = new NavigatorButtons(this);
            Height = 26;
            WrapContents = false;
            foreach (NavigatorButton b in Buttons.Standard) b.Changed += (s, e) => ShowButtons();
            Buttons.CustomButtons.Changed += (s, e) => ShowButtons();
            ShowButtons();
        }

        public NavigatorButtons Buttons { get; private set; }
        public GridControl NavigatableControl { get; set; }

        internal void RaiseButtonClick(NavigatorButtonClickEventArgs e) { ButtonClick?.Invoke(this, e); }

        private static readonly string[] Captions = { "", "|<", "<<", "<", ">", ">>", ">|", "+", "-", "Edit", "OK", "X" };

        private void ShowButtons()
        {
            Controls.Clear();
            foreach (NavigatorCustomButton c in Buttons.CustomButtons) { c.Changed -= CustomChanged; c.Changed += CustomChanged; }
            foreach (NavigatorButtonBase b in Buttons.Standard.Cast<NavigatorButtonBase>().Concat(Buttons.CustomButtons))
            {
                if (!b.Visible) continue;
                NavigatorButtonBase button = b;
                // Buttons are text buttons here: a custom button shows its Hint or Tag and its
                // ImageIndex is ignored, unlike XtraGrid, which draws the navigator's buttons as
                // images.
                string text = b.ButtonType == NavigatorButtonType.Custom ? (b.Hint ?? Convert.ToString(b.Tag)) : Captions[(int)b.ButtonType];
                Button control = new Button { Text = text, AutoSize = true, Height = 22, Enabled = b.Enabled, Margin = new Padding(1) };
                control.Click += (s, e) => Buttons.DoClick(button);
                Controls.Add(control);
            }
        }

        private void CustomChanged(object sender, EventArgs e) { ShowButtons(); }
    }
}

namespace DevExpress.XtraGrid
{
    public class ViewCollection : List<BaseView>
    {
        private readonly GridControl _grid;
        internal ViewCollection(GridControl grid) { _grid = grid; }
        public new void AddRange(IEnumerable<BaseView> views) { foreach (BaseView v in views) { Add(v); v.GridControl = _grid; } }
    }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
    }

    public class GridColumnSummaryItem
    {
        internal GridColumn Column;
        public SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }

        /// <summary>The summary over the rows the grid shows: the sum of the field (as decimal) or
        /// the count of rows; null without a summary type or a view.</summary>
        public object SummaryValue
        {
            get
            {
                ColumnView view = Column == null ? null : Column.View;
                if (SummaryType == SummaryItemType.None || view == null) return null;
                DataView data = view.Data;
                int count = data == null ? 0 : data.Count;
                if (SummaryType == SummaryItemType.Count) return count;
                // Every summary type other than None and Count gives the sum in this stub, so Min,
                // Max and Average come out as sums, unlike XtraGrid, which computes each type.
                string name = string.IsNullOrEmpty(FieldName) ? Column.FieldName : FieldName;
                decimal sum = 0;
                if (data != null && data.Table.Columns.Contains(name))
                    for (int i = 0; i < count; i++)
                    {
                        object v = data[i][name];
                        if (v != null && !(v is DBNull)) sum += Convert.ToDecimal(v);
                    }
                return sum;
            }
        }

        internal string Text()
        {
            object v = SummaryValue;
            if (v == null) return "";
            return string.Format(string.IsNullOrEmpty(DisplayFormat) ? "{0}" : DisplayFormat, v);
        }
    }

    /// <summary>The grid: shows its MainView's visible columns of DataSource in a DataGridView, with
    /// a footer for the column summaries and an embedded navigator.</summary>
    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        internal readonly DataGridView Grid = new DataGridView();
        internal readonly Label Footer = new Label();
        private readonly ControlNavigator _navigator = new ControlNavigator();
        private BaseView _mainView;
        private object _dataSource;
        private bool _initializing;

        public GridControl()
        {
            ViewCollection = new ViewCollection(this);
            Grid.Dock = DockStyle.Fill;
            Grid.AllowUserToAddRows = false;
            Grid.AllowUserToDeleteRows = false;
            Grid.AutoGenerateColumns = false;
            Grid.BindingContext = new BindingContext();
            Grid.DataError += (s, e) => { e.ThrowException = false; };
            Footer.Dock = DockStyle.Bottom;
            Footer.Visible = false;
            _navigator.Dock = DockStyle.Bottom;
            _navigator.NavigatableControl = this;
            _navigator.Visible = false;
            Controls.Add(Grid);
            Controls.Add(Footer);
            Controls.Add(_navigator);
        }

        public ViewCollection ViewCollection { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public ControlNavigator EmbeddedNavigator { get { return _navigator; } }
        public bool UseEmbeddedNavigator { get { return _navigator.Visible; } set { _navigator.Visible = value; } }

        public BaseView MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                if (value != null) value.GridControl = this;
                Rebind();
            }
        }

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; Rebind(); }
        }

        /// <summary>Shows the data source again (rows added to or removed from its table).</summary>
        public void RefreshDataSource() { Rebind(); }

        public void BeginInit() { _initializing = true; }
        public void EndInit() { _initializing = false; Rebind(); }

        internal void Rebind()
        {
            ColumnView view = _mainView as ColumnView;
            if (_initializing || view == null) return;
            view.Bind();
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        private bool _allowEdit = true, _readOnly, _allowFocus = true;
        internal GridColumn Column;
        public bool AllowEdit { get { return _allowEdit; } set { _allowEdit = value; Column.Changed(); } }
        public bool ReadOnly { get { return _readOnly; } set { _readOnly = value; Column.Changed(); } }
        public bool AllowFocus { get { return _allowFocus; } set { _allowFocus = value; Column.Changed(); } }
    }

    /// <summary>A grid column: FieldName of the bound table, Caption, visibility and order,
    /// its editor (ColumnEdit) and summary.</summary>
    public class GridColumn : Component
    {
        private string _fieldName = "", _caption = "";
        private int _visibleIndex = -1, _width = 75;
        private RepositoryItem _columnEdit;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn { Column = this };
            SummaryItem = new GridColumnSummaryItem { Column = this };
        }

        internal ColumnView View;
        public string Name { get; set; }
        public string FieldName { get { return _fieldName; } set { _fieldName = value ?? ""; Changed(); } }
        public string Caption { get { return _caption; } set { _caption = value ?? ""; Changed(); } }
        public int Width { get { return _width; } set { _width = value; Changed(); } }
        public RepositoryItem ColumnEdit { get { return _columnEdit; } set { _columnEdit = value; Changed(); } }
        public OptionsColumn OptionsColumn { get; private set; }
        public GridColumnSummaryItem SummaryItem { get; private set; }

        public bool Visible
        {
            get { return _visibleIndex >= 0; }
            set
            {
                if (value == Visible) return;
                _visibleIndex = value ? (View == null ? int.MaxValue : View.VisibleColumns.Count) : -1;
                Changed();
            }
        }

        public int VisibleIndex { get { return _visibleIndex; } set { _visibleIndex = value < 0 ? -1 : value; Changed(); } }

        internal string Title { get { return _caption != "" ? _caption : _fieldName; } }
        internal bool Editable { get { return OptionsColumn.AllowEdit && !OptionsColumn.ReadOnly && (_columnEdit == null || !_columnEdit.ReadOnly); } }

        internal void Changed() { if (View != null) View.ColumnsChanged(); }

        /// <summary>The text the column shows for a value: its editor's display text (a lookup's
        /// DisplayMember).</summary>
        internal string DisplayText(object value)
        {
            return _columnEdit != null ? _columnEdit.GetDisplayText(value) : value == null || value is DBNull ? "" : value.ToString();
        }
    }

    public class GridColumnCollection : List<GridColumn>
    {
        private readonly ColumnView _view;
        internal GridColumnCollection(ColumnView view) { _view = view; }

        public GridColumn this[string fieldName] { get { return this.FirstOrDefault(c => c.FieldName == fieldName); } }

        public new void Add(GridColumn column) { base.Add(column); column.View = _view; _view.ColumnsChanged(); }

        public new void AddRange(IEnumerable<GridColumn> columns)
        {
            foreach (GridColumn c in columns) { base.Add(c); c.View = _view; }
            _view.ColumnsChanged();
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    /// <summary>A view of a GridControl's data.</summary>
    public class BaseView : Component, ISupportInitialize
    {
        private GridControl _grid;
        public string Name { get; set; }
        public GridControl GridControl
        {
            get { return _grid; }
            set { if (_grid == value) return; _grid = value; OnGridControlChanged(); }
        }
        public void BeginInit() { }
        public void EndInit() { if (_grid != null) _grid.Rebind(); }
        protected virtual void OnGridControlChanged() { }
        public virtual void UpdateCurrentRow() { }
    }

    /// <summary>A view of rows and columns: row handles, focused row and column, cell values, and
    /// the events of the shown DataGridView.</summary>
    public class ColumnView : BaseView
    {
        private int _focusedRow = GridControl.InvalidRowHandle;
        private GridColumn _focusedColumn;
        private DataGridView _shown;
        private DataView _data;
        private bool _binding;

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown;

        public ColumnView() { Columns = new GridColumnCollection(this); }

        public GridColumnCollection Columns { get; private set; }

        public List<GridColumn> VisibleColumns
        {
            get { return Columns.Where(c => c.Visible).Select((c, i) => new { c, i }).OrderBy(x => x.c.VisibleIndex).ThenBy(x => x.i).Select(x => x.c).ToList(); }
        }

        /// <summary>The rows shown: the bound DataView, or the bound DataTable's DefaultView.</summary>
        internal DataView Data
        {
            get
            {
                object source = GridControl == null ? null : GridControl.DataSource;
                if (source is BindingSource) source = ((BindingSource)source).List;
                if (source is DataSet && ((DataSet)source).Tables.Count > 0) source = ((DataSet)source).Tables[0];
                if (source is DataTable) return ((DataTable)source).DefaultView;
                return source as DataView;
            }
        }

        internal DataGridView Shown { get { return GridControl == null ? null : GridControl.Grid; } }

        public int RowCount { get { DataView d = Data; return d == null ? 0 : d.Count; } }

        public int FocusedRowHandle
        {
            get { return RowCount == 0 ? GridControl.InvalidRowHandle : Math.Min(Math.Max(_focusedRow, 0), RowCount - 1); }
            set
            {
                int count = RowCount;
                int row = count == 0 ? GridControl.InvalidRowHandle : Math.Min(Math.Max(value, 0), count - 1);
                int prev = _focusedRow;
                _focusedRow = row;
                ShowFocus();
                if (prev != row) FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, row));
            }
        }

        public GridColumn FocusedColumn
        {
            get { return _focusedColumn ?? VisibleColumns.FirstOrDefault(); }
            set { _focusedColumn = value; ShowFocus(); }
        }

        public DataRow GetDataRow(int rowHandle)
        {
            DataView d = Data;
            return d == null || rowHandle < 0 || rowHandle >= d.Count ? null : d[rowHandle].Row;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column) { return GetRowCellValue(rowHandle, column == null ? "" : column.FieldName); }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            DataView d = Data;
            if (d == null || rowHandle < 0 || rowHandle >= d.Count || !d.Table.Columns.Contains(fieldName)) return null;
            return d[rowHandle][fieldName];
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            return column == null ? "" : column.DisplayText(GetRowCellValue(rowHandle, column));
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            DataRow row = GetDataRow(rowHandle);
            if (row == null || column == null || !row.Table.Columns.Contains(column.FieldName)) return;
            row[column.FieldName] = value ?? DBNull.Value;
            if (Shown != null && rowHandle < Shown.Rows.Count) Shown.InvalidateRow(rowHandle);
            OnCellValueChanged(new CellValueChangedEventArgs(rowHandle, column, value));
        }

        public void SetFocusedRowCellValue(GridColumn column, object value) { SetRowCellValue(FocusedRowHandle, column, value); }

        protected void OnCellValueChanged(CellValueChangedEventArgs e)
        {
            CellValueChanged?.Invoke(this, e);
            ShowFooter();
        }

        /// <summary>Ends the edit of the focused row, saving its values into the row.</summary>
        public override void UpdateCurrentRow()
        {
            PostEditor();
            DataView d = Data;
            int row = FocusedRowHandle;
            if (d != null && row >= 0 && d[row].IsEdit) d[row].EndEdit();
            ShowFooter();
        }

        internal void CancelUpdateCurrentRow()
        {
            if (Shown != null) Shown.CancelEdit();
            DataView d = Data;
            int row = FocusedRowHandle;
            if (d != null && row >= 0 && d[row].IsEdit) d[row].CancelEdit();
        }

        /// <summary>Saves the value of the cell being edited.</summary>
        public void PostEditor() { if (Shown != null && Shown.IsCurrentCellInEditMode && !_endingEdit) Shown.EndEdit(); }

        public void MoveLast() { FocusedRowHandle = RowCount - 1; }

        internal void AddNewRow()
        {
            DataView d = Data;
            if (d == null) return;
            // The new row goes into the table at once in this stub, unlike XtraGrid's AddNewRow,
            // which opens a new item row that reaches the data source only once it is posted.
            d.Table.Rows.Add(d.Table.NewRow());
            MoveLast();
        }

        internal void DeleteRow(int rowHandle)
        {
            DataRow row = GetDataRow(rowHandle);
            if (row != null) row.Delete();
            FocusedRowHandle = FocusedRowHandle;
        }

        internal void OptionsChanged() { if (!_binding && Shown != null && GridControl.MainView == this) ApplyOptions(Shown); }

        internal void ColumnsChanged() { if (!_binding && GridControl != null && GridControl.MainView == this) GridControl.Rebind(); }

        protected override void OnGridControlChanged() { if (GridControl != null && GridControl.MainView == this) GridControl.Rebind(); }

        /// <summary>Shows the bound rows and the visible columns in the grid control's DataGridView.</summary>
        internal void Bind()
        {
            DataGridView grid = Shown;
            DataView data = Data;
            _binding = true;
            try
            {
                Hook(grid);
                if (Columns.Count == 0 && data != null)
                    foreach (DataColumn c in data.Table.Columns) Columns.Add(new GridColumn { FieldName = c.ColumnName, Caption = c.Caption, Visible = true });
                DropCurrentCell(grid);
                grid.DataSource = null;
                grid.Columns.Clear();
                foreach (GridColumn c in VisibleColumns)
                {
                    DataGridViewColumn shown = c.ColumnEdit is RepositoryItemCheckEdit ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                    shown.Name = c.Name ?? c.FieldName;
                    shown.HeaderText = c.Title;
                    shown.Width = c.Width;
                    shown.Tag = c;
                    if (data != null && data.Table.Columns.Contains(c.FieldName)) shown.DataPropertyName = c.FieldName;
                    grid.Columns.Add(shown);
                }
                ApplyOptions(grid);
                if (data != null) grid.DataSource = data;
                if (_data != null) _data.ListChanged -= DataListChanged;
                _data = data;
                if (data != null) data.ListChanged += DataListChanged;
            }
            finally { _binding = false; }
            FocusedRowHandle = _focusedRow;
            ShowFooter();
        }

        private void DataListChanged(object sender, ListChangedEventArgs e)
        {
            DataGridView grid = Shown;
            if (e.ListChangedType == ListChangedType.ItemDeleted && grid != null && grid.CurrentCell != null && grid.CurrentCell.RowIndex >= e.NewIndex)
                DropCurrentCell(grid);
            ShowFooter();
        }

        /// <summary>
        /// Mono's DataGridView keeps as current a cell of a row its data source has removed, and
        /// fails when it leaves that cell (losing focus, or a new data source): it is dropped.
        /// </summary>
        private static void DropCurrentCell(DataGridView grid)
        {
            typeof(DataGridView).GetField("currentCell", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.SetValue(grid, null);
            typeof(DataGridView).GetField("currentCellAddress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.SetValue(grid, new Point(-1, -1));
        }

        internal virtual void ApplyOptions(DataGridView grid) { }

        internal virtual void ShowFooter() { }

        /// <summary>Puts the DataGridView's current cell on the focused row and column.</summary>
        private void ShowFocus()
        {
            DataGridView grid = Shown;
            if (grid == null || _binding || grid.DataSource == null) return;
            int row = FocusedRowHandle;
            if (row < 0 || row >= grid.Rows.Count || grid.Columns.Count == 0) return;
            DataGridViewColumn column = grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == FocusedColumn) ?? grid.Columns[0];
            if (grid.CurrentCell != null && grid.CurrentCell.RowIndex == row && grid.CurrentCell.OwningColumn == column) return;
            try { _binding = true; grid.CurrentCell = grid.Rows[row].Cells[column.Index]; }
            catch (InvalidOperationException) { }
            finally { _binding = false; }
        }

        internal GridColumn ColumnAt(DataGridView grid, int columnIndex)
        {
            return columnIndex >= 0 && columnIndex < grid.Columns.Count ? grid.Columns[columnIndex].Tag as GridColumn : null;
        }

        private DataGridView _hooked;
        /// <summary>
        /// True while the grid runs the handlers of the edit it is ending (Validating,
        /// CellValueChanged): a handler that posts the row (UpdateCurrentRow) must not end that
        /// same edit again.
        /// </summary>
        private bool _endingEdit;

        /// <summary>Joins the DataGridView's events to the view's.</summary>
        private void Hook(DataGridView grid)
        {
            if (_hooked == grid) return;
            _hooked = grid;
            grid.CurrentCellChanged += (s, e) =>
            {
                if (_binding || GridControl.MainView != this || grid.CurrentCell == null) return;
                _focusedColumn = ColumnAt(grid, grid.CurrentCell.ColumnIndex) ?? _focusedColumn;
                FocusedRowHandle = grid.CurrentCell.RowIndex;
            };
            grid.CellValueChanged += (s, e) =>
            {
                if (_binding || GridControl.MainView != this || e.RowIndex < 0) return;
                GridColumn column = ColumnAt(grid, e.ColumnIndex);
                if (column == null) return;
                // A lookup or date cell holds the value its typed text stands for.
                object value = GetRowCellValue(e.RowIndex, column);
                object parsed = value is string ? ParseCell(column, (string)value) : null;
                if (parsed != null && !Equals(parsed, value) && !(parsed is DBNull))
                {
                    _binding = true;
                    try { Data[e.RowIndex][column.FieldName] = value = parsed; }
                    finally { _binding = false; }
                }
                _endingEdit = true;
                try { OnCellValueChanged(new CellValueChangedEventArgs(e.RowIndex, column, value)); }
                finally { _endingEdit = false; }
            };
            grid.CellFormatting += (s, e) =>
            {
                GridColumn column = ColumnAt(grid, e.ColumnIndex);
                if (GridControl.MainView != this || column == null || e.RowIndex < 0) return;
                OnCellFormatting(e);
                if (column.ColumnEdit is RepositoryItemCheckEdit) return;
                e.Value = column.DisplayText(e.Value);
                e.FormattingApplied = true;
            };
            grid.CellParsing += (s, e) =>
            {
                GridColumn column = ColumnAt(grid, e.ColumnIndex);
                if (GridControl.MainView != this || column == null) return;
                object value = ParseCell(column, Convert.ToString(e.Value));
                if (value == null) return;
                e.Value = value;
                e.ParsingApplied = true;
            };
            grid.CellValidating += (s, e) =>
            {
                GridColumn column = ColumnAt(grid, e.ColumnIndex);
                if (GridControl.MainView != this || column == null || column.ColumnEdit == null || !grid.IsCurrentCellInEditMode) return;
                if (Convert.ToString(e.FormattedValue) == Convert.ToString(grid.Rows[e.RowIndex].Cells[e.ColumnIndex].FormattedValue)) return;
                BaseEdit editor = column.ColumnEdit.CreateEditor();
                editor.Text = Convert.ToString(e.FormattedValue);
                CancelEventArgs cancel = new CancelEventArgs();
                _endingEdit = true;
                try { column.ColumnEdit.RaiseValidating(editor, cancel); }
                finally { _endingEdit = false; }
                e.Cancel = cancel.Cancel;
            };
            grid.CellDoubleClick += (s, e) =>
            {
                if (GridControl.MainView == this && !PressButton(grid, e.RowIndex, e.ColumnIndex)) DoubleClick?.Invoke(this, EventArgs.Empty);
            };
            grid.CellMouseDown += (s, e) => _cellMouseDown = Environment.TickCount;
            grid.EditingControlShowing += (s, e) => { e.Control.MouseDown -= EditorMouseDown; e.Control.MouseDown += EditorMouseDown; };
            grid.KeyDown += (s, e) => { if (GridControl.MainView == this) KeyDown?.Invoke(this, e); };
            HookMore(grid);
        }

        private int _cellMouseDown;

        /// <summary>
        /// A double-click on the cell being edited lands in its editing control; when the first
        /// click began the edit, the second one comes to the editing control as a click of its own.
        /// </summary>
        private void EditorMouseDown(object sender, MouseEventArgs e)
        {
            DataGridView grid = ((IDataGridViewEditingControl)sender).EditingControlDataGridView;
            if (GridControl.MainView == this && grid.CurrentCell != null && (e.Clicks == 2 || Environment.TickCount - _cellMouseDown < SystemInformation.DoubleClickTime))
                PressButton(grid, grid.CurrentCell.RowIndex, grid.CurrentCell.ColumnIndex);
        }

        /// <summary>
        /// Double-clicking a button-edit cell presses its button, as clicking it would; false if
        /// the cell has no such button.
        /// </summary>
        private bool PressButton(DataGridView grid, int row, int columnIndex)
        {
            GridColumn column = ColumnAt(grid, columnIndex);
            RepositoryItemButtonEdit buttons = column == null ? null : column.ColumnEdit as RepositoryItemButtonEdit;
            if (row < 0 || buttons == null || buttons is RepositoryItemLookUpEdit || buttons is RepositoryItemDateEdit || !grid.Enabled || grid.ReadOnly) return false;
            // The pick replaces what is being typed in the cell, as the pick's own row update must not post it.
            if (grid.IsCurrentCellInEditMode) grid.CancelEdit();
            ButtonEdit editor = (ButtonEdit)buttons.CreateEditor();
            string text = editor.Text = Convert.ToString(GetRowCellValue(row, column));
            // Pressed once the click is done with, so a dialog it opens and the value it gives the
            // editor don't meet the cell's own edit mid-click; that value then ends the cell's
            // edit as typed text does.
            grid.BeginInvoke((MethodInvoker)delegate
            {
                buttons.RaiseButtonClick(editor, new ButtonPressedEventArgs(buttons.Buttons.Count > 0 ? buttons.Buttons[0] : new EditorButton()));
                if (editor.Text != text) EnterText(grid, row, columnIndex, editor.Text);
            });
            return true;
        }

        /// <summary>Types text into a cell and ends its edit.</summary>
        private static void EnterText(DataGridView grid, int row, int column, string text)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            if (!grid.IsCurrentCellInEditMode && !grid.BeginEdit(false)) return;
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        /// <summary>The value typed text stands for in a lookup or date column; null if the text
        /// is the value itself.</summary>
        private static object ParseCell(GridColumn column, string text)
        {
            RepositoryItemLookUpEdit lookUp = column.ColumnEdit as RepositoryItemLookUpEdit;
            DateTime date;
            if (text == "") return DBNull.Value;
            if (lookUp != null) return lookUp.ParseText(text);
            if (column.ColumnEdit is RepositoryItemDateEdit && DateTime.TryParse(text, out date)) return date;
            return null;
        }

        internal virtual void OnCellFormatting(DataGridViewCellFormattingEventArgs e) { }
        internal virtual void HookMore(DataGridView grid) { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { CellFocus, RowFocus }

    public class GridOptionsView
    {
        internal GridView View;
        private bool _showFooter, _columnAutoWidth = true;
        /// <summary>
        /// ShowGroupPanel and ShowAutoFilterRow are only stored in this stub and nothing is drawn
        /// for them, unlike XtraGrid, which shows a group panel and an auto-filter row when they
        /// are set.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowFooter { get { return _showFooter; } set { _showFooter = value; View.ShowFooter(); } }
        public bool ColumnAutoWidth { get { return _columnAutoWidth; } set { _columnAutoWidth = value; View.OptionsChanged(); } }
    }

    public class GridOptionsBehavior
    {
        internal GridView View;
        private bool _editable = true;
        public bool Editable { get { return _editable; } set { _editable = value; View.OptionsChanged(); } }
    }

    public class GridOptionsCustomization
    {
        public bool AllowSort { get; set; } = true;
        /// <summary>
        /// Only AllowSort has an effect in this stub; AllowFilter and AllowGroup are stored and
        /// ignored, unlike XtraGrid, where they let the user filter and group the rows.
        /// </summary>
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
    }

    public class GridOptionsNavigation
    {
        /// <summary>
        /// Stored only: Enter does what the DataGridView does in this stub, unlike XtraGrid, where
        /// this option makes Enter move to the next column.
        /// </summary>
        public bool EnterMoveNextColumn { get; set; }
    }

    public class GridOptionsSelection
    {
        /// <summary>
        /// Stored only: the DataGridView's own focus drawing is used in this stub, and
        /// FocusRectStyle and BorderStyle below are ignored as well, unlike XtraGrid, which applies
        /// them when drawing.
        /// </summary>
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; private set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class IndicatorObjectInfoArgs
    {
        public bool IsRowIndicator { get; internal set; }
        public string DisplayText { get; set; }
    }

    public class RowIndicatorCustomDrawEventArgs : EventArgs
    {
        public RowIndicatorCustomDrawEventArgs(int rowHandle) { RowHandle = rowHandle; Info = new IndicatorObjectInfoArgs { IsRowIndicator = true, DisplayText = "" }; }
        public int RowHandle { get; private set; }
        public IndicatorObjectInfoArgs Info { get; private set; }
    }

    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);

    /// <summary>The grid view: options, footer summaries, row indicator text and row styles.</summary>
    public class GridView : ColumnView
    {
        private int _indicatorWidth = 20;

        public event RowStyleEventHandler RowStyle;
        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;

        public GridView()
        {
            OptionsView = new GridOptionsView { View = this };
            OptionsBehavior = new GridOptionsBehavior { View = this };
        }

        public GridOptionsView OptionsView { get; private set; }
        public GridOptionsBehavior OptionsBehavior { get; private set; }
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public BorderStyles BorderStyle { get; set; }

        public int IndicatorWidth
        {
            get { return _indicatorWidth; }
            set { _indicatorWidth = value; if (Shown != null && GridControl.MainView == this && Shown.RowHeadersWidth != Math.Max(value, 4)) Shown.RowHeadersWidth = Math.Max(value, 4); }
        }

        internal override void ApplyOptions(DataGridView grid)
        {
            grid.ReadOnly = !OptionsBehavior.Editable;
            // Mono's DataGridView leaves the rows it had read-only when ReadOnly goes back to false.
            if (!grid.ReadOnly) foreach (DataGridViewRow r in grid.Rows) r.ReadOnly = false;
            grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            grid.RowHeadersWidth = Math.Max(_indicatorWidth, 4);
            foreach (DataGridViewColumn c in grid.Columns)
            {
                c.ReadOnly = !OptionsBehavior.Editable || !((GridColumn)c.Tag).Editable;
                c.SortMode = OptionsCustomization.AllowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>Shows the column summaries in the footer.</summary>
        internal override void ShowFooter()
        {
            if (GridControl == null || GridControl.MainView != this) return;
            Label footer = GridControl.Footer;
            footer.Visible = OptionsView.ShowFooter;
            if (!footer.Visible) return;
            footer.Text = string.Join("    ", VisibleColumns.Where(c => c.SummaryItem.SummaryType != SummaryItemType.None)
                .Select(c => c.Title + ": " + c.SummaryItem.Text()));
        }

        internal override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (RowStyle == null) return;
            RowStyleEventArgs style = new RowStyleEventArgs(e.RowIndex);
            RowStyle(this, style);
            if (style.Appearance.Options.UseForeColor) e.CellStyle.ForeColor = style.Appearance.ForeColor;
            if (style.Appearance.Options.UseBackColor) e.CellStyle.BackColor = style.Appearance.BackColor;
        }

        internal override void HookMore(DataGridView grid)
        {
            grid.RowPostPaint += (s, e) =>
            {
                if (GridControl.MainView != this || CustomDrawRowIndicator == null) return;
                RowIndicatorCustomDrawEventArgs draw = new RowIndicatorCustomDrawEventArgs(e.RowIndex);
                CustomDrawRowIndicator(this, draw);
                if (string.IsNullOrEmpty(draw.Info.DisplayText)) return;
                Rectangle header = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, grid.RowHeadersWidth, e.RowBounds.Height);
                TextRenderer.DrawText(e.Graphics, draw.Info.DisplayText, grid.Font, header, grid.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
            };
        }
    }
}
