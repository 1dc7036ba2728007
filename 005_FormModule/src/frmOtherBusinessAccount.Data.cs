/*
 * Supports the 其他账 account form. It connects the form to a bllAccount business object and binds
 * the header editors to the summary table. It binds the detail, receive-note and attachment views
 * to tables of the business object's current DataSet, and adds new lines to either grid.
 * InitializeForm has to run before the rest, because every other method reaches data through _BLL.
 * CreateOneDetail writes rows directly into _BLL.CurrentBusiness, the same DataSet whose tables
 * DoBindingDetailGrid gives to the grids, so new lines appear there without rebinding.
 * ButtonStateChanged links editability to DataChanged, DoSearchSummary fills the summary list from
 * number and date ranges, and ValidatingDetailData checks detail lines for a goods number.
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
    /// The parts of 其他账 its code calls but does not define, written after frmCashBusinessAccount.
    /// </summary>
    public partial class frmOtherBusinessAccount
    {
        /// <summary>
        /// The form's business object (其他账 accounts in tb_Account), its summary list and its
        /// detail panel, then the common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            // These three members are assigned before base.InitializeForm is called, so they are
            // already set while the common preparation runs.
            _BLL = new bllAccount(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            base.InitializeForm();
        }

        protected override void ButtonStateChanged(UpdateType currentState)
        {
            // DataChanged true opens the detail panel's editors, the custom buttons of both grids
            // and in-cell editing in both grid views; false locks all of them.
            SetDetailEditorsAccessable(panelDetailPage, this.DataChanged);
            SetGridCustomButtonAccessable(this.gcDetail, this.DataChanged);
            SetGridCustomButtonAccessable(this.gcReceiveNote, this.DataChanged);
            gvDetail.OptionsBehavior.Editable = this.DataChanged;
            gvReceiveNote.OptionsBehavior.Editable = this.DataChanged;

            // These lines run after the panel-wide call, so whatever it did, the order number
            // stays read-only and version, approval date, approval user and amount stay disabled
            // in every state.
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
            // With no table nothing is bound, and any bindings made earlier are left untouched.
            if (dataSource == null)
                return;
            // Each header editor is bound to one column of the same table; note that txtSONO shows
            // OrderID and txtCustomer shows CustomerID.
            DataBinder.BindingTextEdit(this.txtHappenDay, dataSource, tb_Account.HappenDay);
            DataBinder.BindingTextEdit(this.txtAmount, dataSource, tb_Account.Amount);
            DataBinder.BindingTextEdit(this.txtAppDate, dataSource, tb_Account.AppDate);
            DataBinder.BindingTextEdit(this.txtAppUser, dataSource, tb_Account.AppUser);
            DataBinder.BindingTextEdit(this.txtCreatedBy, dataSource, tb_Account.CreatedBy);
            DataBinder.BindingTextEdit(this.txtCreationDate, dataSource, tb_Account.CreationDate);
            DataBinder.BindingTextEdit(this.txtContractID, dataSource, tb_Account.ContractID);
            DataBinder.BindingTextEdit(this.txtCustomer, dataSource, tb_Account.CustomerID);
            DataBinder.BindingTextEdit(this.txtConnectedID, dataSource, tb_Account.ConnectedID);
            DataBinder.BindingTextEdit(this.txtSONO, dataSource, tb_Account.OrderID);
            DataBinder.BindingTextEdit(this.txtRemark, dataSource, tb_Account.Remark);
            DataBinder.BindingTextEdit(this.txtSalesman, dataSource, tb_Account.Salesman);
            DataBinder.BindingTextEdit(this.txtVerNo, dataSource, tb_Account.VerNo);
            DataBinder.BindingTextEdit(this.txtIsAddStock, dataSource, tb_Account.IsAddStock);
            DataBinder.BindingTextEdit(this.txtGoodsID, dataSource, tb_Account.GoodsID);
            DataBinder.BindingTextEdit(this.txtGoodsName, dataSource, tb_Account.GoodsName);
            DataBinder.BindingTextEdit(this.txtStandard, dataSource, tb_Account.Standard);
            DataBinder.BindingTextEdit(this.txtProfit, dataSource, tb_Account.Profit);
            DataBinder.BindingTextEdit(this.txtRate, dataSource, tb_Account.Rate);
        }

        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {
            // Button 0 appends a line to the end of the chosen grid's table, and button 1 inserts
            // one before the focused row.
            if (buttonIndex == 0)
                this.gvDetail.MoveLast();

            //缺省为在最后插入一行
            if (gridView.RowCount == 0)
                buttonIndex = 0;

            // An empty grid has no focused row to insert before, so the step above has already
            // turned any request into an append.
            if (gridView == this.gvDetail)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].NewRow();
                // The Queue value is produced by GenerateSortID from the grid and its queue column
                // before the row is added to the table.
                row[tb_AccountDetail.Queue] = new GenerateSortID().Generate(this.gvDetail, colD_Queue);
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.Add(row);
                    // The refresh runs before focusing so that RowCount includes the new row: with
                    // 3 rows before the add, the new line gets handle 3 and the focus.
                    this.gcDetail.RefreshDataSource();
                    this.gvDetail.FocusedRowHandle = this.gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    //在当前活动行前插入一行
                    _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.InsertAt(row, this.gvDetail.FocusedRowHandle);
                    this.gvDetail.FocusedRowHandle = this.gvDetail.FocusedRowHandle - 1;
                }
                // Focusing the first visible column puts entry on the new line at its first cell.
                this.gvDetail.FocusedColumn = this.gvDetail.VisibleColumns[0];
            }
            // The receive-note grid follows the same steps on its own table and its own queue
            // column, colD_Queue1.
            if (gridView == this.gvReceiveNote)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].NewRow();
                row[tb_AccountReceiveNote.Queue] = new GenerateSortID().Generate(this.gvReceiveNote, colD_Queue1);
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.Add(row);
                    this.gcReceiveNote.RefreshDataSource();
                    this.gvReceiveNote.FocusedRowHandle = this.gvReceiveNote.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.InsertAt(row, this.gvReceiveNote.FocusedRowHandle);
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
            int rowIndex = 0;
            // Rows marked deleted are skipped and do not advance rowIndex, so the counter counts
            // only live rows. The first live row whose goods number converts to empty text gets
            // the focus on its goods-code cell, a warning is shown, and false is returned; an
            // empty table passes.
            foreach (DataRow row in detail.Rows)
            {
                //已删除的行不需验证
                if (row.RowState == DataRowState.Deleted)
                    continue;
                if (ConvertEx.ToString(row[tb_AccountDetail.GoodsID]) == string.Empty)
                {
                    this.gcDetail.Focus();
                    this.gvDetail.FocusedRowHandle = rowIndex;
                    this.gvDetail.FocusedColumn = colD_StockCode;
                    Msg.Warning("货品编号不能为空!");
                    return false;
                }
                rowIndex++;
            }
            return true;
        }

        /// <summary>
        /// 查询表头数据
        /// </summary>
        protected override bool DoSearchSummary()
        {
            // The two document-number boxes and the two date editors give the search ranges.
            DataTable dt = (_BLL as bllAccount).GetSummaryByParam(txt_DocNoFrom.Text, txt_DocNoTo.Text, this.txt_DocDateFrom.DateTime, this.txt_DocDateTo.DateTime);
            DoBindingSummaryGrid(dt);
            // The summary page is shown even when the search found nothing.
            ShowSummaryPage(true);
            // True only for a non-null table with at least one row.
            return (dt != null && dt.Rows.Count > 0);
        }

        protected override void DoBindingDetailGrid(DataSet dataSource)
        {
            // Clearing the source first ensures the next assignment is a real change, even if the
            // same table object is assigned again.
            this.gcDetail.DataSource = null;
            this.gcDetail.DataSource = dataSource.Tables[tb_AccountDetail.__TableName];

            // The attachment control takes the attachment table from the same DataSet and then
            // binds itself to it.
            DataTable attachments = dataSource.Tables[tb_AttachFile.__TableName];
            ucAttachment1.StorateStrategy.AttachmentStorage = attachments;
            ucAttachment1.DoBindDataSource();

            // The receive-note grid is rebound by the same null-then-table sequence.
            this.gcReceiveNote.DataSource = null;
            this.gcReceiveNote.DataSource = dataSource.Tables[tb_AccountReceiveNote.__TableName];
        }
    }
}
