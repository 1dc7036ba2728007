/*
 * Supplies the 商品资料 form's hooks into the shared document-form base, set up for finished goods.
 * InitializeForm sets the business object, summary view and detail panel, and fills the unit,
 * brand and type lookups from DataDictCache, all before the base preparation.
 * DoBindingSummaryEditor ties the header editors, three of them check boxes, to
 * tb_BusinessProduct. CreateOneDetail adds lines to the detail or receive-note grid, and
 * DoBindingDetailGrid shows a record's line, attachment and receive-note tables. The summary
 * validator and the search both fix the record kind to 成品档案, and a new record's code is checked
 * against existing goods through dalProduct.
 */
using System.Data;
using Business;
using Common;
using DevExpress.XtraGrid.Views.Grid;
using Library;
using Models;
using Server.DataAccess;

namespace FormModule
{
    /// <summary>
    /// The parts of 商品资料 its code calls but does not define, written after its sibling
    /// frmBusinessProduct1 (材料资料, frmBusinessProduct1.Actions.cs) for finished goods (成品档案).
    /// </summary>
    public partial class frmBusinessProduct
    {
        /// <summary>
        /// The form's business object (商品资料 records in tb_BusinessProduct), its summary list and
        /// its detail panel, then the common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            // These fields are set ahead of base.InitializeForm, so the common preparation finds
            // this form's business object, view and panel already in place.
            _BLL = new bllBusinessProduct(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            // All three unit editors share one unit list from the cache; brand and type each get
            // their own list.
            SetLookUp(DataDictCache.Cache.Unit, TxtUnit, TxtUnit1, TxtUnit2);
            SetLookUp(DataDictCache.Cache.Brand, txtBrand);
            SetLookUp(DataDictCache.Cache.Type, txtType);
            base.InitializeForm();
        }

        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            // A null table leaves every editor as it was.
            if (dataSource == null) return;
            DataBinder.BindingTextEdit(txtCreationDate, dataSource, tb_BusinessProduct.CreationDate);
            DataBinder.BindingTextEdit(txtAppDate, dataSource, tb_BusinessProduct.AppDate);
            DataBinder.BindingTextEdit(txtAppUser, dataSource, tb_BusinessProduct.AppUser);
            DataBinder.BindingTextEdit(txtCreatedBy, dataSource, tb_BusinessProduct.CreatedBy);
            DataBinder.BindingTextEdit(txtSONO, dataSource, tb_BusinessProduct.OrderID);
            DataBinder.BindingTextEdit(txtBrand, dataSource, tb_BusinessProduct.Brand);
            DataBinder.BindingTextEdit(txtPlaceOrigin, dataSource, tb_BusinessProduct.PlaceOrigin);
            DataBinder.BindingTextEdit(txtMnemonicCode, dataSource, tb_BusinessProduct.MnemonicCode);
            DataBinder.BindingTextEdit(txtRemark, dataSource, tb_BusinessProduct.Remark);
            DataBinder.BindingTextEdit(txtBarcode, dataSource, tb_BusinessProduct.Barcode);
            DataBinder.BindingTextEdit(txtVerNo, dataSource, tb_BusinessProduct.VerNo);
            DataBinder.BindingTextEdit(txtIsGoodsOrMaterial, dataSource, tb_BusinessProduct.IsGoodsOrMaterial);
            DataBinder.BindingTextEdit(txtPcode, dataSource, tb_BusinessProduct.GoodsID);
            DataBinder.BindingTextEdit(txtPname, dataSource, tb_BusinessProduct.GoodsName);
            // txtPrice carries SellPrice, while txtPcode and txtPname carry GoodsID and GoodsName.
            // Check this mapping when moving a field.
            DataBinder.BindingTextEdit(txtPrice, dataSource, tb_BusinessProduct.SellPrice);
            DataBinder.BindingTextEdit(txtSupplier, dataSource, tb_BusinessProduct.Supplier);
            DataBinder.BindingTextEdit(txtType, dataSource, tb_BusinessProduct.Type);
            DataBinder.BindingTextEdit(txtColorID, dataSource, tb_BusinessProduct.ColorID);
            DataBinder.BindingTextEdit(TxtStandard, dataSource, tb_BusinessProduct.Standard);
            DataBinder.BindingTextEdit(TxtUnit, dataSource, tb_BusinessProduct.Unit);
            DataBinder.BindingTextEdit(TxtUnit1, dataSource, tb_BusinessProduct.Unit1);
            // TxtRate1 and TxtRate2 hold the formula1 and formula2 columns that sit beside Unit1
            // and Unit2.
            DataBinder.BindingTextEdit(TxtRate1, dataSource, tb_BusinessProduct.formula1);
            DataBinder.BindingTextEdit(TxtUnit2, dataSource, tb_BusinessProduct.Unit2);
            DataBinder.BindingTextEdit(TxtRate2, dataSource, tb_BusinessProduct.formula2);
            DataBinder.BindingTextEdit(TxtLoss, dataSource, tb_BusinessProduct.Loss);
            DataBinder.BindingTextEdit(TxtLoss1, dataSource, tb_BusinessProduct.Loss1);
            DataBinder.BindingTextEdit(TxtLoss2, dataSource, tb_BusinessProduct.Loss2);
            DataBinder.BindingTextEdit(txtUpperLimit, dataSource, tb_BusinessProduct.UpperLimit);
            DataBinder.BindingTextEdit(txtLowerLimit, dataSource, tb_BusinessProduct.LowerLimit);
            DataBinder.BindingTextEdit(txtCostPrice, dataSource, tb_BusinessProduct.CostPrice);
            DataBinder.BindingTextEdit(txtLastUpdateDate, dataSource, tb_BusinessProduct.LastUpdateDate);
            DataBinder.BindingTextEdit(txtLastUpdatedBy, dataSource, tb_BusinessProduct.LastUpdatedBy);
            // These three flags use check-box bindings rather than the text bindings above.
            DataBinder.BindingCheckEdit(TxtIsComputePartStandard, dataSource, tb_BusinessProduct.IsComputePartStandard);
            DataBinder.BindingCheckEdit(TxtIsExtractPartStandard, dataSource, tb_BusinessProduct.IsExtractPartStandard);
            DataBinder.BindingCheckEdit(TxtIsExtractPartName, dataSource, tb_BusinessProduct.IsExtractPartName);
        }

