/*
 * Edits a business document made of a header, a grid of goods lines (gvDetail) and a grid of
 * receive notes (gvReceiveNote), on top of a base business form that drives the add, edit, view
 * and save workflow through _BLL and its bound DataSet. Typing a goods code looks up the product
 * and fills the focused line. Price and quantity edits recompute the line amounts and rebuild the
 * header total from the grid summaries. Add and Edit pad both grids with blank rows, and save
 * strips those rows before validating, persisting and posting attachments under the returned
 * document number.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Library;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using Models;
using Common;
using Business;
using System.Data;
using DevExpress.XtraGrid.Columns;
using GridLookUpEdit_MultiAutoSearch;
using grproLib;

namespace FormModule
{
    public partial class frmOtherBusinessAccount : Library.frmBaseBusinessForm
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
        private DevExpress.XtraGrid.Columns.GridColumn colD_Amount;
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
        private DevExpress.XtraEditors.LookUpEdit txtCreatedBy;
        private DevExpress.XtraEditors.LookUpEdit txtAppUser;
        private DevExpress.XtraEditors.LookUpEdit txtSalesman;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit11;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit12;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        private GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtCustomer;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Qty;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraEditors.TextEdit txtIsAddStock;
        private Library.UserControls.ucAttachment ucAttachment1;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditGoodsID;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView repositoryItemCustomGridLookUpEdit1View;
        private DevExpress.XtraGrid.Columns.GridColumn ColD_Color;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditColor;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView1;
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
        private GridLookUpEdit_MultiAutoSearch.CustomGridControl gcReceiveNote;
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
        private DevExpress.XtraEditors.ButtonEdit txtConnectedID;
        private DevExpress.XtraGrid.Columns.GridColumn ColD_Unit;
        private DevExpress.XtraGrid.Columns.GridColumn colPrintQty;
        private DevExpress.XtraGrid.Columns.GridColumn colPrint;
        private DevExpress.XtraGrid.Columns.GridColumn colD_InOrderID;
        private DevExpress.XtraGrid.Columns.GridColumn colD_InDate;
        private DevExpress.XtraGrid.Columns.GridColumn colD_WQty;
        private DevExpress.XtraGrid.Columns.GridColumn colD_WAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colD_YQty;
        private DevExpress.XtraGrid.Columns.GridColumn colD_YAmount;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView2;
        private System.ComponentModel.IContainer components = null;

        GridppReport Report = new GridppReportClass();

        public frmOtherBusinessAccount()
        {
            InitializeComponent();
        }

        private void frmSO_Load(object sender, EventArgs e)
        {
            InitializeForm();
        }

        /// <summary>
        /// Reports whether the focused column is the rightmost visible column that still allows
        /// editing. It scans from the last visible column leftward, skips read-only columns, and
        /// decides on the first editable one it meets. Example: visible columns A (editable), B
        /// (editable), C (read-only) with B focused: i=2 is skipped, i=1 is editable and equals B's
        /// index 1, so the result is true; with A focused it is false. If no visible column is
        /// editable, it returns true. A focused column that is not visible has index -1, so the
        /// result is false whenever an editable column exists.
        /// </summary>
        static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            int indexOfFocusedColumn = view.VisibleColumns.IndexOf(focusedColumn);
            int lastVisibleColumnIndex = view.VisibleColumns.Count - 1;
            for (int i = lastVisibleColumnIndex; i >= 0; i--)
            {
                DevExpress.XtraGrid.Columns.GridColumn column = view.VisibleColumns[i];
                if (!column.OptionsColumn.AllowEdit)
                    continue;
                if (indexOfFocusedColumn != i)
                    return false;
                return true;
            }
            return true;
        }

        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// A double-click on the column captioned "打印" toggles that row's print cell instead of
        /// opening the record. A value of "打印" becomes "不打印", and any other value, including empty,
        /// becomes "打印".
        /// </summary>
        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            if (gvSummary.FocusedColumn.Caption == "打印")
            {
                if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, this.colPrint)) == "打印")
                {
                    gvSummary.SetFocusedRowCellValue(colPrint, "不打印");
                }
                else if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, this.colPrint)) != "打印")
                {
                    gvSummary.SetFocusedRowCellValue(colPrint, "打印");
                }
            }
            else
            {
                try
                {
                    // Outside the print column, a double-click opens the focused summary record.
                    // It stops early when there is no current configuration or no data. Otherwise
                    // the DoubleClickIntoEditMode setting chooses between full edit (only with
                    // edit permission) and read-only viewing.
                    Core.Interfaces.IButtonInfo button;
                    if (Common.SystemConfig.CurrentConfig == null)
                        return;
                    if (!this.HasData())
                        return;
                    button = _buttons.GetButtonByName("btnEdit");
                    if (Common.SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                    { // 双击进入编辑模式
                        if (this.ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
                            DoEdit(button);
                    }
                    else
                    {
                        this.DoViewContent(button);
                        // Viewing reuses the edit button's info, so the detail editors are locked
                        // explicitly afterwards to keep the content read-only.
                        this.SetDetailEditorsAccessable(_DetailGroupControl, false);
                    }
                }
                catch
                {

                }
            }

        }

        protected override void SetViewMode()
        {
            base.SetViewMode();
            // The attachment control keeps its own mode, so it is switched along with the base
            // form's editors.
            ucAttachment1.SetViewMode();
        }

        protected override void SetEditMode()
        {
            base.SetEditMode();
            ucAttachment1.SetEditMode();
            // This runs after base.SetEditMode, so the creator field stays disabled even if the
            // base call enables the editors.
            txtCreatedBy.Enabled = false;
        }

        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            // Narrows the detail view's SQL filter to rows whose 货号 equals the focused line's
            // GoodsID or the fixed code 'Goods02'. The value is quote-escaped first. A null
            // GoodsID converts to an empty string and gives 货号 =''.
            this.gvDetail.FilterSqlPart = " And (货号 ='" + EscapeSqlValue(this.gvDetail.GetRowCellValue(this.gvDetail.FocusedRowHandle, "GoodsID")) + "' or 货号='Goods02') ";
        }

        private static string EscapeSqlValue(object value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, e.g.
            // O'Neil becomes O''Neil. A null value converts to an empty string.
            return Convert.ToString(value).Replace("'", "''");
        }


        private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {

        }

        /// <summary>
        /// Validates a typed goods code only in add or edit mode, and lets an empty editor pass. A
        /// matching product fills the focused line. An unknown code cancels validation, which keeps
        /// focus in the editor, and shows a warning. Only the first matching row is used.
        /// </summary>
        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            if (!IsAddOrEditMode)
                return;
            if (string.IsNullOrEmpty((sender as ButtonEdit).Text))
                return;

            string barStockCode = (sender as ButtonEdit).Text.Trim();
            //条码在库存表中应是唯一的。
            DataTable queryData = new Business.bllProduct().GetDataByKey(barStockCode);
            if (queryData.Rows.Count > 0)
            {
                SearchStockCallBack(queryData.Rows[0]);
                // The focused line's GoodsID has just changed, so the filter set on row focus is
                // rebuilt from the new code.
                this.gvDetail.FilterSqlPart = " And (货号 ='" + EscapeSqlValue(this.gvDetail.GetRowCellValue(this.gvDetail.FocusedRowHandle, "GoodsID")) + "' or 货号='Goods02') ";
            }
            else
            {
                e.Cancel = true;
                Common.Msg.Warning("货品编号不存在！");
            }
        }

        /// <summary>
        /// Copies code, name, standard, colour and unit from the product row into the focused
        /// detail line and starts its quantity at 1. A null row leaves the line untouched.
        /// UpdateCurrentRow pushes the edited cells into the bound DataRow, which later reads of
        /// that row depend on.
        /// </summary>
        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null)
                return;
            int rHandle = this.gvDetail.FocusedRowHandle;

            this.gvDetail.SetRowCellValue(rHandle, this.colD_StockCode, Common.ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            this.gvDetail.SetRowCellValue(rHandle, this.colD_StockName, Common.ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
            this.gvDetail.SetRowCellValue(rHandle, this.colD_Standard, Common.ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            this.gvDetail.SetRowCellValue(rHandle, this.ColD_Color, Common.ConvertEx.ToString(resultRow[tb_Goods.Color]));
            this.gvDetail.SetRowCellValue(rHandle, this.ColD_Unit, Common.ConvertEx.ToString(resultRow[tb_Goods.Unit]));
            this.gvDetail.SetRowCellValue(rHandle, this.colD_Qty, 1);
            this.gvDetail.UpdateCurrentRow();
        }

        /// <summary>
        /// A price or Qty change recalculates Amount, and a price or YQty change recalculates
        /// YAmount. The document total is then rebuilt from the column summaries.
        /// </summary>
        private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (e.Column == this.colD_Price || e.Column == this.colD_Qty)
            {
                UpdateDetailAmount();
                if (e.Column == this.colD_Price)
                    UpdateDetailYAmount();
                UpdateTotalAmount();
            }
            if (e.Column == this.colD_YQty)
            {
                UpdateDetailYAmount();
                UpdateTotalAmount();
            }
        }


        /// <summary>
        /// 更新单据数据集的实际金额
        /// </summary>
        private void UpdateTotalAmount()
        {
            // Total = (sum of YAmount + sum of Amount1) × profit × rate, using the grid summary
            // values rather than the DataTable. Example: summaries 100 and 50 with profit 1 and
            // rate 1 give 150; with rate 2 they give 300. DoAdd starts profit and rate at 1, so a
            // new document's total is the plain sum. The result goes through the editor binding,
            // so it lands in the header row as well as on screen.
            decimal Amount = (Common.ConvertEx.ToDecimal(this.colD_YAmount.SummaryItem.SummaryValue) + Common.ConvertEx.ToDecimal(this.colD_Amount1.SummaryItem.SummaryValue)) * Common.ConvertEx.ToDecimal(txtProfit.Text) * Common.ConvertEx.ToDecimal(txtRate.Text);
            SetEditorBindingValue(txtAmount, Amount);
        }


        private void UpdateDetailAmount()
        {
            // Reads price and quantity from the focused row's DataRow, so the triggering cell must
            // already be posted to the row. The product is rounded to 2 decimals with banker's
            // rounding: 12.5 × 3 = 37.5, while 0.125 × 1 = 0.12 rather than 0.13.
            decimal price = Common.ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Price]);

            decimal qty = Common.ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Qty]);

            decimal detailAmount = Math.Round(price * qty, 2, MidpointRounding.ToEven);
            gvDetail.SetFocusedRowCellValue(colD_Amount, detailAmount);
            gvDetail.UpdateCurrentRow();
        }

        private void UpdateDetailYAmount()
        {
            // Same calculation as UpdateDetailAmount but with YQty, and the result goes to the
            // YAmount column. YAmount is one of the two summaries the header total is built from.
            decimal price = Common.ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Price]);

            decimal qty = Common.ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.YQty]);

            decimal detailAmount = Math.Round(price * qty, 2, MidpointRounding.ToEven);
            gvDetail.SetFocusedRowCellValue(colD_YAmount, detailAmount);
            gvDetail.UpdateCurrentRow();
        }

        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
            // Clears the header amount when the base form resets a summary row.
            summaryRow[tb_Account.Amount] = 0;
        }

        public override void DoAdd(Core.Interfaces.IButtonInfo sender)
        {
            // The base call creates the new header first, so these defaults land in the new row.
            // Setting profit and rate to 1 makes them neutral factors in UpdateTotalAmount.
            base.DoAdd(sender);
            SetEditorBindingValue(this.txtIsAddStock, "1");//新增
            SetEditorBindingValue(this.txtRate, "1");
            SetEditorBindingValue(this.txtProfit, "1");
            // Ten blank goods lines and six blank receive-note rows give the user rows to type
            // into. DoSave discards any goods line without a GoodsID and any receive note without
            // a ReceiveUser, so unused rows are never persisted.
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            // Focus returns to the first row of each grid after the rows are added.
            this.gvReceiveNote.FocusedRowHandle = 0;
            this.gvDetail.FocusedRowHandle = 0;
        }

        public override void DoEdit(Core.Interfaces.IButtonInfo sender)
        {
            // Editing pads the grids with the same blank rows as DoAdd and relies on the same
            // cleanup in DoSave.
            base.DoEdit(sender);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            this.gvReceiveNote.FocusedRowHandle = 0;
            this.gvDetail.FocusedRowHandle = 0;
        }

        public override void DoSave(Core.Interfaces.IButtonInfo sender)
        {
            // Commits the value still open in the focused editor, so the total and the checks
            // below see it.
            UpdateLastControl();
            UpdateTotalAmount();
            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Account.__TableName]))
                return;

            // 删除头一行为空的行
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows[i];

                // A row marked Deleted is skipped, because reading its current values would throw.
                if (row.RowState == DataRowState.Deleted)
                    continue;
                // 自动引入的行时，商品编码是为空的
                if (Common.ConvertEx.ToString(row[tb_AccountDetail.GoodsID]) == string.Empty)
                {
                    // Rows.Remove takes the row out of the table entirely, so it produces no
                    // delete in the saved data. Example: rows [blank, A]: at i=0 the blank row is
                    // removed and i becomes -1, the loop increment brings it back to 0, and A, now
                    // at index 0, is checked.
                    _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.Remove(row);
                    i--; // 当前行己被移除，序号需要回减一
                }
            }
            // 删除头一行为空的行
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows[i];

                if (row.RowState == DataRowState.Deleted)
                    continue;
                // Receive notes are treated as blank, and dropped, when ReceiveUser is empty,
                // whatever else the row holds.
                if (Common.ConvertEx.ToString(row[tb_AccountReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.Remove(row);
                    i--; // 当前行己被移除，序号需要回减一
                }
            }

            // The total again, over the lines left to be saved.
            UpdateTotalAmount();
            // The two detail tables are validated only after blank rows are gone, so padding rows
            // cannot fail validation.
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName]))
                return;
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName]))
                return;

            // The change log is written only for an ordinary modification, not while a version
            // change is pending.
            if (_UpdateType == Common.UpdateType.Modify && !_BLL.OnChangeVersion)
                _BLL.WriteLog();

            // The save data is built from the current business DataSet and the update type, and
            // the save result carries the document number and, for version changes, the new
            // version in Tag.
            DataSet saveData = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
            Common.SaveResult result = _BLL.Save(saveData);

            if (result.Success)
            {
                // Attachments are posted only after a successful save, because they are filed
                // under the returned document number.
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);

                if (_UpdateType == Common.UpdateType.Add)
                    _BLL.DataBindRow[tb_Account.__KeyName] = result.DocNo;
                if (_UpdateType == Common.UpdateType.Modify)
                    _BLL.NotifyUser();
                if (_BLL.OnChangeVersion)
                {
                    // Replaces the "*变更*" marker set by DoChangeVersion with the real version
                    // returned by the save, then clears the flag so the next save is ordinary.
                    _BLL.DataBindRow[tb_Account.VerNo] = result.Tag;
                    _BLL.OnChangeVersion = false;
                }

                // The summary grid row and the header editors are refreshed from the saved row,
                // and a new record is focused by moving to the last summary row.
                UpdateSummaryRow(_BLL.DataBindRow);
                DoBindingSummaryEditor(_BLL.DataBinder);

                if (_UpdateType == Common.UpdateType.Add)
                    this.gvSummary.MoveLast();
                // The base save step runs only on success; a failed save keeps the form as it is
                // and only warns.
                base.DoSave(sender);
                Msg.ShowInformation("保存成功!");
            }
            else Msg.Warning("保存失败!");
        }

        public override void DoUNDO(Core.Interfaces.IButtonInfo sender)
        {
            base.DoUNDO(sender);
        }

        public override void DoChangeVersion(Core.Interfaces.IButtonInfo button)
        {
            base.DoChangeVersion(button);
            // A version change shows a marker version number and clears the approval date and
            // user, so the changed document carries no approval until approved again. The actual
            // version number is filled in by DoSave.
            if (!button.ErrorOccurred)
            {

                SetEditorBindingValue(this.txtVerNo, "*变更*");
                SetEditorBindingValue(this.txtAppDate, DBNull.Value);
                SetEditorBindingValue(this.txtAppUser, DBNull.Value);
            }
        }

        public override void DoShowModifyHistory(Core.Interfaces.IButtonInfo button)
        {
            // Requires a focused summary row, then opens or reuses the modify-log child form and
            // lists changes recorded under this form's Name.
            AssertFocusedRow();
            System.Windows.Forms.Form childForm = Library.MdiTools.OpenChildForm(this.MdiParent as Core.Interfaces.IMdiForm, typeof(frmModifyLog));
            (childForm as frmModifyLog).ShowModifyLog(this.Name);
        }

        public override void DoShowVersionHistory(Core.Interfaces.IButtonInfo button)
        {
            // Passes the business object as a business-log source, the focused record's key value
            // and this form's type, so the history shown is that of the selected document.
            AssertFocusedRow();
            System.Windows.Forms.Form childForm = Library.MdiTools.OpenChildForm(this.MdiParent as Core.Interfaces.IMdiForm, typeof(frmBusinessLog));
            (childForm as frmBusinessLog).ShowBusinessLog(_BLL as Core.Interfaces.IBusinessLogBLL, GetSummaryFieldValue(tb_Account.__KeyName), GetType());
        }
    }
}
