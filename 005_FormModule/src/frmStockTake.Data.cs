/*
 * Gives the stock-take form its data handling. InitializeForm gives the base a bllBusiness, the
 * summary view and the detail panel. DoSearchSummary fills the summary list by number and date
 * range, and DoBindingDetailGrid attaches the detail, attachment and receive-note tables of a
 * loaded DataSet. ButtonStateChanged allows editing only while DataChanged is true.
 * CreateOneDetail adds rows carrying a GenerateSortID Queue value to _BLL.CurrentBusiness's
 * tables, and ValidatingDetailData fails on the first live detail row without a GoodsID.
 */
using System.Data;
using System.Windows.Forms;
using Business;
using Common;
using DevExpress.XtraGrid.Views.Grid;
using Library;
using Models;

namespace FormModule
{
    /// <summary>
    /// The parts of 库存盘点单 its code calls but does not define, written after frmPurchaseReceipt.
    /// </summary>
    public partial class frmStockTake
    {
        /// <summary>
        /// The form's business object (库存盘点单 documents in tb_Business), its summary list and
        /// its detail panel, then the common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            // The business object takes the form's Name; all three fields are set before
            // base.InitializeForm is called.
            _BLL = new bllBusiness(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            base.InitializeForm();
        }

        /// <summary>
        /// Only DataChanged drives these settings: true unlocks the detail editors, both grids'
        /// custom buttons and both grids, and false locks them.
        /// </summary>
        protected override void ButtonStateChanged(UpdateType currentState)
        {
            //明细资料页上的控件默认状态处理为不可用并且是非必须填写的
            SetDetailEditorsAccessable(panelDetailPage, this.DataChanged);
            //明细页上GIRD中的自定义按钮的状态处理
            SetGridCustomButtonAccessable(gcDetail, this.DataChanged);
            SetGridCustomButtonAccessable(gcReceiveNote, this.DataChanged);

            //明细资料中的表格是否可以编辑
            gvDetail.OptionsBehavior.Editable = this.DataChanged;
            gvReceiveNote.OptionsBehavior.Editable = this.DataChanged;

            // These follow the general calls, so txtSONO is read-only and txtVerNo, txtAppDate,
            // txtAppUser and txtAmount are disabled whatever DataChanged is.
            this.txtSONO.Properties.ReadOnly = true;
            this.txtVerNo.Enabled = false;
            this.txtAppDate.Enabled = false;
            this.txtAppUser.Enabled = false;
            this.txtAmount.Enabled = false;
        }

        /// <summary>
        /// 绑定单头表的编辑控件的数据源
        /// </summary>
        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            // No table means no binding call is made.
            if (dataSource == null)
                return;

