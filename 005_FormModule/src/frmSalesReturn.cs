/*
 * Edits sales return documents: a header row bound to editors, plus two child grids for goods
 * lines (gvDetail over tb_BusinessDetail) and receive-note rows (gvReceiveNote over
 * tb_BusinessReceiveNote), all held in _BLL.CurrentBusiness. Add and Edit pad the grids with blank
 * rows so the user can type straight in, and Save strips the padding rows whose key field is
 * empty, runs the checks, builds a change set, saves it and posts attachments under the returned
 * document number. Changing a line's price or quantity recomputes that line's amount, then the
 * header total from the grid column summaries scaled by profit and rate. Double-clicking the
 * summary list either toggles a row's print flag or opens the document in edit or view mode,
 * depending on configuration. InitializeForm must set _BLL and the views before any button action,
 * because every handler reads them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Library;
using Core.Interfaces;
using Common;
using System.Data;
using Core.BLL_Base;
using Business;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Server.DataAccess;
using Models;
using grproLib;

using DevExpress.XtraGrid;
using System.ComponentModel;

using System.IO;

namespace FormModule
{
    /// <summary>
    /// 销售退货单
    /// </summary>
    public partial class frmSalesReturn : Library.frmBaseBusinessForm
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 中间缓存报表。不可删除。
        /// </summary>
        private GridppReport Report = new GridppReportClass();

        /// <summary>
        /// 构造函数
        /// </summary>
        public frmSalesReturn()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmSO_Load(object sender, System.EventArgs e)
        {
            // Builds the business object and wires the summary view and detail panel before the
            // user can press any button, since every handler below reads _BLL.
            InitializeForm();
        }

        /// <summary>
        /// 是否为最后可编辑的列
        /// </summary>     

        private static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            // Scans the visible columns from the right, and the first editable one decides the
            // result. For columns [A editable, B editable, C read-only] with B focused, C is
            // skipped and B matches, so the result is true; with A focused it is false. If no
            // visible column is editable, the result is true.
            int focusedColumnIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                GridColumn col = view.VisibleColumns[i];
                if (!col.OptionsColumn.AllowEdit)
                    continue;

                if (focusedColumnIndex != i)
                    return false;
                return true;
            }
            return true;
        }

        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {
        }

        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            // A double-click in the column captioned "打印" only flips that row's print flag. Any
            // value other than "打印", including an empty cell, becomes "打印".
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
                    // Nothing opens without a loaded configuration or without at least one summary
                    // row.
                    if (SystemConfig.CurrentConfig == null) return;
                    if (!HasData()) return;

                    IButtonInfo info = _buttons.GetButtonByName("btnEdit");
                    // The configuration switch decides the mode: edit mode needs the edit
                    // permission, otherwise nothing happens. View mode also disables the detail
                    // editors after the content is shown.
                    if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                    {
                        if (ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
                        {
                            DoEdit(info);
                        }
                    }
                    else
                    {
                        DoViewContent(info);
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
            // The attachment control follows the form's mode so attachments cannot be changed
            // while viewing.
            this.ucAttachment1.SetViewMode();
        }

        protected override void SetEditMode()
        {
            base.SetEditMode();
            this.ucAttachment1.SetEditMode();
            // The creator field stays locked in edit mode even though it is bound to the CreatedBy
            // column.
            txtCreatedBy.Enabled = false;
        }

        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();

            // Narrows the filter to the focused line's goods number or the fixed 'Goods02'. Single
            // quotes are doubled so that a value such as O'Neil stays inside the literal as
            // 'O''Neil'.
            gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
        }

        private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {

        }

        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            // The lookup runs only while adding or editing, and an empty code passes without a
            // lookup.
            if (!IsAddOrEditMode) return;

            if (string.IsNullOrEmpty((sender as DevExpress.XtraEditors.ButtonEdit).Text)) return;

            string strStockCode = (sender as DevExpress.XtraEditors.ButtonEdit).Text.Trim();

            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
            {
                DataRow dr = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
                if (dr.RowState == DataRowState.Deleted) continue;
            }

            // The product is looked up by its trimmed code, and the first returned row fills the
            // focused line.
            DataTable dt = new bllProduct().GetDataByKey(strStockCode);
            if (dt.Rows.Count > 0)
            {
                SearchStockCallBack(dt.Rows[0]);
                // The filter is rebuilt here, as on a row change, because the focused line's
                // GoodsID has just been replaced.
                gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";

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
        /// 选单后的回调
        /// </summary>
        /// <param name="resultRow"></param>
        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null) return;
            // Writes into whichever detail row has focus. The quantity is set to 1 on every
            // successful lookup, replacing any earlier quantity.
            int row = gvDetail.FocusedRowHandle;
            gvDetail.SetRowCellValue(row, colD_StockCode, ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            gvDetail.SetRowCellValue(row, colD_StockName, ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
            gvDetail.SetRowCellValue(row, colD_Standard, ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            gvDetail.SetRowCellValue(row, ColD_Color, ConvertEx.ToString(resultRow[tb_Goods.Color]));
            gvDetail.SetRowCellValue(row, ColD_Unit, ConvertEx.ToString(resultRow[tb_Goods.Unit]));
            gvDetail.SetRowCellValue(row, colD_Qty, 1);
        
            // Commits the cell values into the underlying DataRow so later reads of the row see
            // them.
            gvDetail.UpdateCurrentRow();
        }

        private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // Only price or quantity edits trigger a recalculation. The line amount is refreshed
            // first so the header total reads the updated column summary.
            if (e.Column == colD_Price || e.Column == colD_Qty)
            {
                UpdateDetailAmount();
                UpdateTotalAmount();
            }
        }

        /// <summary>
        /// 更新总金额字段
        /// </summary>
        private void UpdateTotalAmount()
        {
            // Header total = (sum of colD_Amount + sum of colD_Amount1) × profit × rate. For
            // example, sums of 100 and 20 with profit 0.9 and rate 1 give 108; with the defaults
            // of 1 set in DoAdd the total is just 120.
            decimal dAmount = (ConvertEx.ToDecimal(colD_Amount.SummaryItem.SummaryValue) + ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue)) * ConvertEx.ToDecimal(txtProfit.Text) * ConvertEx.ToDecimal(txtRate.Text);

            SetEditorBindingValue(txtAmount, dAmount);
        }

        private void UpdateDetailAmount()
        {
            // The amount is price × quantity for the focused row, rounded to two decimals with
            // banker's rounding. A price of 0.125 with quantity 1 gives 0.12, not 0.13.
            decimal dec = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Price]);
            decimal qty = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Qty]);

            decimal total = Math.Round(dec * qty, 2, MidpointRounding.ToEven);
            gvDetail.SetFocusedRowCellValue(colD_Amount, total);
            gvDetail.UpdateCurrentRow();
        }

        /// <summary>
        /// 表头金额清零
        /// </summary>
        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
            // Clears only the header amount when the base form asks for the summary row to be
            // zeroed.
            summaryRow[tb_Business.Amount] = 0;
        }

        #region 按钮事件

        /// <summary>
        /// 新增事件
        /// </summary>
        /// <param name="sender"></param>
        public override void DoAdd(IButtonInfo sender)
        {
            // Defaults are applied after the base call: the stock flag is "1", and rate and profit
            // are "1" so the total equals the summed line amounts.
            base.DoAdd(sender);
            SetEditorBindingValue(txtIsAddStock, "1");
            SetEditorBindingValue(txtRate, "1");
            SetEditorBindingValue(txtProfit, "1");
            txtConnectedID.Enabled = false;
            string strStyle = "";
            // The warehouse defaults to the value of key "当前部门" in section LoginWindow of
            // Config.ini in the startup folder. Without that file the warehouse is set to an empty
            // string.
            string configFileName = Application.StartupPath + "\\Config.ini";

            if (File.Exists(configFileName))
            {
                IniFile ini = new IniFile(configFileName);
                ini.IniReadValue("LoginWindow", "当前部门");
                strStyle = ini.IniReadValue("LoginWindow", "当前部门");
            }

            SetEditorBindingValue(txtWarehouseID, strStyle);

            // Appends ten blank goods lines and six blank receive-note rows so entry needs no add
            // button. DoSave removes the ones left without a goods number or receive user.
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

            // Each append moved focus to the last row, so focus is put back on the first row of
            // both grids.
            gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0;
        }

        /// <summary>
        /// 编辑事件
        /// </summary>
        /// <param name="sender"></param>
        public override void DoEdit(IButtonInfo sender)
        {
            // Uses the same padding as DoAdd. Existing lines stay in place and blanks go after
            // them, while header defaults and warehouse are left untouched.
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
        /// 保存事件
        /// </summary>
        /// <param name="sender"></param>
        public override void DoSave(IButtonInfo sender)
        {
            // Pending editor input is committed and the header total recomputed first, so the
            // saved amount matches the final lines.
            UpdateLastControl();
            UpdateTotalAmount();

            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Business.__TableName])) return;

            // Removes goods lines with an empty GoodsID. i is decremented because Remove shifts
            // later rows down: with rows [A, empty, B], the empty row goes at i=1 and B is then
            // checked at index 1. Deleted rows are skipped, since their fields cannot be read.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
            {
                DataRow dr = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
                if (dr.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(dr[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Remove(dr);
                    i--;
                }

            }

            // Does the same for receive-note rows, with ReceiveUser as the field that must be
            // filled.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow dr = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows[i];
                if (dr.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(dr[tb_BusinessReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Remove(dr);
                    i--;
                }

            }


            // Both checks run on the tables after the padding rows have been stripped.
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName])) return;
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName])) return;
            

            // A modification log is written only for ordinary edits, not while a version change is
            // in progress.
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion)
                _BLL.WriteLog();

            // Only the rows that changed for this update type go into the data set sent to Save.
            DataSet changedData = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);

            SaveResult result = _BLL.Save(changedData);

            if (result.Success)
            {
                // Attachments are posted under the document number returned by the save, which for
                // a new document is the first time a key exists.
                PostAttachFiles(this.ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);

                // A new document's generated key is written back into the bound header row.
                if (_UpdateType == UpdateType.Add)
                    _BLL.DataBindRow[tb_Business.__KeyName] = result.DocNo;

                //发送消息
                if (_UpdateType == UpdateType.Modify)
                    _BLL.NotifyUser();

                // After a version change, the new version number comes back in result.Tag and the
                // change flag is cleared.
                if (_BLL.OnChangeVersion)
                {
                    _BLL.DataBindRow[tb_Business.VerNo] = result.Tag;
                    _BLL.OnChangeVersion = false;
                }

                // The summary grid row and the header editors are refreshed from the saved row.
                // For a new document the list moves to its last row before the base save logic
                // runs.
                UpdateSummaryRow(_BLL.DataBindRow);

                DoBindingSummaryEditor(_BLL.DataBinder);
                if (_UpdateType == UpdateType.Add)
                    gvSummary.MoveLast();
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
        /// 变更
        /// </summary>
        /// <param name="button"></param>
        public override void DoChangeVersion(IButtonInfo button)
        {
            base.DoChangeVersion(button);

            // When the base change succeeds, the version shows the marker "*变更*" and the approval
            // date and approver are cleared.
            if (!button.ErrorOccurred)
            {
                // 表头表身数据
                SetEditorBindingValue(txtVerNo, "*变更*");
                SetEditorBindingValue(txtAppDate, DBNull.Value);
                SetEditorBindingValue(txtAppUser, DBNull.Value);
            }
        }

        /// <summary>
        /// 显示修改历史
        /// </summary>
        /// <param name="button"></param>
        public override void DoShowModifyHistory(IButtonInfo button)
        {
            // Requires a focused summary row, then opens the modification log child form for this
            // form's Name.
            AssertFocusedRow();

            Form f = MdiTools.OpenChildForm((MdiParent as IMdiForm), typeof(frmModifyLog));
            (f as frmModifyLog).ShowModifyLog(this.Name);
        }

        /// <summary>
        /// 显示单据生成记录
        /// </summary>
        /// <param name="button"></param>
        public override void DoShowVersionHistory(IButtonInfo button)
        {
            // Opens the business log for the focused document's key, passing _BLL as the log
            // source and this form's type.
            AssertFocusedRow();

            Form f = MdiTools.OpenChildForm((MdiParent as IMdiForm), typeof(frmBusinessLog));
            (f as frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL, GetSummaryFieldValue(tb_Business.__KeyName), this.GetType());
        }
        #endregion
        /// <summary>
        /// 按钮状态改变
        /// </summary>
        /// <param name="currentState"></param>

        protected override void ButtonStateChanged(UpdateType currentState)
        {
            // DataChanged drives whether the detail panel, the grid buttons and both grids can be
            // edited. The order number, version, approval fields and amount stay locked in every
            // state.
            SetDetailEditorsAccessable(panelDetailPage, DataChanged);
            SetGridCustomButtonAccessable(gcDetail, DataChanged);
            SetGridCustomButtonAccessable(this.gcReceiveNote, DataChanged);
            this.gvDetail.OptionsBehavior.Editable = DataChanged;
            this.gvReceiveNote.OptionsBehavior.Editable = DataChanged;
            this.txtSONO.Properties.ReadOnly = true;
            txtVerNo.Enabled = false;

            //编辑/新增状态下，不能修改编辑修改、审核日期、审核人选项

            txtAppDate.Enabled = false;
            txtAppUser.Enabled = false;
            txtAmount.Enabled = false;

        }
        /// <summary>
        /// 业务权限判断
        /// </summary>
        /// <param name="authorityValue"></param>
        /// <returns></returns>
        public override bool ButtonAuthorized(int authorityValue)
        {
            return base.ButtonAuthorized(authorityValue);
        }

        /// <summary>
        /// 设置明细信息编辑器的Enable属性
        /// </summary>
        /// <param name="panel">明细信息控件所在的Panel</param>
        /// <param name="value">是否可用</param>
        protected override void SetDetailEditorsAccessable(Control panel, bool value)
        {
            // The goods grid's custom buttons follow the same enabled state as the detail editors.
            base.SetDetailEditorsAccessable(panel, value);

            SetGridCustomButtonAccessable(gcDetail, value);
        }

        /// <summary>
        /// 绑定表头信息数据
        /// </summary>
        /// <param name="dataSource">数据源</param>
        protected override void DoBindingSummaryEditor(System.Data.DataTable dataSource)
        {
            // A null source binds nothing. Otherwise each header editor is bound to one
            // tb_Business column of the source.
            if (dataSource == null) return;

            DataBinder.BindingTextEdit(txtHappenDay, dataSource, tb_Business.HappenDay);
            DataBinder.BindingTextEdit(txtAmount, dataSource, tb_Business.Amount);
            DataBinder.BindingTextEdit(txtAppDate, dataSource, tb_Business.AppDate);
            DataBinder.BindingTextEdit(txtAppUser, dataSource, tb_Business.AppUser);
            DataBinder.BindingTextEdit(txtCreatedBy, dataSource, tb_Business.CreatedBy);
            DataBinder.BindingTextEdit(txtCreationDate, dataSource, tb_Business.CreationDate);
            DataBinder.BindingTextEdit(txtCustomer, dataSource, tb_Business.CustomerID);
            DataBinder.BindingTextEdit(txtContractID, dataSource, tb_Business.ContractID);
            DataBinder.BindingTextEdit(txtConnectedID, dataSource, tb_Business.ConnectedID);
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

        /// <summary>
        /// buttonIndex 0 appends a row and 1 inserts one at the focused row. The branch taken
        /// depends on which grid is passed in, and each new row first gets a Queue sort ID
        /// generated from that grid's current rows.
        /// </summary>
        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {
            // With no rows in the target grid an insert falls back to an append.
            if (buttonIndex == 0)
                gvDetail.MoveLast();

            if (gridView.RowCount == 0)
                buttonIndex = 0;

            if (gridView == gvDetail)
            {
                DataRow drNew = null;
                drNew = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].NewRow();
                // The sort ID is computed before the row is added, so it is based only on the
                // existing rows.
                string newSortID = new GenerateSortID().Generate(gvDetail, colD_Queue);
                drNew[tb_BusinessDetail.Queue] = newSortID;

                if (buttonIndex == 0)
                {
                    // 追加行
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Add(drNew);
                    // The data source is refreshed so RowCount includes the new row before focus
                    // moves to the last handle.
                    gcDetail.RefreshDataSource();
                    gvDetail.FocusedRowHandle = gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    // 插入行
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.InsertAt(drNew, gvDetail.FocusedRowHandle);
                    gvDetail.FocusedRowHandle = gvDetail.FocusedRowHandle - 1;
                }
                // Focus goes to the first visible column so typing starts at the beginning of the
                // new row.
                gvDetail.FocusedColumn = gvDetail.VisibleColumns[0];
            }
            if (gridView == gvReceiveNote)
            {
                DataRow drNew = null;
                drNew = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].NewRow();
                // Receive-note rows take their sort ID from colD_Queue1 and store it in
                // tb_BusinessReceiveNote.Queue.
                string newSortID = new GenerateSortID().Generate(gvReceiveNote, colD_Queue1);
                drNew[tb_BusinessReceiveNote.Queue] = newSortID;

                if (buttonIndex == 0)
                {
                    // 追加行
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Add(drNew);
                    gcReceiveNote.RefreshDataSource();
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    // 插入行
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.InsertAt(drNew, gvReceiveNote.FocusedRowHandle);
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.FocusedRowHandle - 1;
                }
                gvReceiveNote.FocusedColumn = gvReceiveNote.VisibleColumns[0];
            } 
        }

        /// <summary>
        /// 校验表头数据的正确性
        /// </summary>
        /// <param name="summary">表头数据集</param>
        /// <returns>如果正确，返回true,否则返回false</returns>
        private bool ValidatingSummaryData(DataTable summary)
        {
            return true;
        }

        /// <summary>
        /// 校验详细数据的正确性
        /// </summary>
        /// <param name="detail">详细数据集</param>
        /// <returns>如果正确，返回true,否则返回false</returns>
        private bool ValidatingDetailData(DataTable detail)
        {
            // i counts only non-deleted rows, so it matches the grid row position used as the
            // focus handle. With rows [deleted, filled, empty], the empty one is focused at handle
            // 1.
            int i = 0;

            foreach (DataRow dr in detail.Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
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



        /// <summary>
        /// 查询表头数据
        /// </summary>
        /// <returns></returns>
        protected override bool DoSearchSummary()
        {
            // Searches by document number range and date range. The grid is rebound and the
            // summary page shown even when nothing is found, and the result is true only if at
            // least one row came back.
            DataTable dt = (_BLL as bllBusiness).GetSummaryByParam(txt_DocNoFrom.Text, txt_DocNoTo.Text, this.txt_DocDateFrom.DateTime, this.txt_DocDateTo.DateTime);
            DoBindingSummaryGrid(dt);
            ShowSummaryPage(true);
            return !(dt == null || dt.Rows.Count <= 0);

        }

        /// <summary>
        /// 绑定表身数据
        /// </summary>
        /// <param name="dataSource">数据源</param>
        protected override void DoBindingDetailGrid(System.Data.DataSet dataSource)
        {
            // Setting the source to null before reassigning it makes the grid rebind to the new
            // tables. The attachment control gets its own table from the same data set.
            gcDetail.DataSource = null;

            gcDetail.DataSource = dataSource.Tables[tb_BusinessDetail.__TableName];

            DataTable table = dataSource.Tables[tb_AttachFile.__TableName];
            this.ucAttachment1.StorateStrategy.AttachmentStorage = table;
            this.ucAttachment1.DoBindDataSource();



            // The receive-note grid is rebound the same way from its table in the loaded data set.
            gcReceiveNote.DataSource = null;
            gcReceiveNote.DataSource = dataSource.Tables[tb_BusinessReceiveNote.__TableName];

        }


        private bool ValidatingDetailData1(DataTable detail)
        {
            int i = 0;

            foreach (DataRow dr in detail.Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;

                i++;
            }


            return true;
        }



        private void ucAttachment1_OnPostAttachmentData(object data)
        {
            AssertFocusedRow();
            // A new document has no key yet, so its attachments are posted in DoSave under the
            // returned document number. An existing document posts them at once under its current
            // key.
            if (_UpdateType == UpdateType.Add)
                return;

            string busiID = GetSummaryFieldValue(tb_Business.__KeyName);
            PostAttachFiles(data as DataTable, busiID);
        }

        /// <summary>
        /// The form's business object (销售退货 documents in tb_Business), its summary list and
        /// its detail panel, then the common preparation; written after frmStockTake.
        /// </summary>
        protected override void InitializeForm()
        {
            // DoSearchSummary casts _BLL to bllBusiness, so it must stay that type. It is built
            // from this form's Name and assigned, with the views, before base.InitializeForm runs.
            _BLL = new bllBusiness(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            base.InitializeForm();
        }



    }
}
