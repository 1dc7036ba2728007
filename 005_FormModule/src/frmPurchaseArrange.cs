/*
 * A purchase-arrangement business form built on frmBaseBusinessForm, with a summary grid of
 * documents and a detail page holding a detail grid and a receive-note grid. Overrides of the base
 * hooks decide which buttons are enabled from the focused document's approval state and authority,
 * and make editors editable only while data is being changed. Editing price or quantity recomputes
 * the line amount first and then the header total from the grid summaries, profit and rate. Saving
 * runs in a fixed order: flush the last editor, total, validate, strip empty detail lines,
 * validate again, log, save, then write keys, version and attachments back into the bound row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Collections.Generic;
using Library;
using System.Data.SqlClient;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows;
using DevExpress.XtraEditors.Controls;
using Core.Interfaces;
using Common;
using Models;
using Core;
using GridLookUpEdit_MultiAutoSearch;
using Core.BLL_Base;
using Business;
using Server.DataAccess;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

namespace FormModule
{
    public partial class frmPurchaseArrange : Library.frmBaseBusinessForm
    {
        //报表实例
        grproLib.GridppReport Report = new grproLib.GridppReportClass();  //报表实例声明

        public frmPurchaseArrange()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Form load handler; all form setup is left to the base InitializeForm.
        /// </summary>
        private void frmSO_Load(object sender, EventArgs e)
        {
            InitializeForm();
        }
        /// <summary>
        /// 回车键位移
        /// </summary>
        public static void OnDetailGridViewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode != Keys.Return && e.KeyCode != Keys.Tab)
                return;

            DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            if(view.FocusedRowHandle == view.RowCount - 1 &&
                IsLastEditableColumn(view, view.FocusedColumn))
            {
                e.Handled = true;
                Form form = view.GridControl.FindForm();
                if(form is Library.frmBaseDataForm &&
                    view.GridControl.EmbeddedNavigator.Buttons.CustomButtons.Count > 0)
                {
                    NavigatorCustomButton add = view.GridControl.EmbeddedNavigator.Buttons.CustomButtons[0];
                    view.GridControl.EmbeddedNavigator.Buttons.DoClick(add);
                }
            }
        }

        /// <summary>
        /// Scans visible columns from the right and stops at the first editable one; the result is
        /// whether that column is the focused one. Example: visible [A read-only, B editable, C
        /// read-only] with B focused: C is skipped, B is index 1, so the result is true. A focused
        /// column that is not visible gets index -1 and yields false. When no column is editable,
        /// the loop finishes and the result is true.
        /// </summary>
        private static bool IsLastEditableColumn(DevExpress.XtraGrid.Views.Grid.GridView view, GridColumn focusedColumn)
        {
            int focusedColumnIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for(int index = view.VisibleColumns.Count - 1; index >= 0; index--)
            {
                GridColumn column = view.VisibleColumns[index];

                if(!column.OptionsColumn.AllowEdit)
                    continue;

                if(focusedColumnIndex != index)
                    return false;
                else
                    return true;
            }

            return true;
        }

        protected override void SetEditMode()
        {
            base.SetEditMode();
            ucAttachment1.SetEditMode();
        }
        protected override void SetViewMode()
        {
            base.SetViewMode();

            //当前行已经审核通过，不能操作相应按钮，反审核/取消变更不受约束
            bool flagUnApp = false;
            bool hasCurrentRow = false;
            if(_SummaryView != null && _SummaryView.RowCount > 0)
            {
                try
                {
                    hasCurrentRow = true;
                    System.Data.DataRow currentRow = _SummaryView.GetDataRow(_SummaryView.FocusedRowHandle);
                    flagUnApp = Common.ConvertEx.ToString(currentRow["FlagApp"]).ToUpper() == "Y" &&
                                    Common.ConvertEx.ToString(currentRow["AppUser"]).ToUpper() != "";
                }
                catch { }
            }
            else
            {
                hasCurrentRow = false;
            }

            // Delete, edit and approve need an unapproved document; undo and change-version need
            // an approved one; void and the two history buttons ignore approval. Every button here
            // also needs a focused row, _AllowDataOperate and authority. ButtonAuthorized in this
            // class always refuses delete and undo, so those two buttons stay disabled.
            _buttons.GetButtonByName("btnDelete").Enable = hasCurrentRow && !flagUnApp && _AllowDataOperate && ButtonAuthorized(frmBaseDataForm.BUTTON_DELETE);
            _buttons.GetButtonByName("btnEdit").Enable = hasCurrentRow && !flagUnApp && _AllowDataOperate && ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT);
            _buttons.GetButtonByName("btnApproval").Enable = hasCurrentRow && !flagUnApp && _AllowDataOperate && ButtonAuthorized(frmBaseDataForm.BUTTON_APPROVAL);
            _buttons.GetButtonByName("btnUNDO").Enable = hasCurrentRow && flagUnApp == true && _AllowDataOperate && ButtonAuthorized(frmBaseDataForm.BUTTON_UNDO);
            _buttons.GetButtonByName("btnChangeVersion").Enable = hasCurrentRow && flagUnApp == true && _AllowDataOperate && ButtonAuthorized(frmBaseDataForm.BUTTON_CHANGE_VERSION);
            _buttons.GetButtonByName("btnVoid").Enable = hasCurrentRow && _AllowDataOperate && ButtonAuthorized(frmBaseDataForm.BUTTON_VOID);
            _buttons.GetButtonByName("btnShowModifyHistory").Enable = hasCurrentRow && _AllowDataOperate && ButtonAuthorized(frmBaseDataForm.BUTTON_SHOW_MODIFY_HISTORY);
            _buttons.GetButtonByName("btnShowVersionHistory").Enable = hasCurrentRow && _AllowDataOperate && ButtonAuthorized(frmBaseDataForm.BUTTON_SHOW_VERSION_HISTORY);

            // The two salary-view buttons are enabled regardless of row, approval or authority.
            _buttons.GetButtonByName("btnViewSalary").Enable = true;
            _buttons.GetButtonByName("btnViewSalary2").Enable = true;
        }

        /// <summary>
        /// Restricts the detail grid's SQL filter to rows whose 货号 equals the focused line's
        /// GoodsID, or equals the fixed code 'Goods02'. Single quotes are doubled so the value
        /// stays inside the SQL literal; for example O'Ring becomes 'O''Ring'.
        /// </summary>
        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();

            //货单号过滤
            gvDetail.FilterSqlPart = " And (货号 ='" +
                                       System.Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") +
                                       "' or 货号='Goods02') ";


        }
        /// <summary>
        /// Opens the fuzzy search for the clicked editor, using the form's BLL as the search
        /// source. The chosen row is passed to SearchStockCallBack.
        /// </summary>
        private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            Library.frmFuzzySearch.Execute(sender as DevExpress.XtraEditors.ButtonEdit, (IFuzzySearchSupportable)(this._BLL as Business.bllPurchaseArrange), this.SearchStockCallBack);
        }
        /// <summary>
        /// Only checked in add or edit mode, and an empty entry passes. The trimmed code is looked
        /// up as a product key. On a hit, the first row is applied to the focused line and the 货号
        /// filter is rebuilt as in gvDetailFocusedRowChanged. On a miss, validation is cancelled so
        /// focus stays in the editor, and a "goods code does not exist" warning is shown.
        /// </summary>
        private void OnStockCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if(!this.IsAddOrEditMode)
                return;

            if(string.IsNullOrEmpty((sender as DevExpress.XtraEditors.ButtonEdit).Text))
                return;

            string stockCode = (sender as DevExpress.XtraEditors.ButtonEdit).Text.Trim();
            DataTable dt = new bllProduct().GetDataByKey(stockCode);
            if(dt.Rows.Count > 0)
            {
                SearchStockCallBack(dt.Rows[0]);
                gvDetail.FilterSqlPart = " And (货号 ='" +
                                          System.Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") +
                                          "' or 货号='Goods02') ";
            }
            else
            {
                e.Cancel = true;
                Common.Msg.Warning("货品编号不存在！");
            }
        }

        //货品资料 搜索返回值带入
        private void SearchStockCallBack(DataRow resultRow)
        {
            // A null result (nothing chosen) leaves the line unchanged.
            if(resultRow == null)
                return;
            int rowHandle = gvDetail.FocusedRowHandle;

            // Copies the result row's CustomerName field into the focused line's TraderGoodsID
            // cell. UpdateCurrentRow then commits the edit to the bound DataRow.
            gvDetail.SetRowCellValue(rowHandle, colD_TraderGoodsID, Common.ConvertEx.ToString(resultRow[Models.tb_TraderSearch.CustomerName]));

            gvDetail.UpdateCurrentRow();
        }
        /// <summary>
        /// Only price and quantity changes trigger recalculation. The line amount is written before
        /// the total because the total reads the amount column's summary.
        /// </summary>
        private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if(e.Column == colD_Price ||
                e.Column == colD_Qty)
            {
                UpdateDetailAmount();
                UpdateTotalAmount();
            }
        }
        /// <summary>
        /// Header total = (amount-column summary + colD_Amount1 summary) × profit × rate. Example:
        /// summaries 100 and 20, profit 1.1 and rate 2 give 120 × 1.1 × 2 = 264. With the defaults
        /// set in DoAdd (both 1), the total is just 120. The result goes into txtAmount through its
        /// data binding.
        /// </summary>
        private void UpdateTotalAmount()
        {
            decimal num =   (Common.ConvertEx.ToDecimal(this.colD_Amount.SummaryItem.SummaryValue) + Common.ConvertEx.ToDecimal(this.colD_Amount1.SummaryItem.SummaryValue)) * Common.ConvertEx.ToDecimal(this.txtProfit.Text) * Common.ConvertEx.ToDecimal(this.txtRate.Text);
            this.SetEditorBindingValue(this.txtAmount, num);
        }
        /// <summary>
        /// Line amount = price × quantity, rounded to 2 decimals with banker's rounding. Example:
        /// 2.345 becomes 2.34 and 2.355 becomes 2.36. The value is written to the focused line and
        /// committed so the column summary can include it.
        /// </summary>
        private void UpdateDetailAmount()
        {
            decimal detailPrice = Common.ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[Models.tb_PurchaseArrangeDetail.Price]);
            decimal detailNumber = Common.ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[Models.tb_PurchaseArrangeDetail.Qty]);
            decimal detailAmount = Math.Round(detailPrice * detailNumber, 2, MidpointRounding.ToEven);
            gvDetail.SetFocusedRowCellValue(colD_Amount, detailAmount);
            gvDetail.UpdateCurrentRow();
        }
        /// <summary>
        /// Resets the header amount when the base asks for a zeroed summary row.
        /// </summary>
        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
            summaryRow[Models.tb_PurchaseArrange.Amount] = 0;
        }
        /// <summary>
        /// After the base creates the new document, the stock flag defaults to "0" and rate and
        /// profit to "1", so the total equals the summed amounts until edited. Clicking the first
        /// navigator custom button then appends the first detail line, which assumes the detail
        /// grid has at least one custom button.
        /// </summary>
        public override void DoAdd(Core.Interfaces.IButtonInfo sender)
        {
            //加载资料添加默认行，执行添加一行明细的动作,
            base.DoAdd(sender);
            base.SetEditorBindingValue(this.txtIsAddStock, "0");
            base.SetEditorBindingValue(this.txtRate, "1");
            base.SetEditorBindingValue(this.txtProfit, "1");
            NavigatorButtonBase customButton = this.gvDetail.GridControl.EmbeddedNavigator.Buttons.CustomButtons[0];
            this.gvDetail.GridControl.EmbeddedNavigator.Buttons.DoClick(customButton);
        }

        /// <summary>
        /// Approved documents are refused with a warning before the base switches to edit mode.
        /// Otherwise the content is loaded and the detail page is shown for editing.
        /// </summary>
        public override void DoEdit(Core.Interfaces.IButtonInfo sender)
        {
            base.AssertFocusedRow();
            DataRow currentRow = _SummaryView.GetDataRow(_SummaryView.FocusedRowHandle);

            if(_BLL.IsApproved(currentRow))
            {
                Common.Msg.Warning("单据已经审核，不能修改！");
                return;
            }

            base.DoEdit(sender);
            this.DoViewContent(sender);

            base.ShowDetailPage(true);
        }

        public override void DoSave(Core.Interfaces.IButtonInfo sender)
        {
            //解决UpdateCurrentRow()错误，输入订单量valid失去焦点后立刻点”保存“ 时报错
            this.UpdateLastControl();

            //计算总金额
            this.UpdateTotalAmount();

            //去除没有输入货品的行
            //去除最后一行空行，必须的在主数据表的保存方法中调用，其它表保存若有相似的去空行功能 ，只需在保存时调用明细表的保存方法，然后调用SaveSubTable()这个方法，保存其他的子表（其他子表不去空行）
            if(this.ValidatingSummaryData(this._BLL.CurrentBusiness.Tables[Models.tb_PurchaseArrange.__TableName]) == false) return;

            // Walks the detail table by index and removes lines with an empty GoodsID. Deleted
            // rows are skipped because their current values cannot be read. Rows.Remove detaches a
            // row outright rather than marking it deleted, so nothing is sent for it; i--
            // re-checks the row that slid into the freed slot. Example: [A, empty, B] removes
            // index 1, i returns to 0 and then 1, so B is checked.
            for(int i = 0; i < _BLL.CurrentBusiness.Tables[Models.tb_PurchaseArrangeDetail.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[Models.tb_PurchaseArrangeDetail.__TableName].Rows[i];

                if(row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                if(Common.ConvertEx.ToString(row[Models.tb_PurchaseArrangeDetail.GoodsID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[Models.tb_PurchaseArrangeDetail.__TableName].Rows.Remove(row);
                    i--;
                }
            }
            //保存检验
            if(this.ValidatingDetailData(this._BLL.CurrentBusiness.Tables[Models.tb_PurchaseArrangeDetail.__TableName]) == false) return;
            // Receive-note rows are validated but not stripped of empty lines.
            if(this.ValidatingDetailData1(this._BLL.CurrentBusiness.Tables[Models.tb_PurchaseArrangeReceiveNote.__TableName]) == false) return;

            //如果是修改（不是变更），则执行修改日志
            if(_UpdateType == Common.UpdateType.Modify && _BLL.OnChangeVersion == false)
                _BLL.WriteLog();

            // The modify log is written before the save data is built, and only for plain
            // modifications, not version changes. The save data is then built from the current
            // business DataSet for the current update type.
            DataSet saveData = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);

            Common.SaveResult result = _BLL.Save(saveData);//子类方法执行方法

            // On failure only a warning is shown; base.DoSave is not reached, so the form stays in
            // its editing state.
            if(result.Success == true)
            {
                //保存附件
                this.PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);

                // A new document gets its generated number written into the bound row's key field.
                // The same number keys the attachments posted just above.
                if(_UpdateType == Common.UpdateType.Add)
                    _BLL.DataBindRow[Models.tb_PurchaseArrange.__KeyName] = result.DocNo;     //自动生成编号
                //更新当前主数据行
                if(_UpdateType == Common.UpdateType.Modify)
                    this._BLL.NotifyUser();
                // During a version change, the save result's Tag carries the new version number;
                // the flag is cleared so later saves are treated normally.
                if(_BLL.OnChangeVersion == true)
                {
                    _BLL.DataBindRow[Models.tb_PurchaseArrange.VerNo] = result.Tag;    //返回新单据的版本
                    _BLL.OnChangeVersion = false;
                }
                // Refreshes the summary grid row and the header editors from the bound row. For
                // new documents the summary grid then moves to the last row.
                UpdateSummaryRow(_BLL.DataBindRow);

                //绑定当前主数据卡片
                DoBindingSummaryEditor(_BLL.DataBinder);

                //保存成功时
                if(_UpdateType == Common.UpdateType.Add)
                    gvSummary.MoveLast();

                // Runs only after the bound row is fully updated, as the existing comment
                // requires.
                base.DoSave(sender);  //必须的在执行后，进行设置属性；

                Common.Msg.ShowInformation("保存成功!");
            }
            else
                Common.Msg.Warning("保存失败!");
        }
       
        /// <summary>
        /// Undo is left entirely to the base.
        /// </summary>
        public override void DoUNDO(Core.Interfaces.IButtonInfo sender)
        {
            base.DoUNDO(sender);
        }
        /// <summary>
        /// 变更
        /// </summary>
        /// <param name="button"></param>
        public override void DoChangeVersion(Core.Interfaces.IButtonInfo button)
        {
            //开始新的变更
            base.DoChangeVersion(button);
            //清空审核人/审核时间
            if(!button.ErrorOccurred)
            {
                base.SetEditorBindingValue(txtVerNo, "*变更*");    //显示当前版本号
                base.SetEditorBindingValue(txtAppDate, DBNull.Value);
                base.SetEditorBindingValue(txtAppUser, DBNull.Value);
            }
        }
        /// <summary>
        /// Opens the modify-log child window and passes this form's Name as the log key.
        /// </summary>
        public override void DoShowModifyHistory(Core.Interfaces.IButtonInfo button)
        {
            base.AssertFocusedRow();
            Library.frmModifyLog frmModifyLog = Library.MdiTools.OpenChildForm(this.MdiParent as Core.Interfaces.IMdiForm, typeof(Library.frmModifyLog)) as Library.frmModifyLog;
            frmModifyLog.ShowModifyLog(this.Name);		//该參數為窗體代碼（FormModule.****），用於確定Log
        }
        /// <summary>
        /// Opens the business-log child window with the BLL, the focused document's key value and
        /// this form's type.
        /// </summary>
        public override void DoShowVersionHistory(Core.Interfaces.IButtonInfo button)
        {
            base.AssertFocusedRow();
            Library.frmBusinessLog frmVersionLog = Library.MdiTools.OpenChildForm(this.MdiParent as Core.Interfaces.IMdiForm, typeof(Library.frmBusinessLog)) as Library.frmBusinessLog;
            frmVersionLog.ShowBusinessLog(this._BLL as Core.Interfaces.IBusinessLogBLL, GetSummaryFieldValue(Models.tb_PurchaseArrange.__KeyName), this.GetType());	//該參數為業務DataSet.TableName，用於確定業務Log
        }
        /// <summary>
        /// Detail editors, both grids' custom buttons and both grids' editability follow
        /// DataChanged. The document number, version, approval fields and total stay locked in
        /// every state; the total is only set by UpdateTotalAmount.
        /// </summary>
        protected override void ButtonStateChanged(Common.UpdateType currentState)
        {
            //界面DataEdit、DateEdit自动设置Enable属性
            base.SetDetailEditorsAccessable(panelDetailPage, base.DataChanged);
            base.SetGridCustomButtonAccessable(this.gcDetail, base.DataChanged);
            base.SetGridCustomButtonAccessable(this.gcReceiveNote, base.DataChanged);
            //只能适应一般布局的Panel，需要另外设置该Panel内按钮/表格的Enable属性
            gvDetail.OptionsBehavior.Editable = base.DataChanged;
            gvReceiveNote.OptionsBehavior.Editable = base.DataChanged;
            this.txtSONO.Properties.ReadOnly = true;
            this.txtVerNo.Enabled = false;
            this.txtAppDate.Enabled = false;
            this.txtAppUser.Enabled = false;
            this.txtAmount.Enabled = false;
        }

        /// <summary>
        /// Delete, reverse approval and undo are refused outright for this form; every other button
        /// defers to the base check.
        /// </summary>
        public override bool ButtonAuthorized(int authorityValue)
        {
           //凭证管理员可以操作,未做特殊处理
            if(authorityValue == frmBaseDataForm.BUTTON_DELETE)
                return false;	//即使是管理员也不能删除单据，超级管理员可以执行删除操作
            if(authorityValue == frmBaseDataForm.BUTTON_APPROVAL_REV)
                return false;
            if(authorityValue == frmBaseDataForm.BUTTON_UNDO)
                return false;
            if(authorityValue == frmBaseDataForm.BUTTON_DELETE)
                return false;	//即使是管理员也不能删除单据，超级管理员可以执行删除操作

            return base.ButtonAuthorized(authorityValue);
        }
        /// <summary>
        /// Extends the base so the detail grid's custom buttons follow the same flag.
        /// ButtonStateChanged calls the base version directly and sets those buttons itself.
        /// </summary>
        protected override void SetDetailEditorsAccessable(Control panel, bool value)
        {
            base.SetDetailEditorsAccessable(panel, value);

            //特别行，不包括在panelData内
            base.SetGridCustomButtonAccessable(this.gcDetail, value);
        }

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
        /// Detail grid; its FilterSqlPart is rebuilt from the focused line's GoodsID, and key
        /// navigation and line adding go through its embedded navigator.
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
        /// <summary>
        /// Line amount column; its summary value feeds the header total together with colD_Amount1.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colD_Amount;
        /// <summary>
        /// Price and quantity columns are the only cells whose changes trigger amount
        /// recalculation.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colD_Price;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Remark;
        private DevExpress.XtraGrid.Columns.GridColumn colSONO;
        private DevExpress.XtraGrid.Columns.GridColumn colVerNo;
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
        /// Header total; filled only through its binding by UpdateTotalAmount and disabled for
        /// direct input.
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
        private GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtCustomer;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Qty;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        /// <summary>
        /// Stock flag; set to "0" when a document is added.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtIsAddStock;
        /// <summary>
        /// Attachment control; it is switched into edit mode with the form, and its storage
        /// receives files after each successful save.
        /// </summary>
        private Library.UserControls.ucAttachment ucAttachment1;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditGoodsID;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView repositoryItemCustomGridLookUpEdit1View;
        private DevExpress.XtraGrid.Columns.GridColumn ColD_Color;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditColor;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Standard;
        /// <summary>
        /// Profit factor in the total formula; defaults to "1" on add.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtProfit;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.TextEdit txtStandard;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.TextEdit txtGoodsName;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        /// <summary>
        /// Rate factor in the total formula; defaults to "1" on add.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtRate;
        private DevExpress.XtraEditors.ButtonEdit txtGoodsID;
        private DevExpress.XtraGrid.Columns.GridColumn colContractID;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraGrid.Columns.GridColumn ColD_Unit;
        /// <summary>
        /// Receive-note grid; its table is validated on save, and its editability and custom
        /// buttons follow DataChanged.
        /// </summary>
        private GridLookUpEdit_MultiAutoSearch.CustomGridControl gcReceiveNote;
        private DevExpress.XtraGrid.Views.Grid.GridView gvReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Queue1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ReceiveUser;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit CustomGridLookUpEditColor2;
        /// <summary>
        /// Second amount column; its summary is added to colD_Amount's summary before profit and
        /// rate are applied.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colD_Amount1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ReceiveDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit5;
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
        private DevExpress.XtraGrid.Columns.GridColumn colD_PpQty;
        private DevExpress.XtraGrid.Columns.GridColumn colD_PoQty;
        /// <summary>
        /// Receives the CustomerName value from a fuzzy-search or validated product row.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colD_TraderGoodsID;
        private DevExpress.XtraGrid.Columns.GridColumn colD_PrQty;
        private DevExpress.XtraGrid.Columns.GridColumn colD_SoQty;
        private DevExpress.XtraGrid.Columns.GridColumn colD_SrQty;
        private DevExpress.XtraGrid.Columns.GridColumn colD_SkQty;
        private DevExpress.XtraGrid.Columns.GridColumn colD_PskQty;
        private DevExpress.XtraGrid.Columns.GridColumn colD_DeliveryDay;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraGrid.Columns.GridColumn colPrintQty;
        private DevExpress.XtraGrid.Columns.GridColumn colPrint;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
