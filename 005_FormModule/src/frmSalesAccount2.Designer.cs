using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using Common;
using Core.Interfaces;
using Models;
namespace FormModule
{
	public partial class frmSalesAccount2 : Library.frmBaseBusinessForm
	{
		protected DevExpress.XtraGrid.Views.Grid.GridView gvSummary;
        protected DevExpress.XtraEditors.PanelControl gcFindGroup;
        protected DevExpress.XtraEditors.SimpleButton btnEmpty;
        protected DevExpress.XtraEditors.SimpleButton btnQuery;
        protected DevExpress.XtraEditors.LabelControl labelControl23;
        protected DevExpress.XtraEditors.LabelControl labelControl22;
        protected DevExpress.XtraEditors.DateEdit txt_DocDateTo;
        protected DevExpress.XtraEditors.TextEdit txt_DocNoTo;
        protected System.Windows.Forms.PictureBox pictureBox3;
        protected DevExpress.XtraEditors.DateEdit txt_DocDateFrom;
        protected DevExpress.XtraEditors.LabelControl labelControl8;
        protected DevExpress.XtraEditors.TextEdit txt_DocNoFrom;
        protected DevExpress.XtraEditors.LabelControl labelControl5;
        protected GridLookUpEdit_MultiAutoSearch.CustomGridView gvDetail;
        protected DevExpress.XtraGrid.Columns.GridColumn colD_Queue;
        protected DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        protected DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit2;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit3;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit9;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit6;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit5;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit4;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit7;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit8;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit10;
        protected DevExpress.XtraEditors.PanelControl pcEdit;
        protected DevExpress.XtraEditors.LabelControl labelControl12;
        protected DevExpress.XtraEditors.TextEdit txtSONO;
        protected DevExpress.XtraEditors.LabelControl labelControl24;
        protected DevExpress.XtraEditors.LabelControl labelControl36;
        protected DevExpress.XtraEditors.LabelControl labelControl37;
        protected DevExpress.XtraEditors.DateEdit txtHappenDay;
        protected DevExpress.XtraEditors.LabelControl labelControl4;
        protected DevExpress.XtraEditors.MemoEdit txtRemark;
        protected DevExpress.XtraEditors.LabelControl labelControl3;
        protected DevExpress.XtraEditors.LabelControl labelControl2;
        protected DevExpress.XtraEditors.TextEdit txtVerNo;
        protected DevExpress.XtraEditors.LabelControl labelControl1;
        protected DevExpress.XtraEditors.TextEdit txtContractID;
        protected DevExpress.XtraEditors.LabelControl labelControl9;
        protected DevExpress.XtraEditors.DateEdit txtCreationDate;
        protected DevExpress.XtraEditors.LabelControl labelControl29;
		private DevExpress.XtraEditors.DateEdit txtAppDate;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraGrid.Columns.GridColumn colD_OrderID;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Amount;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Remark;
        private DevExpress.XtraGrid.Columns.GridColumn colSONO;
        private DevExpress.XtraGrid.Columns.GridColumn colSalesman;
        private DevExpress.XtraGrid.Columns.GridColumn colFlagApp;
        private DevExpress.XtraGrid.Columns.GridColumn colAppUser;
        private DevExpress.XtraGrid.Columns.GridColumn colAppDate;
        protected DevExpress.XtraGrid.Columns.GridColumn colCreationDate;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
        
