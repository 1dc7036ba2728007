/*
 * A Windows Forms document screen for fixed salaries. It has a header, a detail grid of workers
 * with fixed-salary amounts, a second grid of receive-note rows with amounts, and an attachment
 * panel. The inherited toolbar drives the flow through the DoAdd, DoEdit, DoSave, DoChangeVersion
 * and history overrides. All of these work on the tables in _BLL.CurrentBusiness, the _UpdateType
 * mode and the _BLL.OnChangeVersion flag. Worker codes typed into the detail grid are looked up
 * and copied into the focused row. On save, the header totals are taken from the grid footers,
 * rows without a worker or receiver are dropped, both tables are validated, and then the data and
 * attachments are stored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using Library;
using Core.Interfaces;
using Common;
using Core.BLL_Base;
using GridLookUpEdit_MultiAutoSearch;

using grproLib;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;

using DevExpress.XtraGrid.Views.Grid;

using System.Data;
using Business;
using Server.DataAccess;
using Models;

using System.Data.SqlClient;
using DevExpress.XtraGrid.Views.Base;

namespace FormModule
{
    /// <summary>
    /// 固定工资设置单
    /// </summary>
    public partial class frmFixedSalary : frmBaseBusinessForm
    {
        private DevExpress.XtraGrid.GridControl gcSummary;
        private GridView gvSummary;
        private PanelControl gcFindGroup;
        private SimpleButton btnEmpty;
        private SimpleButton btnQuery;
        private LabelControl labelControl23;
        private LabelControl labelControl22;
        private DateEdit txt_DocDateTo;
        private TextEdit txt_DocNoTo;
        private System.Windows.Forms.PictureBox pictureBox3;
        private DateEdit txt_DocDateFrom;
        private LabelControl labelControl8;
        private TextEdit txt_DocNoFrom;
        private LabelControl labelControl5;
        private CustomGridControl gcDetail;
        private CustomGridView gvDetail;
        private GridColumn colD_Queue;
        private RepositoryItemComboBox repositoryItemComboBox1;
        private RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit2;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit3;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit9;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit6;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit5;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit4;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit7;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit8;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit10;
        private PanelControl pcEdit;
        private LabelControl labelControl12;
        private TextEdit txtSONO;
        private LabelControl labelControl36;
        private LabelControl labelControl37;
        private LabelControl labelControl4;
        private MemoEdit txtRemark;
        private LabelControl labelControl3;
        private LabelControl labelControl2;
        private TextEdit txtVerNo;
        private LabelControl labelControl1;
        private DateEdit txtCreationDate;
        private LabelControl labelControl29;
        private DateEdit txtAppDate;
        private LabelControl labelControl21;
        private GridColumn colD_WorkersID;
        private GridColumn colD_FixedSalary;
        private GridColumn colD_Remark;
        private GridColumn colSONO;
        private GridColumn colSalesman;
        private GridColumn colFlagApp;
        private GridColumn colAppUser;
        private GridColumn colAppDate;
        private GridColumn colCreationDate;
        private GridColumn colCreatedBy;
        private System.Windows.Forms.ImageList imageList1;
        private GridColumn colD_WorkersName;
        private PanelControl panelControl1;
        private GridColumn colRemark;
        private GridColumn colAmount;
        private RepositoryItemDateEdit repositoryItemDateEdit1;
        private PanelControl panelDetailPage;
        private PanelControl panelControl6;
        private LookUpEdit txtCreatedBy;
        private LookUpEdit txtAppUser;
        private LookUpEdit txtSalesman;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit11;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit12;
        private RepositoryItemButtonEdit repositoryItemButtonEdit2;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private TextEdit txtIsAddStock;
        private Library.UserControls.ucAttachment ucAttachment1;
        private RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditGoodsID;
        private CustomGridView repositoryItemCustomGridLookUpEdit1View;
        private RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditColor;
        private CustomGridView customGridView1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private GridView gvReceiveNote;
        private GridColumn colD_Queue1;
        private GridColumn colD_ReceiveUser;
        private RepositoryItemLookUpEdit CustomGridLookUpEditColor2;
        private RepositoryItemDateEdit repositoryItemDateEdit5;
        private GridColumn colD_Remark1;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit16;
        private RepositoryItemButtonEdit repositoryItemButtonEdit4;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit17;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit18;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit19;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit20;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit21;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit22;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit23;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit24;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit25;
        private RepositoryItemComboBox repositoryItemComboBox2;
        private RepositoryItemDateEdit repositoryItemDateEdit3;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit26;
        private RepositoryItemButtonEdit repositoryItemButtonEdit3;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit27;
        private RepositoryItemDateEdit repositoryItemDateEdit4;
        private CustomGridControl gcReceiveNote;
        private GridColumn colD_Amount1;
        private TextEdit txtStandard;
        private LabelControl labelControl13;
        private TextEdit txtGoodsName;
        private LabelControl labelControl11;
        private LabelControl labelControl10;
        private ButtonEdit txtGoodsID;
        private LabelControl labelControl15;
        private TextEdit txtDetailAmount;
        private LabelControl labelControl14;
        private TextEdit txtReceiveNoteAmount;
        private LabelControl labelControl6;
        private TextEdit txtQty;
        private LabelControl labelControl7;
        private TextEdit txtContractID;
        private LabelControl labelControl9;
        private CustomGridLookUpEdit txtCustomer;
        private GridColumn colPrint;
        private GridColumn colPrintQty;
        private GridColumn gridColumn3;
        private GridColumn gridColumn4;
        private GridColumn gridColumn5;
        private GridColumn gridColumn6;
        private GridColumn gridColumn7;
        private GridColumn gridColumn8;
        private GridColumn gridColumn9;
        private GridColumn gridColumn10;
        private RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditWorkersID;
        private CustomGridView customGridView2;
        private GridColumn gridColumn11;
        private GridColumn gridColumn12;
        private GridColumn gridColumn13;
        grproLib.GridppReport Report = new grproLib.GridppReportClass();
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Builds the designer-created controls; data loading waits for the Load event.
        /// </summary>
        public frmFixedSalary()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Runs the inherited InitializeForm once the form has loaded, after every control from
        /// InitializeComponent exists.
        /// </summary>
        private void frmSO_Load(object sender, EventArgs e)
        {
            InitializeForm();
        }
        /// <summary>
        /// Handles only Return and Tab. When focus is on the last editable cell of the last row,
        /// the key is swallowed. If the form is an frmBaseDataForm and the grid navigator has
        /// custom buttons, the first custom button is clicked instead. Other cells keep the grid's
        /// normal key handling.
        /// </summary>
        public static void OnDetailGridViewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return && e.KeyCode != Keys.Tab) return;

            GridView view = (GridView)sender;

            if (view.FocusedRowHandle == view.RowCount - 1 && IsLastEditableColumn(view, view.FocusedColumn))
            {
                e.Handled = true;
                Form frm = view.GridControl.FindForm();

                if (frm is frmBaseDataForm && view.GridControl.EmbeddedNavigator.Buttons.CustomButtons.Count > 0)
                {
                    DevExpress.XtraEditors.NavigatorButtonBase customButton = view.GridControl.EmbeddedNavigator.Buttons.CustomButtons[0];
                    view.GridControl.EmbeddedNavigator.Buttons.DoClick(customButton);
                }
            }
        }
        /// <summary>
        /// Scans the visible columns from the right and stops at the first one that allows editing.
        /// Example: with columns [A editable, B editable, C read-only], focus on B gives i=2
        /// skipped, then i=1 matches, so true; focus on A returns false at i=1. A focused column
        /// that is not visible has index -1 and gives false. With no editable column at all, the
        /// result is true.
        /// </summary>
        private static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            int focusedIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                GridColumn column = view.VisibleColumns[i];
                if (!column.OptionsColumn.AllowEdit) continue;
                if (focusedIndex == i) return true;
                return false;
            }
            return true;
        }
        #region 明细
        /// <summary>
        /// Keeps the attachment control's mode in step with the base form's view mode.
        /// </summary>
        protected override void SetViewMode()
        {
            base.SetViewMode();
            ucAttachment1.SetViewMode();
        }
        /// <summary>
        /// Puts the attachment control into edit mode together with the rest of the form.
        /// </summary>
        protected override void SetEditMode()
        {
            base.SetEditMode();
            ucAttachment1.SetEditMode();
        }
        /// <summary>
        /// Rebuilds the SQL filter fragment from the newly focused row's GoodsID. Single quotes are
        /// doubled, so O'Neil becomes 'O''Neil'. A null value becomes an empty string, which gives
        /// 货号 =''. The fragment always allows 'Goods02' as well.
        /// </summary>
        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
        }
        private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            
        }
        
        /// <summary>
        /// Validates a worker code typed into a button editor, but only in add or edit mode; empty
        /// text is accepted without a lookup. The trimmed code is looked up through bllWorkers. If
        /// a match is found, its first row is copied into the focused detail row and the filter is
        /// refreshed. If nothing matches, validation is cancelled, which keeps focus in the editor,
        /// and a warning is shown.
        /// </summary>
        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            if (!IsAddOrEditMode) return;
            if (string.IsNullOrEmpty((sender as ButtonEdit).Text)) return;
            string StockCode = (sender as ButtonEdit).Text.Trim();
            DataTable table = new bllWorkers().GetDataByKey(StockCode);
            if (table.Rows.Count > 0)
            {
                SearchStockCallBack(table.Rows[0]);
                gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
            }
            else
            {
                e.Cancel = true;
                Msg.Warning("员工编号不存在！");
            }
        }
        /// <summary>
        /// Copies the worker's CustomerID, CustomerName and Organization into the focused row's
        /// WorkersID, WorkersName and gridColumn3 cells. UpdateCurrentRow then posts these cell
        /// edits to the underlying DataRow, so a save sees them.
        /// </summary>
        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null) return;
            int rowHandle = gvDetail.FocusedRowHandle;
            gvDetail.SetRowCellValue(rowHandle, colD_WorkersID, Common.ConvertEx.ToString(resultRow[tb_Workers.CustomerID]));
            gvDetail.SetRowCellValue(rowHandle, colD_WorkersName, Common.ConvertEx.ToString(resultRow[tb_Workers.CustomerName]));
            gvDetail.SetRowCellValue(rowHandle, gridColumn3, Common.ConvertEx.ToString(resultRow[tb_Workers.Organization]));
            gvDetail.UpdateCurrentRow();

        }
        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {            
        }
        /// <summary>
        /// Copies the footer summary values of the receive-note amount column and the fixed-salary
        /// column into the two header total editors. DoSave calls this before validating, so the
        /// header holds the current grid sums.
        /// </summary>
        private void UpdateTotalAmount()
        {
            SetEditorBindingValue(txtReceiveNoteAmount, Common.ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue));
            SetEditorBindingValue(txtDetailAmount, Common.ConvertEx.ToDecimal(colD_FixedSalary.SummaryItem.SummaryValue));
        }
        private void UpdateProcedureID()
        {
        }
        #endregion
        #region 数据库操作
        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
        }
        /// <summary>
        /// Opens a new document. txtIsAddStock is set to "-1", and the first custom button of the
        /// detail grid's navigator is clicked. CreateOneDetail is then called 25 times with
        /// argument 0 (10 + 10 + 5 calls), and focus goes to the first row.
        /// </summary>
        public override void DoAdd(IButtonInfo sender)
        {
            base.DoAdd(sender);
            SetEditorBindingValue(txtIsAddStock, "-1");
            // Index 0 assumes the detail grid's navigator has at least one custom button; an empty
            // collection would throw here.
            NavigatorButtonBase button = gvDetail.GridControl.EmbeddedNavigator.Buttons.CustomButtons[0];
            gvDetail.GridControl.EmbeddedNavigator.Buttons.DoClick(button);
            CreateOneDetail(gvDetail, 0);CreateOneDetail(gvDetail, 0);CreateOneDetail(gvDetail, 0);CreateOneDetail(gvDetail, 0);CreateOneDetail(gvDetail, 0);CreateOneDetail(gvDetail, 0);CreateOneDetail(gvDetail, 0);CreateOneDetail(gvDetail, 0);CreateOneDetail(gvDetail, 0);CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0);
            
            gvDetail.FocusedRowHandle = 0; //默认第一行
        }
        /// <summary>
        /// Same sequence as DoAdd, with the navigator click and the 25 CreateOneDetail calls. It
        /// does not set txtIsAddStock.
        /// </summary>
        public override void DoEdit(IButtonInfo sender)
        {
            base.DoEdit(sender);
            NavigatorButtonBase button = gvDetail.GridControl.EmbeddedNavigator.Buttons.CustomButtons[0];
            gvDetail.GridControl.EmbeddedNavigator.Buttons.DoClick(button);
            CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0); CreateOneDetail(gvDetail, 0);
            gvDetail.FocusedRowHandle = 0; //默认第一行
            
        }
        /// <summary>
        /// Saves the document in a fixed order. Pending edits and totals are pushed first. The
        /// header is validated, blank rows are stripped from both child tables, and both child
        /// tables are validated. The optional change log is written next, and only then is the save
        /// data built and sent. Any failed validation returns without saving.
        /// </summary>
        public override void DoSave(IButtonInfo sender)
        {
            UpdateLastControl();
            UpdateTotalAmount();
            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_FixedSalary.__TableName])) return;
            
            // Removes detail rows whose WorkersID is empty, such as unused rows created by DoAdd
            // or DoEdit. Deleted rows are skipped because reading their current values throws.
            // Rows.Remove takes a row out of the table, which shifts later rows down, so i--
            // re-checks the same index. Example: rows [A, "", B]: at i=1 the blank row goes, i
            // drops to 0 and then returns to 1, where B is checked.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_FixedSalaryDetail.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_FixedSalaryDetail.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(row[tb_FixedSalaryDetail.WorkersID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_FixedSalaryDetail.__TableName].Rows.Remove(row);
                    i--;
                }
               
            }
            // Applies the same blank-row removal to the receive-note table, keyed on ReceiveUser.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_FixedSalaryReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_FixedSalaryReceiveNote.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(row[tb_FixedSalaryReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_FixedSalaryReceiveNote.__TableName].Rows.Remove(row);
                    i--;
                }

            }
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_FixedSalaryDetail.__TableName])) return;
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_FixedSalaryReceiveNote.__TableName])) return;
            // The change log is written only for a change (Modify) that is not already flagged by
            // OnChangeVersion.
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion) _BLL.WriteLog();
            // CreateSaveData builds the dataset to send from the current business data and the
            // current Add or Modify mode.
            DataSet ds = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
            SaveResult result = _BLL.Save(ds);
            // On success, attachments are posted under the returned document number. A new
            // document's header key is set to that number, and users are notified of a
            // modification. If a version change was pending, VerNo takes result.Tag and the flag
            // is cleared. The summary grid row and editors are then refreshed from DataBindRow.
            if (result.Success)
            {
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);
                if (_UpdateType == UpdateType.Add)
                    _BLL.DataBindRow[tb_FixedSalary.__KeyName] = result.DocNo;
                if (_UpdateType == UpdateType.Modify)
                    _BLL.NotifyUser();
                if (_BLL.OnChangeVersion)
                {
                    _BLL.DataBindRow[tb_FixedSalary.VerNo] = result.Tag;
                    _BLL.OnChangeVersion = false;
                }
                UpdateSummaryRow(_BLL.DataBindRow);
                DoBindingSummaryEditor(_BLL.DataBinder);
                // A newly added document is moved to the end of the summary grid, and the focus
                // follows it there.
                if (_UpdateType == UpdateType.Add) gvSummary.MoveLast();
                base.DoSave(sender);
                // Refreshes the cached data dictionary entry for tb_FixedSalary so that other
                // screens read the saved values.
                DataDictCache.RefreshCache("tb_FixedSalary", "工序工价");
                Msg.ShowInformation("保存成功!");
            }
            else Msg.Warning("保存失败!");
        }
        public override void DoUNDO(IButtonInfo sender)
        {
            base.DoUNDO(sender);
        }
        /// <summary>
        /// After the base version change succeeds, the version editor shows a marker text and the
        /// approval date and user are cleared. When a later save succeeds while OnChangeVersion is
        /// set, DoSave replaces the marker with the version returned in result.Tag.
        /// </summary>
        public override void DoChangeVersion(IButtonInfo button)
        {
            base.DoChangeVersion(button);
            if (!button.ErrorOccurred)
            {
                SetEditorBindingValue(txtVerNo, "*变更*");
                SetEditorBindingValue(txtAppDate, DBNull.Value);
                SetEditorBindingValue(txtAppUser, DBNull.Value);
            }
        }
        /// <summary>
        /// AssertFocusedRow is checked first, then the modification log for this form's name opens
        /// as an MDI child.
        /// </summary>
        public override void DoShowModifyHistory(IButtonInfo button)
        {
            AssertFocusedRow();
            Form frm = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmModifyLog));
            (frm as frmModifyLog).ShowModifyLog(this.Name);
        }
        /// <summary>
        /// Opens the business log for the focused document, identified by its header key value,
        /// together with the BLL and this form's type.
        /// </summary>
        public override void DoShowVersionHistory(IButtonInfo button)
        {
            AssertFocusedRow();
            Form frm = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmBusinessLog));
            (frm as frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL, GetSummaryFieldValue(tb_FixedSalary.__KeyName), GetType());
        }
        #endregion
        #region override
        /// <summary>
        /// Editors, grid custom buttons and grid editing for both detail grids follow DataChanged.
        /// The document number is always read-only. The version, the approval fields and both
        /// totals are disabled in every state, because their values are set through code such as
        /// UpdateTotalAmount, DoChangeVersion and DoSave.
        /// </summary>
        protected override void ButtonStateChanged(UpdateType currentState)
        {
            SetDetailEditorsAccessable(panelDetailPage, DataChanged);
            SetGridCustomButtonAccessable(gcDetail, DataChanged);
            SetGridCustomButtonAccessable(gcReceiveNote, DataChanged);
            gvDetail.OptionsBehavior.Editable = DataChanged;
            gvReceiveNote.OptionsBehavior.Editable = DataChanged;

            txtSONO.Properties.ReadOnly = true;

            txtVerNo.Enabled = false;
            txtAppDate.Enabled = false;
            txtAppUser.Enabled = false;

            txtReceiveNoteAmount.Enabled = false;
            txtDetailAmount.Enabled = false;
        }
        public override bool ButtonAuthorized(int authorityValue)
        {
            return base.ButtonAuthorized(authorityValue);
        }
        #endregion
    }
}
