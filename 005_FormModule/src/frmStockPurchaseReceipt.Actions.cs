/*
 * Runs a WinForms entry screen for one business document, which has a header, a goods detail grid,
 * a receiver grid and attachments. Loading the form calls InitializeForm, which connects _BLL, the
 * summary view and the detail panel. Adding or editing appends blank rows through CreateOneDetail.
 * Changing a price or quantity recomputes the row amount and then the header total. DoSave commits
 * pending input, recomputes the total, drops rows that have no goods code or no receiver,
 * validates, saves through _BLL and, if the save succeeds, posts attachments and refreshes the
 * summary list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;

using bllBusiness = Business.bllBusiness;

using Common;
using Library;

using Models;

using Core.Interfaces;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

using grproLib;

namespace FormModule
{
    public partial class frmStockPurchaseReceipt : frmBaseBusinessForm
    {
        public frmStockPurchaseReceipt()
        {
              InitializeComponent();
        }
        private IContainer components = null;
        GridppReport Report = new GridppReportClass();

        /// <summary>
        /// Load handler; all setup is delegated to InitializeForm.
        /// </summary>
        private void frmSO_Load(object sender, System.EventArgs e)
        {
            InitializeForm();
        }

        /// <summary>
        /// The form's business object (配货收货单 documents in tb_Business), its summary list and
        /// its detail panel, then the common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            _BLL = new bllBusiness(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            // The base preparation runs last, so it already sees _BLL, _SummaryView and
            // _DetailGroupControl assigned above.
            base.InitializeForm();
        }

        #region Methods

        /// <summary>
        /// 判断所给字段列是否是显示的最后一列
        /// </summary>
        /// <param name="view">待检测的GridView</param>
        /// <param name="focusedColumn">当前列</param>
        /// <returns></returns>
        static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            // Walks the visible columns from the right and skips read-only ones. The first
            // editable column it meets decides the result: true only if it is the focused column.
            // Example: A and B are editable, C is read-only, and B (index 1) has focus. C is
            // skipped, B matches, so the result is true. If no column is editable, the result is
            // true. A column that isn't visible gets index -1 and yields false.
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

        #region Double Click

        private void gvSummary_DoubleClick(object sender, System.EventArgs e)
        {
        }

        protected override void OnGridViewDoubleClick(object sender, System.EventArgs e)
        {
            // A double-click on the column captioned 打印 only toggles that row's print flag and
            // never opens the document.
            if (gvSummary.FocusedColumn.Caption == "打印")
            {
                // 打印 becomes 不打印. Any other value, including empty or null, becomes 打印.
                if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, this.colPrint)) == "打印")
                {
                    gvSummary.SetFocusedRowCellValue(colPrint, "不打印");
                }
                else if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, this.colPrint)) != "打印")
                {
                    gvSummary.SetFocusedRowCellValue(colPrint, "打印");
                }
            }
            else
            {
                // Any exception raised while opening the document is caught and ignored here.
                try
                {
                    // Nothing happens when no configuration is loaded or HasData reports no rows.
                    if (SystemConfig.CurrentConfig == null || HasData() == false)
                        return;
                    IButtonInfo button = _buttons.GetButtonByName("btnEdit");
                    // The configuration decides the mode. Edit mode is entered only if the edit
                    // button is authorized; otherwise the document opens read-only with its detail
                    // editors disabled.
                    if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                    {
                        if (ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
                        {
                            DoEdit(button);
                        }
                    }
                    else
                    {
                        DoViewContent(button);
                        SetDetailEditorsAccessable(_DetailGroupControl, false);
                    }
                    
                }
                catch
                {
                }
            }
        }

        #endregion

        #region Override Methods

        protected override void SetViewMode()
        {
            base.SetViewMode();
            // The attachment control follows the form's view or edit mode.
            this.ucAttachment1.SetViewMode();
        }

        protected override void SetEditMode()
        {
            base.SetEditMode();
            this.ucAttachment1.SetEditMode();
            // The creator field stays disabled even in edit mode.
            this.txtCreatedBy.Enabled = false;
        }

        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            // Rebuilds the detail grid's SQL filter part for the focused row's GoodsID or the
            // literal 'Goods02'. Single quotes are doubled so the value stays inside the SQL
            // literal; for example, O'K becomes 'O''K'.
            this.gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
        }

        #endregion

        #region 货号编辑框ButtonClick事件与Validating事件

        private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
        }

        private void OnStockCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Lookup runs only while adding or editing, and only for non-empty text; the code is
            // trimmed before the search.
            if (!IsAddOrEditMode) return;
            if (string.IsNullOrEmpty((sender as ButtonEdit).Text)) return;
            string stockCode = (sender as ButtonEdit).Text.Trim();
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
            {
                DataRow stockRow;
                
                stockRow = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
                if (stockRow.RowState == DataRowState.Deleted)
                    continue;
            }
            Business.bllProduct processor = new Business.bllProduct();
            // Finds the product by its code through bllProduct. Only the first returned row is
            // used.
            DataTable dt = processor.GetDataByKey(stockCode);
            if (dt.Rows.Count > 0)//编码存在
            {
                SearchStockCallBack(dt.Rows[0]);
                // Rebuilds the filter to match the goods code just written into the focused row.
                gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
            }
            else
            {
                // Cancelling validation keeps focus in the editor until a known code is entered or
                // the text is cleared, because empty text returns early above.
                e.Cancel = true;
                Msg.Warning("货品编号不存在！");
            }
        }


        /// <summary>
        /// 读取物料档案数据
        /// </summary>
        /// <param name="resultRow"></param>
        private void SearchStockCallBack(DataRow resultRow)
        {
            //如果搜索出的行对象不存在
            if (resultRow == null) return;

            // Every value is written into the focused detail row, so the caller must have focus on
            // the row being filled.
            int focusedRowHandle = gvDetail.FocusedRowHandle;


            gvDetail.SetRowCellValue(focusedRowHandle, colD_StockCode, ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));//货号
            gvDetail.SetRowCellValue(focusedRowHandle, colD_StockName, ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));//名称
            gvDetail.SetRowCellValue(focusedRowHandle, colD_Standard, ConvertEx.ToString(resultRow[tb_Goods.Standard]));//规格
            gvDetail.SetRowCellValue(focusedRowHandle, ColD_Color, ConvertEx.ToString(resultRow[tb_Goods.Color]));//色泽
            gvDetail.SetRowCellValue(focusedRowHandle, ColD_Unit, ConvertEx.ToString(resultRow[tb_Goods.Unit]));//单位
            // A newly picked item starts with quantity 1.
            gvDetail.SetRowCellValue(focusedRowHandle, colD_Qty, 1);//初始数量为1

            // Commits the cell edits to the bound DataRow so later reads through GetDataRow see
            // them.
            gvDetail.UpdateCurrentRow();
        }

        /// <summary>
        /// 结算金额计算
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Only price or quantity changes trigger recalculation. The row amount is computed
            // first because the header total reads the amount column summaries.
            if (e.Column == colD_Price || e.Column == colD_Qty)
            {
                //计算详情表中的【金额】
                UpdateDetailAmount();

                //更新业务单据表中【金额】
                UpdateTotalAmount();
            }
        }

        /// <summary>
        /// 业务单据表中更新【金额】
        /// </summary>
        private void UpdateTotalAmount()
        {
            // The header total is (sum of Amount + sum of Amount1) × txtProfit × txtRate. Example:
            // sums of 100 and 20 with both factors at 1 give 120; with txtRate at 1.1 they give
            // 132. The value is written through the binding, not only to the editor.
            decimal totalAmount = (ConvertEx.ToDecimal(colD_Amount.SummaryItem.SummaryValue)+ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue))*ConvertEx.ToDecimal(txtProfit.Text)*ConvertEx.ToDecimal(txtRate.Text);
            SetEditorBindingValue(txtAmount, totalAmount);
        }
        
        /// <summary>
        /// 计算详情表中的【金额】
        /// </summary>
        private void UpdateDetailAmount()
        {
            // Price and quantity are read from the focused row's DataRow rather than from the cell
            // editors.
            decimal price = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Price]);
            decimal qty = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Qty]);
            // Rounds to 2 decimals with banker's rounding. Example: price 3.333 × qty 3 = 9.999
            // gives 10.00, 2.345 gives 2.34, and 2.355 gives 2.36.
            decimal tradeAmount = Math.Round(price * qty, 2, MidpointRounding.ToEven);
            gvDetail.SetFocusedRowCellValue(colD_Amount, tradeAmount);

            gvDetail.UpdateCurrentRow();
        }
           

        #endregion

        #region Set Summary Editor and Detail Editor

        /// <summary>
        /// 汇总行金额清零
        /// </summary>
        /// <param name="summaryRow"></param>
        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
            
            // Only the Amount column is reset; other summary fields keep their values.
            summaryRow[tb_Business.Amount] = 0;
        }

        #endregion

        #region Override DataAction Methods

        /// <summary>
        /// 新增: 按照用户的参数准备一组空数据供编辑.
        /// </summary>
        /// <param name="sender"></param>
        public override void DoAdd(IButtonInfo sender)
        {
            // The base call prepares the new blank document first, so the defaults below are
            // written into that new row.
            base.DoAdd(sender);
            SetEditorBindingValue(txtIsAddStock, "1");          /* 是否增加库存[入库为1，出库为-1]*/
            // Rate and profit start at 1, so the total formula leaves the summed amounts unchanged
            // until the user edits them.
            SetEditorBindingValue(txtRate, "1");                /*税率*/
            SetEditorBindingValue(txtProfit, "1");              /*运费*/

            // The connected-document field can't be typed into on a new document.
            txtConnectedID.Enabled = false;

            //窗口打开时获取各共享变量

            string fileName = "";//声明文件名为空
            //*************窗口启动时获取变量并附初值********************
            string fullName = Application.StartupPath + @"\Config.ini";//获取File文件的路径
            // The warehouse defaults to the LoginWindow/当前部门 entry of Config.ini in the startup
            // folder. Without that file, it is set to an empty string.
            if (File.Exists(fullName))//若文件存在
            {
                IniFile file = new IniFile(fullName);//对File文件进行操作
                file.IniReadValue("LoginWindow", "当前部门");
                fileName = file.IniReadValue("LoginWindow", "当前部门");
            }
            
            SetEditorBindingValue(txtWarehouseID, fileName);    // 发出仓库

            // Appends ten blank goods rows. Each call with buttonIndex 0 adds at the end and moves
            // focus to the new row.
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

            // Appends six blank receiver rows in the same way.
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);

            // Each append left focus on the last row, so both grids are sent back to the first
            // row.
            this.gvReceiveNote.FocusedRowHandle = 0;
            this.gvDetail.FocusedRowHandle = 0;
        }

        /// <summary>
        /// 修改: 修改已经存储的单据.
        /// </summary>
        /// <param name="sender"></param>
        public override void DoEdit(IButtonInfo sender)
        {
            // The same blank rows are appended after the existing ones. Those left empty are
            // removed again by DoSave before validation.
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
            this.gvReceiveNote.FocusedRowHandle = 0;
            this.gvDetail.FocusedRowHandle = 0;
            
        }

        /// <summary>
        /// 保存: 新增或修改时最后步骤，保存进数据源.
        /// </summary>
        /// <param name="sender"></param>
        public override void DoSave(IButtonInfo sender)
        {
            // Pushes the value still being typed in the active editor into the data before totals
            // and validation read it.
            UpdateLastControl();          //确认数据输入的完整性

            //总的实付金额的统计
            UpdateTotalAmount();

            #region check/remove invalidate data

            /**************************************** 详情 ******************************************/
            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Business.__TableName]))
                return;
            //移除无效的单据记录行
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
            {
                // Rows in Deleted state are skipped, because reading their current values throws
                // in ADO.NET.
                DataRow detailRow;
                
                detailRow = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
                if (detailRow.RowState == DataRowState.Deleted)
                    continue;
                //非已删除行，物料编码为空则删除该行
                if (ConvertEx.ToString(detailRow[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Remove(detailRow);
                    // Remove shifts the later rows down by one, so the index steps back to recheck
                    // the same position. Example: for [A, blank, blank, B], removing at 1 leaves
                    // [A, blank, B], and index 1 is checked again.
                    i--;
                }
            }

            /**************************************** 收货人 ******************************************/
            //移除无效的单据记录行
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow detailRow;

                detailRow = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows[i];
                if (detailRow.RowState == DataRowState.Deleted)
                    continue;
                //非已删除行，收货人为空则删除该行
                if (ConvertEx.ToString(detailRow[tb_BusinessReceiveNote.ReceiveUser]) == string.Empty)
                {
                    // Same step-back as the goods loop, here for receiver rows with no receiver.
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Remove(detailRow);
                    i--;
                }
            }
            #endregion

            #region check original data and update data

            // Runs after the blank rows are removed, so only rows the user actually filled are
            // checked.
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName]))
                return;
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName]))
                return;
            // A modification log is written only for a plain modify, not for a version-change
            // save.
            if ((_UpdateType == UpdateType.Modify) && !(_BLL as Business.bllBusiness).OnChangeVersion)
                _BLL.WriteLog();//保存修改日志

            #endregion

            #region Save Data

            // Builds the DataSet to save from the current document according to the update type.
            // The SaveResult carries success, the document number and a tag.
            DataSet saveData = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
            SaveResult result = _BLL.Save(saveData);
            if (result.Success)
            {
                // Attachments are posted under the returned document number. This is the only
                // point where a newly added document can post them, because it has no number
                // before this save.
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);

                // A new document's summary row receives its assigned key.
                if (_UpdateType == UpdateType.Add)
                    _BLL.DataBindRow[tb_Business.__KeyName] = result.DocNo;

                if (_UpdateType == UpdateType.Modify)
                    _BLL.NotifyUser();

                // After a version-change save, the result's Tag is stored as the new version
                // number and the flag is cleared, so the next save is an ordinary one.
                if ((_BLL as Business.bllBusiness).OnChangeVersion)
                {
                    _BLL.DataBindRow[tb_Business.VerNo] = result.Tag;
                    (_BLL as Business.bllBusiness).OnChangeVersion = false;
                }

                // Copies the saved values into the summary list row and rebinds the header editors
                // to it.
                UpdateSummaryRow((_BLL as Business.bllBusiness).DataBindRow);              //save change
                DoBindingSummaryEditor((_BLL as Business.bllBusiness).DataBinder);         //update summary

                // Moves the summary grid to its last row when a document was added.
                if (_UpdateType == UpdateType.Add)
                    gvSummary.MoveLast();

                //启用其他按钮的状态
                base.DoSave(sender);

                Msg.ShowInformation("保存成功!");
            }
            else
                Msg.Warning("保存失败!");

            #endregion
        }

        public override void DoUNDO(IButtonInfo sender)
        {
            base.DoUNDO(sender);
        }

        /// <summary>
        /// 变更版本: 保存新版本
        /// </summary>
        /// <param name="button"></param>
        public override void DoChangeVersion(IButtonInfo button)
        {
            // The base call runs first. The fields below change only if it reports no error.
            base.DoChangeVersion(button);

            if (!button.ErrorOccurred)
            {
                // The version field shows the marker *变更*, and approval date and user are cleared
                // to DBNull.
                SetEditorBindingValue(txtVerNo, "*变更*");
                SetEditorBindingValue(txtAppDate, DBNull.Value);
                SetEditorBindingValue(txtAppUser, DBNull.Value);
            }
        }

        /// <summary>
        /// 修改历史
        /// </summary>
        /// <param name="button"></param>
        public override void DoShowModifyHistory(IButtonInfo button)
        {
            // Requires a focused summary row, then opens the modification log for this form's Name
            // as an MDI child.
            AssertFocusedRow();
            System.Windows.Forms.Form form = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmModifyLog));
            (form as frmModifyLog).ShowModifyLog(this.Name);
        }

        /// <summary>
        /// 版本历史
        /// </summary>
        /// <param name="button"></param>
        public override void DoShowVersionHistory(IButtonInfo button)
        {
            // Opens the version history for the focused document's key and this form's type.
            AssertFocusedRow();
            System.Windows.Forms.Form form = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmBusinessLog));
            (form as frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL, GetSummaryFieldValue(tb_Business.__KeyName), this.GetType());
        }

        #endregion

        #region Button Action 检查自定义按钮当前是否可用

        protected override void ButtonStateChanged(UpdateType currentState)
        {
            // Detail editors, the grids' custom buttons and both grids are editable only while
            // DataChanged is true.
            SetDetailEditorsAccessable(panelDetailPage, DataChanged);
            SetGridCustomButtonAccessable(this.gcDetail, DataChanged);
            SetGridCustomButtonAccessable(this.gcReceiveNote, DataChanged);

            gvDetail.OptionsBehavior.Editable = DataChanged;
            this.gvReceiveNote.OptionsBehavior.Editable = DataChanged;

            // These header fields stay locked in every state. The amount is always computed by
            // UpdateTotalAmount.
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
            // Also toggles the custom buttons of gcDetail only. The buttons of gcReceiveNote are
            // set in ButtonStateChanged.
            SetGridCustomButtonAccessable(this.gcDetail, value);
        }

        #endregion

        #region Data Binding

        /// <summary>
        /// 绑定汇总表数据
        /// </summary>
        /// <param name="dataSource"></param>
        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            // A null source leaves the current editor bindings as they are.
            if (dataSource == null)
                return;
           

            // Each editor is bound to one tb_Business column of the given table.
            DataBinder.BindingTextEdit(this.txtHappenDay, dataSource, tb_Business.HappenDay);
            DataBinder.BindingTextEdit(this.txtAmount, dataSource, tb_Business.Amount);       /*金额*/

            DataBinder.BindingTextEdit(this.txtAppDate, dataSource, tb_Business.AppDate);     /*审核日期*/
            DataBinder.BindingTextEdit(this.txtAppUser, dataSource, tb_Business.AppUser);     /*审核人*/
            DataBinder.BindingTextEdit(this.txtCreatedBy, dataSource, tb_Business.CreatedBy); /*作者*/
            DataBinder.BindingTextEdit(this.txtCreationDate, dataSource, tb_Business.CreationDate);   /*编制日期*/
            DataBinder.BindingTextEdit(this.txtCustomer, dataSource, tb_Business.CustomerID);   /*客户*/ 
            
            DataBinder.BindingTextEdit(this.txtContractID, dataSource, tb_Business.ContractID);
            DataBinder.BindingTextEdit(this.txtConnectedID, dataSource, tb_Business.ConnectedID);
            DataBinder.BindingTextEdit(this.txtSONO, dataSource, tb_Business.OrderID);        /*订单号*/
            DataBinder.BindingTextEdit(this.txtRemark, dataSource, tb_Business.Remark);       /*备注*/
            DataBinder.BindingTextEdit(this.txtSalesman, dataSource, tb_Business.Salesman);   /*业务员*/
            DataBinder.BindingTextEdit(this.txtVerNo, dataSource, tb_Business.VerNo);            //版本号

            DataBinder.BindingTextEdit(this.txtIsAddStock, dataSource, tb_Business.IsAddStock);   /*出库入库标志位*/

            DataBinder.BindingTextEdit(this.txtGoodsID, dataSource, tb_Business.GoodsID);/*货品编号*/
            DataBinder.BindingTextEdit(this.txtGoodsName, dataSource, tb_Business.GoodsName);/*货品名称*/
            DataBinder.BindingTextEdit(this.txtStandard, dataSource, tb_Business.Standard);/*规格*/
            DataBinder.BindingTextEdit(this.txtProfit, dataSource, tb_Business.Profit);        //运费
            DataBinder.BindingTextEdit(this.txtRate, dataSource, tb_Business.Rate);            //税率
            DataBinder.BindingTextEdit(this.txtWarehouseID, dataSource, tb_Business.WarehouseID);        //仓库
        }

        #endregion

        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {
            // buttonIndex 0 appends a row at the end; 1 inserts a row at the focused position.
            if (buttonIndex == 0)
                gvDetail.MoveLast();
            // An empty grid has no focused row to insert before, so the call falls back to
            // appending.
            if (gridView.RowCount == 0)
                buttonIndex = 0;
            if (gridView == gvDetail)
            {
                DataRow detailRow = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].NewRow();
                // The Queue value is generated from the grid's queue column before the new row is
                // added to the table.
                string queue = new GenerateSortID().Generate(gvDetail, colD_Queue);
                detailRow[tb_BusinessDetail.Queue] = queue;
                if (buttonIndex == 0)
                {
                    // Refreshing the data source makes the appended row visible, so RowCount - 1
                    // is its handle.
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Add(detailRow);
                    gcDetail.RefreshDataSource();
                    gvDetail.FocusedRowHandle = gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    // Inserts the new row at the table index equal to the focused row handle.
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.InsertAt(detailRow, gvDetail.FocusedRowHandle);
                    gvDetail.FocusedRowHandle = gvDetail.FocusedRowHandle - 1;
                }
                // Focus goes to the first visible column so typing starts there.
                gvDetail.FocusedColumn = gvDetail.VisibleColumns[0];
            }
            if (gridView == gvReceiveNote)
            {
                DataRow detailRow = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].NewRow();
                // The receiver grid uses its own queue column, colD_Queue1.
                string queue = new GenerateSortID().Generate(gvReceiveNote, colD_Queue1);
                detailRow[tb_BusinessReceiveNote.Queue] = queue;
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Add(detailRow);
                    gcReceiveNote.RefreshDataSource();
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.InsertAt(detailRow, gvReceiveNote.FocusedRowHandle);
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.FocusedRowHandle - 1;
                }
                gvReceiveNote.FocusedColumn = gvReceiveNote.VisibleColumns[0];
            }
        }

        #region 收集数据

        private bool ValidatingSummaryData(DataTable summary)
        {
            //基本信息部分
            if (ConvertEx.ToString(txtCustomer.EditValue) == string.Empty)
            {

            }

            //摘要表
            return true;
        }

        private bool ValidatingDetailData(DataTable detail)
        {
            // i counts only non-deleted rows. It serves as the row handle of the offending row,
            // assuming the grid shows live rows in table order. Example: for [ok, deleted, blank],
            // i is 1 at the blank row.
            int i = 0;
            foreach (DataRow r in detail.Rows)
            {
                if (r.RowState == DataRowState.Deleted)
                    continue;
                //非已删除行
                if (ConvertEx.ToString(r[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    // On the first row without a goods code, focus goes to that row's code cell, a
                    // warning is shown, and saving stops.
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

        protected override bool DoSearchSummary()
        {
            // Queries summaries by document-number range and document-date range, then shows the
            // summary page.
            DataTable summaryTable = (_BLL as bllBusiness).GetSummaryByParam(this.txt_DocNoFrom.Text, this.txt_DocNoTo.Text, this.txt_DocDateFrom.DateTime, this.txt_DocDateTo.DateTime);
            DoBindingSummaryGrid(summaryTable);
            ShowSummaryPage(true);
            // true only when at least one document was found. A null table counts as none.
            return (summaryTable != null && summaryTable.Rows.Count > 0);
        }

        protected override void DoBindingDetailGrid(DataSet dataSource)
        {
            // The data source is cleared before the new table is attached, so the grid drops its
            // previous binding first.
            gcDetail.DataSource = null;
            gcDetail.DataSource = dataSource.Tables[tb_BusinessDetail.__TableName];

            DataTable attachment = dataSource.Tables[tb_AttachFile.__TableName];
            // The attachment table is handed to the attachment control before that control binds
            // to it.
            this.ucAttachment1.StorateStrategy.AttachmentStorage = attachment;
            this.ucAttachment1.DoBindDataSource();

            gcReceiveNote.DataSource = null;
            gcReceiveNote.DataSource = dataSource.Tables[tb_BusinessReceiveNote.__TableName];
            
        }
        #endregion

        #region 收集明细数据

        private bool ValidatingDetailData1(DataTable detail)
        {
            int i = 0;
            foreach (DataRow r in detail.Rows)
            {
                if (r.RowState == DataRowState.Deleted)
                    continue;
                //非已删除行
                if (ConvertEx.ToString(r[tb_BusinessReceiveNote.ReceiveUser]) == string.Empty)
                {
                }
                i++;
            }
            return true; 
        }
        #endregion

        #region 录入附件

        private void ucAttachment1_OnPostAttachmentData(object data)
        {
            AssertFocusedRow();
            // A document that is still being added has no document number yet; DoSave posts its
            // attachments once the save returns one.
            if (_UpdateType == UpdateType.Add) return;
            string docNo = GetSummaryFieldValue(tb_Business.__KeyName);

            // For a stored document, attachments are posted at once under the focused document's
            // key.
            PostAttachFiles(data as DataTable, docNo);
        }

        #endregion
    }

}
