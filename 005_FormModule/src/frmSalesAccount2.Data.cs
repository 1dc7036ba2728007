/*
 * Backs the 收款单 form, which works on tb_Business documents through a bllBusiness object set in
 * InitializeForm. DoBindingSummaryEditor binds the header editors, payment fields included.
 * DoBindingDetailGrid gives a document's detail, receive-note and attachment tables to their
 * controls. txtConnectedID_ButtonClick requires a customer, then opens frmSelectBusinessDetail.
 * BusinessCallBack copies the pick into the header and, through CreateOneDetail, into one new
 * detail row carrying the summed amount, then calls UpdateTotalAmount. ValidatingDetailData
 * accepts every table.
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
    /// The parts of 收款单 its code calls but does not define, written after frmPurchaseAccount2.
    /// </summary>
    public partial class frmSalesAccount2
    {
        /// <summary>
        /// The form's business object (收款单 documents in tb_Business), its summary list and its
        /// detail panel, then the common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            _BLL = new bllBusiness(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            base.InitializeForm();
        }

        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            // A null table leaves the editors unbound. PayType, PayAccount and FinishingData are
            // bound along with the common header columns.
            if (dataSource == null) return;
            DataBinder.BindingTextEdit(txtHappenDay, dataSource, tb_Business.HappenDay);
            DataBinder.BindingTextEdit(txtAmount, dataSource, tb_Business.Amount);
            DataBinder.BindingTextEdit(txtAppDate, dataSource, tb_Business.AppDate);
            DataBinder.BindingTextEdit(txtAppUser, dataSource, tb_Business.AppUser);
            DataBinder.BindingTextEdit(txtCreatedBy, dataSource, tb_Business.CreatedBy);
            DataBinder.BindingTextEdit(txtCreationDate, dataSource, tb_Business.CreationDate);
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
            DataBinder.BindingTextEdit(txtPayType, dataSource, tb_Business.PayType);
            DataBinder.BindingTextEdit(txtPayAccount, dataSource, tb_Business.PayAccount);
            DataBinder.BindingTextEdit(txtFinishingData, dataSource, tb_Business.FinishingData);
        }

        /// <summary>
        /// Index 0 appends and 1 inserts before the focused row, with an empty grid always
        /// appending. BusinessCallBack calls this with 1 and then reads the focused handle.
        /// </summary>
        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {
            if (buttonIndex == 0)
                gvDetail.MoveLast();
            if (gridView.RowCount == 0)
                buttonIndex = 0;
            if (gridView == gvDetail)
            {
                DataRow newRow = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].NewRow();
                // The Queue value comes from the grid's rows before the new row joins the table.
                newRow[tb_BusinessDetail.Queue] = new GenerateSortID().Generate(gvDetail, colD_Queue);
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Add(newRow);
                    gcDetail.RefreshDataSource();
                    gvDetail.FocusedRowHandle = gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.InsertAt(newRow, gvDetail.FocusedRowHandle);
                    // The focused handle is used as the table index for InsertAt, then focus moves
                    // one handle up.
                    gvDetail.FocusedRowHandle = gvDetail.FocusedRowHandle - 1;
                }
                gvDetail.FocusedColumn = gvDetail.VisibleColumns[0];
            }
            // Also checked on its own: the receive-note grid follows the same steps with its table
            // and colD_Queue1.
            if (gridView == gvReceiveNote)
            {
                DataRow newRow = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].NewRow();
                newRow[tb_BusinessReceiveNote.Queue] = new GenerateSortID().Generate(gvReceiveNote, colD_Queue1);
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

        /// <summary>
        /// Accepts any detail table, null included, without reading a row.
        /// </summary>
        private bool ValidatingDetailData(DataTable detail)
        {
            return true;
        }

        protected override bool DoSearchSummary()
        {
            // Searches by the number range and date range in the four search editors. The grid is
            // bound and the page shown even for an empty result, which returns false.
            DataTable dt = (_BLL as bllBusiness).GetSummaryByParam(txt_DocNoFrom.Text, txt_DocNoTo.Text, txt_DocDateFrom.DateTime, txt_DocDateTo.DateTime);
            DoBindingSummaryGrid(dt);
            ShowSummaryPage(true);
            return dt != null && dt.Rows.Count > 0;
        }

        protected override void DoBindingDetailGrid(DataSet dataSource)
        {
            gcDetail.DataSource = null;
            gcDetail.DataSource = dataSource.Tables[tb_BusinessDetail.__TableName];
            // Tables gives null when there is no attachment table, and that null goes to the
            // control. Storage is set before DoBindDataSource.
            ucAttachment1.StorateStrategy.AttachmentStorage = dataSource.Tables[tb_AttachFile.__TableName];
            ucAttachment1.DoBindDataSource();
            gcReceiveNote.DataSource = null;
            gcReceiveNote.DataSource = dataSource.Tables[tb_BusinessReceiveNote.__TableName];
        }

        private void txtConnectedID_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // As 付款单 does: the documents picked are the customer's.
            if (string.IsNullOrEmpty(ConvertEx.ToString(txtCustomer.EditValue)))
            {
                // With no customer chosen, the warning is shown, focus goes to the customer editor
                // and no selector opens.
                Msg.Warning("客户不能为空!");
                txtCustomer.Focus();
                return;
            }
            // The selector gets the pressed ButtonEdit, the business object as
            // ISelectBusinessDetailable, BusinessCallBack wrapped as a BusinessDetailCallBack, and
            // the text 收款单据.
            frmSelectBusinessDetail.Execute(sender as ButtonEdit, _BLL as Core.Interfaces.ISelectBusinessDetailable,
                new BusinessDetailCallBack(BusinessCallBack), "收款单据");
        }

        /// <summary>
        /// 选择单据回调函数: the contract and document picked go to the header; the document
        /// becomes one receipt line of the amount of the lines picked.
        /// </summary>
        private void BusinessCallBack(DataTable resultDataTable)
        {
            // Null or empty results change nothing.
            if (resultDataTable == null || resultDataTable.Rows.Count == 0) return;
            // Only the first picked row supplies the connected document number.
            object orderID = resultDataTable.Rows[0][tb_BusinessDetail.OrderID];
            SetEditorBindingValue(txtConnectedID, orderID);
            // Customer and contract come from static values on frmSelectBusinessDetail, not from
            // the rows.
            SetEditorBindingValue(txtCustomer, frmSelectBusinessDetail.CustomerID);
            SetEditorBindingValue(txtContractID, frmSelectBusinessDetail.ContractID);
            decimal amount = 0;
            // Every picked row adds its Amount column through ConvertEx.ToDecimal: rows of 120.00
            // and 80.50 give 200.50.
            foreach (DataRow dataRow in resultDataTable.Rows)
                amount += ConvertEx.ToDecimal(dataRow["Amount"]);
            // Index 1 inserts before the focused row, or appends when gvDetail is empty. Whatever
            // handle is focused afterwards is the one that receives the order number and amount.
            CreateOneDetail(gvDetail, 1);
            int row = gvDetail.FocusedRowHandle;
            gvDetail.SetRowCellValue(row, colD_OrderID, orderID);
            gvDetail.SetRowCellValue(row, colD_Amount, amount);
            // UpdateCurrentRow commits the two cell values before UpdateTotalAmount is called.
            gvDetail.UpdateCurrentRow();
            UpdateTotalAmount();
        }
    }
}
