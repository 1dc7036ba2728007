/*
 * A data-entry form for account documents, built on frmBaseBusinessForm and bound through _BLL,
 * with a goods detail grid (gvDetail), a receive-note grid (gvReceiveNote) and a summary list
 * (gvSummary). When a price or quantity cell changes, the line's Amount or YAmount is recomputed.
 * The header total then comes from the grid column summaries, scaled by the profit and rate
 * editors. DoAdd and DoEdit call the base first and then pad both grids with blank rows. DoSave
 * removes the rows left blank, recomputes and validates, saves through _BLL, and only then updates
 * the key, version and summary row. Double-clicking a summary row either flips its print flag or
 * opens the record, depending on the column clicked.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Library;
using Core.Interfaces;
using Common;
using Models;
using Business;
namespace FormModule
{
    public partial class frmOutlayBusinessAccount : frmBaseBusinessForm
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
        private grproLib.GridppReport Report = new grproLib.GridppReportClass();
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
        /// <summary>
        /// InitializeComponent creates and wires every control field declared above, so it must run
        /// before any of them is used.
        /// </summary>
        public frmOutlayBusinessAccount()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Runs InitializeForm on Load, after the constructor has built the controls it sets up.
        /// </summary>
        private void frmSO_Load(object sender, System.EventArgs e)
        {
            InitializeForm();
        }
        /// <summary>
        /// Walks the visible columns from right to left and stops at the first one that allows
        /// editing, returning whether that column is the focused one. For example, with visible
        /// columns A and B editable and C read-only, focusing B gives true and focusing A gives
        /// false. If no column is editable the loop ends and the result is true. A focused column
        /// that is not visible gets index -1, so it never matches.
        /// </summary>
        private static bool IsLastEditableColumn(DevExpress.XtraGrid.Views.Grid.GridView view, DevExpress.XtraGrid.Columns.GridColumn focusedColumn)
        {
            int focusedColumnIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                DevExpress.XtraGrid.Columns.GridColumn column = view.VisibleColumns[i];
                if (!column.OptionsColumn.AllowEdit) continue;
                if (focusedColumnIndex != i) return false;
                else return true;
            }
            return true;
        }
        private void gvSummary_DoubleClick(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Behaves differently depending on which summary column was double-clicked. The print
        /// column flips its cell between 打印 and 不打印, and any other value, including an empty cell,
        /// becomes 打印. Any other column opens the focused record.
        /// </summary>
        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            if (gvSummary.FocusedColumn.Caption == "打印")
            {
                if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, colPrint)) == "打印")
                {
                    gvSummary.SetFocusedRowCellValue(colPrint, "不打印");
                }
                else if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, colPrint)) != "打印")
                {
                    gvSummary.SetFocusedRowCellValue(colPrint, "打印");
                }
            }
            else
            {

                try
                {
                    // Nothing is opened when no configuration is loaded or the summary grid has no
                    // rows.
                    if (SystemConfig.CurrentConfig == null) return;
                    if (!HasData()) return;
                    IButtonInfo editButton = _buttons.GetButtonByName("btnEdit");

                    // With DoubleClickIntoEditMode set, the record opens for editing, but only if
                    // the user holds the edit permission. Otherwise it opens read-only and the
                    // detail editors are disabled.
                    if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                    {
                        if (ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
                        {
                            DoEdit(editButton);
                        }
                    }
                    else
                    {
                        DoViewContent(editButton);
                        SetDetailEditorsAccessable(_DetailGroupControl, false);
                    }
                }
                catch 
                {
                }
            }
        }

        /// <summary>
        /// Keeps the attachment control in the same read-only state as the rest of the form.
        /// </summary>
        protected override void SetViewMode()
        {
            base.SetViewMode();
            ucAttachment1.SetViewMode();
        }
        /// <summary>
        /// The creator field is disabled after the base call, so enabling the editors for edit mode
        /// never leaves it editable.
        /// </summary>
        protected override void SetEditMode()
        {
            base.SetEditMode();
            ucAttachment1.SetEditMode();
            txtCreatedBy.Enabled = false;//经营单据制单人
        }
        /// <summary>
        /// Rebuilds the detail view's FilterSqlPart from the focused row's GoodsID, also allowing
        /// the fixed code Goods02. Single quotes are doubled so that an ID such as O'B stays one
        /// quoted literal, 'O''B'.
        /// </summary>
        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
        }

        private void OnStockCode_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
        }

        /// <summary>
        /// Takes effect only in add or edit mode, and an empty code passes unchecked. The trimmed
        /// code is looked up with bllProduct.GetDataByKey. A match fills the focused line and
        /// resets the filter to the new GoodsID. No match cancels validation, which keeps focus in
        /// the editor, and shows a warning. Text made only of spaces is not empty, so an empty
        /// trimmed code is looked up.
        /// </summary>
        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            if (!IsAddOrEditMode) return;
            if (string.IsNullOrEmpty((sender as ButtonEdit).Text)) return;
            string stockCode = (sender as ButtonEdit).Text.Trim();
            DataTable dt = new bllProduct().GetDataByKey(stockCode);
            if (dt.Rows.Count > 0)
            {
                SearchStockCallBack(dt.Rows[0]);
                gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";

            }
            else
            {
                e.Cancel = true;
                Msg.Warning("货品编号不存在！");
            }
        }
        /// <summary>
        /// Copies code, name, standard, color and unit from the product row into the focused detail
        /// line and starts its quantity at 1. UpdateCurrentRow then pushes the edited cells into
        /// the underlying data row.
        /// </summary>
        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null) return;
            int rowIndex = gvDetail.FocusedRowHandle;
            gvDetail.SetRowCellValue(rowIndex, colD_StockCode, ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            gvDetail.SetRowCellValue(rowIndex, colD_StockName, ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
            gvDetail.SetRowCellValue(rowIndex, colD_Standard, ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            gvDetail.SetRowCellValue(rowIndex, ColD_Color, ConvertEx.ToString(resultRow[tb_Goods.Color]));
            gvDetail.SetRowCellValue(rowIndex, this.ColD_Unit, ConvertEx.ToString(resultRow[tb_Goods.Unit]));
            gvDetail.SetRowCellValue(rowIndex, colD_Qty, 1);
           
            gvDetail.UpdateCurrentRow();
        }

        /// <summary>
        /// Price is checked first because it feeds both Amount and YAmount, while Qty and YQty each
        /// feed only one of them.
        /// </summary>
        private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // A price or quantity change recomputes the line Amount, and a price or YQty change
            // recomputes YAmount. The document total is refreshed after either.
            if (e.Column == colD_Price || e.Column == colD_Qty)
            {
                UpdateDetailAmount();
                if (e.Column == colD_Price) UpdateDetailYAmount();
                UpdateTotalAmount();
            }
            if (e.Column == colD_YQty)
            {
                UpdateDetailYAmount();
                UpdateTotalAmount();
            }
        }

        /// <summary>
        /// Adds the column summary values of YAmount and Amount1, then multiplies by profit and
        /// rate and writes the result to the bound total. For example, 200 plus 100 with profit 1.2
        /// and rate 1 gives 360. Because the summaries are read as they stand, callers recompute
        /// after any row change that should count.
        /// </summary>
        private void UpdateTotalAmount()
        {
            decimal Amount = (ConvertEx.ToDecimal(colD_YAmount.SummaryItem.SummaryValue) + ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue)) * ConvertEx.ToDecimal(txtProfit.Text) * ConvertEx.ToDecimal(txtRate.Text);
            SetEditorBindingValue(txtAmount, Amount);

        }

        /// <summary>
        /// Reads Price and Qty from the focused data row and writes Price times Qty to Amount,
        /// rounded to two places with banker's rounding. A product of 0.125 becomes 0.12, while
        /// 0.135 becomes 0.14.
        /// </summary>
        private void UpdateDetailAmount()
        {
            decimal Price =
           ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Price]);
            decimal Qty =
           ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Qty]);

            decimal Amount = Math.Round(Price * Qty, 2, MidpointRounding.ToEven);
            gvDetail.SetFocusedRowCellValue(colD_Amount, Amount);
            gvDetail.UpdateCurrentRow();
        }
        /// <summary>
        /// Same calculation as UpdateDetailAmount, but multiplies Price by YQty and stores the
        /// result in the YAmount cell.
        /// </summary>
        private void UpdateDetailYAmount()
        {
            decimal Price =
           ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Price]);
            decimal Qty =
           ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.YQty]);

            decimal Amount = Math.Round(Price * Qty, 2, MidpointRounding.ToEven);
            gvDetail.SetFocusedRowCellValue(colD_YAmount, Amount);
            gvDetail.UpdateCurrentRow();
        }

        /// <summary>
        /// Clears the document total on the summary row, the one header figure this form computes
        /// itself.
        /// </summary>
        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
            summaryRow[tb_Account.Amount] = 0;
        }

        /// <summary>
        /// After the base sets up the new document, IsAddStock, rate and profit default to "1", so
        /// the total starts out equal to the plain sum of the column summaries. Ten blank detail
        /// rows and six blank receive-note rows are added for entry. DoSave removes any that are
        /// still empty.
        /// </summary>
        public override void DoAdd(IButtonInfo sender)
        {
            base.DoAdd(sender);
            SetEditorBindingValue(txtIsAddStock, "1");
            SetEditorBindingValue(txtRate, "1");
            SetEditorBindingValue(txtProfit, "1");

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
            // Focus is moved to the first row of each grid so that cell edits and the goods filter
            // start from the top line.
            this.gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0;
           
        }
        /// <summary>
        /// Adds the same ten detail rows and six receive-note rows after any lines the document
        /// already holds, so typing can go straight into empty rows. DoSave removes the unused
        /// ones.
        /// </summary>
        public override void DoEdit(IButtonInfo sender)
        {
            base.DoEdit(sender);//进入编辑状态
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
            this.gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0;
        }
        /// <summary>
        /// UpdateLastControl commits any value still held in an editor, so the total and the checks
        /// below see the user's latest input.
        /// </summary>
        public override void DoSave(IButtonInfo sender)
        {
            UpdateLastControl();
            UpdateTotalAmount();
            //验证合计信息
            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Account.__TableName])) return;


            // Detail rows without a GoodsID are removed. Rows already in the Deleted state are
            // skipped because their field values can no longer be read. After a removal the later
            // rows shift down one place, so i is decremented to recheck the same index.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted)
                { continue; }

                if (ConvertEx.ToString(row[tb_AccountDetail.GoodsID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.Remove(row);
                    i--;
                }
            }

            //去除收货单不符合规范数据，如果数据为空时删除
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.Count; i++)
            {
                // Receive-note rows are pruned the same way, using an empty ReceiveUser as the
                // mark of an unused row.
                DataRow row = _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted)
                { continue; }

                if (ConvertEx.ToString(row[tb_AccountReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.Remove(row);
                    i--;
                }
            }

            // The total again, over the lines left to be saved.
            UpdateTotalAmount();
            //验证明细信息
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName])) return;
            //验证明细信息
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName])) return;
            //记录修改日志
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion) _BLL.WriteLog();

            //创建要保存的数据
            DataSet saveData = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);

            // Everything below runs only when the save succeeds. On failure the form shows a
            // warning and base.DoSave is not called.
            SaveResult result = _BLL.Save(saveData);

            if (result.Success)
            {
                // Attachments are stored under the document number the save returned, which for a
                // new document is the number just assigned.
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);
                if (_UpdateType == UpdateType.Add) _BLL.DataBindRow[tb_Account.__KeyName] = result.DocNo;
                if (_UpdateType == UpdateType.Modify) _BLL.NotifyUser();
                
                // After a version change, the new version number comes back in result.Tag, and the
                // flag is cleared so the next save does not take the version path again.
                if (_BLL.OnChangeVersion)
                {
                    _BLL.DataBindRow[tb_Account.VerNo] = result.Tag;
                    _BLL.OnChangeVersion = false;
                }
                // The summary row and header editors are refreshed from the saved row before
                // base.DoSave runs. A newly added document is then focused at the end of the list.
                this.UpdateSummaryRow(_BLL.DataBindRow);
                DoBindingSummaryEditor(_BLL.DataBinder);

                if (_UpdateType == UpdateType.Add) gvSummary.MoveLast();
                base.DoSave(sender);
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
        /// Acts only when the base version change reports no error. The version field is then
        /// marked with the change text, and both the approval date and approver are cleared.
        /// </summary>
        public override void DoChangeVersion(IButtonInfo button)
        {
            base.DoChangeVersion(button);

            if (!button.ErrorOccurred)
            {
                SetEditorBindingValue(txtVerNo, "*变更*");//单据版本

                SetEditorBindingValue(txtAppDate, DBNull.Value);//审核日期
                SetEditorBindingValue(txtAppUser, DBNull.Value);//审核人
            }
        }

        /// <summary>
        /// Checks that a summary row is focused, then opens the modify-log child form in the MDI
        /// parent for this form's Name.
        /// </summary>
        public override void DoShowModifyHistory(IButtonInfo button)
        {
            AssertFocusedRow();
            Form modifyLog = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmModifyLog));
            (modifyLog as frmModifyLog).ShowModifyLog(Name);
        }

        /// <summary>
        /// Opens the business-log child form for the key of the focused summary row, passing _BLL
        /// as the log source and this form's type.
        /// </summary>
        public override void DoShowVersionHistory(IButtonInfo button)
        {
            AssertFocusedRow();
            Form businessLog = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmBusinessLog));
            (businessLog as frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL, GetSummaryFieldValue(tb_Account.__KeyName), GetType());
        }
    }
}
