using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Common;
using Core.BLL_Base;
using Core.Interfaces;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
namespace Library
{
    /// <summary>
    /// Base of the data dictionary forms: the table's records in a list (summary page) and the
    /// focused one in editors (detail page), with 新增, 修改, 删除, 保存 and 取消. The form assigns
    /// its business object (_BLL) and names its fields with AddField, the code (the key) first.
    /// A new record's code must be filled in and not used yet; the code of a stored one stays.
    /// </summary>
    public class frmBaseDataDictionary : frmBaseDataForm
    {
        protected bllBaseDataDict _BLL;
        protected GridControl gcSummary;
        protected GridView gvSummary;
        protected PanelControl pcEdit;
        private BaseEdit _KeyEditor;

        public frmBaseDataDictionary()
        {
            gvSummary = new GridView { Name = "gvSummary" };
            gvSummary.OptionsBehavior.Editable = false;
            gcSummary = new GridControl { Name = "gcSummary", Dock = DockStyle.Fill, MainView = gvSummary };
            pcEdit = new PanelControl { Name = "pcEdit", Dock = DockStyle.Fill };
            tpSummary.Controls.Add(gcSummary);
            tpDetail.Controls.Add(pcEdit);
            _DetailGroupControl = pcEdit;
            AddButton("btnAdd", "新增", BUTTON_ADD, DoAdd);
            AddButton("btnEdit", "修改", BUTTON_EDIT, DoEdit);
            AddButton("btnDelete", "删除", BUTTON_DELETE, DoDelete);
            AddButton("btnSave", "保存", 0, DoSave);
            AddButton("btnUNDO", "取消", 0, DoUNDO);
            gvSummary.FocusedRowChanged += delegate { if (!DataChanged) ShowFocusedRow(); };
            gvSummary.DoubleClick += delegate { if (FocusedRow != null) tcBusiness.SelectedTabPage = tpDetail; };
            Load += delegate { InitializeForm(); };
            ClientSize = new Size(800, 500);
        }

        /// <summary>
        /// Adds a field: a list column and, on the detail page, its caption and editor (a check box
        /// when check is set). The first field added is the code.
        /// </summary>
        protected void AddField(string fieldName, string caption, bool check = false)
        {
            int index = gvSummary.Columns.Count;
            gvSummary.Columns.Add(new GridColumn { Name = "col" + fieldName, FieldName = fieldName, Caption = caption, VisibleIndex = index });
            pcEdit.Controls.Add(new LabelControl { Text = caption, Location = new Point(20, 24 + 30 * index), AutoSize = true });
            BaseEdit editor = check ? (BaseEdit)new CheckEdit() : new TextEdit();
            editor.Name = "txt" + fieldName;
            editor.Tag = fieldName;
            editor.Location = new Point(120, 20 + 30 * index);
            editor.Size = new Size(300, 21);
            pcEdit.Controls.Add(editor);
            if (_KeyEditor == null) _KeyEditor = editor;
        }

        /// <summary>Lists the records and shows the first in view mode.</summary>
        protected override void InitializeForm()
        {
            base.InitializeForm();
            _UpdateType = UpdateType.None;
            ShowSummary(null);
            tcBusiness.SelectedTabPage = tpSummary;
        }

        private DataRow FocusedRow
        {
            get { return gvSummary.GetDataRow(gvSummary.FocusedRowHandle); }
        }

        /// <summary>Lists the records again, focused on the one with the code (or the first).</summary>
        private void ShowSummary(string keyValue)
        {
            gcSummary.DataSource = _BLL.GetSummaryData(true);
            for (int i = 0; i < gvSummary.RowCount; i++)
                if (ConvertEx.ToString(gvSummary.GetRowCellValue(i, _BLL.KeyFieldName)) == keyValue) gvSummary.FocusedRowHandle = i;
            ShowFocusedRow();
        }