            DataBinder.BindingTextEdit(txtHappenDay, dataSource, tb_Business.HappenDay);
            DataBinder.BindingTextEdit(txtAmount, dataSource, tb_Business.Amount);
            DataBinder.BindingTextEdit(txtAppDate, dataSource, tb_Business.AppDate);
            DataBinder.BindingTextEdit(txtAppUser, dataSource, tb_Business.AppUser);
            DataBinder.BindingTextEdit(txtCreatedBy, dataSource, tb_Business.CreatedBy);
            DataBinder.BindingTextEdit(txtCreationDate, dataSource, tb_Business.CreationDate);
            // Unlike the transfer and return forms, this form binds CustomerID to txtCustomer and
            // has one warehouse editor, txtWarehouseID, tied to WarehouseID.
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
        /// A buttonIndex of 0 appends and 1 inserts before the focused row; any other value leaves
        /// the new row unattached.
        /// </summary>
        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {
            // This moves gvDetail to its last row even when the receive-note grid was passed in.
            if (buttonIndex == 0)
                this.gvDetail.MoveLast();

            //缺省为在最后插入一行
            if (gridView.RowCount == 0)
                buttonIndex = 0;

            if (gridView == gvDetail)
            {
                DataRow insertRow = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].NewRow();
                // The Queue value is generated from the rows gvDetail shows before this row is
                // added.
                string tempValue = new Library.GenerateSortID().Generate(gvDetail, colD_Queue);
                insertRow[tb_BusinessDetail.Queue] = tempValue;
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Add(insertRow);
                    gcDetail.RefreshDataSource();
                    // Focus goes to handle RowCount - 1, the appended row when the grid follows
                    // table order.
                    this.gvDetail.FocusedRowHandle = this.gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    //在当前活动行前插入一行
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.InsertAt(insertRow, this.gvDetail.FocusedRowHandle);
                    // For example, focus on handle 1 puts the row at table position 1, then sets
                    // focus to handle 0. This needs a focused row, which the RowCount check above
                    // ensures.
                    this.gvDetail.FocusedRowHandle = this.gvDetail.FocusedRowHandle - 1;
                }
                this.gvDetail.FocusedColumn = this.gvDetail.VisibleColumns[0];
            }
            if (gridView == gvReceiveNote)
            {
                DataRow insertRow = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].NewRow();
                string tempValue = new Library.GenerateSortID().Generate(gvReceiveNote, colD_Queue1);
                insertRow[tb_BusinessReceiveNote.Queue] = tempValue;
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Add(insertRow);
                    gcReceiveNote.RefreshDataSource();
                    this.gvReceiveNote.FocusedRowHandle = this.gvReceiveNote.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.InsertAt(insertRow, this.gvReceiveNote.FocusedRowHandle);
                    this.gvReceiveNote.FocusedRowHandle = this.gvReceiveNote.FocusedRowHandle - 1;
                }
                this.gvReceiveNote.FocusedColumn = this.gvReceiveNote.VisibleColumns[0];
            }
        }

        /// <summary>
        /// 验证明细表的各字段的合法性
        /// </summary>
        private bool ValidatingDetailData(DataTable detail)
        {
            //记录检查的行数
            int inspectedRowsCount = 0;

            // The counter skips deleted rows, so it is the failing row's handle among shown rows.
            // For example, a deleted first row followed by an empty GoodsID row focuses handle 0.
            foreach (DataRow r in detail.Rows)
            {
                //已删除的行不需验证
                if (r.RowState == DataRowState.Deleted)
                    continue;
                // A deleted row's values cannot be read, so this check follows the Deleted skip.
                if (ConvertEx.ToString(r[tb_BusinessDetail.GoodsID]) == string.Empty)
                {
                    // The first failing row ends the check: grid focus, row handle and
                    // colD_StockCode are set before the warning, and false is returned.
                    this.gcDetail.Focus();
                    this.gvDetail.FocusedRowHandle = inspectedRowsCount;
                    this.gvDetail.FocusedColumn = this.colD_StockCode;
                    Msg.Warning("货品编号不能为空!");
                    return false;
                }
                inspectedRowsCount++;
            }
            // True also for an empty table.
            return true;
        }

        /// <summary>
        /// 查询表头数据
        /// </summary>
        protected override bool DoSearchSummary()
        {
            DataTable dtSearchResult = (_BLL as bllBusiness).GetSummaryByParam(this.txt_DocNoFrom.Text, this.txt_DocNoTo.Text, this.txt_DocDateFrom.DateTime, this.txt_DocDateTo.DateTime);
            // The grid is bound and the page shown even when the result is null or empty; the
            // caller learns only from the return value.
            DoBindingSummaryGrid(dtSearchResult);
            ShowSummaryPage(true);
            return (dtSearchResult != null && dtSearchResult.Rows.Count > 0);
        }

        protected override void DoBindingDetailGrid(DataSet dataSource)
        {
            this.gcDetail.DataSource = null;
            this.gcDetail.DataSource = dataSource.Tables[tb_BusinessDetail.__TableName];

            DataTable attachments = dataSource.Tables[tb_AttachFile.__TableName];
            // The attachment table must be set on the storage before DoBindDataSource is called.
            ucAttachment1.StorateStrategy.AttachmentStorage = attachments;
            ucAttachment1.DoBindDataSource();

            // The receive-note grid is cleared and rebound from the same DataSet.
            this.gcReceiveNote.DataSource = null;
            this.gcReceiveNote.DataSource = dataSource.Tables[tb_BusinessReceiveNote.__TableName];
        }
    }
}
