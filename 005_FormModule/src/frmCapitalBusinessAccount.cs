/*
 * Runs an account document editor on top of the shared business-form base: a search fills the
 * summary grid, and the chosen document's header fields are bound to the account table while its
 * goods lines and receive-note lines fill two grids, with attached files alongside. Entering add
 * or edit mode appends ten blank goods lines and six blank receive-note lines; saving later drops
 * every line left without a goods ID or a receiver. Editing a price or a quantity recomputes that
 * line's amounts and then the header Amount, which is scaled by the Profit and Rate fields. Saving
 * goes through the business object, then files any new attachments under the returned document
 * number, refreshes the summary row and rebinds the header editors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using grproLib;
using Models;
using Common;
using Library;

using Business;
using Core.Interfaces;


namespace FormModule
{
    public partial class frmCapitalBusinessAccount : frmBaseBusinessForm
    {        		
		private System.ComponentModel.IContainer components = null;

        GridppReport Report = new GridppReportClass();

        
        public frmCapitalBusinessAccount()
        {            

			InitializeComponent();

        }

        /// <summary>
        /// Preparation runs on Load rather than in the constructor, after InitializeComponent has
        /// created the grids and editors that InitializeForm hands to the base class.
        /// </summary>
        private void frmSO_Load(object sender, System.EventArgs e)
        {            
            InitializeForm();
        }

        /// <summary>
        /// The form's business object (资金账 accounts in tb_Account), its summary list and its
        /// detail panel, then the common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            _BLL = new bllAccount(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            // The business object, summary view and detail panel are assigned before the base
            // preparation runs, so they are already in place when it starts.
            base.InitializeForm();
        }

        /// <summary>
        /// Scans the visible columns from the right, and the first editable column it meets decides
        /// the answer: true only if that column is the focused one. With editable columns at
        /// positions 1 and 2, focusing position 2 gives true and focusing position 1 gives false.
        /// If no visible column is editable, the answer is true.
        /// </summary>
        private static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            int focusedColumnIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                GridColumn column = view.VisibleColumns[i];
                if (!column.OptionsColumn.AllowEdit) continue;

                if (focusedColumnIndex != i) return false;
                return true;
            }
            return true;
        }

        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {
           
        }

        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            // A double-click on the print column only flips that row's flag between "打印" and
            // "不打印". Any other value in the cell, including an empty one, becomes "打印".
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
                    if (SystemConfig.CurrentConfig == null) return;

                    // Anywhere else, the double-click opens the focused document. The
                    // configuration decides whether it opens in edit mode, which also needs the
                    // edit permission, or read-only with the detail editors locked.
                    if (!HasData()) return;
                    IButtonInfo editButton = _buttons.GetButtonByName("btnEdit");
                    if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                    {
                        if (ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
                        {
                            this.DoEdit(editButton);
                        }
                    }
                    else
                    {
                        DoViewContent(editButton);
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
            ucAttachment1.SetViewMode();
        }

        protected override void SetEditMode()
        {
            base.SetEditMode();
            ucAttachment1.SetEditMode();

            
            // The creator field stays disabled even while the rest of the document is editable.
            txtCreatedBy.Enabled = false;
        }

        /// <summary>
        /// 当明细中焦点行发生改变时
        /// </summary>
        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            // Limits the detail grid to rows whose 货号 equals the focused line's GoodsID, or equals
            // 'Goods02'. Single quotes in the ID are doubled so that a value such as A'1 stays
            // inside one SQL string literal.
            gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
        }

        #region Action

        private void OnStockCode_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
        }

        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            // Runs only while a document is being added or edited and the editor holds text.
            // Surrounding spaces are trimmed before the lookup.
            if (!base.IsAddOrEditMode) return;
            if (string.IsNullOrEmpty((sender as ButtonEdit).Text)) return;

            string productID = (sender as ButtonEdit).Text.Trim();
            DataTable dtGoods = new bllProduct().GetDataByKey(productID);
            if (dtGoods.Rows.Count > 0)
            {
                SearchStockCallBack(dtGoods.Rows[0]);
                gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
            }
            else
            {
                // An unknown goods ID cancels validation. Under WinForms rules this keeps focus in
                // the editor until the value is corrected.
                e.Cancel = true;
                Msg.Warning("货品编号不存在！");
            }
        }

        /// <summary>
        /// Copies the goods row's ID, name, specification, colour and unit into the focused detail
        /// line and starts its quantity at 1. UpdateCurrentRow then commits the line to its
        /// DataRow, so later reads through GetDataRow see these values.
        /// </summary>
        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null) return;

            int handle = gvDetail.FocusedRowHandle;
            gvDetail.SetRowCellValue(handle, colD_StockCode, ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            gvDetail.SetRowCellValue(handle, colD_StockName, ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
            gvDetail.SetRowCellValue(handle, colD_Standard, ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            gvDetail.SetRowCellValue(handle, ColD_Color, ConvertEx.ToString(resultRow[tb_Goods.Color]));
            gvDetail.SetRowCellValue(handle, ColD_Unit, ConvertEx.ToString(resultRow[tb_Goods.Unit]));
            gvDetail.SetRowCellValue(handle, colD_Qty, 1);

            this.gvDetail.UpdateCurrentRow();
        }

        void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // A Price or Qty edit refreshes the line Amount, and a Price or YQty edit refreshes
            // YAmount. In both cases the document total is recomputed afterwards.
            if (e.Column == colD_Price || e.Column == colD_Qty)
            {
                UpdateDetailAmount();
                UpdateTotalAmount();
            }

            // A Price edit matches both tests, so both line amounts are refreshed and the total is
            // recomputed twice.
            if (e.Column == colD_YQty || e.Column == colD_Price)
            {
                UpdateDetailYAmount();
                UpdateTotalAmount();
            }
        }

        #endregion

        #region Tools

        /// <summary>
        /// Header Amount = (column total of YAmount + column total of Amount1) × Profit × Rate. For
        /// example, totals of 100 and 50 with Profit 1 and Rate 1 give 150. DoAdd starts Profit and
        /// Rate at 1, so a new document's Amount is simply the sum of the two column totals until
        /// those fields are changed.
        /// </summary>
        private void UpdateTotalAmount()
        {
            decimal amount = (ConvertEx.ToDecimal(colD_YAmount.SummaryItem.SummaryValue) + ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue)) * ConvertEx.ToDecimal(txtProfit.Text) * ConvertEx.ToDecimal(txtRate.Text);
            this.SetEditorBindingValue(txtAmount, amount);
        }

        /// <summary>
        /// Reads Price and Qty from the focused line's DataRow and stores their product in Amount,
        /// rounded to 2 places with banker's rounding. For example, 0.5 × 0.05 = 0.025 becomes
        /// 0.02, while 0.5 × 0.07 = 0.035 becomes 0.04.
        /// </summary>
        private void UpdateDetailAmount()
        {
            decimal denominator = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Price]);
            decimal numerator = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Qty]);
            decimal total = Math.Round(denominator * numerator, 2, MidpointRounding.ToEven);
            gvDetail.SetFocusedRowCellValue(this.colD_Amount, total);
            this.gvDetail.UpdateCurrentRow();
        }

        /// <summary>
        /// Works the same way as UpdateDetailAmount, but uses YQty and writes YAmount. Committing
        /// the row keeps the column summaries that UpdateTotalAmount reads in step with the edit.
        /// </summary>
        private void UpdateDetailYAmount()
        {
            decimal denominator = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Price]);
            decimal numerator = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.YQty]);
            decimal total = Math.Round(denominator * numerator, 2, MidpointRounding.ToEven);
            gvDetail.SetFocusedRowCellValue(this.colD_YAmount, total);
            this.gvDetail.UpdateCurrentRow();
        }

        /// <summary>
        /// A summary row is reset by zeroing only its Amount field.
        /// </summary>
        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
            summaryRow[tb_Account.Amount] = 0;
        }

        #endregion

        #region BaseBusinessForm 成员

        public override void DoAdd(IButtonInfo sender)
        {
            base.DoAdd(sender);
            
            // A new document starts with IsAddStock, Rate and Profit set to 1, so the total
            // formula starts out as a plain sum.
            SetEditorBindingValue(txtIsAddStock, "1");
            SetEditorBindingValue(txtRate, "1");
            SetEditorBindingValue(txtProfit, "1");

            //添加空白明细行
            CreateOneDetail(gvDetail, 0);
            // Each call with index 0 appends one blank row at the end of its grid. The result is
            // ten goods lines and six receive-note lines to type into; DoSave removes any that are
            // still empty.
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
            // After the rows are appended, focus returns to the first row of each grid.
            this.gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0;
        }

        /// <summary>
        /// Edit mode pads an existing document with the same ten blank goods lines and six blank
        /// receive-note lines that DoAdd creates.
        /// </summary>
        public override void DoEdit(IButtonInfo sender)
        {
            base.DoEdit(sender);
            //添加空白明细行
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

        public override void DoSave(IButtonInfo sender)
        {            
            // Pending input in the editor that has focus is committed first, so the total and the
            // validation see the latest values.
            base.UpdateLastControl();
            UpdateTotalAmount();       
                        
            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Account.__TableName])) return;

            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows[i];
                // Deleted rows are skipped, since reading their fields would throw.
                if (row.RowState == DataRowState.Deleted) continue;

                if (ConvertEx.ToString(row[tb_AccountDetail.GoodsID]) == string.Empty)
                {
                    // A goods line without a goods ID is removed from the table outright. The
                    // index steps back because later rows shift down: in [A, blank, B], removing
                    // the blank at index 1 moves B to index 1, which is checked next.
                    _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.Remove(row);
                    i--;
                }
            }

            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted) continue;

                // Receive-note lines are trimmed the same way, using ReceiveUser as the field that
                // must be filled.
                if (ConvertEx.ToString(row[tb_AccountReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.Remove(row);
                    i--;
                }
            }

            // The total again, over the lines left to be saved.
            UpdateTotalAmount();
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName])) return;
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName])) return;

            // A change log is written only when an existing document is modified outside a version
            // change.
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion) _BLL.WriteLog();

            DataSet ds = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
            SaveResult result = _BLL.Save(ds);

            if (result.Success)
            {
                // Attachments are filed under the document number that the save returned. This is
                // the only point where a new document's attachments get a DocID.
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);

                if (_UpdateType == UpdateType.Add) _BLL.DataBindRow[tb_Account.__KeyName] = result.DocNo;
                if (_UpdateType == UpdateType.Modify) _BLL.NotifyUser();

                // After a version change the new version number comes back in result.Tag, and the
                // flag is cleared so the next save is an ordinary one.
                if (_BLL.OnChangeVersion)
                {
                    _BLL.DataBindRow[tb_Account.VerNo] = result.Tag;
                    _BLL.OnChangeVersion = false;
                }

                this.UpdateSummaryRow(_BLL.DataBindRow);
                DoBindingSummaryEditor(_BLL.DataBinder);

                // A newly added document is appended to the summary grid, so the grid moves to the
                // last row to keep it in view.
                if (_UpdateType == UpdateType.Add) this.gvSummary.MoveLast();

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
        /// A version change is marked only when the base step reports no error. The version field
        /// is set to "*变更*", and the approval date and approver are cleared.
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
        /// Opens the modification log keyed by this form's Name. It needs a focused summary row
        /// first.
        /// </summary>
        public override void DoShowModifyHistory(IButtonInfo button)
        {
            this.AssertFocusedRow();
            Form form = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmModifyLog));
            (form as frmModifyLog).ShowModifyLog(this.Name);
        }

        /// <summary>
        /// Opens the version history for the focused document's key value and this form's type.
        /// </summary>
        public override void DoShowVersionHistory(IButtonInfo button)
        {
            this.AssertFocusedRow();
            Form form = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmBusinessLog));
            (form as frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL, GetSummaryFieldValue(tb_Account.__KeyName), GetType());
        }

        /// <summary>
        /// Detail editors, grid buttons and both grids are editable only while the data is in a
        /// changed (add or edit) state. The order number, version, approval fields and Amount stay
        /// read-only in every state, because they are set by the code rather than typed in.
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
            txtAmount.Enabled = false;
           
        }

        public override bool ButtonAuthorized(int authorityValue)
        {
            return base.ButtonAuthorized(authorityValue);
        }

        /// <summary>
        /// Besides the base behaviour, this also switches the goods grid's custom buttons. The
        /// receive-note grid's buttons are handled in ButtonStateChanged.
        /// </summary>
        protected override void SetDetailEditorsAccessable(Control panel, bool value)
        {
            base.SetDetailEditorsAccessable(panel, value);
            base.SetGridCustomButtonAccessable(this.gcDetail, value);
        }

        /// <summary>
        /// Binds each header editor to its column in the account table. A null source leaves the
        /// existing bindings as they are.
        /// </summary>
        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            //单据信息
            if (dataSource == null) return;
        
            DataBinder.BindingTextEdit(txtHappenDay, dataSource, tb_Account.HappenDay);
            DataBinder.BindingTextEdit(txtAmount, dataSource, tb_Account.Amount);
         
            DataBinder.BindingTextEdit(txtAppDate, dataSource, tb_Account.AppDate);
            DataBinder.BindingTextEdit(txtAppUser, dataSource, tb_Account.AppUser);
            DataBinder.BindingTextEdit(txtCreatedBy, dataSource, tb_Account.CreatedBy);
            DataBinder.BindingTextEdit(txtCreationDate, dataSource, tb_Account.CreationDate);
            DataBinder.BindingTextEdit(txtContractID, dataSource, tb_Account.ContractID);
            DataBinder.BindingTextEdit(txtCustomer, dataSource, tb_Account.CustomerID);
            DataBinder.BindingTextEdit(txtSONO, dataSource, tb_Account.OrderID);
            DataBinder.BindingTextEdit(txtRemark, dataSource, tb_Account.Remark);
            DataBinder.BindingTextEdit(txtSalesman, dataSource, tb_Account.Salesman);
            DataBinder.BindingTextEdit(txtVerNo, dataSource, tb_Account.VerNo);
            DataBinder.BindingTextEdit(txtIsAddStock, dataSource, tb_Account.IsAddStock);
            DataBinder.BindingTextEdit(txtGoodsID, dataSource, tb_Account.GoodsID);
            DataBinder.BindingTextEdit(txtGoodsName, dataSource, tb_Account.GoodsName);
            DataBinder.BindingTextEdit(txtStandard, dataSource, tb_Account.Standard);
            DataBinder.BindingTextEdit(txtProfit, dataSource, tb_Account.Profit);
            DataBinder.BindingTextEdit(txtRate, dataSource, tb_Account.Rate);
        }

        /// <summary>
        /// buttonIndex 0 appends the new row. buttonIndex 1 inserts it at the focused row's
        /// position in the table and moves focus up by one. Each new row gets a Queue value
        /// generated from the grid's existing queue column.
        /// </summary>
        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {
            // When buttonIndex is 0, the target grid is moved to its last row. An empty target grid
            // forces append mode, because inserting at the focused handle needs an existing row.
            if (buttonIndex == 0) gridView.MoveLast();
            if ( gridView.RowCount== 0) buttonIndex = 0;
            if (gridView == gvDetail)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].NewRow();
                string queueSort = new GenerateSortID().Generate(gvDetail, colD_Queue);
                row[tb_AccountDetail.Queue] = queueSort;
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.Add(row);
                    // After the data source is refreshed, the grid shows the appended row, and
                    // focus goes to the last handle, which is that row.
                    gcDetail.RefreshDataSource();
                    gvDetail.FocusedRowHandle = gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.InsertAt(row, gvDetail.FocusedRowHandle);
                    gvDetail.FocusedRowHandle = gvDetail.FocusedRowHandle - 1;
                }
                // Focus moves to the first visible column, so typing starts at the beginning of
                // the new line.
                gvDetail.FocusedColumn = gvDetail.VisibleColumns[0];
            }
            // This branch is the receive-note counterpart of the goods branch above. It writes to
            // the receive-note table and uses its own queue column, colD_Queue1.
            if (gridView == gvReceiveNote)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].NewRow();
                string queueSort = new GenerateSortID().Generate(gvReceiveNote, colD_Queue1);
                row[tb_AccountReceiveNote.Queue] = queueSort;
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.Add(row);
                    gcReceiveNote.RefreshDataSource();
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.InsertAt(row, gvReceiveNote.FocusedRowHandle);
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.FocusedRowHandle - 1;
                }
                gvReceiveNote.FocusedColumn = gvReceiveNote.VisibleColumns[0];
            }
        }

        private bool ValidatingSummaryData(DataTable summary)
        {
            
            if (string.IsNullOrEmpty(ConvertEx.ToString(txtCustomer.EditValue)))
            {
            }
            return true;
        }

        /// <summary>
        /// rowIndex counts only rows that are not deleted and is used as the grid handle to focus.
        /// The first line without a goods ID gets focus on its goods-code cell and a warning, and
        /// the save stops.
        /// </summary>
        private bool ValidatingDetailData(DataTable detail)
        {
            int rowIndex = 0;

            foreach (DataRow row in detail.Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(row[tb_AccountDetail.GoodsID]) == string.Empty)
                {
                    gcDetail.Focus();
                    gvDetail.FocusedRowHandle = rowIndex;
                    gvDetail.FocusedColumn = colD_StockCode;
                    Msg.Warning("货品编号不能为空!");
                    return false;
                }
                rowIndex++;
            }

            return true;
        }

        /// <summary>
        /// Loads the summary list for the document-number range and date range typed into the
        /// search fields, then shows the summary page. Returns true only when at least one row came
        /// back.
        /// </summary>
        protected override bool DoSearchSummary()
        {
            DataTable summaryDataSouce = (_BLL as bllAccount).GetSummaryByParam(txt_DocNoFrom.Text,txt_DocNoTo.Text,
            txt_DocDateFrom.DateTime, txt_DocDateTo.DateTime);
            this.DoBindingSummaryGrid(summaryDataSouce);

            ShowSummaryPage(true);

            return summaryDataSouce != null && summaryDataSouce.Rows.Count > 0;
        }     

        /// <summary>
        /// The goods grid, the attachment control and the receive-note grid each take their own
        /// table from the same DataSet. Each grid's source is cleared before the new table is
        /// assigned.
        /// </summary>
        protected override void DoBindingDetailGrid(DataSet dataSource)
        {
            //产品信息
            gcDetail.DataSource = null;
            gcDetail.DataSource = dataSource.Tables[tb_AccountDetail.__TableName];

            DataTable dirveInfo = dataSource.Tables[tb_AttachFile.__TableName];
            ucAttachment1.StorateStrategy.AttachmentStorage = dirveInfo;
            ucAttachment1.DoBindDataSource();

            gcReceiveNote.DataSource = null;
            gcReceiveNote.DataSource = dataSource.Tables[tb_AccountReceiveNote.__TableName];
        }

        private bool ValidatingDetailData1(DataTable detail)
        {
            int rowIndex = 0;

            foreach (DataRow row in detail.Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(row[tb_AccountReceiveNote.ReceiveUser]) == string.Empty)
                {
                }
                rowIndex++;
            }

            return true;
        }

        #endregion

        #region 处理附件

        /// <summary>
        /// In add mode nothing is posted here, because the document has no number yet. DoSave posts
        /// these files once the save returns one.
        /// </summary>
        private void ucAttachment1_OnPostAttachmentData(object data)
        {
            this.AssertFocusedRow();
            if (_UpdateType == UpdateType.Add) return;

            string docNo = this.GetSummaryFieldValue(tb_Account.__KeyName);
            PostAttachFiles(data as DataTable, docNo);
        }

        /// <summary>
        /// With an empty document number nothing is saved. Otherwise only rows still in the Added
        /// state are stamped with the document number before saving. AcceptChanges then clears
        /// their Added state, so a later call will not stamp them again.
        /// </summary>
        private void PostAttachFiles(DataTable files, string docNo)
        {
            if (docNo == string.Empty) return;
            foreach (DataRow row in files.Rows)
            { 
                if (row.RowState == DataRowState.Added) row[tb_AttachFile.DocID] = docNo;
            }
            this._BLL.SaveAttachedFile(files);
            files.AcceptChanges();
        }

        #endregion

        private void gcSummary_Click(object sender, EventArgs e)
        {
           
        }
       
        
       
    }
}
