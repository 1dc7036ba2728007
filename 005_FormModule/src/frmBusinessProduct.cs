/*
 * Edits one product record on top of the shared business-form base: a summary row bound to
 * editors, plus two editable grids, gvDetail and gvReceiveNote, all held in the
 * _BLL.CurrentBusiness dataset. DoAdd and DoEdit hand control to the base, then pad each grid with
 * blank rows so the user can type straight into them. DoSave stamps the audit fields, validates
 * the summary, drops padding rows whose key column is still empty, validates both grids, and then
 * saves through _BLL. After a successful save it posts attachments and refreshes the bound row and
 * the goods cache. ButtonStateChanged and SetDetailEditorsAccessable tie grid and panel
 * editability to the base DataChanged flag, and _UpdateType tells the save path whether it is
 * adding or modifying.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using Common;
using Core.Interfaces;
using Library;
using Library.UserControls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using GridLookUpEdit_MultiAutoSearch;
using DevExpress.XtraGrid.Columns;
using grproLib;
using Models;
using Business;
using Server.DataAccess;
using System.Collections.Generic;


namespace FormModule
{
    public partial class frmBusinessProduct : Library.frmBaseBusinessForm
    {
        /// <summary>
        /// The controls from here on are built in InitializeComponent, which the constructor calls.
        /// The overrides below use gvDetail and gvReceiveNote for padding and editability, and
        /// txtCreatedBy, txtLastUpdatedBy and txtLastUpdateDate for the audit stamps.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcSummary;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSummary;
        private DevExpress.XtraEditors.PanelControl gcFindGroup;
        private DevExpress.XtraEditors.SimpleButton btnEmpty;
        private DevExpress.XtraEditors.SimpleButton btnQuery;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.DateEdit txt_DocDateTo;
        private DevExpress.XtraEditors.TextEdit txt_DocNoTo;
        private System.Windows.Forms.PictureBox pictureBox3;
        private DevExpress.XtraEditors.DateEdit txt_DocDateFrom;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.TextEdit txt_DocNoFrom;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private GridLookUpEdit_MultiAutoSearch.CustomGridControl gcDetail;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView gvDetail;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Queue;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit9;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit6;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit5;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit4;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit7;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit8;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit10;
        /// <summary>
        /// Created by the field initializer when the form object is constructed, so it exists
        /// before InitializeComponent runs.
        /// </summary>
        private grproLib.GridppReport Report = new grproLib.GridppReportClass();
        private DevExpress.XtraEditors.PanelControl pcEdit;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.TextEdit txtSONO;
        private DevExpress.XtraEditors.LabelControl labelControl37;
        private DevExpress.XtraEditors.MemoEdit txtRemark;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtVerNo;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.DateEdit txtCreationDate;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        private DevExpress.XtraEditors.DateEdit txtAppDate;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private IContainer components = null;
        private DevExpress.XtraGrid.Columns.GridColumn colD_StockCode;
        private DevExpress.XtraGrid.Columns.GridColumn colSONO;
        private DevExpress.XtraGrid.Columns.GridColumn colSalesman;
        private DevExpress.XtraGrid.Columns.GridColumn colFlagApp;
        private DevExpress.XtraGrid.Columns.GridColumn colCreationDate;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
        private System.Windows.Forms.ImageList imageList1;
        private PanelControl panelControl1;
        private DevExpress.XtraGrid.Columns.GridColumn colRemark;
        private DevExpress.XtraGrid.Columns.GridColumn colCustomerName;
        private DevExpress.XtraGrid.Columns.GridColumn colAmount;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraEditors.PanelControl panelDetailPage;
        private DevExpress.XtraEditors.PanelControl panelControl6;
        private DevExpress.XtraEditors.LookUpEdit txtCreatedBy;
        private DevExpress.XtraEditors.LookUpEdit txtAppUser;
        private DevExpress.XtraEditors.LookUpEdit txtSalesman;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit11;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit12;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Qty;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtraTabPage1;
        private TextEdit txtIsAddStock;
        private ucAttachment ucAttachment1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Queue1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ReceiveUser;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ReceiveDate;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Remark1;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit16;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit4;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit17;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit18;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit19;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit20;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit21;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit22;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit23;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit24;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit25;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit5;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit26;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit27;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit4;
        private XtraTabControl xtraTabControl2;
        private XtraTabPage xtraTabPage2;
        private XtraTabPage xtraTabPage3;
        private RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditColor;
        private GridView gvReceiveNote;
        private CustomGridControl gcReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Amount1;
        private DevExpress.XtraGrid.Columns.GridColumn colContractID;
        private DevExpress.XtraEditors.LabelControl labelControl30;
        private TextEdit txtIsGoodsOrMaterial;
        private CheckEdit TxtIsExtractPartName;
        private CheckEdit TxtIsExtractPartStandard;
        private CheckEdit TxtIsComputePartStandard;
        private LookUpEdit TxtRate1;
        private LabelControl labelControl17;
        private TextEdit TxtLoss;
        private LabelControl labelControl16;
        private TextEdit TxtLoss2;
        private LabelControl labelControl15;
        private TextEdit TxtLoss1;
        private LabelControl labelControl14;
        private LookUpEdit TxtRate2;
        private LabelControl labelControl4;
        private LookUpEdit TxtUnit2;
        private LabelControl labelControl13;
        private LabelControl labelControl11;
        private LookUpEdit TxtUnit1;
        private LabelControl labelControl10;
        private LookUpEdit TxtUnit;
        private LabelControl labelControl9;
        private LookUpEdit txtType;
        private LabelControl labelControl7;
        private TextEdit TxtStandard;
        private LabelControl labelControl18;
        private TextEdit txtBarcode;
        private TextEdit txtPcode;
        private LabelControl labelControl24;
        private LabelControl labelControl25;
        private TextEdit txtPname;
        private LabelControl labelControl26;
        private LabelControl labelControl27;
        private TextEdit txtPrice;
        private TextEdit txtSupplier;
        private LabelControl labelControl28;
        private GridColumn gridColumn1;
        private TextEdit txtColorID;
        private XtraTabPage xtraTabPage4;
        private TextEdit txtLowerLimit;
        private LabelControl labelControl20;
        private TextEdit txtUpperLimit;
        private LabelControl labelControl19;
        private TextEdit txtCostPrice;
        private LabelControl labelControl6;
        private GridColumn gridColumn2;
        private GridColumn gridColumn3;
        private TextEdit txtMnemonicCode;
        private LabelControl labelControl33;
        private TextEdit txtPlaceOrigin;
        private LabelControl labelControl32;
        private LookUpEdit txtBrand;
        private LabelControl labelControl31;
        private RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditGoodsID;
        private CustomGridView repositoryItemCustomGridLookUpEdit1View;
        private GridColumn gridColumn4;
        private GridColumn gridColumn5;
        private GridColumn gridColumn6;
        private GridColumn gridColumn7;
        private GridColumn gridColumn8;
        private GridColumn gridColumn9;
        private GridColumn gridColumn10;
        private GridColumn gridColumn11;
        private GridColumn gridColumn12;
        private GridColumn gridColumn13;
        private GridColumn gridColumn14;
        private GridColumn gridColumn15;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit CustomGridLookUpEditColor2;
        private CustomGridView customGridView1;
        private GridColumn gridColumn16;
        private XtraTabPage xtraTabPage5;
        private TextEdit txtLastUpdatedBy;
        private LabelControl labelControl35;
        private LabelControl labelControl34;
        private DateEdit txtLastUpdateDate;
        private LabelControl labelControl36;
        private CustomGridLookUpEdit txtSeason;
        private LabelControl labelControl38;
        private CustomGridLookUpEdit txtSizeGroup;
        private TextEdit txtfyprice;
        private LabelControl labelControl39;
        private TextEdit txtdzprice;
        private LabelControl labelControl40;
        private TextEdit txtkyprice;
        private LabelControl labelControl41;
        private TextEdit txtqpprice;
        private LabelControl labelControl42;
        private TextEdit txthpprice;
        private LabelControl labelControl43;
        #region 窗体设计器生成的代码
        public frmBusinessProduct()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Runs the base InitializeForm when the Load event fires, after the constructor has built
        /// every control.
        /// </summary>
        private void frmSO_Load(object sender, System.EventArgs e)
        {
            InitializeForm();
        }
        /// <summary>
        /// Walks the visible columns from right to left, stops at the first editable one, and
        /// reports whether it is the focused column. Example: columns A (editable), B (read-only),
        /// C (editable), D (read-only), with C focused at index 2. D is skipped, C is editable and
        /// its index equals 2, so the result is true. With A focused the result is false. With no
        /// editable column the loop ends and the result is true.
        /// </summary>
        private static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            // If focusedColumn is not visible, IndexOf gives -1, which never matches, so the
            // result is false whenever any editable column exists.
            int focusedIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                GridColumn column = view.VisibleColumns[i];
                if (!column.OptionsColumn.AllowEdit) continue;
                if (focusedIndex != i) return false;
                return true;
            }
            return true;
        }

        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Double-clicking a summary row opens it in one of two ways, chosen by
        /// DoubleClickIntoEditMode in the current configuration. It does nothing when there is no
        /// configuration or no data. Any exception from these steps is caught and discarded, so the
        /// click raises no error dialog.
        /// </summary>
        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (SystemConfig.CurrentConfig == null)
                    return;
                if (!HasData())
                    return;
                // The edit button is looked up once and passed to both branches, so the view-only
                // branch also reports against that button.
                IButtonInfo button = _buttons.GetButtonByName("btnEdit");
                if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                {
                    // Entering edit mode also needs the edit right. Without it the double click
                    // does nothing at all, not even a read-only view.
                    if (ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
                    {
                        DoEdit(button);
                    }
                }
                else
                {
                    DoViewContent(button);
                    // After DoViewContent the detail editors are switched off again, which keeps
                    // the opened record view-only.
                    SetDetailEditorsAccessable(_DetailGroupControl, false);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The attachment control is kept in the same mode as the form, so files can be changed
        /// only while the record is editable.
        /// </summary>
        protected override void SetViewMode()
        {
            base.SetViewMode();
            ucAttachment1.SetViewMode();
        }
        protected override void SetEditMode()
        {
            base.SetEditMode();
            ucAttachment1.SetEditMode();
            // The creator stays locked even in edit mode, because DoAdd fills it from the
            // logged-in account.
            txtCreatedBy.Enabled = false;
        }

        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
        }


        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// A null search result is ignored. Otherwise UpdateCurrentRow commits the focused detail
        /// row's pending edits to its data source.
        /// </summary>
        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null)
                return;
            int rowHandle = gvDetail.FocusedRowHandle;
            gvDetail.UpdateCurrentRow();
        }

        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
        }

        /// <summary>
        /// Overrides the base with an empty body, so this form resets no summary-row field.
        /// </summary>
        protected override void SetSummaryRowZero(System.Data.DataRow summaryRow)
        {
            
        }
 
        #region  单据的dataset增删改功能

        /// <summary>
        /// Starts a new record through the base, stamps the creator, and appends 10 blank detail
        /// rows and 6 blank receive-note rows for direct entry.
        /// </summary>
        public override void DoAdd(IButtonInfo sender)
        {
            base.DoAdd(sender);
            SetEditorBindingValue(txtCreatedBy, Loginer.CurrentUser.AccountName);
            // These padding rows are harmless. DoSave removes any detail row whose GoodsID is
            // still empty and any receive-note row whose TraderID is still empty, so untouched
            // rows are never saved.
            for (int i = 0; i < 10; i++)
            {
                CreateOneDetail(gvDetail, 0);
            }
			for(int i=0;i<6;i++)
			{				
				CreateOneDetail(gvReceiveNote, 0);				
			}            
            // Focus moves to the first row of each grid so that typing starts at the top.
            gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0;
            // The product code can be typed only while adding. DoEdit disables it, so an existing
            // record keeps its code.
            this.txtPcode.Enabled = true;
            
        }

        /// <summary>
        /// Edits the focused record through the base, then appends the same blank padding as DoAdd
        /// after the rows already loaded. DoSave strips the blank rows again.
        /// </summary>
        public override void DoEdit(IButtonInfo sender)
        {
            base.DoEdit(sender);
            for (int i = 0; i < 10; i++)
            {
                CreateOneDetail(gvDetail, 0);
            }
			for(int i=0;i<6;i++)
			{				
				CreateOneDetail(gvReceiveNote, 0);				
			}            
            gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0;
            this.txtPcode.Enabled = false;
        }
        public override void DoSave(IButtonInfo sender)
        {
            // The last-update stamps are set before anything is validated, so they are part of the
            // row that gets saved.
            txtLastUpdateDate.DateTime = System.DateTime.Today;
            txtLastUpdatedBy.Text = Loginer.CurrentUser.AccountName;
            UpdateLastControl();
            
            // If summary validation fails, the method returns before any row is removed, and the
            // padding rows stay in place for the user.
            if (false == ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_BusinessProduct.__TableName])) return;
          
            // Removes each live detail row whose GoodsID converts to an empty string. Rows already
            // marked Deleted are skipped, because reading a field of a deleted DataRow throws.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessProductDetail.__TableName].Rows.Count; i++)
            {
                DataRow dr = _BLL.CurrentBusiness.Tables[tb_BusinessProductDetail.__TableName].Rows[i];
                if (dr.RowState != DataRowState.Deleted)
                {
					if (ConvertEx.ToString(dr[tb_BusinessProductDetail.GoodsID]) == string.Empty)
                    {
                        _BLL.CurrentBusiness.Tables[tb_BusinessProductDetail.__TableName].Rows.Remove(dr);
                        // Rows.Remove shifts the later rows down by one, so i is stepped back to
                        // re-examine the same index. Example: rows [X, blank, Y] give i=1, the
                        // blank row is removed, i becomes 0 and then 1, and Y is checked instead
                        // of being skipped.
                        i--;
                    }
                }
            }
			
			// Same stripping for the receive-note rows, keyed on TraderID, with the same index
			// step-back after each removal.
			for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessProductReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow dr = _BLL.CurrentBusiness.Tables[tb_BusinessProductReceiveNote.__TableName].Rows[i];
                if (dr.RowState != DataRowState.Deleted)
                {
					if (ConvertEx.ToString(dr[tb_BusinessProductReceiveNote.TraderID]) == string.Empty)
                    {
                        _BLL.CurrentBusiness.Tables[tb_BusinessProductReceiveNote.__TableName].Rows.Remove(dr);
                        i--;
                    }
                }
            }
			
			// Both grids are validated only after stripping, so blank padding rows cannot fail
			// detail validation.
			if (false == ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_BusinessProductDetail.__TableName])) return;
            if (false == ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_BusinessProductReceiveNote.__TableName])) return;
            // The change log is written before saving, and only for an ordinary modification. A
            // save that follows DoChangeVersion skips it.
            if ((_UpdateType == UpdateType.Modify) && (!_BLL.OnChangeVersion)) _BLL.WriteLog();
            DataSet ds = _BLL.CreateSaveData(_BLL.CurrentBusiness, this._UpdateType);
            // CreateSaveData builds the dataset to send from the current business data and the
            // update type. Save returns a result carrying the success flag, the document number in
            // DocNo and, for a version change, the new version in Tag.
            SaveResult rtn = _BLL.Save(ds);
            if (rtn.Success)
            {
                // Attachments are stored under the document number the save returned, so a new
                // record's files are linked to its freshly assigned key.
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, rtn.DocNo);
                // A newly added record gets its key only from the save result. It is written back
                // into the bound row so later edits target the stored record.
                if (_UpdateType == UpdateType.Add) _BLL.DataBindRow[tb_BusinessProduct.__KeyName] = rtn.DocNo;
                if (_UpdateType == UpdateType.Modify) _BLL.NotifyUser();
                if (_BLL.OnChangeVersion)
                {
                    // The placeholder text that DoChangeVersion put in the version editor is
                    // replaced here by the real version from rtn.Tag. The flag is then cleared, so
                    // the next save counts as an ordinary modification and writes the log again.
                    _BLL.DataBindRow[tb_BusinessProduct.VerNo] = rtn.Tag;
                    _BLL.OnChangeVersion = false;
                }

                // The summary grid row and the editor bindings are refreshed from the saved row.
                // For an added record the grid moves to the last row, where the new record was
                // appended.
                UpdateSummaryRow(_BLL.DataBindRow);
                DoBindingSummaryEditor(_BLL.DataBinder);
                if (_UpdateType == UpdateType.Add) gvSummary.MoveLast();
                // base.DoSave runs only after a successful save. On failure the form stays as it
                // was, and the padding rows removed above are not put back.
                base.DoSave(sender);
                // The cached goods dictionary is reloaded, so lookups elsewhere see the saved
                // product.
                DataDictCache.RefreshCache("tb_Goods", "产品资料");
                Msg.ShowInformation("保存成功!");
                
            }
            else
                Msg.Warning("保存失败!"); 
        }

        public override void DoUNDO(IButtonInfo sender)
        {
            base.DoUNDO(sender);
        }

        /// <summary>
        /// If the base reports an error, nothing else changes. Otherwise the version gets a
        /// placeholder that DoSave replaces with the real version, and the approval date and user
        /// are cleared so the changed record shows no approval.
        /// </summary>
        public override void DoChangeVersion(IButtonInfo button)
        {
            base.DoChangeVersion(button);
            if (button.ErrorOccurred) return;
            SetEditorBindingValue(txtVerNo, "*变更*");
            SetEditorBindingValue(txtAppDate, DBNull.Value);
            SetEditorBindingValue(txtAppUser, DBNull.Value);
        }

        /// <summary>
        /// Requires a focused summary row, then opens the modify-log child form in the MDI parent
        /// and shows the log for this form's Name.
        /// </summary>
        public override void DoShowModifyHistory(IButtonInfo button)
        {
            AssertFocusedRow();
            Form frmModify = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmModifyLog));
            (frmModify as frmModifyLog).ShowModifyLog(this.Name);            
        }

        /// <summary>
        /// Opens the version-history child form and passes it _BLL as IBusinessLogBLL, the key
        /// value of the focused summary row, and this form's type.
        /// </summary>
        public override void DoShowVersionHistory(IButtonInfo button)
        {
            
            AssertFocusedRow();
            Form frmVer = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmBusinessLog));
            (frmVer as frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL, GetSummaryFieldValue(tb_BusinessProduct.__KeyName), this.GetType());
            
        }

        /// <summary>
        /// The detail panel, the custom buttons of both grids and both grids' editability all
        /// follow the base DataChanged flag, so they open only while a record is being added or
        /// changed.
        /// </summary>
        protected override void ButtonStateChanged(UpdateType currentState)
        {
            this.SetDetailEditorsAccessable(panelDetailPage, base.DataChanged);
            this.SetGridCustomButtonAccessable(this.gcDetail, base.DataChanged);
            this.SetGridCustomButtonAccessable(this.gcReceiveNote, base.DataChanged);
            this.gvDetail.OptionsBehavior.Editable = base.DataChanged;
            this.gvReceiveNote.OptionsBehavior.Editable = base.DataChanged;
		
            // The document number, version and approval editors are locked in every state. Their
            // values come only from saving, DoChangeVersion or the approval steps.
            txtSONO.Properties.ReadOnly = true;
            this.txtVerNo.Enabled = false;
            this.txtAppDate.Enabled = false;
            this.txtAppUser.Enabled = false;
        }
        public override bool ButtonAuthorized(int authorityValue)
        {
            // Passes straight through to the base authority check. The double-click handler relies
            // on it for the edit right.
            return base.ButtonAuthorized(authorityValue);
        }
       /// <summary>
       /// Whenever the detail editors are toggled, the custom buttons of gcDetail follow them.
       /// gcReceiveNote's buttons are toggled only in ButtonStateChanged.
       /// </summary>
       protected override void SetDetailEditorsAccessable(Control panel, bool value)
        {
            base.SetDetailEditorsAccessable(panel, value);
            this.SetGridCustomButtonAccessable(this.gcDetail, value);
        }
        #endregion
    }
}