        /// <summary>Shows the focused record (or nothing) in the editors, read-only.</summary>
        private void ShowFocusedRow()
        {
            _BLL.CreateDataBinder(FocusedRow);
            BindEditors();
            SetViewMode();
        }

        private void BindEditors()
        {
            foreach (Control control in pcEdit.Controls)
            {
                if (control is CheckEdit) DataBinder.BindingCheckEdit(control, _BLL.DataBinder, (string)control.Tag);
                else if (control is BaseEdit) DataBinder.BindingTextEdit(control, _BLL.DataBinder, (string)control.Tag);
            }
        }

        #region 按钮状态
        protected override void SetViewMode()
        {
            SetButtons(false);
            base.SetViewMode();
        }

        protected override void SetEditMode()
        {
            SetButtons(true);
            base.SetEditMode();
        }

        /// <summary>Editing: only 保存 and 取消. Viewing: 新增, and 修改 and 删除 for a focused record.</summary>
        private void SetButtons(bool editing)
        {
            foreach (IButtonInfo button in _buttons)
            {
                bool value = button.Name == "btnSave" || button.Name == "btnUNDO" ? editing
                    : !editing && (button.Name == "btnAdd" || FocusedRow != null);
                button.Enable = value && _AllowDataOperate && ButtonAuthorized(button.ButtonType);
            }
        }

        /// <summary>The code can be typed only for a new record.</summary>
        protected override void ButtonStateChanged(UpdateType currentState)
        {
            base.ButtonStateChanged(currentState);
            if (_KeyEditor != null) _KeyEditor.Enabled = currentState == UpdateType.Add;
        }
        #endregion

        #region 新增、修改、删除、保存、取消
        public override void DoAdd(IButtonInfo sender)
        {
            _BLL.CreateDataBinder(null);
            BindEditors();
            _UpdateType = UpdateType.Add;
            SetEditMode();
            tcBusiness.SelectedTabPage = tpDetail;
            _KeyEditor.Focus();
        }

        public override void DoEdit(IButtonInfo sender)
        {
            if (FocusedRow == null) throw new Exception("请选择一条记录!");
            ShowFocusedRow();
            _UpdateType = UpdateType.Modify;
            SetEditMode();
            tcBusiness.SelectedTabPage = tpDetail;
        }

        public override void DoDelete(IButtonInfo sender)
        {
            if (FocusedRow == null) throw new Exception("请选择一条记录!");
            string keyValue = ConvertEx.ToString(FocusedRow[_BLL.KeyFieldName]);
            if (!Msg.AskQuestion("确定要删除" + keyValue + "吗?")) return;
            _BLL.Delete(keyValue);
            DataDictCache.RefreshCache(_BLL.SummaryTable.TableName, Text);
            ShowSummary(null);
        }

        /// <summary>
        /// Saves the record; an empty code, or a new record's code that is already used, is refused
        /// with a warning and the record stays in edit mode.
        /// </summary>
        public override void DoSave(IButtonInfo sender)
        {
            UpdateLastControl();
            string keyValue = ConvertEx.ToString(_BLL.DataBindRow[_BLL.KeyFieldName]).Trim();
            string refused = keyValue == "" ? "编号不能为空!"
                : _UpdateType == UpdateType.Add && _BLL.CheckNoExists(keyValue) ? "编号" + keyValue + "已经存在!" : null;
            if (refused != null)
            {
                Msg.Warning(refused);
                if (sender != null) sender.ErrorOccurred = true;
                _KeyEditor.Focus();
                return;
            }
            _BLL.DataBindRow[_BLL.KeyFieldName] = keyValue;
            _BLL.Update(_UpdateType);
            DataDictCache.RefreshCache(_BLL.SummaryTable.TableName, Text);
            _UpdateType = UpdateType.None;
            ShowSummary(keyValue);
        }

        /// <summary>Drops the changes and shows the focused record again.</summary>
        public override void DoUNDO(IButtonInfo sender)
        {
            _UpdateType = UpdateType.None;
            ShowFocusedRow();
        }
        #endregion
    }
}
