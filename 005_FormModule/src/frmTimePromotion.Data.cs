/*
 * Supplies the data side of the time-promotion document form. InitializeForm wires in the
 * bllPromotion business object, the summary grid and the detail panel, then runs the base
 * preparation. The other overrides bind the summary table to its text editors, bind the detail,
 * attachment and receive-note tables to their grids, and run the summary search. CreateOneDetail
 * adds rows directly into the DataSet held by _BLL.CurrentBusiness, so _BLL must already hold a
 * document. ValidatingDetailData checks that each goods line has a goods code and focuses the
 * first line that lacks one.
 */
using System.Data;
using Business;
using Common;
using DevExpress.XtraGrid.Views.Grid;
using Library;
using Models;

namespace FormModule
{
    /// <summary>
    /// The parts of 时段促销 its code calls but does not define, written after frmTimeSpecial.
    /// </summary>
    public partial class frmTimePromotion
    {
        /// <summary>
        /// The form's business object (时段促销 documents in tb_Promotion), its summary list and
        /// its detail panel, then the common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            // The business object is created with this form's Name, and all three fields are set
            // before base.InitializeForm runs.
            _BLL = new bllPromotion(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            base.InitializeForm();
        }

        /// <summary>
        /// 绑定单头表的编辑控件的数据源
        /// </summary>
        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            // A null table leaves every editor unbound by this call.
            if (dataSource == null) return;

            // Each editor gets a tb_Promotion column of the same summary table passed in.
            DataBinder.BindingTextEdit(txtHappenDay, dataSource, tb_Promotion.HappenDay);
            DataBinder.BindingTextEdit(txtAppDate, dataSource, tb_Promotion.AppDate);
            DataBinder.BindingTextEdit(txtAppUser, dataSource, tb_Promotion.AppUser);
            DataBinder.BindingTextEdit(txtCreatedBy, dataSource, tb_Promotion.CreatedBy);
            DataBinder.BindingTextEdit(txtCreationDate, dataSource, tb_Promotion.CreationDate);
            DataBinder.BindingTextEdit(txtdatefrom, dataSource, tb_Promotion.datefrom);
            DataBinder.BindingTextEdit(txtdateto, dataSource, tb_Promotion.dateto);
            DataBinder.BindingTextEdit(txtCustomer, dataSource, tb_Promotion.CustomerID);
            // txtContractID is bound to the price column.
            DataBinder.BindingTextEdit(txtContractID, dataSource, tb_Promotion.price);
            DataBinder.BindingTextEdit(txtConnectedID, dataSource, tb_Promotion.ConnectedID);
            DataBinder.BindingTextEdit(txtSONO, dataSource, tb_Promotion.OrderID);
            DataBinder.BindingTextEdit(txtRemark, dataSource, tb_Promotion.Remark);
            DataBinder.BindingTextEdit(txtSalesman, dataSource, tb_Promotion.Salesman);
            DataBinder.BindingTextEdit(txtVerNo, dataSource, tb_Promotion.VerNo);
            DataBinder.BindingTextEdit(txtIsAddStock, dataSource, tb_Promotion.IsAddStock);
            DataBinder.BindingTextEdit(txtGoodsID, dataSource, tb_Promotion.GoodsID);
            DataBinder.BindingTextEdit(txtGoodsName, dataSource, tb_Promotion.GoodsName);
            DataBinder.BindingTextEdit(txtStandard, dataSource, tb_Promotion.Standard);
            DataBinder.BindingTextEdit(txtProfit, dataSource, tb_Promotion.Profit);
            DataBinder.BindingTextEdit(txtRate, dataSource, tb_Promotion.Rate);
            DataBinder.BindingTextEdit(txtWarehouseID, dataSource, tb_Promotion.WarehouseID);
        }

