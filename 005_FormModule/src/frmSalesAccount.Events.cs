/*
 * Event handlers for a sales account form. Initialization sets up the business object, the summary
 * grid and the detail panel before the base setup runs. Three grids number their rows in the
 * indicator column, and summary rows whose FlagApp shows N are drawn red. The connected-ID button
 * opens frmSelectBusinessDetail with this form's _BLL. Its callback reads the dialog's static
 * OrderID, CustomerID and ContractID into the header editors, then adds one detail grid row for
 * each returned data row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Library;
using Models;
using Common;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace FormModule
{
    public partial class frmSalesAccount : frmBaseBusinessForm
    {
        /// <summary>
        /// The form's business object (销售对账 accounts in tb_Account), its summary list and its
        /// detail panel, then the common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            // The fields are set before the base call, so they are already in place when
            // base.InitializeForm runs.
            _BLL = new Business.bllAccount(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            base.InitializeForm();
        }


        #region 汇总区自定义函数
        // 使颜色为红色
        private void gvSummary_RowStyle(object sender, RowStyleEventArgs e)
        {
            GridView view = sender as GridView;
            // Negative handles are group or special rows, so they keep their default colour.
            if (e.RowHandle >= 0)
            {
                // This compares the displayed text, not the underlying value, so the result
                // depends on how the column formats its cell.
                string flagApp = view.GetRowCellDisplayText(e.RowHandle, view.Columns["FlagApp"]);
                if (flagApp =="N")
                {
                    e.Appearance.ForeColor = Color.Red ;
                }
            }
        }

        // 增加一个ID栏
        private void gvSummary_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            if (e.Info.IsRowIndicator && e.RowHandle >= 0)
            {
                if (e.Info.IsRowIndicator && e.RowHandle >= 0)
                {
                    // Row handles are zero-based, so the first data row shows 1.
                    e.Info.DisplayText = (e.RowHandle + 1).ToString();
                    // The checks run in ascending order and the last match wins, so the indicator
                    // widens with the handle. For example, handle 1500 sets 30 is skipped, then
                    // 35, then 40, and shows 1501.
                    if (e.RowHandle < 100) gvSummary.IndicatorWidth = 30;
                    if (e.RowHandle >= 100) gvSummary.IndicatorWidth = 35;
                    if (e.RowHandle >= 1000) gvSummary.IndicatorWidth = 40;
                    if (e.RowHandle >= 10000) gvSummary.IndicatorWidth = 50;
                }
            }
        }
        #endregion

        #region 收货单区自定义函数
        private void gvReceiveNote_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            if (e.Info.IsRowIndicator && e.RowHandle >= 0)
            {
                if (e.Info.IsRowIndicator && e.RowHandle >= 0)
                {
                    e.Info.DisplayText = (e.RowHandle + 1).ToString();
                    // This uses the same width steps as the summary grid: 30 below 100, 35 from
                    // 100, 40 from 1000 and 50 from 10000.
                    if (e.RowHandle < 100) gvReceiveNote.IndicatorWidth = 30;
                    if (e.RowHandle >= 100) gvReceiveNote.IndicatorWidth = 35;
                    if (e.RowHandle >= 1000) gvReceiveNote.IndicatorWidth = 40;
                    if (e.RowHandle >= 10000) gvReceiveNote.IndicatorWidth = 50;
                }
            }
        }
        #endregion 

        #region 明细区自定义函数
        private void gvDetail_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            if (e.Info.IsRowIndicator && e.RowHandle >= 0)
            {
                if (e.Info.IsRowIndicator && e.RowHandle >= 0)
                {
                    e.Info.DisplayText = (e.RowHandle + 1).ToString();
                    // This grid has only two widths, so every handle from 100 upwards, including
                    // 1000 and more, stays at 35.
                    if (e.RowHandle < 100) gvDetail.IndicatorWidth = 30;
                    if (e.RowHandle >= 100) gvDetail.IndicatorWidth = 35;
                }
            }
        }
        #endregion 

        #region 按钮区
        private void btnQuery_Click(object sender, EventArgs e)
        {

        }

        private void gcDetail_Click(object sender, EventArgs e)
        {

        }

        private void txtConnectedID_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void txtConnectedID_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The as-cast passes null when _BLL does not implement ISelectBusinessDetailable. The
            // form's title is passed along as the last argument.
            frmSelectBusinessDetail.Execute(sender as ButtonEdit, this._BLL as Core.Interfaces.ISelectBusinessDetailable,
              new BusinessDetailCallBack(BusinessDetailCallBack), this.Text);
        }

        /// <summary>
        /// 选择往来单明细回调函数
        /// </summary>
        /// <param name="resultDataTable"></param>
        private void BusinessDetailCallBack(System.Data.DataTable resultDataTable)
        {
            #region
            // The header is set before the empty check, so an empty selection still updates
            // customer and contract. txtConnectedID receives the picked document's number.
            this.SetEditorBindingValue(this.txtConnectedID, frmSelectBusinessDetail.OrderID);
            this.SetEditorBindingValue(this.txtCustomer, frmSelectBusinessDetail.CustomerID);
            this.SetEditorBindingValue(this.txtContractID, frmSelectBusinessDetail.ContractID);

            if (resultDataTable == null || resultDataTable.Rows.Count == 0) return;
            for (int i = 0; i < resultDataTable.Rows.Count; i++)
            {
                System.Data.DataRow dataRow = resultDataTable.Rows[i];
                // After CreateOneDetail, the values below go into whatever row is focused.
                CreateOneDetail(gvDetail, 1);
                int general = gvDetail.FocusedRowHandle;
                gvDetail.SetRowCellValue(general, colD_StockCode, dataRow["货品编号"]);
                gvDetail.SetRowCellValue(general, colD_StockName, dataRow["货品名称"]);
                gvDetail.SetRowCellValue(general, colD_Standard, dataRow["规格"]);
                gvDetail.SetRowCellValue(general, ColD_Color, dataRow["颜色"]);
                gvDetail.SetRowCellValue(general, ColD_Unit, dataRow["单位"]);
                gvDetail.SetRowCellValue(general, colD_Qty, dataRow["销售数量"]);
                gvDetail.SetRowCellValue(general, colD_Price, dataRow["单价"]);
                gvDetail.SetRowCellValue(general, colD_Amount, dataRow["金额"]);
                gvDetail.SetRowCellValue(general, colD_Remark, dataRow["备注"]);
                gvDetail.SetRowCellValue(general, colD_InDate, dataRow["销售日期"]);
                gvDetail.SetRowCellValue(general, colD_InOrderID, dataRow["销售单号"]);
                gvDetail.SetRowCellValue(general, colD_WQty, dataRow["未结数量"]);
                gvDetail.SetRowCellValue(general, colD_WAmount, dataRow["未结金额"]);
                // The Y columns are seeded from the same 未结 fields as the W columns, so both start
                // equal.
                gvDetail.SetRowCellValue(general, colD_YQty, dataRow["未结数量"]);
                gvDetail.SetRowCellValue(general, colD_YAmount, dataRow["未结金额"]);
                // This commits the edited row before the loop adds the next one.
                gvDetail.UpdateCurrentRow();
            }
            #endregion
        }
        #endregion
    }
}
