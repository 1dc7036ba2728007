using System;
using System.Data;
using System.Windows.Forms;
using Common;
using Core.BLL_Base;
using Core.Interfaces;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
namespace Library
{
    /// <summary>
    /// Base of the business document forms. The form assigns its business object (_BLL), its
    /// summary view (_SummaryView) and its detail panel (_DetailGroupControl) and binds its own
    /// editors and grids; this class runs the document buttons: 新增, 修改, 删除, 保存, 取消, 审核,
    /// 取消审核, 变更, 修改历史, 版本历史.
    /// </summary>
    public class frmBaseBusinessForm : frmBaseDataForm
    {
        protected bllBaseBusiness _BLL;
        protected GridView _SummaryView;

        public frmBaseBusinessForm()
        {
            AddButton("btnAdd", "新增", BUTTON_ADD, DoAdd);
            AddButton("btnEdit", "修改", BUTTON_EDIT, DoEdit);
            AddButton("btnDelete", "删除", BUTTON_DELETE, DoDelete);
            AddButton("btnSave", "保存", 0, DoSave);
            AddButton("btnUNDO", "取消", 0, DoUNDO);
            AddButton("btnApproval", "审核", BUTTON_APPROVAL, DoApproval);
            AddButton("btnApprovalRev", "取消审核", BUTTON_APPROVAL_REV, DoApprovalRev);
            AddButton("btnChangeVersion", "变更", BUTTON_CHANGE_VERSION, DoChangeVersion);
            AddButton("btnShowModifyHistory", "修改历史", BUTTON_SHOW_MODIFY_HISTORY, DoShowModifyHistory);
            AddButton("btnShowVersionHistory", "版本历史", BUTTON_SHOW_VERSION_HISTORY, DoShowVersionHistory);
        }

        /// <summary>
        /// Hooks the summary list (double-click, row change), the detail grids (row change, row
        /// buttons) and the search panel's 查询/清空 buttons, lists the documents and shows the
        /// summary page in view mode.
        /// </summary>
        protected override void InitializeForm()
        {
            base.InitializeForm();
            if (_SummaryView != null)
            {
                _SummaryView.DoubleClick += OnGridViewDoubleClick;
                _SummaryView.FocusedRowChanged += delegate { if (!DataChanged) SetViewMode(); };
            }
            if (_DetailGroupControl != null) HookDetailGrids(_DetailGroupControl);
            Control[] found = Controls.Find("btnQuery", true);
            if (found.Length > 0) found[0].Click += delegate { DoSearchSummary(); SetViewMode(); };
            found = Controls.Find("btnEmpty", true);
            if (found.Length > 0) found[0].Click += delegate { ClearEditors(found[0].Parent); };
            found = Controls.Find("txtSalesman", true);
            if (found.Length > 0) SetLookUp(DataDictCache.Cache.Person, (LookUpEdit)found[0]);

            _UpdateType = UpdateType.None;
            if (_BLL != null) DoSearchSummary();
            SetViewMode();
            ShowSummaryPage(true);
        }

        private void HookDetailGrids(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                GridControl grid = control as GridControl;
                if (grid == null)
                {
                    HookDetailGrids(control);
                    continue;
                }
                GridView view = grid.MainView as GridView;
                if (view == null) continue;
                view.FocusedRowChanged += delegate { gvDetailFocusedRowChanged(); };
                grid.EmbeddedNavigator.ButtonClick += delegate(object sender, NavigatorButtonClickEventArgs e)
                {
                    int index = grid.EmbeddedNavigator.Buttons.CustomButtons.IndexOf(e.Button as NavigatorCustomButton);
                    if (index < 0 || !DataChanged) return;
                    e.Handled = true;
                    if (index <= 1) CreateOneDetail(view, index);
                    else if (view.FocusedRowHandle >= 0) view.GetDataRow(view.FocusedRowHandle).Delete();
                    grid.RefreshDataSource();
                };
            }
        }

        /// <summary>Lists a dictionary table in the look-up editors: the code (its first column) is
        /// the value, the name (its second) is shown.</summary>
        protected static void SetLookUp(DataTable table, params LookUpEdit[] edits)
        {
            foreach (LookUpEdit edit in edits)
            {
                edit.Properties.ValueMember = table.Columns[0].ColumnName;
                edit.Properties.DisplayMember = table.Columns[1].ColumnName;
                edit.Properties.DataSource = table;
            }
        }

