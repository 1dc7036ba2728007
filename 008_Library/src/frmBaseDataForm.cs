using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Common;
using Core.Interfaces;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
namespace Library
{
    /// <summary>
    /// Base of the data forms: a strip of document buttons, a summary page (search panel and
    /// list) and a detail page (editors and grids), the edit state (_UpdateType) and the button
    /// rights.
    /// </summary>
    public class frmBaseDataForm : frmBaseChild
    {
        #region 按钮权限
        public const int BUTTON_ADD = 1;
        public const int BUTTON_DELETE = 2;
        public const int BUTTON_EDIT = 4;
        public const int BUTTON_APPROVAL = 8;
        public const int BUTTON_APPROVAL_REV = 16;
        public const int BUTTON_UNDO = 32;
        public const int BUTTON_CHANGE_VERSION = 64;
        public const int BUTTON_PRINT = 128;
        public const int BUTTON_EXPORT = 256;
        public const int BUTTON_SHOW_MODIFY_HISTORY = 512;
        public const int BUTTON_SHOW_VERSION_HISTORY = 1024;
        public const int BUTTON_VOID = 2048;
        public const int BUTTON_ALL = 4095;
        #endregion

        protected UpdateType _UpdateType = UpdateType.None;
        protected ButtonInfoCollection _buttons = new ButtonInfoCollection();
        /// <summary>False locks every data button of the form.</summary>
        protected bool _AllowDataOperate = true;
        /// <summary>The panel holding the detail editors.</summary>
        protected Control _DetailGroupControl;
        private int _FormAuthorities = BUTTON_ALL;

        protected ToolStrip tsButtons;
        protected PanelControl pnlSummary;
        protected XtraTabControl tcBusiness;
        protected XtraTabPage tpSummary;
        protected XtraTabPage tpDetail;
        protected PanelControl gcNavigator;
        protected LabelControl lblPrompt;
        protected PictureBox pictureBox1;

        public frmBaseDataForm()
        {
            tsButtons = new ToolStrip { Name = "tsButtons", GripStyle = ToolStripGripStyle.Hidden };
            pnlSummary = new PanelControl { Name = "pnlSummary", Dock = DockStyle.Fill };
            tcBusiness = new XtraTabControl { Name = "tcBusiness", Dock = DockStyle.Fill };
            tpSummary = new XtraTabPage { Name = "tpSummary", Text = "数据列表" };
            tpDetail = new XtraTabPage { Name = "tpDetail", Text = "明细资料" };
            gcNavigator = new PanelControl { Name = "gcNavigator", Dock = DockStyle.Top, Height = 26 };
            lblPrompt = new LabelControl { Name = "lblPrompt", Location = new Point(30, 6) };
            pictureBox1 = new PictureBox { Name = "pictureBox1", Location = new Point(4, 4), Size = new Size(20, 18) };
            tcBusiness.TabPages.Add(tpSummary);
            tcBusiness.TabPages.Add(tpDetail);
            pnlSummary.Controls.Add(tcBusiness);
            gcNavigator.Controls.Add(lblPrompt);
            gcNavigator.Controls.Add(pictureBox1);
            Controls.Add(pnlSummary);
            Controls.Add(gcNavigator);
            Controls.Add(tsButtons);
        }

        /// <summary>The rights of the signed-in user on this form (BUTTON_* values added up).</summary>
        public int FormAuthorities
        {
            get { return _FormAuthorities; }
            set { _FormAuthorities = value; }
        }

        /// <summary>True while a document is being added or edited.</summary>
        public bool DataChanged
        {
            get { return _UpdateType == UpdateType.Add || _UpdateType == UpdateType.Modify; }
        }

        public bool IsAddOrEditMode
        {
            get { return DataChanged; }
        }

        /// <summary>Adds a document button to the strip; pressing it runs action.</summary>
        protected IButtonInfo AddButton(string name, string caption, int authority, Action<IButtonInfo> action)
        {
            ButtonInfo button = new ButtonInfo(name, caption, authority, action);
            button.Item.Click += delegate { DoButtonClick(button); };
            tsButtons.Items.Add(button.Item);
            _buttons.Add(button);
            return button;
        }

