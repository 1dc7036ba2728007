/*
 * Runs a DevExpress master-detail maintenance form for product records tagged "材料档案". A summary
 * grid lists records found by DoSearchSummary, and a panel of bound editors shows the selected
 * header row. Two detail grids, gvDetail and gvReceiveNote, plus an attachment control show the
 * child tables. All of this data lives in the DataSet _BLL.CurrentBusiness, which
 * DoBindingSummaryEditor and DoBindingDetailGrid bind to the controls. DoAdd and DoEdit pad both
 * grids with blank rows through CreateOneDetail. DoSave strips rows left blank, validates the
 * header, saves through _BLL and, on success, posts attachments under the returned document
 * number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Collections;

using Library;
using Common;
using Business;

using Core.Interfaces;
using Models;
using Server.DataAccess;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;


using grproLib;
namespace FormModule
{
    public partial class frmBusinessProduct1 : frmBaseBusinessForm
    {
        private System.ComponentModel.IContainer components = null;
        private GridppReport Report = new GridppReportClass();
        public frmBusinessProduct1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Form load handler; all setup goes through the InitializeForm override.
        /// </summary>
        private void frmSO_Load(object sender, EventArgs e)
        {
            InitializeForm();
        }

        /// <summary>
        /// The form's business object (材料资料 records in tb_BusinessProduct), its summary list
        /// and its detail panel, then the common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            _BLL = new bllBusinessProduct(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            // The main unit editor and both alternate unit editors take their choices from the
            // same unit cache.
            SetLookUp(DataDictCache.Cache.Unit, TxtUnit, TxtUnit1, TxtUnit2);
            SetLookUp(DataDictCache.Cache.Brand, txtBrand);
            SetLookUp(DataDictCache.Cache.Type, txtType);
            base.InitializeForm();
        }

        /// <summary>
        /// Scans the visible columns from right to left and stops at the first editable one,
        /// returning whether that column is the focused one. Example: with visible columns A
        /// (editable), B (editable) and C (read-only), a focus on B gives true and a focus on A
        /// gives false. If no column is editable it returns true. A focused column that is not
        /// visible has index -1, so it gives false unless no column is editable.
        /// </summary>
        private static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            int focusedViewIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                GridColumn column = view.VisibleColumns[i];
                if (!column.OptionsColumn.AllowEdit) continue;
                if (focusedViewIndex != i) return false;
                return true;
            }
            return true;
        }

        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// With no current config or no data the double click does nothing. If the config sends
        /// double clicks into edit mode, the edit runs only when the user holds the edit authority;
        /// without it, nothing happens. Otherwise the record opens read-only, and the detail
        /// editors are then locked explicitly.
        /// </summary>
        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (SystemConfig.CurrentConfig == null) return;
                if (!HasData()) return;
                IButtonInfo editButton = _buttons.GetButtonByName("btnEdit");
                if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                {
                    if (this.ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
                    {
                        base.DoEdit(editButton);
                    }
                }
                else
                {
                    DoViewContent(editButton);
                    base.SetDetailEditorsAccessable(_DetailGroupControl, false);
                }
            }
            catch
            {
            }
        }

        protected override void SetViewMode()
        {
            base.SetViewMode();
            ucAttachment1.SetViewMode();
        }

        /// <summary>
        /// The creator field stays disabled in edit mode; DoAdd stamps it with the logged-in
        /// account.
        /// </summary>
        protected override void SetEditMode()
        {
            base.SetEditMode();
            ucAttachment1.SetEditMode();
            txtCreatedBy.Enabled = false;
        }

        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
        }


        private void OnStockCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// A null result is ignored; otherwise the focused detail row's pending edits are
        /// committed.
        /// </summary>
        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null) return;
            int rowHandle = gvDetail.FocusedRowHandle;
            gvDetail.UpdateCurrentRow();
        }

        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
        }

        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
        }

        /// <summary>
        /// A new record starts with the creator set to the current account, ten blank product rows
        /// and six blank receive-note rows for typing into. Each call uses button index 0, so every
        /// row is appended. Rows still blank at save time are removed by DoSave, so unused padding
        /// is never saved. The code field is enabled only here.
        /// </summary>
        public override void DoAdd(IButtonInfo sender)
        {
            base.DoAdd(sender);
            SetEditorBindingValue(txtCreatedBy, Loginer.CurrentUser.AccountName);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0;
            txtPcode.Enabled = true;
        }

        /// <summary>
        /// Editing pads the grids the same way as DoAdd, but disables the product code field so the
        /// record's code cannot be changed while editing.
        /// </summary>
        public override void DoEdit(IButtonInfo sender)
        {
            base.DoEdit(sender);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0;
            txtPcode.Enabled = false;
        }

        /// <summary>
        /// The order matters. The last-updated date and user are stamped first, and
        /// UpdateLastControl pushes any pending editor value into the bound row before validation
        /// reads it. ValidatingSummaryData may rewrite the product code, so it runs before anything
        /// is saved.
        /// </summary>
        public override void DoSave(IButtonInfo sender)
        {
            txtLastUpdateDate.DateTime = DateTime.Today;
            txtLastUpdatedBy.Text = Loginer.CurrentUser.AccountName;
            base.UpdateLastControl();
            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_BusinessProduct.__TableName])) return;

            // Drops product rows that have no goods code, which are mostly the padding from DoAdd
            // and DoEdit. Rows.Remove takes the row out of the table entirely rather than marking
            // it deleted. The index is stepped back because removal shifts later rows down one
            // place; without this the row after a removed one would be skipped. Rows already
            // marked Deleted are passed over because their current values cannot be read.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessProductDetail.__TableName].Rows.Count; i++)
            {
                DataRow detailRow = _BLL.CurrentBusiness.Tables[tb_BusinessProductDetail.__TableName].Rows[i];
                if (detailRow.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(detailRow[tb_BusinessProductDetail.GoodsID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessProductDetail.__TableName].Rows.Remove(detailRow);
                    i--;
                }
            }

            // Same cleanup for receive-note rows, keyed on the trader field instead of the goods
            // code.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessProductReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow detailRow = _BLL.CurrentBusiness.Tables[tb_BusinessProductReceiveNote.__TableName].Rows[i];
                if (detailRow.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(detailRow[tb_BusinessProductReceiveNote.TraderID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessProductReceiveNote.__TableName].Rows.Remove(detailRow);
                    i--;
                }
            }

            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_BusinessProductDetail.__TableName])) return;
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_BusinessProductReceiveNote.__TableName])) return;

            // A change log is written only when an existing record is modified outside a version
            // change.
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion) _BLL.WriteLog();
            DataSet CudData = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
            SaveResult result = _BLL.Save(CudData);
            if (result.Success)
            {
                // Attachments are posted only now, under the document number the save returned. In
                // add mode ucAttachment1_OnPostAttachmentData skips posting because no number
                // exists yet.
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);
                if (_UpdateType == UpdateType.Add) _BLL.DataBindRow[tb_BusinessProduct.__KeyName] = result.DocNo;
                if (_UpdateType == UpdateType.Modify) _BLL.NotifyUser();
                // A version change is completed by replacing the "*变更*" placeholder set in
                // DoChangeVersion with the version value returned in result.Tag, then clearing the
                // flag.
                if (_BLL.OnChangeVersion)
                {
                    _BLL.DataBindRow[tb_BusinessProduct.VerNo] = result.Tag;
                    _BLL.OnChangeVersion = false;
                }

                this.UpdateSummaryRow(_BLL.DataBindRow);
                DoBindingSummaryEditor(_BLL.DataBinder);
                if (_UpdateType == UpdateType.Add) gvSummary.MoveLast();
                base.DoSave(sender);
                // The goods dictionary cache is reloaded so that lookups elsewhere see the saved
                // record.
                DataDictCache.RefreshCache("tb_Goods", "材料资料");
                Msg.ShowInformation("保存成功!");
            }
            else Msg.Warning("保存失败!");
        }
        

        public override void DoUNDO(IButtonInfo sender)
        {
            base.DoUNDO(sender);
        }

        /// <summary>
        /// Only when the base version change succeeds is the version shown as the "*变更*"
        /// placeholder and the approval date and approver cleared; DoSave later writes the real
        /// version value.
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
        /// A focused summary row is asserted before the modify-log child form is opened.
        /// </summary>
        public override void DoShowModifyHistory(IButtonInfo button)
        {
            AssertFocusedRow();
            Form form = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmModifyLog));
            (form as frmModifyLog).ShowModifyLog(this.Name);
        }

        /// <summary>
        /// Opens the business log for the focused record, identified by its key field value and
        /// this form's type.
        /// </summary>
        public override void DoShowVersionHistory(IButtonInfo button)
        {
            AssertFocusedRow();
            Form form = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmBusinessLog));
            (form as frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL,
                GetSummaryFieldValue(tb_BusinessProduct.__KeyName), GetType());
        }

        /// <summary>
        /// Detail editors, the custom buttons of both grids and grid editing are all switched on
        /// only while DataChanged is true. The order number, version, approval date and approver
        /// fields are locked in every state.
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
        }

        public override bool ButtonAuthorized(int authorityValue)
        {
            return base.ButtonAuthorized(authorityValue);
        }

        /// <summary>
        /// Besides the panel editors, this also toggles the custom buttons of gcDetail.
        /// gcReceiveNote's buttons are handled in ButtonStateChanged.
        /// </summary>
        protected override void SetDetailEditorsAccessable(Control panel, bool value)
        {
            base.SetDetailEditorsAccessable(panel, value);
            base.SetGridCustomButtonAccessable(gcDetail, value);
        }

        /// <summary>
        /// Binds each header editor to its column in the given summary table; a null table leaves
        /// the current bindings untouched. The three checkboxes are bound with BindingCheckEdit and
        /// all other editors with BindingTextEdit.
        /// </summary>
        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            if (dataSource == null) return;
            DataBinder.BindingTextEdit(txtCreationDate, dataSource, tb_BusinessProduct.CreationDate);
            DataBinder.BindingTextEdit(txtAppDate, dataSource, tb_BusinessProduct.AppDate);
            DataBinder.BindingTextEdit(txtAppUser, dataSource, tb_BusinessProduct.AppUser);
            DataBinder.BindingTextEdit(txtCreatedBy, dataSource, tb_BusinessProduct.CreatedBy);
            DataBinder.BindingTextEdit(txtCreationDate, dataSource, tb_BusinessProduct.CreationDate);
            DataBinder.BindingTextEdit(txtSONO, dataSource, tb_BusinessProduct.OrderID);
            DataBinder.BindingTextEdit(txtBrand, dataSource, tb_BusinessProduct.Brand);
            DataBinder.BindingTextEdit(txtPlaceOrigin, dataSource, tb_BusinessProduct.PlaceOrigin);
            DataBinder.BindingTextEdit(txtMnemonicCode, dataSource, tb_BusinessProduct.MnemonicCode);
            DataBinder.BindingTextEdit(txtRemark, dataSource, tb_BusinessProduct.Remark);
            DataBinder.BindingTextEdit(txtBarcode, dataSource, tb_BusinessProduct.Barcode);
            DataBinder.BindingTextEdit(txtVerNo, dataSource, tb_BusinessProduct.VerNo);
            DataBinder.BindingTextEdit(txtIsGoodsOrMaterial, dataSource, tb_BusinessProduct.IsGoodsOrMaterial);
            DataBinder.BindingTextEdit(txtPcode, dataSource, tb_BusinessProduct.GoodsID);
            DataBinder.BindingTextEdit(txtPname, dataSource, tb_BusinessProduct.GoodsName);
            DataBinder.BindingTextEdit(txtPrice, dataSource, tb_BusinessProduct.SellPrice);
            DataBinder.BindingTextEdit(txtRemark, dataSource, tb_BusinessProduct.Remark);
            DataBinder.BindingTextEdit(txtSupplier, dataSource, tb_BusinessProduct.Supplier);
            DataBinder.BindingTextEdit(txtType, dataSource, tb_BusinessProduct.Type);
            DataBinder.BindingTextEdit(txtColorID, dataSource, tb_BusinessProduct.ColorID);
            DataBinder.BindingTextEdit(TxtStandard, dataSource, tb_BusinessProduct.Standard);
            DataBinder.BindingTextEdit(TxtUnit, dataSource, tb_BusinessProduct.Unit);
            DataBinder.BindingTextEdit(TxtUnit1, dataSource, tb_BusinessProduct.Unit1);
            DataBinder.BindingTextEdit(TxtRate1, dataSource, tb_BusinessProduct.formula1);
            DataBinder.BindingTextEdit(TxtUnit2, dataSource, tb_BusinessProduct.Unit2);
            DataBinder.BindingTextEdit(TxtRate2, dataSource, tb_BusinessProduct.formula2);
            DataBinder.BindingTextEdit(TxtLoss, dataSource, tb_BusinessProduct.Loss);
            DataBinder.BindingTextEdit(TxtLoss1, dataSource, tb_BusinessProduct.Loss1);
            DataBinder.BindingTextEdit(TxtLoss2, dataSource, tb_BusinessProduct.Loss2);
            DataBinder.BindingTextEdit(txtSupplier, dataSource, tb_BusinessProduct.Supplier);
            DataBinder.BindingTextEdit(txtCreatedBy, dataSource, tb_BusinessProduct.CreatedBy);
            DataBinder.BindingTextEdit(txtUpperLimit, dataSource, tb_BusinessProduct.UpperLimit);
            DataBinder.BindingTextEdit(txtLowerLimit, dataSource, tb_BusinessProduct.LowerLimit);
            DataBinder.BindingTextEdit(txtCostPrice, dataSource, tb_BusinessProduct.CostPrice);
            DataBinder.BindingTextEdit(txtLastUpdateDate, dataSource, tb_BusinessProduct.LastUpdateDate);
            DataBinder.BindingTextEdit(txtLastUpdatedBy, dataSource, tb_BusinessProduct.LastUpdatedBy);
            DataBinder.BindingCheckEdit(TxtIsComputePartStandard, dataSource, tb_BusinessProduct.IsComputePartStandard);
            DataBinder.BindingCheckEdit(TxtIsExtractPartStandard, dataSource, tb_BusinessProduct.IsExtractPartStandard);
            DataBinder.BindingCheckEdit(TxtIsExtractPartName, dataSource, tb_BusinessProduct.IsExtractPartName);


        }

        /// <summary>
        /// buttonIndex 0 appends a row and focuses the last row; 1 inserts at the focused row
        /// handle. Either way the new row gets a Queue value from GenerateSortID computed against
        /// that grid's queue column, and focus moves to the first visible column. The table is
        /// chosen by comparing gridView with each grid, so a grid matching neither adds nothing.
        /// </summary>
        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {
            // When the target grid has no rows, an insert request becomes an append.
            if (buttonIndex == 0) gvDetail.MoveLast();
            if (gridView.RowCount == 0) buttonIndex = 0;
            if (gridView == gvDetail)
            {
                DataRow newDetailRow = _BLL.CurrentBusiness.Tables[tb_BusinessProductDetail.__TableName].NewRow();
                string newID = new GenerateSortID().Generate(gvDetail, colD_Queue);
                newDetailRow[tb_BusinessProductDetail.Queue] = newID;
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessProductDetail.__TableName].Rows.Add(newDetailRow);
                    gcDetail.RefreshDataSource();
                    gvDetail.FocusedRowHandle = gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessProductDetail.__TableName].Rows.InsertAt(newDetailRow, gvDetail.FocusedRowHandle);
                    gvDetail.FocusedRowHandle = gvDetail.FocusedRowHandle - 1;
                }
                gvDetail.FocusedColumn = gvDetail.VisibleColumns[0];
            }
            if (gridView == gvReceiveNote)
            {
                DataRow newDetailRow = _BLL.CurrentBusiness.Tables[tb_BusinessProductReceiveNote.__TableName].NewRow();
                string newID = new GenerateSortID().Generate(gvReceiveNote, colD_Queue1);
                newDetailRow[tb_BusinessProductReceiveNote.Queue] = newID;
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessProductReceiveNote.__TableName].Rows.Add(newDetailRow);
                    gcReceiveNote.RefreshDataSource();
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessProductReceiveNote.__TableName].Rows.InsertAt(newDetailRow, gvReceiveNote.FocusedRowHandle);
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.FocusedRowHandle - 1;
                }
                gvReceiveNote.FocusedColumn = gvReceiveNote.VisibleColumns[0];
            }
        }

        /// <summary>
        /// Tags the record as "材料档案". An empty product code is filled with the name followed by the
        /// standard, for example name "Steel" and standard "10mm" give "Steel10mm". Only when
        /// adding is the code looked up among existing records of that tag; any match stops the
        /// save with a warning. In modify mode no duplicate check is made.
        /// </summary>
        private bool ValidatingSummaryData(DataTable summary)
        {
            SetEditorBindingValue(txtIsGoodsOrMaterial, "材料档案");

            if (txtPcode.Text == string.Empty)
            {
                SetEditorBindingValue(txtPcode, txtPname.Text.ToString() + TxtStandard.Text.ToString());
            }

            if (_UpdateType == UpdateType.Add)
            {
                DataTable dt = new dalProduct(Loginer.CurrentUser).SearchBy("材料档案", txtPcode.Text, "");
                if (dt.Rows.Count > 0)
                {
                    Msg.Warning("货品编号已存在！");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// index counts only rows that are not deleted, so it is used as the grid row handle of the
        /// offending row. Example: with rows [deleted, valid, blank] the blank row is focused at
        /// handle 1. The first empty goods code stops the scan, focuses its stock-code cell and
        /// returns false.
        /// </summary>
        private bool ValidatingDetailData(DataTable detail)
        {
            int index = 0;
            foreach (DataRow detailRow in detail.Rows)
            {
                if (detailRow.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(detailRow[tb_BusinessProductDetail.GoodsID]) == string.Empty)
                {
                    gcDetail.Focus();
                    gvDetail.FocusedRowHandle = index;
                    gvDetail.FocusedColumn = colD_StockCode;
                    Msg.Warning("货品编号不能为空!");
                    return false;
                }
                index++;
            }
            return true;
        }

        /// <summary>
        /// Searches by the document number text, the fixed tag and the date range, then shows the
        /// summary page. Returns true only when at least one row came back; a null table returns
        /// false.
        /// </summary>
        protected override bool DoSearchSummary()
        {
            DataTable dt = (_BLL as bllBusinessProduct).GetSummaryByParam(txt_DocNoFrom.Text, "材料档案", txt_DocDateFrom.DateTime, txt_DocDateTo.DateTime);
            DoBindingSummaryGrid(dt);
            base.ShowSummaryPage(true);
            return dt != null && dt.Rows.Count > 0;
        }

        /// <summary>
        /// Each grid's DataSource is cleared before the new table is assigned, so the grid drops
        /// the previous table before taking the new one. The attachment control takes the dataset's
        /// attachment table as its storage and rebinds to it.
        /// </summary>
        protected override void DoBindingDetailGrid(DataSet dataSource)
        {
            gcDetail.DataSource = null;
            gcDetail.DataSource = dataSource.Tables[tb_BusinessProductDetail.__TableName];
            DataTable attachmentData = dataSource.Tables[tb_AttachFile.__TableName];
            ucAttachment1.StorateStrategy.AttachmentStorage = attachmentData;
            ucAttachment1.DoBindDataSource();

            gcReceiveNote.DataSource = null;
            gcReceiveNote.DataSource = dataSource.Tables[tb_BusinessProductReceiveNote.__TableName];
        }

        private bool ValidatingDetailData1(DataTable detail)
        {
            int index = 0;
            foreach (DataRow detailRow in detail.Rows)
            {
                if (detailRow.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(detailRow[tb_BusinessProductReceiveNote.TraderID]) == string.Empty)
                {

                }
                index++;
            }
            return true;
        }

        #region ucAttachment1
        /// <summary>
        /// Requires a focused record. In add mode nothing is posted, because DoSave posts these
        /// files after the record gets its number.
        /// </summary>
        private void ucAttachment1_OnPostAttachmentData(object data)
        {
            AssertFocusedRow();
            if (_UpdateType == UpdateType.Add) return;
            string docNo = GetSummaryFieldValue(tb_BusinessProduct.__KeyName);
            PostAttachFiles(data as DataTable, docNo);
        }

        /// <summary>
        /// An empty document number posts nothing. Only newly added file rows are stamped with the
        /// document number, then the table is saved. AcceptChanges sets every row to Unchanged, so
        /// the next call does not stamp those rows again.
        /// </summary>
        private void PostAttachFiles(DataTable files, string docNo)
        {
            if (docNo == string.Empty) return;
            foreach (DataRow row in files.Rows)
            {
                if (row.RowState == DataRowState.Added) row[tb_AttachFile.DocID] = docNo;
            }
            _BLL.SaveAttachedFile(files);
            files.AcceptChanges();
        }
        #endregion

        private void gcSummary_Click(object sender, EventArgs e)
        {

        }

        private void gvSummary_RowStyle(object sender, RowStyleEventArgs e)
        {
            GridView row = sender as GridView;
            if (e.RowHandle < 0)
            {
            }

        }

        /// <summary>
        /// Opens the goods selection dialog for this button edit; the chosen rows come back through
        /// BusinessDetailCallBack.
        /// </summary>
        private void txtConnectedID_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            frmSelectGoods.Execute(sender as ButtonEdit, _BLL as ISelectBusinessDetailable, new BusinessDetailCallBack(BusinessDetailCallBack), this.Text);
        }

        /// <summary>
        /// A null or empty result adds nothing. Each selected row is inserted at the focused
        /// position with button index 1. Its "货品编号" value is copied into the stock-code cell and
        /// committed before the next row is inserted.
        /// </summary>
        private void BusinessDetailCallBack(DataTable resultDataTable)
        {
            if (resultDataTable == null || resultDataTable.Rows.Count == 0) return;
            for (int i = 0; i < resultDataTable.Rows.Count; i++)
            {
                DataRow resultRow = resultDataTable.Rows[i];
                CreateOneDetail(gvDetail, 1);
                int rowHandle = gvDetail.FocusedRowHandle;
                gvDetail.SetRowCellValue(rowHandle, colD_StockCode, resultRow["货品编号"]);
                gvDetail.UpdateCurrentRow();
            }
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {

        }
        private void gcDetail_Click(object sender, EventArgs e)
        {

        }

        private void txtConnectedID_EditValueChanged(object sender, EventArgs e)
        {

        }
    }
}