        protected System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_OrderType;
        protected DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraGrid.Columns.GridColumn colRemark;
        private DevExpress.XtraGrid.Columns.GridColumn colCustomerName;
        protected DevExpress.XtraEditors.LabelControl labelControl6;
        protected DevExpress.XtraEditors.TextEdit txtAmount;
        protected DevExpress.XtraGrid.Columns.GridColumn colAmount;
        protected DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        protected DevExpress.XtraEditors.PanelControl panelDetailPage;
        protected DevExpress.XtraEditors.PanelControl panelControl6;
        protected DevExpress.XtraEditors.LookUpEdit txtCreatedBy;
        protected DevExpress.XtraEditors.LookUpEdit txtAppUser;
        protected DevExpress.XtraEditors.LookUpEdit txtSalesman;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit11;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit12;
        protected DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        protected GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtCustomer;
        protected DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        protected DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        protected DevExpress.XtraEditors.TextEdit txtIsAddStock;
        protected Library.UserControls.ucAttachment ucAttachment1;
        protected GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditGoodsID;
        protected GridLookUpEdit_MultiAutoSearch.CustomGridView repositoryItemCustomGridLookUpEdit1View;
        protected GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditColor;
        protected GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView1;
        protected DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        protected DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        protected DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        protected DevExpress.XtraGrid.Views.Grid.GridView gvReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Queue1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ReceiveUser;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit CustomGridLookUpEditColor2;
        protected DevExpress.XtraGrid.Columns.GridColumn colD_ReceiveDate;
        protected DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit5;
        protected DevExpress.XtraGrid.Columns.GridColumn colD_Remark1;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit16;
        protected DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit4;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit17;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit18;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit19;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit20;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit21;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit22;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit23;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit24;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit25;
        protected DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
        protected DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit3;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit26;
        protected DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit3;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit27;
        protected DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit4;
        private DevExpress.XtraGrid.Columns.GridColumn colD_AmountID;
        protected DevExpress.XtraEditors.TextEdit txtProfit;
        protected DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Amount1;
        protected DevExpress.XtraEditors.TextEdit txtStandard;
        protected DevExpress.XtraEditors.LabelControl labelControl13;
        protected DevExpress.XtraEditors.TextEdit txtGoodsName;
        protected DevExpress.XtraEditors.LabelControl labelControl11;
        protected DevExpress.XtraEditors.LabelControl labelControl10;
        protected DevExpress.XtraEditors.TextEdit txtRate;
        protected DevExpress.XtraEditors.ButtonEdit txtGoodsID;
        protected DevExpress.XtraEditors.LabelControl labelControl14;
        protected DevExpress.XtraEditors.LabelControl labelControl15;
        protected DevExpress.XtraEditors.ButtonEdit txtConnectedID;
        private DevExpress.XtraGrid.Columns.GridColumn colPrintQty;
        private DevExpress.XtraGrid.Columns.GridColumn colPrint;
        protected DevExpress.XtraEditors.LabelControl labelControl18;
        protected GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtPayType;
        protected GridLookUpEdit_MultiAutoSearch.CustomGridControl gcDetail;
        protected GridLookUpEdit_MultiAutoSearch.CustomGridControl gcReceiveNote;
        protected internal DevExpress.XtraGrid.GridControl gcSummary;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView2;
        private DevExpress.XtraEditors.DateEdit txtFinishingData;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        protected DevExpress.XtraEditors.LabelControl labelControl16;
        protected DevExpress.XtraEditors.TextEdit txtPayAccount;
        private System.ComponentModel.IContainer components = null;

		#region 构造函数和析构函数

		/// <summary>
		/// 构造函数
		/// </summary>
        public frmSalesAccount2()
		{
			InitializeComponent();
		}
        #endregion

        private void frmSO_Load(object sender, EventArgs e)
        {
            this.InitializeForm();
        }

        private static bool IsLastEditableColumn(DevExpress.XtraGrid.Views.Grid.GridView view, DevExpress.XtraGrid.Columns.GridColumn focusedColumn)
        {
            int focusedIndex = view.VisibleColumns.IndexOf(focusedColumn);
            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                DevExpress.XtraGrid.Columns.GridColumn column = view.VisibleColumns[i];
                if (column.OptionsColumn.AllowEdit)
                {
                    return focusedIndex == i;
                }
            }
            return true;
        }

        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {
        }

        #region 设置界面控件事件
        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            if (gvSummary.FocusedColumn.Caption == "打印")
            {
                if (
                 gvSummary.GetRowCellValue(
              gvSummary.FocusedRowHandle, colPrint).ToString() == "打印"
                  )
                {
                    gvSummary.SetFocusedRowCellValue(colPrint, "不打印");
                }
                else if (gvSummary.GetRowCellValue(
              gvSummary.FocusedRowHandle, colPrint).ToString() != "打印"
                 )
                {
                    gvSummary.SetFocusedRowCellValue(colPrint, "打印");
                }
            }