        /// <summary>Runs a button's action; an error is shown and marks the button.</summary>
        private void DoButtonClick(ButtonInfo button)
        {
            button.ErrorOccurred = false;
            try
            {
                Cursor = Cursors.WaitCursor;
                button.Action(button);
            }
            catch (Exception ex)
            {
                button.ErrorOccurred = true;
                Msg.Warning(ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>Called by the form's Load: prepares the form for use.</summary>
        protected virtual void InitializeForm()
        {
        }

        /// <summary>True when the user holds the right (a BUTTON_* value).</summary>
        public virtual bool ButtonAuthorized(int authorityValue)
        {
            return (_FormAuthorities & authorityValue) == authorityValue;
        }

        /// <summary>Called when the edit state changes, after the buttons are set.</summary>
        protected virtual void ButtonStateChanged(UpdateType currentState)
        {
            SetDetailEditorsAccessable(_DetailGroupControl, DataChanged);
        }

        /// <summary>Enables or disables the editors inside panel (and inside its child panels).</summary>
        protected virtual void SetDetailEditorsAccessable(Control panel, bool value)
        {
            if (panel == null) return;
            foreach (Control control in panel.Controls)
            {
                if (control is BaseEdit)
                    control.Enabled = value;
                else if (!(control is GridControl))
                    SetDetailEditorsAccessable(control, value);
            }
        }

        /// <summary>Enables or disables the row buttons (custom navigator buttons) of a grid.</summary>
        protected void SetGridCustomButtonAccessable(GridControl grid, bool value)
        {
            if (grid == null) return;
            foreach (NavigatorCustomButton button in grid.EmbeddedNavigator.Buttons.CustomButtons)
                button.Enabled = value;
        }

        /// <summary>View mode: no document is being changed.</summary>
        protected virtual void SetViewMode()
        {
            ButtonStateChanged(_UpdateType);
        }

        /// <summary>Edit mode: a document is being added or changed.</summary>
        protected virtual void SetEditMode()
        {
            ButtonStateChanged(_UpdateType);
        }

        public virtual void DoAdd(IButtonInfo sender) { }
        public virtual void DoEdit(IButtonInfo sender) { }
        public virtual void DoSave(IButtonInfo sender) { }
        public virtual void DoUNDO(IButtonInfo sender) { }
        public virtual void DoDelete(IButtonInfo sender) { }

        /// <summary>
        /// Writes value into the field the editor is bound to and shows it; an editor without a
        /// binding just shows the value.
        /// </summary>
        protected void SetEditorBindingValue(Control editor, object value)
        {
            if (value == null) value = DBNull.Value;
            Binding binding = editor.DataBindings.Count > 0 ? editor.DataBindings[0] : null;
            DataTable table = binding == null ? null : binding.DataSource as DataTable;
            if (table != null && table.Rows.Count > 0)
            {
                DataRow row = (binding.BindingManagerBase != null && binding.BindingManagerBase.Position >= 0)
                    ? ((DataRowView)binding.BindingManagerBase.Current).Row : table.Rows[0];
                row[binding.BindingMemberInfo.BindingField] = value;
                if (binding.BindingManagerBase != null) binding.BindingManagerBase.EndCurrentEdit();
                binding.ReadValue();
            }
            else if (editor is BaseEdit)
                (editor as BaseEdit).EditValue = value;
        }

        /// <summary>
        /// Commits what the user is still typing: the active editor's value goes to its field and
        /// the open grid cells to their rows.
        /// </summary>
        protected void UpdateLastControl()
        {
            Validate();
            // Mono's Validate does nothing: the editor with the focus is validated as leaving it is.
            Control focused = this;
            while (focused is ContainerControl && (focused as ContainerControl).ActiveControl != null) focused = (focused as ContainerControl).ActiveControl;
            while (focused != null && !(focused is BaseEdit)) focused = focused.Parent;
            if (focused != null) (focused as BaseEdit).DoValidate();
            if (_DetailGroupControl != null) CommitEditors(_DetailGroupControl);
        }

        private void CommitEditors(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is GridControl)
                {
                    GridView view = (control as GridControl).MainView as GridView;
                    if (view != null)
                    {
                        view.PostEditor();
                        view.UpdateCurrentRow();
                    }
                    continue;
                }
                foreach (Binding binding in control.DataBindings)
                {
                    binding.WriteValue();
                    if (binding.BindingManagerBase != null) binding.BindingManagerBase.EndCurrentEdit();
                }
                CommitEditors(control);
            }
        }

        /// <summary>The navigator of the summary list (frmRetailReceipt sets its buttons).</summary>
        protected ControlNavigator controlNavigatorSummary = new ControlNavigator { Name = "controlNavigatorSummary" };
    }
}