        /// <summary>
        /// Index 0 appends after moving gvDetail to its end, and index 1 inserts at the focused
        /// line. An empty grid always appends. Any other index builds a row that is never added.
        /// </summary>
        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {
            if (buttonIndex == 0) gvDetail.MoveLast();
            if (gridView.RowCount == 0) buttonIndex = 0;
            if (gridView == gvDetail)
            {
                // The row stays detached, with only its Queue filled, until Add or InsertAt places
                // it in the line table.
                DataRow newDetailRow = _BLL.CurrentBusiness.Tables[tb_BusinessProductDetail.__TableName].NewRow();
                string newID = new GenerateSortID().Generate(gvDetail, colD_Queue);
                newDetailRow[tb_BusinessProductDetail.Queue] = newID;
                if (buttonIndex == 0)
                {
                    // After the append and refresh, focus goes to the last handle; for example,
                    // with 3 lines the new one is handle 3.
                    _BLL.CurrentBusiness.Tables[tb_BusinessProductDetail.__TableName].Rows.Add(newDetailRow);
                    gcDetail.RefreshDataSource();
                    gvDetail.FocusedRowHandle = gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    // InsertAt uses the focused handle as the table index, so with handle 2
                    // focused the new row becomes the table's third row.
                    _BLL.CurrentBusiness.Tables[tb_BusinessProductDetail.__TableName].Rows.InsertAt(newDetailRow, gvDetail.FocusedRowHandle);
                    gvDetail.FocusedRowHandle = gvDetail.FocusedRowHandle - 1;
                }
                gvDetail.FocusedColumn = gvDetail.VisibleColumns[0];
            }
            if (gridView == gvReceiveNote)
            {
                // Same steps for the receive-note table, with its queue taken from colD_Queue1.
                DataRow newDetailRow = _BLL.CurrentBusiness.Tables[tb_BusinessProductReceiveNote.__TableName].NewRow();
                string newID = new GenerateSortID().Generate(gvReceiveNote, colD_Queue1);
                newDetailRow[tb_BusinessProductReceiveNote.Queue] = newID;
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessProductReceiveNote.__TableName].Rows.Add(newDetailRow);
                    gcReceiveNote.RefreshDataSource();
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessProductReceiveNote.__TableName].Rows.InsertAt(newDetailRow, gvReceiveNote.FocusedRowHandle);
                    gvReceiveNote.FocusedRowHandle = gvReceiveNote.FocusedRowHandle - 1;
                }
                gvReceiveNote.FocusedColumn = gvReceiveNote.VisibleColumns[0];
            }
        }

        /// <summary>
        /// Every record saved from this form is a finished goods record (成品档案); an empty code
        /// is made of name and standard; a new record's code must not be a goods code yet.
        /// </summary>
        private new bool ValidatingSummaryData(DataTable summary)
        {
            // The kind is set before the checks, so it is set even when validation then fails.
            SetEditorBindingValue(txtIsGoodsOrMaterial, "成品档案");

            // For example, with name 螺丝, standard M6 and an empty code, the code becomes 螺丝M6. A
            // code the user typed is kept.
            if (txtPcode.Text == string.Empty)
                SetEditorBindingValue(txtPcode, txtPname.Text.ToString() + TxtStandard.Text.ToString());

            // Only new records are checked for a clash; an edit keeps its code without a lookup.
            // The lookup uses the text now in txtPcode.
            if (_UpdateType == UpdateType.Add)
            {
                // A dalProduct created with the current login user is asked for 成品档案 records with
                // this code and an empty third criterion. One or more rows gives a warning and
                // false.
                DataTable dt = new dalProduct(Loginer.CurrentUser).SearchBy("成品档案", txtPcode.Text, "");
                if (dt.Rows.Count > 0)
                {
                    Msg.Warning("货品编号已存在！");
                    return false;
                }
            }
            return true;
        }

        private bool ValidatingDetailData(DataTable detail)
        {
            int index = 0;
            // Deleted rows are skipped and not counted, so index is a row's place among the
            // remaining rows. For example, with rows valid, deleted, then blank GoodsID, focus
            // goes to handle 1 and the check returns false.
            foreach (DataRow detailRow in detail.Rows)
            {
                if (detailRow.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(detailRow[tb_BusinessProductDetail.GoodsID]) == string.Empty)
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

        /// <summary>
        /// 查询表头数据: finished goods records by number or code and date range.
        /// </summary>
        protected override bool DoSearchSummary()
        {
            // Where Procedure passes an upper document number, this passes the fixed kind 成品档案 as
            // the second argument. Only txt_DocNoFrom and the date range come from the editors.
            DataTable dt = (_BLL as bllBusinessProduct).GetSummaryByParam(txt_DocNoFrom.Text, "成品档案", txt_DocDateFrom.DateTime, txt_DocDateTo.DateTime);
            DoBindingSummaryGrid(dt);
            ShowSummaryPage(true);
            // True only when the query returned at least one row; null or empty gives false.
            return dt != null && dt.Rows.Count > 0;
        }

        protected override void DoBindingDetailGrid(DataSet dataSource)
        {
            // Cleared before each assignment, so passing the same table object again still counts
            // as a new source.
            gcDetail.DataSource = null;
            gcDetail.DataSource = dataSource.Tables[tb_BusinessProductDetail.__TableName];
            DataTable attachmentData = dataSource.Tables[tb_AttachFile.__TableName];
            // Storage is set before DoBindDataSource runs, so the bind sees this record's
            // attachments.
            ucAttachment1.StorateStrategy.AttachmentStorage = attachmentData;
            ucAttachment1.DoBindDataSource();

            gcReceiveNote.DataSource = null;
            gcReceiveNote.DataSource = dataSource.Tables[tb_BusinessProductReceiveNote.__TableName];
        }
    }
}
