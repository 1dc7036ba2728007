/*
 * Runs a business-document form whose header is bound to tb_Business, with two grids bound to the
 * tb_BusinessDetail and tb_BusinessReceiveNote tables of _BLL.CurrentBusiness, plus an attachment
 * control. Loading calls InitializeForm, which creates the bllBusiness object, and DoSearchSummary
 * fills the summary list. A double-click on the list opens a document for editing or viewing.
 * DoAdd and DoEdit pad both grids with blank rows. DoSave removes rows still blank, recomputes the
 * header Amount, saves through _BLL and then posts attachments under the returned document number.
 * Picking a source document through BusinessCallBack adds a payment line and refreshes the total.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using Core.BLL_Base;
using Models;
using Common;
using Library;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using Core.Interfaces;
using System.ComponentModel;
using Business;
using DevExpress.XtraGrid.Columns;
using System.Drawing;
using System.Collections.Generic;

namespace FormModule
{
    public partial class frmPurchaseAccount2 : frmBaseBusinessForm
    {
        #region 构造/析构函数
        public frmPurchaseAccount2()
        {
            InitializeComponent();
        }


        #endregion


        #region 事件处理

        void frmSO_Load(object sender, EventArgs e)
        {
            InitializeForm();
            
        }


        #endregion

        /// <summary>
        /// Walks the visible columns from the right and stops at the first editable one; the result
        /// is whether that column is the focused one. With visible columns A (editable), B
        /// (editable), C (read-only) and B focused: C is skipped, B is reached at index 1, which
        /// matches, so the result is true; with A focused it is false. With no editable column at
        /// all the loop finishes and true is returned.
        /// </summary>
        private static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            int focusedColumnIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                GridColumn column = view.VisibleColumns[i];
                if (!column.OptionsColumn.AllowEdit)
                    continue;

                if (focusedColumnIndex != i)
                    return false;
                else
                    return true;
            }
            return true;
        }

        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {
            
        }

        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            // A double-click on the 打印 column only flips that row's print flag and returns before
            // any edit or view logic runs.
            if (gvSummary.FocusedColumn.Caption == "打印")
            {
                // The cell becomes 不打印 only when it reads exactly 打印; any other value, an empty
                // cell included, becomes 打印.
                if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, this.colPrint)) == "打印")
                {
                    gvSummary.SetFocusedRowCellValue(this.colPrint, "不打印");
                }
                else if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, this.colPrint)) != "打印")
                {
                    gvSummary.SetFocusedRowCellValue(this.colPrint, "打印");
                }
                return;
            }
            try
            {
                if (SystemConfig.CurrentConfig == null)
                    return;
                if (!this.HasData())
                    return;
                IButtonInfo btn = _buttons.GetButtonByName("btnEdit");
                // The configuration decides the mode: edit mode also needs authority value 4,
                // while view mode shows the content and then locks the detail editors.
                if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                {
                    if (ButtonAuthorized(4))
                    {
                        DoEdit(btn);
                    }
                }
                else
                {
                    DoViewContent(btn);
                    SetDetailEditorsAccessable(this._DetailGroupControl, false);
                }

            }
            catch { }
        }




        protected override void SetViewMode()
        {
            base.SetViewMode();
            this.ucAttachment1.SetViewMode();
        }

        /// <summary>
        /// base.SetEditMode runs first so that disabling txtCreatedBy afterwards is not overridden
        /// by the base enabling the editors.
        /// </summary>
        protected override void SetEditMode()
        {
            base.SetEditMode();
            this.ucAttachment1.SetEditMode();
            txtCreatedBy.Enabled = false;
        }

        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            // Rebuilds gvDetail.FilterSqlPart from the focused row's GoodsID, so 货号 must match
            // either that code or the fixed code. Single quotes are doubled so the value stays
            // inside its SQL string literal.
            gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='" + "Goods02') ";
        }

        private void OnStockCode_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
           
        }

        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            // The lookup only runs while adding or editing, and only when the editor holds text.
            if (!this.IsAddOrEditMode)
                return;
            if (string.IsNullOrEmpty((sender as DevExpress.XtraEditors.ButtonEdit).Text))
                return;
            string stockCode = (sender as DevExpress.XtraEditors.ButtonEdit).Text.Trim();
            // The product is looked up by the trimmed code, and only its first row is used; the
            // detail filter is then rebuilt the same way as in gvDetailFocusedRowChanged.
            DataTable stock = new bllProduct().GetDataByKey(stockCode);
            if (stock.Rows.Count > 0)
            {
                SearchStockCallBack(stock.Rows[0]);
                gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='" + "Goods02') ";
            }
        }

        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null) return;
            int focusedRowHandle = gvDetail.FocusedRowHandle;
        }



        

        private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            
            
        }

        private void UpdateTotalAmount()
        {
            // The header amount is the sum of the two amount columns' footer summaries, multiplied
            // by Profit and then by Rate. With summaries 100 and 50, Profit 1.1 and Rate 2 the
            // result is 150 × 1.1 × 2 = 330. With the defaults from DoAdd (both 1) it equals the
            // plain sum.
            decimal amount =  (Common.ConvertEx.ToDecimal(colD_Amount.SummaryItem.SummaryValue)+Common.ConvertEx.ToDecimal(this.colD_Amount1.SummaryItem.SummaryValue))
                            *Common.ConvertEx.ToDecimal(this.txtProfit.Text)*Common.ConvertEx.ToDecimal(this.txtRate.Text);
            SetEditorBindingValue(txtAmount,amount );
        }

        private void UpdateDetailAmount()
        {
            decimal price = Common.ConvertEx.ToDecimal(
                gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Price]);
            decimal qty = Common.ConvertEx.ToDecimal(
                gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Qty]);
            // Uses banker's rounding to two places, so price 1.25 × qty 0.5 = 0.625 becomes 0.62,
            // while 0.635 would become 0.64.
            decimal rebateAmount = System.Math.Round(price * qty, 2,MidpointRounding.ToEven);
            gvDetail.SetFocusedRowCellValue(colD_Amount, rebateAmount);
            // Commits the edited cell to the focused row's DataRow, so the amount column's footer
            // summary includes it.
            gvDetail.UpdateCurrentRow();
        }

        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
            // Only the Amount field is cleared on the summary row.
            summaryRow[tb_Business.Amount] = 0;
        }


        public override void DoAdd(IButtonInfo sender)
        {
            base.DoAdd(sender);
            // Profit and Rate default to 1, so UpdateTotalAmount starts as the plain sum of the
            // two amount summaries.
            SetEditorBindingValue(this.txtIsAddStock, "1");
            SetEditorBindingValue(this.txtRate, "1");
            SetEditorBindingValue(this.txtProfit, "1");
            string depar = "";
            // The pay type defaults to the 当前部门 value in the LoginWindow section of Config.ini in
            // the start-up folder. It stays empty when that file does not exist.
            string inipath = Application.StartupPath + @"\Config.ini";
            if (File.Exists(inipath))
            {
                IniFile iniFile = new IniFile(inipath);
                iniFile.IniReadValue("LoginWindow", "当前部门");
                depar = iniFile.IniReadValue("LoginWindow", "当前部门");
            }

            SetEditorBindingValue(this.txtPayType, depar);
            // Ten blank detail lines and six blank receive-note lines are appended; DoSave later
            // drops those left unfilled.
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


        public override void DoEdit(IButtonInfo sender)
        {
            // Editing pads the grids after the existing lines in the same way as DoAdd, then puts
            // the focus back on the first row of each grid.
            base.DoEdit(sender);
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

        public override void DoSave(IButtonInfo sender)
        {
            // The last editor's value is pushed first and the total is recomputed, so the saved
            // Amount matches the lines as they stand.
            UpdateLastControl();
            UpdateTotalAmount();

            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Business.__TableName]))
                return;
            // Detail lines without an InOrderID are taken out before saving. Deleted rows are
            // skipped because their fields cannot be read, and i is decremented because removing a
            // row shifts the next one into index i.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
            {
                DataRow newRow = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
                if (newRow.RowState == DataRowState.Deleted)
                    continue;
                if (ConvertEx.ToString(newRow[tb_BusinessDetail.InOrderID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Remove(newRow);
                    i--;
                }
            }
            // Receive-note lines without a ReceiveUser are dropped in the same way.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow newRow = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows[i];
                if (newRow.RowState == DataRowState.Deleted)
                    continue;
                if (ConvertEx.ToString(newRow[tb_BusinessReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Remove(newRow);
                    i--;
                }
            }

            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName]))
                return;
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName]))
                return;
            // A modify log is written only for a plain modification, not while a version change is
            // pending.
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion)
                _BLL.WriteLog();
            DataSet ds = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
            SaveResult save = _BLL.Save(ds);
            if (save.Success)
            {
                // Attachments are posted with the document number returned by the save, so new
                // documents get theirs here instead of in ucAttachment1_OnPostAttachmentData.
                PostAttachFiles(this.ucAttachment1.StorateStrategy.AttachmentStorage, save.DocNo);
                if (_UpdateType == UpdateType.Add)
                    _BLL.DataBindRow[tb_Business.__KeyName] = save.DocNo;
                if (_UpdateType == UpdateType.Modify)
                    _BLL.NotifyUser();
                // After a version change, the real version number comes back in save.Tag. It
                // replaces the *变更* marker written by DoChangeVersion, and the flag is cleared.
                if (_BLL.OnChangeVersion)
                {
                    _BLL.DataBindRow[tb_Business.VerNo] = save.Tag;
                    _BLL.OnChangeVersion = false;
                }
                UpdateSummaryRow(_BLL.DataBindRow);
                DoBindingSummaryEditor(_BLL.DataBinder);
                // A newly added document is appended to the summary list, so the list moves to its
                // last row.
                if (_UpdateType == UpdateType.Add)
                    gvSummary.MoveLast();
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
            // On success, the version editor shows a *变更* marker until DoSave writes the new
            // number, and the approval date and user are cleared.
            if (!button.ErrorOccurred)
            {
                SetEditorBindingValue(this.txtVerNo, "*变更*");
                SetEditorBindingValue(this.txtAppDate, DBNull.Value);
                SetEditorBindingValue(this.txtAppUser, DBNull.Value);
            }
        }

        public override void DoShowModifyHistory(IButtonInfo button)
        {
            AssertFocusedRow();
            // The modify log is keyed by this form's Name.
            Form f = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmModifyLog));
            (f as frmModifyLog).ShowModifyLog(this.Name);
        }

        public override void DoShowVersionHistory(IButtonInfo button)
        {
            AssertFocusedRow();
            // The version history is opened for the focused document's key, using this form's
            // business object and type.
            Form f = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmBusinessLog));
            (f as frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL, GetSummaryFieldValue(tb_Business.__KeyName), GetType());
        }

        protected override void ButtonStateChanged(UpdateType currentState)
        {

            // The detail editors, both grids and their custom buttons are editable only while
            // DataChanged is true.
            SetDetailEditorsAccessable(this.panelDetailPage, DataChanged);
            
            this.SetGridCustomButtonAccessable(gcDetail, DataChanged);
            this.SetGridCustomButtonAccessable(this.gcReceiveNote, DataChanged);
            gvDetail.OptionsBehavior.Editable = DataChanged;
            gvReceiveNote.OptionsBehavior.Editable =DataChanged;
            
            // The order number, version, approval fields and Amount stay locked in every state:
            // Amount is computed by UpdateTotalAmount, and the version and approval fields are set
            // by DoChangeVersion and DoSave.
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

        protected override void SetDetailEditorsAccessable(System.Windows.Forms.Control panel, bool value)
        {
            base.SetDetailEditorsAccessable(panel, value);
            // Only gcDetail's custom buttons follow here; ButtonStateChanged sets gcReceiveNote's
            // buttons separately.
            this.SetGridCustomButtonAccessable(this.gcDetail, value);
        }

        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            // Nothing is bound when the source is null. Otherwise each header editor is tied to
            // its tb_Business field, which is where the SetEditorBindingValue calls in this form
            // write.
            if (dataSource == null)
                return;
            DataBinder.BindingTextEdit(this.txtHappenDay, dataSource, tb_Business.HappenDay);
            DataBinder.BindingTextEdit(this.txtAmount, dataSource, tb_Business.Amount);
            DataBinder.BindingTextEdit(this.txtAppDate, dataSource, tb_Business.AppDate);
            DataBinder.BindingTextEdit(this.txtAppUser, dataSource, tb_Business.AppUser);
            DataBinder.BindingTextEdit(this.txtCreatedBy, dataSource, tb_Business.CreatedBy);
            DataBinder.BindingTextEdit(this.txtCreationDate, dataSource, tb_Business.CreationDate);
            DataBinder.BindingTextEdit(this.txtCustomer, dataSource, tb_Business.CustomerID);
            DataBinder.BindingTextEdit(this.txtContractID, dataSource, tb_Business.ContractID);
            DataBinder.BindingTextEdit(this.txtConnectedID, dataSource, tb_Business.ConnectedID);
            DataBinder.BindingTextEdit(this.txtSONO, dataSource, tb_Business.OrderID);
            DataBinder.BindingTextEdit(this.txtRemark, dataSource, tb_Business.Remark);
            DataBinder.BindingTextEdit(this.txtSalesman, dataSource, tb_Business.Salesman);
            DataBinder.BindingTextEdit(this.txtVerNo, dataSource, tb_Business.VerNo);
            DataBinder.BindingTextEdit(this.txtIsAddStock, dataSource, tb_Business.IsAddStock);
            DataBinder.BindingTextEdit(this.txtGoodsID, dataSource, tb_Business.GoodsID);
            DataBinder.BindingTextEdit(this.txtGoodsName, dataSource, tb_Business.GoodsName);
            DataBinder.BindingTextEdit(this.txtStandard, dataSource, tb_Business.Standard);
            DataBinder.BindingTextEdit(this.txtProfit, dataSource, tb_Business.Profit);
            DataBinder.BindingTextEdit(this.txtRate, dataSource, tb_Business.Rate);
            DataBinder.BindingTextEdit(this.txtPayType, dataSource, tb_Business.PayType);
            DataBinder.BindingTextEdit(this.txtPayAccount, dataSource, tb_Business.PayAccount);
            DataBinder.BindingTextEdit(this.txtFinishingData, dataSource, tb_Business.FinishingData);
        }

        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {
            // buttonIndex 0 appends a line at the end and buttonIndex 1 inserts one at the focused
            // row. Callers such as BusinessCallBack read gvDetail.FocusedRowHandle afterwards, so
            // the focus set here decides which row receives their values.
            if (buttonIndex == 0)
                gvDetail.MoveLast();
            // With no rows in the given grid there is no focused position to insert at, so the
            // row is appended.
            if (gridView.RowCount == 0)
                buttonIndex = 0;
            if (gridView == gvDetail)
            {
                DataRow newRow = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].NewRow();
                // Each new line gets its queue value from GenerateSortID, based on the grid's
                // current Queue column.
                String newLine = new GenerateSortID().Generate(gvDetail, colD_Queue);
                newRow[tb_BusinessDetail.Queue] = newLine;

                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Add(newRow);
                    gcDetail.RefreshDataSource();
                    gvDetail.FocusedRowHandle = gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.InsertAt(newRow, gvDetail.FocusedRowHandle);
                    gvDetail.FocusedRowHandle = gvDetail.FocusedRowHandle - 1;
                }
                // Both branches finish with the focus on the first visible column, ready for
                // typing.
                gvDetail.FocusedColumn = gvDetail.VisibleColumns[0];
            }


            if (gridView == gvReceiveNote)
            {
                DataRow newRow = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].NewRow();
                String newLine = new GenerateSortID().Generate(gvReceiveNote, colD_Queue1);
                newRow[tb_BusinessReceiveNote.Queue] = newLine;

                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Add(newRow);
                    gcReceiveNote.RefreshDataSource();
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.RowCount - 1;

                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.InsertAt(newRow, gvReceiveNote.FocusedRowHandle);
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.FocusedRowHandle - 1;
                }
                gvReceiveNote.FocusedColumn = gvReceiveNote.VisibleColumns[0];
            }

        }
        private bool ValidatingSummaryData(DataTable summary)
        {
            return true;
        }
        private bool ValidatingDetailData(DataTable detail)
        {
            int count = 0;
            foreach (DataRow newRow in detail.Rows)
            {
                if (newRow.RowState == DataRowState.Deleted)
                    continue;
                ++count;
            }
            return true;
        }

        #region 查询区


        protected override bool DoSearchSummary()
        {
            // Filters by document number range and document date range, binds the result to the
            // summary grid and shows that page. It returns true only when at least one row came
            // back; a null table gives false.
            DataTable dt = (_BLL as bllBusiness).GetSummaryByParam(this.txt_DocNoFrom.Text, this.txt_DocNoTo.Text, 
                txt_DocDateFrom.DateTime, txt_DocDateTo.DateTime );
            
            
            base.DoBindingSummaryGrid(dt);
            base.ShowSummaryPage(true);
            return (dt != null && dt.Rows.Count > 0);
        }

        #endregion

        protected  override void DoBindingDetailGrid(DataSet dataSource)  
         {
             // Each grid's DataSource is cleared before the new table is assigned. The attachment
             // table is handed to ucAttachment1, and DoSave passes that same storage to
             // PostAttachFiles.
             this.gcDetail.DataSource = null;
             this.gcDetail.DataSource = dataSource.Tables[tb_BusinessDetail.__TableName];
             DataTable dt = dataSource.Tables[tb_AttachFile.__TableName];
             this.ucAttachment1.StorateStrategy.AttachmentStorage = dt;
             this.ucAttachment1.DoBindDataSource();
            this.gcReceiveNote.DataSource = null;
             this.gcReceiveNote.DataSource = dataSource.Tables[tb_BusinessReceiveNote.__TableName];
         
         
         }

        private bool ValidatingDetailData1(DataTable detail)
        {
            int count = 0;
            foreach (DataRow newRow in detail.Rows)
            {
                if (newRow.RowState == DataRowState.Deleted)
                    continue;
                ++count;
            }
            return true;
        }

        private void ucAttachment1_OnPostAttachmentData(object data)
        {
            AssertFocusedRow();
            // A document that is still being added has no number yet, so its attachments wait for
            // DoSave.
            if (_UpdateType == UpdateType.Add) return;
            string docNo = GetSummaryFieldValue(tb_Business.__KeyName);
            this.PostAttachFiles(data as DataTable, docNo);
        }
        private void PostAttachFiles(DataTable files, string docNo)
        {
            // Nothing is posted without a document number. Only rows in the Added state are
            // stamped with it.
            if (docNo == string.Empty)
                return;
            foreach (DataRow run in files.Rows)
            {
                if (run.RowState == DataRowState.Added)
                    run[tb_AttachFile.DocID] = docNo;
            }
            _BLL.SaveAttachedFile(files);
            // Accepting changes after the save turns the posted rows Unchanged, so a later call
            // does not stamp or send them as new again.
            files.AcceptChanges();
        }


        private void gvSummary_RowStyle(object sender, RowStyleEventArgs e)
        {
            GridView View = sender as GridView;
            // Negative row handles are skipped. A data row is drawn in red when its FlagApp
            // display text is N.
            if (e.RowHandle >= 0)
            {
                string flagApp = View.GetRowCellDisplayText(e.RowHandle, View.Columns["FlagApp"]);
                if (flagApp == "N")
                {
                    e.Appearance.ForeColor = Color.Red;
                }
            }
        }

        public override void DoCopy(IButtonInfo sender)
        {
            // Copy reuses the document picker, with the supplier editor as the button editor it is
            // opened from.
            this.txtConnectedID_ButtonClick(this.txtCustomer, null);
        }

        private void txtConnectedID_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // A supplier must be chosen first; without one, a warning is shown and the focus moves
            // to the supplier editor.
            if (string.IsNullOrEmpty(ConvertEx.ToString(this.txtCustomer.EditValue)))
            {
                Msg.Warning("供应商不能为空!");
                this.txtCustomer.Focus();
                return;
            }
            // The picker's title is 付款单据, and the lines chosen go to BusinessCallBack.
            frmSelectBusinessDetail.Execute(sender as DevExpress.XtraEditors.ButtonEdit, _BLL as ISelectBusinessDetailable, 
                new BusinessDetailCallBack(BusinessCallBack), "付款单据");
        }
        private void colD_StockCode_DoubleClick(object sender, EventArgs e)
        {
            txtConnectedID_ButtonClick(this.txtCustomer, null);
        }

        /// <summary>
        /// The form's business object (付款单 documents in tb_Business), its summary list and its
        /// detail panel, then the common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            // The business object is created with the form's Name, and the summary view and detail
            // panel are assigned before base.InitializeForm runs. OnGridViewDoubleClick later uses
            // _DetailGroupControl.
            _BLL = new bllBusiness(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            base.InitializeForm();
        }

        /// <summary>
        /// 选择单据回调函数: the supplier, contract and document picked go to the header; the
        /// document becomes one payment line of the amount of the lines picked.
        /// </summary>
        private void BusinessCallBack(DataTable resultDataTable)
        {
            // An empty or null pick changes nothing. The header's connected document comes from
            // the first picked row only.
            if (resultDataTable == null || resultDataTable.Rows.Count == 0) return;
            object orderID = resultDataTable.Rows[0][tb_BusinessDetail.OrderID];
            SetEditorBindingValue(this.txtConnectedID, orderID);
            SetEditorBindingValue(this.txtCustomer, frmSelectBusinessDetail.CustomerID);
            SetEditorBindingValue(this.txtContractID, frmSelectBusinessDetail.ContractID);
            decimal amount = 0;
            // Amounts from all picked rows are added up; rows of 120.50 and 79.50 give one line of
            // 200.00.
            foreach (DataRow dataRow in resultDataTable.Rows)
                amount += ConvertEx.ToDecimal(dataRow["Amount"]);
            // The line is inserted at the focused row, and its values are written to whichever row
            // is focused afterwards.
            CreateOneDetail(gvDetail, 1);
            int row = gvDetail.FocusedRowHandle;
            gvDetail.SetRowCellValue(row, colD_OrderID, orderID);
            gvDetail.SetRowCellValue(row, colD_Amount, amount);
            gvDetail.UpdateCurrentRow();
            // The header total is recomputed so Amount includes the new line.
            UpdateTotalAmount();
        }
    }
}
