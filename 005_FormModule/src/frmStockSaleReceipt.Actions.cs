/*
 * Runs a business-document form whose header lives in tb_Business and whose lines live in two
 * grids: goods lines (gvDetail) and receive-note lines (gvReceiveNote). Loading creates a
 * bllBusiness object, and the toolbar actions (add, edit, save, change version, history) all work
 * on _BLL.CurrentBusiness. Add and edit pad the goods grid with ten blank lines and the
 * receive-note grid with six. Save drops the lines left blank, checks quantities against stock,
 * saves through _BLL and then writes the document number, version and attachments back. Typing a
 * goods code fills its line from a lookup, and editing price or quantity recomputes the line
 * amount and the header total.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Core;
using Library;
using Core.Interfaces;
using Common;
using Business;
using Server.DataAccess;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using Models;


namespace FormModule
{
    public partial class frmStockSaleReceipt : frmBaseBusinessForm
    {
 
        #region 构造和初始化
        public frmStockSaleReceipt()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// Grid++ report engine instance, created together with the form and kept for its lifetime.
        /// </summary>
        private grproLib.GridppReport Report = new grproLib.GridppReportClass();
        #endregion

        #region 自定义通用方法

        private void frmSO_Load(object sender, EventArgs e)
        {
            // InitializeForm creates _BLL, so it has to run on load before any binding, search or
            // button action touches the business object.
            InitializeForm();
        }

        /// <summary>
        /// Tells whether the focused column is the rightmost editable visible column.
        /// </summary>
        private static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            int focusedIndex = view.VisibleColumns.IndexOf(focusedColumn);
            int index = view.VisibleColumns.Count - 1;
            // The walk starts at the right and skips read-only columns, so the first editable
            // column it meets decides the answer. With visible columns A and B editable and C
            // read-only, focusing B returns true and focusing A returns false. If no column is
            // editable, the loop ends and the method returns true.
            while (index >= 0)
            {
                GridColumn column = view.VisibleColumns[index];
                if (!column.OptionsColumn.AllowEdit) { index--; continue; }
                if (focusedIndex != index) { return false; }
                return true;
            }
            return true;
        }
        #endregion

        #region 菜单或按钮事件
        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {

        }

        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            // A double-click on the print column only toggles that cell. Any other double-click
            // opens the focused summary record.
            if (gvSummary.FocusedColumn.Caption == "打印")
            {
                // Only the exact text 打印 switches to 不打印. Every other value, including an empty
                // cell, becomes 打印.
                if(Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, this.colPrint))=="打印")
                {
                    gvSummary.SetFocusedRowCellValue(this.colPrint, "不打印");
                }
                else if(Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, this.colPrint))!="打印")
                {
                    gvSummary.SetFocusedRowCellValue(this.colPrint, "打印");
                }
            }
            else
            {
              try
              {
                // Nothing is opened without a loaded configuration or a record in the summary
                // list.
                if (SystemConfig.CurrentConfig == null) return;
                if (!HasData()) return;
                IButtonInfo button = this._buttons.GetButtonByName("btnEdit");
                // The configuration decides whether a double-click opens the record for editing,
                // which also needs edit permission, or only shows it with the detail editors
                // locked.
                if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                {
                    if (ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
                        DoEdit(button);
                }
                else
                {
                    DoViewContent(button);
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
            // The attachment control follows the form's view and edit modes so attachments can
            // only be changed while editing.
            this.ucAttachment1.SetViewMode();
        }
        protected override void SetEditMode()
        {
            base.SetEditMode();
            this.ucAttachment1.SetEditMode();
            // The creator field stays disabled even in edit mode, so it keeps the value it was
            // given.
            this.txtCreatedBy.Enabled = false;
        }
        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            // Restricts the goods lookup to the focused line's goods code or the fixed code
            // Goods02. Single quotes in the code are doubled so the value stays inside the SQL
            // string literal.
            this.gvDetail.FilterSqlPart = " And (货号 ='"+ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''")+"' or 货号='Goods02') ";
        }
        private void OnStockCode_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
        }

        private void OnStockCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
         // Validation only runs while adding or editing, and an empty code passes without a
         // lookup.
         if (!IsAddOrEditMode) return;
            if (string.IsNullOrEmpty(((BaseEdit)sender).Text)) return;
            string value = ((BaseEdit)sender).Text.Trim();
            // Searches 成品档案 by the trimmed text within the warehouse shown in the header, so the
            // same code can fail in a different warehouse.
            DataTable dataTable = new dalProduct(Loginer.CurrentUser).SearchBy("成品档案", value, this.txtWarehouseID.Text);
            if (dataTable.Rows.Count > 0)
            {
                // Only the first match is used. After filling the line, the lookup filter is
                // rebuilt from the new goods code, the same way gvDetailFocusedRowChanged builds
                // it.
                SearchStockCallBack(dataTable.Rows[0]);
                this.gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(this.gvDetail.GetRowCellValue(this.gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
                return;
            }
            // Cancelling validation keeps the user in the code editor until a known code is
            // entered or the text is cleared.
            e.Cancel = true;
            Msg.Warning("货品编号不存在！");

        }

        /// <summary>
        /// Copies the goods record's code, name, standard, colour, unit and stock count into the
        /// focused goods line. A null row leaves the line unchanged.
        /// </summary>
        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null) return;
            int index = this.gvDetail.FocusedRowHandle;
            this.gvDetail.SetRowCellValue(index, this.colD_StockCode, ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            this.gvDetail.SetRowCellValue(index, this.colD_StockName, ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
           this.gvDetail.SetRowCellValue(index, this.colD_Standard, ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            this.gvDetail.SetRowCellValue(index, this.ColD_Color, ConvertEx.ToString(resultRow[tb_Goods.Color]));
            this.gvDetail.SetRowCellValue(index, this.ColD_Unit, ConvertEx.ToString(resultRow[tb_Goods.Unit]));
            this.gvDetail.SetRowCellValue(index, this.colD_stknum, ConvertEx.ToDecimal(resultRow[tb_Goods.stknum]));
            // A newly chosen goods line starts at quantity 1. UpdateCurrentRow then commits the
            // cell values into the underlying DataRow, so later reads of the row see them.
            this.gvDetail.SetRowCellValue(index, this.colD_Qty, 1);
            this.gvDetail.UpdateCurrentRow();
        }

        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Only price and quantity edits trigger a recalculation. Editing the amount column
            // directly does not cascade to the header total.
            if (e.Column == colD_Price || e.Column == colD_Qty)
            {
                UpdateDetailAmount();
                UpdateTotalAmount();
            }
        }
        private void UpdateTotalAmount()
        {
            // The header total is the sum of the two amount column summaries, multiplied by profit
            // and then by rate. For example, summaries of 100 and 50 with profit 1.2 and rate 1
            // give (150 × 1.2) × 1 = 180. DoAdd sets both factors to 1, so a new document's total
            // starts as the plain sum.
            decimal amount = ((ConvertEx.ToDecimal(colD_Amount.SummaryItem.SummaryValue) + ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue)) * ConvertEx.ToDecimal(this.txtProfit.Text)) * ConvertEx.ToDecimal(this.txtRate.Text);
            SetEditorBindingValue(this.txtAmount, amount);
        }
        private void UpdateDetailAmount()
        {
            // Price and quantity are read from the focused line's DataRow rather than the grid
            // cells, so the value just edited must already be committed to the row.
            decimal price = ConvertEx.ToDecimal(this.gvDetail.GetDataRow(this.gvDetail.FocusedRowHandle)[tb_BusinessDetail.Price]);
            decimal qty = ConvertEx.ToDecimal(this.gvDetail.GetDataRow(this.gvDetail.FocusedRowHandle)[tb_BusinessDetail.Qty]);
            // Rounds to two decimals with banker's rounding. A price of 0.125 at quantity 1 gives
            // 0.12, not 0.13, and 0.135 gives 0.14.
            decimal amt = Math.Round(price * qty, 2,MidpointRounding.ToEven);
            gvDetail.SetFocusedRowCellValue(colD_Amount, amt);
            gvDetail.UpdateCurrentRow();
        }
        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
            // Only the header amount is reset when the summary row is zeroed.
            summaryRow[tb_Business.Amount] = 0;
            
        }
        public override void DoAdd(IButtonInfo sender)
        {
            base.DoAdd(sender);
            // A new document starts with IsAddStock at -1 and with rate and profit at 1.
            SetEditorBindingValue(this.txtIsAddStock, "-1");
            SetEditorBindingValue(this.txtRate, "1");
            SetEditorBindingValue(this.txtProfit, "1");
            txtConnectedID.Enabled = false;

            #region 根据配置文件设置仓库员默认仓库

            string newdeptname = "";
            // The default warehouse is the 当前部门 value in the LoginWindow section of Config.ini in
            // the start-up folder. If the file is absent, the warehouse starts empty.
            string strPath = Application.StartupPath + "\\Config.ini";
            if (System.IO.File.Exists(strPath))
            {
                IniFile iniFile = new IniFile(strPath);
                iniFile.IniReadValue("LoginWindow", "当前部门");
                newdeptname = iniFile.IniReadValue("LoginWindow", "当前部门");
            }
            #endregion
            SetEditorBindingValue(this.txtWarehouseID, newdeptname);
            // Adds ten blank goods lines and six blank receive-note lines to type into. DoSave
            // removes any that are still empty before validating.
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
            // After the padding, focus returns to the first row of each grid.
            this.gvReceiveNote.FocusedRowHandle = 0;
            this.gvDetail.FocusedRowHandle = 0;
        }

        public override void DoEdit(IButtonInfo sender)
        {
            base.DoEdit(sender);
            txtConnectedID.Enabled = false;

            // Editing adds the same blank lines after the existing ones, so DoSave has to remove
            // them again on every save.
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

        public override void DoSave(IButtonInfo sender)
        {
            // Commits the value still being edited, then recomputes the header total so the saved
            // amount matches the current lines.
            UpdateLastControl();
            UpdateTotalAmount();

            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Business.__TableName])) return;

            // Goods lines with no goods code are removed outright, not marked deleted. Removing
            // shifts the following rows down, so i is stepped back to recheck the same position.
            // Rows already marked deleted are skipped because their fields can no longer be read.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; ++i)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(row[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Remove(row);
                    i--;
                }
            }
            // Receive-note lines are kept only if they name a receive user, and the same step-back
            // on removal applies.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Count; ++i)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(row[tb_BusinessReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Remove(row);
                    i--;
                }
            }
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName])) return;
            if (!ValidatingDetailData1(this._BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName])) return;
            // An ordinary modification writes a log entry before saving. A version change does
            // not.
            if (_UpdateType == UpdateType.Modify && !this._BLL.OnChangeVersion)
                this._BLL.WriteLog();


            DataSet data = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
            SaveResult result = _BLL.Save(data);
            if (result.Success)
            {
                // Attachments are posted only after a successful save, because they are filed
                // under the document number the save returns.
                PostAttachFiles(this.ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);

                // A new record gets its key from the returned document number. A modification
                // notifies users instead.
                if (_UpdateType == UpdateType.Add)
                    _BLL.DataBindRow[tb_Business.__KeyName] = result.DocNo;
                if (_UpdateType == UpdateType.Modify)
                    _BLL.NotifyUser();

                // During a version change, the save result's Tag becomes the version number,
                // replacing the marker set by DoChangeVersion, and the flag is cleared so the next
                // save is an ordinary one.
                if (this._BLL.OnChangeVersion)
                {
                    _BLL.DataBindRow[tb_Business.VerNo] = result.Tag;
                    _BLL.OnChangeVersion = false;
                }

                // The summary row and the header editors are refreshed from the bound row, and a
                // newly added record is then selected at the end of the list.
                this.UpdateSummaryRow(_BLL.DataBindRow);
                DoBindingSummaryEditor(_BLL.DataBinder);

                if (_UpdateType == UpdateType.Add)
                    this.gvSummary.MoveLast();

                base.DoSave(sender);
                Msg.ShowInformation("保存成功!");
            }
            else
                Msg.Warning("保存失败!");
        }

        #region   Undo
        public override void DoUNDO(IButtonInfo sender)
        {
            base.DoUNDO(sender);

        }
        #endregion


        public override void DoChangeVersion(IButtonInfo button)
        {
            base.DoChangeVersion(button);
            // The version field is set to the 变更 marker and the approval date and user are cleared
            // only when the base version change reports no error.
            if (!button.ErrorOccurred)
            {
                SetEditorBindingValue(this.txtVerNo, "*变更*");
                SetEditorBindingValue(this.txtAppDate, DBNull.Value);
                SetEditorBindingValue(this.txtAppUser, DBNull.Value);
            }
        }

        public override void DoShowModifyHistory(IButtonInfo button)
        {
            // Both history views require a focused summary row before opening their child window.
            base.AssertFocusedRow();

            // The modification log is looked up by this form's Name.
            Form frm = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmModifyLog));
            (frm as frmModifyLog).ShowModifyLog(this.Name);
        }

        public override void DoShowVersionHistory(IButtonInfo button)
        {
            base.AssertFocusedRow();

            // The version history gets the business object as its log source, the focused record's
            // key value and this form's type.
            Form frm = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmBusinessLog));
            
                (frm as frmBusinessLog).ShowBusinessLog(this._BLL as IBusinessLogBLL,
            base.GetSummaryFieldValue(tb_Business.__KeyName), this.GetType());
            

        }

        protected override void ButtonStateChanged(UpdateType currentState)
        {
            // Line editors, grid buttons and the editability of both grids follow DataChanged.
            SetDetailEditorsAccessable(this.panelDetailPage, DataChanged);
            SetGridCustomButtonAccessable(this.gcDetail, DataChanged);
            SetGridCustomButtonAccessable(this.gcReceiveNote, DataChanged);
            gvDetail.OptionsBehavior.Editable = DataChanged;
            gvReceiveNote.OptionsBehavior.Editable = DataChanged;

            // The order number, version, approval fields and amount stay read-only in every state.
            // The amount is computed by UpdateTotalAmount rather than typed.
            this.txtSONO.Properties.ReadOnly = true;

            this.txtVerNo.Enabled = false;
            this.txtAppDate.Enabled = false;
            this.txtAppUser.Enabled = false;
            this.txtAmount.Enabled = false;
            
        }

        public override bool ButtonAuthorized(int authorityValue)
        {
            if (authorityValue == frmBaseDataForm.BUTTON_PRINT)
                return base.ButtonAuthorized(authorityValue);
            return base.ButtonAuthorized(authorityValue);
        }

        protected override void SetDetailEditorsAccessable(Control panel, bool value)
        {
            // Besides the base editor handling, this also switches the goods grid's custom
            // buttons, but not those of the receive-note grid.
            base.SetDetailEditorsAccessable(panel, value);
            base.SetGridCustomButtonAccessable(this.gcDetail, value);

        }
        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            // A null source leaves the current bindings in place.
            if (dataSource == null) return;
            DataBinder.BindingTextEdit(this.txtHappenDay, dataSource, tb_Business.HappenDay);
            DataBinder.BindingTextEdit(this.txtAmount, dataSource, tb_Business.Amount);
            DataBinder.BindingTextEdit(this.txtAppDate, dataSource, tb_Business.AppDate);
            DataBinder.BindingTextEdit(this.txtAppUser, dataSource, tb_Business.AppUser);
            DataBinder.BindingTextEdit(this.txtCreatedBy, dataSource, tb_Business.CreatedBy);
            DataBinder.BindingTextEdit(this.txtCreationDate, dataSource, tb_Business.CreationDate);
            DataBinder.BindingTextEdit(this.txtCustomer, dataSource, tb_Business.CustomerID);
            
            DataBinder.BindingTextEdit(txtContractID, dataSource, tb_Business.ContractID);
            DataBinder.BindingTextEdit(txtConnectedID, dataSource, tb_Business.ConnectedID);
            DataBinder.BindingTextEdit(txtSONO, dataSource, tb_Business.OrderID);
            
            DataBinder.BindingTextEdit(this.txtRemark, dataSource, tb_Business.Remark);
            DataBinder.BindingTextEdit(txtSalesman, dataSource, tb_Business.Salesman);
            DataBinder.BindingTextEdit(this.txtVerNo, dataSource, tb_Business.VerNo);
            DataBinder.BindingTextEdit(this.txtIsAddStock, dataSource, tb_Business.IsAddStock);
            DataBinder.BindingTextEdit(this.txtGoodsID, dataSource, tb_Business.GoodsID);
            DataBinder.BindingTextEdit(this.txtGoodsName, dataSource, tb_Business.GoodsName);
            DataBinder.BindingTextEdit(this.txtStandard, dataSource, tb_Business.Standard);

            DataBinder.BindingTextEdit(this.txtProfit, dataSource, tb_Business.Profit);
            DataBinder.BindingTextEdit(this.txtRate, dataSource, tb_Business.Rate);
            DataBinder.BindingTextEdit(this.txtWarehouseID, dataSource, tb_Business.WarehouseID);
        }
        /// <summary>
        /// buttonIndex 0 appends the line and focuses the new last row. buttonIndex 1 inserts it at
        /// the focused position. An empty target grid always appends.
        /// </summary>
        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {   
            // With buttonIndex 0 the goods grid moves to its last row before the new line is
            // created.
            if (buttonIndex == 0)
                this.gvDetail.MoveLast();
            // With no rows there is no focused position to insert at, so the line is appended.
            if (gridView.RowCount == 0) buttonIndex = 0;
            if (gridView == gvDetail)
            {
                DataRow newRow = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].NewRow();
                // The new line's Queue value comes from GenerateSortID, based on the existing
                // Queue values in that grid.
                string newSortID = new GenerateSortID().Generate(gvDetail, this.colD_Queue);
                newRow[tb_BusinessDetail.Queue] = newSortID;

                if (buttonIndex == 0)//插入根行
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Add(newRow);
                    // The grid is refreshed before focusing so that RowCount already includes the
                    // appended row, and focus lands on it.
                    this.gcDetail.RefreshDataSource();
                    gvDetail.FocusedRowHandle = this.gvDetail.RowCount - 1;
                  
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.InsertAt(newRow,
                    this.gvDetail.FocusedRowHandle);

                    this.gvDetail.FocusedRowHandle = this.gvDetail.FocusedRowHandle - 1;
                }
                // Focus moves to the first visible column so entry on the new line starts there.
                this.gvDetail.FocusedColumn = this.gvDetail.VisibleColumns[0];
            }
            if (gridView == gvReceiveNote)
            {
                DataRow newRow = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].NewRow();
                // Receive-note lines take their sort value from colD_Queue1, the receive-note
                // grid's own queue column.
                string newSortID = new GenerateSortID().Generate(gvReceiveNote, this.colD_Queue1);
                newRow[tb_BusinessReceiveNote.Queue] = newSortID;

                if (buttonIndex == 0)//插入根行
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Add(newRow);
                    this.gcReceiveNote.RefreshDataSource();
                    gvReceiveNote.FocusedRowHandle = this.gvReceiveNote.RowCount - 1;

                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.InsertAt(newRow,
                    this.gvReceiveNote.FocusedRowHandle);

                    this.gvReceiveNote.FocusedRowHandle = this.gvReceiveNote.FocusedRowHandle - 1;
                }
                this.gvReceiveNote.FocusedColumn = this.gvReceiveNote.VisibleColumns[0];
            }
        }

        private bool ValidatingSummaryData(DataTable summary)
        {
            return true;
        }

        private bool ValidatingDetailData(DataTable detail)
        {
            int index = 0;
            foreach (DataRow row in detail.Rows)
            {
                // The index counts only the rows this loop does not skip. It selects the grid row
                // to focus and to read quantities from.
                if (row.RowState == DataRowState.Deleted) continue;
                // The first line without a goods code stops validation, and focus moves to that
                // line's code cell.
                if (ConvertEx.ToString(row[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    this.gcDetail.Focus();
                    this.gvDetail.FocusedRowHandle = index;
                    this.gvDetail.FocusedColumn = colD_StockCode;
                    Msg.Warning("货品编号不能为空!");
                    return false;
                }
                // The parameter 是否允许负库存 is read for every line, and only its first matching row is
                // consulted.
                bllParameter bll = new bllParameter();
                bll.GetSummaryData(false);

                DataTable data = bll.SearchBy("是否允许负库存", true);
                DataRow row1 = data.Rows[0];
                // Unless that parameter is 是 or the warehouse is 总部成品仓, a quantity above the
                // line's stock count fails. With a stock count of 5 and a quantity of 8, the user
                // is warned, the quantity is reset to 0 and the save stops.
                if (row1["ParameterValue"].ToString() != "是" && this.txtWarehouseID.Text != "总部成品仓" && ConvertEx.ToDecimal(gvDetail.GetDataRow(index)[tb_BusinessDetail.Qty]) > ConvertEx.ToDecimal(gvDetail.GetDataRow(index)[tb_BusinessDetail.stknum]))
                {
                   Msg.Warning("库存数：" + ConvertEx.ToDecimal(gvDetail.GetDataRow(index)[tb_BusinessDetail.stknum]) + "小于出库数：" + ConvertEx.ToDecimal(gvDetail.GetDataRow(index)[tb_BusinessDetail.Qty]) + "请重新核对数量！");
                    gvDetail.FocusedRowHandle = index;
                    gvDetail.SetFocusedRowCellValue(colD_Qty, 0);
                    gvDetail.UpdateCurrentRow();
                    return false;
                }
                index++;
            }
            return true;
        }



        #region 查询方式
        /// <summary>
        /// 以摘要表直接查询
        /// </summary>
        protected override bool DoSearchSummary()
        {
            // The summary list is filtered by document-number range and document-date range.
            DataTable summary = (this._BLL as bllBusiness).GetSummaryByParam(
                this.txt_DocNoFrom.Text, this.txt_DocNoTo.Text, txt_DocDateFrom.DateTime, txt_DocDateTo.DateTime);
            // The summary page is bound and shown even when nothing matches. The method returns
            // false when the result is null or has no rows.
            this.DoBindingSummaryGrid(summary); this.ShowSummaryPage(true);
            return (summary == null || summary.Rows.Count <= 0) ? false : true;
        }
        #endregion
        #endregion

        /// <summary>
        /// The form's business object (配货发货单 documents in tb_Business), its summary list and
        /// its detail panel, then the common preparation; written after frmStockTake.
        /// </summary>
        protected override void InitializeForm()
        {
            _BLL = new bllBusiness(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            // Base initialization runs after the business object, summary view and detail panel
            // are assigned, so it works with these.
            base.InitializeForm();
        }

        protected override void DoBindingDetailGrid(DataSet dataSource)
        {
            // Each grid's source is cleared before the new table is assigned, so the grid drops
            // its previous binding even when the same table comes back.
            this.gcDetail.DataSource = null;
            this.gcDetail.DataSource = dataSource.Tables[tb_BusinessDetail.__TableName];

            DataTable attachments = dataSource.Tables[tb_AttachFile.__TableName];
            // The attachment control takes the attachment table from the same data set and rebinds
            // to it.
            ucAttachment1.StorateStrategy.AttachmentStorage = attachments;
            ucAttachment1.DoBindDataSource();

            this.gcReceiveNote.DataSource = null;
            this.gcReceiveNote.DataSource = dataSource.Tables[tb_BusinessReceiveNote.__TableName];
        }
    }
}
