/*
 * Edits a business document that moves goods between a from-warehouse and a to-warehouse, with a
 * list grid of documents, a detail grid of goods lines and a second receive-note grid, built on
 * the shared business form base. Add and Edit pad both grids with blank rows for typing. Price or
 * quantity edits recompute the line amount and then the header total. DoSave removes padding rows,
 * validates, saves through _BLL and refreshes the list row. All of these steps read and write the
 * same dataset, _BLL.CurrentBusiness, and branch on _UpdateType, so Add or Edit must run before
 * Save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using Common;
using Core.Interfaces;
using Library;
using Models;
using DevExpress.XtraEditors;
using System.IO;

namespace FormModule
{
    public partial class frmStockAllocate : frmBaseBusinessForm
    {
        private DevExpress.XtraGrid.GridControl gcSummary;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSummary;
        /// <summary>
        /// Report object from the grproLib library, created along with the form itself rather than
        /// in InitializeComponent.
        /// </summary>
        private grproLib.GridppReport Report = new grproLib.GridppReportClass();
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
        /// Goods-line grid; its rows are the detail table that DoSave trims and validates.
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
        private ImageList imageList1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_StockName;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraGrid.Columns.GridColumn colRemark;
        private DevExpress.XtraGrid.Columns.GridColumn colFromWarehouseID;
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
        /// <summary>
        /// Receive-note grid, padded and trimmed the same way as the detail grid but keyed on the
        /// receiving user.
        /// </summary>
        private GridLookUpEdit_MultiAutoSearch.CustomGridControl gcReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Standard;
        private TextEdit txtProfit;
        private LabelControl labelControl7;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Amount1;
        private TextEdit txtStandard;
        private LabelControl labelControl13;
        private TextEdit txtGoodsName;
        private LabelControl labelControl11;
        private LabelControl labelControl10;
        private TextEdit txtRate;
        private DevExpress.XtraEditors.ButtonEdit txtGoodsID;
        private DevExpress.XtraGrid.Columns.GridColumn colContractID;
        private LabelControl labelControl14;
        private LabelControl labelControl15;
        private DevExpress.XtraEditors.ButtonEdit txtConnectedID;
        private DevExpress.XtraGrid.Columns.GridColumn ColD_Unit;
        private DevExpress.XtraGrid.Columns.GridColumn colPrintQty;
        private DevExpress.XtraGrid.Columns.GridColumn colPrint;
        private LabelControl labelControl16;
        private GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtFromWarehouseID;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ToWarehouseID;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView2;
        /// <summary>
        /// Container that holds the components created by InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Every designer field stays null until InitializeComponent has run, so nothing may touch
        /// the controls before this call.
        /// </summary>
        public frmStockAllocate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands all setup to InitializeForm from the base form.
        /// </summary>
        private void frmSO_Load(object sender, EventArgs e)
        {
            InitializeForm();
        }
        /// <summary>
        /// Walks the visible columns from right to left and skips any column that cannot be edited.
        /// It returns whether the first editable column found is the focused one. Example: visible
        /// columns [A editable, B read-only] with A focused: B is skipped at index 1, A is found at
        /// index 0 and matches, so the result is true. A focused column that is not visible gives
        /// index -1 and returns false. It returns true only when no visible column is editable.
        /// </summary>
        private static bool IsLastEditableColumn(DevExpress.XtraGrid.Views.Grid.GridView view, GridColumn focusedColumn)
        {
            int currentColumn = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                GridColumn c = view.VisibleColumns[i];
                if (!c.OptionsColumn.AllowEdit)
                    continue;
                if (currentColumn != i)
                    return false;
                else
                    return true;
            }
            return true;
        }
        #region EventHandler
        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// A double-click on the column captioned 打印 toggles that cell between 打印 and 不打印. Any
        /// value other than 打印, empty included, becomes 打印. A double-click anywhere else opens the
        /// focused document. Depending on configuration it goes into edit mode, when the edit
        /// button is authorized, or into a read-only view with the detail editors locked.
        /// </summary>
        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            if (gvSummary.FocusedColumn.Caption == "打印")
            {
                if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, this.colPrint)) == "打印")
                {
                    gvSummary.SetFocusedRowCellValue(this.colPrint, "不打印");
                }
                else if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, this.colPrint)) != "打印")
                {
                    gvSummary.SetFocusedRowCellValue(this.colPrint, "打印");
                }
            }
            else
            {
                try
                {
                    // Without a loaded configuration or any data there is nothing to open, so the
                    // handler returns quietly.
                    if (SystemConfig.CurrentConfig == null)
                        return;
                    if (!base.HasData())
                        return;
                    IButtonInfo button = _buttons.GetButtonByName("btnEdit");
                    // If double-click is configured for edit mode but the user lacks the edit
                    // right, nothing happens at all; it does not fall back to view mode.
                    if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                    {
                        if (base.ButtonAuthorized((int)button.ButtonType))
                        {
                            base.DoEdit(button);
                            return;
                        }
                    }
                    else
                    {
                        // View mode shows the content and then disables the detail editors so the
                        // opened document cannot be changed.
                        DoViewContent(button);
                        base.SetDetailEditorsAccessable(_DetailGroupControl, false);
                    }
                }
                catch { }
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
        /// Turns the attachment control editable as well. The creator field stays disabled even
        /// while editing.
        /// </summary>
        protected override void SetEditMode()
        {
            base.SetEditMode();
            ucAttachment1.SetEditMode();
            txtCreatedBy.Enabled = false;
        }
        /// <summary>
        /// After the base handling, it rebuilds the grid lookup filter fragment so lookups show
        /// only entries whose 货号 equals the focused row's GoodsID, or equals Goods02. Single quotes
        /// in the code are doubled so the value stays one quoted literal inside the fragment.
        /// </summary>
        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            //根据当前行的货号进行配色、尺码
            gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
        }

        private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
        }

        /// <summary>
        /// Runs only in add or edit mode, and an empty box passes without a lookup. The trimmed
        /// text is looked up as a product key. If a product is found, the focused row is filled
        /// from it. If none is found, validation is cancelled, so the editor keeps focus, and a
        /// warning is shown.
        /// </summary>
        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            if (!IsAddOrEditMode)
                return;
            if (string.IsNullOrEmpty((sender as ButtonEdit).Text))
                return;

            string goodsID = (sender as ButtonEdit).Text.Trim();

            DataTable dt = new Business.bllProduct().GetDataByKey(goodsID);
            if (dt.Rows.Count > 0)
            {
                // The row must be filled first, because the filter below reads GoodsID back from
                // the focused row and would otherwise use the previous code.
                SearchStockCallBack(dt.Rows[0]);
                //根据当前行的货号进行配色、尺码
                gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
            }
            else
            {
                e.Cancel = true;
                Msg.Warning("货品编号不存在！");
            }
        }

        /// <summary>
        /// Copies code, name, standard, colour and unit from the product row into the focused
        /// detail row and sets its quantity to 1. UpdateCurrentRow then commits the row so that
        /// later reads through GetDataRow see these values. A null row leaves the grid untouched.
        /// </summary>
        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null)
                return;
            int row = gvDetail.FocusedRowHandle;
            gvDetail.SetRowCellValue(row, colD_StockCode, Common.ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            gvDetail.SetRowCellValue(row, colD_StockName, Common.ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
            gvDetail.SetRowCellValue(row, colD_Standard, Common.ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            gvDetail.SetRowCellValue(row, ColD_Color, Common.ConvertEx.ToString(resultRow[tb_Goods.Color]));
            gvDetail.SetRowCellValue(row, ColD_Unit, Common.ConvertEx.ToString(resultRow[tb_Goods.Unit]));
            gvDetail.SetRowCellValue(row, colD_Qty, 1);
            gvDetail.UpdateCurrentRow();
        }

        /// <summary>
        /// Only price and quantity changes trigger recalculation. The line amount is set first and
        /// then the header total, because the total is built from the amount column summaries.
        /// </summary>
        private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (e.Column == colD_Price || e.Column == colD_Qty)
            {
                UpdateDetailAmount();
                UpdateTotalAmount();
            }
        }

        /// <summary>
        /// Adds the summaries of the two amount columns and multiplies the sum by the profit and
        /// rate boxes. Example: summaries 100 and 20, profit 1 and rate 2 give 240. DoAdd sets both
        /// factors to 1, so by default the total equals the plain sum. The result is written
        /// through the binding, so it lands in the header data row, not only in the box.
        /// </summary>
        private void UpdateTotalAmount()
        {
            decimal amount = ConvertEx.ToDecimal(colD_Amount.SummaryItem.SummaryValue) + ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue);
            decimal totalAmount = amount * ConvertEx.ToDecimal(txtProfit.Text) * ConvertEx.ToDecimal(txtRate.Text);
            base.SetEditorBindingValue(txtAmount, totalAmount);
        }

        /// <summary>
        /// Reads price and quantity from the focused row's data row and stores their product
        /// rounded to 2 decimals with banker's rounding. Example: price 0.125 and qty 1 give 0.12,
        /// while price 0.135 gives 0.14. The row is committed so the column summary used by
        /// UpdateTotalAmount includes the new amount.
        /// </summary>
        private void UpdateDetailAmount()
        {
            decimal price = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Price]);
            decimal qty = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Qty]);

            decimal detailAmount = Math.Round(price * qty, 2, MidpointRounding.ToEven);
            gvDetail.SetFocusedRowCellValue(colD_Amount, detailAmount);
            gvDetail.UpdateCurrentRow();
        }

        /// <summary>
        /// The only summary field this form resets is the header Amount, set to 0.
        /// </summary>
        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
            summaryRow[tb_Business.Amount] = 0;
        }
        #region 新增、修改、保存、删除、取消

        /// <summary>
        /// After the base creates the new record, it stores "1" in IsAddStock, rate and profit so
        /// the total multiplier starts at 1, and disables the linked-ID editor.
        /// </summary>
        public override void DoAdd(IButtonInfo sender)
        {
            base.DoAdd(sender);
            base.SetEditorBindingValue(txtIsAddStock, "1");
            base.SetEditorBindingValue(txtRate, "1");
            base.SetEditorBindingValue(txtProfit, "1");
            txtConnectedID.Enabled = false;

            string department = "";
            string path = Application.StartupPath + "\\Config.ini";
            if (File.Exists(path))
            {
                // The default to-warehouse comes from key 当前部门 in section LoginWindow of
                // Config.ini in the startup folder. If that file is missing, the warehouse is set
                // to an empty string.
                IniFile iniFile = new IniFile(path);
                iniFile.IniReadValue("LoginWindow", "当前部门");
                department = iniFile.IniReadValue("LoginWindow", "当前部门");
            }
            //根据登陆用户的部门进行设置默认仓库
            base.SetEditorBindingValue(txtToWarehouseID, department);


            // 新建10行空记录
            for (int i = 0; i < 10; i++)
            {
                // Ten blank goods lines and six blank receive-note lines give the user rows to
                // type into. Any left without a goods code or a receiving user are removed again
                // in DoSave.
                CreateOneDetail(gvDetail, 0);
            }
            for (int i = 0; i < 6; i++)
            {
                CreateOneDetail(gvReceiveNote, 0);
            }
            // Focus goes to the first row of each grid, so the first lookup and amount calculation
            // act on row 0.
            gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0;
        }

        /// <summary>
        /// Adds the same blank padding as DoAdd so new lines can be typed into an existing
        /// document. Unlike DoAdd, it leaves IsAddStock, rate, profit and the warehouse as stored.
        /// </summary>
        public override void DoEdit(IButtonInfo sender)
        {
            base.DoEdit(sender);
            txtConnectedID.Enabled = false;


            // 新建10行空记录
            for (int i = 0; i < 10; i++)
            {
                CreateOneDetail(gvDetail, 0);
            }
            for (int i = 0; i < 6; i++)
            {
                CreateOneDetail(gvReceiveNote, 0);
            }
            gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0;
        }

        /// <summary>
        /// Order matters here. The last edited cell is committed and the total recomputed before
        /// any validation, so the saved Amount matches the grid. Padding rows are removed before
        /// the detail checks so that blank rows cannot fail validation.
        /// </summary>
        public override void DoSave(IButtonInfo sender)
        {
            //保存前更新最后一列的数据
            UpdateLastControl();
            UpdateTotalAmount();

            // If header validation fails, the method stops before any rows are removed, so the
            // padding stays for further editing.
            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Business.__TableName]))
                return;
            //遍历空行
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
            {
                // Deleted rows are skipped because reading fields of a DataRow in Deleted state
                // throws.
                DataRow dr = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
                if (dr.RowState == DataRowState.Deleted)
                    continue;
                // A line with no goods code is treated as padding. Rows.Remove drops it from the
                // table outright instead of marking it deleted, so it never reaches the save data.
                if (ConvertEx.ToString(dr[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    // Removal shifts later rows down one index, and the decrement makes the loop
                    // re-read the same slot. Example: for rows [X, blank, blank, Y], index 1 is
                    // removed, the next pass reads the second blank at index 1, removes it, and
                    // then reads Y.
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Remove(dr);
                    //删除一行后指针返回一行
                    i--;
                }
            }

            //遍历空行
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Count; i++)
            {
                // Same trimming for receive notes; here a row counts as padding when its receiving
                // user is empty.
                DataRow dr = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows[i];
                if (dr.RowState == DataRowState.Deleted)
                    continue;
                if (ConvertEx.ToString(dr[tb_BusinessReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Remove(dr);
                    //删除一行后指针返回一行
                    i--;
                }
            }

            // Both tables are checked only after trimming; a failure in either returns before the
            // log is written or anything is saved.
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName]))
                return;
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName]))
                return;

            // Plain modifications are logged before saving. A version change skips this log and
            // instead gets a new version number from the save result.
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion)
                _BLL.WriteLog();
            // The save data is built from the current dataset according to _UpdateType, and Save
            // returns success along with the document number and a tag.
            DataSet tempData = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
            Common.SaveResult t = _BLL.Save(tempData);
            if (t.Success)
            {
                // Attachments are stored under the document number from the save result, which for
                // a new record is only known at this point.
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, t.DocNo);
                // A new record's bound list row receives the number from the save result as its
                // key, so later edits and history lookups find it.
                if (_UpdateType == UpdateType.Add)
                    _BLL.DataBindRow[tb_Business.__KeyName] = t.DocNo;
                if (_UpdateType == UpdateType.Modify)
                    _BLL.NotifyUser();
                if (_BLL.OnChangeVersion)
                {
                    // On a version change, the save result's tag becomes the new version number
                    // and the flag is cleared, so the next save is an ordinary modify.
                    _BLL.DataBindRow[tb_Business.VerNo] = t.Tag;
                    _BLL.OnChangeVersion = false;
                }
                // The list row and header editors are refreshed from the saved data, since the
                // save can change field values.
                UpdateSummaryRow(_BLL.DataBindRow);
                //在某种情况下，某些业务申请流程会改变原记录的内容
                DoBindingSummaryEditor(_BLL.DataBinder);
                // A newly added document is appended to the list grid, so the last row is focused
                // to show it.
                if (_UpdateType == UpdateType.Add)
                    gvSummary.MoveLast();

                //refresh tag
                base.DoSave(sender);

                // base.DoSave runs only after a successful save. On failure it is not reached, so
                // only the warning is shown.
                Msg.ShowInformation("保存成功!");
            }
            else
                Msg.Warning("保存失败!");
        }

        public override void DoUNDO(IButtonInfo sender)
        {
            base.DoUNDO(sender);
        }
        #endregion

        /// <summary>
        /// If the base version change succeeds, the version box shows the marker *变更*, and the
        /// approval date and approver are cleared so the new version carries no approval.
        /// </summary>
        public override void DoChangeVersion(IButtonInfo button)
        {
            base.DoChangeVersion(button);
            if (!button.ErrorOccurred)
            {
                base.SetEditorBindingValue(txtVerNo, "*变更*");
                base.SetEditorBindingValue(txtAppDate, DBNull.Value);
                base.SetEditorBindingValue(txtAppUser, DBNull.Value);
            }
        }

        /// <summary>
        /// Requires a focused list row. It opens the modify-log window as a child of the MDI parent
        /// and passes this form's Name to select the log.
        /// </summary>
        public override void DoShowModifyHistory(IButtonInfo button)
        {
            base.AssertFocusedRow();
            System.Windows.Forms.Form frm = MdiTools.OpenChildForm((base.MdiParent as IMdiForm), typeof(frmModifyLog));
            (frm as frmModifyLog).ShowModifyLog(this.Name);
        }

        /// <summary>
        /// Requires a focused list row. It opens the version history for the focused document key,
        /// passing the business logic object as its log source and this form's type.
        /// </summary>
        public override void DoShowVersionHistory(IButtonInfo button)
        {
            base.AssertFocusedRow();
            System.Windows.Forms.Form frm = MdiTools.OpenChildForm((base.MdiParent as IMdiForm), typeof(frmBusinessLog));
            (frm as frmBusinessLog).ShowBusinessLog(
                    _BLL as IBusinessLogBLL, base.GetSummaryFieldValue(tb_Business.__KeyName), this.GetType());
        }
    }
}
