/*
 * Runs a document form in which a summary grid lists records and each record has a header, a goods
 * detail grid, a receive-note grid and attachments, all read from and written to tables in
 * _BLL.CurrentBusiness. DoAdd and DoEdit pad both grids with blank rows (ten goods lines, six
 * receive-note lines) so the user can type straight into them. DoSave then strips every padding
 * row left without a GoodsID or ReceiveUser, validates what remains, saves through _BLL and
 * refreshes the summary row. ButtonStateChanged and SetDetailEditorsAccessable make the grids and
 * the detail panel editable only while DataChanged is true. Double-clicking the summary grid
 * either toggles a per-row print flag or opens the focused record for editing or viewing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Core.Interfaces;
using Core.BLL_Base;
using Common;
using Library;
using Business;
using GridLookUpEdit_MultiAutoSearch;
using Models;
using System.IO;
using DevExpress.Utils;
using System.Data.SqlClient;
using grproLib;
namespace FormModule
{
    public partial class frmGoodsSpecial : frmBaseBusinessForm
    {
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
        private CustomGridControl gcDetail;
        private CustomGridView gvDetail;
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
        private DevExpress.XtraEditors.PanelControl pcEdit;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.TextEdit txtSONO;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.LabelControl labelControl36;
        private DevExpress.XtraEditors.LabelControl labelControl37;
        private DevExpress.XtraEditors.DateEdit txtHappenDay;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.MemoEdit txtRemark;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtVerNo;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtContractID;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.DateEdit txtCreationDate;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        private DevExpress.XtraEditors.DateEdit txtAppDate;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraGrid.Columns.GridColumn colD_StockCode;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Price;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Remark;
        private DevExpress.XtraGrid.Columns.GridColumn colSONO;
        private DevExpress.XtraGrid.Columns.GridColumn colSalesman;
        private DevExpress.XtraGrid.Columns.GridColumn colFlagApp;
        private DevExpress.XtraGrid.Columns.GridColumn colAppUser;
        private DevExpress.XtraGrid.Columns.GridColumn colAppDate;
        private DevExpress.XtraGrid.Columns.GridColumn colCreationDate;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_StockName;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraGrid.Columns.GridColumn colRemark;
        private DevExpress.XtraGrid.Columns.GridColumn colCustomerName;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.TextEdit txtAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colAmount;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraEditors.PanelControl panelDetailPage;
        private DevExpress.XtraEditors.PanelControl panelControl6;
        /// <summary>
        /// Disabled by SetEditMode, so the creator shown on a record cannot be changed while
        /// editing.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit txtCreatedBy;
        private DevExpress.XtraEditors.LookUpEdit txtAppUser;
        private DevExpress.XtraEditors.LookUpEdit txtSalesman;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit11;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit12;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        private CustomGridLookUpEdit txtCustomer;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        /// <summary>
        /// Set to "1" through its binding by DoAdd, as are txtRate and txtProfit, so a new record
        /// starts with those three fields at 1.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtIsAddStock;
        private Library.UserControls.ucAttachment ucAttachment1;
        private RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditGoodsID;
        private CustomGridView repositoryItemCustomGridLookUpEdit1View;
        private DevExpress.XtraGrid.Columns.GridColumn ColD_Color;
        private RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditColor;
        private CustomGridView customGridView1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraGrid.Views.Grid.GridView gvReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Queue1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ReceiveUser;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit CustomGridLookUpEditColor2;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ReceiveDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit5;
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
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit26;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit27;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit4;
        private CustomGridControl gcReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Standard;
        private DevExpress.XtraEditors.TextEdit txtProfit;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Amount1;
        private DevExpress.XtraEditors.TextEdit txtStandard;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.TextEdit txtGoodsName;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.TextEdit txtRate;
        private DevExpress.XtraEditors.ButtonEdit txtGoodsID;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        /// <summary>
        /// Disabled by both DoAdd and DoEdit, so this field is never typed into while a record is
        /// being added or changed.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit txtConnectedID;
        private DevExpress.XtraGrid.Columns.GridColumn ColD_Unit;
        private DevExpress.XtraGrid.Columns.GridColumn colPrintQty;
        /// <summary>
        /// Holds the text "打印" or "不打印" for each summary row; OnGridViewDoubleClick switches it
        /// between the two.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colPrint;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        /// <summary>
        /// Given the department read from Config.ini when a new record is added; it is left empty
        /// if the file is missing.
        /// </summary>
        private CustomGridLookUpEdit txtWarehouseID;
        private RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;
        private CustomGridView customGridView2;

        /// <summary>
        /// A Grid++ report object created together with each form instance, before the constructor
        /// body runs.
        /// </summary>
        GridppReport Report = new GridppReportClass();
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// InitializeComponent builds every designer control and grid column declared above, so it
        /// must run before any other member touches them.
        /// </summary>
        public frmGoodsSpecial()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }
        /// <summary>
        /// Hands setup to InitializeForm in the base form when the form is first shown, after the
        /// constructor has built the controls.
        /// </summary>
        private void frmSO_Load(object sender, EventArgs e)
        {
            InitializeForm();
        }
        /// <summary>
        /// Tells whether focusedColumn is the right-most visible column that allows editing. It
        /// scans visible columns from the right and stops at the first editable one. Example:
        /// visible A (editable), B (editable), C (read-only) with B focused gives
        /// focusedVisibleIndex 1; i = 2 is skipped, and i = 1 returns 1 == 1, so true.
        /// </summary>
        private static bool IsLastEditableColumn(DevExpress.XtraGrid.Views.Grid.GridView view, DevExpress.XtraGrid.Columns.GridColumn focusedColumn)
        {
            // IndexOf gives -1 for a column that is not visible, so such a column can never match
            // an editable position.
            int focusedVisibleIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                GridColumn column = view.VisibleColumns[i];
                if (!column.OptionsColumn.AllowEdit)
                    continue;
                return (focusedVisibleIndex == i) ? true : false;
            }
            // Reached only when no visible column is editable; in that case any focused column
            // counts as the last one.
            return true;
        }
        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// A double-click in the column captioned "打印" only flips that row's print flag and
        /// returns. Anywhere else it opens the focused record, either in edit mode or in read-only
        /// view mode, depending on the DoubleClickIntoEditMode setting. Any exception raised while
        /// opening the record is caught and discarded, so the double-click ends quietly.
        /// </summary>
        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            if (gvSummary.FocusedColumn.Caption == "打印")
            {
                // Convert.ToString turns a null cell into "", so an empty cell falls into the else
                // branch and becomes "打印" on its first double-click.
                if ((Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, colPrint)) == "打印"))
                {
                    gvSummary.SetFocusedRowCellValue(colPrint, (Object)("不打印"));
                }
                else if ((Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, colPrint)) != "打印"))
                {
                    gvSummary.SetFocusedRowCellValue(colPrint, (Object)("打印"));
                }

                // Returning here keeps a click on the print column from also opening the record.
                return;
            }
            try
            {
                // Without a loaded configuration or a focused record, there is nothing to open, so
                // the click is ignored.
                if (SystemConfig.CurrentConfig == null)
                    return;
                if (!HasData())
                    return;
                // The same button object, found by its name "btnEdit", is passed to both DoEdit
                // and DoViewContent.
                IButtonInfo button1 = this._buttons.GetButtonByName("btnEdit");
                // Edit mode is entered only if the user is also authorised for BUTTON_EDIT;
                // without that right, the double-click does nothing.
                if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                {
                    if (this.ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
                        this.DoEdit(button1);
                }
                else
                {
                    // After the content is shown, the editors in _DetailGroupControl are switched
                    // off so the record can only be viewed.
                    this.DoViewContent(button1);
                    this.SetDetailEditorsAccessable(_DetailGroupControl, false);
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// Keeps the attachment control in the same mode as the form, so attachments cannot be
        /// changed while the record is only being viewed.
        /// </summary>
        protected override void SetViewMode()
        {
            base.SetViewMode();
            ucAttachment1.SetViewMode();
        }
        /// <summary>
        /// Puts the attachment control into edit mode along with the form.
        /// </summary>
        protected override void SetEditMode()
        {
            base.SetEditMode();
            ucAttachment1.SetEditMode();

            txtCreatedBy.Enabled = false;
        }

        /// <summary>
        /// After the base handling, narrows the detail grid's lookup filter to the newly focused
        /// row's goods.
        /// </summary>
        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            // Builds an SQL fragment that starts with And, so it is added to an existing
            // condition. Single quotes are doubled so the value stays inside its literal; a
            // GoodsID of A'B becomes 货号 ='A''B'. Rows whose 货号 equals 'Goods02' always pass the
            // filter.
            gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(this.gvDetail.GetRowCellValue(this.gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
        }

        private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {

        }

        /// <summary>
        /// Checks a typed goods code against the product table when its cell editor loses focus.
        /// The check runs only in add or edit mode, and only when the text is not empty.
        /// </summary>
        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            // While the form is only being viewed, no lookup is done and the typed text is
            // accepted as it is.
            if (!base.IsAddOrEditMode)
                return;
            if (string.IsNullOrEmpty((sender as DevExpress.XtraEditors.ButtonEdit).Text))
                return;

            string strStockCode = (sender as DevExpress.XtraEditors.ButtonEdit).Text.Trim();

            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_PromotionDetail.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_PromotionDetail.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
            }
            //检查是否存在
            DataTable SearchTable = new bllProduct().GetDataByKey(strStockCode);
            // The first matching product row is used; the row's goods fields are filled in, and
            // the lookup filter is rebuilt so it follows the code just written.
            if (SearchTable.Rows.Count > 0)
            {
                this.SearchStockCallBack(SearchTable.Rows[0]);
                gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(this.gvDetail.GetRowCellValue(this.gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
            }
            else
            {
                // Cancelling the validation keeps focus in the editor until the code is corrected
                // or cleared; the message says the goods code does not exist.
                e.Cancel = true;
                Common.Msg.Warning("货品编号不存在！");

            }
        }

        /// <summary>
        /// Copies five goods fields (code, name, standard, colour, unit) from a product row into
        /// the focused detail row. A null row leaves the grid unchanged.
        /// </summary>
        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null) return;
            int rowHandle = gvDetail.FocusedRowHandle;
            gvDetail.SetRowCellValue(rowHandle, colD_StockCode, ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            gvDetail.SetRowCellValue(rowHandle, colD_StockName, ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
            gvDetail.SetRowCellValue(rowHandle, colD_Standard, ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            gvDetail.SetRowCellValue(rowHandle, ColD_Color, ConvertEx.ToString(resultRow[tb_Goods.Color]));
            gvDetail.SetRowCellValue(rowHandle, ColD_Unit, ConvertEx.ToString(resultRow[tb_Goods.Unit]));
            // Commits the five cell values to the underlying detail DataRow, so later code reading
            // the table sees them.
            gvDetail.UpdateCurrentRow();
        }

        private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
        }

        /// <summary>
        /// On the summary row passed in, only the Amount field is reset to zero.
        /// </summary>
        protected override void SetSummaryRowZero(System.Data.DataRow summaryRow)
        {
            summaryRow[tb_Promotion.Amount] = 0;
        }
        /// <summary>
        /// Starts a new record through the base form and then fills in defaults. IsAddStock, Rate
        /// and Profit become "1", and the warehouse is taken from the current department in
        /// Config.ini. Both grids are then padded with blank rows for entry.
        /// </summary>
        public override void DoAdd(IButtonInfo sender)
        {

            base.DoAdd(sender);

            SetEditorBindingValue(this.txtIsAddStock, "1");
            SetEditorBindingValue(this.txtRate, "1");
            SetEditorBindingValue(this.txtProfit, "1");
            this.txtConnectedID.Enabled = false;
            //设置当前仓库
            string dingq = "";
            // The Config.ini file is looked for in the application's startup folder; if it does
            // not exist, dingq stays "" and the warehouse is bound empty.
            string path = Application.StartupPath + "\\Config.ini";
            if (File.Exists(path))
            {
                IniFile ini = new IniFile(path);

                string value1 = ini.IniReadValue("LoginWindow", "当前部门");
                dingq = ini.IniReadValue("LoginWindow", "当前部门");
            }
            this.SetEditorBindingValue(this.txtWarehouseID, dingq);
            // Ten blank goods lines are appended; any still without a GoodsID are removed again by
            // DoSave before validation.
            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);

            // Six blank receive-note lines are appended; any still without a ReceiveUser are
            // dropped by DoSave.
            this.CreateOneDetail(this.gvReceiveNote, 0);
            this.CreateOneDetail(this.gvReceiveNote, 0);
            this.CreateOneDetail(this.gvReceiveNote, 0);
            this.CreateOneDetail(this.gvReceiveNote, 0);
            this.CreateOneDetail(this.gvReceiveNote, 0);
            this.CreateOneDetail(this.gvReceiveNote, 0);

            // Focus returns to the first row of each grid after the rows are appended, so entry
            // starts at the top.
            this.gvReceiveNote.FocusedRowHandle = 0;
            this.gvDetail.FocusedRowHandle = 0;
        }

        /// <summary>
        /// Puts an existing record into edit mode and appends the same ten goods and six
        /// receive-note blank rows as DoAdd. Padding rows that stay blank are removed again by
        /// DoSave, so each edit can add more of them.
        /// </summary>
        public override void DoEdit(IButtonInfo sender)
        {

            base.DoEdit(sender);
            this.txtConnectedID.Enabled = false;

            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);
            this.CreateOneDetail(this.gvDetail, 0);

            this.CreateOneDetail(this.gvReceiveNote, 0);
            this.CreateOneDetail(this.gvReceiveNote, 0);
            this.CreateOneDetail(this.gvReceiveNote, 0);
            this.CreateOneDetail(this.gvReceiveNote, 0);
            this.CreateOneDetail(this.gvReceiveNote, 0);
            this.CreateOneDetail(this.gvReceiveNote, 0);

            this.gvReceiveNote.FocusedRowHandle = 0;
            this.gvDetail.FocusedRowHandle = 0;
        }

        /// <summary>
        /// Saves in a fixed order. First it commits the editor still being edited, then validates
        /// the header. Next it removes blank padding rows and validates both detail tables. Only
        /// then does it build the save data and call _BLL.Save. On success, attachments, the key,
        /// the version number and the summary grid are updated before the base confirmation runs.
        /// </summary>
        public override void DoSave(IButtonInfo sender)
        {
            #region 数据检验
            // Pushes the value still held in the focused editor into its binding; without this the
            // last typed value would be missed by the checks below.
            base.UpdateLastControl();
            if (!this.ValidatingSummaryData(
                _BLL.CurrentBusiness.Tables[tb_Promotion.__TableName])
                )
            {
                return;
            }

            // Drops goods lines with an empty GoodsID; these are mostly the padding rows created
            // by DoAdd and DoEdit.
            for (int t = 0; t < _BLL.CurrentBusiness.Tables[tb_PromotionDetail.__TableName].Rows.Count; t++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_PromotionDetail.__TableName].Rows[t];
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                if (ConvertEx.ToString(row[tb_PromotionDetail.GoodsID]) == string.Empty)
                {
                    // Rows.Remove takes the row out of the table rather than marking it Deleted,
                    // so it is no longer there when the save data is built.
                    _BLL.CurrentBusiness.Tables[tb_PromotionDetail.__TableName].Rows.Remove(row);

                    // Removing shifts later rows down one place, so t is stepped back to
                    // re-examine the row that moved into it. Example: [X, blank, Y] becomes [X, Y]
                    // at t = 1, t drops to 0, and the loop then checks Y at 1.
                    t--;
                }
            }
            for (int t = 0; t < _BLL.CurrentBusiness.Tables[tb_PromotionReceiveNote.__TableName].Rows.Count; t++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_PromotionReceiveNote.__TableName].Rows[t];
                // Fields of a row marked Deleted cannot be read through its current version, so
                // such rows are skipped before ReceiveUser is checked.
                if (row.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(row[tb_PromotionReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_PromotionReceiveNote.__TableName].Rows.Remove(row);
                    t--;
                }
            }

            // Both detail tables are validated only after the blank rows are gone, so padding rows
            // do not fail the checks.
            if (!this.ValidatingDetailData(
                _BLL.CurrentBusiness.Tables[tb_PromotionDetail.__TableName]
                ))
            {
                return;
            }
            if (!this.ValidatingDetailData1(
                _BLL.CurrentBusiness.Tables[tb_PromotionReceiveNote.__TableName]
                ))
            {
                return;
            }
            // For an ordinary modification (not a version change), WriteLog runs before the save.
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion)
                _BLL.WriteLog();
            // The save data is built from the current tables according to whether the record is
            // being added or modified.
            DataSet SaveData = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
            SaveResult Result = _BLL.Save(SaveData);
            if (Result.Success)
            {
                // Attachments are stored under the DocNo returned by the save, so they are posted
                // only after the save succeeds.
                PostAttachFiles(this.ucAttachment1.StorateStrategy.AttachmentStorage, Result.DocNo);
                // A new record takes its key from the DocNo produced by the save.
                if (_UpdateType == UpdateType.Add)
                    _BLL.DataBindRow[tb_Promotion.__KeyName] = Result.DocNo;
                if (_UpdateType == UpdateType.Modify)
                    _BLL.NotifyUser();//新增不通知

                // After a version change, VerNo receives the value returned in Result.Tag,
                // replacing the "*变更*" placeholder set by DoChangeVersion. The flag is then
                // cleared so the next save is treated as a normal modification.
                if (_BLL.OnChangeVersion)
                {
                    _BLL.DataBindRow[tb_Promotion.VerNo] = Result.Tag;
                    _BLL.OnChangeVersion = false;
                }

                // The saved values are copied back to the summary grid row, and the header editors
                // are rebound to the current record.
                this.UpdateSummaryRow(_BLL.DataBindRow);          //更新摘要区
                DoBindingSummaryEditor(_BLL.DataBinder);     //绑定当前记录
                // A newly added record is shown at the end of the summary grid, so focus moves to
                // the last row.
                if (_UpdateType == UpdateType.Add)
                    gvSummary.MoveLast();//跳转到末条

                base.DoSave(sender);     //显示保存成功的信息
                Common.Msg.ShowInformation("保存成功!");
            }
            else
                Common.Msg.Warning("保存失败!");


            #endregion
        }
        public override void DoUNDO(IButtonInfo sender)
        {

            base.DoUNDO(sender);
        }
        /// <summary>
        /// Starts a version change in the base form and, if no error occurred, marks the version
        /// number "*变更*" and clears the approval date and approver on the bound record. DoSave
        /// later swaps the placeholder for the version returned by the save.
        /// </summary>
        public override void DoChangeVersion(IButtonInfo button)
        {
            base.DoChangeVersion(button);

            if (!button.ErrorOccurred)
            {
                this.SetEditorBindingValue(this.txtVerNo, "*变更*");
                this.SetEditorBindingValue(this.txtAppDate, DBNull.Value);
                this.SetEditorBindingValue(this.txtAppUser, DBNull.Value);
            }
        }

        /// <summary>
        /// Requires a focused summary row, then opens the modification log as an MDI child of this
        /// form's parent and shows the entries for this form's Name.
        /// </summary>
        public override void DoShowModifyHistory(IButtonInfo button)
        {
            base.AssertFocusedRow();
            frmModifyLog SC = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmModifyLog)) as frmModifyLog;
            SC.ShowModifyLog(this.Name);
        }
        /// <summary>
        /// Requires a focused summary row, then opens the business log for that record's key value,
        /// passing _BLL and this form's type.
        /// </summary>
        public override void DoShowVersionHistory(IButtonInfo button)
        {
            base.AssertFocusedRow();
            frmBusinessLog SC = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmBusinessLog)) as frmBusinessLog;
            SC.ShowBusinessLog(_BLL as IBusinessLogBLL, GetSummaryFieldValue(tb_Promotion.__KeyName), this.GetType());
        }

        /// <summary>
        /// The detail panel, both grids and their custom buttons can be edited only while
        /// DataChanged is true.
        /// </summary>
        protected override void ButtonStateChanged(UpdateType currentState)
        {
            this.SetDetailEditorsAccessable(panelDetailPage, DataChanged);
            SetGridCustomButtonAccessable(gcDetail, DataChanged);
            SetGridCustomButtonAccessable(gcReceiveNote, DataChanged);
            this.gvDetail.OptionsBehavior.Editable = DataChanged;
            this.gvReceiveNote.OptionsBehavior.Editable = DataChanged;

            // Document number, version, approval date, approver and amount stay read-only or
            // disabled in every state; their values arrive through bindings or code such as
            // DoChangeVersion.
            this.txtSONO.Properties.ReadOnly = true;
            this.txtVerNo.Enabled = false;
            this.txtAppDate.Enabled = false;
            this.txtAppUser.Enabled = false;
            this.txtAmount.Enabled = false;
        }
        /// <summary>
        /// Passes the check straight to the base form; this is where form-specific rules for button
        /// rights would go.
        /// </summary>
        public override bool ButtonAuthorized(int authorityValue)
        {
            return base.ButtonAuthorized(authorityValue);
        }
        /// <summary>
        /// After the base handling, the goods grid's custom buttons follow the same flag as the
        /// detail editors. The receive-note grid's buttons are set separately, in
        /// ButtonStateChanged.
        /// </summary>
        protected override void SetDetailEditorsAccessable(Control panel, bool value)
        {
            base.SetDetailEditorsAccessable(panel, value);
            this.SetGridCustomButtonAccessable(this.gcDetail, value);
        }
    }
}
