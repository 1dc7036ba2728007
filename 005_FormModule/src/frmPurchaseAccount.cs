/*
 * Runs a purchase account document screen: header editors bound to one account record, a goods
 * detail grid with price, quantity and amount columns, a receive-note grid, and an attachment
 * panel. Double-clicking the summary grid either flips the print flag of a row or opens the record
 * for viewing or editing. Add and Edit pad both grids with blank rows. Editing price or quantity
 * cells recomputes the line amounts and the header total. Save commits the editors, recomputes the
 * total, validates, drops blank rows and persists through _BLL. It then stores attachments under
 * the returned document number and refreshes the summary grid; _BLL.CurrentBusiness and
 * _UpdateType from the base form carry the state between these steps.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base; 
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using Core;
using Core.Interfaces;
using Core.BLL_Base;

using Library;

using Common;
using Business;
using grproLib;
using Models;
using Server.DataAccess;


namespace FormModule
{
    public partial class frmPurchaseAccount : Library.frmBaseBusinessForm
    {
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
        /// Detail grid for goods lines; its view exposes FilterSqlPart, which
        /// gvDetailFocusedRowChanged and OnStockCode_Validating rewrite from the focused row's
        /// GoodsID.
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
        private DevExpress.XtraGrid.Columns.GridColumn colD_Amount;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Price;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Remark;
        private DevExpress.XtraGrid.Columns.GridColumn colSONO;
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
        private DevExpress.XtraEditors.TextEdit txtAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colAmount;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraEditors.PanelControl panelDetailPage;
        private PanelControl panelControl6;
        private LookUpEdit txtCreatedBy;
        private LookUpEdit txtAppUser;
        private LookUpEdit txtSalesman;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit11;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit12;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        private GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtCustomer;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Qty;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraEditors.TextEdit txtIsAddStock;
        private Library.UserControls.ucAttachment ucAttachment1;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditGoodsID;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView repositoryItemCustomGridLookUpEdit1View;
        private DevExpress.XtraGrid.Columns.GridColumn ColD_Color;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditColor;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraGrid.Views.Grid.GridView gvReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Queue1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ReceiveUser;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit CustomGridLookUpEditColor2;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ReceiveDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit5;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Remark1;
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
        /// <summary>
        /// Grid for receive-note rows; DoSave keeps only rows whose ReceiveUser is filled.
        /// </summary>
        private GridLookUpEdit_MultiAutoSearch.CustomGridControl gcReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Standard;
        private DevExpress.XtraEditors.TextEdit txtProfit;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Amount1;
        private DevExpress.XtraEditors.TextEdit txtStandard;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.TextEdit txtGoodsName;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.TextEdit txtRate;
        private DevExpress.XtraEditors.ButtonEdit txtGoodsID;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.ButtonEdit txtConnectedID;
        private DevExpress.XtraGrid.Columns.GridColumn ColD_Unit;
        private DevExpress.XtraGrid.Columns.GridColumn colPrintQty;
        private DevExpress.XtraGrid.Columns.GridColumn colPrint;
        private DevExpress.XtraGrid.Columns.GridColumn colD_InOrderID;
        private DevExpress.XtraGrid.Columns.GridColumn colD_InDate;
        private DevExpress.XtraGrid.Columns.GridColumn colD_WQty;
        private DevExpress.XtraGrid.Columns.GridColumn colD_WAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colD_YQty;
        private DevExpress.XtraGrid.Columns.GridColumn colD_YAmount;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView2;

        /// <summary>
        /// Report object from grproLib, created once for each form instance.
        /// </summary>
        GridppReport Report = new GridppReportClass();

        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// 构造
        /// </summary>
        public frmPurchaseAccount()
        {
            InitializeComponent();
        }


        #region frmBaseForm的方法重写

        private void frmSO_Load(object sender, System.EventArgs e)
        {
            //调用父类方法InitializeForm，实现通用的初始化逻辑。
            InitializeForm();
        }

        /// <summary>
        /// Scans the visible columns from the right, and the first editable one found decides the
        /// answer. Example: visible A (editable), B (editable), C (read-only). If B is focused, the
        /// scan skips C, reaches B and returns true; if A is focused, it returns false at B. With
        /// no editable visible columns it returns true. A focused column that is not visible gives
        /// IndexOf -1, which never matches an editable index.
        /// </summary>
        private static bool IsLastEditableColumn(DevExpress.XtraGrid.Views.Grid.GridView view, DevExpress.XtraGrid.Columns.GridColumn focusedColumn)
        {
            int focusedColumnVisibleIndex = view.VisibleColumns.IndexOf(focusedColumn);

            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                if (!view.VisibleColumns[i].OptionsColumn.AllowEdit)
                    continue;

                if (focusedColumnVisibleIndex != i)
                    return false;
                else
                    return true;
            }

            return true;
        }

        void gvSummary_DoubleClick(object sender, System.EventArgs e)
        {
        }

        protected override void OnGridViewDoubleClick(object sender, System.EventArgs e)
        {
            IButtonInfo editButton;
            // The print column is recognised by its caption, not by the column object, so a
            // double-click on any other column goes down the open-record path.
            if (gvSummary.FocusedColumn.Caption == "打印")
            {
                // Toggles the cell: "打印" becomes "不打印", and any other value, including an empty
                // cell, becomes "打印".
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
                try
                {
                    // Nothing happens without a loaded system configuration or a focused record in
                    // the summary grid.
                    if (SystemConfig.CurrentConfig == null) return;
                    if (!HasData()) return;
                    editButton = _buttons.GetButtonByName("btnEdit");

                    // In double-click-to-edit mode the record opens for editing only if the user
                    // holds the edit right; without it the double-click does nothing. Otherwise
                    // the record is shown read-only, and the detail editors are locked after
                    // DoViewContent.
                    if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                    {
                        if (ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT) == true)
                        {
                            DoEdit(editButton);
                            return;
                        }
                    }
                    else
                    {
                        DoViewContent(editButton);
                        SetDetailEditorsAccessable(_DetailGroupControl, false);
                    }
                }
                catch
                {

                }
            }
        }

        protected override void SetViewMode()
        {            
            base.SetViewMode();

            //如果存在附件查看窗口，则根据当前的状态设置查看模式。
            this.ucAttachment1.SetViewMode();
        }

        protected override void SetEditMode()
        {
            //使编辑器可写
            base.SetEditMode();

            //如果存在附件查看窗口，则根据当前的状态设置编辑模式
            this.ucAttachment1.SetEditMode();

            // Runs after base.SetEditMode has made the editors writable, so the creator field
            // stays read-only; moving this line above the base call would let the base re-enable
            // it.
            txtCreatedBy.Enabled = false;
            
        }
        
        protected override void gvDetailFocusedRowChanged()
        {
            // The base handling runs first. The detail view's SQL filter then becomes the focused
            // row's goods number or the fixed value 'Goods02'.
            base.gvDetailFocusedRowChanged();

            // Single quotes in the goods ID are doubled so the value stays inside the SQL string
            // literal.
            gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
        }

        private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
        } 

        private void OnStockCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Lookup only happens while adding or editing. An empty editor is accepted as is, but
            // whitespace-only text passes this check and is looked up as an empty key after Trim.
            if (!IsAddOrEditMode) return;
            if (string.IsNullOrEmpty((sender as DevExpress.XtraEditors.ButtonEdit).Text)) return;
            string value = (sender as DevExpress.XtraEditors.ButtonEdit).Text.Trim();
            // Looks the trimmed goods number up through bllProduct. Only the first returned row is
            // used.
            DataTable result = new bllProduct().GetDataByKey(value);

            if (result.Rows.Count >0)
            {
                SearchStockCallBack(result.Rows[0]);
                // The lookup filter is rebuilt here because the focused row's GoodsID has just
                // been replaced by SearchStockCallBack.
                gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
            }
            else
            {
                // Cancelling validation keeps focus in the goods editor until a known number is
                // entered or the text is cleared.
                e.Cancel = true;

                Msg.Warning("货品编号不存在！");
                return;
            }            
        }

        /// <summary>
        /// Copies ID, name, standard, color and unit of the chosen goods into the focused detail
        /// row. A null row is ignored.
        /// </summary>
        private void SearchStockCallBack(System.Data.DataRow resultRow)
        {
            if (resultRow == null) return;
            int i = gvDetail.FocusedRowHandle;
            gvDetail.SetRowCellValue(i, colD_StockCode, ConvertEx.ToString(resultRow[tb_Goods.GoodsID])); 
            gvDetail.SetRowCellValue(i, colD_StockName, ConvertEx.ToString(resultRow[tb_Goods.GoodsName])); 
            gvDetail.SetRowCellValue(i, colD_Standard, ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            gvDetail.SetRowCellValue(i, ColD_Color, ConvertEx.ToString(resultRow[tb_Goods.Color]));
            gvDetail.SetRowCellValue(i, ColD_Unit, ConvertEx.ToString(resultRow[tb_Goods.Unit]));
            // Quantity is reset to 1 on every goods selection, overwriting any quantity already
            // typed on that row.
            gvDetail.SetRowCellValue(i, colD_Qty, 1);
            // Commits the edited cells into the bound DataRow so later reads through GetDataRow
            // see them.
            gvDetail.UpdateCurrentRow();
        }

        //当单价/数量的值改变时要求将合计值重算。
        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // A change to price or quantity recomputes Amount on the focused row, and a change to
            // price or YQty recomputes YAmount. Both then rebuild the header total from the footer
            // sums.
            if (e.Column == colD_Price || e.Column == colD_Qty)
            {
                // A price change satisfies both conditions, so for price edits the total is
                // recomputed twice, once after each line amount.
                UpdateDetailAmount();
                UpdateTotalAmount();
            }
            if (e.Column == colD_YQty || e.Column == colD_Price)
            {
                UpdateDetailYAmount();
                UpdateTotalAmount();
            }
        }

        private void UpdateTotalAmount()
        {
            // Adds the footer sums of YAmount and Amount1, then multiplies by profit and rate.
            // Example: YAmount sum 100, Amount1 sum 50, profit 1.2, rate 1 gives (100 + 50) × 1.2
            // × 1 = 180. With profit and rate at their default of 1, the total equals the plain
            // sum.
            decimal v = (ConvertEx.ToDecimal(colD_YAmount.SummaryItem.SummaryValue) + ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue))
                            * ConvertEx.ToDecimal(txtProfit.Text) * ConvertEx.ToDecimal(txtRate.Text);

            // Written through the binding helper so the value reaches the bound header row and not
            // only the text box.
            SetEditorBindingValue(txtAmount, v);
        }

        /// <summary>
        ///  计算明细［金额］的值。
        /// </summary>
        private void UpdateDetailAmount()
        {
            // 单价
            decimal price = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Price]);
            // 数量
            decimal qty = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Qty]);
            // 总价
            decimal amount = Math.Round(price * qty, 2, MidpointRounding.ToEven);
            // Price and quantity come from the focused row's DataRow, so UpdateCurrentRow must
            // have committed them first. Rounding is to two places with ties to even: price 0.125
            // × qty 1 gives 0.12, while 0.135 gives 0.14.
            gvDetail.SetFocusedRowCellValue(colD_Amount, amount);
            gvDetail.UpdateCurrentRow();
        }
        private void UpdateDetailYAmount()
        {
            // 单价
            decimal price = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.Price]);
            // 数量
            decimal qty = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_AccountDetail.YQty]);
            // 总价
            decimal amount = Math.Round(price * qty, 2, MidpointRounding.ToEven);
            // Same calculation as UpdateDetailAmount but with YQty, written to the YAmount column;
            // the same rounding applies.
            gvDetail.SetFocusedRowCellValue(colD_YAmount, amount);
            gvDetail.UpdateCurrentRow();
        }
        protected override void SetSummaryRowZero(System.Data.DataRow summaryRow)
        {
            // Only the Amount field of the summary row is reset.
            summaryRow[tb_Account.Amount] = 0;
        }


        #endregion frmBaseForm的方法重写

        #region frmBaseBusinessForm定义的方法重写

        //if there is any init job before call DataBinding, declare your code here.
        //如果在DataBinding之前有一些初始化操作，在这里写内容Add
        public override void DoAdd(IButtonInfo sender)
        {
            // The base prepares the new record and bindings; the defaults below are written into
            // that new record.
            base.DoAdd(sender);

            // Rate and profit start at 1 so the multiplier in UpdateTotalAmount leaves the summed
            // amounts unchanged.
            SetEditorBindingValue(txtIsAddStock, "1");
            SetEditorBindingValue(txtRate, "1");
            SetEditorBindingValue(txtProfit, "1");
            // Adds ten blank goods rows up front. DoSave removes any of them still without a
            // GoodsID.
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            // Adds six blank receive-note rows. DoSave removes any of them still without a
            // ReceiveUser.
            CreateOneDetail(gvReceiveNote);
            CreateOneDetail(gvReceiveNote);
            CreateOneDetail(gvReceiveNote);
            CreateOneDetail(gvReceiveNote);
            CreateOneDetail(gvReceiveNote);
            CreateOneDetail(gvReceiveNote);
            // Focus goes back to the first row of each grid after the padding rows are appended.
            gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0; 
        }

        //if there is any init job after call DataBinding ,declare your code here.
        //如果在DataBinding之后有一些初始化操作，在这里写内容Add
        public override void DoEdit(IButtonInfo sender)
        {
            // Editing appends the same ten blank goods rows and six blank receive-note rows after
            // the existing ones, so each edit session adds that padding again; DoSave prunes the
            // rows left empty.
            base.DoEdit(sender);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvDetail);
            CreateOneDetail(gvReceiveNote);
            CreateOneDetail(gvReceiveNote);
            CreateOneDetail(gvReceiveNote);
            CreateOneDetail(gvReceiveNote);
            CreateOneDetail(gvReceiveNote);
            CreateOneDetail(gvReceiveNote);
            gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0; 
        }

        //if there is any job to do previous of CreateSaveData
        //此处应写入在创建SaveData之前的处理事件
        public override void DoSave(IButtonInfo sender)
        {
            // Commits the value still held in the active editor before totals are read. The total
            // is then recomputed so the saved header amount matches the current footer sums.
            UpdateLastControl();
            //确保看到最后的效果，再把数据传给DataTable
            //传的时候 直接传给DataTable
            UpdateTotalAmount();

            // Header validation runs before blank rows are pruned; failing it returns with all
            // rows kept and nothing saved.
            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Account.__TableName])) return;


            // Removes detail rows without a GoodsID. Rows already marked Deleted are skipped,
            // because reading a field of a deleted DataRow throws. Remove takes the row out of the
            // collection, so i is decremented to revisit the row that moved into that index.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.Count; i++)
            {
                DataRow r = _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows[i];

                if (r.RowState == DataRowState.Deleted) continue;

                if (ConvertEx.ToString(r[tb_AccountDetail.GoodsID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName].Rows.Remove(r);
                    i--;
                }

            }
            // Same pruning for receive-note rows, keyed on ReceiveUser being empty.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow r = _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows[i];

                if (r.RowState == DataRowState.Deleted) continue;

                if (ConvertEx.ToString(r[tb_AccountReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName].Rows.Remove(r);
                    i--;
                }
            }

            // Both grids are validated after pruning, so blank padding rows never reach
            // validation. A failure on either returns without saving.
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_AccountDetail.__TableName])) return;
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_AccountReceiveNote.__TableName])) return;
            // The log is written only for a plain modification, not a version change.
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion)
                _BLL.WriteLog();
            // Builds the save set from the current business data according to whether this is an
            // add or a modify.
            DataSet data = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
            Common.SaveResult eResult = _BLL.Save(
                data
            );

            if (eResult.Success)
            {
                //保存完附件后，根据业务记录的附件变更情况执行保存动作。
                //用刚刚创建的单据号创建附件目录。
                PostAttachFiles(this.ucAttachment1.StorateStrategy.AttachmentStorage, eResult.DocNo);

                //实体业务模式下，希望在添加记录后可以看到新纪录，所以，如下设置：
                if (_UpdateType == UpdateType.Add)
                    _BLL.DataBindRow[tb_Account.__KeyName] = eResult.DocNo;

                //实体业务模式下，希望在修改完当前记录的版本号后回到提交之前的位置，所以如下设置：
                if (_UpdateType == UpdateType.Modify)
                    _BLL.NotifyUser();

                // On a version change the new version number comes back in eResult.Tag. Clearing
                // OnChangeVersion afterwards returns later saves to the plain-modify path, where
                // the log is written.
                if (_BLL.OnChangeVersion)
                {
                    _BLL.DataBindRow[tb_Account.VerNo] = eResult.Tag;
                    //重置状态，使文本框可用
                    _BLL.OnChangeVersion = false;
                }

                // The bound row is copied into the summary grid row first; the editors are rebound
                // afterwards.
                UpdateSummaryRow(_BLL.DataBindRow);

                //让输入控件脱离绑定模式
                DoBindingSummaryEditor(_BLL.DataBinder);
                //把刚刚编辑的记录显示出来
                if (_UpdateType == UpdateType.Add)
                    gvSummary.MoveLast();

                //保存完当前BLL中对应单据的数据后，必须要调用本方法修改界面的状态。
                base.DoSave(sender);

                Msg.ShowInformation("保存成功!");
            }
            else
                Common.Msg.Warning("保存失败!");

        }

        public override void DoUNDO(IButtonInfo sender)
        {
            base.DoUNDO(sender);

        }

        public override void DoChangeVersion(IButtonInfo button)
        {            
            base.DoChangeVersion(button);
            // The editors are only touched if the base version change succeeded. The version box
            // shows a change marker until save returns the real number in eResult.Tag. Approval
            // date and user are cleared, so the new version starts unapproved.
            if (!button.ErrorOccurred)
            {
                //确保能看到新版本
                SetEditorBindingValue(txtVerNo, "*变更*");       
                //清空之前的内容
                SetEditorBindingValue(txtAppDate, System.DBNull.Value);                
                SetEditorBindingValue(txtAppUser, System.DBNull.Value);    

            }
        }

        public override void DoShowModifyHistory(IButtonInfo button)
        {            
            // Needs a focused summary record. The modify-log window is opened as an MDI child and
            // queried by this form's Name.
            AssertFocusedRow();
            Form modfiyForm = Library.MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(Library.frmModifyLog));
            (modfiyForm as Library.frmModifyLog).ShowModifyLog(this.Name);
        }

        public override void DoShowVersionHistory(IButtonInfo button)
        {
            // Opens the business-log window for the key value of the focused summary record and
            // for this form's type.
            AssertFocusedRow();
            Form versionLogForm = Library.MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(Library.frmBusinessLog));
            (versionLogForm as Library.frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL, GetSummaryFieldValue(tb_Account.__KeyName), this.GetType());
        }
        #endregion frmBaseFormBusiness定义的方法重写
    }
}