        private static void ClearEditors(Control parent)
        {
            foreach (Control control in parent.Controls)
                if (control is BaseEdit) (control as BaseEdit).EditValue = null;
        }

        #region 页面与数据
        public void ShowSummaryPage(bool value)
        {
            if (value) tcBusiness.SelectedTabPage = tpSummary;
        }

        public void ShowDetailPage(bool value)
        {
            if (value) tcBusiness.SelectedTabPage = tpDetail;
        }

        /// <summary>True when the summary list has a focused document.</summary>
        protected bool HasData()
        {
            return _SummaryView != null && _SummaryView.RowCount > 0 && _SummaryView.FocusedRowHandle >= 0;
        }

        /// <summary>Stops the action when no document is focused in the summary list.</summary>
        protected void AssertFocusedRow()
        {
            if (!HasData()) throw new Exception("请选择一张单据!");
        }

        /// <summary>The focused summary row's value of field, as text.</summary>
        protected string GetSummaryFieldValue(string fieldName)
        {
            if (!HasData()) return string.Empty;
            return ConvertEx.ToString(_SummaryView.GetDataRow(_SummaryView.FocusedRowHandle)[fieldName]);
        }

        private DataRow FocusedSummaryRow
        {
            get { return HasData() ? _SummaryView.GetDataRow(_SummaryView.FocusedRowHandle) : null; }
        }

        /// <summary>Lists the documents in the summary grid.</summary>
        protected virtual void DoBindingSummaryGrid(DataTable dataSource)
        {
            if (_SummaryView != null) _SummaryView.GridControl.DataSource = dataSource;
        }

        /// <summary>
        /// Copies a saved document's header into the summary list: its row is updated, or added
        /// when the list does not have it yet.
        /// </summary>
        protected void UpdateSummaryRow(DataRow source)
        {
            if (source == null || _SummaryView == null) return;
            DataTable summary = _SummaryView.GridControl.DataSource as DataTable;
            if (summary == null)
            {
                summary = source.Table.Clone();
                DoBindingSummaryGrid(summary);
            }
            string key = ConvertEx.ToString(source[_BLL.KeyFieldName]);
            DataRow target = null;
            foreach (DataRow row in summary.Rows)
                if (row.RowState != DataRowState.Deleted && ConvertEx.ToString(row[_BLL.KeyFieldName]) == key) target = row;
            if (target == null) target = summary.NewRow();
            foreach (DataColumn column in summary.Columns)
                if (source.Table.Columns.Contains(column.ColumnName) && !column.ReadOnly)
                    target[column] = source[column.ColumnName];
            if (target.RowState == DataRowState.Detached) summary.Rows.Add(target);
            summary.AcceptChanges();
            _SummaryView.GridControl.RefreshDataSource();
        }

        protected virtual void DoBindingSummaryEditor(DataTable dataSource) { }
        protected virtual void DoBindingDetailGrid(DataSet dataSource) { }
        /// <summary>Searches the documents for the summary list; true when some were found.</summary>
        protected virtual bool DoSearchSummary() { return false; }
        /// <summary>Adds (buttonIndex 0) or inserts (1) a line in the detail grid.</summary>
        protected virtual void CreateOneDetail(GridView gridView, int buttonIndex) { }
        /// <summary>Sets the amounts of a new document's header to zero.</summary>
        protected virtual void SetSummaryRowZero(DataRow summaryRow) { }
        /// <summary>Called when the focused line of a detail grid changes.</summary>
        protected virtual void gvDetailFocusedRowChanged() { }