        /// <summary>
        /// buttonIndex 0 appends a line at the end, 1 inserts one at the focused line.
        /// </summary>
        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {
            // For an append, gvDetail's focus first moves to its last row.
            if (buttonIndex == 0)
                gvDetail.MoveLast();
            // An empty grid has no focused row to insert at, so an insert request (1) falls back
            // to an append (0).
            if (gridView.RowCount == 0) buttonIndex = 0;

            if (gridView == gvDetail)
            {
                // NewRow gives a detached row with the tb_PromotionDetail schema. It joins the
                // table only through Add or InsertAt, so a buttonIndex other than 0 or 1 leaves it
                // out.
                DataRow curRow = _BLL.CurrentBusiness.Tables[tb_PromotionDetail.__TableName].NewRow();
                // Queue takes the value GenerateSortID computes from the view's colD_Queue column.
                curRow[tb_PromotionDetail.Queue] = new GenerateSortID().Generate(gvDetail, colD_Queue);
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_PromotionDetail.__TableName].Rows.Add(curRow);
                    // The grid is refreshed before focus moves to the last handle, RowCount - 1;
                    // for example, handle 4 in a grid that now has five rows.
                    gcDetail.RefreshDataSource();
                    gvDetail.FocusedRowHandle = gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    // The row is inserted at the table index equal to the focused handle. For
                    // example, with focus on handle 2 it becomes row 2 and the old row 2 moves
                    // down.
                    _BLL.CurrentBusiness.Tables[tb_PromotionDetail.__TableName].Rows.InsertAt(curRow, gvDetail.FocusedRowHandle);
                    gvDetail.FocusedRowHandle = gvDetail.FocusedRowHandle - 1;
                }
                // Focus goes to the first visible column, so the new line is edited from its
                // leftmost shown cell.
                gvDetail.FocusedColumn = gvDetail.VisibleColumns[0];
            }
            // The receive-note grid follows the same append and insert steps against
            // tb_PromotionReceiveNote and colD_Queue1.
            if (gridView == gvReceiveNote)
            {
                DataRow curRow = _BLL.CurrentBusiness.Tables[tb_PromotionReceiveNote.__TableName].NewRow();
                curRow[tb_PromotionReceiveNote.Queue] = new GenerateSortID().Generate(gvReceiveNote, colD_Queue1);
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_PromotionReceiveNote.__TableName].Rows.Add(curRow);
                    gcReceiveNote.RefreshDataSource();
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_PromotionReceiveNote.__TableName].Rows.InsertAt(curRow, gvReceiveNote.FocusedRowHandle);
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.FocusedRowHandle - 1;
                }
                gvReceiveNote.FocusedColumn = gvReceiveNote.VisibleColumns[0];
            }
        }

        /// <summary>
        /// 验证明细表: every goods line has its goods code.
        /// </summary>
        private bool ValidatingDetailData(DataTable detail)
        {
            // Activerow counts only non-deleted rows, so it matches the grid handle of the failing
            // line while the grid shows rows in table order.
            int Activerow = 0;
            foreach (DataRow curRow in detail.Rows)
            {
                // Deleted rows are neither checked nor counted, because their current values
                // cannot be read and the grid no longer shows them.
                if (curRow.RowState == DataRowState.Deleted) continue;
                // ConvertEx.ToString turns null and DBNull into an empty string, so a missing code
                // fails the same way an empty one does.
                if (ConvertEx.ToString(curRow[tb_PromotionDetail.GoodsID]) == string.Empty)
                {
                    // The check stops at the first failing line, after putting focus on its
                    // goods-code cell.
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
            DataTable sourceTable = (_BLL as bllPromotion).GetSummaryByParam(txt_DocNoFrom.Text, txt_DocNoTo.Text, txt_DocDateFrom.DateTime, txt_DocDateTo.DateTime);
            DoBindingSummaryGrid(sourceTable);
            ShowSummaryPage(true);
            // Returns true only when the search found at least one row. A null table is still
            // handed to the grid binding, and the summary page is shown in either case.
            return sourceTable != null && sourceTable.Rows.Count > 0;
        }

        protected override void DoBindingDetailGrid(DataSet dataSource)
        {
            // Clearing DataSource first makes the grid rebind even if the same table object is
            // assigned again.
            gcDetail.DataSource = null;
            gcDetail.DataSource = dataSource.Tables[tb_PromotionDetail.__TableName];

            // The attachment control takes the document's tb_AttachFile table as its storage and
            // is then rebound to it.
            ucAttachment1.StorateStrategy.AttachmentStorage = dataSource.Tables[tb_AttachFile.__TableName];
            ucAttachment1.DoBindDataSource();

            gcReceiveNote.DataSource = null;
            gcReceiveNote.DataSource = dataSource.Tables[tb_PromotionReceiveNote.__TableName];
        }
    }
}
