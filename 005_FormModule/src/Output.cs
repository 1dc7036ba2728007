/*
 * Runs an entry form whose master record carries a grid of detail rows, gvDetail. Code editors are
 * validated by looking the typed code up in the data layer, copying the first match into the
 * focused detail row through the callbacks, and rebuilding gvDetail's SQL filter from that row's
 * goods value. Cell edits drive recalculation: a price or quantity change recomputes Amount, and a
 * procedure change fills empty fields from the row above before loading procedure figures. DoAdd
 * starts a new record and seeds the grid with blank detail rows. Edit and view mode switches are
 * passed on to the attachment control.
 */
using System;
using System.Windows.Forms;

using Common;
using Core.Interfaces;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using Library;
using DevExpress.XtraGrid.Views.Base;
using System.Data;
using Business;
using Models;
using System.ComponentModel;
using Server.DataAccess;
using Library.UserControls;
using DevExpress.XtraGrid.Columns;
using GridLookUpEdit_MultiAutoSearch;

namespace FormModule
{
    ///<summary>
    ///   input form
    /// </summary>
    public partial class Output : frmBaseBusinessForm
    {
        //初始化报表
        grproLib.GridppReport Report = new grproLib.GridppReportClass();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public Output()
        {
            InitializeComponent();
        }

