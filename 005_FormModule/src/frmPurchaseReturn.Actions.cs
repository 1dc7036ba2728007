/*
 * Edits purchase-return documents: a summary grid lists the documents, and a detail page shows
 * header editors plus two line grids, gvDetail for goods and gvReceiveNote for receive notes. All
 * of these read and write the tables of _BLL.CurrentBusiness. DoAdd and DoEdit call their base
 * first and then pad both grids with blank lines through CreateOneDetail. Editing a price or
 * quantity recomputes the line amount and then the header total. DoSave drops the unfilled lines,
 * validates what remains, saves through the BLL and writes the returned number, version and
 * attachments back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Library;
using Core.Interfaces;
using Common;
using Business;
using Models;
using System.IO;
using Server.DataAccess;


namespace FormModule
{
    public partial class frmPurchaseReturn : frmBaseBusinessForm
    {
        private System.ComponentModel.IContainer components = null;
        grproLib.GridppReport Report = new grproLib.GridppReportClass();

        public frmPurchaseReturn()
        {
            InitializeComponent();


        }

        /// <summary>
        /// Load handler; all setup happens in InitializeForm.
        /// </summary>
        private void frmSO_Load(object sender, EventArgs e)
        {
            this.InitializeForm();
        }

        /// <summary>
        /// The form's business object (采购退货 documents in tb_Business), its summary list and its
        /// detail panel, then the common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            // The BLL is keyed by the form's Name. It and the view references are assigned before
            // base.InitializeForm, which runs last.
            _BLL = new bllBusiness(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            base.InitializeForm();
        }



        /// <summary>
        /// Scans visible columns from the right and stops at the first editable one; the result is
        /// true only if that column is the focused one. Example: columns [A editable, B editable, C
        /// read-only] with B focused: C is skipped, B matches index 1, so true; with A focused,
        /// false. When no column is editable the loop ends and true is returned.
        /// </summary>
        private static bool IsLastEditableColumn(DevExpress.XtraGrid.Views.Grid.GridView view,
            DevExpress.XtraGrid.Columns.GridColumn focusedColumn)
        {
            int focusedColumnIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                DevExpress.XtraGrid.Columns.GridColumn column = view.VisibleColumns[i];
                if (!column.OptionsColumn.AllowEdit)
                    continue;
                if (focusedColumnIndex == i)
                    return true;
                return false;
            }
            return true;
        }

        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {

        }


        
        /// <summary>
        /// A double-click on the 打印 (print) column toggles that row's flag. On any other column it
        /// opens the focused document, in edit or view mode depending on the configuration. Any
        /// exception in that path is swallowed, so a failed open leaves the form as it was.
        /// </summary>
        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            if (this.gvSummary.FocusedColumn.Caption == "打印")
            {
                // Convert.ToString turns a null or DBNull cell into an empty string, so an empty
                // flag lands in the second branch and becomes 打印.
                if (Convert.ToString(this.gvSummary.GetRowCellValue(this.gvSummary.FocusedRowHandle, colPrint)) == "打印")
                {
                    this.gvSummary.SetFocusedRowCellValue(colPrint, "不打印");
                }
                else if (Convert.ToString(this.gvSummary.GetRowCellValue(this.gvSummary.FocusedRowHandle, colPrint)) != "打印")
                {
                    this.gvSummary.SetFocusedRowCellValue(colPrint, "打印");
                }
            }
            else
            {
                try
                {
                    // Without a loaded configuration the double-click does nothing.
                    if (SystemConfig.CurrentConfig == null)
                        return;

                    if (!this.HasData()) return;
                    IButtonInfo btnEditcorder = _buttons.GetButtonByName("btnEdit");
                    if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                    {
                        // Without edit authority nothing opens; there is no fallback to view mode
                        // here.
                        if (ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
                        {
                            DoEdit(btnEditcorder);
                        }
                    }                  
                    else
                    {
                        // View mode shows the document and then locks the editors of the base
                        // detail panel.
                        DoViewContent(btnEditcorder);                                                                       
                        SetDetailEditorsAccessable(base._DetailGroupControl,false);                          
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
            this.ucAttachment1.SetViewMode();
        }

        protected override void SetEditMode()
        {
            base.SetEditMode();
            this.ucAttachment1.SetEditMode();
            // The creator field stays disabled while editing, so the recorded creator can't be
            // changed from this form.
            this.txtCreatedBy.Enabled = false;


        }
        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            // Narrows the detail grid's SQL filter fragment to the focused row's GoodsID, or
            // 'Goods02'. Single quotes are doubled so the ID stays inside the literal: an ID of
            // O'K becomes O''K.
            gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
        }

        private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {


        }

        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            // The lookup runs only while adding or editing, and an empty code is accepted without
            // a search.
            if (!base.IsAddOrEditMode) return;

            if (string.IsNullOrEmpty((sender as DevExpress.XtraEditors.ButtonEdit).Text)) return;

            string strGoodsID = (sender as DevExpress.XtraEditors.ButtonEdit).Text.Trim();

            // Searches 成品档案 (finished goods) for the trimmed code, scoped to the warehouse text in
            // the header.
            DataTable dt = new dalProduct(Loginer.CurrentUser).SearchBy("成品档案", strGoodsID, txtWarehouseID.Text);

            if (dt.Rows.Count > 0)
            {

                // Only the first match is used when the search returns several rows.
                SearchStockCallBack(dt.Rows[0]);
                // Recomputed after the fill so the filter follows the row's GoodsID as it now
                // stands.
                gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";


            }
            else
            {
                // Cancelling keeps focus in the editor until a code that exists is entered; the
                // warning reads "goods code does not exist".
                e.Cancel = true;
                Msg.Warning("货品编号不存在！");
            }
        }
        /// <summary>
        /// Copies the goods fields into the focused detail row and sets Qty to 0, so a quantity
        /// typed for an earlier product isn't carried over. UpdateCurrentRow commits the cell
        /// values to the underlying DataRow. A null row changes nothing.
        /// </summary>
        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null) return;
            int rowIndex = gvDetail.FocusedRowHandle;
            gvDetail.SetRowCellValue(rowIndex, colD_StockCode, ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            gvDetail.SetRowCellValue(rowIndex, colD_StockName, ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
            gvDetail.SetRowCellValue(rowIndex, colD_Standard, ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            gvDetail.SetRowCellValue(rowIndex, ColD_Color, ConvertEx.ToString(resultRow[tb_Goods.Color]));
            gvDetail.SetRowCellValue(rowIndex, ColD_Unit, ConvertEx.ToString(resultRow[tb_Goods.Unit]));
            gvDetail.SetRowCellValue(rowIndex, colD_stknum, ConvertEx.ToDecimal(resultRow[tb_Goods.stknum]));
            gvDetail.SetRowCellValue(rowIndex, colD_Qty, 0);
            gvDetail.UpdateCurrentRow();
        }

        private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // Only price or quantity edits matter. The line amount is set first so the total,
            // built from the amount column summaries, sees the new value.
            if (e.Column == colD_Price || e.Column == colD_Qty)
            {
                UpdateDetailAmount();
                UpdateTotalAmount();

            }
        }

        private void OnCellChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {

        }
        private void UpdateTotalAmount()
        {

            // Total = (colD_Amount summary + colD_Amount1 summary) × Profit × Rate. Example:
            // summaries 100 and 20 with profit 1 and rate 0.5 give 60. DoAdd sets both factors to
            // 1, so a new document's total starts as the plain sum.
            decimal totalAmount = (ConvertEx.ToDecimal(colD_Amount.SummaryItem.SummaryValue) + ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue)) * ConvertEx.ToDecimal(txtProfit.Text) * ConvertEx.ToDecimal(txtRate.Text);
            this.SetEditorBindingValue(txtAmount, totalAmount);


        }
        private void UpdateDetailAmount()
        {
            // Reads price and quantity from the focused row's DataRow, which is the row whose cell
            // just changed.
            decimal price = ConvertEx.ToDecimal(this.gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Price]);
            decimal qty = ConvertEx.ToDecimal(this.gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Qty]);
            // Rounded to two decimals with Math.Round's default to-even rule: 3.333 × 3 = 9.999
            // gives 10.00, while 2.345 gives 2.34.
            decimal amount = Math.Round(price * qty, 2);
            this.gvDetail.SetFocusedRowCellValue(colD_Amount, amount);
            this.gvDetail.UpdateCurrentRow();
        }

        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
            // A reset summary row carries a zero amount.
            summaryRow[tb_Business.Amount] = 0;
        }


        public override void DoAdd(IButtonInfo sender)
        {
            base.DoAdd(sender);

            // New documents start with IsAddStock "-1", and Rate and Profit at 1 so the total
            // formula is neutral.
            this.SetEditorBindingValue(txtIsAddStock, "-1");
            this.SetEditorBindingValue(txtRate, "1");
            this.SetEditorBindingValue(txtProfit, "1");
            this.txtConnectedID.Enabled = false;
            // The default warehouse comes from Config.ini beside the executable, section
            // LoginWindow, key 当前部门 (current department). Without the file it stays empty.
            string warehouseconfigfile = Application.StartupPath + "\\Config.ini";
            string SearWarehouseName = "";
            if (System.IO.File.Exists(warehouseconfigfile))
            {
                Common.IniFile file = new Common.IniFile(warehouseconfigfile);
                file.IniReadValue("LoginWindow", "当前部门");
                SearWarehouseName = file.IniReadValue("LoginWindow", "当前部门");
            }
            this.SetEditorBindingValue(txtWarehouseID, SearWarehouseName);


            // Ten blank goods lines and six blank receive-note lines are added. DoSave removes
            // those still lacking a goods ID or a receiver.
            this.CreateOneDetail(gvDetail,0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvReceiveNote, 0);
            this.CreateOneDetail(gvReceiveNote, 0);
            this.CreateOneDetail(gvReceiveNote, 0);
            this.CreateOneDetail(gvReceiveNote, 0);
            this.CreateOneDetail(gvReceiveNote, 0);
            this.CreateOneDetail(gvReceiveNote, 0);
            // CreateOneDetail leaves focus on the last line it added, so both grids are moved back
            // to their first row.
            this.gvReceiveNote.FocusedRowHandle = 0;
            this.gvDetail.FocusedRowHandle=0;
        }

        public override void DoEdit(IButtonInfo sender)
        {
            // Editing appends the same ten and six blank lines after the document's existing
            // lines; unfilled ones are dropped on save.
            base.DoEdit(sender);
            this.txtConnectedID.Enabled = false;
            this.CreateOneDetail(gvDetail,0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvDetail, 0);
            this.CreateOneDetail(gvReceiveNote, 0);
            this.CreateOneDetail(gvReceiveNote, 0);
            this.CreateOneDetail(gvReceiveNote, 0);
            this.CreateOneDetail(gvReceiveNote, 0);
            this.CreateOneDetail(gvReceiveNote, 0);
            this.CreateOneDetail(gvReceiveNote, 0);
            this.gvReceiveNote.FocusedRowHandle =0;
            this.gvDetail.FocusedRowHandle=0;
            
        }

        public override void DoSave(IButtonInfo sender)
        {
            // Commits the editor still holding focus before anything is read, so the total below
            // uses its value.
            base.UpdateLastControl();
            UpdateTotalAmount();

            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Business.__TableName])) return;
            int i = 0;
            // Rows.Remove shifts later rows down, so i-- re-checks the slot. Example: [A, blank,
            // C]: at i=1 the blank goes, i drops to 0 and then steps to 1, which is now C. Deleted
            // rows are skipped because reading their fields throws.
            for (i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
            {
                System.Data.DataRow temprow = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
                if (temprow.RowState == DataRowState.Deleted) continue;

                if (ConvertEx.ToString(temprow[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Remove(temprow);
                    i--;
                }
            }
            // Same pass for receive notes, keyed on ReceiveUser.
            for (i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Count; i++)
            {
                System.Data.DataRow temprow = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows[i];
                if (temprow.RowState == DataRowState.Deleted) continue;

                if (ConvertEx.ToString(temprow[tb_BusinessReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Remove(temprow);
                    i--;
                }
            }

            // Validation runs only after the blank lines are gone, and either failure ends the
            // save before anything is written.
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName])) return;
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName])) return;

            // A version change is not logged as an ordinary modification.
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion)
                _BLL.WriteLog(); //在修改的情况下写日志

            DataSet dataToSave = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
            Common.SaveResult ret = _BLL.Save(dataToSave); 
            if (ret.Success)
            {
                // Attachments are posted only after a successful save, against the returned DocNo;
                // for a new document that number exists only now.
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, ret.DocNo);
                // A new document gets its generated number written into the bound row's key.
                if (_UpdateType == UpdateType.Add) _BLL.DataBindRow[tb_Business.__KeyName] = ret.DocNo;
                if (_UpdateType == UpdateType.Modify) _BLL.NotifyUser();

                //回写新版本信息
                if (_BLL.OnChangeVersion)
                {
                    // The returned Tag becomes the version number. Clearing the flag makes the
                    // next save an ordinary modification.
                    _BLL.DataBindRow[tb_Business.VerNo] = ret.Tag;
                    _BLL.OnChangeVersion = false;
                }
                this.UpdateSummaryRow(_BLL.DataBindRow);//全部写入DataTable
                this.DoBindingSummaryEditor(_BLL.DataBinder);
                // After an add, the summary grid moves to its last row.
                if (_UpdateType == UpdateType.Add) this.gvSummary.MoveLast();
                // The base save step and the success message run only when the save succeeded and
                // the write-back is done.
                base.DoSave(sender);
                Common.Msg.ShowInformation("保存成功!");
            }
            else
                Common.Msg.Warning("保存失败!");
        }

        public override void DoUNDO(IButtonInfo sender)
        {
            base.DoUNDO(sender);
        }

        public override void DoChangeVersion(IButtonInfo button)
        {
            base.DoChangeVersion(button);
            // When the base step reports no error, the version shows the *变更* (changed) marker and
            // approval date and user are cleared, so the new version carries no approval.
            if (!button.ErrorOccurred)
            {
                SetEditorBindingValue(txtVerNo, "*变更*");
                SetEditorBindingValue(txtAppDate, DBNull.Value);
                SetEditorBindingValue(txtAppUser, DBNull.Value);

            }
        }

        public override void DoShowModifyHistory(IButtonInfo button)
        {
            // Requires a focused document, then opens the modification log for this form's Name.
            base.AssertFocusedRow();
            Form frmXD = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmModifyLog));
            (frmXD as frmModifyLog).ShowModifyLog(this.Name);
        }

        public override void DoShowVersionHistory(IButtonInfo button)
        {
            base.AssertFocusedRow();
            // The history is looked up through the BLL as IBusinessLogBLL, using the focused
            // document's key.
            Form frmXD = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmBusinessLog));
            (frmXD as frmBusinessLog).ShowBusinessLog(this._BLL as IBusinessLogBLL, base.GetSummaryFieldValue(tb_Business.__KeyName), base.GetType());
        }

        protected override void ButtonStateChanged(UpdateType currentState)
        {
            // Grid editing and custom buttons follow DataChanged. The order number is always
            // read-only, and version, approval fields and amount are always disabled because code
            // sets them: save and version change write version and approval, and UpdateTotalAmount
            // writes the amount.
            SetDetailEditorsAccessable(panelDetailPage, base.DataChanged); //明细也允许编辑
            this.SetGridCustomButtonAccessable(gcDetail, base.DataChanged);
            this.SetGridCustomButtonAccessable(gcReceiveNote, base.DataChanged);
            this.gvDetail.OptionsBehavior.Editable = base.DataChanged;
            this.gvReceiveNote.OptionsBehavior.Editable = base.DataChanged;
            this.txtSONO.Properties.ReadOnly = true;
            this.txtVerNo.Enabled = false;
            this.txtAppDate.Enabled = false;
            this.txtAppUser.Enabled = false;
            this.txtAmount.Enabled = false;
        }

        public override bool ButtonAuthorized(int authorityValue)
        {
            return base.ButtonAuthorized(authorityValue);
        }

        protected override void SetDetailEditorsAccessable(Control panel, bool value)
        {
            base.SetDetailEditorsAccessable(panel, value);
            // Also toggles the goods grid's custom buttons; the receive-note grid's buttons are
            // set in ButtonStateChanged.
            SetGridCustomButtonAccessable(gcDetail, value);
        }

        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            // A null source leaves the current header bindings unchanged.
            if (dataSource == null) return;
            Library.DataBinder.BindingTextEdit(txtHappenDay, dataSource, tb_Business.HappenDay);
            Library.DataBinder.BindingTextEdit(txtAmount, dataSource, tb_Business.Amount);
            Library.DataBinder.BindingTextEdit(txtAppDate, dataSource, tb_Business.AppDate);
            Library.DataBinder.BindingTextEdit(txtAppUser, dataSource, tb_Business.AppUser);
            Library.DataBinder.BindingTextEdit(txtCreatedBy, dataSource, tb_Business.CreatedBy);
            Library.DataBinder.BindingTextEdit(txtCreationDate, dataSource, tb_Business.CreationDate);
            Library.DataBinder.BindingTextEdit(txtCustomer, dataSource, tb_Business.CustomerID);
            Library.DataBinder.BindingTextEdit(txtContractID, dataSource, tb_Business.ContractID);
            Library.DataBinder.BindingTextEdit(txtConnectedID, dataSource, tb_Business.ConnectedID);

            Library.DataBinder.BindingTextEdit(txtSONO, dataSource, tb_Business.OrderID);
            Library.DataBinder.BindingTextEdit(txtRemark, dataSource, tb_Business.Remark);
            Library.DataBinder.BindingTextEdit(txtSalesman, dataSource, tb_Business.Salesman);
            Library.DataBinder.BindingTextEdit(txtVerNo, dataSource, tb_Business.VerNo);
            Library.DataBinder.BindingTextEdit(txtIsAddStock, dataSource, tb_Business.IsAddStock);
            Library.DataBinder.BindingTextEdit(txtGoodsID, dataSource, tb_Business.GoodsID);
            Library.DataBinder.BindingTextEdit(txtGoodsName, dataSource, tb_Business.GoodsName);
            Library.DataBinder.BindingTextEdit(txtStandard, dataSource, tb_Business.Standard);
            Library.DataBinder.BindingTextEdit(txtProfit, dataSource, tb_Business.Profit);
            Library.DataBinder.BindingTextEdit(txtRate, dataSource, tb_Business.Rate);
            Library.DataBinder.BindingTextEdit(txtWarehouseID, dataSource, tb_Business.WarehouseID);

        }








        /// <summary>
        /// buttonIndex 0 appends and 1 inserts at the focused row; an empty grid always appends.
        /// Each new row gets a Queue value from GenerateSortID before it is added, and afterwards
        /// the first visible column is focused.
        /// </summary>
        protected override void CreateOneDetail(DevExpress.XtraGrid.Views.Grid.GridView gridView, int buttonIndex)
        {
            if (buttonIndex == 0)
                gvDetail.MoveLast(); //如果是点击了新增按钮,把当前记录定位到最后一行
            if (gridView.RowCount == 0)
                buttonIndex = 0; //强制为新增

            if (gridView == gvDetail)
            {
                System.Data.DataRow newrow = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].NewRow();
                string Queue = new GenerateSortID().Generate(gvDetail, colD_Queue);
                newrow[tb_BusinessDetail.Queue] = Queue;
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Add(newrow);
                    // Refreshing first makes RowCount include the new row, so RowCount - 1 focuses
                    // it.
                    gcDetail.RefreshDataSource();
                    gvDetail.FocusedRowHandle = gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.InsertAt(newrow, gvDetail.FocusedRowHandle);
                    gvDetail.FocusedRowHandle = gvDetail.FocusedRowHandle - 1;
                }
                gvDetail.FocusedColumn = gvDetail.VisibleColumns[0];
            }

            if (gridView == gvReceiveNote)
            {
                System.Data.DataRow newrow = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].NewRow();
                // Receive notes take their Queue from gvReceiveNote and its colD_Queue1 column.
                string Queue = new GenerateSortID().Generate(gvReceiveNote, colD_Queue1);
                newrow[tb_BusinessReceiveNote.Queue] = Queue;
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Add(newrow);
                    gcReceiveNote.RefreshDataSource();
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.InsertAt(newrow, gvReceiveNote.FocusedRowHandle);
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


        /// <summary>
        /// Stops at the first failing line, focuses it and warns. Each line needs a goods ID.
        /// Unless the 是否允许负库存 (allow negative stock) parameter is 是 (yes), a quantity above stknum
        /// is rejected and reset to 0. Example: stknum 5 and Qty 8 fail; Qty 5 passes, since only a
        /// larger quantity fails.
        /// </summary>
        private bool ValidatingDetailData(DataTable detail)
        {

            int i = 0;
            foreach (DataRow row in detail.Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(row[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    this.gcDetail.Focus();
                    this.gvDetail.FocusedRowHandle = i;
                    this.gvDetail.FocusedColumn = colD_StockCode;
                    Msg.Warning("货品编号不能为空!");
                    return false;
                }

                // The parameter is read again for every line checked, from the first row the
                // search returns.
                bllParameter bllparameter = new bllParameter();
                bllparameter.GetSummaryData(false);
                DataTable dt = bllparameter.SearchBy("是否允许负库存", true);
                DataRow temprow = dt.Rows[0];
                
                if (temprow["ParameterValue"].ToString() != "是" && ConvertEx.ToDecimal(this.gvDetail.GetDataRow(i)[tb_BusinessDetail.Qty]) > ConvertEx.ToDecimal(this.gvDetail.GetDataRow(i)[tb_BusinessDetail.stknum]))
                    {                    
                    Common.Msg.Warning("库存数：" + ConvertEx.ToDecimal(this.gvDetail.GetDataRow(i)[tb_BusinessDetail.stknum]) + "小于出库数：" + ConvertEx.ToDecimal(this.gvDetail.GetDataRow(i)[tb_BusinessDetail.Qty])+"请重新核对数量！");
                    this.gvDetail.FocusedRowHandle = i;
                    this.gvDetail.SetFocusedRowCellValue(colD_Qty, 0);
                    this.gvDetail.UpdateCurrentRow();
                    return false;
                    }

                i++;
            }
            return true;
        }



        protected override bool DoSearchSummary()
        {
            // Searches by document-number range and document-date range.
            DataTable dt = (_BLL as bllBusiness).GetSummaryByParam(this.txt_DocNoFrom.Text, this.txt_DocNoTo.Text,
                txt_DocDateFrom.DateTime, txt_DocDateTo.DateTime);

            this.DoBindingSummaryGrid(dt);
            // The summary page is shown even when nothing matched. The return value is true only
            // when at least one row came back.
            this.ShowSummaryPage(true);

            return dt != null && dt.Rows.Count > 0;
        }

        protected override void DoBindingDetailGrid(DataSet dataSource)
        {
            // Clearing the source before assigning makes the grid bind afresh, even to a table it
            // already showed.
            this.gcDetail.DataSource = null;
            this.gcDetail.DataSource = dataSource.Tables[tb_BusinessDetail.__TableName];

            DataTable attachments = dataSource.Tables[tb_AttachFile.__TableName];
            // The attachment control takes the dataset's attachment table and then binds to it;
            // DoSave later posts that table's files.
            ucAttachment1.StorateStrategy.AttachmentStorage = attachments;
            ucAttachment1.DoBindDataSource();

            this.gcReceiveNote.DataSource = null;
            this.gcReceiveNote.DataSource = dataSource.Tables[tb_BusinessReceiveNote.__TableName];
        }
    }
}
