/*
 * Sales account document form: a header with totals and rates, a goods detail grid, a receive-note
 * grid and attachments, all bound to the business layer's current DataSet. DoAdd and DoEdit pad
 * both grids with blank rows. Cell edits drive the per-row amounts and then the header total.
 * DoSave first strips the blank rows, then saves through the business layer. On success it posts
 * attachments under the returned document number and rebinds the summary row. The double-click and
 * button-state overrides decide whether the grids and editors can be edited, from DataChanged and
 * the configured double-click mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Library;
using DevExpress.XtraEditors;
using Common;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using Core.BLL_Base;
using Core.Interfaces;
using System.Drawing;
using Business;
using Models;

namespace FormModule
{
    public partial class frmSalesAccount : Library.frmBaseBusinessForm
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Report engine object, created together with the form.
        /// </summary>
        private grproLib.GridppReport Report = new grproLib.GridppReportClass();

        #region Constructor
        /// <summary>
        /// 业务单据基本窗体的构造函数
        /// </summary>
        public frmSalesAccount()
        {
            InitializeComponent(); 
        }
        #endregion
        #region winFrom Load()
        /// <summary>
        /// 窗体加载。
        /// </summary>
        private void frmSO_Load(object sender, EventArgs e)
        {
            // InitializeForm comes from the base form and runs only once the form is loaded, not
            // in the constructor.
            InitializeForm(); 
        }  
        #endregion
        #region DataForm PublicMethod
        private static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            // Scans visible columns from the rightmost and stops at the first one that allows
            // editing; the result is whether that column is the focused one. With no editable
            // column at all, the loop finishes and true is returned.
            int focusedIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                GridColumn column = view.VisibleColumns[i];
                if (!column.OptionsColumn.AllowEdit) continue;
                if (focusedIndex != i) return false;
                else return true;
            }
            return true;
        }
        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {

        }

        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            // A double-click on the print column only flips that cell's flag. Any value other than
            // "打印", including empty or null, becomes "打印", and "打印" becomes "不打印".
            if (gvSummary.FocusedColumn.Caption == "打印")
            {
                if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle,colPrint)) == "打印")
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
                    // Any exception in this branch is swallowed by the empty catch, so the
                    // double-click then simply does nothing.
                    if (SystemConfig.CurrentConfig == null) return;

                    if (!HasData()) return;

                    IButtonInfo bi = _buttons.GetButtonByName("btnEdit");
                    // In edit-on-double-click mode, a user without authority 4 gets no action at
                    // all. Otherwise the record opens read-only and its detail editors are locked.
                    if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                    {
                        if (ButtonAuthorized(4))
                        {
                            DoEdit(bi);
                            return;
                        }
                    }
                    else
                    {
                        DoViewContent(bi);
                        SetDetailEditorsAccessable(_DetailGroupControl, false);
                    }
                }
                catch { }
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
            txtCreatedBy.Enabled = false;
        }
        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            // Builds a SQL filter fragment from the focused row's GoodsID. Single quotes are
            // doubled so the value stays inside its string literal.
            gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
        }
        private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
        }
        private void OnStockCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Lookups run only while adding or editing, and an empty code is accepted without a
            // lookup.
            if (!IsAddOrEditMode) return;
            if (string.IsNullOrEmpty((sender as ButtonEdit).Text)) return;

            string goodsID = (sender as ButtonEdit).Text.Trim();
            var stock = new bllProduct().GetDataByKey(goodsID);
            if (stock.Rows.Count > 0)
            {
                SearchStockCallBack(stock.Rows[0]);
                gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
            }
            else
            {
                // Cancelling keeps focus in the editor until a code that exists is entered.
                e.Cancel = true;
                Common.Msg.Warning("货品编号不存在！");
            }
        }

        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null) return;
            int rowHandle = gvDetail.FocusedRowHandle;
            // Copies the goods record's fields into the focused detail row and defaults the
            // quantity to 1. UpdateCurrentRow then commits the edits to the underlying DataRow.
            gvDetail.SetRowCellValue(rowHandle, colD_StockCode, ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            gvDetail.SetRowCellValue(rowHandle, colD_StockName, ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
            gvDetail.SetRowCellValue(rowHandle, colD_Standard, ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            gvDetail.SetRowCellValue(rowHandle, ColD_Color, ConvertEx.ToString(resultRow[tb_Goods.Color]));
            gvDetail.SetRowCellValue(rowHandle, ColD_Unit, ConvertEx.ToString(resultRow[tb_Goods.Unit]));  
            gvDetail.SetRowCellValue(rowHandle, colD_Qty, 1);
            gvDetail.UpdateCurrentRow();
        }
        private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // A price edit matches both branches, so Amount and YAmount are both refreshed and the
            // header total is recomputed twice.
            if (e.Column == colD_Price || e.Column == colD_Qty)
            {
                UpdateDetailAmount();
                UpdateTotalAmount();
            }
            if (e.Column == colD_YQty || e.Column == colD_Price)
            {
                UpdateDetailYAmount();
                UpdateTotalAmount();
            }
        }
        private void UpdateTotalAmount()
        {
            // Total = (footer sum of YAmount + footer sum of Amount1) × profit × rate. For
            // example, sums of 100 and 50 with profit 1.2 and rate 0.5 give 150 × 0.6 = 90. With
            // the defaults of 1 set by DoAdd, the total equals the raw sum.
            decimal totalAmount = (ConvertEx.ToDecimal(colD_YAmount.SummaryItem.SummaryValue) + ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue)) * ConvertEx.ToDecimal(txtProfit.Text) *ConvertEx.ToDecimal(txtRate.Text);
            SetEditorBindingValue(txtAmount, totalAmount);
        }
        private void UpdateDetailAmount()
        {
            decimal price = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Price]);
            decimal qty = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Qty]);
            // Rounds to two places with banker's rounding. For example, price 2.5 × qty 0.49 =
            // 1.225 rounds to 1.22, because the preceding digit 2 is even.
            decimal amount = Math.Round(price * qty, 2, MidpointRounding.ToEven);
            gvDetail.SetFocusedRowCellValue(colD_Amount, amount);
            gvDetail.UpdateCurrentRow();
        }
        private void UpdateDetailYAmount()
        {
            decimal price = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Price]);
            decimal qty = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.YQty]);
            // YAmount uses the same unit price as Amount but the YQty column, so a price edit
            // refreshes both.
            decimal amount = Math.Round(price * qty, 2, MidpointRounding.ToEven);
            gvDetail.SetFocusedRowCellValue(colD_YAmount, amount);
            gvDetail.UpdateCurrentRow();
        }
        protected override void SetSummaryRowZero(System.Data.DataRow summaryRow)
        {
            // Resets the header amount of a summary row to 0.
            summaryRow[tb_Account.Amount] = 0;
        }
        /// <summary>
        /// 新增操作。
        /// </summary>
        public override void DoAdd(IButtonInfo sender)
        {
            base.DoAdd(sender);
            // New documents start with IsAddStock set to "1", and rate and profit set to "1", so
            // the total formula leaves the sums unchanged.
            SetEditorBindingValue(txtIsAddStock, "1");
                     
            SetEditorBindingValue(txtRate, "1");
            SetEditorBindingValue(txtProfit, "1");
            // Appends ten blank goods rows and six blank receive-note rows for direct entry.
            // DoSave removes any of them that stay blank.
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
            // Appending moves focus to the last row, so focus is reset to the first row of each
            // grid.
            gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0; 
        }
        /// <summary>
        /// 编辑操作。
        /// </summary>
        public override void DoEdit(IButtonInfo sender)
        {
            base.DoEdit(sender);
            // Editing pads the loaded rows with the same ten goods and six receive-note blank rows
            // as DoAdd.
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
        /// 保存操作。
        /// </summary>
        public override void DoSave(IButtonInfo sender)
        {
            // Commits the editor still being typed in and refreshes the total before anything is
            // read from the tables.
            UpdateLastControl();
            UpdateTotalAmount();

            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Account.__TableName])) return;
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows[i];
                // Rows marked Deleted are skipped; reading their current values from a DataRow
                // would throw.
                if (row.RowState == DataRowState.Deleted) continue;
                // A goods row with an empty GoodsID counts as an unused padding row and is
                // removed. The index steps back because Remove shifts later rows down by one.
                if (ConvertEx.ToString(row[tb_AccountDetail.GoodsID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.Remove(row);
                    i--;
                }
            }
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted) continue;
                // Receive-note rows are treated the same way, keyed on an empty ReceiveUser.
                if (ConvertEx.ToString(row[tb_AccountReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.Remove(row);
                    i--;
                }
            }
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName])) return;
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName])) return;

            // A change log is written only when modifying an existing document outside a version
            // change.
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion)
                _BLL.WriteLog();

            var sourceData = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
            Common.SaveResult result = _BLL.Save(sourceData);

            if (result.Success)
            {
                // Attachments are posted here, after the save, because only now is the document
                // number known for a new document.
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo); 
                if (_UpdateType == UpdateType.Add)
                {

                    // A new document takes the number assigned by the save as its key.
                    _BLL.DataBindRow[tb_Account.__KeyName] = result.DocNo;
                }
                if (_UpdateType == UpdateType.Modify)
                {
                    _BLL.NotifyUser();
                }
                if (_BLL.OnChangeVersion)
                {
                    // After a version change, the new version number comes back in result.Tag, and
                    // the flag is cleared so the next save is a normal one.
                    _BLL.DataBindRow[tb_Account.VerNo] = result.Tag;
                    _BLL.OnChangeVersion = false;
                }
                // Copies the saved values into the summary grid row and rebinds the header
                // editors. Then, for a new document, focus moves to the appended last row.
                UpdateSummaryRow(_BLL.DataBindRow);
                DoBindingSummaryEditor(_BLL.DataBinder);

                if (_UpdateType == UpdateType.Add) gvSummary.MoveLast();
                base.DoSave(sender);

                Common.Msg.ShowInformation("保存成功!");
            }
            else Common.Msg.Warning("保存失败!");
        }
        /// <summary>
        /// 取消编辑操作。
        /// </summary>
        /// <param name="sender"></param>
        public override void DoUNDO(IButtonInfo sender)
        {
            base.DoUNDO(sender);
        }
        /// <summary>
        /// 变更版本。对数据进行逻辑备份。
        /// </summary>
        public override void DoChangeVersion(IButtonInfo button)
        {
            base.DoChangeVersion(button);
            if (!button.ErrorOccurred)
            {
                // Only when the base version change succeeded: the version field shows the change
                // marker, and the approval date and user are cleared.
                SetEditorBindingValue(txtVerNo, "*变更*");
                SetEditorBindingValue(txtAppDate, DBNull.Value);
                SetEditorBindingValue(txtAppUser, DBNull.Value);  
            }
        }
        /// <summary>
        /// 查看编辑记录
        /// </summary>
        public override void DoShowModifyHistory(IButtonInfo button)
        {
            AssertFocusedRow();

            // Opens the modify-log window as an MDI child and passes this form's Name, so only
            // this form's entries are shown.
            var frmLog = MdiTools.OpenChildForm(this.MdiParent as Core.Interfaces.IMdiForm, typeof(frmModifyLog)) as frmModifyLog;
            frmLog.ShowModifyLog(this.Name); 
        }
        /// <summary>
        /// 查看变更历史。
        /// </summary>
        public override void DoShowVersionHistory(IButtonInfo button)
        {
            AssertFocusedRow();
            var frm = MdiTools.OpenChildForm(this.MdiParent as Core.Interfaces.IMdiForm, typeof(frmBusinessLog)) as frmBusinessLog;
            // Passes the business layer as the log source, together with the focused document's
            // key and this form's type.
            frm.ShowBusinessLog(_BLL as Core.Interfaces.IBusinessLogBLL, GetSummaryFieldValue(tb_Account.__KeyName), GetType()); 
        }
        protected override void ButtonStateChanged(UpdateType currentState)
        {
            // Grids, grid buttons and detail editors are editable exactly while DataChanged is
            // true. The fields below stay locked in every state.
            SetDetailEditorsAccessable(panelDetailPage, this.DataChanged);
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
        protected override void SetDetailEditorsAccessable(System.Windows.Forms.Control panel, bool value)
        {
            base.SetDetailEditorsAccessable(panel, value);
            // Also toggles the goods grid's custom buttons. The receive-note grid's buttons are
            // set only in ButtonStateChanged.
            SetGridCustomButtonAccessable(gcDetail, value);
        }
        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            // With a null source, the previous bindings are left as they are.
            if (dataSource == null) return;
            DataBinder.BindingTextEdit(txtHappenDay, dataSource, tb_Account.HappenDay);
            DataBinder.BindingTextEdit(txtAmount, dataSource, tb_Account.Amount);
            DataBinder.BindingTextEdit(txtAppDate, dataSource, tb_Account.AppDate);
            DataBinder.BindingTextEdit(txtAppUser, dataSource, tb_Account.AppUser);
            DataBinder.BindingTextEdit(txtCreatedBy, dataSource, tb_Account.CreatedBy);
            DataBinder.BindingTextEdit(txtCreationDate, dataSource, tb_Account.CreationDate);
            DataBinder.BindingTextEdit(txtContractID, dataSource, tb_Account.ContractID);
            DataBinder.BindingTextEdit(txtCustomer, dataSource, tb_Account.CustomerID);
            DataBinder.BindingTextEdit(txtConnectedID, dataSource, tb_Account.ConnectedID); 
            DataBinder.BindingTextEdit(txtSONO, dataSource, tb_Account.OrderID);  
            DataBinder.BindingTextEdit(txtRemark, dataSource, tb_Account.Remark);
            DataBinder.BindingTextEdit(txtSalesman, dataSource, tb_Account.Salesman);
            DataBinder.BindingTextEdit(txtVerNo, dataSource, tb_Account.VerNo);
            DataBinder.BindingTextEdit(txtIsAddStock, dataSource, tb_Account.IsAddStock);
            DataBinder.BindingTextEdit(txtGoodsID, dataSource, tb_Account.GoodsID);
            DataBinder.BindingTextEdit(txtGoodsName, dataSource, tb_Account.GoodsName);
            DataBinder.BindingTextEdit(txtStandard, dataSource, tb_Account.Standard);
            DataBinder.BindingTextEdit(txtProfit, dataSource, tb_Account.Profit);
            DataBinder.BindingTextEdit(txtRate , dataSource,  tb_Account.Rate);
        }

        /// <summary>
        /// buttonIndex 0 appends a row at the end and 1 inserts it at the focused row. When
        /// the target grid has no rows, an insert falls back to an append.
        /// </summary>
        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {
            // Appending first moves to the last row, so the focus set afterwards lands on the new
            // row.
            if (buttonIndex == 0)
                gridView.MoveLast(); 
            if (gridView.RowCount == 0)
                buttonIndex = 0;
            if (gridView == gvDetail)
            {
                DataRow newDetail = _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].NewRow();
                // The queue value is generated from the grid's existing queue column, giving the
                // new row its sort position.
                string sortID = new GenerateSortID().Generate(gvDetail, colD_Queue);
                newDetail[tb_AccountDetail.Queue] = sortID;

                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.Add(newDetail);
                    // The data source is refreshed before RowCount is read, so the appended row is
                    // counted and gets focus.
                    gcDetail.RefreshDataSource();
                    gvDetail.FocusedRowHandle = gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    // The new row goes into the table at the position of the focused row handle.
                    _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.InsertAt(newDetail, gvDetail.FocusedRowHandle);
                    gvDetail.FocusedRowHandle = gvDetail.FocusedRowHandle - 1;
                }
                // The first visible column gets focus, so typing starts at the row's first field.
                gvDetail.FocusedColumn = gvDetail.VisibleColumns[0];
            }

            if (gridView == gvReceiveNote)
            {
                // The receive-note grid follows the same steps, with its own table and queue
                // column.
                DataRow newDetail = _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].NewRow();
                string sortID = new GenerateSortID().Generate(gvReceiveNote, colD_Queue1);
                newDetail[tb_AccountReceiveNote.Queue] = sortID;

                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.Add(newDetail);
                    gcReceiveNote.RefreshDataSource();
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.InsertAt(newDetail, gvReceiveNote.FocusedRowHandle);
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.FocusedRowHandle - 1;
                }
                gvReceiveNote.FocusedColumn = gvReceiveNote.VisibleColumns[0];
            }
        }
        private bool ValidatingSummaryData(DataTable summary)
        { 
            // Accepts every summary as it stands.
            return true;
        }
        private bool ValidatingDetailData(System.Data.DataTable detail)
        {
            // The index counts only rows that are not deleted. It is used as the grid row handle
            // that receives focus when a row fails.
            int index = 0;
            foreach (DataRow row in detail.Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                // The first row without a GoodsID stops the save. Focus moves to its goods code
                // cell and a warning is shown.
                if (ConvertEx.ToString(row[tb_AccountDetail.GoodsID]) == string.Empty)
                {
                    gcDetail.Focus();
                    gvDetail.FocusedRowHandle = index;
                    gvDetail.FocusedColumn = colD_StockCode;
                    Common.Msg.Warning("货品编号不能为空!");
                    return false;
                }
                index++;
            }
            return true;
        }
        protected override bool DoSearchSummary()
        { 
                // Queries headers by document number range and date range, binds them and shows
                // the summary page. The result is true only if at least one row came back.
                DataTable data = (_BLL as bllAccount).GetSummaryByParam(txt_DocNoFrom.Text, txt_DocNoTo.Text, txt_DocDateFrom.DateTime, txt_DocDateTo.DateTime);
                DoBindingSummaryGrid(data);
                ShowSummaryPage(true);
                return data != null && data.Rows.Count > 0;
        }

        protected override void DoBindingDetailGrid(System.Data.DataSet dataSource)
        {
            // Setting the DataSource to null first forces the grid to rebind, even when the same
            // table object is assigned again.
            gcDetail.DataSource = null;
            gcDetail.DataSource = dataSource.Tables[tb_AccountDetail.__TableName];
            DataTable dtAtt = dataSource.Tables[tb_AttachFile.__TableName];
            // The attachment control gets the attachment table of the same DataSet and rebinds to
            // it.
            ucAttachment1.StorateStrategy.AttachmentStorage = dtAtt;
            ucAttachment1.DoBindDataSource();

            gcReceiveNote.DataSource = null;
            gcReceiveNote.DataSource = dataSource.Tables[tb_AccountReceiveNote.__TableName]; 
        }
        private bool ValidatingDetailData1(DataTable detail)
        {
            // Accepts every receive-note table as it stands.
            return true;
        }
        private void ucAttachment1_OnPostAttachmentData(object data)
        {
            AssertFocusedRow();
            // A new document has no number yet, so its attachments wait until DoSave posts them.
            if (_UpdateType == UpdateType.Add) return;
            string docNo = GetSummaryFieldValue(tb_Account.__KeyName);
            PostAttachFiles(data as DataTable, docNo); 
        }

        private void PostAttachFiles(DataTable files, string docNo)
        {
            // Without a document number nothing is stamped or saved.
            if (docNo == string.Empty) return;
            foreach (DataRow row in files.Rows)
                if (row.RowState == DataRowState.Added)
                    row[tb_AttachFile.DocID] = docNo;
            _BLL.SaveAttachedFile(files);
            files.AcceptChanges();
        }

        private void gcSummary_Click(object sender, EventArgs e)
        {
           
        }
        #endregion
    }
}
