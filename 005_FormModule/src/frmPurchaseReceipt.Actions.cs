/*
 * Drives a purchase receipt document editor whose header row, goods detail lines, receive-note
 * lines and attachments come from the business object's current DataSet. Double-clicking the
 * summary grid opens a document for viewing or editing. Adding or editing appends ten blank goods
 * lines and six blank receive-note lines. Cell edits recompute each line amount and the header
 * total. Saving first drops lines whose goods ID or receiver is blank, then validates, saves the
 * DataSet through the business object, posts new attachments under the returned document number
 * and refreshes the summary grid and bindings.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Core.BLL_Base;
using Core.Interfaces;

using Common;
using Library;

using Models;
using Business;

namespace FormModule
{
	/// <summary>
	/// 采购收货单
	/// </summary>
	public partial class frmPurchaseReceipt : Library.frmBaseBusinessForm
	{
		public frmPurchaseReceipt()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The form's business object (采购收货 documents in tb_Business), its summary list and its
		/// detail panel, then the common preparation.
		/// </summary>
		protected override void InitializeForm()
		{
			_BLL = new bllBusiness(this.Name);
			_SummaryView = gvSummary;
			_DetailGroupControl = panelDetailPage;
			base.InitializeForm();
		}

		#region events 

		/// <summary>
		/// Load runs InitializeForm, which sets the business object, summary view and detail panel
		/// before the shared base preparation.
		/// </summary>
		private void frmSO_Load(object sender, System.EventArgs e)
		{
			this.InitializeForm();
		}

		/// <summary>
		/// 判断当前列是否是可以编辑的列,且是否是当前可编辑列的最后一列
		/// </summary>
		/// <param name="view"></param>
		/// <param name="focusedColumn"></param>
		/// <returns></returns>
		static private bool IsLastEditableColumn(GridView view, DevExpress.XtraGrid.Columns.GridColumn focusedColumn)
		{
			// Scans visible columns from the right and decides on the first editable one found.
			// With columns A (editable), B (editable), C (read-only) and B focused, C is skipped,
			// B matches index 1 and the result is true. If no visible column is editable, the loop
			// finds nothing and the result is true.
			int fcIndex = view.VisibleColumns.IndexOf(focusedColumn);

			for(int i = view.VisibleColumns.Count-1; i >= 0; i--)
			{
				DevExpress.XtraGrid.Columns.GridColumn column = view.VisibleColumns[i];
				if(!column.OptionsColumn.AllowEdit)
					continue;

				if(fcIndex != i)
					return false;
				else
					return true;
			}

			return true;
		}

		private void gvSummary_DoubleClick(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// 双击查看记录
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnGridViewDoubleClick(object sender, System.EventArgs e)
		{

			// A double-click on the print column toggles that row's cell: "打印" becomes "不打印", and
			// any other value, empty included, becomes "打印". A double-click on any other column
			// opens the focused document instead.
			if(gvSummary.FocusedColumn.Caption=="打印")
			{
				if(Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle,colPrint))=="打印")
				{
					gvSummary.SetFocusedRowCellValue(colPrint,"不打印");
				}
				else if(Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle,colPrint))!="打印")
				{
					gvSummary.SetFocusedRowCellValue(colPrint,"打印");
				}
				
			}
			else
			{
				try
				{
					if (SystemConfig.CurrentConfig == null) return;
					if (!HasData()) return;

					IButtonInfo btnEdit = _buttons.GetButtonByName("btnEdit");

					// The configuration chooses the mode: edit mode if the user holds the edit
					// right, otherwise read-only viewing with the detail editors disabled.
					if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
					{
						if(this.ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))//修改
						{
							this.DoEdit(btnEdit);
						}
					}
					else
					{
						//只在双击时显示明细资料页
						this.DoViewContent(btnEdit);

						//双击打开当前记录后禁用明细资料编辑功能
						SetDetailEditorsAccessable(_DetailGroupControl, false);//明细资料
					}
				}
				catch
				{
				}

			}

			

		}

		/// <summary>
		/// 切换为查看模式
		/// </summary>
		protected override void SetViewMode()
		{
			base.SetViewMode();

			ucAttachment1.SetViewMode();
		}

		/// <summary>
		/// 切换为编辑模式
		/// </summary>
		protected override void SetEditMode()
		{
			base.SetEditMode();

			ucAttachment1.SetEditMode();
			// The creator field stays disabled even in edit mode, so only the bound value is
			// shown.
			this.txtCreatedBy.Enabled = false;
		}

		protected override void gvDetailFocusedRowChanged()
		{
			base.gvDetailFocusedRowChanged();

			// Rebuilds the detail filter from the newly focused row's GoodsID each time focus
			// moves, with single quotes doubled inside the literal.
			this.gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(this.gvDetail.GetRowCellValue(this.gvDetail.FocusedRowHandle,"GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
		}

		private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
		}
		
		private void OnStockCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Lookups run only in add or edit mode, and an empty code passes validation without a
			// lookup.
			if(!IsAddOrEditMode) return;

			if(string.IsNullOrEmpty((sender as ButtonEdit).Text))return;
			string stockCode = (sender as ButtonEdit).Text.Trim();

			for(int i=0;i<_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count;i++)
			{
				DataRow r = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
				if(r.RowState==DataRowState.Deleted)
				{
					continue;
				}
			}
			
			// The trimmed code is looked up as a product key, and only the first returned row is
			// used.
			DataTable dt = new bllProduct().GetDataByKey(stockCode);
			if(dt.Rows.Count>0)
			{
				SearchStockCallBack(dt.Rows[0]);

				this.gvDetail.FilterSqlPart = " And (货号 ='" + Convert.ToString(this.gvDetail.GetRowCellValue(this.gvDetail.FocusedRowHandle,"GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
				
			}
			else
			{
				// Cancelling the validation keeps the editor from accepting the unknown code.
				e.Cancel = true;//货品编号不存在
				Msg.Warning("货品编号不存在！");
				return;
			}
		}


		/// <summary>
		/// 带回一条被选择的货品编码
		/// </summary>
		/// <param name="resultRow"></param>
		private void SearchStockCallBack(DataRow resultRow)
		{
			// Copies ID, name, standard, colour and unit into the focused detail row and defaults
			// the quantity to 1. UpdateCurrentRow then commits the edits to the underlying
			// DataRow.
			if(resultRow==null)return;

			int rowIndex = gvDetail.FocusedRowHandle;

			gvDetail.SetRowCellValue(rowIndex, colD_StockCode, Common.ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
			gvDetail.SetRowCellValue(rowIndex, colD_StockName, Common.ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
			gvDetail.SetRowCellValue(rowIndex, colD_Standard, Common.ConvertEx.ToString(resultRow[tb_Goods.Standard]));
			gvDetail.SetRowCellValue(rowIndex, ColD_Color, Common.ConvertEx.ToString(resultRow[tb_Goods.Color]));
			gvDetail.SetRowCellValue(rowIndex, ColD_Unit, Common.ConvertEx.ToString(resultRow[tb_Goods.Unit]));
			

			//设置默认值
			gvDetail.SetRowCellValue(rowIndex, colD_Qty, 1);

			gvDetail.UpdateCurrentRow();
		}
		
		private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e) 
		{
			// The line amount is recomputed before the total because UpdateTotalAmount reads the
			// amount column's summary value.
			if(e.Column==this.colD_Price || e.Column==this.colD_Qty)
			{
				this.UpdateDetailAmount();
				this.UpdateTotalAmount();
			}
		}

		
		#endregion





		#region Function: 更新数量,价格
		/// <summary>
		/// 更统计数量
		/// </summary>
		private void UpdateTotalAmount()
		{
			// Total = (sum of colD_Amount + sum of colD_Amount1) × profit × rate. For example,
			// sums of 100 and 50 with profit 1 and rate 1 give 150. Profit 1.2 gives 180. DoAdd
			// sets both factors to "1", so a new document's total starts as the plain sum.
			decimal amount= (Common.ConvertEx.ToDecimal(colD_Amount.SummaryItem.SummaryValue)+
							Common.ConvertEx.ToDecimal(this.colD_Amount1.SummaryItem.SummaryValue))*
							Common.ConvertEx.ToDecimal(this.txtProfit.Text)*Common.ConvertEx.ToDecimal(this.txtRate.Text);
			
			this.SetEditorBindingValue(txtAmount,amount);
		}

		/// <summary>
		///  更新金额
		/// </summary>
		private void UpdateDetailAmount()
		{	
			decimal price = Common.ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Price]);
			decimal qty = Common.ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Qty]);

			// Rounds to two decimals with banker's rounding. A price of 1.25 with quantity 0.1
			// gives 0.125, which rounds to 0.12, not 0.13. A price of 2.5 with quantity 3 gives
			// 7.50.
			decimal amount = Math.Round((price*qty),2,MidpointRounding.ToEven);

			gvDetail.SetFocusedRowCellValue(colD_Amount, amount);
			gvDetail.UpdateCurrentRow();
		}

		#endregion
				

		/// <summary>
		/// 设置默认行的值,必须实现,否则特殊字段不能正确显示.
		/// </summary>
		/// <param name="summaryRow"></param>
		protected override void SetSummaryRowZero(DataRow summaryRow)
		{
			// Starts the header amount at 0 so the bound total shows a number before any line is
			// priced.
			summaryRow[tb_Business.Amount]			= 0;
		}

		public override void DoAdd(IButtonInfo sender)
		{
			base.DoAdd(sender);
			// After the base creates the new document, IsAddStock, Rate and Profit default to "1".
			// ConnectedID is locked.
			SetEditorBindingValue(this.txtIsAddStock,"1");
			SetEditorBindingValue(this.txtRate,"1");
			SetEditorBindingValue(this.txtProfit,"1");
			this.txtConnectedID.Enabled=false;

            string strWarehouseID = "";
            // The warehouse default is the 当前部门 key of the LoginWindow section in Config.ini
            // beside the executable. If the file is absent, an empty string is bound.
            string configFile = Application.StartupPath + @"\Config.ini";
            if (System.IO.File.Exists(configFile))
            {
                IniFile ini = new IniFile(configFile);
                ini.IniReadValue("LoginWindow", "当前部门");
                strWarehouseID = ini.IniReadValue("LoginWindow", "当前部门");
            }
            SetEditorBindingValue(this.txtWarehouseID, strWarehouseID);

			//增加明细行
			CreateOneDetail(this.gvDetail, 0);
			// These blank lines are only placeholders. DoSave removes any line still without a
			// goods ID.
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);
			CreateOneDetail(this.gvDetail, 0);

			// Receive-note placeholders work the same way, and DoSave drops those whose receiver
			// is empty. Both grids are then focused on their first row.
			CreateOneDetail(this.gvReceiveNote, 0);
			CreateOneDetail(this.gvReceiveNote, 0);
			CreateOneDetail(this.gvReceiveNote, 0);
			CreateOneDetail(this.gvReceiveNote, 0);
			CreateOneDetail(this.gvReceiveNote, 0);
			CreateOneDetail(this.gvReceiveNote, 0);
			gvReceiveNote.FocusedRowHandle=0;

			this.gvDetail.FocusedRowHandle=0;
		}
		
		public override void DoEdit(IButtonInfo sender)
		{
			base.DoEdit(sender);
			this.txtConnectedID.Enabled=false;


			// Editing appends the same ten goods and six receive-note blank lines as DoAdd.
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
			gvReceiveNote.FocusedRowHandle=0;

			this.gvDetail.FocusedRowHandle=0;
		}
		
		public override void DoSave(IButtonInfo sender)
		{
			//保存前，先设定焦点为最后一个编辑控件，以便编辑值的提交。
			UpdateLastControl();

			// The total is recomputed before validation so the saved header amount matches the
			// current line sums and factors.
			UpdateTotalAmount();

			//按业务需求,验证表头栏位数据的合法性
			if(!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Business.__TableName])) return;

			//去除明细表中无效的行
			for(int i=0;i<_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count;i++)
			{
				DataRow r = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];
				if(r.RowState==DataRowState.Deleted)
				{
					continue;
				}
				else
				{
					//将货号为空的行移除
					if(Common.ConvertEx.ToString(r[tb_BusinessDetail.GoodsID])==string.Empty)
					{
						// Removing a row shifts later rows down, so i is stepped back to revisit
						// the same index. With rows [A, blank, B], the blank at index 1 is
						// removed, i returns to 0, then advances to 1, which is now B.
						_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Remove(r);
						i--;
					}
				}
			}

			for(int i=0;i<_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Count;i++)
			{
				DataRow r = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows[i];
				if(r.RowState==DataRowState.Deleted)
				{
					continue;
				}
				else
				{
					//将收货人为空的行移除
					if(Common.ConvertEx.ToString(r[tb_BusinessReceiveNote.ReceiveUser])==string.Empty)
					{
						// The same removal rule applies here, keyed on an empty receiver.
						_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Remove(r);
						i--;
					}
				}
			}
			

			//按业务需求,验证明细表栏位数据的合法性
			if(!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName])) return;

			//按业务需求,验证明细表栏位数据的合法性
			if(!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName])) return;

			//修改且非变更时记录日志
			if (this._UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion)
				_BLL.WriteLog();

			// CreateSaveData packages the current document for the chosen update type, and Save
			// returns the success flag, document number and, for version changes, the new version
			// number in Tag.
			DataSet ds = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
			
			SaveResult sr = _BLL.Save(ds);


			//保存成功
			if (sr.Success)
			{
				// Attachments are posted only after a successful save, because new documents get
				// their number only now, in sr.DocNo.
				PostAttachFiles(this.ucAttachment1.StorateStrategy.AttachmentStorage, sr.DocNo);

				//新增单据则获得单号
				if (_UpdateType == UpdateType.Add) _BLL.DataBindRow[tb_Business.__KeyName] = sr.DocNo;
				//为修改操作时，则调用变更通知
				if (_UpdateType == UpdateType.Modify) _BLL.NotifyUser();

				//变更单据时
				if (_BLL.OnChangeVersion)
				{
					//更新变更次数
					_BLL.DataBindRow[tb_Business.VerNo] = sr.Tag;
					//结束变更状态
					_BLL.OnChangeVersion = false;
				}

				//刷新显示全部单据数据的Grid
				this.UpdateSummaryRow(_BLL.DataBindRow);
				//刷新当前绑定
				DoBindingSummaryEditor(_BLL.DataBinder);

				// A newly added document is appended to the summary grid, so moving to the last
				// row selects it.
				if (_UpdateType == UpdateType.Add) gvSummary.MoveLast();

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

			if (!button.ErrorOccurred) 
			{
				// After a successful version change, the version field shows "*变更*" and the
				// approval date and approver are cleared in the bound row.
				SetEditorBindingValue(txtVerNo, "*变更*");
				SetEditorBindingValue(txtAppDate, DBNull.Value);
				SetEditorBindingValue(txtAppUser, DBNull.Value);
			}
		}

		/// <summary>
		/// 查看修改记录
		/// </summary>
		public override void DoShowModifyHistory(IButtonInfo button)
		{
			// Both history views require a focused summary row and open as MDI children of this
			// form's parent.
			AssertFocusedRow();

			//查询单据的变更情况
			Form form = MdiTools.OpenChildForm((this.MdiParent as IMdiForm), typeof(frmModifyLog));
			(form as frmModifyLog).ShowModifyLog(this.Name);
		}

		/// <summary>
		/// 查看变更记录
		/// </summary>
		public override void DoShowVersionHistory(IButtonInfo button)
		{
			AssertFocusedRow();

			//查询单据的变更情况
			Form form = MdiTools.OpenChildForm((this.MdiParent as IMdiForm), typeof(frmBusinessLog));
			(form as frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL, GetSummaryFieldValue(tb_Business.__KeyName), this.GetType());
		}

		
		
		/// <summary>
		/// 按钮状态发生变化事件,该事件在按钮状态唯一变更类的SetCurrentState中触发,在此主要
		/// 负责一些逻来上不好放在UpdateUserInterfaceState类中的页面元素的状态变更方法的触发及一些控件缺省值状
		/// 态的改变,注意,这不是必须的,视需求而定.
		/// </summary>
		/// <param name="currentState"></param>
		protected override void ButtonStateChanged(UpdateType currentState)
		{
			//明细资料页上的控件默认状态处理为不可用并且是非必须填写的
			SetDetailEditorsAccessable(panelDetailPage, this.DataChanged);//明细资料
			//明细页上GIRD中的自定义按钮的状态处理
			SetGridCustomButtonAccessable(gcDetail, this.DataChanged);

			// Whether data is being changed drives the detail panel editors, the custom buttons of
			// both grids and whether either grid accepts edits.
			SetGridCustomButtonAccessable(gcReceiveNote, this.DataChanged);
            
			//明细资料中的表格是否可以编辑
			gvDetail.OptionsBehavior.Editable = this.DataChanged;
			gvReceiveNote.OptionsBehavior.Editable = this.DataChanged;

			//明细资料中的产品编号默认不可用,可在此处覆盖框架的默认设置,如 E.SetEditorDefaultAccessable(_DetailPage)
			this.txtSONO.Properties.ReadOnly = true;

			// Version, approval fields and the total stay disabled in every state. The total is
			// filled only by UpdateTotalAmount.
			this.txtVerNo.Enabled = false;
			this.txtAppDate.Enabled = false;
			this.txtAppUser.Enabled = false;
			this.txtAmount.Enabled=false;
		}
		/// <summary>
		/// 增加按钮权限
		/// </summary>
		/// <param name="authorityValue"></param>
		/// <returns></returns>
		public override bool ButtonAuthorized(int authorityValue)
		{
			return base.ButtonAuthorized (authorityValue);
		}
		/// <summary>
		/// 设置明细资料的编辑控件在系统编辑状态下的是否可用.
		/// </summary>
		/// <param name="panel"></param>
		/// <param name="value"></param>
		protected override void SetDetailEditorsAccessable(Control panel, bool value)
		{
			base.SetDetailEditorsAccessable(panel, value);
			//表格中的自定义按钮
			SetGridCustomButtonAccessable(this.gcDetail, value);
		}
		/// <summary>
		/// 绑定单头表的编辑控件的数据源
		/// </summary>
		/// <param name="dataSource"></param>
		protected override void DoBindingSummaryEditor(DataTable dataSource)
		{
			// Binds each header editor to its tb_Business column. A null source leaves the current
			// bindings untouched.
			if(dataSource==null)
				return;

			DataBinder.BindingTextEdit(txtHappenDay, dataSource, tb_Business.HappenDay); 
			DataBinder.BindingTextEdit(txtAmount,    dataSource, tb_Business.Amount); 
			DataBinder.BindingTextEdit(txtAppDate,   dataSource, tb_Business.AppDate); 
			DataBinder.BindingTextEdit(txtAppUser,   dataSource, tb_Business.AppUser); 
			DataBinder.BindingTextEdit(txtCreatedBy,dataSource, tb_Business.CreatedBy); 
			DataBinder.BindingTextEdit(txtCreationDate,dataSource,tb_Business.CreationDate); 
			DataBinder.BindingTextEdit(txtCustomer,  dataSource, tb_Business.CustomerID); 
			
			DataBinder.BindingTextEdit(txtContractID, dataSource, tb_Business.ContractID);
			DataBinder.BindingTextEdit(txtConnectedID, dataSource, tb_Business.ConnectedID);
			DataBinder.BindingTextEdit(txtSONO,      dataSource, tb_Business.OrderID);
			

			DataBinder.BindingTextEdit(txtRemark,    dataSource, tb_Business.Remark); 
			DataBinder.BindingTextEdit(txtSalesman,  dataSource, tb_Business.Salesman); 
			DataBinder.BindingTextEdit(txtVerNo,     dataSource, tb_Business.VerNo); 

			DataBinder.BindingTextEdit(txtIsAddStock,     dataSource, tb_Business.IsAddStock); 
			DataBinder.BindingTextEdit(txtGoodsID,     dataSource, tb_Business.GoodsID);
			DataBinder.BindingTextEdit(txtGoodsName,     dataSource, tb_Business.GoodsName); 
			DataBinder.BindingTextEdit(txtStandard,     dataSource, tb_Business.Standard);
			DataBinder.BindingTextEdit(txtProfit,     dataSource, tb_Business.Profit);
			DataBinder.BindingTextEdit(txtRate,     dataSource, tb_Business.Rate);
			DataBinder.BindingTextEdit(txtWarehouseID,     dataSource, tb_Business.WarehouseID);
		}

		protected override void CreateOneDetail(GridView gridView, int buttonIndex)
		{
			if(buttonIndex==0)
				this.gvDetail.MoveLast();

			//缺省为在最后插入一行 
			if(gridView.RowCount==0) 
				buttonIndex=0;

			if(gridView == gvDetail)
			{
				// Only buttonIndex 0 (append and focus the new last row) and 1 (insert before the
				// focused row and focus it) add a row. An empty grid forces 0.
				DataRow insertRow = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].NewRow();
				// Each new row gets a queue value from GenerateSortID based on the grid's queue
				// column, before it is added.
				string tempValue=new Library.GenerateSortID().Generate(gvDetail,colD_Queue);
				insertRow[tb_BusinessDetail.Queue]=tempValue;
				//缺省为在最后插入一行 
				if(buttonIndex==0)
				{
					_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Add(insertRow);	

					gcDetail.RefreshDataSource();

					//将新增业务放在可见处
					this.gvDetail.FocusedRowHandle = this.gvDetail.RowCount - 1;
				}
				else if(buttonIndex==1)
				{
					//在当前活动行前插入一行
					_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.InsertAt(insertRow, this.gvDetail.FocusedRowHandle);		

					//将新增业务放在可见处
					this.gvDetail.FocusedRowHandle = this.gvDetail.FocusedRowHandle - 1;
				}
				//将焦点移至第一个可用的编辑列
				this.gvDetail.FocusedColumn = this.gvDetail.VisibleColumns[0];
			}
			// Receive-note rows are created with the same append and insert rules, using their own
			// table and queue column.
			if(gridView ==gvReceiveNote)
			{
				DataRow insertRow = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].NewRow();
				string tempValue=new Library.GenerateSortID().Generate(gvReceiveNote,colD_Queue1);
				insertRow[tb_BusinessReceiveNote.Queue]=tempValue;
				//缺省为在最后插入一行 
				if(buttonIndex==0)
				{
					_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Add(insertRow);	

					gcReceiveNote.RefreshDataSource();

					//将新增业务放在可见处
					this.gvReceiveNote.FocusedRowHandle = this.gvReceiveNote.RowCount - 1;
				}
				else if(buttonIndex==1)
				{
					//在当前活动行前插入一行
					_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.InsertAt(insertRow, this.gvReceiveNote.FocusedRowHandle);		

					//将新增业务放在可见处
					this.gvReceiveNote.FocusedRowHandle = this.gvReceiveNote.FocusedRowHandle - 1;
				}
				//将焦点移至第一个可用的编辑列
				this.gvReceiveNote.FocusedColumn = this.gvReceiveNote.VisibleColumns[0];
			}

		}
		/// <summary>
		/// 验证单头表的各字段的合法性
		/// </summary>
		/// <returns></returns>
		private bool ValidatingSummaryData(DataTable summary)
		{
			// Header validation currently lets every document through.
			if(Common.ConvertEx.ToString(this.txtCustomer.EditValue) == string.Empty)
			{
			}
			return true;
		}

		/// <summary>
		/// 验证明细表的各字段的合法性
		/// </summary>
		/// <returns></returns>
		private bool ValidatingDetailData(DataTable detail)
		{
			//记录检查的行数
			int inspectedRowsCount=0;

			foreach(DataRow r in detail.Rows)
			{
				//已删除的行不需验证
				if(r.RowState==DataRowState.Deleted)
				{
					continue;
				}
				else
				{
					//按业务需求验证资料正确性
					if(Common.ConvertEx.ToString(r[tb_BusinessDetail.GoodsID]) == string.Empty)
					{
						this.gcDetail.Focus();
						// The counter skips deleted rows, so it tracks the grid row handle of the
						// offending line. Focus moves to its stock code cell before the warning,
						// and the save stops.
						this.gvDetail.FocusedRowHandle = inspectedRowsCount;
						this.gvDetail.FocusedColumn = this.colD_StockCode;

						Msg.Warning("货品编号不能为空!");
						return false;
					}
					inspectedRowsCount++;
				}
			}
			return true;
		}

		/// <summary>
		/// 供刷新用,作用是刷新当前单据
		/// </summary>
		protected override bool DoSearchSummary()
		{
			// Searches by document number range and date range, binds the results to the summary
			// grid and shows the summary page.
			DataTable dtSearchResult = (_BLL as bllBusiness).GetSummaryByParam(this.txt_DocNoFrom.Text, this.txt_DocNoTo.Text, this.txt_DocDateFrom.DateTime, this.txt_DocDateTo.DateTime);
			DoBindingSummaryGrid(dtSearchResult);
			ShowSummaryPage(true);
			// Returns true only when the search returned at least one row.
			return (dtSearchResult != null && dtSearchResult.Rows.Count > 0);
		}

		protected override void DoBindingDetailGrid(DataSet dataSource)
		{
			this.gcDetail.DataSource = null;
			this.gcDetail.DataSource = dataSource.Tables[tb_BusinessDetail.__TableName];

			// The attachment control works directly on the dataset's tb_AttachFile table. DoSave
			// passes this same table to PostAttachFiles.
			DataTable attachments = dataSource.Tables[tb_AttachFile.__TableName];
			ucAttachment1.StorateStrategy.AttachmentStorage = attachments;
			ucAttachment1.DoBindDataSource();

			this.gcReceiveNote.DataSource = null;
			this.gcReceiveNote.DataSource = dataSource.Tables[tb_BusinessReceiveNote.__TableName];
		}

		/// <summary>
		/// 验证明细表的各字段的合法性
		/// </summary>
		/// <returns></returns>
		private bool ValidatingDetailData1(DataTable detail)
		{
			//记录检查的行数
			int inspectedRowsCount=0;

			// Receive-note rows are walked, but every row passes this check.
			foreach(DataRow r in detail.Rows)
			{
				//已删除的行不需验证
				if(r.RowState==DataRowState.Deleted)
				{
					continue;
				}
				else
				{
					if(Common.ConvertEx.ToString(r[tb_BusinessReceiveNote.ReceiveUser]) == string.Empty)
					{
					}
					inspectedRowsCount++;
				}
			}
			return true;
		}

		private void ucAttachment1_OnPostAttachmentData(object data)
		{
			AssertFocusedRow();
			// In add mode no document number exists yet, so attachments wait until DoSave posts
			// them with the new number.
			if(_UpdateType == UpdateType.Add) return;

			string docNo = GetSummaryFieldValue(tb_Business.__KeyName);
			PostAttachFiles(data as DataTable, docNo);
		}

		private void PostAttachFiles(DataTable files, string docNo)
		{
			// Without a document number, nothing is stamped or saved.
			if (docNo == string.Empty) return;
			foreach (DataRow r in files.Rows)
			{
				if (r.RowState == DataRowState.Added) r[tb_AttachFile.DocID] = docNo;
			}

			_BLL.SaveAttachedFile(files);
			// Accepting changes turns Added rows into Unchanged rows, so a later call does not
			// stamp them again.
			files.AcceptChanges();
		}
	}
}
