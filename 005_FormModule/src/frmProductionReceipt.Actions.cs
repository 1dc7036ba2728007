/*
 * Runs one business document form: a header record, a goods detail grid (gvDetail), a receive-note
 * grid (gvReceiveNote) and attachments, all kept in the DataSet _BLL.CurrentBusiness.
 * InitializeForm creates the bllBusiness, and the base preparation runs after it. DoAdd and DoEdit
 * pad both grids with blank rows. Edits to price or quantity recompute the row amount and then the
 * header total. DoSave removes the blank rows, validates, saves through _BLL, then stamps
 * attachments with the returned document number and refreshes the summary list. _UpdateType (Add
 * or Modify) and _BLL.OnChangeVersion decide what DoSave does after a successful save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Library;
using Core.Interfaces;
using Models;
using Common;
using Business;
using Core;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid;

namespace FormModule
{
    public partial class frmProductionReceipt : frmBaseBusinessForm
    {
        public frmProductionReceipt()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The controls already exist here because the constructor ran InitializeComponent, so
        /// InitializeForm can hand gvSummary and panelDetailPage to the base.
        /// </summary>
        private void frmSO_Load(object sender, EventArgs e)
        {
            
            InitializeForm();
        }

        /// <summary>
        /// The form's business object (成品入库 documents in tb_Business), its summary list and its
        /// detail panel, then the common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            // The BLL is built from this.Name, the same name DoShowModifyHistory later passes to
            // frmModifyLog.
            _BLL = new bllBusiness(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            base.InitializeForm();
        }

        /// <summary>
        /// 判断指定列是否为表格中最后一个可编辑列
        /// </summary>
        private static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            // Scans the visible columns from the right and skips the read-only ones. The first
            // editable column found decides the result: true only if it is the focused one.
            // Example: columns [A editable, B editable, C read-only] with B focused (index 1). C
            // is skipped, B matches, so the result is true. If no column is editable the result is
            // true. A focused column that is not visible gives index -1, so the result is false.
            int focusedIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                GridColumn column;
                column = view.VisibleColumns[i];
                if (!column.OptionsColumn.AllowEdit)
                {
                    continue;
                }

                if (focusedIndex != i)
                {
                    return false;
                }
                return true;
            }

            return true;
        }

        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A double-click on the column captioned "打印" toggles that row's print cell. "打印" becomes
        /// "不打印", and any other value, including empty, becomes "打印". A double-click on any other
        /// column opens the focused document.
        /// </summary>
        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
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
                // Any exception while opening the document is swallowed, so the form stays as it
                // was and shows no message.
                try
                {
                    //当双击汇总表格时
                    if (SystemConfig.CurrentConfig == null)
                        return;
                    
                    if (!HasData())
                        return;
                  
                    // The same btnEdit button info is passed to DoEdit and to DoViewContent.
                    IButtonInfo button = this._buttons.GetButtonByName("btnEdit");
                    //进入编辑状态
                    if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                    {
                        // Without BUTTON_EDIT authority, a double-click in edit-on-double-click
                        // mode does nothing.
                        if (this.ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
                        {
                            this.DoEdit(button);
                        }
                    }
                    //进入查看状态
                    else
                    {
                        this.DoViewContent(button);
                        // In view mode, the detail editors are locked after the content is shown.
                        SetDetailEditorsAccessable(this._DetailGroupControl, false);
                    }
                }
                catch { }
            }
        }


        #region 覆盖设置编辑状态

        protected override void SetViewMode()
        {
            base.SetViewMode();
            // The attachment control follows the form into view mode, and SetEditMode below does
            // the same for edit mode.
            this.ucAttachment1.SetViewMode();
            
        }

        protected override void SetEditMode()
        {
            base.SetEditMode();
            this.ucAttachment1.SetEditMode();
            // Disabled after base.SetEditMode, so this setting is the one that remains while
            // editing.
            this.txtCreatedBy.Enabled = false;
        }

        #endregion


        protected override void gvDetailFocusedRowChanged()
        {
            // The filter keeps 货号 equal to the focused row's GoodsID or the fixed code Goods02.
            // Single quotes are doubled, so O'K becomes O''K inside the SQL literal. A null or
            // DBNull cell becomes an empty string.
            base.gvDetailFocusedRowChanged();
            //货品过滤
            this.gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";

        }

        private void OnStockCode_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
        }

        /// <summary>
        /// Runs only while adding or editing, and only for non-empty text. The emptiness check uses
        /// the untrimmed text, so text made only of spaces is trimmed to "" and still looked up. An
        /// unknown code sets e.Cancel, which keeps focus in the editor, and shows a warning.
        /// </summary>
        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            //当处在新增或修改状态时
            if (this.IsAddOrEditMode == false)
                return;

            if (string.IsNullOrEmpty((sender as ButtonEdit).Text) == true)
                return;

            string strItem = (sender as ButtonEdit).Text.Trim();

            // If the lookup returns several rows, only the first one is used.
            DataTable table = new bllProduct().GetDataByKey(strItem);
            if (table.Rows.Count > 0)
            {

                this.SearchStockCallBack(table.Rows[0]);

                // The filter is rebuilt here the same way as in gvDetailFocusedRowChanged, because
                // the focused row's GoodsID has just been replaced.
                this.gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";

            }
            else
            {
                e.Cancel = true;
                Msg.Warning("货品编号不存在！");
            }
        }

        /// <summary>
        /// 搜索存货档案返回的方法
        /// </summary>
        /// <param item="resultRow"></param>
        private void SearchStockCallBack(DataRow resultRow)
        {
            // A null row leaves the detail row unchanged.
            if (resultRow == null)
                return;
            //更新表数据

            int rowHandle = this.gvDetail.FocusedRowHandle;
            // Copies the goods fields into the focused detail row. Each time a code is validated,
            // the quantity is reset to 1, replacing any earlier quantity.
            this.gvDetail.SetRowCellValue(rowHandle, colD_StockCode, ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            this.gvDetail.SetRowCellValue(rowHandle, colD_StockName, ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));          
            this.gvDetail.SetRowCellValue(rowHandle, colD_Standard, ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            this.gvDetail.SetRowCellValue(rowHandle, ColD_Color, ConvertEx.ToString(resultRow[tb_Goods.Color]));
            this.gvDetail.SetRowCellValue(rowHandle, ColD_Unit, ConvertEx.ToString(resultRow[tb_Goods.Unit]));
            this.gvDetail.SetRowCellValue(rowHandle, colD_Qty, 1);//默认数为1
            // Commits the cell edits to the underlying DataRow, which is what UpdateDetailAmount
            // reads.
            this.gvDetail.UpdateCurrentRow();
            
        }

        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Only price and quantity changes recalculate. The row amount is updated before the
            // header total, because the total is built from the amount columns' summaries.
            if (e.Column != colD_Price && e.Column != colD_Qty)
                return;
            //更新金额
            UpdateDetailAmount();
            //更新总计字段
            UpdateTotalAmount();
        }
        //计算总计金额
        private void UpdateTotalAmount()
        {
            // Total = (summary of colD_Amount + summary of colD_Amount1) × txtProfit × txtRate.
            // Example: summaries 100 and 50, profit 1.2, rate 1 give 180. DoAdd sets both factors
            // to "1", so a new document starts with the plain sum.
            decimal amount = (ConvertEx.ToDecimal(colD_Amount.SummaryItem.SummaryValue) + ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue))
            * ConvertEx.ToDecimal(this.txtProfit.Text) * ConvertEx.ToDecimal(txtRate.Text);
            SetEditorBindingValue(txtAmount, amount);
        }
        //计算单行金额
        private void UpdateDetailAmount()
        {
            // Price and quantity are read from the focused DataRow, not from the grid cells. The
            // product is rounded to 2 decimals with banker's rounding: 0.125 × 1 gives 0.12, while
            // 0.135 × 1 gives 0.14.
            decimal price = ConvertEx.ToDecimal(this.gvDetail.GetDataRow(this.gvDetail.FocusedRowHandle)[tb_BusinessDetail.Price]);
            decimal qty = ConvertEx.ToDecimal(this.gvDetail.GetDataRow(this.gvDetail.FocusedRowHandle)[tb_BusinessDetail.Qty]);
            decimal amount = Math.Round(price * qty, 2, MidpointRounding.ToEven);
            gvDetail.SetFocusedRowCellValue(colD_Amount, amount);
            this.gvDetail.UpdateCurrentRow();
        }

        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
            // Only the Amount column of the summary row is reset.
            summaryRow[tb_Business.Amount] = 0;
        }

        //新增时生成货品一行
        public override void DoAdd(IButtonInfo sender)
        {
            base.DoAdd(sender);

            // Defaults for a new document: IsAddStock "1", and rate and profit "1". The last two
            // make the header total equal the plain sum of amounts.
            SetEditorBindingValue(txtIsAddStock, "1");//新增生成存货
            SetEditorBindingValue(txtRate, "1");//汇率默认
            SetEditorBindingValue(txtProfit, "1");//利润率默认
            txtConnectedID.Enabled = false;

            string b = "";
            // The warehouse comes from the key 当前部门 in section LoginWindow of Config.ini beside
            // the executable. If the file is missing, the warehouse is left empty.
            string sIniPath = System.Windows.Forms.Application.StartupPath + "\\Config.ini";
            if (System.IO.File.Exists(sIniPath))
            {
                IniFile ini = new IniFile(sIniPath);
                ini.IniReadValue("LoginWindow", "当前部门");
                b = ini.IniReadValue("LoginWindow", "当前部门");
            }
            SetEditorBindingValue(txtWarehouseID, b);

            // Ten blank detail rows and six blank receive-note rows are appended, each with its
            // own queue value. DoSave removes any that stay without a goods ID or receive user.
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


            // Appending leaves focus on each grid's last row, so focus is moved back to the top.
            gvReceiveNote.FocusedRowHandle = 0;
            this.gvDetail.FocusedRowHandle = 0;

        }
       //修改时生成货品一行
        public override void DoEdit(IButtonInfo sender)
        {
            base.DoEdit(sender);

            // The connected document ID cannot be changed while editing.
            txtConnectedID.Enabled = false;//修改生成，进销单无法修改

            // The same sixteen blank rows are added after the rows already loaded. Blank ones are
            // removed again by DoSave.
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
            this.gvDetail.FocusedRowHandle = 0;

        }
        
        //保存存盘
        public override void DoSave(IButtonInfo sender)
        {
            // The pending editor value is committed first, and the total is recomputed, so the
            // saved Amount matches the current rows.
            this.UpdateLastControl();
            this.UpdateTotalAmount();

            if (this.ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Business.__TableName]) == false)
                return;

            //删除空行
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
            {
                // Deleted rows are skipped, because reading a field of a deleted DataRow throws.
                // Rows.Remove takes an empty row out of the table, and i-- re-checks the row that
                // shifted into its place. Example: rows [A, "", "", B] lose both blanks and keep A
                // and B.
                DataRow detailRow = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
                //跳过被删除的行
                if (detailRow.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                if (ConvertEx.ToString(detailRow[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Remove(detailRow);
                    i--;
                }
            }

            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Count; i++)
            {
                // Receive-note rows are kept only if they have a ReceiveUser.
                DataRow detailRow = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows[i];
                //跳过被删除的行
                if (detailRow.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                if (ConvertEx.ToString(detailRow[tb_BusinessReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Remove(detailRow);
                    i--;
                }
            }

            // Both validations run only after the blank rows are gone.
            if (this.ValidatingDetailData(this._BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName]) == false)
                return;
            if (this.ValidatingDetailData1(this._BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName]) == false)
                return;

            // On a change (Modify), a log is written before saving, unless the BLL's
            // OnChangeVersion is already set.
            if (this._UpdateType == UpdateType.Modify && !this._BLL.OnChangeVersion)
                this._BLL.WriteLog();

            // The save data is built for the current update type. The result supplies Success, the
            // DocNo and a Tag.
            DataSet saveData = this._BLL.CreateSaveData(this._BLL.CurrentBusiness, this._UpdateType);
            SaveResult result = this._BLL.Save(saveData);
            if (result.Success)
            {
                // Attachments are stamped with the DocNo returned by the save. For a new document
                // this is the first point where a number exists, which is why
                // ucAttachment1_OnPostAttachmentData returns early in Add mode.
                PostAttachFiles(this.ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);
                if (this._UpdateType == UpdateType.Add)
                    this._BLL.DataBindRow[tb_Business.__KeyName] = result.DocNo;
                if (this._UpdateType == UpdateType.Modify)
                    this._BLL.NotifyUser();
                if (this._BLL.OnChangeVersion)
                {
                    // After a version change, VerNo takes result.Tag and the flag is cleared, so
                    // the next Modify save writes a log again.
                    this._BLL.DataBindRow[tb_Business.VerNo] = result.Tag;
                    this._BLL.OnChangeVersion = false;
                }

                // The summary row is refreshed and the header editors rebound. A newly added
                // document is then selected as the last summary row.
                UpdateSummaryRow(this._BLL.DataBindRow);
               
                this.DoBindingSummaryEditor(this._BLL.DataBinder);

                if (this._UpdateType == UpdateType.Add)
                    this.gvSummary.MoveLast();

                // The base save runs only after a successful save and its updates. A failed save
                // shows only a warning.
                base.DoSave(sender);

                Msg.ShowInformation("保存成功!");
            }
            else
                Msg.Warning("保存失败!");
        }

      
        //取消操作
        public override void DoUNDO(IButtonInfo sender)
        {
            base.DoUNDO(sender);
        }

        //变更
        public override void DoChangeVersion(IButtonInfo button)
        {
            base.DoChangeVersion(button);
            // On success, the version field is marked "*变更*" and the approval date and approval
            // user are cleared.
            if (!button.ErrorOccurred)
            {
                //启用修改
                this.SetEditorBindingValue(txtVerNo, "*变更*");
                this.SetEditorBindingValue(txtAppDate, DBNull.Value);
                this.SetEditorBindingValue(txtAppUser, DBNull.Value);
            }
        }

        //查看变更版本
        public override void DoShowModifyHistory(IButtonInfo button)
        {
            // Needs a focused row. Opens frmModifyLog as a child of the MDI parent with this
            // form's name.
            this.AssertFocusedRow();
            Form form = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmModifyLog));
            (form as frmModifyLog).ShowModifyLog(this.Name);
        }

       //查看单据版本
        public override void DoShowVersionHistory(IButtonInfo button)
        {
            // Passes the BLL as IBusinessLogBLL, the focused summary key and this form's type to
            // frmBusinessLog.
            this.AssertFocusedRow();
            Form form = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmBusinessLog));
            (form as frmBusinessLog).ShowBusinessLog(this._BLL as IBusinessLogBLL, this.GetSummaryFieldValue(tb_Business.__KeyName), this.GetType());
        }

        //状态签发改变
        protected override void ButtonStateChanged(UpdateType currentState)
        {
            // The detail editors, both grids' custom buttons and both grids' cells are editable
            // only while DataChanged is true.
            SetDetailEditorsAccessable(this.panelDetailPage, this.DataChanged);
            this.SetGridCustomButtonAccessable(this.gcDetail, this.DataChanged);
            this.SetGridCustomButtonAccessable(this.gcReceiveNote, this.DataChanged);

            this.gvDetail.OptionsBehavior.Editable = this.DataChanged;
            this.gvReceiveNote.OptionsBehavior.Editable = this.DataChanged;

            // These fields stay read-only or disabled in every state. Amount is only ever set by
            // UpdateTotalAmount.
            this.txtSONO.Properties.ReadOnly = true;
            //不可用
            txtVerNo.Enabled = false;
            txtAppDate.Enabled = false;
            txtAppUser.Enabled = false;
            txtAmount.Enabled = false;

        }

        public override bool ButtonAuthorized(int authorityValue)
        {
            //不操作权限控制
            return base.ButtonAuthorized(authorityValue);
        }

        protected override void SetDetailEditorsAccessable(Control panel, bool value)
        {
            // Also toggles gcDetail's custom grid buttons. ButtonStateChanged handles
            // gcReceiveNote itself.
            base.SetDetailEditorsAccessable(panel, value);

            this.SetGridCustomButtonAccessable(this.gcDetail, value);
        }

        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            // With a null source, no header editor is rebound.
            if (dataSource == null) return;

            DataBinder.BindingTextEdit(this.txtHappenDay, dataSource, tb_Business.HappenDay);
            DataBinder.BindingTextEdit(this.txtAmount, dataSource, tb_Business.Amount);          
            DataBinder.BindingTextEdit(this.txtAppDate, dataSource, tb_Business.AppDate);
            DataBinder.BindingTextEdit(this.txtAppUser, dataSource, tb_Business.AppUser);
            DataBinder.BindingTextEdit(this.txtCreatedBy, dataSource, tb_Business.CreatedBy);
            DataBinder.BindingTextEdit(this.txtCreationDate, dataSource, tb_Business.CreationDate);
            DataBinder.BindingTextEdit(this.txtCustomer, dataSource, tb_Business.CustomerID);
            DataBinder.BindingTextEdit(txtContractID, dataSource, tb_Business.ContractID);
            DataBinder.BindingTextEdit(this.txtConnectedID, dataSource, tb_Business.ConnectedID);
            DataBinder.BindingTextEdit(this.txtSONO, dataSource, tb_Business.OrderID);
            DataBinder.BindingTextEdit(this.txtRemark, dataSource, tb_Business.Remark);
            DataBinder.BindingTextEdit(this.txtSalesman, dataSource, tb_Business.Salesman);
            DataBinder.BindingTextEdit(this.txtVerNo, dataSource, tb_Business.VerNo);
            DataBinder.BindingTextEdit(this.txtIsAddStock, dataSource, tb_Business.IsAddStock);

            DataBinder.BindingTextEdit(this.txtGoodsID, dataSource, tb_Business.GoodsID);
            DataBinder.BindingTextEdit(txtGoodsName, dataSource, tb_Business.GoodsName);
            DataBinder.BindingTextEdit(txtStandard, dataSource, tb_Business.Standard);
            
            DataBinder.BindingTextEdit(this.txtProfit, dataSource, tb_Business.Profit);
            DataBinder.BindingTextEdit(this.txtRate, dataSource, tb_Business.Rate);
            DataBinder.BindingTextEdit(this.txtWarehouseID, dataSource, tb_Business.WarehouseID);
            
        }

        //创建一条新明细
        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {
            // buttonIndex 0 appends a row, and 1 inserts one at the focused handle. Any other
            // value builds the row and sets its queue but never adds it.
            if (buttonIndex == 0)
                this.gvDetail.MoveLast();
            // In an empty grid there is no row to insert before, so an insert request becomes an
            // append.
            if (gridView.RowCount == 0)
                buttonIndex = 0;
            if (gridView == this.gvDetail)
            {
                DataRow row = this._BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].NewRow();

                // The queue value is generated from the values already in colD_Queue, before the
                // new row is added.
                string ID = new GenerateSortID().Generate(gvDetail, colD_Queue);
                row[tb_BusinessDetail.Queue] = ID;
                if (buttonIndex == 0)
                {
                    this._BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Add(row);
                    this.gcDetail.RefreshDataSource();
                    // After the append and the data source refresh, the new row, which is the last
                    // one, gets focus.
                    this.gvDetail.FocusedRowHandle = this.gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    this._BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.InsertAt(row, this.gvDetail.FocusedRowHandle);
                    this.gvDetail.FocusedRowHandle = this.gvDetail.FocusedRowHandle - 1;
                }

                // Focus goes to the first visible column so typing starts at the row's first cell.
                this.gvDetail.FocusedColumn = this.gvDetail.VisibleColumns[0];
            }
            if (gridView == this.gvReceiveNote)
            {
                // Same as the detail branch, but for the receive-note table and its colD_Queue1
                // column.
                DataRow row = this._BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].NewRow();

                string ID = new GenerateSortID().Generate(gvReceiveNote, colD_Queue1);
                row[tb_BusinessReceiveNote.Queue] = ID;
                if (buttonIndex == 0)
                {
                    this._BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Add(row);
                    this.gcReceiveNote.RefreshDataSource();
                    this.gvReceiveNote.FocusedRowHandle = this.gvReceiveNote.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    this._BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.InsertAt(row, this.gvReceiveNote.FocusedRowHandle);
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
            // Stops at the first non-deleted row with an empty GoodsID, focuses its goods code
            // cell and warns. n counts only non-deleted rows and is used as that row's handle.
            int n = 0;
            foreach (DataRow drDetail in detail.Rows)
            {
                if (drDetail.RowState == DataRowState.Deleted)
                    continue;
                if (ConvertEx.ToString(drDetail[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    this.gcDetail.Focus();
                    this.gvDetail.FocusedRowHandle = n;
                    this.gvDetail.FocusedColumn = this.colD_StockCode;
                    Msg.Warning("货品编号不能为空!");
                    return false;
                }
                n++;
            }
            
            return true;
        }

        protected override bool DoSearchSummary()
        {
            // Searches by document number range and date range. The summary page is shown even
            // when nothing is found, and the result is true only when rows came back.
            DataTable dataTulSource = (_BLL as bllBusiness).GetSummaryByParam(this.txt_DocNoFrom.Text, this.txt_DocNoTo.Text,
                this.txt_DocDateFrom.DateTime, this.txt_DocDateTo.DateTime);
            this.DoBindingSummaryGrid(dataTulSource);
            this.ShowSummaryPage(true);
            return (dataTulSource != null && dataTulSource.Rows.Count > 0);
        }

        protected override void DoBindingDetailGrid(DataSet dataSource)
        {

            // The data source is cleared before each assignment, so each grid is bound afresh to
            // the table from the new DataSet.
            this.gcDetail.DataSource = null;
            this.gcDetail.DataSource = dataSource.Tables[tb_BusinessDetail.__TableName];

            // The attachment control is switched to this DataSet's attach-file table, which DoSave
            // later passes to PostAttachFiles.
            DataTable table = dataSource.Tables[tb_AttachFile.__TableName];
            //附件数据源切换
            this.ucAttachment1.StorateStrategy.AttachmentStorage = table;
            this.ucAttachment1.DoBindDataSource();

             this.gcReceiveNote.DataSource = null;
            this.gcReceiveNote.DataSource = dataSource.Tables[tb_BusinessReceiveNote.__TableName];

        }

        private bool ValidatingDetailData1(DataTable detail)
        {
            return true;
        }

        //附件处理，发生数据保存时触发
        private void ucAttachment1_OnPostAttachmentData(object data)
        {
            // Needs a focused row. In Add mode nothing is posted yet, because the document has no
            // number until DoSave posts the attachments itself.
            this.AssertFocusedRow();
            if (this._UpdateType == UpdateType.Add) return;
            string docNo = this.GetSummaryFieldValue(tb_Business.__KeyName);
            //补足GRID中的隐含列
            this.PostAttachFiles(data as DataTable, docNo);
        }

        private void PostAttachFiles(DataTable files, string docNo)
        {
            // With an empty document number nothing is written.
            if (docNo == string.Empty) return;

            foreach (DataRow row in files.Rows)
            {
                // Only newly added attachment rows get the document ID.
                if (row.RowState != DataRowState.Added)
                    continue;
                row[tb_AttachFile.DocID] = docNo;
            }

            // After the table is saved, AcceptChanges marks its rows unchanged, so later calls do
            // not stamp them again.
            this._BLL.SaveAttachedFile(files);
            files.AcceptChanges();
        }
    }
}
