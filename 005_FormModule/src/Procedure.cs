/*
 * Edits procedure documents held in _BLL.CurrentBusiness: a header row in tb_Procedure, a detail
 * grid (gvDetail) of numbered steps with prices in tb_ProcedureDetail, a receive-note grid in
 * tb_ProcedureReceiveNote, and attachments in ucAttachment1. The base form's toolbar actions are
 * overridden. Add and edit call CreateOneDetail 25 times. Save copies the two footer totals into
 * the header, prunes blank rows, validates and stores. Grid events feed the same data: a validated
 * stock code is looked up through bllProduct and written into the focused row, a changed step name
 * numbers that row from the one above, and each focus change rebuilds a SQL filter fragment on
 * gvDetail.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using Library;
using Models;
using Core;
using Core.BLL_Base;
using Core.Interfaces;
using Common;
using Business;


namespace FormModule
{
	public partial class Procedure : Library.frmBaseBusinessForm
	{

		grproLib.GridppReport Report = new grproLib.GridppReportClass();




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
		private DevExpress.XtraEditors.LabelControl labelControl36;
		private DevExpress.XtraEditors.LabelControl labelControl37;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.MemoEdit txtRemark;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.TextEdit txtVerNo;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.DateEdit txtCreationDate;
		private DevExpress.XtraEditors.LabelControl labelControl29;
		private DevExpress.XtraEditors.DateEdit txtAppDate;
		private DevExpress.XtraEditors.LabelControl labelControl21;
		private DevExpress.XtraGrid.Columns.GridColumn colD_StockCode;
		private DevExpress.XtraGrid.Columns.GridColumn colD_Price;
		private DevExpress.XtraGrid.Columns.GridColumn colD_Remark;
		private DevExpress.XtraGrid.Columns.GridColumn colSONO;
		private DevExpress.XtraGrid.Columns.GridColumn colSalesman;
		private DevExpress.XtraGrid.Columns.GridColumn colFlagApp;
		private DevExpress.XtraGrid.Columns.GridColumn colAppUser;
		private DevExpress.XtraGrid.Columns.GridColumn colAppDate;
		private DevExpress.XtraGrid.Columns.GridColumn colCreationDate;
		private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ImageList imageList1;
		private DevExpress.XtraGrid.Columns.GridColumn colD_StockName;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraGrid.Columns.GridColumn colRemark;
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
		private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private DevExpress.XtraEditors.TextEdit txtIsAddStock;
		private Library.UserControls.ucAttachment ucAttachment1;
		private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditGoodsID;
		private GridLookUpEdit_MultiAutoSearch.CustomGridView repositoryItemCustomGridLookUpEdit1View;
		private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditColor;
		private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView1;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
		private DevExpress.XtraGrid.Views.Grid.GridView gvReceiveNote;
		private DevExpress.XtraGrid.Columns.GridColumn colD_Queue1;
		private DevExpress.XtraGrid.Columns.GridColumn colD_ReceiveUser;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit CustomGridLookUpEditColor2;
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
		private GridLookUpEdit_MultiAutoSearch.CustomGridControl gcReceiveNote;
		private DevExpress.XtraGrid.Columns.GridColumn colD_Amount1;
		private DevExpress.XtraEditors.TextEdit txtStandard;
		private DevExpress.XtraEditors.LabelControl labelControl13;
		private DevExpress.XtraEditors.TextEdit txtGoodsName;
		private DevExpress.XtraEditors.LabelControl labelControl11;
		private DevExpress.XtraEditors.LabelControl labelControl10;
		private DevExpress.XtraEditors.ButtonEdit txtGoodsID;
		private DevExpress.XtraGrid.Columns.GridColumn colGoodsID;
		private DevExpress.XtraGrid.Columns.GridColumn colGoodsName;
		private DevExpress.XtraGrid.Columns.GridColumn colStandard;
		private DevExpress.XtraEditors.LabelControl labelControl15;
		private DevExpress.XtraEditors.TextEdit txtDetailAmount;
		private DevExpress.XtraEditors.LabelControl labelControl14;
		private DevExpress.XtraEditors.TextEdit txtReceiveNoteAmount;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.TextEdit txtQty;
		private DevExpress.XtraEditors.LabelControl labelControl7;
		private DevExpress.XtraEditors.TextEdit txtContractID;
		private DevExpress.XtraEditors.LabelControl labelControl9;
		private GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtCustomer;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn colPrint;
		private DevExpress.XtraGrid.Columns.GridColumn colPrintQty;
		private DevExpress.XtraGrid.Columns.GridColumn colD_OutQty;
		private DevExpress.XtraGrid.Columns.GridColumn colD_Amount;

		public Procedure()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Form setup runs in Load through the base class's InitializeForm, after the constructor
		/// has built the controls with InitializeComponent.
		/// </summary>
		private void frmSO_Load(object sender, System.EventArgs e)
		{
			InitializeForm();
		}



		#region OnDetailGridViewKeyDown
		/// <summary>
		/// Static key handler for a detail grid. Return or Tab on the last row's last editable
		/// column is swallowed. When the hosting form derives from frmBaseDataForm and the embedded
		/// navigator has custom buttons, the first custom button (the local calls it newRowBtn) is
		/// then clicked.
		/// </summary>
		public static void OnDetailGridViewKeyDown(object sender, KeyEventArgs e)
		{
			if (!(e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab)) return;

			GridView view = (GridView)sender;
			// RowCount - 1 is the last row; both conditions must hold, so Return or Tab in any
			// earlier cell keeps the grid's normal navigation.
			if (view.FocusedRowHandle == view.RowCount - 1 && IsLastEditableColumn(view, view.FocusedColumn))
			{
				e.Handled = true;

				Form frm = view.GridControl.FindForm();
				// e.Handled is already set, so on a form that is not a frmBaseDataForm the key
				// does nothing at that cell.
				if (frm is frmBaseDataForm && view.GridControl.EmbeddedNavigator.Buttons.CustomButtons.Count > 0)
				{
					DevExpress.XtraEditors.NavigatorButton newRowBtn = view.GridControl.EmbeddedNavigator.Buttons.CustomButtons[0];
					view.GridControl.EmbeddedNavigator.Buttons.DoClick(newRowBtn);
				}
			}
		}

		/// <summary>
		/// Walks the visible columns from the right, skipping those with AllowEdit false, and
		/// compares the focused column's index with the first editable one it meets. Example:
		/// visible A, B, C with C read-only and B focused gives index 1; C is skipped, B at 1 is
		/// editable, so true. Focusing A gives false.
		/// </summary>
		private static bool IsLastEditableColumn(GridView view, DevExpress.XtraGrid.Columns.GridColumn focusedColumn)
		{
			int index = view.VisibleColumns.IndexOf(focusedColumn);
			int lastEditColumnIndex = view.VisibleColumns.Count - 1;
			for (; lastEditColumnIndex >= 0; lastEditColumnIndex--)
			{
				DevExpress.XtraGrid.Columns.GridColumn column = view.VisibleColumns[lastEditColumnIndex];
				if (!column.OptionsColumn.AllowEdit)
					continue;
				else
				{
					if (index != lastEditColumnIndex)
						return false;
					else
						return true;
				}
			}
			// With no editable visible column the loop ends without a match and any focused column
			// counts as last. A focused column that is not visible gets index -1 and returns false
			// whenever an editable column exists.
			return true;
		}
		#endregion

		/// <summary>
		/// The attachment panel follows the form's mode: this method and SetEditMode call the base
		/// first and then switch ucAttachment1 the same way.
		/// </summary>
		protected override void SetViewMode()
		{
			base.SetViewMode();
			ucAttachment1.SetViewMode();
		}

		protected override void SetEditMode()
		{
			base.SetEditMode();
			ucAttachment1.SetEditMode();
		}

		#region StockCode相关事件
		/// <summary>
		/// On each change of the focused detail row, FilterSqlPart is rebuilt from that row's
		/// GoodsID, matching 货号 against it or the fixed value 'Goods02'. Single quotes are doubled
		/// so the ID stays one SQL literal, e.g. A'1 becomes 'A''1'.
		/// </summary>
		protected override void gvDetailFocusedRowChanged()
		{
			base.gvDetailFocusedRowChanged();
			gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
		}

		private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
		}

		/// <summary>
		/// Runs only in add or edit mode and skips empty text. The trimmed text is looked up
		/// through bllProduct.GetDataByKey. The first returned row fills the focused detail row,
		/// and the goods filter is rebuilt as in gvDetailFocusedRowChanged.
		/// </summary>
		private void OnStockCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!IsAddOrEditMode) return;

			if (string.IsNullOrEmpty((sender as DevExpress.XtraEditors.ButtonEdit).Text)) return;
			string keyValue = (sender as DevExpress.XtraEditors.ButtonEdit).Text.Trim();
			DataTable stockTable = new bllProduct().GetDataByKey(keyValue);

			if (stockTable.Rows.Count > 0)
			{
				SearchStockCallBack(stockTable.Rows[0]);
				gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";

			}
			else
			{
				// Cancel keeps the editor from accepting an unknown code, and the warning says the
				// goods number does not exist.
				e.Cancel = true;
				Msg.Warning("货品编号不存在！");
			}
		}


		/// <summary>
		/// A null row is ignored. GoodsID goes into colD_StockCode and GoodsName into
		/// colD_StockName of the focused row. UpdateCurrentRow then posts the edited row to its
		/// data source, so later reads of the DataRow see the new values.
		/// </summary>
		private void SearchStockCallBack(DataRow resultRow)
		{
			if (resultRow == null) return;

			int rowHandler = gvDetail.FocusedRowHandle;
			gvDetail.SetRowCellValue(rowHandler, colD_StockCode, Common.ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
			gvDetail.SetRowCellValue(rowHandler, colD_StockName, Common.ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
			gvDetail.UpdateCurrentRow();
		}
		/// <summary>
		/// Reacts by column identity: colD_Price or colD_Amount1 refresh both header totals,
		/// colD_StockName triggers step numbering, and other columns do nothing.
		/// </summary>
		private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{

			if (e.Column == colD_Price || e.Column == colD_Amount1)
			{
				UpdateTotalAmount();
			}
			if (e.Column == colD_StockName)
			{
				UpdateProcedureID();
			}
		}

		/// <summary>
		/// Copies the footer summary values of colD_Price and colD_Amount1 into txtDetailAmount and
		/// txtReceiveNoteAmount through the base binding helper. The header amounts therefore
		/// follow the grids only when this runs: on price or amount edits and at the start of
		/// DoSave.
		/// </summary>
		private void UpdateTotalAmount()
		{
			base.SetEditorBindingValue(txtDetailAmount, ConvertEx.ToDecimal(colD_Price.SummaryItem.SummaryValue));
			base.SetEditorBindingValue(txtReceiveNoteAmount, ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue));
		}



		/// <summary>
		/// This numbers steps from their position. The first row is always set to "1" whenever its
		/// name changes. A later row gets the previous row's ProcedureID + 1 only while its own is
		/// empty, e.g. previous 3 gives 4. The row above's ProcedureID is read through
		/// ConvertEx.ToDecimal, so an empty one does not throw.
		/// </summary>
		private void UpdateProcedureID()
		{
			int rowHandler = gvDetail.FocusedRowHandle;
			if (rowHandler == 0)
			{
				// "1" is written even when the top row already has a number, so renaming the first
				// step resets it.
				gvDetail.SetRowCellValue(rowHandler, colD_StockCode, "1");
			}
			else
			{
				// DBNull.ToString() returns an empty string, so a null ProcedureID also counts as
				// empty. A row that already has a number keeps it when its name changes. Both
				// checks read the ProcedureID field, while the new value goes into colD_StockCode.
				if (gvDetail.GetDataRow(rowHandler)["ProcedureID"].ToString() == "")
				{
					gvDetail.SetRowCellValue(rowHandler, colD_StockCode, ConvertEx.ToDecimal(gvDetail.GetDataRow(rowHandler - 1)["ProcedureID"].ToString()) + 1);
				}
			}
		}



		#endregion


		/// <summary>
		/// Empty override: the base class's handling of the summary row is replaced with nothing,
		/// so no field of summaryRow is reset here.
		/// </summary>
		protected override void SetSummaryRowZero(DataRow summaryRow)
		{
		}

		#region DoXXX
		public override void DoAdd(IButtonInfo sender)
		{
			base.DoAdd(sender);
			// The new header gets "-1" in txtIsAddStock right after the base add has set up the
			// new document.
			SetEditorBindingValue(txtIsAddStock, "-1");

			// CustomButtons[0] is indexed without the count check that OnDetailGridViewKeyDown
			// makes, so the navigator must have at least one custom button.
			DevExpress.XtraEditors.NavigatorButton cancelBtn = gvDetail.GridControl.EmbeddedNavigator.Buttons.CustomButtons[0];
			gvDetail.GridControl.EmbeddedNavigator.Buttons.DoClick(cancelBtn);

			// CreateOneDetail is called 25 times with the same arguments. Detail rows that reach
			// DoSave with an empty or zero ProcedureID are removed there before validation.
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
			// Focus returns to the first row, and the two named toolbar buttons are enabled.
			gvDetail.FocusedRowHandle = 0;

			_buttons.GetButtonByName("btnViewSalary").Enable =  true;
			_buttons.GetButtonByName("btnViewSalary2").Enable = true;
		}

		/// <summary>
		/// Mirrors DoAdd without setting txtIsAddStock: the same navigator click, 25
		/// CreateOneDetail calls, focus on row 0 and the two enabled buttons.
		/// </summary>
		public override void DoEdit(IButtonInfo sender)
		{
			base.DoEdit(sender);

			DevExpress.XtraEditors.NavigatorButton cancelBtn = gvDetail.GridControl.EmbeddedNavigator.Buttons.CustomButtons[0];
			gvDetail.GridControl.EmbeddedNavigator.Buttons.DoClick(cancelBtn);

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
			gvDetail.FocusedRowHandle = 0;
			_buttons.GetButtonByName("btnViewSalary").Enable = true;
			_buttons.GetButtonByName("btnViewSalary2").Enable = true;

		}

		/// <summary>
		/// Order matters: pending edits and totals come first, then the header is validated. Blank
		/// rows are pruned before either grid is validated, so unfilled rows never reach
		/// ValidatingDetailData or ValidatingDetailData1.
		/// </summary>
		public override void DoSave(IButtonInfo sender)
		{
			// UpdateTotalAmount refreshes the two header amounts from the grid footers, so the
			// saved header carries current totals.
			UpdateLastControl();
			UpdateTotalAmount();

			DataRow row = null;

			if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Procedure.__TableName])) return;

			// Rows marked Deleted are skipped because reading their fields throws
			// DeletedRowInaccessibleException. A row whose ProcedureID is empty or zero is
			// removed, and i is stepped back because Remove shifts later rows down one index.
			// Example: values 1, empty, 0, 2. Index 1 is removed, index 1 is read again and now
			// holds 0, so it is removed too, and 2 is kept, leaving 1 and 2.
			for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_ProcedureDetail.__TableName].Rows.Count; i++)
			{
				row = _BLL.CurrentBusiness.Tables[tb_ProcedureDetail.__TableName].Rows[i];
				if (row.RowState == DataRowState.Deleted)
					continue;
				if (ConvertEx.ToString(row[tb_ProcedureDetail.ProcedureID]) == string.Empty || ConvertEx.ToDecimal(row[tb_ProcedureDetail.ProcedureID]) == 0)
				{
					_BLL.CurrentBusiness.Tables[tb_ProcedureDetail.__TableName].Rows.Remove(row);
					i--;
				}
			}
			// Receive-note rows are pruned the same way, here when ReceiveUser is empty.
			for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_ProcedureReceiveNote.__TableName].Rows.Count; i++)
			{
				row = _BLL.CurrentBusiness.Tables[tb_ProcedureReceiveNote.__TableName].Rows[i];
				if (row.RowState == DataRowState.Deleted)
					continue;
				if (ConvertEx.ToString(row[tb_ProcedureReceiveNote.ReceiveUser]) == string.Empty)
				{
					_BLL.CurrentBusiness.Tables[tb_ProcedureReceiveNote.__TableName].Rows.Remove(row);
					i--;
				}
			}

			if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_ProcedureDetail.__TableName])) return;
			if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_ProcedureReceiveNote.__TableName])) return;
			// For an ordinary modification the change log is written before saving; during a
			// version change it is not.
			if (_UpdateType == Common.UpdateType.Modify && !_BLL.OnChangeVersion)
				_BLL.WriteLog();

			// CreateSaveData builds the dataset to send from CurrentBusiness according to
			// _UpdateType. Save returns a SaveResult whose Success, DocNo and Tag drive the steps
			// below.
			DataSet dsChanges = _BLL.CreateSaveData((DataSet)(_BLL.CurrentBusiness), this._UpdateType);
			SaveResult result = _BLL.Save(dsChanges);

			if (result.Success)
			{
				// Attachments are posted under the returned DocNo, and a new document's key field
				// takes that DocNo, so the bound row carries the saved number.
				PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);
				if (_UpdateType == UpdateType.Add)
					_BLL.DataBindRow[tb_Procedure.__KeyName] = result.DocNo;
				if (_UpdateType == UpdateType.Modify)
					_BLL.NotifyUser();
				if (_BLL.OnChangeVersion)
				{
					// The returned Tag becomes VerNo, replacing the "*变更*" marker set by
					// DoChangeVersion. The flag is cleared so the next modification is logged
					// again.
					_BLL.DataBindRow[tb_Procedure.VerNo] = result.Tag;
					_BLL.OnChangeVersion = false;
				}
				// The summary row and editors are refreshed from the bound row. For a new document
				// the summary grid moves to its last row before the base save runs.
				this.UpdateSummaryRow(_BLL.DataBindRow);
				this.DoBindingSummaryEditor(_BLL.DataBinder);
				if (_UpdateType == UpdateType.Add)
					gvSummary.MoveLast();
				base.DoSave(sender);
				// The cached "tb_Procedure" dictionary is refreshed. On failure base.DoSave is not
				// reached and only a warning is shown.
				DataDictCache.RefreshCache("tb_Procedure", "工序工价");
				Msg.ShowInformation("保存成功!");
			}
			else
				Common.Msg.Warning("保存失败!");
		}
		public override void DoUNDO(IButtonInfo sender)
		{
			base.DoUNDO(sender);
		}

		/// <summary>
		/// If the base version change reports no error, VerNo shows the marker "*变更*" and the
		/// approval date and approver are cleared. DoSave replaces the marker with the returned Tag
		/// when _BLL.OnChangeVersion is set.
		/// </summary>
		public override void DoChangeVersion(IButtonInfo button)
		{
			base.DoChangeVersion(button);
			if (!button.ErrorOccurred)
			{
				SetEditorBindingValue(txtVerNo, "*变更*");
				SetEditorBindingValue(txtAppDate, System.DBNull.Value);
				SetEditorBindingValue(txtAppUser, System.DBNull.Value);
			}
		}

		/// <summary>
		/// AssertFocusedRow runs before the MDI child is opened, and frmModifyLog receives this
		/// form's Name.
		/// </summary>
		public override void DoShowModifyHistory(IButtonInfo button)
		{
			AssertFocusedRow();
			Form frm = MdiTools.OpenChildForm(base.MdiParent as IMdiForm, typeof(frmModifyLog));
			(frm as frmModifyLog).ShowModifyLog(this.Name);
		}

		/// <summary>
		/// Passes _BLL as IBusinessLogBLL, the key value of the focused summary row and this form's
		/// type to frmBusinessLog.
		/// </summary>
		public override void DoShowVersionHistory(IButtonInfo button)
		{
			AssertFocusedRow();
			Form frm = MdiTools.OpenChildForm(base.MdiParent as IMdiForm, typeof(frmBusinessLog));
			(frm as frmBusinessLog).ShowBusinessLog((IBusinessLogBLL)_BLL, base.GetSummaryFieldValue(tb_Procedure.__KeyName), GetType());

		}


		#endregion

	}


}
