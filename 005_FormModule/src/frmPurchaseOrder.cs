/*
 * Drives a purchase-order document form. A summary grid lists documents, header editors bind to
 * the current document, and two grids hold goods lines and receive-note rows. Editing a line's
 * price or quantity recomputes that line's amount and then the header total. Saving flushes the
 * active editor, recomputes the total, validates the header, drops blank rows from both grids,
 * validates both grids and then passes the data set to `_BLL`. Add and Edit both finish by
 * clicking the detail grid's first custom navigator button, so that grid must carry at least one
 * custom button.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Library;
using Core.Interfaces;
using Common;
using Business;
using Models;

namespace FormModule
{
    public partial class frmPurchaseOrder : frmBaseBusinessForm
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
        /// Goods-line grid. Its focused row is the target of stock lookups and amount
        /// recalculation, and its `FilterSqlPart` is reset whenever the focus or goods code
        /// changes.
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
        private DevExpress.XtraGrid.Columns.GridColumn colCustomerName;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        /// <summary>
        /// Header total, written only by `UpdateTotalAmount`. `ButtonStateChanged` disables it, so
        /// users never type it directly.
        /// </summary>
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
        private DevExpress.XtraGrid.Columns.GridColumn colD_Qty;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        /// <summary>
        /// Bound flag that `DoAdd` sets to "0" on every new document.
        /// </summary>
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
        /// Receive-note grid. Its `colD_Amount1` column summary is added into the header total, and
        /// rows with an empty receiver are dropped on save.
        /// </summary>
        private GridLookUpEdit_MultiAutoSearch.CustomGridControl gcReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Standard;
        /// <summary>
        /// Multiplier on the summed grid amounts. `DoAdd` sets it to "1", so a new document's total
        /// starts as the plain sum.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtProfit;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Amount1;
        private DevExpress.XtraEditors.TextEdit txtStandard;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.TextEdit txtGoodsName;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        /// <summary>
        /// Second multiplier on the summed amounts, also defaulted to "1" in `DoAdd`.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtRate;
        private DevExpress.XtraEditors.ButtonEdit txtGoodsID;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraGrid.Columns.GridColumn ColD_Unit;
        private DevExpress.XtraGrid.Columns.GridColumn colD_DeliveryDay;
        private DevExpress.XtraGrid.Columns.GridColumn colD_PrintQty;
        /// <summary>
        /// Summary-grid column that a double-click on the column captioned "打印" toggles between
        /// "打印" and "不打印".
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colDPrint;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtCustomer;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView2;
        protected DevExpress.XtraEditors.LabelControl labelControl15;
        protected DevExpress.XtraEditors.ButtonEdit txtConnectedID;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private System.ComponentModel.IContainer components = null;

        public frmPurchaseOrder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands all form setup to `InitializeForm` when the form loads.
        /// </summary>
        private void frmSO_Load(object sender, EventArgs e)
        {
            InitializeForm();
        }

        /// <summary>
        /// Lets Enter or Tab on the last editable cell of a grid's last row act like the
        /// navigator's first custom button. This handler is public and static, so any grid can
        /// attach it.
        /// </summary>
        public static void OnDetailGridViewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab)
            {
                GridView view = (GridView)sender;
                // Fires only when both the focused row is the last row and `IsLastEditableColumn`
                // holds. Otherwise the key keeps its normal grid behaviour.
                if (view.FocusedRowHandle == view.RowCount - 1 && IsLastEditableColumn(view, view.FocusedColumn))
                {
                    // The key is swallowed even when no button is clicked below, so Enter or Tab
                    // never leaves the last cell here.
                    e.Handled = true;

                    Form menuForm = view.GridControl.FindForm();

                    // The button is clicked only if the owning form derives from `frmBaseDataForm`
                    // and the navigator has custom buttons, which guards the `[0]` index.
                    if (menuForm is frmBaseDataForm && view.GridControl.EmbeddedNavigator.Buttons.CustomButtons.Count > 0)
                    {
                        NavigatorButtonBase MyButton = view.GridControl.EmbeddedNavigator.Buttons.CustomButtons[0];
                        view.GridControl.EmbeddedNavigator.Buttons.DoClick(MyButton);
                    }
                }
            }
        }

        /// <summary>
        /// Scans visible columns from right to left and stops at the first column that allows
        /// editing. The result is whether that column is the focused one. Example: with visible
        /// columns A (editable), B (editable) and C (read-only) and focus on B (index 1), the scan
        /// skips C at 2 and stops at B at 1, giving true.
        /// </summary>
        private static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            // A focused column that is not visible yields -1 here, so the result is false unless
            // no column is editable.
            int focusedIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                GridColumn column = view.VisibleColumns[i];
                if (column.OptionsColumn.AllowEdit)
                {
                    return focusedIndex == i;
                }
            }
            // Reached only when no visible column is editable, and then any cell counts as the
            // last one.
            return true;
        }

        #region ====填充界面数据处理======
        #region ==Summary数据单据编号编辑按钮处理==
        private void OnStockCode_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
        }

        /// <summary>
        /// Validates a typed goods code in the detail grid. Outside add or edit mode, and for an
        /// empty cell, validation passes untouched.
        /// </summary>
        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            if (!IsAddOrEditMode)
                return;
            if (string.IsNullOrEmpty((sender as ButtonEdit).Text))
                return;

            // The code is trimmed before lookup, so surrounding spaces never cause a miss.
            string StockNo = (sender as ButtonEdit).Text.Trim();

            // When rows are found, only the first one is copied into the focused line.
            DataTable table = new bllProduct().GetDataByKey(StockNo);
            if (table.Rows.Count > 0)
            {
                SearchStockCallBack(table.Rows[0]);
                // Restricts the grid's lookup query to goods code 货号 equal to the focused row's
                // `GoodsID` or to the fixed code 'Goods02'. Single quotes in the code are doubled
                // so that the value stays one SQL string literal.
                gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
            }
            else
            {
                // Cancelling keeps the editor focused on the unknown code until the user corrects
                // it.
                e.Cancel = true;
                Msg.Warning("货品编号不存在！");
            }
        }

        /// <summary>
        /// Copies code, name, specification, colour and unit from a goods row into the focused
        /// detail line. A null row leaves the line unchanged.
        /// </summary>
        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null)
            {
                return;
            }
            int rowHandle = gvDetail.FocusedRowHandle;
            gvDetail.SetRowCellValue(rowHandle, colD_StockCode, ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            gvDetail.SetRowCellValue(rowHandle, colD_StockName, ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
            gvDetail.SetRowCellValue(rowHandle, colD_Standard, ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            gvDetail.SetRowCellValue(rowHandle, ColD_Color, ConvertEx.ToString(resultRow[tb_Goods.Color]));
            gvDetail.SetRowCellValue(rowHandle, ColD_Unit, ConvertEx.ToString(resultRow[tb_Goods.Unit]));
            // Quantity is reset to 1 on every lookup, which replaces any quantity already entered
            // for that line.
            gvDetail.SetRowCellValue(rowHandle, colD_Qty, 1);
            // Commits the cell changes to the underlying `DataRow`, so later reads through
            // `GetDataRow` see them.
            gvDetail.UpdateCurrentRow();
        }
        #endregion
        #region ==GridView时间处理==
        /// <summary>
        /// Only price and quantity edits trigger recalculation. Edits to other columns leave both
        /// amounts as they are.
        /// </summary>
        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column == colD_Price 
                || e.Column == colD_Qty
                )
            {
                // The line amount is updated before the total, because the total is read from the
                // amount column's summary value.
                UpdateDetailAmount();
                UpdateTotalAmount();
            }
        }
        #region ==方法处理==
        /// <summary>
        /// 根据明细合计金额及系数,计算Summary中总金额
        /// </summary>
        private void UpdateTotalAmount()
        {
            // Total = (sum of detail amounts + sum of receive-note amounts) × profit × rate.
            // Example: a detail sum of 300, a receive-note sum of 50, a profit of 1.2 and a rate
            // of 1 give 420.
            decimal txtAmountVal = (ConvertEx.ToDecimal(colD_Amount.SummaryItem.SummaryValue) +
                ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue)) * ConvertEx.ToDecimal(txtProfit.Text)
                * ConvertEx.ToDecimal(txtRate.Text);
            // Written through the binding helper, so the value reaches the bound summary row and
            // not only the text box.
            SetEditorBindingValue(txtAmount, txtAmountVal);
        }
        /// <summary>
        /// 根据单价、数量，计算明细金额
        /// </summary>
        private void UpdateDetailAmount()
        {
            // Price and quantity are read from the focused row's `DataRow`. This relies on
            // `UpdateCurrentRow` having committed the edited cell.
            decimal priceValue = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Price]);            
            decimal qtyValue = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Qty]);
            // Uses banker's rounding to two places. Example: 12.5 × 3 gives 37.50, and a raw 0.125
            // becomes 0.12 while 0.135 becomes 0.14.
            decimal txtAmountValue = Math.Round(priceValue * qtyValue, 2, MidpointRounding.ToEven);
            gvDetail.SetFocusedRowCellValue(colD_Amount, txtAmountValue);
                
            // Commits the new amount to the data row before `UpdateTotalAmount` reads the column
            // summary.
            gvDetail.UpdateCurrentRow();
    
        }
        #endregion
        #endregion
        #endregion
        
        /// <summary>
        /// Resets the header total to 0 when the base form asks for a zeroed summary row.
        /// </summary>
        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
            summaryRow[tb_Business.Amount] = 0;
        }

        #region ====按钮处理[新建/编辑/保存/放弃退出]======

        /// <summary>
        /// Starts a new document, then sets defaults: the stock flag to "0" and both multipliers to
        /// "1", so the total equals the sum of amounts. The connected-ID editor is disabled while
        /// editing.
        /// </summary>
        public override void DoAdd(IButtonInfo sender)
        {
            base.DoAdd(sender);
            this.SetEditorBindingValue(txtIsAddStock, "0");
            this.SetEditorBindingValue(txtRate, "1");
            this.SetEditorBindingValue(txtProfit, "1");
            this.txtConnectedID.Enabled = false;
            NavigatorButtonBase MyButton ;
            // Index 0 is read without a count check, so the detail grid's navigator must define at
            // least one custom button.
            MyButton =   gvDetail.GridControl.EmbeddedNavigator.Buttons.CustomButtons[0];
            gvDetail.GridControl.EmbeddedNavigator.Buttons.DoClick(MyButton);
            
        }

        /// <summary>
        /// Enters edit mode with the connected-ID editor locked, then clicks the detail navigator's
        /// first custom button as `DoAdd` does.
        /// </summary>
        public override void DoEdit(IButtonInfo sender)
        {
            base.DoEdit(sender);
            this.txtConnectedID.Enabled = false;
            NavigatorButtonBase MyButton;
            MyButton = gvDetail.GridControl.EmbeddedNavigator.Buttons.CustomButtons[0];
            gvDetail.GridControl.EmbeddedNavigator.Buttons.DoClick(MyButton);
        }

        public override void DoSave(IButtonInfo sender)
        {
            // Must run first, so that a value still sitting in the focused editor is in the data
            // set before totals and validation read it.
            base.UpdateLastControl(); //将正在编辑的控件绑定数据库
            #region 计算
            // Recomputed here as well, so the saved total matches the current multipliers even if
            // they changed after the last cell edit.
            UpdateTotalAmount();
            #endregion
            //表头表尾栏处理
            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Business.__TableName]))
                return;
            #region 删除明细中货品编号为空的行
            // `Rows.Remove` takes a row out of the table instead of marking it deleted, so the
            // index is stepped back to avoid skipping the row that shifts into its place. Example:
            // for rows [X, blank, Y], the blank row at 1 is removed, i returns to 0 and then
            // advances to 1, where Y is checked.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];

                // Already-deleted rows are skipped, because reading a field of a deleted `DataRow`
                // throws.
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                if (ConvertEx.ToString(row[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Remove(row);
                    i--;
                }
            }
            #endregion
            #region 删除收货单中收货人为空的行
            // Same removal pattern for receive-note rows, keyed on an empty receiver instead of an
            // empty goods code.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows[i];

                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                if (ConvertEx.ToString(row[tb_BusinessReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Remove(row);
                    i--;
                }
            }
            #endregion
            //验证明细及收货单数据
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName]))
                return;
            // Blank rows are already gone at this point even if either validation returns, so a
            // failed save still leaves them removed.
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName]))
                return;
            //修改且未变更版本时记录修改日志
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion)
                _BLL.WriteLog();

            // Builds the data to send from the current document according to whether this is an
            // add or a modify. The save outcome arrives in `Result`.
            DataSet saveData = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
            SaveResult Result = _BLL.Save(saveData);

            if (Result.Success)
            {
                // Attachments are posted under the document number returned by the save, so new
                // documents use their freshly assigned number.
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, Result.DocNo);
                if (_UpdateType == UpdateType.Add)
                    _BLL.DataBindRow[tb_Business.__KeyName] = Result.DocNo;
                if (_UpdateType == UpdateType.Modify)
                    _BLL.NotifyUser();
                if (_BLL.OnChangeVersion)
                {
                    // After a version change, `Result.Tag` replaces the "*变更*" placeholder in the
                    // version number. The flag is then cleared so that the next save is an
                    // ordinary modify.
                    _BLL.DataBindRow[tb_Business.VerNo] = Result.Tag;
                    _BLL.OnChangeVersion = false;
                }

                // The saved values are copied into the summary grid row, and the header editors
                // are rebound to the business object's binder.
                this.UpdateSummaryRow(_BLL.DataBindRow);
                // 设置SummaryEditor的绑定
                this.DoBindingSummaryEditor(_BLL.DataBinder);

                //浏览新增的记录
                if (_UpdateType == UpdateType.Add)
                    gvSummary.MoveLast();

                // 提用父窗体保存按钮动作
                base.DoSave(sender);

                // `base.DoSave` and this message run only when the save succeeded. A failure just
                // shows a warning.
                Msg.ShowInformation("保存成功!");
            }
            else
                Msg.Warning("保存失败!");
        }
        #endregion
        /// <summary>
        /// Adds nothing to the base undo behaviour.
        /// </summary>
        public override void DoUNDO(IButtonInfo sender)
        {
            base.DoUNDO(sender);
        }

        #region ====按钮处理[打印预览/打印/审核/中止/变更]======
        /// <summary>
        /// After a version change succeeds, the version field shows the "*变更*" placeholder until
        /// the next save replaces it. The approval date and user are cleared so the new version
        /// starts unapproved.
        /// </summary>
        public override void DoChangeVersion(IButtonInfo button)
        {
            base.DoChangeVersion(button);
            if (!button.ErrorOccurred)
            {
                this.SetEditorBindingValue(txtVerNo, "*变更*");
                this.SetEditorBindingValue(txtAppDate, DBNull.Value);
                this.SetEditorBindingValue(txtAppUser, DBNull.Value);
            }
        }
        #endregion
        /// <summary>
        /// Requires a focused summary row, then opens the modify-log child form keyed by this
        /// form's `Name`.
        /// </summary>
        public override void DoShowModifyHistory(IButtonInfo button)
        {
            AssertFocusedRow();
            Form frmLog = MdiTools.OpenChildForm(MdiParent as IMdiForm, typeof(frmModifyLog));
            (frmLog as frmModifyLog).ShowModifyLog(this.Name);
        }

        /// <summary>
        /// Opens the version-history child form for the focused document's key and this form's
        /// runtime type.
        /// </summary>
        public override void DoShowVersionHistory(IButtonInfo button)
        {
            AssertFocusedRow();
            Form frmLog = MdiTools.OpenChildForm(MdiParent as IMdiForm, typeof(frmBusinessLog));
            (frmLog as frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL, base.GetSummaryFieldValue(tb_Business.__KeyName), base.GetType());
        }
        #region 控制Detail 网格的编辑状态
        /// <summary>
        /// 按钮状态改变，包括进入编辑、增加状态，放弃编辑、增加状态，更正操作。
        /// </summary>
        /// <param name="currentState">当前按钮状态</param>
        protected override void ButtonStateChanged(UpdateType currentState)
        {
            // 设置除表头、表尾外的其他控件的可用性
            this.SetDetailEditorsAccessable(panelDetailPage, this.DataChanged);
            // 设置网格上自定义按钮（增加一行、删除一行）的可用性
            base.SetGridCustomButtonAccessable(gcDetail, this.DataChanged);
            // Both grids get the same treatment, so the receive-note rows can be added or removed
            // only while data is being changed.
            base.SetGridCustomButtonAccessable(gcReceiveNote, this.DataChanged);
            // 设置明细网格的编辑性
            gvDetail.OptionsBehavior.Editable = this.DataChanged;
            // Cells in either grid are editable only while the form is in a data-changing state.
            gvReceiveNote.OptionsBehavior.Editable = this.DataChanged;
            // 设置summary网格中特殊控件的状态
            this.txtSONO.Properties.ReadOnly = true;
            this.txtVerNo.Enabled = false;
            this.txtAppDate.Enabled = false;
            this.txtAppUser.Enabled = false;
            this.txtAmount.Enabled = false;
        }

        /// <summary>
        /// Passes authority checks straight to the base form, but keeps the method overridable
        /// here.
        /// </summary>
        public override bool ButtonAuthorized(int authorityValue)
        {
            return base.ButtonAuthorized(authorityValue);
        }

        #endregion
        #region 网格后面的按钮可用性
        /// <summary>
        /// After the base handling, the detail grid's custom buttons are set again from the same
        /// value. The receive-note grid is left to `ButtonStateChanged`.
        /// </summary>
        protected override void SetDetailEditorsAccessable(Control panel, bool value)
        {
            base.SetDetailEditorsAccessable(panel, value);
            // 设置网格上自定义按钮（增加一行、删除一行）的可用性
            base.SetGridCustomButtonAccessable(gcDetail, value);
        }
        #endregion
        /// <summary>
        /// Resets the lookup filter to the newly focused line's goods code, using the same quote
        /// doubling as `OnStockCode_Validating`.
        /// </summary>
        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
        }
        protected override void SetViewMode()
        {
            base.SetViewMode();
            // The attachment control follows the form into view mode.
            this.ucAttachment1.SetViewMode();
        }

        protected override void SetEditMode()
        {
            base.SetEditMode();
            this.ucAttachment1.SetEditMode();
            // The creator field stays disabled even in edit mode.
            this.txtCreatedBy.Enabled = false;
        }

        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the column captioned "打印" only toggles that row's print flag. Any
            // value other than "打印", including an empty one, becomes "打印".
            if (this.gvSummary.FocusedColumn.Caption == "打印")
            {
                if (Convert.ToString(this.gvSummary.GetRowCellValue(this.gvSummary.FocusedRowHandle, this.colDPrint)) == "打印")
                {
                    this.gvSummary.SetFocusedRowCellValue(this.colDPrint, "不打印");
                }
                else if (Convert.ToString(this.gvSummary.GetRowCellValue(this.gvSummary.FocusedRowHandle, this.colDPrint)) != "打印")
                {
                    this.gvSummary.SetFocusedRowCellValue(this.colDPrint, "打印");
                }
            }
            else{
                try
                {
                    // Nothing happens without a loaded configuration or with an empty summary
                    // grid.
                    if (SystemConfig.CurrentConfig == null) return;
                    if (this.HasData() == false) return;
                    IButtonInfo button = _buttons.GetButtonByName("btnEdit");
                    // When configured for edit-on-double-click, editing starts only if the user
                    // holds edit authority. Otherwise the double-click does nothing.
                    if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                    {
                        if (this.ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
                        {
                            this.DoEdit(button);
                            return;
                        }
                    }
                    else
                    {
                        // In view mode the document opens read-only, and the detail editors are
                        // disabled explicitly.
                        this.DoViewContent(button);
                        this.SetDetailEditorsAccessable(this._DetailGroupControl, false);
                    }
                }
                catch { }
            }
        }
    }
}
