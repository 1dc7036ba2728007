/*
 * Runs a retail-return business document form. A summary grid lists the documents. The header
 * editors and two detail grids edit the current document through the base form's _BLL dataset:
 * gvDetail holds goods lines and gvReceiveNote holds receive-note lines. Adding or editing calls
 * CreateOneDetail several times on both grids, and DoSave drops any rows still lacking GoodsID or
 * ReceiveUser before it validates and saves. Editing Price or Qty recomputes that line's amount,
 * then recomputes the header Amount from two amount-column summaries multiplied by the profit and
 * rate fields. On a successful save the form writes back the returned document number (and the new
 * version after a version change), then rebinds the header, while ButtonStateChanged keeps the
 * grids and editors editable only while DataChanged is true.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using Core.Interfaces;
using Library;
using Models;
using Common;

namespace FormModule
{
	public partial class frmRetailReturn : Library.frmBaseBusinessForm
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
		/// Goods-line grid; the FilterSqlPart of its view gvDetail is rebuilt whenever the focused
		/// line changes or a goods code is validated.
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
		/// <summary>
		/// Line amount, written by UpdateDetailAmount as Price × Qty rounded to cents; its column
		/// summary is one of the two addends of the header total.
		/// </summary>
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
		/// <summary>
		/// Header total: ButtonStateChanged always disables it and UpdateTotalAmount fills it, so
		/// users cannot type a value here.
		/// </summary>
		private DevExpress.XtraEditors.TextEdit txtAmount;
		private DevExpress.XtraGrid.Columns.GridColumn colAmount;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
		private DevExpress.XtraEditors.PanelControl panelDetailPage;
		private DevExpress.XtraEditors.PanelControl panelControl6;
		private DevExpress.XtraEditors.LookUpEdit txtCreatedBy;
		private DevExpress.XtraEditors.LookUpEdit txtAppUser;
		private DevExpress.XtraEditors.LookUpEdit txtSalesman;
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
		/// Receive-note grid; DoSave keeps only its rows whose ReceiveUser is filled in.
		/// </summary>
		private GridLookUpEdit_MultiAutoSearch.CustomGridControl gcReceiveNote;
		private DevExpress.XtraGrid.Columns.GridColumn colD_Standard;
		/// <summary>
		/// First multiplier of the header total; DoAdd sets it to 1 so that a new document's total
		/// starts equal to the summed amounts.
		/// </summary>
		private DevExpress.XtraEditors.TextEdit txtProfit;
		private DevExpress.XtraEditors.LabelControl labelControl7;
		/// <summary>
		/// Second amount column; UpdateTotalAmount adds its summary to the summary of colD_Amount
		/// before applying the multipliers.
		/// </summary>
		private DevExpress.XtraGrid.Columns.GridColumn colD_Amount1;
		private DevExpress.XtraEditors.TextEdit txtStandard;
		private DevExpress.XtraEditors.LabelControl labelControl13;
		private DevExpress.XtraEditors.TextEdit txtGoodsName;
		private DevExpress.XtraEditors.LabelControl labelControl11;
		private DevExpress.XtraEditors.LabelControl labelControl10;
		/// <summary>
		/// Second multiplier of the header total, also set to 1 in DoAdd; with summaries 100 and
		/// 20, profit 1 and rate 0.9, the total is (100 + 20) × 1 × 0.9 = 108.
		/// </summary>
		private DevExpress.XtraEditors.TextEdit txtRate;
		private DevExpress.XtraEditors.ButtonEdit txtGoodsID;
		private DevExpress.XtraEditors.LabelControl labelControl14;
		private DevExpress.XtraEditors.LabelControl labelControl15;
		private DevExpress.XtraEditors.ButtonEdit txtConnectedID;
		private DevExpress.XtraGrid.Columns.GridColumn ColD_Unit;
		private DevExpress.XtraGrid.Columns.GridColumn colPrintQty;
		/// <summary>
		/// Holds 打印 or 不打印; a double click on this column swaps one for the other in the focused
		/// summary row.
		/// </summary>
		private DevExpress.XtraGrid.Columns.GridColumn colPrint;
		private DevExpress.XtraEditors.LabelControl labelControl18;
        /// <summary>
        /// Pre-filled by DoAdd from the 当前部门 key of the LoginWindow section of Config.ini beside
        /// the executable, or with an empty string when that file does not exist.
        /// </summary>
        private GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtWarehouseID;
		private DevExpress.XtraGrid.Columns.GridColumn colD_WarehouseID;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;
		private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView2;
		grproLib.GridppReport Report = new grproLib.GridppReportClass();

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmRetailReturn()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// Load handler; all grid, lookup and binding setup is left to InitializeForm of the base
		/// business form.
		/// </summary>
		private void frmSO_Load(object sender, System.EventArgs e)
		{
			InitializeForm();
		}

		/// <summary>
		/// Reports whether focusedColumn is the rightmost visible column that allows editing. The
		/// loop walks right to left, skips read-only columns and decides at the first editable one.
		/// Example: visible [A editable, B editable, C read-only] with B focused gives k = 1; C is
		/// skipped, i = 1 is editable and equals k, so the result is true; with A focused it is
		/// false. When no visible column is editable, the method returns true.
		/// </summary>
		private static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
		{
			int k = view.VisibleColumns.IndexOf(focusedColumn);

			for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
			{
				GridColumn col = view.VisibleColumns[i];
				if (!col.OptionsColumn.AllowEdit)
				{
					continue;
				}
				else
				{
					if (k == i)
						return true;
					else
						return false;
				}
			}
			return true;
		}
		
		private void gvSummary_DoubleClick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Double click on the summary grid: on the print column it toggles the flag, anywhere else
		/// it opens the focused document in edit mode or in view mode, depending on configuration.
		/// </summary>
		protected override void OnGridViewDoubleClick(object sender, System.EventArgs e)
		{
			if (gvSummary.FocusedColumn.Caption == "打印")
			{
				
				// Values other than the two print words are left as they are; only an exact match
				// is swapped.
				if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, colPrint))=="打印")
				{
					gvSummary.SetFocusedRowCellValue(colPrint, "不打印");
				}
				else if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, colPrint)) == "不打印")
				{
					gvSummary.SetFocusedRowCellValue(colPrint, "打印");
				}

				}
			else
			{
				// The empty catch ends the handler quietly on any exception, so a double click
				// never surfaces an error.
				try
				{
					if (SystemConfig.CurrentConfig == null)
						return;
					if (!HasData())
						return;
					IButtonInfo btn = this._buttons.GetButtonByName("btnEdit");
					// If configuration asks for edit mode but the edit button is not authorized,
					// nothing opens at all; the view-only path below runs only when
					// DoubleClickIntoEditMode is false.
					if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
					{
						if (ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
						{
							DoEdit(btn);
						}
					}
					else
					{
						DoViewContent(btn);
						// After showing the content, detail editors are locked explicitly so the
						// viewed document cannot be changed.
						SetDetailEditorsAccessable(this._DetailGroupControl, false);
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
			// The attachment control keeps its own mode and has to be switched alongside the
			// form's editors.
			this.ucAttachment1.SetViewMode();
		}

		protected override void SetEditMode()
		{
			base.SetEditMode();
			this.ucAttachment1.SetEditMode();
			// Stays disabled while editing, so the creator recorded on the document cannot be
			// changed by hand.
			txtCreatedBy.Enabled = false;
		}

		#region 数据状态转换

		protected override void gvDetailFocusedRowChanged()
		{
			base.gvDetailFocusedRowChanged();
			// Builds a SQL fragment beginning with " And" that limits the custom grid's lookup
			// rows to the focused line's GoodsID or to 'Goods02'. Single quotes are doubled so
			// that a code such as O'B becomes 'O''B' and stays inside the literal.
			gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
			
		}

		private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
		}

		/// <summary>
		/// Validates a typed goods code, but only in add or edit mode, and lets an empty editor
		/// pass. A code that is found fills the focused line. A code that is not found cancels
		/// validation, which keeps focus in the editor, and shows a warning.
		/// </summary>
		private void OnStockCode_Validating(object sender, CancelEventArgs e)
		{
			if (!base.IsAddOrEditMode) return;
			if (string.IsNullOrEmpty((sender as DevExpress.XtraEditors.ButtonEdit).Text)) return;

			string value = (sender as DevExpress.XtraEditors.ButtonEdit).Text.Trim();
			// Looks up the trimmed code; only the first returned row is used, even when more than
			// one matches.
			DataTable dt = (new Business.bllProduct()).GetDataByKey(value);
			if (dt.Rows.Count > 0)
			{
				this.SearchStockCallBack(dt.Rows[0]);
				// Rebuilt here because the focused line's GoodsID has just changed while the
				// focused row itself stays the same.
				gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
			}
			else
			{
				e.Cancel = true;
				Msg.Warning("货品编号不存在！");
			}
		}
		
		/// <summary>
		/// Copies code, name, standard, color and unit from a product row into the focused goods
		/// line and starts its quantity at 1. A null row is ignored.
		/// </summary>
		private void SearchStockCallBack(DataRow resultRow)
		{
			if (resultRow == null)
				return;

			int rowHandle = gvDetail.FocusedRowHandle;
			gvDetail.SetRowCellValue(rowHandle, colD_StockCode, ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
			gvDetail.SetRowCellValue(rowHandle, colD_StockName, ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
			gvDetail.SetRowCellValue(rowHandle, colD_Standard, ConvertEx.ToString(resultRow[tb_Goods.Standard]));
			gvDetail.SetRowCellValue(rowHandle, ColD_Color, ConvertEx.ToString(resultRow[tb_Goods.Color]));
			gvDetail.SetRowCellValue(rowHandle, ColD_Unit, ConvertEx.ToString(resultRow[tb_Goods.Unit]));

			gvDetail.SetRowCellValue(rowHandle, colD_Qty, 1);

			// Commits the edited line to its DataRow, so later reads through GetDataRow see the
			// new values.
			gvDetail.UpdateCurrentRow();
		}

		/// <summary>
		/// Only Price and Qty edits trigger recalculation. The line amount goes first because the
		/// header total reads the amount column's summary.
		/// </summary>
		private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			if (e.Column == this.colD_Price
				|| e.Column == this.colD_Qty
				)
			{
				this.UpdateDetailAmount(); //单一计算
				this.UpdateTotalAmount();//合计计算
			}
		}

		private void UpdateTotalAmount()
		{
			// Operands pass through ConvertEx.ToDecimal, so the result is (summary of colD_Amount
			// + summary of colD_Amount1) × profit × rate; example: 250 + 0 with profit 1.2 and
			// rate 1 gives 300.
			decimal result = (ConvertEx.ToDecimal(this.colD_Amount.SummaryItem.SummaryValue) + ConvertEx.ToDecimal(this.colD_Amount1.SummaryItem.SummaryValue)) * ConvertEx.ToDecimal(this.txtProfit.Text) * ConvertEx.ToDecimal(this.txtRate.Text);
			// Written through the binding helper rather than to the editor's text, so the value
			// reaches the bound header row that is saved.
			this.SetEditorBindingValue(this.txtAmount, result);
		}

		/// <summary>
		/// Recomputes the focused line's amount from the Price and Qty values of its DataRow, which
		/// must therefore be a real data row.
		/// </summary>
		private void UpdateDetailAmount()
		{
			decimal price = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Price]);
			decimal qty = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Qty]);
			// Banker's rounding to cents: 2.345 becomes 2.34 and 2.355 becomes 2.36, because a
			// midpoint goes to the even last digit.
			decimal amount = System.Math.Round(price * qty, 2, System.MidpointRounding.ToEven);
			gvDetail.SetFocusedRowCellValue(this.colD_Amount, amount);
			gvDetail.UpdateCurrentRow();
		}	
		#endregion
					
		#region 由表头数据更新主表合计信息
		/// <summary>
		/// Clears the header total that is kept on the summary row.
		/// </summary>
		protected override void SetSummaryRowZero(DataRow summaryRow)
		{
			summaryRow[tb_Business.Amount] = 0;
			
		}
		#endregion

		#region 按钮事件

		/// <summary>
		/// Starts a new document: sets the stock flag, the two multipliers and the warehouse
		/// default, keeps the linked-document editor closed, and calls CreateOneDetail ten times on
		/// the goods grid and six times on the receive-note grid.
		/// </summary>
		public override void DoAdd(IButtonInfo sender)
		{
			base.DoAdd(sender);
			this.SetEditorBindingValue(this.txtIsAddStock, "1");
			this.SetEditorBindingValue(this.txtRate, "1");
			this.SetEditorBindingValue(this.txtProfit, "1");
			this.txtConnectedID.Enabled = false;
			string CurrentDepartmentID = "";
			string path = Application.StartupPath + "\\Config.ini";
			if (System.IO.File.Exists(path))
			{
				IniFile ifa = new IniFile(path);
				ifa.IniReadValue("LoginWindow", "当前部门");
				// The INI value read here is the one stored; when the file is missing, the
				// warehouse is bound to an empty string.
				CurrentDepartmentID = ifa.IniReadValue("LoginWindow", "当前部门");				
			}
			this.SetEditorBindingValue(this.txtWarehouseID, CurrentDepartmentID);			
			// Rows from these calls that are still lacking GoodsID are dropped again in DoSave, so
			// they never reach validation.
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvReceiveNote, 0);
			this.CreateOneDetail(this.gvReceiveNote, 0);
			this.CreateOneDetail(this.gvReceiveNote, 0);
			this.CreateOneDetail(this.gvReceiveNote, 0);
			this.CreateOneDetail(this.gvReceiveNote, 0);
			this.CreateOneDetail(this.gvReceiveNote, 0);

			// Focus goes back to the first row of each grid so entry starts at the top.
			this.gvReceiveNote.FocusedRowHandle = 0;
			this.gvDetail.FocusedRowHandle = 0;
		}

		/// <summary>
		/// Opens the current document for editing and makes the same ten goods-grid and six
		/// receive-note CreateOneDetail calls as DoAdd; DoSave filters unused rows the same way.
		/// </summary>
		public override void DoEdit(IButtonInfo sender)
		{
			base.DoEdit(sender);

			this.txtConnectedID.Enabled = false;

			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvDetail, 0);
			this.CreateOneDetail(this.gvReceiveNote, 0);
			this.CreateOneDetail(this.gvReceiveNote, 0);
			this.CreateOneDetail(this.gvReceiveNote, 0);
			this.CreateOneDetail(this.gvReceiveNote, 0);
			this.CreateOneDetail(this.gvReceiveNote, 0);
			this.CreateOneDetail(this.gvReceiveNote, 0);

			this.gvReceiveNote.FocusedRowHandle = 0;
			this.gvDetail.FocusedRowHandle = 0;
		}

		/// <summary>
		/// Saves the current document. It commits the last editor, recomputes the total, validates
		/// the header, drops blank goods and receive-note rows, validates both detail tables,
		/// writes a change log when needed and saves. After a successful save it writes back what
		/// the server returned.
		/// </summary>
		public override void DoSave(IButtonInfo sender)
		{
			// Must run first so a value still in an active editor is in the dataset before the
			// total and the checks read it.
			this.UpdateLastControl();

			// Recomputed before validation, so the header that is checked and saved carries the
			// current line totals.
			this.UpdateTotalAmount(); //合计计算

			//	验证 ●
			if (!this.ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Business.__TableName]))
				return;
			// Rows with an empty GoodsID are removed. Deleted rows are skipped because their
			// fields cannot be read. The index steps back after each removal: in [A, blank, B] the
			// blank row at 1 goes, i returns to 0, and the next pass checks B, which is now at 1.
			for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
			{
				DataRow dr = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
				if (dr.RowState == DataRowState.Deleted)
					continue;
				if (ConvertEx.ToString(dr[tb_BusinessDetail.GoodsID]) == string.Empty)
				{
					_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Remove(dr);
					i--;
				}
			}

			// Same pass for receive-note rows, where an empty ReceiveUser marks a row as blank.
			for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Count; i++)
			{
				DataRow dr = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows[i];
				if (dr.RowState == DataRowState.Deleted)
					continue;
				if (ConvertEx.ToString(dr[tb_BusinessReceiveNote.ReceiveUser]) == string.Empty)
				{
					_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Remove(dr);
					i--;
				}
			}
			if (!this.ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName]))
				return;
			if (!this.ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName]))
				return;
			//	变更特殊处理	
			if (this._UpdateType == UpdateType.Modify
				&& !_BLL.OnChangeVersion)			//如果是修改记录新的日志
				this._BLL.WriteLog();
			// The save set is built from the whole business dataset for the current update type,
			// after the blank rows have been removed.
			System.Data.DataSet data = this._BLL.CreateSaveData(this._BLL.CurrentBusiness, this._UpdateType);
			SaveResult result = this._BLL.Save(data);
			if (result.Success)
			{
				//当保存完成后，后台将返回的编码写到数据集中这个回写过程，应当在UI层事件中完成
				PostAttachFiles(this.ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);
				//这里也要处理，保存成功后单据编号的回写
				if (this._UpdateType == UpdateType.Add)
					_BLL.DataBindRow[tb_Business.__KeyName] = result.DocNo;
				//在单据提交后，通知使用者INBOX

				if (this._UpdateType == UpdateType.Modify)
					this._BLL.NotifyUser();
				//变更后的版本号
				if (this._BLL.OnChangeVersion)
				{
					// A save that follows a version change returns the new version in Tag; it
					// replaces the marker that DoChangeVersion shows, and the flag is cleared so
					// the next save is an ordinary one.
					this._BLL.DataBindRow[tb_Business.VerNo] = result.Tag;
					this._BLL.OnChangeVersion = false;
				}
				//由表头数据更新主表合计信息
				this.UpdateSummaryRow(_BLL.DataBindRow);

				//更新单据头绑定
				DoBindingSummaryEditor(_BLL.DataBinder);
					
				//定位焦点
				if (this._UpdateType == UpdateType.Add)
					this.gvSummary.MoveLast();	//将当前记录移至最后

				// Runs after the document number and version have been written back and the
				// summary grid moved, so the base logic sees the saved values.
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
		
		/// <summary>
		/// 变更
		/// </summary>
		public override void DoChangeVersion(IButtonInfo button)
		{
			base.DoChangeVersion(button);
			//当没有错误发生时
			if (!button.ErrorOccurred)
			{
				// Shows a marker until the next save replaces it with the version returned by the
				// server, and clears the approval date and approver so the changed version starts
				// unapproved.
				this.SetEditorBindingValue(this.txtVerNo, "*变更*");
				this.SetEditorBindingValue(this.txtAppDate, DBNull.Value);
				this.SetEditorBindingValue(this.txtAppUser, DBNull.Value);
			}
		}

		public override void DoShowModifyHistory(IButtonInfo button)
		{
			// Needs a focused summary row; the log window is opened as an MDI child and filtered
			// by this form's Name.
			this.AssertFocusedRow();
			Form frm = (Form)MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(Library.frmModifyLog));
			(frm as Library.frmModifyLog).ShowModifyLog(this.Name);
		}

		public override void DoShowVersionHistory(IButtonInfo button)
		{
			// Passes the focused document's key value and this form's type, so the log window can
			// show that document's versions.
			this.AssertFocusedRow();
			Form frm = (Form)MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(Library.frmBusinessLog));
			(frm as Library.frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL, base.GetSummaryFieldValue(tb_Business.__KeyName), this.GetType());
		}
		#endregion
		
		
		#region 控制字段是否可编辑
		/// <summary>
		/// 在按钮状态变化后将触发此函数
		/// </summary>
		/// <param name="currentState">编辑模式</param>
		protected override void ButtonStateChanged(UpdateType currentState)
		{

			this.SetDetailEditorsAccessable(this.panelDetailPage, this.DataChanged);
			
			//	明细表按钮
			this.SetGridCustomButtonAccessable(this.gcDetail, this.DataChanged);
			this.SetGridCustomButtonAccessable(this.gcReceiveNote, this.DataChanged);
			//	明细表状态
			this.gvDetail.OptionsBehavior.Editable = this.DataChanged;
			this.gvReceiveNote.OptionsBehavior.Editable = this.DataChanged;
			// Read-only rather than disabled, so the document number stays selectable and
			// copyable.
			this.txtSONO.Properties.ReadOnly = true;
			this.txtVerNo.Enabled = false;
			this.txtAppDate.Enabled = false;
			this.txtAppUser.Enabled = false;
			this.txtAmount.Enabled = false;
	}
	
	#endregion
	
	}
}
