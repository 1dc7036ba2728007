/*
 * A Windows Forms business document editor: a header with customer, warehouse, profit and rate
 * fields, a goods detail grid (gvDetail), a receive-note grid (gvReceiveNote) and attachments, on
 * top of frmBaseBusinessForm. Add and Edit pad both grids with blank rows, and DoSave removes the
 * rows left blank before validating and saving through _BLL. Typing a goods code in a detail row
 * looks it up and fills that row's descriptive columns. Price or quantity changes recompute the
 * row amount and then the header total. Double-clicking the summary grid either toggles a row's
 * print flag or opens the focused document.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using GridLookUpEdit_MultiAutoSearch;
using Core.Interfaces;
using Library;
using Common;
using Models;
using Server.DataAccess;
using System.Collections.Generic;


namespace FormModule
{
	public partial class frmProductionReturn : frmBaseBusinessForm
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
		private DevExpress.XtraEditors.LabelControl labelControl18;
		/// <summary>
		/// Report object created with the form; nothing else in this class reads it.
		/// </summary>
		private grproLib.GridppReport Report = new grproLib.GridppReportClass();
        private CustomGridLookUpEdit txtWarehouseID;
        private DevExpress.XtraGrid.Columns.GridColumn colD_stknum;
        private DevExpress.XtraGrid.Columns.GridColumn colD_WarehouseID;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ConnectedID;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;
        private CustomGridView customGridView2;
        private DevExpress.XtraEditors.LabelControl labelControl16;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent builds every designer control, so no code may touch the controls
		/// before it returns.
		/// </summary>
		public frmProductionReturn()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}


		/// <summary>
		/// Form setup goes through InitializeForm at load time rather than in the constructor, so
		/// it runs against controls that already exist.
		/// </summary>
		private void frmSO_Load(object sender, System.EventArgs e)
		{
			InitializeForm();
		}


		/// <summary>
		/// Scans the visible columns from the right and stops at the first editable one, returning
		/// whether that is the focused column. Example: five visible columns where indices 3 and 4
		/// are read-only gives true only when the focused index is 2. With no editable columns it
		/// returns true; a focused column that is not visible has index -1 and gives false.
		/// </summary>
		private static bool IsLastEditableColumn(DevExpress.XtraGrid.Views.Grid.GridView view, DevExpress.XtraGrid.Columns.GridColumn focusedColumn)
		{
			int focusedIndex = view.VisibleColumns.IndexOf(focusedColumn);
			for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
			{
				DevExpress.XtraGrid.Columns.GridColumn column = view.VisibleColumns[i];
				if (!column.OptionsColumn.AllowEdit) continue;
				return focusedIndex == i;
			}
			return true;
		}

		private void gvSummary_DoubleClick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Double-clicking the column captioned 打印 flips that row's print cell between 打印 and 不打印,
		/// and any other value becomes 打印. Every other column opens the focused document instead.
		/// </summary>
		protected override void OnGridViewDoubleClick(object sender, EventArgs e)
		{
			if (gvSummary.FocusedColumn.Caption == "打印")
			{
				if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, colPrint)) == "打印")
				{
					gvSummary.SetFocusedRowCellValue(colPrint, "不打印");
					return;
				}
				if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, colPrint)) != "打印")
				{
					gvSummary.SetFocusedRowCellValue(colPrint, "打印");
					return;
				}
			}
			else
			{
				// Nothing happens without a loaded config or a focused record. With
				// DoubleClickIntoEditMode set, the form enters edit mode only if the edit button
				// is authorised. Otherwise it shows the content read-only and locks the detail
				// editors. Any exception from these steps is caught and dropped.
				try
				{
					//权限控制
					if (SystemConfig.CurrentConfig == null) return;
					if (!HasData()) return;
					IButtonInfo btnEdit = _buttons.GetButtonByName("btnEdit");
					if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
					{
						//检查可编辑权限
						if (this.ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
						{
							this.DoEdit(btnEdit);
						}

					}
					else
					{
						this.DoViewContent(btnEdit);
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
			// Attachments follow the form's mode, so files can't be added or removed while
			// viewing.
			ucAttachment1.SetViewMode();
		}
		protected override void SetEditMode()
		{
			base.SetEditMode();
			ucAttachment1.SetEditMode();
			// Set after the base call, so this is the last enabled state applied; the creator
			// field stays read-only while editing.
			this.txtCreatedBy.Enabled = false;
		}

		protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            // The detail lookup filter admits only rows whose 货号 equals the focused row's GoodsID,
            // or the fixed code Goods02. Replace doubles single quotes so the code stays inside
            // the SQL literal; for example, A'1 becomes A''1.
            gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") +"' or 货号='Goods02') ";
        }

		#region 明细编辑

		private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
		}

		private void OnStockCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Outside add/edit mode, and for an empty box, validation passes without a lookup.
			if (!IsAddOrEditMode) return;
			if (string.IsNullOrEmpty((sender as DevExpress.XtraEditors.ButtonEdit).Text)) return;
			string sToValue = (sender as DevExpress.XtraEditors.ButtonEdit).Text.Trim();

                //在基础资料中查找    
                DataTable dtResult = new dalProduct(Loginer.CurrentUser).SearchBy("成品档案", sToValue, txtWarehouseID.Text);
			// Only the first matching row is used. No match cancels validation, which keeps focus
			// in the editor until a valid code or an empty value is entered.
			if (dtResult.Rows.Count > 0)
			{
                SearchStockCallBack(dtResult.Rows[0]);
                // The lookup filter is rebuilt here because the callback has just changed the
                // focused row's GoodsID.
                gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
            }
			else
			{
				e.Cancel = true;
				Msg.Warning("货品编号不存在！");
			}
		}

		/// <summary>
		/// Copies code, name, standard, colour, unit and stknum from the found goods row into the
		/// focused detail row. Quantity resets to 0, so a new item starts with no quantity.
		/// UpdateCurrentRow commits the edits to the bound DataRow.
		/// </summary>
		private void SearchStockCallBack(DataRow resultRow)
		{
			if (resultRow == null) return;
            int rowHandle = gvDetail.FocusedRowHandle;
            gvDetail.SetRowCellValue(rowHandle, colD_StockCode, ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            gvDetail.SetRowCellValue(rowHandle, colD_StockName, ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
            gvDetail.SetRowCellValue(rowHandle, colD_Standard, ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            gvDetail.SetRowCellValue(rowHandle, ColD_Color, ConvertEx.ToString(resultRow[tb_Goods.Color]));
            gvDetail.SetRowCellValue(rowHandle, ColD_Unit, ConvertEx.ToString(resultRow[tb_Goods.Unit]));
            gvDetail.SetRowCellValue(rowHandle, colD_stknum, ConvertEx.ToDecimal(resultRow[tb_Goods.stknum]));
            gvDetail.SetRowCellValue(rowHandle, colD_Qty, 0);
            gvDetail.UpdateCurrentRow();
		}

		private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
		{
            // Only price and quantity feed the amount. The row amount is written and committed
            // first, so the total reads column summaries that include it.
            if ((e.Column == colD_Price) || (e.Column == colD_Qty))
            {
				UpdateDetailAmount();
				UpdateTotalAmount();
			}			
		}

		private void OnCellChanging(object sender, CellValueChangedEventArgs e)
		{
		}
		#endregion


		/// <summary>
		/// 更新合计金额
		/// </summary>
		private void UpdateTotalAmount()
		{
			//计算
			decimal theTatalAmount = ConvertEx.ToDecimal(colD_Amount.SummaryItem.SummaryValue) + ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue);
			// The two amount column summaries are added, then multiplied by profit and rate.
			// Example: 100 + 50 with profit 1 and rate 1 gives 150; a rate of 0.9 gives 135. An
			// empty profit or rate box converts to a factor that feeds straight into the product.
			theTatalAmount = theTatalAmount * ConvertEx.ToDecimal(txtProfit.Text)*ConvertEx.ToDecimal(txtRate.Text);
			base.SetEditorBindingValue(txtAmount, theTatalAmount);
		}

		/// <summary>
		/// 更新明细计费金额
		/// </summary>
		private void UpdateDetailAmount()
		{
			decimal price = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Price]);
			decimal qty = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Qty]);
			// The amount is rounded to 2 decimals with banker's rounding: price 0.5 × qty 4.25 =
			// 2.125 becomes 2.12, while 2.135 becomes 2.14.
			decimal amount = Math.Round(price * qty, 2,MidpointRounding.ToEven);
			gvDetail.SetFocusedRowCellValue(colD_Amount, amount);
			gvDetail.UpdateCurrentRow();
		}

		/// <summary>
		/// Only Amount is zeroed in the summary row.
		/// </summary>
		protected override void SetSummaryRowZero(DataRow summaryRow)
		{
			summaryRow[tb_Business.Amount] = 0;
		}

		#region 按钮动作实现程序
		public override void DoAdd(IButtonInfo sender)
		{
			base.DoAdd(sender);
            // A new document starts with txtIsAddStock set to -1, and profit and rate set to 1, so
            // the total equals the plain sum of the amount columns.
            base.SetEditorBindingValue(this.txtIsAddStock, "-1");
            

            base.SetEditorBindingValue(this.txtRate, "1");
            base.SetEditorBindingValue(this.txtProfit, "1");
            this.txtConnectedID.Enabled = false;
            // The default warehouse comes from the 当前部门 key of the [LoginWindow] section in
            // Config.ini in the startup folder. If the file is absent, it is left empty.
            string path = Application.StartupPath + "\\Config.ini";
            string department = "";
            if (File.Exists(path))
            {
                IniFile file = new IniFile(path);
                file.IniReadValue("LoginWindow", "当前部门");
                department = file.IniReadValue("LoginWindow", "当前部门");
            }
            base.SetEditorBindingValue(this.txtWarehouseID, department);

            // Ten blank detail rows and six blank receive-note rows give room to type. Rows left
            // without a goods code or receive user are removed in DoSave.
            CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);

			CreateOneDetail(this.gvReceiveNote, 0);
			CreateOneDetail(this.gvReceiveNote, 0);
			CreateOneDetail(this.gvReceiveNote, 0);
			CreateOneDetail(this.gvReceiveNote, 0);
			CreateOneDetail(this.gvReceiveNote, 0);
			CreateOneDetail(this.gvReceiveNote, 0);

			// Row 0 is focused in both grids, so entry starts at the top.
			gvReceiveNote.FocusedRowHandle = 0;

            gvDetail.FocusedRowHandle = 0;
		}

		public override void DoEdit(IButtonInfo sender)
		{
			base.DoEdit(sender);
            this.txtConnectedID.Enabled = false;
            // Edit appends the same blank rows after the rows already saved, so the cleanup in
            // DoSave is needed here too.
            CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);

			CreateOneDetail(this.gvReceiveNote, 0);
			CreateOneDetail(this.gvReceiveNote, 0);
			CreateOneDetail(this.gvReceiveNote, 0);
			CreateOneDetail(this.gvReceiveNote, 0);
			CreateOneDetail(this.gvReceiveNote, 0);
			CreateOneDetail(this.gvReceiveNote, 0);
			gvReceiveNote.FocusedRowHandle = 0;

            gvDetail.FocusedRowHandle = 0;
        }

		public override void DoSave(IButtonInfo sender)
		{
			//最后一个输入框改变的内容,赋值数据源(在按保存时触发)
			UpdateLastControl();
			// The total is recomputed, so the saved amount matches the current profit, rate and
			// detail rows.
			UpdateTotalAmount();

			if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Business.__TableName])) return;

			for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
			{
				DataRow row = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
				// Deleted rows are skipped because reading fields of a deleted DataRow throws.
				if (row.RowState == DataRowState.Deleted) continue;

				if (ConvertEx.ToString(row[tb_BusinessDetail.GoodsID]) == string.Empty)//如果有一行货号为空
				{
					// Rows.Remove takes the row out of the table entirely rather than marking it
					// deleted, so padding rows are never sent. i-- keeps the loop from skipping
					// the row that slides into index i.
					_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Remove(row);//就删除此行 
					i--;
				}
			}


			// Receive-note rows are kept only when they have a ReceiveUser; the rest are removed
			// the same way.
			for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Count; i++)
			{
				DataRow row = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows[i];
				if (row.RowState == DataRowState.Deleted) continue;

				if (ConvertEx.ToString(row[tb_BusinessReceiveNote.ReceiveUser]) == string.Empty)
				{
					_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Remove(row);//就删除此行 
					i--;
				}
			}


			// Detail validation runs after cleanup, so blank padding rows can't fail it.
			if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName])) return;
			if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName])) return;

			// The log is written only for a change (Modify) while the change-version flag is not
			// set.
			if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion) _BLL.WriteLog();
			// CreateSaveData builds the DataSet for this update type, and Save returns success,
			// the document number and a Tag.
			DataSet saveData = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
			SaveResult result = _BLL.Save(saveData);

			if (result.Success)
			{
				// Attachments are stored under the document number the save returned, which for a
				// new document exists only now.
				PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);

				if (_UpdateType == UpdateType.Add)
				{
					// A new record gets the returned document number as its key in the bound row.
					_BLL.DataBindRow[tb_Business.__KeyName] = result.DocNo;
				}
				if (_UpdateType == UpdateType.Modify) _BLL.NotifyUser();

				// After a version change, the returned Tag becomes the new VerNo and the flag is
				// cleared, so the next save is an ordinary one.
				if (_BLL.OnChangeVersion)
				{
					_BLL.DataBindRow[tb_Business.VerNo] = result.Tag;
					_BLL.OnChangeVersion = false;
				}

				// The summary row and header editors are refreshed from the bound row, so the grid
				// shows what was saved.
				UpdateSummaryRow(_BLL.DataBindRow);
				DoBindingSummaryEditor(_BLL.DataBinder);

				//如果是新增, 最后定位到新增的一行  编码
				if (_UpdateType == UpdateType.Add)
				{
					// After adding, the summary grid moves to its last row to show the new
					// document.
					this.gvSummary.MoveLast();
				}

				// base.DoSave runs only after a successful save; on failure only the warning is
				// shown and the form keeps its mode and data.
				base.DoSave(sender);
				Msg.ShowInformation("保存成功!");
			}
			else Msg.Warning("保存失败!");
		}

		public override void DoUNDO(IButtonInfo sender)
		{
			base.DoUNDO(sender);
		}

		public override void DoChangeVersion(IButtonInfo button)
		{
			base.DoChangeVersion(button);

			// When the base call reports no error, VerNo shows *变更* and the approval date and user
			// are cleared, so the new version starts unapproved.
			if (!button.ErrorOccurred)
			{
				base.SetEditorBindingValue(txtVerNo, "*变更*");
				base.SetEditorBindingValue(txtAppDate, DBNull.Value);
				base.SetEditorBindingValue(txtAppUser, DBNull.Value);
			}
		}

		public override void DoShowModifyHistory(IButtonInfo button)
		{
			// A focused summary row is required before the log window opens.
			base.AssertFocusedRow();
			// Opens or reuses the change-log child form under the MDI parent and passes this
			// form's Name to select its entries.
			Form form = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmModifyLog));
			(form as frmModifyLog).ShowModifyLog(this.Name);
		}

		public override void DoShowVersionHistory( IButtonInfo button)
		{
			base.AssertFocusedRow();
			// The version log receives the business object, the focused document's key value and
			// this form's type.
			Form form = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmBusinessLog));
			(form as frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL, GetSummaryFieldValue(tb_Business.__KeyName), this.GetType());
		}
		#endregion
	}
}
