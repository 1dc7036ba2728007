// Stand-in for the DevExpress XtraEditors controls the program uses, built on WinForms controls:
// only the members the program's code calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>An editor's settings; BeginInit/EndInit are what the designer code calls.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>A label.</summary>
    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }
    }

    /// <summary>A push button.</summary>
    public class SimpleButton : Button
    {
    }

    /// <summary>Base of the editors: a value (EditValue) shown in a control.</summary>
    public class BaseEdit : UserControl
    {
        private object _editValue;
        public event EventHandler EditValueChanged;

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
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A one-line text editor: its text is its EditValue.</summary>
    public class TextEdit : BaseEdit
    {
        protected readonly TextBox box = new TextBox();
        private readonly RepositoryItemTextEdit _properties;

        public TextEdit() : this(new RepositoryItemTextEdit()) { }

        protected TextEdit(RepositoryItemTextEdit properties)
        {
            _properties = properties;
            box.Dock = DockStyle.Fill;
            box.TextChanged += (s, e) => { base.EditValue = box.Text; OnTextChanged(e); };
            Controls.Add(box);
            Height = box.PreferredHeight;
        }

        public RepositoryItemTextEdit Properties { get { return _properties; } }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return box.Text; }
            set { box.Text = value ?? ""; }
        }

        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                base.EditValue = value;
                string s = value == null || value is DBNull ? "" : value.ToString();
                if (box.Text != s) box.Text = s;
            }
        }
    }
}
