/*
 * Runs a Windows Forms document screen for 时段特价 promotions: a header row in tb_Promotion, goods
 * lines in tb_PromotionDetail, receive-note lines in tb_PromotionReceiveNote, and attached files.
 * The base business form drives the add, edit, save, undo and search flows and calls the overrides
 * here as hooks. All of them share the dataset _BLL.CurrentBusiness and the current _UpdateType.
 * DoSearchSummary fills the summary grid, and a double-click opens the focused document for
 * viewing or editing. DoAdd and DoEdit pad both grids with blank lines through CreateOneDetail,
 * which are filled by goods-code validation or by the frmSelectGoods dialog. DoSave strips the
 * blank lines, validates, saves, posts attachments under the returned document number and
 * refreshes the summary row.
 */
namespace FormModule
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Windows.Forms;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid.Views.Base;
	using System.Data.SqlClient;
	using Library;
	using Core.Interfaces;
	using Common;
	using Models;
	using Business;
	using System.IO;
	using Core.BLL_Base;
	using DevExpress.XtraEditors.Controls;


    /// <summary>
    /// 特价商品审批权限 的摘要说明。
    /// </summary>
    public partial class frmTimeSpecial : Library.frmBaseBusinessForm
    {
        private System.ComponentModel.IContainer components = null;
        #region 打印
        private grproLib.GridppReport Report = new grproLib.GridppReportClass();
        #endregion
        public frmTimeSpecial()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeForm runs on Load, so _BLL and the view fields exist only once the form has
        /// loaded.
        /// </summary>
        private void frmSO_Load(object sender, System.EventArgs e)
        {
            InitializeForm();
        }

        /// <summary>
        /// The form's business object (时段特价 documents in tb_Promotion), its summary list and its
        /// detail panel, then the common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            _BLL = new bllPromotion(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            // The three fields are assigned before base.InitializeForm is called, so the shared
            // preparation runs with this form's business object and views already in place.
            base.InitializeForm();
        }

        /// <summary>
        /// Walks the visible columns from the right and stops at the first editable one, returning
        /// whether it is the focused column. Example: A and B editable, C read-only, B focused at
        /// index 1: C is skipped, B matches at i = 1, so the result is true. With no editable
        /// column it returns true. An unlisted focused column gives IndexOf = -1 and so false.
        /// </summary>
        private static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            int focusedIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                GridColumn column = view.VisibleColumns[i];
                if (!column.OptionsColumn.AllowEdit) continue;
                return focusedIndex == i;
            }
            return true;
        }

        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A double-click on the 打印 column toggles the cell between "打印" and "不打印". Any other
        /// column opens the focused document instead.
        /// </summary>
        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            if (gvSummary.FocusedColumn.Caption == "打印")
            {
                // Convert.ToString turns null or DBNull into an empty string, so an empty cell
                // goes to the else branch and becomes "打印".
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

                //双击汇总表事件
                try
                {
                    // Both guards end the double-click quietly when there is no current
                    // configuration or the summary grid has no data.
                    if (SystemConfig.CurrentConfig == null) return;

                    if (HasData() == false) return;

                    IButtonInfo button = _buttons.GetButtonByName("btnEdit");
                    // The configuration decides between edit and view. Edit also needs BUTTON_EDIT
                    // authority, and without it the double-click does nothing.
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
                        // After the document is shown, its detail editors are switched off so view
                        // mode cannot change it.
                        SetDetailEditorsAccessable(_DetailGroupControl, false);
                    }
                }
                catch { }

            }
        }

        protected override void SetViewMode()
        {
            base.SetViewMode();
            // The attachment control is switched along with the form so files can be added only
            // while editing.
            ucAttachment1.SetViewMode();
        }

        protected override void SetEditMode()
        {
            base.SetEditMode();
            ucAttachment1.SetEditMode();
            // The creator field stays disabled even in edit mode.
            txtCreatedBy.Enabled = false;
        }

        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            // The filter is built from the focused line's GoodsID with each single quote doubled,
            // so a code O'X becomes 'O''X' inside the literal. The second alternative is a fixed
            // value.
            gvDetail.FilterSqlPart = " And (货号 ='" + Common.ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";

        }


        private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
        }

        /// <summary>
        /// tb_Goods     
        /// </summary>
        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            // Goods codes are looked up only while adding or editing.
            if (this.IsAddOrEditMode == false) return;

            // An empty code passes validation and leaves the line unchanged.
            if (string.IsNullOrEmpty((sender as DevExpress.XtraEditors.ButtonEdit).Text)) return;

            string keyValue = (sender as DevExpress.XtraEditors.ButtonEdit).Text.Trim();
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[Models.tb_PromotionDetail.__TableName].Rows.Count; i++)
            {
                DataRow curRow = _BLL.CurrentBusiness.Tables[Models.tb_PromotionDetail.__TableName].Rows[i];
                if (curRow.RowState == DataRowState.Deleted) continue;
            }

            // The trimmed text is the key for the product lookup, and only the first returned row
            // is used.
            DataTable dtable = new bllProduct().GetDataByKey(keyValue);


            if (dtable.Rows.Count > 0)
            {     //找到了匹配行
                // On a match the focused line is filled and the goods filter is rebuilt from the
                // new GoodsID.
                SearchStockCallBack(dtable.Rows[0]);
                gvDetail.FilterSqlPart = " And (货号 ='" + Common.ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";

            }
            else
            {
                // Cancelling the validation keeps focus in the editor until a known code or an
                // empty value is entered.
                e.Cancel = true;
                Msg.Warning("货品编号不存在！");
            }
        }


        /// <summary>
        /// Copies five goods fields, each converted to a string, into the focused detail line.
        /// UpdateCurrentRow then commits them to the data row. A null row changes nothing.
        /// </summary>
        private void SearchStockCallBack(DataRow resultRow)
        {

            if (resultRow == null) return;


            int curRowHandle = gvDetail.FocusedRowHandle;
            gvDetail.SetRowCellValue(curRowHandle, colD_StockCode, Common.ConvertEx.ToString(resultRow[Models.tb_Goods.GoodsID]));
            gvDetail.SetRowCellValue(curRowHandle, colD_StockName, Common.ConvertEx.ToString(resultRow[Models.tb_Goods.GoodsName]));
            gvDetail.SetRowCellValue(curRowHandle, colD_Standard, Common.ConvertEx.ToString(resultRow[Models.tb_Goods.Standard]));//规格
            gvDetail.SetRowCellValue(curRowHandle, ColD_Color, Common.ConvertEx.ToString(resultRow[Models.tb_Goods.Color]));//色号
            gvDetail.SetRowCellValue(curRowHandle, ColD_Unit, Common.ConvertEx.ToString(resultRow[Models.tb_Goods.Unit]));//单位

            gvDetail.UpdateCurrentRow();

        }
        #region 绑定单据控件值

        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {


        }
        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
            // Amount is the header field reset to zero here.
            summaryRow[Models.tb_Promotion.Amount] = 0;
        }

        public override void DoAdd(IButtonInfo sender)
        {
            // After the base creates the new header row, IsAddStock, Rate and Profit get the
            // default "1".
            base.DoAdd(sender);
            SetEditorBindingValue(txtIsAddStock, "1");
            SetEditorBindingValue(txtRate, "1");//点数
            SetEditorBindingValue(txtProfit, "1");//优惠点数
            txtConnectedID.Enabled = false;
            //添加缺省值
            string wareHouseID = "";

            //取config中的值
            //读取主窗体中当前仓库的值的内容
            string _configPath = Application.StartupPath + "\\Config.ini";
            // The warehouse default is the LoginWindow/当前部门 entry of Config.ini beside the
            // executable. If the file is missing, an empty string is written instead.
            if (File.Exists(_configPath))
            {
                IniFile confg = new IniFile(_configPath);
                confg.IniReadValue("LoginWindow", "当前部门");
                wareHouseID = confg.IniReadValue("LoginWindow", "当前部门");
            }
            SetEditorBindingValue(txtWarehouseID, wareHouseID);



            //对窗体每个页面添加10行空行
            CreateOneDetail(gvDetail, 0);
            // Each call appends one blank goods line. DoSave later removes every line left with an
            // empty GoodsID, so unused padding is never saved.
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);



            //对窗体每个页面添加6行空行
            CreateOneDetail(gvReceiveNote, 0);
            // Six blank receive-note lines are appended. Any line still without a ReceiveUser is
            // dropped in DoSave.
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);

            // Each append moved focus to the new last line, so focus is put back on the first line
            // of both grids.
            gvReceiveNote.FocusedRowHandle = 0;
            //新增时，使Grid获得焦点
            gvDetail.FocusedRowHandle = 0;
        }

        public override void DoEdit(IButtonInfo sender)
        {
            // Editing pads the grids like DoAdd. The blank lines come after the existing lines,
            // and the connection field stays disabled.
            base.DoEdit(sender);
            txtConnectedID.Enabled = false;

            //对窗体每个Grid页面添加10行空行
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


            //对窗体每个页面添加6行空行
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);

            gvReceiveNote.FocusedRowHandle = 0;
            //编辑时，使Grid获得焦点
            gvDetail.FocusedRowHandle = 0;
        }

        public override void DoSave(IButtonInfo sender)
        {

            // UpdateLastControl is called before any check reads the data tables.
            UpdateLastControl();

            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[Models.tb_Promotion.__TableName])) return;

            for (int i = 0; i < _BLL.CurrentBusiness.Tables[Models.tb_PromotionDetail.__TableName].Rows.Count; i++)
            {
                DataRow curRow = _BLL.CurrentBusiness.Tables[Models.tb_PromotionDetail.__TableName].Rows[i];
                if (curRow.RowState == DataRowState.Deleted) continue;
                if (Common.ConvertEx.ToString(curRow[Models.tb_PromotionDetail.GoodsID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[Models.tb_PromotionDetail.__TableName].Rows.Remove(curRow);
                    i--;
                }
            }
            // The same removal is done for receive-note lines that have no ReceiveUser.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[Models.tb_PromotionReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow curRow = _BLL.CurrentBusiness.Tables[Models.tb_PromotionReceiveNote.__TableName].Rows[i];
                if (curRow.RowState == DataRowState.Deleted) continue;
                if (Common.ConvertEx.ToString(curRow[Models.tb_PromotionReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[Models.tb_PromotionReceiveNote.__TableName].Rows.Remove(curRow);
                    i--;
                }
            }
            // Validation runs only after the blank padding lines have been removed.
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[Models.tb_PromotionDetail.__TableName])) return;
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[Models.tb_PromotionReceiveNote.__TableName])) return;



            // The log is written before the save, and only for a modify that is not part of a
            // version change.
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion)
                _BLL.WriteLog();

            // The data to post is built from the working dataset according to _UpdateType, and
            // Save reports success, the document number and a tag.
            DataSet postData = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
            SaveResult result = _BLL.Save(postData);


            if (result.Success)
            {
                // Attachments are posted only after a successful save. This gives a new document's
                // files their DocID, since ucAttachment1_OnPostAttachmentData skips posting while
                // adding.
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);

                if (_UpdateType == UpdateType.Add)
                    _BLL.DataBindRow[Models.tb_Promotion.__KeyName] = result.DocNo;

                if (_UpdateType == UpdateType.Modify)
                    _BLL.NotifyUser();//发送消息通知

                // After a version change, the version number comes from result.Tag, replacing the
                // "*变更*" mark. The flag is then cleared so the next save is an ordinary one.
                if (_BLL.OnChangeVersion)
                {
                    _BLL.DataBindRow[Models.tb_Promotion.VerNo] = result.Tag;
                    _BLL.OnChangeVersion = false;
                }
                // The summary row and the bound editors are refreshed from the saved row, and a
                // new document is focused as the last summary row.
                UpdateSummaryRow(_BLL.DataBindRow);
                DoBindingSummaryEditor(_BLL.DataBinder);

                if (_UpdateType == UpdateType.Add)
                    gvSummary.MoveLast();

                // base.DoSave runs only when the save succeeded. A failure shows a warning and
                // leaves the form as it was.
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

        public override void DoChangeVersion(IButtonInfo button)
        {
            // If the base version change reports no error, the version is marked "*变更*" and the
            // approval date and approver are cleared.
            base.DoChangeVersion(button);
            if (!button.ErrorOccurred)
            {
                //修改标记值
                SetEditorBindingValue(txtVerNo, "*变更*");
                SetEditorBindingValue(txtAppDate, DBNull.Value);
                SetEditorBindingValue(txtAppUser, DBNull.Value);
            }
        }

        public override void DoShowModifyHistory(IButtonInfo button)
        {
            // A focused summary row is asserted before the modification log opens for this form's
            // name.
            AssertFocusedRow();
            //单据更改记录
            Form frm = MdiTools.OpenChildForm((this.MdiParent as IMdiForm), typeof(frmModifyLog));
            (frm as frmModifyLog).ShowModifyLog(this.Name);

        }

        public override void DoShowVersionHistory(IButtonInfo button)
        {
            // The version history opens for the focused document's key and this form type.
            AssertFocusedRow();
            //单据版本记录
            Form frm = MdiTools.OpenChildForm((this.MdiParent as IMdiForm), typeof(frmBusinessLog));
            (frm as frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL,
                GetSummaryFieldValue(Models.tb_Promotion.__KeyName), this.GetType());
        }

        #endregion

        #region 改变窗体状态事件

        protected override void ButtonStateChanged(Common.UpdateType currentState)
        {


            // The grids and detail editors are editable only while a document is being added or
            // edited.
            SetDetailEditorsAccessable(panelDetailPage, DataChanged);
            // DataChanged drives every grid and detail editor together, so all of them are
            // editable only while adding or editing.
            SetGridCustomButtonAccessable(gcDetail, DataChanged);
            SetGridCustomButtonAccessable(gcReceiveNote, DataChanged);
            gvDetail.OptionsBehavior.Editable = DataChanged;
            gvReceiveNote.OptionsBehavior.Editable = DataChanged;

            // These fields stay locked in every state, since their values are set by code or by
            // the save.
            txtSONO.Properties.ReadOnly = true;
            txtVerNo.Enabled = false;
            txtAppDate.Enabled = false;
            txtAppUser.Enabled = false;

            txtAmount.Enabled = false;
        }

        public override bool ButtonAuthorized(int authorityValue)
        {
            return base.ButtonAuthorized(authorityValue);
        }

        protected override void SetDetailEditorsAccessable(Control panel, bool value)
        {
            base.SetDetailEditorsAccessable(panel, value);
            // The detail grid's custom buttons follow the detail editors. The receive-note grid's
            // buttons are switched only in ButtonStateChanged.
            SetGridCustomButtonAccessable(gcDetail, value);
        }


        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            // A null source leaves every editor binding as it was.
            if (dataSource == null) return;

            DataBinder.BindingTextEdit(txtHappenDay, dataSource, Models.tb_Promotion.HappenDay);
            DataBinder.BindingTextEdit(txtAppDate, dataSource, Models.tb_Promotion.AppDate);
            DataBinder.BindingTextEdit(txtAppUser, dataSource, Models.tb_Promotion.AppUser);
            DataBinder.BindingTextEdit(txtCreatedBy, dataSource, Models.tb_Promotion.CreatedBy);
            DataBinder.BindingTextEdit(txtCreationDate, dataSource, Models.tb_Promotion.CreationDate);
            DataBinder.BindingTextEdit(txtdatefrom, dataSource, Models.tb_Promotion.datefrom);
            DataBinder.BindingTextEdit(txtdateto, dataSource, Models.tb_Promotion.dateto);
            DataBinder.BindingTextEdit(txtCustomer, dataSource, Models.tb_Promotion.CustomerID);
            DataBinder.BindingTextEdit(txtContractID, dataSource, Models.tb_Promotion.price);

            DataBinder.BindingTextEdit(txtConnectedID, dataSource, Models.tb_Promotion.ConnectedID);
            DataBinder.BindingTextEdit(txtSONO, dataSource, Models.tb_Promotion.OrderID);

            DataBinder.BindingTextEdit(txtRemark, dataSource, Models.tb_Promotion.Remark);
            DataBinder.BindingTextEdit(txtSalesman, dataSource, Models.tb_Promotion.Salesman);
            DataBinder.BindingTextEdit(txtVerNo, dataSource, Models.tb_Promotion.VerNo);//版本
            DataBinder.BindingTextEdit(txtIsAddStock, dataSource, Models.tb_Promotion.IsAddStock);
            //货品
            DataBinder.BindingTextEdit(txtGoodsID, dataSource, Models.tb_Promotion.GoodsID);//货号
            DataBinder.BindingTextEdit(txtGoodsName, dataSource, Models.tb_Promotion.GoodsName);//货名
            DataBinder.BindingTextEdit(txtStandard, dataSource, Models.tb_Promotion.Standard);//规格

            DataBinder.BindingTextEdit(txtProfit, dataSource, Models.tb_Promotion.Profit);//优惠点数
            DataBinder.BindingTextEdit(txtRate, dataSource, Models.tb_Promotion.Rate);//倍数
            DataBinder.BindingTextEdit(txtWarehouseID, dataSource, Models.tb_Promotion.WarehouseID); //仓库


        }

        #endregion
        #region 基本操作

        /// <summary>
        /// buttonIndex 0 appends a row at the end and 1 inserts one at the focused row. An empty
        /// target grid always appends.
        /// </summary>
        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {
            DataRow curRow;

            //buttonIndex = 0:添加 1：插入
            if (buttonIndex == 0)
                gvDetail.MoveLast();
            // An empty grid has no focused line to insert at, so an insert becomes an append.
            if (gridView.RowCount == 0) buttonIndex = 0;


            #region 定货单商品明细加行

            if (gridView == gvDetail)
            {
                curRow = _BLL.CurrentBusiness.Tables[Models.tb_PromotionDetail.__TableName].NewRow();

                // The new line's Queue sort value is generated from the grid's current lines
                // before the line is added.
                string sortID = new GenerateSortID().Generate(gvDetail, colD_Queue);
                curRow[Models.tb_PromotionDetail.Queue] = sortID;

                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[Models.tb_PromotionDetail.__TableName].Rows.Add(curRow);
                    // After an append, the data source is refreshed and focus moves to the new
                    // last line.
                    gcDetail.RefreshDataSource();

                    gvDetail.FocusedRowHandle = gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    // The insert places the new data row at the index equal to the focused row
                    // handle. Focus is then moved to the handle one above.
                    _BLL.CurrentBusiness.Tables[Models.tb_PromotionDetail.__TableName].Rows.InsertAt(curRow, gvDetail.FocusedRowHandle);
                    gvDetail.FocusedRowHandle = gvDetail.FocusedRowHandle - 1;

                }
                // Focus lands on the first visible column, so entry starts at the left of the
                // line.
                gvDetail.FocusedColumn = gvDetail.VisibleColumns[0];
            }
            #endregion
            #region 物流信息加行
            if (gridView == gvReceiveNote)
            {
                curRow = _BLL.CurrentBusiness.Tables[Models.tb_PromotionReceiveNote.__TableName].NewRow();

                string sortID = new GenerateSortID().Generate(gvReceiveNote, colD_Queue1);
                curRow[Models.tb_PromotionReceiveNote.Queue] = sortID;

                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[Models.tb_PromotionReceiveNote.__TableName].Rows.Add(curRow);
                    gcReceiveNote.RefreshDataSource();

                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[Models.tb_PromotionReceiveNote.__TableName].Rows.InsertAt(curRow, gvReceiveNote.FocusedRowHandle);
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.FocusedRowHandle - 1;

                }
                gvReceiveNote.FocusedColumn = gvReceiveNote.VisibleColumns[0];
            }
            #endregion

        }

        private bool ValidatingSummaryData(DataTable summary)
        {
            //非空判断


            if (string.IsNullOrEmpty(Common.ConvertEx.ToString(txtCustomer.EditValue)))
            {
            }
            return true;
        }


        /// <summary>
        /// Activerow counts only the rows that are not deleted, and is used as the grid row handle
        /// of the offending line. Example: rows [deleted, A, blank] give Activerow 1 at the blank
        /// row, so handle 1 is focused. The first empty GoodsID stops the save with a warning.
        /// </summary>
        private bool ValidatingDetailData(DataTable detail)
        {
            //非空判断
            int Activerow = 0;//当前行号

            foreach (DataRow curRow in detail.Rows)
            {
                if (curRow.RowState == DataRowState.Deleted) continue;
                if (Common.ConvertEx.ToString(curRow[Models.tb_PromotionDetail.GoodsID]) == string.Empty)
                {
                    gcDetail.Focus();
                    gvDetail.FocusedRowHandle = Activerow;
                    gvDetail.FocusedColumn = colD_StockCode;
                    Msg.Warning("货品编号不能为空!");
                    return false;
                }

                Activerow++;
            }
            return true;
        }

        /// <summary>
        /// 查询本单据的具体信息
        /// </summary>
        protected override bool DoSearchSummary()
        {
            // The document-number range and the date range from the search editors go to the
            // promotion business object's query.
            DataTable sourceTable = (_BLL as bllPromotion).GetSummaryByParam(
                txt_DocNoFrom.Text, txt_DocNoTo.Text,
                txt_DocDateFrom.DateTime, txt_DocDateTo.DateTime);

            DoBindingSummaryGrid(sourceTable);

            ShowSummaryPage(true);
            // The summary page is shown even when the search finds nothing. The result is true
            // only when at least one row came back.
            return sourceTable != null && sourceTable.Rows.Count > 0;
        }



        protected override void DoBindingDetailGrid(DataSet dataSource)
        {

            // The data source is set to null first, so the grid rebinds even when it receives a
            // table it already showed.
            gcDetail.DataSource = null;
            gcDetail.DataSource = dataSource.Tables[Models.tb_PromotionDetail.__TableName];

            DataTable attachTable = dataSource.Tables[Models.tb_AttachFile.__TableName];
            // The attachment control works directly on the dataset's attachment table.
            ucAttachment1.StorateStrategy.AttachmentStorage = attachTable;
            ucAttachment1.DoBindDataSource();

            gcReceiveNote.DataSource = null;
            gcReceiveNote.DataSource = dataSource.Tables[Models.tb_PromotionReceiveNote.__TableName];
        }
        private bool ValidatingDetailData1(DataTable detail)
        {
            //非空判断
            int Activerow = 0;//当前行号

            foreach (DataRow curRow in detail.Rows)
            {
                if (curRow.RowState == DataRowState.Deleted) continue;
                if (Common.ConvertEx.ToString(curRow[Models.tb_PromotionReceiveNote.ReceiveUser]) == string.Empty)
                {

                }
                Activerow++;
            }
            return true;
        }

        private void ucAttachment1_OnPostAttachmentData(object data)
        {
            // While adding there is no document number yet, so uploads wait for DoSave, which
            // posts them with the new DocNo.
            AssertFocusedRow();

            if (_UpdateType == UpdateType.Add)
                return;

            string docNo = GetSummaryFieldValue(Models.tb_Promotion.__KeyName);

            PostAttachFiles(data as DataTable, docNo);
        }

        private void PostAttachFiles(DataTable files, string docNo)
        {
            // An empty document number leaves the files untouched.
            if (docNo == string.Empty)
                return;

            foreach (DataRow curRow in files.Rows)
            {
                // Only newly added file rows get the document's DocID. Rows loaded earlier keep
                // theirs.
                if (curRow.RowState == DataRowState.Added)
                    curRow[Models.tb_AttachFile.DocID] = docNo;
            }

            _BLL.SaveAttachedFile(files);
            // AcceptChanges after saving marks every row unchanged, so the same files are not
            // posted again as added.
            files.AcceptChanges();
        }


        #endregion

        private void gcSummary_Click(object sender, EventArgs e)
        {

        }

        private void gvSummary_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            GridView View = sender as GridView;
            // Negative row handles are skipped, so only data rows are coloured.
            if (e.RowHandle < 0) return;

            string flagApp = View.GetRowCellDisplayText(e.RowHandle,
                View.Columns["FlagApp"]);
            // A summary row whose FlagApp displays as "N" is drawn in red.
            if (flagApp == "N")
            {
                e.Appearance.ForeColor = System.Drawing.Color.Red;
            }

        }

        public override void DoCopy(IButtonInfo sender)
        {
            // Copy opens the same goods-selection dialog as the connection field's button, with
            // null event args.
            txtConnectedID_ButtonClick(this, null);
        }
        #region 合约添加


        private void txtConnectedID_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
                // frmSelectGoods is given the business object as its detail source and
                // BusinessDetailCallBack to receive the chosen goods.
                frmSelectGoods.Execute(sender as DevExpress.XtraEditors.ButtonEdit, _BLL as ISelectBusinessDetailable, new BusinessDetailCallBack(BusinessDetailCallBack), this.Text);

        }


        private void colD_StockCode_DoubleClick(object sender, EventArgs e)
        {
                FormModule.frmSelectGoods.Execute(sender as DevExpress.XtraEditors.ButtonEdit, _BLL as ISelectBusinessDetailable, new BusinessDetailCallBack(BusinessDetailCallBack), this.Text);

        }

        /// <summary>
        /// 选货回调 (after frmBusinessProduct1's): each goods picked in frmSelectGoods is inserted as
        /// a line at the focused position with its code, name, standard, colour and unit.
        /// </summary>
        private void BusinessDetailCallBack(DataTable resultDataTable)
        {
            // Each chosen goods row is inserted as its own new line at the focused position and
            // filled through the focused handle. When the detail grid is empty, the first insert
            // becomes an append.
            if (resultDataTable == null || resultDataTable.Rows.Count == 0) return;
            for (int i = 0; i < resultDataTable.Rows.Count; i++)
            {
                DataRow resultRow = resultDataTable.Rows[i];
                CreateOneDetail(gvDetail, 1);
                int rowHandle = gvDetail.FocusedRowHandle;
                gvDetail.SetRowCellValue(rowHandle, colD_StockCode, resultRow["货品编号"]);
                gvDetail.SetRowCellValue(rowHandle, colD_StockName, resultRow["货品名称"]);
                gvDetail.SetRowCellValue(rowHandle, colD_Standard, resultRow["规格"]);
                gvDetail.SetRowCellValue(rowHandle, ColD_Color, resultRow["颜色"]);
                gvDetail.SetRowCellValue(rowHandle, ColD_Unit, resultRow["单位"]);
                gvDetail.UpdateCurrentRow();
            }
        }
        #endregion
    }
}
