/*
 * Edits one business document made of a summary record in tb_Business, with detail lines,
 * receive-note lines and attached files. The form's load runs InitializeForm, and a search fills
 * the summary grid. Double-clicking a summary row either toggles its print flag or opens the
 * document for viewing or editing. Add and Edit press the detail grid's first custom navigator
 * button, and CreateOneDetail builds new detail or receive-note rows. Changes to price or quantity
 * recompute the line amount and the header total. DoSave prunes blank rows and validates, then
 * saves through the business object, posts attachments under the returned document number and
 * refreshes the summary row and editors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Core.BLL_Base;
using Library;
using Common;
using Models;
using Core.Interfaces;
using Business;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using grproLib;

namespace FormModule
{
    /// <summary>
    /// 销售单单
    /// </summary>
    public partial class frmStockOrder : frmBaseBusinessForm
    {
        GridppReport Report = new GridppReportClass();
        public frmStockOrder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on the form's Load event, so all setup happens once the controls exist.
        /// </summary>
        private void frmSO_Load(object sender, EventArgs e)
        {
            InitializeForm();
        }

        /// <summary>
        /// The form's business object (配货订单 documents in tb_Business), its summary list and its
        /// detail panel, then the common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            _BLL = new bllBusiness(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            // Called after the three assignments, so the base preparation works with this form's
            // business object, summary view and detail panel.
            base.InitializeForm();
        }

       
     
        #region 明细表操作处理

        /// <summary>
        /// Shared key handler for detail grids. Only Enter and Tab are considered, and only when
        /// the focus is in the grid's last row and last editable column. The key is then consumed.
        /// If the grid sits on a frmBaseDataForm and its navigator has custom buttons, the first
        /// custom button is clicked, the same one DoAdd and DoEdit press. Example: with 3 rows,
        /// focus on row handle 2 in the last editable column triggers it, while row handle 1 does
        /// not.
        /// </summary>
        public static void OnDetailGridViewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Tab)
            {
                return;
            }

            GridView gridView = (GridView)sender;

            if (gridView.FocusedRowHandle == gridView.RowCount - 1 && IsLastEditableColumn(gridView, gridView.FocusedColumn))
            {
                // Set before the form check, so Enter or Tab at that cell is swallowed even when
                // no button gets clicked.
                e.Handled = true;

                Form form = gridView.GridControl.FindForm();
                if ((form is frmBaseDataForm) && gridView.GridControl.EmbeddedNavigator.Buttons.CustomButtons.Count > 0)

                {
                    DevExpress.XtraEditors.NavigatorButtonBase navigatorButton = gridView.GridControl.EmbeddedNavigator.Buttons.CustomButtons[0];
                    gridView.GridControl.EmbeddedNavigator.Buttons.DoClick(navigatorButton);
                }
            }
        }

        #endregion

        #region 
        /// <summary>
        /// Scans visible columns from the right and stops at the first editable one. The result is
        /// true only if that column's index matches the focused column's index. Example: for
        /// visible [A editable, B editable, C read-only] with focus on B, C is skipped and B at
        /// index 1 matches, giving true. If no visible column is editable, the loop finds nothing
        /// and the result is true. A focused column that is not visible has index -1 and never
        /// matches an editable column.
        /// </summary>
        private static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            int columnIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for (int index = view.VisibleColumns.Count - 1; index >= 0; index--)
            {
                GridColumn column = view.VisibleColumns[index];
                if (!column.OptionsColumn.AllowEdit)
                {
                    continue;
                }
                return columnIndex == index ? true : false;
            }
            return true;
        }

        #endregion

        #region 双击汇总表
        /// <summary>
        /// On the column captioned 打印, a double-click toggles the row's print cell. 打印 becomes 不打印,
        /// and any other value, including an empty cell, becomes 打印. On any other column it opens
        /// the document. That requires a current config and at least one row. It opens in edit mode
        /// if the config asks for it and the edit right is granted. Otherwise it opens for viewing
        /// with detail editors locked.
        /// </summary>
        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            if (gvSummary.FocusedColumn.Caption == "打印")
            {
                if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, colDPrint)) == "打印")
                {
                    gvSummary.SetFocusedRowCellValue(colDPrint, "不打印");
                }
                else if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, colDPrint)) != "打印")
                {
                    gvSummary.SetFocusedRowCellValue(colDPrint, "打印");
                }
            }
            else
            {
                try
                {
                    if (SystemConfig.CurrentConfig == null)
                        return;

                    if (!HasData())
                        return;

                    IButtonInfo editButton = _buttons.GetButtonByName("btnEdit");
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
                { }
            }
        }
        #endregion

        #region 处理数据
        protected override void SetViewMode()
        {
            base.SetViewMode();

            ucAttachment1.SetViewMode();
        }

        /// <summary>
        /// Besides the base edit mode and the attachment control, the creator field stays disabled
        /// so it cannot be typed over.
        /// </summary>
        protected override void SetEditMode()
        {
            base.SetEditMode();

            ucAttachment1.SetEditMode();

            txtCreatedBy.Enabled = false;
        }
        #endregion

        #region 明细行改变
        /// <summary>
        /// After the base handling, rebuilds the detail view's FilterSqlPart clause from the newly
        /// focused row's GoodsID. Single quotes in the value are doubled, so O'K becomes O''K
        /// inside the quoted literal.
        /// </summary>
        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();

            {
                gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='" + "Goods02" + "') ";
            }
        }

        #endregion

        #region 产品编号

        private void OnStockCode_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

        }

        /// <summary>
        /// Looks up the typed product code, but only in add or edit mode. An empty box passes
        /// without a lookup. Text of spaces only is not caught by the empty check; it is trimmed to
        /// an empty key and looked up. A hit fills the focused detail row and rebuilds the filter
        /// clause. A miss cancels validation and shows a warning.
        /// </summary>
        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            if (!IsAddOrEditMode) return;

            if (string.IsNullOrEmpty((sender as DevExpress.XtraEditors.ButtonEdit).Text))
                return;
            string goodid = (sender as DevExpress.XtraEditors.ButtonEdit).Text.Trim();

            DataTable dt = new bllProduct().GetDataByKey(goodid);
            if (dt.Rows.Count > 0)
            {
                SearchStockCallBack(dt.Rows[0]);
                gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='" + "Goods02" + "') ";
            }
            else
            {
                // Cancelling keeps focus in the code editor until a known code or an empty value
                // is entered.
                e.Cancel = true;
                Msg.Warning("货品编号不存在！");
            }
        }

        /// <summary>
        /// Copies code, name, standard, color and unit from the goods row into the focused detail
        /// row. It starts the quantity at 1 and commits the row. A null row does nothing.
        /// </summary>
        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null)
                return;

            int currentRow = gvDetail.FocusedRowHandle;

            gvDetail.SetRowCellValue(currentRow, colD_StockCode, ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            gvDetail.SetRowCellValue(currentRow, colD_StockName, ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
            gvDetail.SetRowCellValue(currentRow, colD_Standard, ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            gvDetail.SetRowCellValue(currentRow, ColD_Color, ConvertEx.ToString(resultRow[tb_Goods.Color]));
            gvDetail.SetRowCellValue(currentRow, ColD_Unit, ConvertEx.ToString(resultRow[tb_Goods.Unit]));
            gvDetail.SetRowCellValue(currentRow, colD_Qty, 1);
            gvDetail.UpdateCurrentRow();
        }
        #endregion

        #region  单元格值改变
        /// <summary>
        /// Only price and quantity edits matter. The line amount is updated first because the total
        /// is read from the amount column summaries.
        /// </summary>
        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column == colD_Price || e.Column == colD_Qty)
            {
                UpdateDetailAmount();
                UpdateTotalAmount();
            }
        }
        #endregion

        #region 更新合计
        /// <summary>
        /// Total = (amount summary + second amount column summary) × profit × rate, with both
        /// factors read from their text boxes. Example: 100 + 20 with profit 1.1 and rate 2 gives
        /// 120 × 1.1 × 2 = 264. The result is written through the binding, not only into the box.
        /// </summary>
        private void UpdateTotalAmount()
        {
            decimal amount = (ConvertEx.ToDecimal(colD_Amount.SummaryItem.SummaryValue) + ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue)) * ConvertEx.ToDecimal(txtProfit.Text)* ConvertEx.ToDecimal(txtRate.Text);
            SetEditorBindingValue(txtAmount, amount);
        }

        /// <summary>
        /// Line amount = price × quantity, rounded to 2 decimals with banker's rounding and
        /// committed to the focused row. Example: 1.25 × 0.5 = 0.625 becomes 0.62, where rounding
        /// away from zero would give 0.63.
        /// </summary>
        private void UpdateDetailAmount()
        {
            decimal price = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Price]) ;
            decimal qty = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Qty]);
            decimal taxamt = Math.Round(price * qty, 2, MidpointRounding.ToEven);      
            gvDetail.SetFocusedRowCellValue(colD_Amount, taxamt);

            gvDetail.UpdateCurrentRow();
        }
        /// <summary>
        /// Clears the Amount field of the given summary row to 0.
        /// </summary>
        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
            summaryRow[tb_Business.Amount] = 0;
        }
        #endregion

        #region 新增
        /// <summary>
        /// After the base add, sets defaults. IsAddStock is "0", and rate and profit are "1", so
        /// the first total equals the plain amount sum. The warehouse is the department stored
        /// under LoginWindow/当前部门 in Config.ini beside the executable. Without that file it is an
        /// empty string.
        /// </summary>
        public override void DoAdd(IButtonInfo sender)
        {
            base.DoAdd(sender);
            SetEditorBindingValue(txtIsAddStock, "0");
            SetEditorBindingValue(txtRate, "1");
            SetEditorBindingValue(txtProfit, "1");
            string filePath = Application.StartupPath + "\\Config.ini";
            string DeptGuid = "";
            if (File.Exists(filePath))
            {
                Common.IniFile iniFile = new Common.IniFile(filePath);
                iniFile.IniReadValue("LoginWindow", "当前部门");
                DeptGuid = iniFile.IniReadValue("LoginWindow", "当前部门");
            }
            //绑定仓库为登陆部门
            SetEditorBindingValue(txtWarehouseID, DeptGuid);
            bool mask = false;
            if (!mask)
            {
                // Expects the detail navigator to have at least one custom button; index 0 is
                // taken without a count check.
                DevExpress.XtraEditors.NavigatorButtonBase navigatorButton = gvDetail.GridControl.EmbeddedNavigator.Buttons.CustomButtons[0];
                gvDetail.GridControl.EmbeddedNavigator.Buttons.DoClick(navigatorButton);
            }

        }
        #endregion

        #region 编辑
        /// <summary>
        /// After the base edit, presses the detail grid's first custom navigator button, as DoAdd
        /// does.
        /// </summary>
        public override void DoEdit(IButtonInfo sender)
        {
            base.DoEdit(sender);
            bool mask = false;
            if (!mask)
            {
                DevExpress.XtraEditors.NavigatorButtonBase navigatorButton = gvDetail.GridControl.EmbeddedNavigator.Buttons.CustomButtons[0];
                gvDetail.GridControl.EmbeddedNavigator.Buttons.DoClick(navigatorButton);
            }

        }
        #endregion

        #region 保存
        /// <summary>
        /// Saving runs in this order: commit the last editor, recompute the total, validate the
        /// summary, then drop blank detail and receive-note rows and validate both tables. Next it
        /// writes the change log, builds and saves the data and posts attachments. Finally it
        /// stores the returned key or version, refreshes the summary row and rebinds the editors.
        /// Any failed validation returns before anything is saved.
        /// </summary>
        public override void DoSave(IButtonInfo sender)
        {
            UpdateLastControl();

            UpdateTotalAmount();

            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Business.__TableName]))
                return;


            // Removes detail rows without a goods code and skips rows already marked deleted.
            // After a Remove the later rows shift down, so i is stepped back. Example: for [A,
            // blank, B], the blank at 1 is removed and i returns to 1, so B is still checked.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
            {
                DataRow dr = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
                if (dr.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                if (ConvertEx.ToString(dr[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Remove(dr);
                    i--;
                    continue;
                }

            }

                   // Same pruning for receive-note rows, keyed on an empty ReceiveUser.
                   for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow dr = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows[i];
                if (dr.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                if (ConvertEx.ToString(dr[tb_BusinessReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Remove(dr);
                    i--;
                    continue;
                }

            }
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName]))
                return;

            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName]))
                return;

            // For an ordinary update, not a version change, the log is written before saving.
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion)
                _BLL.WriteLog();

            // Builds the data to send from the current document and the update type.
            DataSet saveDataSet = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);

            SaveResult value = _BLL.Save(saveDataSet);
            if (value.Success)
            {
                // Uses the DocNo the save returned, so files attached to a new document are
                // stamped with its just-issued number.
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, value.DocNo);

                // A newly added document takes its key from the returned DocNo.
                if (_UpdateType == UpdateType.Add)
                    _BLL.DataBindRow[tb_Business.__KeyName] = value.DocNo;

                if (_UpdateType == UpdateType.Modify)
                    _BLL.NotifyUser();

                // After a version change, the version number returned in Tag is stored and the
                // flag is cleared, so the next save is an ordinary one.
                if (_BLL.OnChangeVersion)
                {
                    _BLL.DataBindRow[tb_Business.VerNo] = value.Tag;
                    _BLL.OnChangeVersion = false;
                }
                UpdateSummaryRow(_BLL.DataBindRow);

                DoBindingSummaryEditor(_BLL.DataBinder);
                // After an add, focus moves to the last summary row.
                if (_UpdateType == UpdateType.Add)
                    gvSummary.MoveLast();

                base.DoSave(sender);
                Msg.ShowInformation("保存成功!");
            }
            else
                Msg.Warning("保存失败!");
        }
        #endregion

        #region 放弃

        public override void DoUNDO(IButtonInfo sender)
        {
            base.DoUNDO(sender);
        }

        #endregion

        #region 变更
        /// <summary>
        /// Unless the base change-version step reported an error, the version field shows *变更*, and
        /// the approval date and approver are cleared.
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
        #endregion

        #region 查看日志
        /// <summary>
        /// Needs a focused summary row. It opens the modify-log child window in the MDI parent and
        /// shows entries for this form's Name.
        /// </summary>
        public override void DoShowModifyHistory(IButtonInfo button)
        {
            AssertFocusedRow();

            Form form = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmModifyLog)); 
            (form as frmModifyLog).ShowModifyLog(this.Name);
        }
        #endregion

        #region 查看版新历史
        /// <summary>
        /// Needs a focused summary row. It opens the business-log window and passes it the business
        /// object as IBusinessLogBLL, the focused document's key and this form's type.
        /// </summary>
        public override void DoShowVersionHistory(IButtonInfo button)
        {
            AssertFocusedRow();
            Form form = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmBusinessLog));
            (form as frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL, GetSummaryFieldValue(tb_Business.__KeyName), this.GetType());
        }
        #endregion

        #region 状态改变

        /// <summary>
        /// Editability of the detail panel, both grids and their custom buttons follows
        /// DataChanged. The document number, version, approval fields and total are locked in every
        /// state.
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
        #endregion

        #region 按钮权限
        public override bool ButtonAuthorized(int authorityValue)
        {
            return base.ButtonAuthorized(authorityValue);
        }
        #endregion

        #region 明细编辑
        /// <summary>
        /// Besides the base toggling, turns the detail grid's custom navigator buttons on or off
        /// with the editors.
        /// </summary>
        protected override void SetDetailEditorsAccessable(Control panel, bool value)
        {
            base.SetDetailEditorsAccessable(panel, value);
            SetGridCustomButtonAccessable(gcDetail, value);
        }

        #endregion

        #region 绑定主数据
        /// <summary>
        /// Binds each header editor to its tb_Business column of the given table. A null table
        /// leaves the bindings as they were.
        /// </summary>
        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            if (dataSource == null) return;

            //文本框
            DataBinder.BindingTextEdit(txtHappenDay, dataSource, tb_Business.HappenDay);
            DataBinder.BindingTextEdit(txtAmount, dataSource, tb_Business.Amount);
            DataBinder.BindingTextEdit(txtAppDate, dataSource, tb_Business.AppDate);
            DataBinder.BindingTextEdit(txtAppUser, dataSource, tb_Business.AppUser);
            DataBinder.BindingTextEdit(txtCreatedBy, dataSource, tb_Business.CreatedBy);
            DataBinder.BindingTextEdit(txtCreationDate, dataSource, tb_Business.CreationDate);
            DataBinder.BindingTextEdit(txtCustomer, dataSource, tb_Business.CustomerID);
            DataBinder.BindingTextEdit(txtContractID, dataSource, tb_Business.ContractID);
            DataBinder.BindingTextEdit(txtSONO, dataSource, tb_Business.OrderID);
                      
            DataBinder.BindingTextEdit(txtRemark, dataSource, tb_Business.Remark);
            DataBinder.BindingTextEdit(txtSalesman, dataSource, tb_Business.Salesman);
            DataBinder.BindingTextEdit(txtVerNo, dataSource, tb_Business.VerNo);
            DataBinder.BindingTextEdit(txtIsAddStock, dataSource, tb_Business.IsAddStock);
            
            DataBinder.BindingTextEdit(txtGoodsID, dataSource, tb_Business.GoodsID);
            DataBinder.BindingTextEdit(txtGoodsName, dataSource, tb_Business.GoodsName);
            DataBinder.BindingTextEdit(txtStandard, dataSource, tb_Business.Standard);
            DataBinder.BindingTextEdit(txtProfit, dataSource, tb_Business.Profit);
            DataBinder.BindingTextEdit(txtRate, dataSource, tb_Business.Rate);
            DataBinder.BindingTextEdit(txtWarehouseID, dataSource, tb_Business.WarehouseID);
        }
        #endregion



        #region 制单
        /// <summary>
        /// Index 0 appends a row and focuses it. Index 1 inserts at the table position equal to the
        /// focused row handle. An empty grid always appends. The new row gets a sort value
        /// generated from the grid's queue column. For any other index the row is created but never
        /// added to the table. Focus ends in the first visible column.
        /// </summary>
        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {
            // Appending first moves to the last row, so the generated sort value and the later
            // focus refer to the end of the list.
            if (buttonIndex == 0) gridView.MoveLast();//添加时 移到最后一行

            if (gridView.RowCount == 0)
                buttonIndex = 0;

            if (gridView == gvDetail)
            {
                DataRow newRow = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].NewRow();

                string newSortId = new GenerateSortID().Generate(gvDetail, colD_Queue);
                newRow[tb_BusinessDetail.Queue] = newSortId;


                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Add(newRow);
                    gcDetail.RefreshDataSource();

                    gvDetail.FocusedRowHandle = gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)//插入一行
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.InsertAt(newRow, gvDetail.FocusedRowHandle);
                    gvDetail.FocusedRowHandle = gvDetail.FocusedRowHandle - 1;
                }

                gvDetail.FocusedColumn = gvDetail.VisibleColumns[0];
            }

            // Same add or insert logic for receive-note rows, using their own queue column.
            if (gridView == gvReceiveNote)
            {
                DataRow newRow = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].NewRow();

                string newSortId = new GenerateSortID().Generate(gvReceiveNote, colD_Queue1);
                newRow[tb_BusinessReceiveNote.Queue] = newSortId;


                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Add(newRow);
                    gcReceiveNote.RefreshDataSource();

                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.RowCount - 1;
                }
                else if (buttonIndex == 1)//插入一行
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.InsertAt(newRow, gvReceiveNote.FocusedRowHandle);
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.FocusedRowHandle - 1;
                }

                gvReceiveNote.FocusedColumn = gvReceiveNote.VisibleColumns[0];
            }
        }

        #endregion

        #region 保存校验
        /// <summary>
        /// Accepts every summary table.
        /// </summary>
        private bool ValidatingSummaryData(DataTable summary)
        {
            return true;
        }

        /// <summary>
        /// Finds the first live detail row with an empty goods code. It focuses that row on the
        /// code column, warns and returns false. i counts only non-deleted rows, matching the grid,
        /// which does not show deleted rows. Example: for [deleted, X, blank], the blank row is
        /// reported at handle 1.
        /// </summary>
        private bool ValidatingDetailData(DataTable detail)
        {


            int i = 0;
            foreach (DataRow dr in detail.Rows)
            {
                if (dr.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                if (ConvertEx.ToString(dr[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    gcDetail.Focus();
                    gvDetail.FocusedRowHandle = i;
                    gvDetail.FocusedColumn = colD_StockCode;
                    Msg.Warning("货品编号不能为空!");
                    return false;
                }

                i++;
            }

            return true;
        }
        #endregion

        #region 

        /// <summary>
        /// Queries summaries by document-number range and date range, binds the result and shows
        /// the summary page. Returns true only for a non-null table with at least one row.
        /// </summary>
        protected override bool DoSearchSummary()
        {

            DataTable summaryTable = (_BLL as bllBusiness).GetSummaryByParam(txt_DocNoFrom.Text, txt_DocNoTo.Text, txt_DocDateFrom.DateTime, txt_DocDateTo.DateTime);

            DoBindingSummaryGrid(summaryTable);


            ShowSummaryPage(true);

            return summaryTable != null && summaryTable.Rows.Count > 0;
        }

        #endregion

        #region 绑定视图
        /// <summary>
        /// Binds the detail grid, the attachment control and the receive-note grid to their tables
        /// from the loaded document set.
        /// </summary>
        protected override void DoBindingDetailGrid(DataSet dataSource)
        {
            gcDetail.DataSource = null;
            gcDetail.DataSource = dataSource.Tables[tb_BusinessDetail.__TableName];

            DataTable attachment = dataSource.Tables[tb_AttachFile.__TableName];
            ucAttachment1.StorateStrategy.AttachmentStorage = attachment;
            ucAttachment1.DoBindDataSource();


            gcReceiveNote.DataSource = null;
            gcReceiveNote.DataSource = dataSource.Tables[tb_BusinessReceiveNote.__TableName];
        }
        #endregion
        #region 保存校验
        /// <summary>
        /// Accepts every receive-note table.
        /// </summary>
        private bool ValidatingDetailData1(DataTable detail)
        {
            return true;
        }

        #endregion

        #region 工具栏按钮事件

        #region 附件
        /// <summary>
        /// Handles files posted from the attachment control. It needs a focused summary row. In add
        /// mode nothing is posted, because the document has no number until DoSave, which posts the
        /// files after saving.
        /// </summary>
        private void ucAttachment1_OnPostAttachmentData(object data)
        {
            AssertFocusedRow();

            if (_UpdateType == UpdateType.Add) return;

            string docNo = GetSummaryFieldValue(tb_Business.__KeyName);
            PostAttachFiles(data as DataTable, docNo);
        }

        /// <summary>
        /// Stamps each newly added file row with the document number, saves the files through the
        /// business object, then accepts the changes. Accepting them means later calls no longer
        /// see those rows as Added and do not stamp them again. An empty number skips everything.
        /// </summary>
        private void PostAttachFiles(DataTable files, string docNo)
        {
            if (docNo == string.Empty) return;

            foreach (DataRow dr in files.Rows)
            {
                if (dr.RowState == DataRowState.Added)
                    dr[tb_AttachFile.DocID] = docNo;
            }

            _BLL.SaveAttachedFile(files);

            files.AcceptChanges();
        }
        #endregion


        #endregion

        private void gcSummary_Click(object sender, EventArgs e)
        {

        }


    }
}
