/*
 * Supports the 供应商对账 account form, built on a bllAccount business object. It binds the header
 * editors to the summary table and the detail, receive-note and attachment views to tables of the
 * business object's current DataSet, and adds lines to either grid. InitializeForm must set _BLL
 * before anything else, since every other method goes through it. The connected-ID editor's button
 * opens a business-detail picker. Its callback writes the choice into the header and then creates
 * one detail line per picked row through CreateOneDetail, filling the cells at the focused row.
 * Editability follows DataChanged, and searching fills the summary list from number and date
 * ranges.
 */
using System.Data;
using Business;
using Common;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using Library;
using Models;

namespace FormModule
{
    /// <summary>
    /// The parts of 供应商对账 its code calls but does not define, written after frmSalesAccount.
    /// </summary>
    public partial class frmPurchaseAccount
    {
        /// <summary>
        /// The form's business object (供应商对账 accounts in tb_Account), its summary list and its
        /// detail panel, then the common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            // These three members are set before base.InitializeForm is called, so they are in
            // place while the common preparation runs.
            _BLL = new bllAccount(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            base.InitializeForm();
        }

        protected override void ButtonStateChanged(UpdateType currentState)
        {
            // When DataChanged is true, the panel editors, both grids' custom buttons and in-cell
            // editing are opened; when false, all of them are closed.
            SetDetailEditorsAccessable(panelDetailPage, this.DataChanged);
            SetGridCustomButtonAccessable(gcDetail, DataChanged);
            SetGridCustomButtonAccessable(gcReceiveNote, DataChanged);
            gvDetail.OptionsBehavior.Editable = DataChanged;
            gvReceiveNote.OptionsBehavior.Editable = DataChanged;
            // These lines come after the panel-wide call, so the order number stays read-only and
            // version, approval date, approval user and amount stay disabled in every state.
            txtSONO.Properties.ReadOnly = true;
            txtVerNo.Enabled = false;
            txtAppDate.Enabled = false;
            txtAppUser.Enabled = false;
            txtAmount.Enabled = false;
        }

        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            // A null table binds nothing and leaves earlier bindings as they were.
            if (dataSource == null) return;
            // Each header editor is bound to one column of the same table; txtSONO is bound to
            // OrderID and txtCustomer to CustomerID.
            DataBinder.BindingTextEdit(txtHappenDay, dataSource, tb_Account.HappenDay);
            DataBinder.BindingTextEdit(txtAmount, dataSource, tb_Account.Amount);
            DataBinder.BindingTextEdit(txtAppDate, dataSource, tb_Account.AppDate);
            DataBinder.BindingTextEdit(txtAppUser, dataSource, tb_Account.AppUser);
            DataBinder.BindingTextEdit(txtCreatedBy, dataSource, tb_Account.CreatedBy);
            DataBinder.BindingTextEdit(txtCreationDate, dataSource, tb_Account.CreationDate);
            DataBinder.BindingTextEdit(txtCustomer, dataSource, tb_Account.CustomerID);
            DataBinder.BindingTextEdit(txtContractID, dataSource, tb_Account.ContractID);
            DataBinder.BindingTextEdit(txtConnectedID, dataSource, tb_Account.ConnectedID);
            DataBinder.BindingTextEdit(txtSONO, dataSource, tb_Account.OrderID);
            DataBinder.BindingTextEdit(txtRemark, dataSource, tb_Account.Remark);
            DataBinder.BindingTextEdit(txtSalesman, dataSource, tb_Account.Salesman);
            DataBinder.BindingTextEdit(txtVerNo, dataSource, tb_Account.VerNo);
            DataBinder.BindingTextEdit(txtIsAddStock, dataSource, tb_Account.IsAddStock);
            DataBinder.BindingTextEdit(txtGoodsID, dataSource, tb_Account.GoodsID);
            DataBinder.BindingTextEdit(txtGoodsName, dataSource, tb_Account.GoodsName);
            DataBinder.BindingTextEdit(txtStandard, dataSource, tb_Account.Standard);
            DataBinder.BindingTextEdit(txtProfit, dataSource, tb_Account.Profit);
            DataBinder.BindingTextEdit(txtRate, dataSource, tb_Account.Rate);
        }

        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {
            // Button 0 appends to the end of the chosen grid's table; button 1 inserts before the
            // focused row.
            if (buttonIndex == 0)
                gvDetail.MoveLast();
            // An empty grid has no focused row to insert before, so any request becomes an append.
            if (gridView.RowCount == 0)
                buttonIndex = 0;
            if (gridView == gvDetail)
            {
                DataRow newRow = _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].NewRow();
                // GenerateSortID sets the Queue value from the grid and its queue column before
                // the row is added.
                newRow[tb_AccountDetail.Queue] = new GenerateSortID().Generate(gvDetail, colD_Queue);
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.Add(newRow);
                    // The refresh comes before focusing so RowCount includes the new row: 4 rows
                    // before the add puts the new line at handle 4 and focuses it.
                    gcDetail.RefreshDataSource();
                    gvDetail.FocusedRowHandle = gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.InsertAt(newRow, gvDetail.FocusedRowHandle);
                    gvDetail.FocusedRowHandle = gvDetail.FocusedRowHandle - 1;
                }
                // The first visible column is focused so entry on the new line starts at its first
                // cell.
                gvDetail.FocusedColumn = gvDetail.VisibleColumns[0];
            }
            // The receive-note branch repeats these steps on its own table, using colD_Queue1.
            if (gridView == gvReceiveNote)
            {
                DataRow newRow = _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].NewRow();
                newRow[tb_AccountReceiveNote.Queue] = new GenerateSortID().Generate(gvReceiveNote, colD_Queue1);
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.Add(newRow);
                    gcReceiveNote.RefreshDataSource();
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.InsertAt(newRow, gvReceiveNote.FocusedRowHandle);
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.FocusedRowHandle - 1;
                }
                gvReceiveNote.FocusedColumn = gvReceiveNote.VisibleColumns[0];
            }
        }

        private bool ValidatingDetailData(DataTable detail)
        {
            // Counts only live rows, since deleted rows are skipped before the increment.
            int index = 0;
            foreach (DataRow row in detail.Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                // The first live row with an empty goods number gets focus on its goods-code cell,
                // a warning is shown, and false is returned; an empty table passes.
                if (ConvertEx.ToString(row[tb_AccountDetail.GoodsID]) == string.Empty)
                {
                    gcDetail.Focus();
                    gvDetail.FocusedRowHandle = index;
                    gvDetail.FocusedColumn = colD_StockCode;
                    Msg.Warning("货品编号不能为空!");
                    return false;
                }
                index++;
            }
            return true;
        }

        protected override bool DoSearchSummary()
        {
            // The two document-number boxes and the two date editors give the search ranges.
            DataTable data = (_BLL as bllAccount).GetSummaryByParam(txt_DocNoFrom.Text, txt_DocNoTo.Text, txt_DocDateFrom.DateTime, txt_DocDateTo.DateTime);
            DoBindingSummaryGrid(data);
            // The summary page is shown even when nothing was found.
            ShowSummaryPage(true);
            // True only for a non-null table with at least one row.
            return data != null && data.Rows.Count > 0;
        }

        protected override void DoBindingDetailGrid(DataSet dataSource)
        {
            // Clearing each source first ensures the following assignment is a change, even when
            // the same table object is given again.
            gcDetail.DataSource = null;
            gcDetail.DataSource = dataSource.Tables[tb_AccountDetail.__TableName];
            // The attachment control receives the attachment table of the same DataSet and then
            // binds to it.
            ucAttachment1.StorateStrategy.AttachmentStorage = dataSource.Tables[tb_AttachFile.__TableName];
            ucAttachment1.DoBindDataSource();
            gcReceiveNote.DataSource = null;
            gcReceiveNote.DataSource = dataSource.Tables[tb_AccountReceiveNote.__TableName];
        }

        private void txtConnectedID_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Passes the picker the clicked editor, this form's business object as the source of
            // lines, the form's title, and BusinessDetailCallBack to receive what is picked.
            frmSelectBusinessDetail.Execute(sender as ButtonEdit, this._BLL as Core.Interfaces.ISelectBusinessDetailable,
              new BusinessDetailCallBack(BusinessDetailCallBack), this.Text);
        }

        /// <summary>
        /// 选择往来单明细回调函数: the supplier, contract and document picked go to the header, each
        /// line picked becomes a statement line settling what is still open of it.
        /// </summary>
        private void BusinessDetailCallBack(DataTable resultDataTable)
        {
            // Returns without changing anything for a null or empty result.
            if (resultDataTable == null || resultDataTable.Rows.Count == 0) return;
            // The connected ID is taken from the first picked row only. Customer and contract come
            // from static members of frmSelectBusinessDetail, not from the rows.
            SetEditorBindingValue(txtConnectedID, resultDataTable.Rows[0]["销售单号"]);
            SetEditorBindingValue(txtCustomer, frmSelectBusinessDetail.CustomerID);
            SetEditorBindingValue(txtContractID, frmSelectBusinessDetail.ContractID);
            foreach (DataRow dataRow in resultDataTable.Rows)
            {
                // Button 1 inserts before the focused line, or appends while the grid is still
                // empty. The cells are then written at whatever row the grid focuses after that
                // call.
                CreateOneDetail(gvDetail, 1);
                int row = gvDetail.FocusedRowHandle;
                // Each column of the picked row is copied into the detail column of the same
                // meaning; 销售数量 and 销售日期 fill the quantity and in-date columns, and 销售单号 fills the
                // in-order column.
                gvDetail.SetRowCellValue(row, colD_StockCode, dataRow["货品编号"]);
                gvDetail.SetRowCellValue(row, colD_StockName, dataRow["货品名称"]);
                gvDetail.SetRowCellValue(row, colD_Standard, dataRow["规格"]);
                gvDetail.SetRowCellValue(row, ColD_Color, dataRow["颜色"]);
                gvDetail.SetRowCellValue(row, ColD_Unit, dataRow["单位"]);
                gvDetail.SetRowCellValue(row, colD_Qty, dataRow["销售数量"]);
                gvDetail.SetRowCellValue(row, colD_Price, dataRow["单价"]);
                gvDetail.SetRowCellValue(row, colD_Amount, dataRow["金额"]);
                gvDetail.SetRowCellValue(row, colD_Remark, dataRow["备注"]);
                gvDetail.SetRowCellValue(row, colD_InDate, dataRow["销售日期"]);
                gvDetail.SetRowCellValue(row, colD_InOrderID, dataRow["销售单号"]);
                // The open figures fill both the W and Y columns: a picked row with 未结数量 4 and
                // 未结金额 40 puts 4 in colD_WQty and colD_YQty and 40 in colD_WAmount and
                // colD_YAmount.
                gvDetail.SetRowCellValue(row, colD_WQty, dataRow["未结数量"]);
                gvDetail.SetRowCellValue(row, colD_WAmount, dataRow["未结金额"]);
                gvDetail.SetRowCellValue(row, colD_YQty, dataRow["未结数量"]);
                gvDetail.SetRowCellValue(row, colD_YAmount, dataRow["未结金额"]);
                // UpdateCurrentRow posts the focused row's edited cells to its DataRow before the
                // next picked row creates another line.
                gvDetail.UpdateCurrentRow();
            }
        }
    }
}
