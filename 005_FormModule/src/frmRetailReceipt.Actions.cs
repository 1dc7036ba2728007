/*
 * Runs a retail receipt document with three grids: a summary list of documents (gvSummary), a
 * goods detail grid (gvDetail) and a receipt-note grid (gvReceiveNote), the last two bound to
 * tables of _BLL.CurrentBusiness. Add and edit append blank goods and receipt rows. Entering a
 * goods code looks the item up and fills the focused row, and changing price, quantity, discount
 * or collected amount recomputes the row amount and then the header total. Save commits the last
 * editor, recalculates, removes rows left blank, validates, saves through _BLL and writes the
 * returned document number, version and attachments back before base.DoSave returns the form to
 * view mode. Most methods override base-form hooks, so the base class decides when they run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;

using Models;

using Core.Interfaces;
using Common;
using Library;
using grproLib;
using System.Data;
using System.IO;

namespace FormModule
{
    /// <summary>
    /// 销售管理单据的表头视图窗口类
    /// </summary>
    public partial class frmRetailReceipt : Library.frmBaseBusinessForm
    {
        private GridppReport Report = new GridppReportClass();//打印报表接口

        public frmRetailReceipt()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗口加载事件
        /// </summary>
        private void frmSO_Load(object sender, EventArgs e)
        {
            // InitializeForm creates _BLL and registers the summary view and detail panel; every
            // Do* action below reads _BLL, so this must have run first.
            InitializeForm();
        }

        #region GridView双击键盘处理事件
        /// <summary>
        /// 判断光标焦点的字段是否为视图的最后一个可编辑的字段
        /// </summary>
        static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            // Scans from the rightmost visible column leftwards and stops at the first editable
            // one; the answer is whether that column is the focused one. Example: A and B
            // editable, C read-only, B focused (index 1): C is skipped, B is editable and 1 == 1,
            // so the result is true. With no editable column the loop ends and the result is also
            // true.
            int index = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                GridColumn column = view.VisibleColumns[i];
                if (!column.OptionsColumn.AllowEdit)
                    continue;
                if (index != i)
                    return false;
                return true;
            }
            return true;
        }
        #endregion

        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 销售订单双击事件
        /// </summary>
        override protected void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            // The print column is matched by its caption text. A double click there toggles the
            // cell, and a double click on any other column opens the focused document.
            if (gvSummary.FocusedColumn.Caption == "打印")
            {
                if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, this.colPrint)) == "打印")
                {
                    gvSummary.SetFocusedRowCellValue(this.colPrint, "不打印");
                }
                else if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, this.colPrint)) != "打印")
                {
                    // Any value other than "打印", including an empty cell, becomes "打印", so
                    // repeated double clicks alternate between the two texts.
                    gvSummary.SetFocusedRowCellValue(this.colPrint, "打印");
                }
            }
            else
            {
                // Exceptions from the config check, the button lookup or the edit and view actions
                // are caught and dropped, so a double click never shows an error.
                try
                {
                    // Nothing happens until a configuration is loaded and the summary has rows.
                    if (SystemConfig.CurrentConfig == null) return;
                    if (!this.HasData()) return;
                    IButtonInfo button = this._buttons.GetButtonByName("btnEdit");
                    // DoubleClickIntoEditMode chooses between editing, which also requires
                    // BUTTON_EDIT authority, and read-only viewing, where the detail editors are
                    // locked after the content is shown.
                    if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                    {
                        if (this.ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
                        {
                            DoEdit(button);
                        }
                    }
                    else
                    {
                        DoViewContent(button);
                        SetDetailEditorsAccessable(this._DetailGroupControl, false);
                    }
                }
                catch { }

            }

        }

        protected override void SetViewMode()
        {
            // The attachment control has its own view and edit state, so it is switched after the
            // base form in both modes.
            base.SetViewMode();
            this.ucAttachment1.SetViewMode();
        }
        protected override void SetEditMode()
        {
            base.SetEditMode();
            
            this.ucAttachment1.SetEditMode();

            // Reads the System section of Config.ini in the startup folder. Only the exact value
            // "否" disables the department editor; a missing file or key leaves it enabled.
            string CoutroKey = "";
            string path = Application.StartupPath + "\\Config.ini";
            if (File.Exists(path))
            {
                Common.IniFile ini = new Common.IniFile(path);
                ini.IniReadValue("System", "开单部门是否允许修改");
                CoutroKey = ini.IniReadValue("System", "开单部门是否允许修改");
            }
            if (CoutroKey == "否")
            {
                this.txtWarehouseID.Enabled = false;
            }
            // The creator field is locked in edit mode whatever the config says.
            this.txtCreatedBy.Enabled = false;
           
        }

        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            // Restricts the detail lookup to 货号 equal to the focused row's GoodsID or to
            // 'Goods02'. Single quotes are doubled before concatenation, so a code O'K becomes
            // 'O''K' inside the SQL text. The fragment starts with And, so it reads as an extra
            // clause on another condition.
            gvDetail.FilterSqlPart = " And (货号 ='" + Common.ConvertEx.ToString(this.gvDetail.GetRowCellValue(this.gvDetail.FocusedRowHandle , "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
        }

        #region GradView货品选取处理
        /// <summary>
        /// 打开对话框事件
        /// </summary>
        private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
        }

        /// <summary>
        /// 货号文本编辑框数据验证事件
        /// </summary>
        private void OnStockCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Validation only applies while adding or editing. Empty text passes without a lookup.
            if (!IsAddOrEditMode)
                return;
            if (!string.IsNullOrEmpty((sender as DevExpress.XtraEditors.ButtonEdit).Text))
            {
                // The trimmed code is searched in "成品档案" together with the header's warehouse
                // text, so the same code can match differently per department.
                string stockCode = (sender as DevExpress.XtraEditors.ButtonEdit).Text.Trim();

                Server.DataAccess.dalProduct dalProduct = new Server.DataAccess.dalProduct(Common.Loginer.CurrentUser);
                DataTable result = dalProduct.SearchBy("成品档案", stockCode, this.txtWarehouseID.Text);
                // When several rows match, only the first fills the detail row.
                if (result.Rows.Count > 0)
                {
                    this.SearchStockCallBack(result.Rows[0]);    //更新条件限制
                    // Same filter as gvDetailFocusedRowChanged, rebuilt here because the focused
                    // row's GoodsID has just changed.
                    this.gvDetail.FilterSqlPart = " And (货号 ='" + Common.ConvertEx.ToString(this.gvDetail.GetRowCellValue(this.gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
                }
                else
                {
                    // Cancelling keeps focus in the editor until a known code or empty text is
                    // entered.
                    e.Cancel = true;
                    Common.Msg.Warning("货品编号不存在！");
                }
            }
        }

        /// <summary>
        /// 货号选择后返回函数
        /// </summary>
        /// <param name="resultRow">返回的货品记录</param>
        private void SearchStockCallBack(DataRow resultRow)
        {
            // A null row leaves the detail grid untouched.
            if (resultRow == null)
                return;
            // Every value goes into the focused row, so focus must not move between the lookup and
            // this call.
            int row = this.gvDetail.FocusedRowHandle;
            this.gvDetail.SetRowCellValue(row, this.colD_StockCode, Common.ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            this.gvDetail.SetRowCellValue(row, this.colD_StockName, Common.ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
            this.gvDetail.SetRowCellValue(row, this.colD_Standard, Common.ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            this.gvDetail.SetRowCellValue(row, this.ColD_Color, Common.ConvertEx.ToString(resultRow[tb_Goods .Color ]));
            this.gvDetail.SetRowCellValue(row, this.ColD_Unit, Common.ConvertEx.ToString(resultRow[tb_Goods.Unit]));
            this.gvDetail.SetRowCellValue(row, this.colD_Price,Common.ConvertEx.ToString(resultRow[tb_Goods.SellPrice]));
            // gridColumn1 receives the discount as a decimal; UpdateDetailAmount later reads it
            // from the discount field as a multiplier.
            this.gvDetail.SetRowCellValue(row, this.gridColumn1, Common.ConvertEx.ToDecimal(resultRow[tb_Goods.discount]));
            this.gvDetail.SetRowCellValue(row, this.colD_Barcode, Common.ConvertEx.ToString(resultRow[tb_Goods.Barcode]));
            this.gvDetail.SetRowCellValue(row, this.colD_stknum, Common.ConvertEx.ToDecimal(resultRow[tb_Goods.stknum]));
            // Quantity starts at 1, so a looked-up item immediately has a non-zero amount once
            // recalculated.
            this.gvDetail.SetRowCellValue(row, this.colD_Qty, 1);
            // Commits the pending cell values to the underlying DataRow, which UpdateDetailAmount
            // and the column summaries read.
            this.gvDetail.UpdateCurrentRow();   //触发单行数据改变的事件
        }
        #endregion

        #region 单元格内容改变：价格、数量、赠送处理
        /// <summary>
        /// 单元格内容改变，设置关联数据
        /// </summary>
        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            //收款金额改变重新计算总表的金额
            if (e.Column == this.colD_CollectAmount)
            {
                // A collected-amount edit only refreshes the header; the row's sales amount is
                // left as it is.
                UpdateTotalAmount();
            }
            //单价或数量改变重新计算金额
            if (e.Column == this.colD_Price || e.Column == this.colD_Qty || e.Column == this.gridColumn1)
            {
                // The row amount is updated first because UpdateTotalAmount reads the colD_Amount
                // footer summary, which must already include the new value.
                UpdateDetailAmount();
                UpdateTotalAmount();
            }
            if (e.Column == this.colD_Giveaway)
            {
                // Giveaway is read from the DataRow. When it is true, price and amount are zeroed;
                // clearing the flag does not restore them.
                if (Common.ConvertEx.ToBoolean(gvDetail.GetDataRow(gvDetail.FocusedRowHandle )[tb_BusinessDetail.Giveaway]))
                {
                    this.gvDetail.SetFocusedRowCellValue(colD_Price, 0);
                    this.gvDetail.SetFocusedRowCellValue(colD_Amount, 0);
                }
            }
            
        }

        /// <summary>
        /// 重新计算销售订单总表金额
        /// </summary>
        private void UpdateTotalAmount()
        {
            // The total is the sum of two footer summaries. Example: colD_Amount 100.00 and
            // colD_Amount1 20.50 give 120.50.
            decimal totalAmount = Common.ConvertEx.ToDecimal(colD_Amount.SummaryItem.SummaryValue) + Common.ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue);
            decimal collectAmount = Common.ConvertEx.ToDecimal(colD_CollectAmount.SummaryItem.SummaryValue);
            // The same total is written through the data binding to both txtAmount and textEdit2.
            this.SetEditorBindingValue(this.txtAmount , totalAmount);
            this.SetEditorBindingValue(textEdit2 , totalAmount);
        }
        /// <summary>
        /// 重新计算销售订单详细金额：根据单价、数量计算详细的销售金额
        /// </summary>
        private void UpdateDetailAmount()
        {
            // All three inputs come from the focused DataRow, so they must already be committed
            // (see SearchStockCallBack and UpdateCurrentRow).
            decimal price = Common.ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Price]);
            decimal qty = Common.ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Qty]);
            decimal discount = Common.ConvertEx.ToDecimal(gvDetail.GetDataRow (gvDetail.FocusedRowHandle)[tb_BusinessDetail.discount]);
            // The discount is a multiplier, so 1 means full price and 0 gives a zero amount.
            // Banker's rounding to two places: 12.5 × 3 × 0.85 = 31.875 rounds to 31.88, while
            // 2.125 rounds to 2.12.
            decimal amount = Math.Round(price * qty * discount, 2, MidpointRounding.ToEven);
            this.gvDetail.SetFocusedRowCellValue(colD_Amount, amount);  //销售金额
            // The collected amount is reset to the new sales amount, replacing any value typed
            // into it earlier.
            this.gvDetail.SetFocusedRowCellValue(colD_CollectAmount, amount);
            // Commits the row so the footer summaries used by UpdateTotalAmount include the new
            // amount.
            this.gvDetail.UpdateCurrentRow();
        }
        #endregion


        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
            // Only the header Amount is reset when a summary row is zeroed.
            summaryRow[tb_Business.Amount] = 0;
        }

        //设置销售订单的新增，编辑，删除，撤销，变更
        public override void DoAdd(IButtonInfo sender)
        {
            // After the base creates the new document, these set the defaults for stock flag,
            // exchange rate and profit, and lock the connected-document field.
            base.DoAdd(sender);
            this.SetEditorBindingValue(this.txtIsAddStock, "-1");
            this.SetEditorBindingValue(txtRate, "1" );//汇率
            this.SetEditorBindingValue(txtProfit, "1");//毛利
            this.txtConnectedID.Enabled = false ;
            // The default department is the LoginWindow/当前部门 value from Config.ini; without the
            // file it stays an empty string.
            string sCurrDepar = "";   // 默认部门   业务所在部门
            string path = Application.StartupPath + "\\Config.ini";
            if (File.Exists(path))
            {
                Common.IniFile ini = new Common.IniFile(path);
                ini.IniReadValue("LoginWindow", "当前部门");
                sCurrDepar = ini.IniReadValue("LoginWindow", "当前部门");
            }
            SetEditorBindingValue(this.txtWarehouseID, sCurrDepar);
            // Appends ten blank goods rows and six blank receipt rows so entry can start at once;
            // DoSave removes any that are still blank.
            CreateOneDetail(this.gvDetail , 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);

            // Focus goes to the first row of each grid and then to the header code editor.
            gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0;
            txtcode.Focus();
        }
        public override void DoEdit(IButtonInfo sender)
        {
            base.DoEdit(sender);
          
            // Editing appends the same blank rows after the existing ones; rows left empty are
            // removed again on save.
            this.txtConnectedID.Enabled = false ;
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvDetail, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);
            CreateOneDetail(this.gvReceiveNote, 0);

            gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0;
        }
        public override void DoSave(IButtonInfo sender)
        {
            // Commits the editor still holding focus, so a half-entered cell reaches the DataTable
            // before the totals are recalculated.
            this.UpdateLastControl();     //如果光标在详细数据那么转到表头，防止未触发自动计算尾数事件
            // The header total is rebuilt from the footer summaries before anything is checked or
            // saved.
            UpdateTotalAmount();   //重新计算总表的金额
           
            //判断总表数据的正确性
            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Business.__TableName]))
                return;
            //删除无效记录
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
            {
                // Rows are taken out with Rows.Remove, so i is decremented to re-examine the row
                // that moves into slot i. Example: [A, "", "", B] removes index 1 twice and keeps
                // A and B. Rows already marked deleted are skipped because their fields cannot be
                // read.
                DataRow row = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted)
                    continue;
                //货品编号未输入的记录视为删除：因为放弃输入的记录作废了
                if (Common.ConvertEx.ToString(row[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    // Remove detaches the row rather than marking it deleted, so an abandoned
                    // blank row never appears in the save data.
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Remove(row);
                    i--;
                }
            }
           
            //删除无效记录：收款人
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Count; i++)
            {
                // Same removal pass for receipt rows, keyed on an empty receiver.
                DataRow row = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted)
                    continue;
                //收款人未输入的记录视为删除：因为放弃输入的记录作废了
                if (Common.ConvertEx.ToString(row[tb_BusinessReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Remove(row);
                    i--;
                }
            }

            //判断详细数据的正确性
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName]))
                return;

            //判断详细数据的正确性：收款
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName]))
                return;

            //如果是修改且不是变更则增加修改记录
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion)
                _BLL.WriteLog();

            //保存销售订单
            DataSet saveData = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType );
            // By now blank rows are gone, the summary and both detail tables have passed
            // validation, and a modify that is not a version change has written its log.
            // CreateSaveData packages the document for the chosen update type.
            Common.SaveResult result = _BLL.Save(saveData);
            if (result.Success)
            {
                // Attachments are posted only after a successful save, under the document number
                // the save returned.
                PostAttachFiles(this.ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);

                // A new document takes the returned DocNo as its key in the bound row; a modify
                // notifies users instead.
                if (_UpdateType == UpdateType.Add) _BLL.DataBindRow[tb_Business.__KeyName] = result.DocNo;
                if (_UpdateType == UpdateType.Modify) _BLL.NotifyUser();
                if (_BLL.OnChangeVersion)
                {
                    // A version change stores result.Tag as the new VerNo and clears the flag, so
                    // the next save is an ordinary one.
                    _BLL.DataBindRow[tb_Business.VerNo] = result.Tag;
                    _BLL.OnChangeVersion = false;
                }
                // Refreshes the summary row and rebinds the header editors. A new document is
                // selected by moving to the end of the summary. base.DoSave switches to view mode
                // last, after the bound row is up to date.
                this.UpdateSummaryRow(_BLL.DataBindRow);
                this.DoBindingSummaryEditor(_BLL.DataBinder);
                if (_UpdateType == UpdateType.Add) this.gvSummary.MoveLast();
                base.DoSave(sender);  //进入浏览状态
            }
            else
                Common.Msg.Warning("保存失败!");
        }//保存

        public override void DoUNDO(IButtonInfo sender)
        {
           
            base.DoUNDO(sender);
        }
        public override void DoChangeVersion(IButtonInfo button)
        {
            // Runs only when the base version change succeeded. VerNo shows "*变更*" until a save
            // writes result.Tag, and the approval date and user are cleared because the new
            // version is unapproved.
            base.DoChangeVersion(button);
            if (!button.ErrorOccurred)
            {
                this.SetEditorBindingValue(this.txtVerNo, "*变更*");
                this.SetEditorBindingValue(this.txtAppDate, DBNull.Value);
                this.SetEditorBindingValue(this.txtAppUser, DBNull.Value);
            }
        }
        public override void DoShowModifyHistory(IButtonInfo button)
        {
            // Checks that a row is focused before the modify log window opens; the log is looked
            // up by this form's Name.
            AssertFocusedRow();
       
            Form form = MdiTools.OpenChildForm(this.MdiParent  as IMdiForm, typeof(Library.frmModifyLog));
            (form as Library.frmModifyLog).ShowModifyLog(this.Name );
        }//浏览变更历史
        public override void DoShowVersionHistory(IButtonInfo button)
        {
            // Version history is shown for the focused document's key, with _BLL passed as the log
            // source and this form's type.
            AssertFocusedRow();
            Form form = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(Library.frmBusinessLog));
            (form as Library.frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL,
                GetSummaryFieldValue (tb_Business.__KeyName), GetType());
        }

        //界面的新增，编辑，删除，撤销，变更状态改变事件
        protected override void ButtonStateChanged(UpdateType currentState)
        {
            // DataChanged decides whether the detail editors, grid buttons and both grids can be
            // edited. The order number, version, approval fields and amount stay locked in every
            // state, because save, approval or UpdateTotalAmount fill them.
            this.SetDetailEditorsAccessable(panelDetailPage, this.DataChanged);
            this.SetGridCustomButtonAccessable(gcDetail, this.DataChanged);
            this.SetGridCustomButtonAccessable(gcReceiveNote, this.DataChanged);
            this.gvDetail.OptionsBehavior.Editable = this.DataChanged;
            this.gvReceiveNote.OptionsBehavior.Editable = this.DataChanged;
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
            //设置表体的自定义按钮所在的Grid控件
            base.SetDetailEditorsAccessable(panel, value);
            // Besides the base behaviour, the goods grid's custom buttons follow the same enabled
            // state.
            this.SetGridCustomButtonAccessable(gcDetail, value);
        }
        ///子类必须重写此方法，进行数据和界面的绑定
        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            // A null source leaves the existing bindings in place. Each header editor is then
            // bound to its tb_Business field; DoSave calls this again after saving to refresh the
            // editors.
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
            DataBinder.BindingTextEdit(this.txtWarehouseID, dataSource, tb_Business.WarehouseID);
        }

       //注意：不要去掉GridView参数,单据更新时创建详细记录使用的是后台隐藏的GridControl控件
        protected override void CreateOneDetail(DevExpress.XtraGrid.Views.Grid.GridView gridView, int buttonIndex)
        {
            // Index 0 appends and index 1 inserts at the focused row. An empty target grid always
            // appends.
            if (buttonIndex == 0)
                this.gvDetail.MoveLast();
            if (gridView.RowCount == 0)
                buttonIndex = 0;
            if (gridView == this.gvDetail)
            {
                DataRow insertRow = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].NewRow();
                // A sort value for the new row is generated from the grid's current Queue column
                // and stored before the row is added.
                string queue = new Library.GenerateSortID().Generate(this.gvDetail, this.colD_Queue);
                insertRow[tb_BusinessDetail.Queue] = queue;
                 
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Add(insertRow);
                    this.gcDetail.RefreshDataSource();
                    // Focus moves to the appended row, which is the last one after the data source
                    // refresh.
                    this.gvDetail.FocusedRowHandle = this.gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.InsertAt(insertRow, this.gvDetail.FocusedRowHandle);
                    this.gvDetail.FocusedRowHandle = this.gvDetail.FocusedRowHandle - 1;
                }
                // Entry starts in the first visible column of the new row.
                this.gvDetail.FocusedColumn = this.gvDetail.VisibleColumns[0];
            }
            if (gridView == this.gvReceiveNote)
            {
                DataRow insertRow = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].NewRow();
                // Receipt rows use their own Queue column, so their order is independent of the
                // goods rows.
                string queue = new Library.GenerateSortID().Generate(this.gvReceiveNote, this.colD_Queue1);
                insertRow[tb_BusinessReceiveNote.Queue] = queue;

           
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Add(insertRow);
                    this.gcReceiveNote.RefreshDataSource();
                    // Focus moves to the appended receipt row.
                    this.gvReceiveNote.FocusedRowHandle = this.gvReceiveNote.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.InsertAt(insertRow, this.gvReceiveNote.FocusedRowHandle);
                    this.gvReceiveNote.FocusedRowHandle = this.gvReceiveNote.FocusedRowHandle - 1;
                }
                // Entry starts in the first visible column of the new receipt row.
                this.gvReceiveNote.FocusedColumn = this.gvReceiveNote.VisibleColumns[0];
            }

        }

        private bool ValidatingSummaryData(DataTable summary)
        {
            // Header validation accepts any input, so only the detail checks can stop a save.
            return true;
        }//保存前判断表头数据的正确性

        #region the parts its code calls but does not define, written after frmStockTake and frmSalesAccount
        /// <summary>
        /// The form's business object (零售开单 documents in tb_Business), its summary list and
        /// its detail panel, then the common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            // The business object is created with the form's Name; the summary view and detail
            // panel are set before base.InitializeForm so they are in place when it runs.
            _BLL = new Business.bllBusiness(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            base.InitializeForm();
        }

        /// <summary>
        /// 验证明细表的各字段的合法性
        /// </summary>
        private bool ValidatingDetailData(DataTable detail)
        {
            //记录检查的行数
            int inspectedRowsCount = 0;

            // Only non-deleted rows are counted, so the count is the index of the row among the
            // rows shown in the grid. Example: [deleted, A, ""] finds the blank row when the count
            // is 1, and focus goes to handle 1.
            foreach (DataRow r in detail.Rows)
            {
                //已删除的行不需验证
                if (r.RowState == DataRowState.Deleted)
                    continue;
                if (ConvertEx.ToString(r[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    this.gcDetail.Focus();
                    this.gvDetail.FocusedRowHandle = inspectedRowsCount;
                    this.gvDetail.FocusedColumn = this.colD_StockCode;
                    Msg.Warning("货品编号不能为空!");
                    return false;
                }
                inspectedRowsCount++;
            }
            return true;
        }

        /// <summary>
        /// 查询表头数据
        /// </summary>
        protected override bool DoSearchSummary()
        {
            // Searches by document number range and date range from the query editors, binds the
            // result to the summary grid and shows the summary page. The method returns true only
            // when at least one row came back.
            DataTable dtSearchResult = (_BLL as Business.bllBusiness).GetSummaryByParam(this.txt_DocNoFrom.Text, this.txt_DocNoTo.Text, this.txt_DocDateFrom.DateTime, this.txt_DocDateTo.DateTime);
            DoBindingSummaryGrid(dtSearchResult);
            ShowSummaryPage(true);
            return (dtSearchResult != null && dtSearchResult.Rows.Count > 0);
        }

        protected override void DoBindingDetailGrid(DataSet dataSource)
        {
            // Clearing DataSource first makes the grid rebind even when the same table instance is
            // assigned again.
            this.gcDetail.DataSource = null;
            this.gcDetail.DataSource = dataSource.Tables[tb_BusinessDetail.__TableName];

            // The attachment table from the same DataSet is handed to the attachment control,
            // which then binds it itself.
            DataTable attachments = dataSource.Tables[tb_AttachFile.__TableName];
            ucAttachment1.StorateStrategy.AttachmentStorage = attachments;
            ucAttachment1.DoBindDataSource();

            this.gcReceiveNote.DataSource = null;
            this.gcReceiveNote.DataSource = dataSource.Tables[tb_BusinessReceiveNote.__TableName];
        }

        // 使颜色为红色
        private void gvSummary_RowStyle(object sender, RowStyleEventArgs e)
        {
            GridView view = sender as GridView;
            // Negative handles, such as group rows, are skipped. Rows whose FlagApp display text
            // is "N" are drawn in red.
            if (e.RowHandle >= 0)
            {
                string flagApp = view.GetRowCellDisplayText(e.RowHandle, view.Columns["FlagApp"]);
                if (flagApp == "N")
                {
                    e.Appearance.ForeColor = Color.Red;
                }
            }
        }

        // 增加一个ID栏
        private void gvSummary_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            // The indicator shows 1-based row numbers. The width checks run in sequence, so the
            // last matching one wins: handle 99 gives 30, 100 gives 35, 1500 gives 40 and 10000
            // gives 50. Because the width is set while each row is drawn, the last row drawn
            // decides it.
            if (e.Info.IsRowIndicator && e.RowHandle >= 0)
            {
                e.Info.DisplayText = (e.RowHandle + 1).ToString();
                GridView view = sender as GridView;
                if (e.RowHandle < 100) view.IndicatorWidth = 30;
                if (e.RowHandle >= 100) view.IndicatorWidth = 35;
                if (e.RowHandle >= 1000) view.IndicatorWidth = 40;
                if (e.RowHandle >= 10000) view.IndicatorWidth = 50;
            }
        }

        private void gcSummary_Click(object sender, EventArgs e)
        {

        }

        private void btnQuery_Click(object sender, EventArgs e)
        {

        }

        private void gcDetail_Click(object sender, EventArgs e)
        {

        }

        private void txtConnectedID_EditValueChanged(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
