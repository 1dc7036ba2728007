/*
 * Runs a stock-take document form built on the shared business-form base. A summary grid lists
 * documents, a detail grid holds goods lines, and a second grid holds receive-note lines. Entering
 * a goods code looks the goods up for the chosen warehouse and fills the row, setting its quantity
 * from the stock figure. Cell edits recompute the line amount and a header total scaled by the
 * profit and rate fields. Add and Edit pad both grids with blank rows, and DoSave strips them from
 * _BLL.CurrentBusiness, validates, saves, then posts attachments under the returned document
 * number.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Common;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Library;
using DevExpress.XtraGrid.Views.Grid;
using Core.Interfaces;
using Server.DataAccess;
using Models;
using System.Collections.Generic;
using DevExpress.XtraEditors.Repository;
using System.IO;
using DevExpress.XtraGrid.Views.Base;
using grproLib;
using Library.UserControls;
using System.ComponentModel;
using System.Diagnostics;
using GridLookUpEdit_MultiAutoSearch;

namespace FormModule
{
    public partial class frmStockTake : Library.frmBaseBusinessForm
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
        /// <summary>
        /// Goods-line grid; its view's FilterSqlPart is rewritten whenever the focused row or its
        /// goods code changes.
        /// </summary>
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
        /// <summary>
        /// Customer picker in the header, bound through the base form's editor binding.
        /// </summary>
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
        /// <summary>
        /// Receive-note grid; DoSave keeps only its rows that have a ReceiveUser.
        /// </summary>
        private GridLookUpEdit_MultiAutoSearch.CustomGridControl gcReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Standard;
        /// <summary>
        /// Multiplier used in UpdateTotalAmount together with txtRate; DoAdd starts both at 1.
        /// </summary>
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
        /// <summary>
        /// Print flag column; double-clicking a cell under the "打印" caption toggles it.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colPrint;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        /// <summary>
        /// Warehouse picker; its text is passed to the goods lookup, so the same code can return
        /// different stock per warehouse.
        /// </summary>
        private GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtWarehouseID;
        /// <summary>
        /// Stock figure copied from the goods record; UpdateDetailQty subtracts it from
        /// colD_buyqty.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colD_stknum;
        /// <summary>
        /// Editing this column recomputes colD_Qty in UpdateDetailQty.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colD_buyqty;
        private DevExpress.XtraGrid.Columns.GridColumn colWarehouseID;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView2;
        private System.ComponentModel.IContainer components = null;

        public frmStockTake()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Report engine object created once for each form instance.
        /// </summary>
        grproLib.GridppReport Report = new grproLib.GridppReportClass();

        /// <summary>
        /// Load handler; InitializeForm from the base form does the setup.
        /// </summary>
        private void frmSO_Load(object sender, EventArgs e)
        {
            InitializeForm();
        }

        #region 发货
        /// <summary>
        /// Walks the visible columns from last to first and stops at the first one that allows
        /// editing. It returns true only when that column is the focused one. With visible columns
        /// A, B (editable), C (read-only) and focus on B, the loop skips C, reaches B at index 1,
        /// and returns true. It also returns true when no visible column is editable. A focused
        /// column that is not visible has index -1, so the result is false whenever any editable
        /// column exists.
        /// </summary>
        private static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            int focusedIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; --i)
            {
                GridColumn column = view.VisibleColumns[i];
                if (!column.OptionsColumn.AllowEdit) continue;
                if (focusedIndex == i) return true;
                return false;
            }
            return true;
        }
        #endregion
        #region Default Impliment
        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Double-click handling for the summary grid. A double-click on the print column only
        /// flips that row's print flag. Elsewhere it opens the focused document, in edit mode or
        /// read-only depending on the system setting.
        /// </summary>
        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
           
            IButtonInfo button;

            // Any value other than "打印", including an empty or null cell, becomes "打印". So the
            // first double-click on an unset row marks it for printing.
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
                    // Without a loaded configuration there is no way to know which mode to open,
                    // so the double-click does nothing.
                    if (SystemConfig.CurrentConfig == null) return;

                    if (HasData() == false) return;

                    // DoEdit and DoViewContent take a button argument, so the real toolbar Edit
                    // button is passed to them as if it had been clicked.
                    button = _buttons.GetButtonByName("btnEdit");

                    if (Common.SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                    {
                        //编辑
                        if (ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
                        {
                            DoEdit(button);
                        }
                    }
                    else
                    {
                        DoViewContent(button);
                        // Viewing content still goes through the editor controls, so the detail
                        // editors are locked to keep the view read-only.
                        SetDetailEditorsAccessable(_DetailGroupControl, false);
                    }
                }
                catch
                { }


            }
        }

        protected override void SetViewMode()
        {
            base.SetViewMode();

            // The attachment panel follows the form's mode so files cannot be added or removed
            // while viewing.
            ucAttachment1.SetViewMode();
        }

        protected override void SetEditMode()
        {
            base.SetEditMode();

            ucAttachment1.SetEditMode();
            // The creator is fixed once the document exists, so its lookup stays disabled even
            // while editing.
            this.txtCreatedBy.Enabled = false;
        }
        /// <summary>
        /// Runs on every focus change in the detail grid. It rebuilds the lookup filter for the
        /// newly focused row.
        /// </summary>
        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            // The filter allows only the row's own goods code or the fixed code 'Goods02'. Single
            // quotes in the code are doubled for the SQL literal, so A'1 is written as 'A''1'.
            gvDetail.FilterSqlPart =" And (货号 ='"+ Convert.ToString(this.gvDetail.GetRowCellValue(this.gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''")+ "' or 货号='Goods02') ";
        }
        #endregion

        #region Action event
        #region clsTreeViewAction Events Process
        private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {

        }

        /// <summary>
        /// Checks a typed goods code when the editor loses focus. The check runs only while adding
        /// or editing, and an empty box passes without a lookup.
        /// </summary>
        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            if (!IsAddOrEditMode) return;
            if (string.IsNullOrEmpty((sender as ButtonEdit).Text)) return;
            string searchValue = (sender as ButtonEdit).Text.Trim();

            //校验货号存在行
            dalProduct stockService = new dalProduct(Loginer.CurrentUser);
            // The lookup uses the trimmed code and the warehouse text. The same code can therefore
            // fail or return different stock when txtWarehouseID changes.
            DataTable stockDt = stockService.SearchBy("成品档案", searchValue,txtWarehouseID.Text);
            if (stockDt.Rows.Count > 0)
            {
                // Only the first matching row is used when the search returns several.
                SearchStockCallBack(stockDt.Rows[0]);
                // The filter is rebuilt here because SearchStockCallBack has just changed the
                // row's GoodsID. The value from the previous focus change is now stale.
                gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(this.gvDetail.GetRowCellValue(this.gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
            }
            else
            {
                // Cancelling keeps focus in the editor until the code is corrected or cleared.
                e.Cancel = true;
                Msg.Warning("货品编号不存在！");
            }

        }

        /// <summary>
        /// Copies the goods record into the focused detail row: code, name, standard, colour, unit
        /// and stock figure. A null row leaves the detail row untouched.
        /// </summary>
        private void SearchStockCallBack(System.Data.DataRow resultRow)
        {
            
            if (resultRow == null) return;
            int focusedRowHandle = gvDetail.FocusedRowHandle;
         
                gvDetail.SetRowCellValue(focusedRowHandle, colD_StockCode, ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            gvDetail.SetRowCellValue(focusedRowHandle, colD_StockName, ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
            
            gvDetail.SetRowCellValue(focusedRowHandle, colD_Standard, ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            gvDetail.SetRowCellValue(focusedRowHandle, ColD_Color, ConvertEx.ToString(resultRow[tb_Goods.Color]));
            gvDetail.SetRowCellValue(focusedRowHandle, ColD_Unit, ConvertEx.ToString(resultRow[tb_Goods.Unit]));
            gvDetail.SetRowCellValue(focusedRowHandle, colD_stknum, ConvertEx.ToDecimal(resultRow[tb_Goods.stknum]));
           

            // Quantity starts as the negative of the stock figure. With stknum 12 the row gets Qty
            // -12. This matches what UpdateDetailQty yields while buyqty is still 0.
            gvDetail.SetRowCellValue(focusedRowHandle, colD_Qty, ConvertEx.ToDecimal((resultRow[tb_Goods.stknum])) * -1);
           
            // Commits the edited cells to the bound DataRow so later reads through GetDataRow see
            // them.
            gvDetail.UpdateCurrentRow();
            
        }



        /// <summary>
        /// Keeps derived values in step with edits. A price or quantity change recomputes the line
        /// amount and then the header total. A buyqty change recomputes the quantity.
        /// </summary>
        private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if ((e.Column == colD_Price) || (e.Column == colD_Qty))
            {
                    // The line amount must be written before the total is built, because the total
                    // reads the column summaries.
                    UpdateDetailAmount();
                    UpdateTotalAmount();
            }
            if (e.Column == colD_buyqty)
            {
                UpdateDetailQty();
            }
        }
        /// <summary>
        /// Total = (footer sum of colD_Amount + footer sum of colD_Amount1) × profit × rate. For
        /// example, sums 100 and 50 with profit 1.2 and rate 2 give 150 × 2.4 = 360. With the
        /// defaults set in DoAdd (1 and 1) the total is just 150. Empty or non-numeric text in
        /// either box is passed through ConvertEx.ToDecimal.
        /// </summary>
        private void UpdateTotalAmount()
        {
            decimal totalAmount = ((ConvertEx.ToDecimal(colD_Amount.SummaryItem.SummaryValue)) +
                               (ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue))) *
                               (ConvertEx.ToDecimal(txtProfit.Text)*ConvertEx.ToDecimal(txtRate.Text));
         
            // The value goes through the binding helper so it lands in the bound summary row that
            // DoSave saves.
            SetEditorBindingValue(txtAmount, totalAmount);
        }

        /// <summary>
        /// Line amount = price × quantity, rounded to 2 decimals with banker's rounding. So 2.345
        /// becomes 2.34 and 2.355 becomes 2.36. A negative quantity from SearchStockCallBack gives
        /// a negative amount.
        /// </summary>
        private void UpdateDetailAmount()
        {

            // Values are read from the bound DataRow rather than the grid cells, so they reflect
            // rows already committed by UpdateCurrentRow.
            decimal currentPrice = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Price]);
            decimal currentQty = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Qty]);
            decimal currentAmount = Math.Round(currentPrice * currentQty, 2, MidpointRounding.ToEven);


            gvDetail.SetFocusedRowCellValue(colD_Amount, currentAmount);
            gvDetail.UpdateCurrentRow();                                    

        }

        /// <summary>
        /// Quantity = buyqty − stknum. With buyqty 10 and stknum 12 the row gets -2; with buyqty 15
        /// it gets 3.
        /// </summary>
        private void UpdateDetailQty()
        {

            decimal currentbuyqty = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.buyqty]);
            decimal currentstknum = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.stknum]);
            decimal currentQty = currentbuyqty - currentstknum;

            gvDetail.SetFocusedRowCellValue(colD_Qty, currentQty);
            gvDetail.UpdateCurrentRow();

        }
        #endregion 
        #endregion

        #region Mdi 按钮事件 由数据焦点驱动
        /// <summary>
        /// A fresh summary row starts with a zero amount so the header total has a numeric base.
        /// </summary>
        protected override  void SetSummaryRowZero(DataRow summaryRow)
        {
            summaryRow[tb_Business.Amount] = 0;
        }
        /// <summary>
        /// Prepares a new document. Profit and rate are set to 1 so the total equals the plain line
        /// sums until changed. The default warehouse comes from Config.ini in the startup folder.
        /// </summary>
        public override void DoAdd(IButtonInfo sender)
        {
            base.DoAdd(sender);

            // Sets the document's txtIsAddStock flag to "1" for new documents.
            SetEditorBindingValue(txtIsAddStock, "1");
            SetEditorBindingValue(txtRate, "1");
            SetEditorBindingValue(txtProfit, "1");
            // txtConnectedID stays disabled while adding, just as DoEdit disables it.
            txtConnectedID.Enabled = false;
            string sCurrentWarehouse = "";
            //从配置文件里获载默认出货仓库
            string path = Application.StartupPath + "\\Config.ini";
            // Without the ini file the warehouse is left as an empty string.
            if (File.Exists(path))
            {
                IniFile iniFile = new IniFile(path);
                iniFile.IniReadValue("LoginWindow", "当前部门");
                // The warehouse default is read from the "当前部门" key of the LoginWindow section.
                sCurrentWarehouse = iniFile.IniReadValue("LoginWindow", "当前部门");

            }
            SetEditorBindingValue(txtWarehouseID, sCurrentWarehouse);

            // Ten empty goods lines are appended for direct entry. Any still without a GoodsID are
            // removed in DoSave.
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
            
            // Six empty receive-note lines are appended. Any still without a ReceiveUser are
            // removed in DoSave.
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            // Focus moves to the first row so typing starts at the top of each grid.
            gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0;
        }

        /// <summary>
        /// Opens an existing document for editing and appends the same blank rows as DoAdd below
        /// the loaded lines. Unlike DoAdd, it leaves profit, rate and warehouse as stored.
        /// </summary>
        public override void DoEdit(IButtonInfo sender)
        {
            base.DoEdit(sender);

            txtConnectedID.Enabled = false;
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
        }

        /// <summary>
        /// Saves the current document. The order matters: commit the pending edit and refresh the
        /// total, validate the header, drop blank padding rows, validate both detail tables,
        /// optionally log, save, then write back the results.
        /// </summary>
        public override void DoSave(IButtonInfo sender)
        {
            // Commits the value still held in the active editor so the total and validations see
            // it.
            UpdateLastControl();
            UpdateTotalAmount();
          
            if (ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Business.__TableName]) == false) return;

            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
            {
                DataRow row =_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
                // Fields of a row already marked Deleted cannot be read, so those rows are skipped
                // and left for the save.
                if (row.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(row[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    // Rows.Remove takes the row out of the table instead of marking it deleted.
                    // The index is stepped back so the row that slides into position i is checked
                    // too.
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Remove(row);
                    i--;
                }
            }
            for (int i = 0; i <_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow row =_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(row[tb_BusinessReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Remove(row);
                    i--;
                }
            }
            if (ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName]) == false) return;
            if (ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName]) == false) return;
            // A modification log is written only for ordinary edits, not during a version change.
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion)
                _BLL.WriteLog();
            //Save data;
            DataSet dataSet = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
            SaveResult result = _BLL.Save(dataSet);

            // Attachments are posted only after a successful save, because they are stored under
            // the document number the save returns.
            if (result.Success)
            {
                //上传附件
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);

                //bind back keyno
                if (_UpdateType == UpdateType.Add) _BLL.DataBindRow[tb_Business.__KeyName] = result.DocNo;
                if (_UpdateType == UpdateType.Modify) _BLL.NotifyUser();
                if (_BLL.OnChangeVersion)
                {
                    // After a version change the save returns the new version in result.Tag. The
                    // flag is cleared so the next save is an ordinary modify.
                    _BLL.DataBindRow[tb_Business.VerNo] = result.Tag;
                    _BLL.OnChangeVersion = false;
                }
              
               

                //update summary row
                this.UpdateSummaryRow(_BLL.DataBindRow);
                // The summary grid row and editors are refreshed from the saved row. For a new
                // document focus moves to the last row, where the added document appears.
                DoBindingSummaryEditor(_BLL.DataBinder);
                if (_UpdateType == UpdateType.Add) gvSummary.MoveLast();
                base.DoSave(sender);
                Msg.ShowInformation("保存成功!");
            }
            else Msg.Warning("保存失败!");
        }
        public override void DoUNDO(IButtonInfo sender)
        {
            base.DoUNDO(sender);
        }
        /// <summary>
        /// When the base version change succeeds, the version box shows "*变更*" and the approval
        /// date and approver are cleared. The changed version therefore carries no approval until
        /// the next save.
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
        /// Opens the modification-log child window for the focused document. The window is keyed by
        /// this form's Name, so logs are grouped per form type.
        /// </summary>
        public override void DoShowModifyHistory(IButtonInfo button)
        {
            AssertFocusedRow();
            Form form = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmModifyLog));
            (form as frmModifyLog).ShowModifyLog(this.Name);

        }
        #endregion 
    }
}
