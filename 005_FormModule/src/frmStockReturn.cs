/*
 * Runs a stock-return business document form with a header editor, a document list grid
 * (gvSummary), a goods-line grid (gvDetail) and a second line grid (gvReceiveNote), all bound to
 * the DataSet held in _BLL.CurrentBusiness. The base form drives the button actions, and the
 * overrides here add local steps. Add and Edit pad both line grids with blank rows. Editing price
 * or quantity recomputes the line amount and then the header amount. Save removes the blank rows,
 * validates, saves through _BLL, then uploads attachments with the returned document number and
 * refreshes the list row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

using DevExpress.Utils;

using Core.Interfaces;
using Core.BLL_Base;
using Library;
using Common;

using Models;

using Business;
using GridLookUpEdit_MultiAutoSearch;






namespace FormModule
{
    public partial class frmStockReturn : Library.frmBaseBusinessForm
    {
        /// <summary>
        /// Designer-created controls, built in InitializeComponent. gvDetail holds goods lines
        /// whose Price/Qty drive the amounts, and gvReceiveNote holds lines that are kept on save
        /// only when ReceiveUser is filled.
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
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit9;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit6;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit5;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit4;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit7;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit8;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit10;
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
        private GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtToWarehouseID;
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
        private DevExpress.XtraGrid.Columns.GridColumn colContractID;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.ButtonEdit txtConnectedID;
        private DevExpress.XtraGrid.Columns.GridColumn ColD_Unit;
        private DevExpress.XtraGrid.Columns.GridColumn colPrintQty;
        private DevExpress.XtraGrid.Columns.GridColumn colPrint;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtFromWarehouseID;
        private DevExpress.XtraGrid.Columns.GridColumn colWarehouseID;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView2;


        /// <summary>
        /// Field initializer, so the report object is created during construction, before
        /// InitializeComponent runs; the report library must load for the form to open at all.
        /// </summary>
        private grproLib.GridppReport Report = new grproLib.GridppReportClass();
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only builds the controls here; data binding and lookups are set up later by
        /// InitializeForm on Load.
        /// </summary>
        public frmStockReturn()
        {
            InitializeComponent();
           
        }
        /// <summary>
        /// Deferred to Load so InitializeForm runs once the form and its controls exist.
        /// </summary>
        private void frmSO_Load(object sender, EventArgs e)
        {
            InitializeForm();
        }

        //判断焦点列是不是当前行的最后输入列
        private static bool IsLastEditableColumn(DevExpress.XtraGrid.Views.Grid.GridView view, DevExpress.XtraGrid.Columns.GridColumn focusedColumn)
        {
            // Scans visible columns from the right and skips read-only ones; the first editable
            // one found decides the answer. Example: visible A(editable), B(editable),
            // C(read-only) with B focused gives focusedColumnIndex 1; the scan skips C at 2 and
            // stops at B at 1, so it returns true. A focused column that is not visible gives
            // IndexOf -1, so the result is false unless no column is editable.
            int focusedColumnIndex = view.VisibleColumns.IndexOf(focusedColumn);
            int lastEditableColumnIndex = view.VisibleColumns.Count - 1;
            for (; lastEditableColumnIndex >= 0; lastEditableColumnIndex--)
            {
                GridColumn column = view.VisibleColumns[lastEditableColumnIndex];
                if (!column.OptionsColumn.AllowEdit)
                    continue;
                else
                    return focusedColumnIndex == lastEditableColumnIndex;
            }
            //所有列都是不可编辑列
            return true;
        }

        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Double-click on the list grid either toggles the print flag in place or opens the
        /// focused document. The choice depends on the focused column's caption text, not on the
        /// column object.
        /// </summary>
        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            //双击列为打印列时，并没有进入编辑状态
            if (gvSummary.FocusedColumn.Caption == "打印")
            {
                // A cell holding "打印" becomes "不打印". Any other value, including null or empty
                // (Convert.ToString gives ""), becomes "打印". So a fresh cell turns on at the first
                // double-click.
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
                // Any exception raised while opening the document is caught here and not reported
                // to the user.
                try
                {
                    if (SystemConfig.CurrentConfig == null)
                        return;

                    if (this.HasData() == false)
                        return;

                    // The button info is fetched once, because both the edit path and the view
                    // path need it.
                    IButtonInfo button = _buttons.GetButtonByName("btnEdit");//如果为true，那么明细还是会被显示出来
                    // With DoubleClickIntoEditMode set, the document opens for editing only if the
                    // user holds the edit right; otherwise nothing happens. Without the setting,
                    // it opens read-only.
                    if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                    {
                        if (this.ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT) == true)
                        {
                            DoEdit(button);
                        }
                    }
                    else
                    {
                        DoViewContent(button);
                        // After the content is shown, the detail editors are locked so a view-only
                        // open cannot change lines.
                        SetDetailEditorsAccessable(_DetailGroupControl, false);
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
            // The attachment control has its own modes and is kept in step with the form's view
            // mode.
            ucAttachment1.SetViewMode();
        }

        protected override void SetEditMode()
        {
            base.SetEditMode();
            ucAttachment1.SetEditMode();
            // Set after the base call, so the creator lookup ends up disabled whatever the base
            // call did to it.
            txtCreatedBy.Enabled = false;
        }

        /// <summary>
        /// 在载入FrmSO后，调用CustomGridLookUpEditGoodsID会调用到的事件方法
        /// </summary>
        protected override void gvDetailFocusedRowChanged()
        {
            // Builds a SQL fragment that starts with " And" and limits the goods lookup's search
            // to the focused row's GoodsID or the fixed code 'Goods02'. Single quotes are doubled
            // so a value containing one stays inside the literal. Example: GoodsID A1 gives " And
            // (货号 ='A1' or 货号='Goods02') ".
            base.gvDetailFocusedRowChanged();

            //设置模糊查找的字符范围是货号是当前行的或是通用货号
            gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";//"如果编码的前缀一样，那么可以都获取到。"

        }


        //============================================================================================
        private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {

        }

        //绑定控件的文本框验证文本框的文本框正确性时调用验证事件
        //Leave->TextBox Validating->OnStockCode_Validating
        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            // Only checks in add or edit mode, and an empty box passes without a lookup.
            if (!IsAddOrEditMode)
                return;

            if (string.IsNullOrEmpty((sender as ButtonEdit).Text))
                return;

            string stockCode = (sender as ButtonEdit).Text.Trim();
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted)
                    continue;
            }

            // Looks the trimmed code up as a product key. On a hit, the first returned row fills
            // the focused grid row. On a miss, validation is cancelled.
            DataTable tb = new bllProduct().GetDataByKey(stockCode);
            if (tb.Rows.Count > 0)
            {
                this.SearchStockCallBack(tb.Rows[0]);
                // Rebuilt after the callback so the lookup filter matches the focused row's
                // current GoodsID.
                gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";//"如果编码的前缀一样，那么可以都获取到。"

            }
            else
            {
                // Cancelling keeps focus in the editor until a known code is entered or the text
                // is cleared.
                e.Cancel = true;
                Msg.Warning("货品编号不存在！");
            }
        }

        /// <summary>
        /// 弹出明细框的SQL语句中的每一个字段，绑定明细框的值
        /// </summary>
        /// <param name="resultRow"></param>
        private void SearchStockCallBack(DataRow resultRow)
        {
            // A null result leaves the focused row unchanged.
            if (resultRow == null)
                return;
            // All values go into the focused row, so the row the user is editing must keep focus
            // while the callback runs.
            int i = gvDetail.FocusedRowHandle;//"鼠标滑过的焦点，也相当于指到当前行。"
            gvDetail.SetRowCellValue(i, colD_StockCode, ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            gvDetail.SetRowCellValue(i, colD_StockName, ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
            gvDetail.SetRowCellValue(i, colD_Standard, ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            gvDetail.SetRowCellValue(i, ColD_Color, ConvertEx.ToString(resultRow[tb_Goods.Color]));
            gvDetail.SetRowCellValue(i, ColD_Unit, ConvertEx.ToString(resultRow[tb_Goods.Unit]));
            // New goods lines start with quantity 1.
            gvDetail.SetRowCellValue(i, colD_Qty, 1);
            // Commits the edited row to the bound DataRow, so the values are in the table before
            // saving or any later read.
            gvDetail.UpdateCurrentRow();
        }

        private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // Only Price or Qty edits trigger a recalculation. The line amount comes first because
            // the header total is read from the amount column's summary.
            if (e.Column == colD_Price || e.Column == colD_Qty)
            {
                UpdateDetailAmount();
                UpdateTotalAmount();
            }
        }

        /// <summary>
        /// 计算表头金额
        /// </summary> 
        private void UpdateTotalAmount()
        {
            // Header total = (summary of colD_Amount + summary of colD_Amount1) × profit × rate,
            // with profit and rate taken from the editor text. Example: 100 + 20 with profit 1 and
            // rate 1.5 gives 180. New documents start both factors at 1, so the total equals the
            // sum.
            decimal decAmount = (ConvertEx.ToDecimal(colD_Amount.SummaryItem.SummaryValue) + ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue)) * ConvertEx.ToDecimal(txtProfit.Text) * ConvertEx.ToDecimal(txtRate.Text);
             // Written through the editor binding so the value reaches the header row and not only
             // the text box.
             SetEditorBindingValue(txtAmount, decAmount);
        }

        /// <summary>
        /// 计算表身金额
        /// </summary>
        private void UpdateDetailAmount()
        {
            // Reads Price and Qty from the focused row's DataRow, which also holds values just set
            // from code.
            decimal Price = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Price]);
            decimal Qty = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Qty]);
            // Rounds to 2 decimals using banker's rounding: 0.125 becomes 0.12 and 0.135 becomes
            // 0.14. Price 3.333 × Qty 3 = 9.999 becomes 10.00.
            decimal Amount = Math.Round(Price * Qty, 2, MidpointRounding.ToEven);
            gvDetail.SetFocusedRowCellValue(colD_Amount, Amount);
            // Commits the row so the amount column summary can include the new line amount.
            gvDetail.UpdateCurrentRow();
        }

        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
            // Only the header Amount field is reset to zero here.
            summaryRow[tb_Business.Amount] = 0;
        }

        public override void DoAdd(IButtonInfo sender)
        {
            // The base call creates the new document first; the defaults below are then written
            // into its header through the bindings.
            base.DoAdd(sender);

            // Defaults: IsAddStock flag 1, and rate and profit both 1, so the header total starts
            // out as the plain line sum.
            this.SetEditorBindingValue(txtIsAddStock, "1");
            this.SetEditorBindingValue(txtRate, "1");
            this.SetEditorBindingValue(txtProfit, "1");
            // The connected-document field stays disabled on both add and edit.
            txtConnectedID.Enabled = false;

            // The destination warehouse defaults to the "当前部门" value in section LoginWindow of
            // Config.ini next to the executable. If the file is missing, an empty string is bound
            // instead.
            string ConfigIniDeptValue = "";
            string ConfigIniPath = Application.StartupPath + "\\Config.ini";
            if (System.IO.File.Exists(ConfigIniPath))
            {
                IniFile iniFile = new IniFile(ConfigIniPath);
                iniFile.IniReadValue("LoginWindow", "当前部门");
                ConfigIniDeptValue = iniFile.IniReadValue("LoginWindow", "当前部门");

            }
            SetEditorBindingValue(txtToWarehouseID, ConfigIniDeptValue);
            // Ten calls pad gvDetail and six pad gvReceiveNote, so lines can be typed without
            // adding rows first. Any row left without GoodsID, or without ReceiveUser, is removed
            // in DoSave before validation.
            CreateOneDetail(gvDetail,0);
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

            // Focuses the first row of each grid, which fixes the row that the focused-row
            // handlers and callbacks write to.
            gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0;
        }

        public override void DoEdit(IButtonInfo sender)
        {
            // Edit pads the existing lines with the same ten and six blank rows as Add; DoSave
            // prunes the unused ones in the same way.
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


        public override void DoSave(IButtonInfo sender)
        {
            // Pushes any value still pending in the active editor into its bound field before the
            // totals and validation read them.
            UpdateLastControl();
            // The header amount is recomputed before header validation, so the check sees the
            // current line totals.
            UpdateTotalAmount();
            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Business.__TableName]))
                return;
            //如果通用栏位的"名称部分"为空，那么就清除掉那条明细记录
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
            {
                // Rows in the Deleted state are skipped because reading their fields throws.
                // Rows.Remove takes a row out of the table completely, so the count drops, and i--
                // makes the next pass look at the row that moved into slot i. Example: [A, blank,
                // C] — at i=1 the blank is removed, i becomes 0, the loop's ++ gives 1, and C is
                // checked.
                DataRow DetailRow = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
                if (DetailRow.RowState == DataRowState.Deleted)
                    continue;

                if (ConvertEx.ToString(DetailRow[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Remove(DetailRow);
                    i--;
                }


            }

            // Same pruning for the second line table, keyed on an empty ReceiveUser.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow DetailRow = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows[i];
                if (DetailRow.RowState == DataRowState.Deleted)
                    continue;

                if (ConvertEx.ToString(DetailRow[tb_BusinessReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Remove(DetailRow);
                    i--;
                }

                

            }
            // Runs only after pruning, so the padding rows cannot fail validation. Either failing
            // check stops the save with nothing written.
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName]))//带数据验证功能的保存。
                return;
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName]))//带数据验证功能的保存。
                return;


            //判断是否存在信息被修改如果存在那么产生变更日志行。


            if (_UpdateType == Common.UpdateType.Modify && !_BLL.OnChangeVersion)
                _BLL.WriteLog();

            // Builds the DataSet to send from the current business data and the update type (add
            // or modify).
            System.Data.DataSet saveData = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);

            SaveResult result = _BLL.Save(saveData);
            if (result.Success)
            {
                // Attachments are posted only after a successful save, using the returned document
                // number as their key; a new document has no number before this point.
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);


                #region more
                // A new document gets the returned number as its key in the bound header row.
                if (_UpdateType == Common.UpdateType.Add)
                    _BLL.DataBindRow[tb_Business.__KeyName] = result.DocNo;
                if (_UpdateType == Common.UpdateType.Modify)
                    _BLL.NotifyUser();

                // After a version change, the returned Tag becomes the new version number and the
                // flag is cleared, so the next modify save writes a log again.
                if (_BLL.OnChangeVersion)
                {
                    _BLL.DataBindRow[tb_Business.VerNo] = result.Tag;
                    _BLL.OnChangeVersion = false;
                }
                #endregion

                // Refreshes the list row and the header editors from the bound row. A new document
                // is then focused by moving to the last list row.
                UpdateSummaryRow(_BLL.DataBindRow);
                DoBindingSummaryEditor(_BLL.DataBinder);
                if (_UpdateType == Common.UpdateType.Add)
                    gvSummary.MoveLast();
                // The base save runs last, after all local steps above have finished.
                base.DoSave(sender);
                Msg.ShowInformation("保存成功!");
            }
            else
                Msg.Warning("保存失败!");
        }

        public override void DoUNDO(IButtonInfo sender)
        {
            // No local steps; undo behaviour comes entirely from the base form.
            base.DoUNDO(sender);

        }

        public override void DoChangeVersion(IButtonInfo button)
        {
            base.DoChangeVersion(button);
            // Only when the base version change succeeded: the version shows "*变更*" until saved,
            // and the approval date and user are cleared.
            if (!button.ErrorOccurred)
            {
                this.SetEditorBindingValue(txtVerNo, "*变更*");
                this.SetEditorBindingValue(txtAppDate, DBNull.Value);//修改
                this.SetEditorBindingValue(txtAppUser, DBNull.Value);//修改
            }
        }

        public override void DoShowModifyHistory(IButtonInfo button)
        {
            // Checks first that a list row is focused; the log form is then opened as an MDI child
            // and given this form's Name.
            AssertFocusedRow();

            Form f = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmModifyLog));
            (f as frmModifyLog).ShowModifyLog(this.Name);
        }

        public override void DoShowVersionHistory(IButtonInfo button)
        {
            // Passes _BLL as IBusinessLogBLL, which the as cast turns into null if _BLL does not
            // implement it. The focused document's key and this form's type are passed along with
            // it.
            AssertFocusedRow();
            Form f = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmBusinessLog));
            (f as frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL, this.GetSummaryFieldValue(tb_Business.__KeyName), this.GetType());
        }
    }
}