        /// <summary>
        /// form load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmSO_Load(object sender, EventArgs e)
        {
            InitializeForm();
        }
        /// <summary>
        /// Static KeyDown handler for a detail grid. When Enter or Tab is pressed in the last
        /// editable column of the last row, it swallows the key and clicks the grid navigator's
        /// first custom button, so entry goes on into a new row instead of leaving the grid. The
        /// cast assumes the sender is a GridView.
        /// </summary>
        public static void OnDetailGridViewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab)
            {
                GridView view = (GridView)sender;
                // With 5 rows the handles run 0 to 4, so the new-row action fires only when focus
                // is on handle 4 and no editable column lies to its right.
                if (view.FocusedRowHandle == view.RowCount - 1 && IsLastEditableColumn(view, view.FocusedColumn))
                {
                    // Marking the key handled stops the grid from also running its own Enter/Tab
                    // focus move.
                    e.Handled = true;

                    // Fires the New Row button click
                    Form form = view.GridControl.FindForm();
                    // Acts only when the hosting form is a frmBaseDataForm and at least one custom
                    // button exists; the Count check guards the [0] index below.
                    if (form is Library.frmBaseDataForm &&
                        view.GridControl.EmbeddedNavigator.Buttons.CustomButtons.Count > 0)
                    {
                        NavigatorButtonBase newRowButton = view.GridControl.EmbeddedNavigator.Buttons.CustomButtons[0];
                        view.GridControl.EmbeddedNavigator.Buttons.DoClick(newRowButton);
                    }
                }
            }
        }


        /// <summary>
        /// Checks if focusedColumn is the last editable column
        /// </summary>
        private static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            // Walks the visible columns from the right, skips read-only ones, and lets the first
            // editable column decide. Example: A and B editable, C read-only; with focus on B
            // (index 1), i=2 is skipped and i=1 matches, so the result is true; with focus on A
            // the result is false. A column that is not visible gets index -1 and yields false,
            // while a grid with no editable column returns true.
            int focusedIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; --i)
            {
                GridColumn column = view.VisibleColumns[i];
                if (!column.OptionsColumn.AllowEdit)
                    continue;

                if (focusedIndex != i)
                    return false;

                return true;
            }
            return true;
        }


        #region utility

        ///   
        /// set view mode.
        /// 
        protected override void SetViewMode()
        {
            base.SetViewMode();
            // The attachment control keeps its own edit state, so it is switched along with the
            // base form.
            ucAttachment1.SetViewMode();

        }
        ///   
        /// set edit mode.
        /// 
        protected override void SetEditMode()
        {
            base.SetEditMode();
            // Mirrors SetViewMode so the attachment control unlocks together with the form.
            ucAttachment1.SetEditMode();
        }

        protected override void gvDetailFocusedRowChanged()
        {
            // After the base handling, the filter is rebuilt for the newly focused row. Single
            // quotes are doubled so the goods value stays inside the quoted literal, so O'Neil
            // becomes O''Neil. The clause matches that goods value or the fixed literal. An empty
            // or DBNull cell converts to an empty string, and the clause then compares against ''.
            base.gvDetailFocusedRowChanged();

            //取某个工序的时候把和这个工序有关的数据显示出来
            gvDetail.FilterSqlPart = " And (货号 ='"
                + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
        }

        private void OnStockCode_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
        }

        /// <summary>
        /// check the stock short code.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            // The lookup runs only while adding or editing, and empty text passes without a
            // lookup.
            if (!(this.IsAddOrEditMode))
            {
                return;
            }

            if (string.IsNullOrEmpty((sender as ButtonEdit).Text))
            {
                return;
            }

            string stockCode = (sender as ButtonEdit).Text.Trim();
            // Looks up the trimmed code through bllWorkers and uses only the first returned row.
            DataTable table = new bllWorkers().GetDataByKey(stockCode);
            if (table.Rows.Count > 0)
            {
                // Fills the worker columns first, then refreshes the filter from the focused row's
                // goods value in the same way as gvDetailFocusedRowChanged.
                this.SearchStockCallBack(table.Rows[0]);
                //取某个工序的时候把和这个工序有关的数据显示出来
                gvDetail.FilterSqlPart = " And (货号 ='"
                    + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
            }
            else
            {
                // Cancelling keeps focus in the editor until a known code is entered or the text
                // is cleared.
                e.Cancel = true;
                Msg.Warning("员工编号不存在！");
            }
        }


        /// <summary>
        /// Unlike the worker handlers, this one has no mode or empty-text check: any text,
        /// including an empty one, goes to dalOutput.FuzzySearch, and only the first match is used.
        /// </summary>
        private void OnGoodsID_Validating(object sender, CancelEventArgs e)
        {
            string stockCode = (sender as ButtonEdit).Text.Trim();
            DataTable table = new dalOutput(Loginer.CurrentUser).FuzzySearch(stockCode);
            if (table.Rows.Count > 0)
            {
                // Writes contract, goods and procedure order into the focused row before the
                // filter is rebuilt, so the filter sees the new goods value.
                this.SearchProcedureCallBack(table.Rows[0]);
                //取某个工序的时候把和这个工序有关的数据显示出来
                gvDetail.FilterSqlPart = " And (货号 ='"
                    + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";

            }
            else
            {
                e.Cancel = true;
                Msg.Warning("工价货号不存在！");
            }
        }
        /// <summary>
        /// Does the same worker lookup as OnStockCode_Validating: same mode and empty checks, same
        /// bllWorkers query and same fill of the worker columns.
        /// </summary>
        private void colD_GoodsID_Validating(object sender, CancelEventArgs e)
        {
            if (!(this.IsAddOrEditMode))
            {
                return;
            }

            if (string.IsNullOrEmpty((sender as ButtonEdit).Text))
            {
                return;
            }

            string stockCode = (sender as ButtonEdit).Text.Trim();
            DataTable table = new bllWorkers().GetDataByKey(stockCode);
            if (table.Rows.Count > 0)
            {
                this.SearchStockCallBack(table.Rows[0]);
                //取某个工序的时候把和这个工序有关的数据显示出来
                gvDetail.FilterSqlPart = " And (货号 ='"
                    + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
            }
            else
            {
                e.Cancel = true;
                Msg.Warning("员工编号不存在！");
            }
        }

        #endregion
        #region callback
        private void SearchProcedureCallBack(DataRow resultRow)
        {
            // A null row means there is nothing to copy, and the grid is left unchanged.
            if (resultRow == null)
            {
                return;
            }
            int row = gvDetail.FocusedRowHandle;
           gvDetail.SetRowCellValue(row, colD_ContractID, Common.ConvertEx.ToString(resultRow[tb_Procedure.ContractID]));
            gvDetail.SetRowCellValue(row, colD_GoodsID, Common.ConvertEx.ToString(resultRow[tb_Procedure.GoodsID]));            
            gvDetail.SetRowCellValue(row, colD_ProcedureOrderID, Common.ConvertEx.ToString(resultRow[tb_Procedure.OrderID]));
            // Commits the pending cell edits of the focused row to its data row so later reads
            // through GetDataRow see them.
            gvDetail.UpdateCurrentRow();      
        }

        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null)
            {
                return;
            }
            int row = gvDetail.FocusedRowHandle;
            // The worker code and name are read from tb_Workers' CustomerID and CustomerName
            // fields.
            gvDetail.SetRowCellValue(row, colD_WorkersID, Common.ConvertEx.ToString(resultRow[tb_Workers.CustomerID]));
            gvDetail.SetRowCellValue(row, colD_WorkersName, Common.ConvertEx.ToString(resultRow[tb_Workers.CustomerName]));
            gvDetail.SetRowCellValue(row, colD_Organization, Common.ConvertEx.ToString(resultRow[tb_Workers.Organization]));
            gvDetail.UpdateCurrentRow();
        }
        #endregion
        /// <summary>
        ///  cell value change call back
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Price, Amount1 and Qty all lead to a recompute of Amount. Amount itself is not in
            // the list, so the value written by UpdateTotalAmount does not cause a second
            // recompute.
            if (e.Column == colD_Price || e.Column == colD_Amount1)
            {
                UpdateTotalAmount();
            }
            if (e.Column == colD_ProcedureID)
            {
                UpdateProcedure();
            }
            if (e.Column == colD_Qty)
            {
                UpdateTotalAmount();
            }
        }

        /// <summary>
        /// update total amount.
        /// </summary>
        private void UpdateTotalAmount()
        {
            int row = gvDetail.FocusedRowHandle;
            // Amount is Price times Qty read from the focused data row, so 2.5 × 40 gives 100.
            // Both values come from the underlying row, not from editor text.
            decimal Amount = Common.ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_OutputDetail.Price])
                * Common.ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_OutputDetail.Qty]);
            gvDetail.SetRowCellValue(row, colD_Amount, Amount);
        }

        /// <summary>
        /// Fills the focused row from the row handle just above it under four ordered rules,
        /// commits the row, then overwrites the procedure figures from a lookup. Each rule needs
        /// row &gt; 0 so that row - 1 exists. Reading by row - 1 assumes the handles are
        /// consecutive data rows.
        /// </summary>
        private void UpdateProcedure()
        {
            int row = gvDetail.FocusedRowHandle;
            // Rule 1: goods and worker are both empty, so every descriptive field is copied from
            // the previous row, including price, quantity and amount.
            if (gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_OutputDetail.GoodsID].ToString() == ""
                && gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_OutputDetail.WorkersID].ToString() == "" && row > 0)
            {
                gvDetail.SetRowCellValue(row, colD_GoodsID, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.GoodsID].ToString());
                gvDetail.SetRowCellValue(row, colD_ContractID , gvDetail.GetDataRow(row - 1)[tb_OutputDetail.ContractID].ToString());
                gvDetail.SetRowCellValue(row, colD_ProcedureOrderID , gvDetail.GetDataRow(row - 1)[tb_OutputDetail.ProcedureOrderID].ToString());                
                gvDetail.SetRowCellValue(row, colD_WorkersID, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.WorkersID].ToString());
                gvDetail.SetRowCellValue(row, colD_WorkersName, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.WorkersName].ToString());
                gvDetail.SetRowCellValue(row, colD_Organization, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.Organization].ToString());
                gvDetail.SetRowCellValue(row, colD_ProcedureName, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.ProcedureName].ToString());
                gvDetail.SetRowCellValue(row, colD_Price, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.Price].ToString());
                gvDetail.SetRowCellValue(row, colD_ProduceDate, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.ProduceDate].ToString());
                gvDetail.SetRowCellValue(row, colD_BalanceDate, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.BalanceDate].ToString());
                gvDetail.SetRowCellValue(row, colD_Qty, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.Qty].ToString());
                gvDetail.SetRowCellValue(row, colD_Amount, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.Amount].ToString());
            }
            // Rule 2: goods is set but the worker is empty. The worker, procedure, price, dates,
            // quantity and amount are copied, and the row's own goods, contract and order stay as
            // they are.
            if (gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_OutputDetail.GoodsID].ToString() != ""
                && gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_OutputDetail.WorkersID].ToString() == "" && row > 0)
            {                
                gvDetail.SetRowCellValue(row, colD_WorkersID, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.WorkersID].ToString());
                gvDetail.SetRowCellValue(row, colD_WorkersName, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.WorkersName].ToString());
                gvDetail.SetRowCellValue(row, colD_Organization, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.Organization].ToString());
                gvDetail.SetRowCellValue(row, colD_ProcedureName, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.ProcedureName].ToString());
                gvDetail.SetRowCellValue(row, colD_Price, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.Price].ToString());
                gvDetail.SetRowCellValue(row, colD_ProduceDate, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.ProduceDate].ToString());
                gvDetail.SetRowCellValue(row, colD_BalanceDate, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.BalanceDate].ToString());
                gvDetail.SetRowCellValue(row, colD_Qty, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.Qty].ToString());
                gvDetail.SetRowCellValue(row, colD_Amount, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.Amount].ToString());
            }

           // Rule 3: a worker is set but the procedure order is empty. Goods, contract, order,
           // dates and quantity are copied, and the worker and price stay. An earlier rule that
           // already filled the order stops this one from firing.
           if (gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_OutputDetail.ProcedureOrderID].ToString() == ""
              && gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_OutputDetail.WorkersID].ToString() != "" && row > 0)
            {
                           
                gvDetail.SetRowCellValue(row, colD_GoodsID, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.GoodsID].ToString());
                gvDetail.SetRowCellValue(row, colD_ContractID, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.ContractID].ToString());
                gvDetail.SetRowCellValue(row, colD_ProcedureOrderID, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.ProcedureOrderID].ToString());                
                gvDetail.SetRowCellValue(row, colD_ProduceDate, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.ProduceDate].ToString());
                gvDetail.SetRowCellValue(row, colD_BalanceDate, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.BalanceDate].ToString());
                gvDetail.SetRowCellValue(row, colD_Qty, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.Qty].ToString());                
            }

            // Rule 4: if the produce date is still empty after the rules above, both dates are
            // taken from the previous row.
            if (gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_OutputDetail.ProduceDate].ToString() == "" && row > 0)
            {
                gvDetail.SetRowCellValue(row, colD_ProduceDate, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.ProduceDate].ToString());
                gvDetail.SetRowCellValue(row, colD_BalanceDate, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.BalanceDate].ToString());
            }
            // A quantity whose text is exactly "0" is treated as not entered, so the previous
            // row's quantity and balance date are copied.
            if (gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_OutputDetail.Qty].ToString() == "0" && row > 0)
            {
                gvDetail.SetRowCellValue(row, colD_Qty, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.Qty].ToString());
                gvDetail.SetRowCellValue(row, colD_BalanceDate, gvDetail.GetDataRow(row - 1)[tb_OutputDetail.BalanceDate].ToString());
            }
            // Committing here lets the lookup below read the ProcedureOrderID just copied into the
            // row.
            gvDetail.UpdateCurrentRow();

            // The procedure is looked up by order ID and procedure ID. With no match, the values
            // copied from the previous row are kept.
            DataTable procedureTable = new dalProcedure(Loginer.CurrentUser).SelectProcedure(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_OutputDetail.ProcedureOrderID].ToString(),
                gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_OutputDetail.ProcedureID].ToString());
            //存储加工费用标准名称
            if (procedureTable.Rows.Count > 0)
            {
                gvDetail.SetRowCellValue(row, colD_ProcedureName, Common.ConvertEx.ToString(procedureTable.Rows[0]["ProcedureName"]));
                // Setting Price raises CellValueChanged, which recomputes Amount from the new
                // price.
                gvDetail.SetRowCellValue(row, colD_Price, Common.ConvertEx.ToDecimal(procedureTable.Rows[0]["Price"]));
                gvDetail.SetRowCellValue(row, colD_OutPutfQty, Common.ConvertEx.ToDecimal(procedureTable.Rows[0]["OutPutfQty"]));
                gvDetail.SetRowCellValue(row, colD_ProcedureQty, Common.ConvertEx.ToDecimal(procedureTable.Rows[0]["Qty"]));
                gvDetail.SetRowCellValue(row, colD_OutPutDiffQty, Common.ConvertEx.ToDecimal(procedureTable.Rows[0]["OutPutDiffQty"]));
            }
            gvDetail.UpdateCurrentRow();
        }
        /// <summary>
        /// set summary row zero
        /// </summary>
        /// <param name="summaryRow"></param>
        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
        }

        /// <summary>
        /// do add
        /// </summary>
        /// <param name="sender"></param>
        public override void DoAdd(IButtonInfo sender)
        {
            // The base class starts the new record first; the flag editor and the detail rows
            // below are filled in after that.
            base.DoAdd(sender);


            //增加数据行为输入准备
            SetEditorBindingValue(txtIsAddStock, "-1");
            // The first custom navigator button is clicked to add a detail row. Unlike the key
            // handler, there is no Count check here, so a grid without custom buttons would fail
            // at this index.
            NavigatorButtonBase newRowButton = gvDetail.GridControl.EmbeddedNavigator.Buttons.CustomButtons[0];
            gvDetail.GridControl.EmbeddedNavigator.Buttons.DoClick(newRowButton);
            //增加默认数据
            CreateOneDetail(gvDetail, 0);
            // Together with the call above, CreateOneDetail runs 36 times, pre-creating detail
            // rows so entry can go straight down the grid.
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
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);

            // Focus goes back to the first row handle so data entry starts at the top of the
            // seeded rows.
            gvDetail.FocusedRowHandle = 0;
        }
    }
}