        protected virtual void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            if (HasData()) DoViewContent(_buttons.GetButtonByName("btnEdit"));
        }

        /// <summary>Loads the focused document and shows it on the detail page.</summary>
        public virtual void DoViewContent(IButtonInfo sender)
        {
            AssertFocusedRow();
            DataSet data = _BLL.GetBusinessByKey(GetSummaryFieldValue(_BLL.KeyFieldName), true);
            DoBindingSummaryEditor(_BLL.DataBinder);
            DoBindingDetailGrid(data);
            ShowDetailPage(true);
        }
        #endregion

        #region 按钮状态
        /// <summary>
        /// View mode: 新增 always; 修改, 删除 and 审核 for an unapproved document; 取消审核 and 变更
        /// for an approved one; the histories for any focused document. 保存 and 取消 are off.
        /// </summary>
        protected override void SetViewMode()
        {
            DataRow row = FocusedSummaryRow;
            bool approved = row != null && _BLL != null && _BLL.IsApproved(row);
            SetButton("btnAdd", true);
            SetButton("btnEdit", row != null && !approved);
            SetButton("btnDelete", row != null && !approved);
            SetButton("btnSave", false);
            SetButton("btnUNDO", false);
            SetButton("btnApproval", row != null && !approved);
            SetButton("btnApprovalRev", row != null && approved);
            SetButton("btnChangeVersion", row != null && approved);
            SetButton("btnShowModifyHistory", row != null);
            SetButton("btnShowVersionHistory", row != null);
            base.SetViewMode();
        }

        /// <summary>Edit mode: only 保存 and 取消.</summary>
        protected override void SetEditMode()
        {
            foreach (IButtonInfo button in _buttons) button.Enable = false;
            SetButton("btnSave", true);
            SetButton("btnUNDO", true);
            base.SetEditMode();
        }

        private void SetButton(string name, bool value)
        {
            IButtonInfo button = _buttons.GetButtonByName(name);
            if (button != null) button.Enable = value && _AllowDataOperate && ButtonAuthorized(button.ButtonType);
        }
        #endregion

        #region 新增、修改、保存、删除、取消
        /// <summary>Starts a new document: an empty header with its defaults, bound to the editors.</summary>
        public override void DoAdd(IButtonInfo sender)
        {
            _BLL.GetBusinessByKey("-", true);
            _BLL.NewBusiness();
            SetSummaryRowZero(_BLL.DataBindRow);
            DoBindingSummaryEditor(_BLL.DataBinder);
            DoBindingDetailGrid(_BLL.CurrentBusiness);
            _UpdateType = UpdateType.Add;
            SetEditMode();
            ShowDetailPage(true);
        }

        /// <summary>Opens the focused document for editing; an approved one can't be changed.</summary>
        public override void DoEdit(IButtonInfo sender)
        {
            AssertFocusedRow();
            if (_BLL.IsApproved(FocusedSummaryRow))
            {
                Msg.Warning("单据已经审核，不能修改！");
                if (sender != null) sender.ErrorOccurred = true;
                return;
            }
            DoViewContent(sender);
            _UpdateType = UpdateType.Modify;
            SetEditMode();
        }

        /// <summary>Called by the form after a successful save: back to view mode.</summary>
        public override void DoSave(IButtonInfo sender)
        {
            _UpdateType = UpdateType.None;
            SetViewMode();
        }

        /// <summary>Drops the changes: a new document is discarded, a changed one is loaded again.</summary>
        public override void DoUNDO(IButtonInfo sender)
        {
            UpdateType state = _UpdateType;
            _UpdateType = UpdateType.None;
            _BLL.OnChangeVersion = false;
            if (state == UpdateType.Modify && HasData())
                DoViewContent(sender);
            else
                ShowSummaryPage(true);
            SetViewMode();
        }

        /// <summary>Deletes the focused document after asking; an approved one can't be deleted.</summary>
        public override void DoDelete(IButtonInfo sender)
        {
            AssertFocusedRow();
            DataRow row = FocusedSummaryRow;
            if (_BLL.IsApproved(row))
            {
                Msg.Warning("单据已经审核，不能删除！");
                if (sender != null) sender.ErrorOccurred = true;
                return;
            }
            if (MessageBox.Show("确定要删除单据" + GetSummaryFieldValue(_BLL.KeyFieldName) + "吗?", "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            if (_BLL.Delete(GetSummaryFieldValue(_BLL.KeyFieldName)))
            {
                row.Delete();
                row.Table.AcceptChanges();
                _SummaryView.GridControl.RefreshDataSource();
                ShowSummaryPage(true);
            }
            SetViewMode();
        }
        #endregion

        #region 审核、变更、历史
        /// <summary>Approves the focused document.</summary>
        public virtual void DoApproval(IButtonInfo sender)
        {
            AssertFocusedRow();
            DataRow row = FocusedSummaryRow;
            if (_BLL.IsApproved(row)) return;
            _BLL.ApprovalBusiness(row);
            row.Table.AcceptChanges();
            if (tcBusiness.SelectedTabPage == tpDetail) DoViewContent(sender);
            SetViewMode();
        }

        /// <summary>Takes the approval back from the focused document.</summary>
        public virtual void DoApprovalRev(IButtonInfo sender)
        {
            AssertFocusedRow();
            DataRow row = FocusedSummaryRow;
            if (!_BLL.IsApproved(row)) return;
            _BLL.UNDOBusiness(row);
            row.Table.AcceptChanges();
            if (tcBusiness.SelectedTabPage == tpDetail) DoViewContent(sender);
            SetViewMode();
        }

        /// <summary>
        /// Opens an approved document for a new version, unapproved again: it is edited, and the
        /// save gives it the next version number. sender.ErrorOccurred tells the form whether it went ahead.
        /// </summary>
        public virtual void DoChangeVersion(IButtonInfo sender)
        {
            sender.ErrorOccurred = true;
            AssertFocusedRow();
            if (!_BLL.IsApproved(FocusedSummaryRow))
            {
                Msg.Warning("单据未审核，不能变更！");
                return;
            }
            DoViewContent(sender);
            _BLL.DataBindRow[Models.tb_Business.FlagApp] = "N";
            _BLL.OnChangeVersion = true;
            _UpdateType = UpdateType.Modify;
            SetEditMode();
            sender.ErrorOccurred = false;
        }

        /// <summary>Shows the change log of this form's documents.</summary>
        public virtual void DoShowModifyHistory(IButtonInfo sender)
        {
            AssertFocusedRow();
            Form form = MdiTools.OpenChildForm(MdiParent as IMdiForm, typeof(frmModifyLog));
            (form as frmModifyLog).ShowModifyLog(Name);
        }

        /// <summary>Shows the versions of the focused document.</summary>
        public virtual void DoShowVersionHistory(IButtonInfo sender)
        {
            AssertFocusedRow();
            Form form = MdiTools.OpenChildForm(MdiParent as IMdiForm, typeof(frmBusinessLog));
            (form as frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL, GetSummaryFieldValue(_BLL.KeyFieldName), GetType());
        }

        public virtual void DoCopy(IButtonInfo sender) { }
        #endregion

        #region 验证
        /// <summary>
        /// 验证单头表的各字段的合法性
        /// </summary>
        protected bool ValidatingSummaryData(DataTable summary)
        {
            return true;
        }

        /// <summary>
        /// 验证签收记录的各字段的合法性
        /// </summary>
        protected bool ValidatingDetailData1(DataTable detail)
        {
            return true;
        }
        #endregion

        #region 附件
        /// <summary>Posts the attachments of a saved document; a new one posts them in its save.</summary>
        protected void ucAttachment1_OnPostAttachmentData(object data)
        {
            // A new document has no number yet; DoSave posts its attachments with the number.
            if (_UpdateType == UpdateType.Add) return;
            AssertFocusedRow();

            string docNo = GetSummaryFieldValue(Models.tb_Business.__KeyName);
            PostAttachFiles(data as DataTable, docNo);
        }

        /// <summary>
        /// Saves the attachment rows added since the last post under the document number; without
        /// a number nothing is saved.
        /// </summary>
        protected void PostAttachFiles(DataTable files, string docNo)
        {
            if (docNo == string.Empty) return;
            foreach (DataRow row in files.Rows)
                if (row.RowState == DataRowState.Added) row[Models.tb_AttachFile.DocID] = docNo;
            _BLL.SaveAttachedFile(files);
            files.AcceptChanges();
        }
        #endregion

        /// <summary>Adds a line at the end of the detail grid (CreateOneDetail with buttonIndex 0).</summary>
        protected void CreateOneDetail(GridView gridView)
        {
            CreateOneDetail(gridView, 0);
        }
    }
}
