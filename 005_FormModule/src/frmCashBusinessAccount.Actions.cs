/*
 * Drives a document form whose header fields are bound to one summary row and whose lines sit in
 * two grids, goods lines in gvDetail and receive-note lines in gvReceiveNote, all held in the
 * tables of _BLL.CurrentBusiness. Add and Edit append blank lines to both grids, and DoSave strips
 * the lines still left blank before it validates and saves. Editing price or quantity cells
 * recomputes the line amounts and then the header total. A successful save stamps the new document
 * number onto attachments and the bound row and refreshes the summary grid. Search, binding, state
 * changes and the history windows fill in the base form's hooks.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Business;
using Common;
using Core;
using Core.Interfaces;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Library;
using Models;

#endregion

namespace FormModule
{
    public partial class frmCashBusinessAccount : frmBaseBusinessForm
    {
        private grproLib.GridppReport Report = new grproLib.GridppReportClass();
        #region 构造函数
        public frmCashBusinessAccount()
        {
            InitializeComponent();
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// Load only delegates to InitializeForm, so the business object and views are set up
        /// before the form is first shown.
        /// </summary>
        private void frmSO_Load(object sender, EventArgs e)
        {
            InitializeForm();
        }

        /// <summary>
        /// The form's business object (现金银行账 accounts in tb_Account), its summary list and its
        /// detail panel, then the common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            _BLL = new bllAccount(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            base.InitializeForm();
        }

        #region 静态方法
        /// <summary>
        /// Scans the visible columns from right to left, stops at the first editable one, and
        /// returns whether that column is the focused one. For example, with visible columns A and
        /// B editable and C read-only, focusing B gives i = 1; the scan skips C at j = 2 and stops
        /// at B at j = 1, so the result is true. If no column is editable, the loop finds nothing
        /// and the result is true.
        /// </summary>
        private static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            int i = view.VisibleColumns.IndexOf(focusedColumn);

            for (int j = view.VisibleColumns.Count - 1; j >= 0; j--)
            {
                GridColumn col = view.VisibleColumns[j];
                if (col.OptionsColumn.AllowEdit == true)
                {
                    if (i == j)
                        return true;
                    return false;
                }
            }
            return true;
        }
        #endregion

        #endregion

        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {

        }

        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            // A double-click on the column captioned "打印" toggles that cell instead of opening the
            // document. Any value other than "打印", including an empty cell, becomes "打印".
            if (gvSummary.FocusedColumn.Caption == "打印")
            {
                if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, colPrint)) == "打印")
                    gvSummary.SetFocusedRowCellValue(colPrint, "不打印");
                else if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, colPrint)) != "打印")
                    gvSummary.SetFocusedRowCellValue(colPrint, "打印");
            }
            else
            {
                try
                {
                    // Without a current configuration or any rows there is nothing to open, so the
                    // double-click is ignored.
                    if (SystemConfig.CurrentConfig == null)
                        return;
                    if (!this.HasData())
                        return;

                    IButtonInfo editButton = _buttons.GetButtonByName("btnEdit");
                    // Double-clicking enters edit mode only if the config allows it and authority
                    // to edit is granted. Without that authority nothing happens. Otherwise the
                    // document opens read-only with the detail editors disabled.
                    if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                    {
                        if (ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
                        {
                            DoEdit(editButton);
                            return;
                        }
                    }
                    else
                    {
                        this.DoViewContent(editButton);
                        SetDetailEditorsAccessable(_DetailGroupControl, false);
                    }
                }
                catch
                {
                }
            }
        }

        #region 自定义方法
        #region 切换到浏览模式所作的动作
        protected override void SetViewMode()
        {
            // The base switch runs first, then the attachment control is moved to the same mode.
            base.SetViewMode();
            ucAttachment1.SetViewMode();
        }
        #endregion

        #region 切换到编辑模式所作的动作
        protected override void SetEditMode()
        {
            base.SetEditMode();
            ucAttachment1.SetEditMode();
            // The creator field stays disabled even in edit mode.
            txtCreatedBy.Enabled = false;
        }
        #endregion


        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            // Restricts the lookup for the focused line to items whose 货号 equals that line's
            // GoodsID or the fixed value 'Goods02'. Single quotes in the GoodsID are doubled so
            // the value stays inside the SQL string literal.
            gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
        }

        #region 查找提交按钮
        private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
        }
        #endregion

        #region 查找后根据编号查找并返回商品信息
        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            // Lookups run only while adding or editing; in browse mode, or with an empty editor,
            // the typed code is left unchecked.
            if (IsAddOrEditMode == false)
                return;

            if (string.IsNullOrEmpty((sender as ButtonEdit).Text))
                return;

            string stockCode = (sender as ButtonEdit).Text.Trim();
            DataTable resultTable = new bllProduct().GetDataByKey(stockCode);

            // Only the first matching product row is used. When none matches, e.Cancel keeps focus
            // in the editor until a valid code is entered.
            if (resultTable.Rows.Count > 0)
            {
                DataRow resultRow = resultTable.Rows[0];
                SearchStockCallBack(resultRow);
                //绑定备件
                gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
            }
            else
            {
                e.Cancel = true;
                Msg.Warning("货品编号不存在！");
            }
        }

        /// <summary>
        /// Copies code, name, standard, colour and unit from the product row into the focused line
        /// and sets its quantity to 1. UpdateCurrentRow then commits the edits to the underlying
        /// row.
        /// </summary>
        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null)
                return;

            int rowHandle = gvDetail.FocusedRowHandle;
            gvDetail.SetRowCellValue(rowHandle, this.colD_StockCode, ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            gvDetail.SetRowCellValue(rowHandle, this.colD_StockName, ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
            gvDetail.SetRowCellValue(rowHandle, this.colD_Standard, ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            gvDetail.SetRowCellValue(rowHandle, this.ColD_Color, ConvertEx.ToString(resultRow[tb_Goods.Color]));
            gvDetail.SetRowCellValue(rowHandle, this.ColD_Unit, ConvertEx.ToString(resultRow[tb_Goods.Unit]));

            gvDetail.SetRowCellValue(rowHandle, this.colD_Qty, 1);

            gvDetail.UpdateCurrentRow();
        }
        #endregion

        #region 当详细中单元格值发生更改时执行
        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // A change to price or quantity recomputes Amount. A change to price or YQty recomputes
            // YAmount. Either case then recomputes the document total.
            if (e.Column == this.colD_Price || e.Column == this.colD_Qty)
            {
                UpdateDetailAmount();
                UpdateTotalAmount();
            }
            if (e.Column == this.colD_YQty || e.Column == this.colD_Price)
            {
                UpdateDetailYAmount();
                UpdateTotalAmount();
            }

        }
        #endregion

        #region 更新总金额
        private void UpdateTotalAmount()
        {
            // The header total is (sum of YAmount + sum of the Amount1 column) × Profit × Rate.
            // For example, summaries of 100 and 50 with Profit 1 and Rate 1 give 150; with Rate 2
            // they give 300. DoAdd sets both factors to 1, so a new document shows the plain sum.
            decimal amount = (ConvertEx.ToDecimal(colD_YAmount.SummaryItem.SummaryValue) + ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue)) * ConvertEx.ToDecimal(txtProfit.Text) * ConvertEx.ToDecimal(txtRate.Text);
            SetEditorBindingValue(txtAmount, amount);
        }
        #endregion

        #region 更新明细金额
        private void UpdateDetailAmount()
        {
            decimal price = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Price]);
            decimal qty = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Qty]);
            // Rounds to two places with banker's rounding, so a midpoint goes to the even digit.
            // Price 0.5 × quantity 0.13 = 0.065 becomes 0.06, not 0.07.
            decimal amount = System.Math.Round((price * qty), 2, MidpointRounding.ToEven);
            this.gvDetail.SetFocusedRowCellValue(this.colD_Amount, amount);
            this.gvDetail.UpdateCurrentRow();
        }

        /// <summary>
        /// Same as UpdateDetailAmount but uses YQty and writes YAmount. Both read price and
        /// quantity from the focused line's data row, so they only act on the line being edited.
        /// </summary>
        private void UpdateDetailYAmount()
        {
            decimal price = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Price]);
            decimal qty = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.YQty]);
            decimal amount = System.Math.Round((price * qty), 2, MidpointRounding.ToEven);
            this.gvDetail.SetFocusedRowCellValue(this.colD_YAmount, amount);
            this.gvDetail.UpdateCurrentRow();
        }
        #endregion

        #region 将汇总行的数量、金额设为0
        protected override void SetSummaryRowZero(DataRow summaryRow)
        {

            // Only the header Amount is reset; the header has no other quantity or amount fields
            // to clear.
            summaryRow[tb_Account.Amount] = 0;
        }
        #endregion
        #endregion

        #region 按钮方法
        #region 新增按钮
        public override void DoAdd(IButtonInfo sender)
        {
            base.DoAdd(sender);
            // New documents default IsAddStock to "1", and Rate and Profit to "1", so the total
            // multiplier starts out neutral.
            SetEditorBindingValue(txtIsAddStock, "1");
            SetEditorBindingValue(txtRate, "1");
            SetEditorBindingValue(txtProfit, "1");
            // Pre-creates ten blank goods lines and six blank receive-note lines for the user to
            // fill. DoSave removes the ones left empty.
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

            // Focus goes back to the first line of each grid after the rows have been appended.
            this.gvReceiveNote.FocusedRowHandle = 0;

            this.gvDetail.FocusedRowHandle = 0;
        }
        #endregion

        #region 编辑按钮
        public override void DoEdit(IButtonInfo sender)
        {
            base.DoEdit(sender);
            // Edit appends the same ten plus six blank lines after the existing ones, so an opened
            // document always has empty rows ready.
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

            this.gvDetail.FocusedRowHandle = 0;
        }
        #endregion

        #region 保存按钮
        public override void DoSave(IButtonInfo sender)
        {
            // UpdateLastControl runs before the total is computed, so the total sees the value
            // still being typed.
            UpdateLastControl();
            UpdateTotalAmount();
            // Validate summary 
            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Account.__TableName]))
                return;

            // Validate detail 
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows[i];
                // Deleted rows are skipped because reading a field of a deleted DataRow throws.
                if (row.RowState == DataRowState.Deleted)
                    continue;
                if (Common.ConvertEx.ToString(row[tb_AccountDetail.GoodsID]) == string.Empty)
                {
                    // Rows.Remove drops a blank line from the table instead of marking it deleted,
                    // so nothing is sent for it. The i-- makes the next pass look at the row that
                    // has shifted into index i.
                    _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.Remove(row);
                    i--;
                }
            }
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted)
                    continue;
                // A receive-note line counts as blank when its ReceiveUser is empty.
                if (Common.ConvertEx.ToString(row[tb_AccountReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.Remove(row);
                    i--;
                }
            }
            // The total again, over the lines left to be saved.
            UpdateTotalAmount();
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName]))
                return;
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName]))
                return;

            // A modification writes a log entry first, unless it is a version change.
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion)
                _BLL.WriteLog();

            DataSet saveData = _BLL.CreateSaveData(_BLL.CurrentBusiness, this._UpdateType);
            SaveResult result = _BLL.Save(saveData);
            if (result.Success)
            {
                //保存上传附件
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);

                // A new document's key is filled from the number the save returned.
                if (_UpdateType == UpdateType.Add)
                    _BLL.DataBindRow[tb_Account.__KeyName] = result.DocNo;

                if (_UpdateType == UpdateType.Modify)
                    _BLL.NotifyUser(); // 发送提示谁变更了本单据

                // After a version change, the new version number returned in result.Tag replaces
                // the "*变更*" marker, and the flag is cleared so the next save counts as an
                // ordinary one.
                if (_BLL.OnChangeVersion)
                {
                    _BLL.DataBindRow[tb_Account.VerNo] = result.Tag;
                    _BLL.OnChangeVersion = false;
                }
                UpdateSummaryRow(_BLL.DataBindRow);
                DoBindingSummaryEditor(_BLL.DataBinder);
                // A newly added document appears at the end of the summary grid, so the cursor
                // moves there.
                if (this._UpdateType == UpdateType.Add)
                    gvSummary.MoveLast();
                base.DoSave(sender);
                Msg.ShowInformation("保存成功!");
            }
            else
                Msg.Warning("保存失败!");
        }
        #endregion

        #region 撤销按钮
        public override void DoUNDO(IButtonInfo sender)
        {
            base.DoUNDO(sender);
        }
        #endregion

        #region 变更版本
        public override void DoChangeVersion(IButtonInfo button)
        {
            base.DoChangeVersion(button);
            // If the base version change succeeded, the version field shows "*变更*" until the save,
            // and the approval date and user are cleared.
            if (!button.ErrorOccurred)
            {
                SetEditorBindingValue(txtVerNo, "*变更*");
                SetEditorBindingValue(txtAppDate, DBNull.Value);
                SetEditorBindingValue(txtAppUser, DBNull.Value);
            }
        }
        #endregion

        #region 检查是否有修改记录功能
        public override void DoShowModifyHistory(IButtonInfo button)
        {
            // Opens the modify-log child window and shows the entries for this form's name.
            AssertFocusedRow();
            Form modifyLogForm = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmModifyLog));
            (modifyLogForm as frmModifyLog).ShowModifyLog(this.Name);
        }
        #endregion

        #region 检查版本历史记录功能
        public override void DoShowVersionHistory(IButtonInfo button)
        {
            // Opens the business-log window for the focused document's key, passing this business
            // object and the form type.
            AssertFocusedRow();
            Form versionHistoryForm = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmBusinessLog));
            (versionHistoryForm as frmBusinessLog).ShowBusinessLog(this._BLL as IBusinessLogBLL, this.GetSummaryFieldValue(tb_Account.__KeyName), this.GetType());
        }
        #endregion

        #region 状态改变
        protected override void ButtonStateChanged(UpdateType currentState)
        {
            // Detail editors, grid buttons and cell editing in both grids are enabled only while
            // data is being changed.
            SetDetailEditorsAccessable(panelDetailPage, this.DataChanged);
            SetGridCustomButtonAccessable(this.gcDetail, this.DataChanged);

            SetGridCustomButtonAccessable(this.gcReceiveNote, this.DataChanged);
            gvDetail.OptionsBehavior.Editable = this.DataChanged;
            gvReceiveNote.OptionsBehavior.Editable = this.DataChanged;
            // These fields stay read-only or disabled in every state. Amount is only set through
            // UpdateTotalAmount.
            this.txtSONO.Properties.ReadOnly = true;
            this.txtVerNo.Enabled = false;
            this.txtAppDate.Enabled = false;
            this.txtAppUser.Enabled = false;
            this.txtAmount.Enabled = false;
        }
        #endregion

        #region 是否授权的状态改变
        public override bool ButtonAuthorized(int authorityValue)
        {
            return base.ButtonAuthorized(authorityValue);
        }
        #endregion

        #region 是否设置详细编辑框的可用SetDetailEditorsAccessable 
        protected override void SetDetailEditorsAccessable(Control panel, bool value)
        {
            // After the base sets the panel's editors, the goods grid's custom buttons follow the
            // same flag.
            base.SetDetailEditorsAccessable(panel, value);
            SetGridCustomButtonAccessable(this.gcDetail, value);
        }
        #endregion
        #endregion

        #region 绑定单据主表数据
        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            // With no data source, nothing is bound and the editors keep their current bindings.
            if (dataSource == null)
                return;
            DataBinder.BindingTextEdit(this.txtHappenDay, dataSource, tb_Account.HappenDay);
            DataBinder.BindingTextEdit(this.txtAmount, dataSource, tb_Account.Amount);
            DataBinder.BindingTextEdit(this.txtAppDate, dataSource, tb_Account.AppDate);
            DataBinder.BindingTextEdit(this.txtAppUser, dataSource, tb_Account.AppUser);
            DataBinder.BindingTextEdit(this.txtCreatedBy, dataSource, tb_Account.CreatedBy);
            DataBinder.BindingTextEdit(this.txtCreationDate, dataSource, tb_Account.CreationDate);
            DataBinder.BindingTextEdit(this.txtContractID, dataSource, tb_Account.ContractID);
            DataBinder.BindingTextEdit(this.txtCustomer, dataSource, tb_Account.CustomerID);
            DataBinder.BindingTextEdit(this.txtConnectedID, dataSource, tb_Account.ConnectedID);
            DataBinder.BindingTextEdit(this.txtSONO, dataSource, tb_Account.OrderID);
            DataBinder.BindingTextEdit(this.txtRemark, dataSource, tb_Account.Remark);
            DataBinder.BindingTextEdit(this.txtSalesman, dataSource, tb_Account.Salesman);
            DataBinder.BindingTextEdit(this.txtVerNo, dataSource, tb_Account.VerNo);
            DataBinder.BindingTextEdit(this.txtIsAddStock, dataSource, tb_Account.IsAddStock);
            DataBinder.BindingTextEdit(this.txtGoodsID, dataSource, tb_Account.GoodsID);
            DataBinder.BindingTextEdit(this.txtGoodsName, dataSource, tb_Account.GoodsName);
            DataBinder.BindingTextEdit(this.txtStandard, dataSource, tb_Account.Standard);
            DataBinder.BindingTextEdit(this.txtProfit, dataSource, tb_Account.Profit);
            DataBinder.BindingTextEdit(this.txtRate, dataSource, tb_Account.Rate);
        }
        #endregion

        #region 增加详细
        /// <summary>
        /// buttonIndex 0 appends a line and 1 inserts one at the focused position. With an empty
        /// grid, any index becomes an append because no row has focus. With another value, a row is
        /// created but never added to its table.
        /// </summary>
        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {
            DataRow row;
            string sortID;
            if (buttonIndex == 0)
                this.gvDetail.MoveLast();

            if (gridView.RowCount == 0)
                buttonIndex = 0; // 如果当前行数为0，不存在有焦点的行，就把按钮行为作为新增一行来处理

            if (gridView == this.gvDetail)
            {
                row = _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].NewRow();
                // Each new line gets a Queue sort ID from GenerateSortID, computed over the grid's
                // existing Queue column.
                sortID = new GenerateSortID().Generate(this.gvDetail, colD_Queue);
                row[tb_AccountDetail.Queue] = sortID;
                if (buttonIndex == 0)
                {//新增
                    _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.Add(row);
                    this.gcDetail.RefreshDataSource();
                    // The grid is refreshed after the add so that RowCount includes the new row
                    // before focus moves onto it.
                    this.gvDetail.FocusedRowHandle = this.gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {//插入
                    _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.InsertAt(row, this.gvDetail.FocusedRowHandle);
                    this.gvDetail.FocusedRowHandle = this.gvDetail.FocusedRowHandle - 1;
                }

                // Focus moves to the first visible column so entry starts at the left of the new
                // line.
                this.gvDetail.FocusedColumn = this.gvDetail.VisibleColumns[0];
            }

            if (gridView == this.gvReceiveNote)
            {
                row = _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].NewRow();
                // Receive-note lines use their own queue column and table, but follow the same add
                // and insert rules as goods lines.
                sortID = new GenerateSortID().Generate(this.gvReceiveNote, colD_Queue1);
                row[tb_AccountReceiveNote.Queue] = sortID;
                if (buttonIndex == 0)
                {//新增
                    _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.Add(row);
                    this.gcReceiveNote.RefreshDataSource();
                    this.gvReceiveNote.FocusedRowHandle = this.gvReceiveNote.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {//插入
                    _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.InsertAt(row, this.gvReceiveNote.FocusedRowHandle);
                    this.gvReceiveNote.FocusedRowHandle = this.gvReceiveNote.FocusedRowHandle - 1;
                }

                this.gvReceiveNote.FocusedColumn = this.gvReceiveNote.VisibleColumns[0];
            }
        }
        #endregion

        #region 验证汇总数据
        private bool ValidatingSummaryData(DataTable summary)
        {
            return true;
        }
        #endregion

        #region 验证详细数据
        /// <summary>
        /// Checks each remaining line for a missing GoodsID. rowIndex counts only the lines that
        /// are not deleted and serves as the row handle to focus. On the first blank line it
        /// focuses that line's stock-code cell, warns, and stops the save.
        /// </summary>
        private bool ValidatingDetailData(DataTable detail)
        {
            int rowIndex = 0;
            foreach (DataRow row in detail.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                if (Common.ConvertEx.ToString(row[tb_AccountDetail.GoodsID]) == string.Empty)
                {
                    this.gcDetail.Focus();
                    this.gvDetail.FocusedRowHandle = rowIndex;
                    gvDetail.FocusedColumn = colD_StockCode;
                    Msg.Warning("货品编号不能为空!");

                    return false;
                }
                rowIndex++;
            }

            return true;
        }
        #endregion

        #region 查询单据
        protected override bool DoSearchSummary()
        {
            // Searches by document-number range and date range taken from the search editors, then
            // shows the summary page. It returns true only when at least one document is found.
            DataTable dt = (_BLL as bllAccount).GetSummaryByParam(txt_DocNoFrom.Text, txt_DocNoTo.Text, this.txt_DocDateFrom.DateTime, this.txt_DocDateTo.DateTime);
            DoBindingSummaryGrid(dt);
            ShowSummaryPage(true);

            return (dt != null && dt.Rows.Count > 0);
        }
        #endregion


        #region 绑定单据详细数据
        protected override void DoBindingDetailGrid(DataSet dataSource)
        {
            // Each grid is detached before its table is assigned.
            this.gcDetail.DataSource = null;
            this.gcDetail.DataSource = dataSource.Tables[tb_AccountDetail.__TableName];

            // The attachment table from the same dataset becomes the attachment control's storage
            // and is then bound.
            DataTable table = dataSource.Tables[tb_AttachFile.__TableName];
            ucAttachment1.StorateStrategy.AttachmentStorage = table;
            ucAttachment1.DoBindDataSource();


            this.gcReceiveNote.DataSource = null;
            this.gcReceiveNote.DataSource = dataSource.Tables[tb_AccountReceiveNote.__TableName];
        }

        private bool ValidatingDetailData1(DataTable detail)
        {
            int rowIndex = 0;
            foreach (DataRow row in detail.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                rowIndex++;
            }

            return true;

        }
        #endregion

        /// <summary>
        /// While adding, there is no document number yet, so uploads wait until DoSave posts them
        /// with the returned number. Otherwise they are saved at once under the focused document's
        /// key.
        /// </summary>
        private void ucAttachment1_OnPostAttachmentData(object data)
        {
            AssertFocusedRow();
            if (_UpdateType == UpdateType.Add)
                return;
            string docNo = this.GetSummaryFieldValue(tb_Account.__KeyName);
            PostAttachFiles(data as DataTable, docNo);
        }

        private void PostAttachFiles(DataTable files, string docNo)
        {
            // Without a document number nothing is stamped or saved.
            if (docNo == string.Empty)
                return;
            foreach (DataRow row in files.Rows)
            {
                // Only rows added since the last accept get the document number; rows already
                // saved keep theirs.
                if (row.RowState == DataRowState.Added)
                    row[tb_AttachFile.DocID] = docNo;
            }
            this._BLL.SaveAttachedFile(files);
            // AcceptChanges turns the saved rows to Unchanged, so a later call neither stamps nor
            // sends them again.
            files.AcceptChanges();
        }

        private void gcSummary_Click(object sender, EventArgs e)
        {

        }
    }
}
