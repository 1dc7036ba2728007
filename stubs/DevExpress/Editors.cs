// Stand-in for the DevExpress XtraEditors controls the program uses, built on WinForms controls:
// only the members the program's code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder }

    public enum ButtonPredefines { Ellipsis, Combo }

    public enum TextEditStyles { Standard, DisableTextEditor }

    /// <summary>A button shown at the right of a ButtonEdit.</summary>
    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
        internal event EventHandler Changed;
        public new void AddRange(IEnumerable<EditorButton> buttons) { base.AddRange(buttons); Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; private set; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    /// <summary>A column of a LookUpEdit's drop-down list.</summary>
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption) : this(fieldName, 0, caption) { }
        public LookUpColumnInfo(string fieldName, int width, string caption) { FieldName = fieldName; Width = width; Caption = caption; }
        public string FieldName { get; set; }
        public int Width { get; set; }
        public string Caption { get; set; }
    }

    public class LookUpColumnInfoCollection : List<LookUpColumnInfo>
    {
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>An editor's settings, shared by a stand-alone editor (its Properties) or by a grid
    /// column (ColumnEdit). Changed tells the editors showing it to apply the settings again.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool _readOnly;
        internal event EventHandler Changed;
        public event CancelEventHandler Validating;
        public event EventHandler EditValueChanged;

        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool ReadOnly { get { return _readOnly; } set { _readOnly = value; OnChanged(); } }

        public void BeginInit() { }
        public void EndInit() { OnChanged(); }

        protected void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

        /// <summary>Makes an editor of this kind, as the grid does for a cell.</summary>
        internal virtual BaseEdit CreateEditor() { return new TextEdit(); }

        internal void RaiseValidating(object editor, CancelEventArgs e) { Validating?.Invoke(editor, e); }
        internal void RaiseEditValueChanged(object editor) { EditValueChanged?.Invoke(editor, EventArgs.Empty); }

        /// <summary>The text a cell or editor shows for a value.</summary>
        internal virtual string GetDisplayText(object value)
        {
            // A null value shows as empty text here for every item except the look-up, so a text
            // edit's NullText is never shown, unlike DevExpress, which shows NullText when the
            // value is null.
            return value == null || value is DBNull ? "" : value.ToString();
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private string _nullText = "";
        public string NullText { get { return _nullText; } set { _nullText = value ?? ""; OnChanged(); } }
        public TextEditStyles TextEditStyle { get; set; }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        internal override BaseEdit CreateEditor() { return new MemoEdit(); }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit() { Buttons.Changed += (s, e) => OnChanged(); }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public event ButtonPressedEventHandler ButtonClick;
        internal void RaiseButtonClick(object editor, ButtonPressedEventArgs e) { ButtonClick?.Invoke(editor, e); }
        internal override BaseEdit CreateEditor() { return new ButtonEdit(); }
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemButtonEdit VistaTimeProperties { get; } = new RepositoryItemButtonEdit();
        internal override BaseEdit CreateEditor() { return new DateEdit(); }
        internal override string GetDisplayText(object value)
        {
            // Dates always show as yyyy-MM-dd in this stub, unlike DevExpress, whose default
            // display follows the current culture's short date pattern.
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd");
            return base.GetDisplayText(value);
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public bool AutoComplete { get; set; } = true;
    }

    /// <summary>A value (ValueMember) picked from the rows of DataSource and shown by its
    /// DisplayMember.</summary>
    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
        private object _dataSource;
        private string _displayMember = "", _valueMember = "";

        public object DataSource { get { return _dataSource; } set { _dataSource = value; OnChanged(); } }
        public string DisplayMember { get { return _displayMember; } set { _displayMember = value ?? ""; OnChanged(); } }
        public string ValueMember { get { return _valueMember; } set { _valueMember = value ?? ""; OnChanged(); } }
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public int PopupWidth { get; set; }
        /// <summary>
        /// AutoComplete is stored but never read in this stub, so typing does not complete to a
        /// matching row as it does in a DevExpress LookUpEdit.
        /// </summary>
        public bool AutoComplete { get; set; } = true;

        internal override BaseEdit CreateEditor() { return new LookUpEdit(); }

        /// <summary>The rows of DataSource (a DataTable, DataView or list of DataRowView).</summary>
        internal IEnumerable<object> Rows()
        {
            object source = _dataSource is IListSource ? ((IListSource)_dataSource).GetList() : _dataSource;
            if (source is IEnumerable) foreach (object row in (IEnumerable)source) yield return row;
        }

        internal static object Field(object row, string member)
        {
            if (string.IsNullOrEmpty(member)) return row;
            if (row is DataRowView) return ((DataRowView)row).Row.Table.Columns.Contains(member) ? ((DataRowView)row)[member] : null;
            if (row is DataRow) return ((DataRow)row).Table.Columns.Contains(member) ? ((DataRow)row)[member] : null;
            PropertyDescriptor p = TypeDescriptor.GetProperties(row)[member];
            return p == null ? null : p.GetValue(row);
        }

        internal object ValueOf(object row) { return Field(row, _valueMember); }
        internal string DisplayOf(object row) { return Convert.ToString(Field(row, _displayMember == "" ? _valueMember : _displayMember)); }

        internal override string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return NullText;
            foreach (object row in Rows())
                if (Equals(Convert.ToString(ValueOf(row)), Convert.ToString(value))) return DisplayOf(row);
            return value.ToString();
        }

        /// <summary>The value whose row shows the text (or whose value is the text); null if none.</summary>
        internal object ParseText(string text)
        {
            foreach (object row in Rows())
                if (DisplayOf(row) == text) return ValueOf(row);
            foreach (object row in Rows())
                if (Convert.ToString(ValueOf(row)) == text) return ValueOf(row);
            return null;
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string _caption = "";
        public string Caption { get { return _caption; } set { _caption = value ?? ""; OnChanged(); } }
        internal override BaseEdit CreateEditor() { return new CheckEdit(); }
    }
}

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopCenter, MiddleBottom }

    /// <summary>A label.</summary>
    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    /// <summary>A push button; ImageLocation places its image against the text.</summary>
    public class SimpleButton : Button
    {
        private ImageLocation _imageLocation;
        public ImageLocation ImageLocation
        {
            get { return _imageLocation; }
            set
            {
                _imageLocation = value;
                TextImageRelation = value == ImageLocation.TopCenter ? TextImageRelation.ImageAboveText
                    : value == ImageLocation.MiddleBottom ? TextImageRelation.TextAboveImage : TextImageRelation.ImageBeforeText;
            }
        }
    }

    /// <summary>A panel; Appearance.BackColor sets its color.</summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl() { Appearance.Changed += (s, e) => Appearance.ApplyTo(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A list of items with images from ImageList.</summary>
    public class ImageListBoxControl : ListBox, ISupportInitialize
    {
        /// <summary>
        /// ImageList and HotTrackItems are stored but never used, so items show as plain text with
        /// no hover highlight, unlike DevExpress, which draws each item's image and highlights the
        /// item under the mouse.
        /// </summary>
        public ImageList ImageList { get; set; }
        public bool HotTrackItems { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Base of the editors: a value (EditValue) shown in a control, with its settings in
    /// Properties. EditValueChanged lets WinForms bindings on "EditValue" follow it.</summary>
    public class BaseEdit : UserControl
    {
        private object _editValue;
        private readonly RepositoryItem _properties;
        public event EventHandler EditValueChanged;

        protected BaseEdit(RepositoryItem properties)
        {
            _properties = properties;
            properties.Changed += (s, e) => ApplyProperties();
            properties.Appearance.Changed += (s, e) => properties.Appearance.ApplyTo(this);
        }

        internal RepositoryItem Item { get { return _properties; } }

        [Bindable(true)]
        public virtual object EditValue
        {
            get { return _editValue; }
            set
            {
                if (Equals(_editValue, value)) return;
                _editValue = value;
                OnEditValueChanged();
            }
        }

        protected virtual void OnEditValueChanged()
        {
            _properties.RaiseEditValueChanged(this);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Shows the current settings of Properties.</summary>
        protected virtual void ApplyProperties() { }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (!e.Cancel) _properties.RaiseValidating(this, e);
        }

        /// <summary>Validates the editor as leaving it does; false if that is cancelled.</summary>
        public bool DoValidate()
        {
            CancelEventArgs e = new CancelEventArgs();
            OnValidating(e);
            if (!e.Cancel) OnValidated(EventArgs.Empty);
            return !e.Cancel;
        }
    }

    /// <summary>A one-line text editor: its text is its EditValue.</summary>
    public class TextEdit : BaseEdit
    {
        protected readonly TextBox box = new TextBox();
        private bool _showing;

        public TextEdit() : this(new RepositoryItemTextEdit()) { }

        protected TextEdit(RepositoryItemTextEdit properties) : base(properties)
        {
            box.Dock = DockStyle.Fill;
            box.TextChanged += (s, e) => { if (!_showing) OnBoxTextChanged(); OnTextChanged(e); };
            Controls.Add(box);
            Height = box.PreferredHeight;
        }

        public RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)Item; } }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return box.Text; }
            set { box.Text = value ?? ""; }
        }

        public override object EditValue
        {
            get { return base.EditValue; }
            set { base.EditValue = value; ShowValue(); }
        }

        /// <summary>Typing sets EditValue to the text; editors that pick a value parse it on
        /// validation instead.</summary>
        protected virtual void OnBoxTextChanged() { base.EditValue = box.Text; }

        protected void ShowValue()
        {
            string s = Item.GetDisplayText(EditValue);
            if (box.Text == s) return;
            _showing = true;
            try { box.Text = s; } finally { _showing = false; }
        }

        protected override void ApplyProperties()
        {
            box.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle == TextEditStyles.DisableTextEditor;
            ShowValue();
        }
    }

    /// <summary>A multi-line text editor.</summary>
    public class MemoEdit : TextEdit
    {
        public MemoEdit() : base(new RepositoryItemMemoEdit())
        {
            box.Multiline = true;
            box.ScrollBars = ScrollBars.Vertical;
        }
        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)Item; } }
    }

    /// <summary>A text editor with buttons (Properties.Buttons) that raise ButtonClick.</summary>
    public class ButtonEdit : TextEdit
    {
        private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel();

        public ButtonEdit() : this(new RepositoryItemButtonEdit()) { }

        protected ButtonEdit(RepositoryItemButtonEdit properties) : base(properties)
        {
            buttonPanel.Dock = DockStyle.Right;
            buttonPanel.AutoSize = true;
            buttonPanel.WrapContents = false;
            buttonPanel.Margin = buttonPanel.Padding = Padding.Empty;
            Controls.Add(buttonPanel);
            ApplyProperties();
            box.KeyDown += (s, e) => { if (e.KeyCode == Keys.F4 && Properties.Buttons.Count > 0) PerformClick(Properties.Buttons[0]); };
        }

        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)Item; } }

        public event ButtonPressedEventHandler ButtonClick
        {
            add { Properties.ButtonClick += value; }
            remove { Properties.ButtonClick -= value; }
        }

        /// <summary>What pressing an editor button does: raises ButtonClick.</summary>
        public virtual void PerformClick(EditorButton button)
        {
            Properties.RaiseButtonClick(this, new ButtonPressedEventArgs(button));
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            buttonPanel.Controls.Clear();
            List<EditorButton> buttons = new List<EditorButton>(Properties.Buttons);
            // A drop-down editor always has its drop-down button.
            if (buttons.Count == 0 && (this is DateEdit || this is LookUpEdit)) buttons.Add(new EditorButton(ButtonPredefines.Combo));
            foreach (EditorButton editorButton in buttons)
            {
                EditorButton b = editorButton;
                Button button = new Button { Text = b.Kind == ButtonPredefines.Combo ? "v" : "...", Width = 22, Height = box.PreferredHeight, Margin = Padding.Empty, TabStop = false };
                button.Click += (s, e) => { if (Enabled && !Properties.ReadOnly) PerformClick(b); };
                buttonPanel.Controls.Add(button);
            }
        }

        /// <summary>Shows a drop-down control under the editor, sized in the drop-down's font, which it is drawn in.</summary>
        protected ToolStripDropDown ShowPopup(Control content)
        {
            ToolStripDropDown drop = new PopupDropDown { Padding = Padding.Empty };
            content.Font = drop.Font;
            drop.Items.Add(new ToolStripControlHost(content) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = content.Size });
            drop.Show(this, new Point(0, Height));
            return drop;
        }

        /// <summary>A drop-down that gives the keyboard back to the form when it closes: Mono's keeps
        /// the keys after Close() and lets them go only when it is dismissed, as by Escape.</summary>
        private class PopupDropDown : ToolStripDropDown
        {
            protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
            {
                base.OnClosed(e);
                ProcessDialogKey(Keys.Escape);
            }
        }
    }

    /// <summary>A date editor: EditValue is a DateTime (or null); the button opens a calendar.</summary>
    public class DateEdit : ButtonEdit
    {
        public DateEdit() : base(new RepositoryItemDateEdit()) { }

        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)Item; } }

        public DateTime DateTime
        {
            get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
            set { EditValue = value; }
        }

        protected override void OnBoxTextChanged() { }

        protected override void OnValidating(CancelEventArgs e)
        {
            DateTime date;
            if (box.Text.Trim() == "") EditValue = null;
            else if (DateTime.TryParse(box.Text, out date)) EditValue = date;
            ShowValue();
            base.OnValidating(e);
        }

        public override void PerformClick(EditorButton button)
        {
            MonthCalendar calendar = new MonthCalendar { MaxSelectionCount = 1 };
            if (EditValue is DateTime) calendar.SetDate((DateTime)EditValue);
            ToolStripDropDown drop = null;
            calendar.DateSelected += (s, e) => { EditValue = e.Start.Date; drop.Close(); };
            drop = ShowPopup(calendar);
        }
    }

    /// <summary>An editor whose EditValue is a ValueMember value of Properties.DataSource and which
    /// shows that row's DisplayMember; the button opens the list of rows.</summary>
    public class LookUpEdit : ButtonEdit
    {
        public LookUpEdit() : this(new RepositoryItemLookUpEdit()) { }

        protected LookUpEdit(RepositoryItemLookUpEdit properties) : base(properties) { }

        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)Item; } }

        protected override void OnBoxTextChanged() { }

        protected override void OnValidating(CancelEventArgs e)
        {
            EditValue = box.Text == "" ? null : Properties.ParseText(box.Text) ?? EditValue;
            ShowValue();
            base.OnValidating(e);
        }

        public override void PerformClick(EditorButton button)
        {
            ListBox list = new ListBox { Width = Math.Max(Width, Properties.PopupWidth), Height = 150 };
            List<object> values = new List<object>();
            foreach (object row in Properties.Rows())
            {
                // The drop-down lists only each row's display text and ignores Properties.Columns,
                // unlike DevExpress, whose LookUpEdit popup shows the listed columns with their
                // captions.
                list.Items.Add(Properties.DisplayOf(row));
                values.Add(Properties.ValueOf(row));
            }
            ToolStripDropDown drop = null;
            list.Click += (s, e) =>
            {
                if (list.SelectedIndex >= 0) EditValue = values[list.SelectedIndex];
                drop.Close();
            };
            drop = ShowPopup(list);
        }
    }

    /// <summary>A check box: EditValue is its Checked state.</summary>
    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox check = new CheckBox();
        private bool _setting;

        public CheckEdit() : base(new RepositoryItemCheckEdit())
        {
            check.Dock = DockStyle.Fill;
            check.CheckedChanged += (s, e) => { if (!_setting) base.EditValue = check.Checked; };
            Controls.Add(check);
            Height = 20;
            base.EditValue = false;
        }

        public RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)Item; } }

        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                base.EditValue = value;
                _setting = true;
                try { check.Checked = value is bool ? (bool)value : value != null && (value.ToString() == "1" || value.ToString().ToLower() == "true"); }
                finally { _setting = false; }
            }
        }

        protected override void ApplyProperties()
        {
            check.Text = Properties.Caption;
            check.AutoCheck = !Properties.ReadOnly;
        }
    }
}