            else
            {
                try
                {
                    if (SystemConfig.CurrentConfig == null) return;
                    if (!HasData()) return;
                    IButtonInfo button = this._buttons.GetButtonByName("btnEdit");

                    if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)//如果设置双击表体行进入编辑模式
                    {
                        if (ButtonAuthorized(4))
                        {
                            this.DoEdit(button);
                        }
                    }
                    else
                    {
                        this.DoViewContent(button);
                        this.SetDetailEditorsAccessable(_DetailGroupControl, false);
                    }
                }
                catch { }
            }
        }
        protected override void SetViewMode()
        {
            base.SetViewMode();
            this.ucAttachment1.SetViewMode();

        }

        protected override void SetEditMode()
        {
            base.SetEditMode();
            this.ucAttachment1.SetEditMode();
            txtCreatedBy.Enabled = false;
        }
        #endregion 设置界面控件事件

        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();
            this.gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(this.gvDetail.GetRowCellValue(this.gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
        }
        #region 设置验证及计算相关的方法

        private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
        }

        private void OnStockCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!this.IsAddOrEditMode) return;

            if (!string.IsNullOrEmpty((sender as DevExpress.XtraEditors.ButtonEdit).Text))
            {
                string value = (sender as DevExpress.XtraEditors.ButtonEdit).Text.Trim();

                for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
                {
                    DataRow rowChild = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];

                    if (rowChild.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }

                }

                DataTable table = new Business.bllProduct().GetDataByKey(value);
                if (table.Rows.Count > 0)
                {
                    SearchStockCallBack(table.Rows[0]);
                    this.gvDetail.FilterSqlPart = " And (货号 ='" + ConvertEx.ToString(this.gvDetail.GetRowCellValue(this.gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''") + "' or 货号='Goods02') ";
                }
            }
        }
        private void SearchStockCallBack(DataRow resultRow)
        {
            if (resultRow == null) return;
            int fouceDetailRow = gvDetail.FocusedRowHandle;
        }
        private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
        }
        private void UpdateTotalAmount()
        {
            decimal dTotalAmount =
                (ConvertEx.ToDecimal(this.colD_Amount.SummaryItem.SummaryValue)
                + ConvertEx.ToDecimal(this.colD_Amount1.SummaryItem.SummaryValue))
                   * ConvertEx.ToDecimal(txtProfit.Text)
                   * ConvertEx.ToDecimal(txtRate.Text);
            SetEditorBindingValue(this.txtAmount, dTotalAmount);
        }
        private void UpdateDetailAmount()
        {
            decimal dPrice = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Price]);
            decimal dQty = ConvertEx.ToDecimal(gvDetail.GetDataRow(gvDetail.FocusedRowHandle)[tb_BusinessDetail.Qty]);

            decimal dDetailAmount = System.Math.Round((dPrice * dQty), 2, System.MidpointRounding.ToEven);

            gvDetail.SetFocusedRowCellValue(colD_Amount, dDetailAmount);
            gvDetail.UpdateCurrentRow();
        }
        /// <summary>
        /// 把选择行的合计字段的值设为0. 如果单据没有金额字段，可以把本方法屏蔽. 
        /// </summary>				
        /// <param name="summaryRow">要设置合计字段的行</param>
        protected override void SetSummaryRowZero(System.Data.DataRow summaryRow)
        {
            summaryRow[tb_Business.Amount] = 0;
        }
        #endregion 设置验证及计算相关的方法

		/// <summary>
		/// 响应新增按钮, 子类如果需要做额外的工作，应该在调用基类方法之后，编写子类代码.
		/// </summary>
		/// <param name="sender">触发本次调用的按钮对象</param>
        public override void DoAdd(IButtonInfo sender)
        {
            base.DoAdd(sender);
            SetEditorBindingValue(txtIsAddStock, "1");
            SetEditorBindingValue(txtRate, "1");
            SetEditorBindingValue(txtProfit, "1");
            //表头中添加门店默认值
            string pathconifg = Application.StartupPath + "\\Config.ini";
            string newDepartment = "";
            if (System.IO.File.Exists(pathconifg))
            {
                IniFile config = new IniFile(pathconifg);
                config.IniReadValue("LoginWindow", "当前部门");
                newDepartment = config.IniReadValue("LoginWindow", "当前部门");
            }
            SetEditorBindingValue(txtPayType, newDepartment);
            //在表体中添加空白数据
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvReceiveNote);
            this.CreateOneDetail(gvReceiveNote);
            this.CreateOneDetail(gvReceiveNote);
            this.CreateOneDetail(gvReceiveNote);
            this.CreateOneDetail(gvReceiveNote);
            this.CreateOneDetail(gvReceiveNote);
            gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0;
        }

		/// <summary>
		/// 响应修改按钮, 子类如果需要做额外的工作，应该在调用基类方法之后，编写子类代码.
		/// </summary>
		/// <param name="sender">触发本次调用的按钮对象</param>
        public override void DoEdit(IButtonInfo sender)
        {   
            base.DoEdit(sender);
            //在表体中添加空白数据
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvDetail);
            this.CreateOneDetail(gvReceiveNote);
            this.CreateOneDetail(gvReceiveNote);
            this.CreateOneDetail(gvReceiveNote);
            this.CreateOneDetail(gvReceiveNote);
            this.CreateOneDetail(gvReceiveNote);
            this.CreateOneDetail(gvReceiveNote);
            gvReceiveNote.FocusedRowHandle = 0;
            gvDetail.FocusedRowHandle = 0;
        }

		/// <summary>
		/// 响应保存按钮, 子类如果需要做额外的工作，应该在调用基类方法之后，编写子类代码.
		/// </summary>
		/// <param name="sender">触发本次调用的按钮对象</param>
        public override void DoSave(IButtonInfo sender)
        {
            base.UpdateLastControl();

            this.UpdateTotalAmount();

            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Business.__TableName])) return;

            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Count; i++)
            {
                DataRow rowChild = _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows[i];

                if (rowChild.RowState == DataRowState.Deleted)
                {
                    continue;
                }else if (ConvertEx.ToString(rowChild[tb_BusinessDetail.InOrderID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName].Rows.Remove(rowChild);
                    i--;
                }
            }
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow rowChild = _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows[i];

                if (rowChild.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                else if (ConvertEx.ToString(rowChild[tb_BusinessReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName].Rows.Remove(rowChild);
                    i--;
                }
            }
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_BusinessDetail.__TableName]))
                return;
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_BusinessReceiveNote.__TableName]))
                return;
            if (_UpdateType == Common.UpdateType.Modify && !_BLL.OnChangeVersion) this._BLL.WriteLog();//融入审计日志代码

            DataSet saveData = _BLL.CreateSaveData(_BLL.CurrentBusiness, _UpdateType);
            Common.SaveResult result = _BLL.Save(saveData);

            if (result.Success)//1.如果保存成功
            {
                this.PostAttachFiles(this.ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);
                if (_UpdateType == UpdateType.Add)
                    _BLL.DataBindRow[tb_Business.__KeyName] = result.DocNo;
                if (_UpdateType == UpdateType.Modify)
                    _BLL.NotifyUser();//提示关联人员

                if (_BLL.OnChangeVersion)
                {
                    _BLL.DataBindRow[tb_Business.VerNo] = result.Tag;
                    _BLL.OnChangeVersion = false;
                }
                this.UpdateSummaryRow(_BLL.DataBindRow);
                DoBindingSummaryEditor(_BLL.DataBinder); //将保存的记录行的合计字段值补充到绑定源
                if (_UpdateType == UpdateType.Add)
                    this.gvSummary.MoveLast();
                base.DoSave(sender); //统一设置表头和表体控件的编辑状态, 因此语句的位置很重要，必须放到最后.

                Common.Msg.ShowInformation("保存成功!");

            }
            else Common.Msg.Warning("保存失败!");
        }

		/// <summary>
		/// 响应放弃按钮, 子类如果需要做额外的工作，应该在调用基类方法之后，编写子类代码.
		/// </summary>
		/// <param name="sender">触发本次调用的按钮对象</param>
		public override void DoUNDO(IButtonInfo sender)
        {
            base.DoUNDO(sender);
        }

		/// <summary>
		/// 响应变更版本按钮, 子类如果需要做额外的工作，应该在调用基类方法之后，编写子类代码.
		/// </summary>
		/// <param name="sender">触发本次调用的按钮对象</param>
		public override void DoChangeVersion(IButtonInfo button)
        {
            base.DoChangeVersion(button);
            if (!button.ErrorOccurred)
            {
                SetEditorBindingValue(this.txtVerNo, "*变更*");
                SetEditorBindingValue(this.txtAppDate, DBNull.Value);
                SetEditorBindingValue(this.txtAppUser, DBNull.Value);
            }
        }

		/// <summary>
        /// 响应浏览修改历史按钮, 子类如果需要做额外的工作，应该在调用基类方法之后，编写子类代码.
		/// </summary>
		/// <param name="sender">触发本次调用的按钮对象</param>		
        public override void DoShowModifyHistory(IButtonInfo button)
        {
            this.AssertFocusedRow();
            Form form = Library.MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(Library.frmModifyLog));
            (form as Library.frmModifyLog).ShowModifyLog(this.Name);
        }

		/// <summary>
        /// 响应查看业务日志按钮, 子类如果需要做额外的工作，应该在调用基类方法之后，编写子类代码.
		/// </summary>
		/// <param name="sender">触发本次调用的按钮对象</param>		
        public override void DoShowVersionHistory(IButtonInfo button)
        {
            this.AssertFocusedRow();
            System.Windows.Forms.Form form = Library.MdiTools.OpenChildForm(this.MdiParent as Core.Interfaces.IMdiForm, typeof(Library.frmBusinessLog));
            (form as Library.frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL, GetSummaryFieldValue(tb_Business.__KeyName), this.GetType());
        }

		/// <summary>
		/// 窗体状态改变后的响应代码(1.把表头及表体的录入控件启用2.其他自定义的扩展内容).
		/// 如果不需要该方法在DataChanged属性改变时执行其他代码，应该删除覆盖方法.
		/// </summary>
		/// <param name="currentState">提供参数给子类备用.</param>
        protected override void ButtonStateChanged(UpdateType currentState)
        {
            //启用表头及表体的录入控件或者设置为只读，直接调用父类方法即可
            this.SetDetailEditorsAccessable(this.panelDetailPage, this.DataChanged);
            this.SetGridCustomButtonAccessable(gcDetail, this.DataChanged);
            this.SetGridCustomButtonAccessable(gcReceiveNote, this.DataChanged);
            this.gvDetail.OptionsBehavior.Editable = this.DataChanged;
            this.gvReceiveNote.OptionsBehavior.Editable = this.DataChanged;
            //以下设置只读表头项目.
            this.txtSONO.Properties.ReadOnly = true;
            this.txtVerNo.Enabled = Convert.ToBoolean(0);
            this.txtAppDate.Enabled = false;
            this.txtAppUser.Enabled = false;
            this.txtAmount.Enabled = false;
        }

		/// <summary>
		/// 检查当前按钮按钮权限，具体的权限内容可以自己控制，也可以调用基类方法.
		/// </summary>
		/// <param name="authorityValue">当前的按钮权限常量.</param>
		/// <returns>是否允许执行按钮功能的逻辑</returns>
		public override bool ButtonAuthorized(int authorityValue)
        {
            return base.ButtonAuthorized(authorityValue);
            
        }
        protected override void SetDetailEditorsAccessable(Control panel, bool value)
        {
            base.SetDetailEditorsAccessable(panel, value);
            this.SetGridCustomButtonAccessable(gcDetail, value);
        }
	}
}
