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

        private void InitializeComponent()
        {
            this.gcSummary = new DevExpress.XtraGrid.GridControl();
            this.gvSummary = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSONO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCustomerName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSalesman = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFlagApp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAppUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAppDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreationDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRemark = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrintQty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrint = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colD_Queue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colD_Amount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colD_Remark = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colD_OrderID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colD_Queue1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colD_ReceiveUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colD_Amount1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colD_ReceiveDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colD_Remark1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFindGroup = new DevExpress.XtraEditors.PanelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.txt_DocNoFrom = new DevExpress.XtraEditors.TextEdit();
            this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
            this.txt_DocNoTo = new DevExpress.XtraEditors.TextEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.txt_DocDateFrom = new DevExpress.XtraEditors.DateEdit();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.txt_DocDateTo = new DevExpress.XtraEditors.DateEdit();
            this.btnQuery = new DevExpress.XtraEditors.SimpleButton();
            this.btnEmpty = new DevExpress.XtraEditors.SimpleButton();
            this.panelDetailPage = new DevExpress.XtraEditors.PanelControl();
            this.pcEdit = new DevExpress.XtraEditors.PanelControl();
            this.panelControl6 = new DevExpress.XtraEditors.PanelControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.ucAttachment1 = new Library.UserControls.ucAttachment();
            this.xtraTabControl2 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.gcDetail = new GridLookUpEdit_MultiAutoSearch.CustomGridControl();
            this.gvDetail = new GridLookUpEdit_MultiAutoSearch.CustomGridView();
            this.CustomGridLookUpEditGoodsID = new GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit();
            this.repositoryItemCustomGridLookUpEdit1View = new GridLookUpEdit_MultiAutoSearch.CustomGridView();
            this.CustomGridLookUpEditColor = new GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit();
            this.customGridView1 = new GridLookUpEdit_MultiAutoSearch.CustomGridView();
            this.gcReceiveNote = new GridLookUpEdit_MultiAutoSearch.CustomGridControl();
            this.gvReceiveNote = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ItemAccountingDetail = new GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit();
            this.customGridView2 = new GridLookUpEdit_MultiAutoSearch.CustomGridView();
            this.repositoryItemDateEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.txtSONO = new DevExpress.XtraEditors.TextEdit();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.txtHappenDay = new DevExpress.XtraEditors.DateEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtVerNo = new DevExpress.XtraEditors.TextEdit();
            this.labelControl36 = new DevExpress.XtraEditors.LabelControl();
            this.txtSalesman = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.txtCustomer = new GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.txtContractID = new DevExpress.XtraEditors.TextEdit();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.txtConnectedID = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.txtGoodsID = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.txtGoodsName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.txtStandard = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.txtAmount = new DevExpress.XtraEditors.TextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.txtProfit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.txtRate = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txtRemark = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl37 = new DevExpress.XtraEditors.LabelControl();
            this.txtCreatedBy = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl29 = new DevExpress.XtraEditors.LabelControl();
            this.txtCreationDate = new DevExpress.XtraEditors.DateEdit();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.txtAppUser = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.txtAppDate = new DevExpress.XtraEditors.DateEdit();
            this.txtIsAddStock = new DevExpress.XtraEditors.TextEdit();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.txtPayType = new GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.txtPayAccount = new DevExpress.XtraEditors.TextEdit();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.txtFinishingData = new DevExpress.XtraEditors.DateEdit();
            this.SuspendLayout();
            // gcFindGroup
            this.gcFindGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.gcFindGroup.Name = "gcFindGroup";
            this.gcFindGroup.Size = new System.Drawing.Size(1000, 40);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Location = new System.Drawing.Point(10, 12);
            this.labelControl5.Text = "单据号码";
            this.gcFindGroup.Controls.Add(this.labelControl5);
            this.txt_DocNoFrom.Name = "txt_DocNoFrom";
            this.txt_DocNoFrom.Location = new System.Drawing.Point(70, 8);
            this.txt_DocNoFrom.Size = new System.Drawing.Size(110, 21);
            this.gcFindGroup.Controls.Add(this.txt_DocNoFrom);
            this.labelControl23.Name = "labelControl23";
            this.labelControl23.Location = new System.Drawing.Point(185, 12);
            this.labelControl23.Text = "至";
            this.gcFindGroup.Controls.Add(this.labelControl23);
            this.txt_DocNoTo.Name = "txt_DocNoTo";
            this.txt_DocNoTo.Location = new System.Drawing.Point(205, 8);
            this.txt_DocNoTo.Size = new System.Drawing.Size(110, 21);
            this.gcFindGroup.Controls.Add(this.txt_DocNoTo);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Location = new System.Drawing.Point(330, 12);
            this.labelControl8.Text = "单据日期";
            this.gcFindGroup.Controls.Add(this.labelControl8);
            this.txt_DocDateFrom.Name = "txt_DocDateFrom";
            this.txt_DocDateFrom.Location = new System.Drawing.Point(390, 8);
            this.txt_DocDateFrom.Size = new System.Drawing.Size(120, 21);
            this.gcFindGroup.Controls.Add(this.txt_DocDateFrom);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Location = new System.Drawing.Point(515, 12);
            this.labelControl22.Text = "至";
            this.gcFindGroup.Controls.Add(this.labelControl22);
            this.txt_DocDateTo.Name = "txt_DocDateTo";
            this.txt_DocDateTo.Location = new System.Drawing.Point(535, 8);
            this.txt_DocDateTo.Size = new System.Drawing.Size(120, 21);
            this.gcFindGroup.Controls.Add(this.txt_DocDateTo);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Location = new System.Drawing.Point(670, 8);
            this.btnQuery.Size = new System.Drawing.Size(70, 24);
            this.btnQuery.Text = "查询";
            this.gcFindGroup.Controls.Add(this.btnQuery);
            this.btnEmpty.Name = "btnEmpty";
            this.btnEmpty.Location = new System.Drawing.Point(745, 8);
            this.btnEmpty.Size = new System.Drawing.Size(70, 24);
            this.btnEmpty.Text = "清空";
            this.gcFindGroup.Controls.Add(this.btnEmpty);
            // gcSummary
            this.gcSummary.Name = "gcSummary";
            this.gcSummary.MainView = this.gvSummary;
            this.gcSummary.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gvSummary });
            this.gvSummary.Name = "gvSummary";
            this.gvSummary.GridControl = this.gcSummary;
            this.gvSummary.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.colSONO, this.colCustomerName, this.colSalesman, this.colAmount, this.colFlagApp, this.colAppUser, this.colAppDate, this.colCreationDate, this.colCreatedBy, this.colRemark, this.colPrintQty, this.colPrint });
            this.colSONO.Name = "colSONO";
            this.colSONO.FieldName = "OrderID";
            this.colSONO.Caption = "单据编号";
            this.colSONO.Visible = true;
            this.colSONO.VisibleIndex = 0;
            this.colSONO.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Count;
            this.colCustomerName.Name = "colCustomerName";
            this.colCustomerName.FieldName = "CustomerID";
            this.colCustomerName.Caption = "客户";
            this.colCustomerName.Visible = true;
            this.colCustomerName.VisibleIndex = 1;
            this.colSalesman.Name = "colSalesman";
            this.colSalesman.FieldName = "Salesman";
            this.colSalesman.Caption = "业务员";
            this.colSalesman.Visible = true;
            this.colSalesman.VisibleIndex = 2;
            this.colAmount.Name = "colAmount";
            this.colAmount.FieldName = "Amount";
            this.colAmount.Caption = "金额";
            this.colAmount.Visible = true;
            this.colAmount.VisibleIndex = 3;
            this.colAmount.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            this.colFlagApp.Name = "colFlagApp";
            this.colFlagApp.FieldName = "FlagApp";
            this.colFlagApp.Caption = "审核";
            this.colFlagApp.Visible = true;
            this.colFlagApp.VisibleIndex = 4;
            this.colAppUser.Name = "colAppUser";
            this.colAppUser.FieldName = "AppUser";
            this.colAppUser.Caption = "审核人";
            this.colAppUser.Visible = true;
            this.colAppUser.VisibleIndex = 5;
            this.colAppDate.Name = "colAppDate";
            this.colAppDate.FieldName = "AppDate";
            this.colAppDate.Caption = "审核日期";
            this.colAppDate.Visible = true;
            this.colAppDate.VisibleIndex = 6;
            this.colCreationDate.Name = "colCreationDate";
            this.colCreationDate.FieldName = "CreationDate";
            this.colCreationDate.Caption = "制单日期";
            this.colCreationDate.Visible = true;
            this.colCreationDate.VisibleIndex = 7;
            this.colCreatedBy.Name = "colCreatedBy";
            this.colCreatedBy.FieldName = "CreatedBy";
            this.colCreatedBy.Caption = "制单人";
            this.colCreatedBy.Visible = true;
            this.colCreatedBy.VisibleIndex = 8;
            this.colRemark.Name = "colRemark";
            this.colRemark.FieldName = "Remark";
            this.colRemark.Caption = "备注";
            this.colRemark.Visible = true;
            this.colRemark.VisibleIndex = 9;
            this.colPrintQty.Name = "colPrintQty";
            this.colPrintQty.FieldName = "PrintQty";
            this.colPrintQty.Caption = "打印次数";
            this.colPrintQty.Visible = true;
            this.colPrintQty.VisibleIndex = 10;
            this.colPrint.Name = "colPrint";
            this.colPrint.FieldName = "IsPrint";
            this.colPrint.Caption = "打印";
            this.colPrint.Visible = true;
            this.colPrint.VisibleIndex = 11;
            this.gcSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvSummary.DoubleClick += new System.EventHandler(this.gvSummary_DoubleClick);
            this.tpSummary.Controls.Add(this.gcSummary);
            this.tpSummary.Controls.Add(this.gcFindGroup);
            // pcEdit: the document header
            this.pcEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this.pcEdit.Name = "pcEdit";
            this.pcEdit.Size = new System.Drawing.Size(1120, 195);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Location = new System.Drawing.Point(10, 14);
            this.labelControl12.Text = "单据号码";
            this.pcEdit.Controls.Add(this.labelControl12);
            this.txtSONO.Name = "txtSONO";
            this.txtSONO.Location = new System.Drawing.Point(70, 10);
            this.txtSONO.Size = new System.Drawing.Size(120, 21);
            this.pcEdit.Controls.Add(this.txtSONO);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Location = new System.Drawing.Point(200, 14);
            this.labelControl24.Text = "单据日期";
            this.pcEdit.Controls.Add(this.labelControl24);
            this.txtHappenDay.Name = "txtHappenDay";
            this.txtHappenDay.Location = new System.Drawing.Point(260, 10);
            this.txtHappenDay.Size = new System.Drawing.Size(120, 21);
            this.pcEdit.Controls.Add(this.txtHappenDay);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Location = new System.Drawing.Point(600, 14);
            this.labelControl1.Text = "版本号";
            this.pcEdit.Controls.Add(this.labelControl1);
            this.txtVerNo.Name = "txtVerNo";
            this.txtVerNo.Location = new System.Drawing.Point(660, 10);
            this.txtVerNo.Size = new System.Drawing.Size(50, 21);
            this.pcEdit.Controls.Add(this.txtVerNo);
            this.labelControl36.Name = "labelControl36";
            this.labelControl36.Location = new System.Drawing.Point(10, 44);
            this.labelControl36.Text = "业务员";
            this.pcEdit.Controls.Add(this.labelControl36);
            this.txtSalesman.Name = "txtSalesman";
            this.txtSalesman.Location = new System.Drawing.Point(70, 40);
            this.txtSalesman.Size = new System.Drawing.Size(120, 21);
            this.pcEdit.Controls.Add(this.txtSalesman);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Location = new System.Drawing.Point(200, 44);
            this.labelControl14.Text = "客户";
            this.pcEdit.Controls.Add(this.labelControl14);
            this.txtCustomer.Name = "txtCustomer";
            this.txtCustomer.Location = new System.Drawing.Point(260, 40);
            this.txtCustomer.Size = new System.Drawing.Size(120, 21);
            this.pcEdit.Controls.Add(this.txtCustomer);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Location = new System.Drawing.Point(400, 44);
            this.labelControl9.Text = "合同号";
            this.pcEdit.Controls.Add(this.labelControl9);
            this.txtContractID.Name = "txtContractID";
            this.txtContractID.Location = new System.Drawing.Point(460, 40);
            this.txtContractID.Size = new System.Drawing.Size(120, 21);
            this.pcEdit.Controls.Add(this.txtContractID);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Location = new System.Drawing.Point(600, 44);
            this.labelControl15.Text = "关联单号";
            this.pcEdit.Controls.Add(this.labelControl15);
            this.txtConnectedID.Name = "txtConnectedID";
            this.txtConnectedID.Location = new System.Drawing.Point(660, 40);
            this.txtConnectedID.Size = new System.Drawing.Size(110, 21);
            this.txtConnectedID.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            this.txtConnectedID.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtConnectedID_ButtonClick);
            this.pcEdit.Controls.Add(this.txtConnectedID);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Location = new System.Drawing.Point(10, 74);
            this.labelControl10.Text = "货号";
            this.pcEdit.Controls.Add(this.labelControl10);
            this.txtGoodsID.Name = "txtGoodsID";
            this.txtGoodsID.Location = new System.Drawing.Point(70, 70);
            this.txtGoodsID.Size = new System.Drawing.Size(120, 21);
            this.pcEdit.Controls.Add(this.txtGoodsID);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Location = new System.Drawing.Point(200, 74);
            this.labelControl11.Text = "品名";
            this.pcEdit.Controls.Add(this.labelControl11);
            this.txtGoodsName.Name = "txtGoodsName";
            this.txtGoodsName.Location = new System.Drawing.Point(260, 70);
            this.txtGoodsName.Size = new System.Drawing.Size(120, 21);
            this.pcEdit.Controls.Add(this.txtGoodsName);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Location = new System.Drawing.Point(400, 74);
            this.labelControl13.Text = "规格";
            this.pcEdit.Controls.Add(this.labelControl13);
            this.txtStandard.Name = "txtStandard";
            this.txtStandard.Location = new System.Drawing.Point(460, 70);
            this.txtStandard.Size = new System.Drawing.Size(120, 21);
            this.pcEdit.Controls.Add(this.txtStandard);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Location = new System.Drawing.Point(600, 74);
            this.labelControl6.Text = "金额";
            this.pcEdit.Controls.Add(this.labelControl6);
            this.txtAmount.Name = "txtAmount";
            this.txtAmount.Location = new System.Drawing.Point(660, 70);
            this.txtAmount.Size = new System.Drawing.Size(110, 21);
            this.pcEdit.Controls.Add(this.txtAmount);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Location = new System.Drawing.Point(10, 104);
            this.labelControl7.Text = "利润率";
            this.pcEdit.Controls.Add(this.labelControl7);
            this.txtProfit.Name = "txtProfit";
            this.txtProfit.Location = new System.Drawing.Point(70, 100);
            this.txtProfit.Size = new System.Drawing.Size(50, 21);
            this.pcEdit.Controls.Add(this.txtProfit);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Location = new System.Drawing.Point(130, 104);
            this.labelControl2.Text = "汇率";
            this.pcEdit.Controls.Add(this.labelControl2);
            this.txtRate.Name = "txtRate";
            this.txtRate.Location = new System.Drawing.Point(190, 100);
            this.txtRate.Size = new System.Drawing.Size(50, 21);
            this.pcEdit.Controls.Add(this.txtRate);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Location = new System.Drawing.Point(250, 104);
            this.labelControl4.Text = "备注";
            this.pcEdit.Controls.Add(this.labelControl4);
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Location = new System.Drawing.Point(310, 100);
            this.txtRemark.Size = new System.Drawing.Size(400, 24);
            this.pcEdit.Controls.Add(this.txtRemark);
            this.labelControl37.Name = "labelControl37";
            this.labelControl37.Location = new System.Drawing.Point(10, 134);
            this.labelControl37.Text = "制单人";
            this.pcEdit.Controls.Add(this.labelControl37);
            this.txtCreatedBy.Name = "txtCreatedBy";
            this.txtCreatedBy.Location = new System.Drawing.Point(70, 130);
            this.txtCreatedBy.Size = new System.Drawing.Size(120, 21);
            this.pcEdit.Controls.Add(this.txtCreatedBy);
            this.labelControl29.Name = "labelControl29";
            this.labelControl29.Location = new System.Drawing.Point(200, 134);
            this.labelControl29.Text = "制单日期";
            this.pcEdit.Controls.Add(this.labelControl29);
            this.txtCreationDate.Name = "txtCreationDate";
            this.txtCreationDate.Location = new System.Drawing.Point(260, 130);
            this.txtCreationDate.Size = new System.Drawing.Size(120, 21);
            this.pcEdit.Controls.Add(this.txtCreationDate);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Location = new System.Drawing.Point(400, 134);
            this.labelControl21.Text = "审核人";
            this.pcEdit.Controls.Add(this.labelControl21);
            this.txtAppUser.Name = "txtAppUser";
            this.txtAppUser.Location = new System.Drawing.Point(460, 130);
            this.txtAppUser.Size = new System.Drawing.Size(120, 21);
            this.pcEdit.Controls.Add(this.txtAppUser);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Location = new System.Drawing.Point(600, 134);
            this.labelControl3.Text = "审核日期";
            this.pcEdit.Controls.Add(this.labelControl3);
            this.txtAppDate.Name = "txtAppDate";
            this.txtAppDate.Location = new System.Drawing.Point(660, 130);
            this.txtAppDate.Size = new System.Drawing.Size(110, 21);
            this.pcEdit.Controls.Add(this.txtAppDate);
            this.txtIsAddStock.Name = "txtIsAddStock";
            this.txtIsAddStock.Location = new System.Drawing.Point(840, 10);
            this.txtIsAddStock.Size = new System.Drawing.Size(40, 21);
            this.txtIsAddStock.Visible = false;
            this.pcEdit.Controls.Add(this.txtIsAddStock);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Location = new System.Drawing.Point(10, 164);
            this.labelControl18.Text = "收款部门";
            this.pcEdit.Controls.Add(this.labelControl18);
            this.txtPayType.Name = "txtPayType";
            this.txtPayType.Location = new System.Drawing.Point(70, 160);
            this.txtPayType.Size = new System.Drawing.Size(120, 21);
            this.pcEdit.Controls.Add(this.txtPayType);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Location = new System.Drawing.Point(210, 164);
            this.labelControl16.Text = "账号";
            this.pcEdit.Controls.Add(this.labelControl16);
            this.txtPayAccount.Name = "txtPayAccount";
            this.txtPayAccount.Location = new System.Drawing.Point(270, 160);
            this.txtPayAccount.Size = new System.Drawing.Size(120, 21);
            this.pcEdit.Controls.Add(this.txtPayAccount);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Location = new System.Drawing.Point(410, 164);
            this.labelControl17.Text = "完成日期";
            this.pcEdit.Controls.Add(this.labelControl17);
            this.txtFinishingData.Name = "txtFinishingData";
            this.txtFinishingData.Location = new System.Drawing.Point(470, 160);
            this.txtFinishingData.Size = new System.Drawing.Size(120, 21);
            this.pcEdit.Controls.Add(this.txtFinishingData);
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Right;
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.Size = new System.Drawing.Size(300, 165);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Text = "附件";
            this.ucAttachment1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucAttachment1.Name = "ucAttachment1";
            this.ucAttachment1.OnPostAttachmentData += new Library.UserControls.PostAttachmentDataHandler(this.ucAttachment1_OnPostAttachmentData);
            this.xtraTabPage1.Controls.Add(this.ucAttachment1);
            this.xtraTabControl1.TabPages.Add(this.xtraTabPage1);
            this.pcEdit.Controls.Add(this.xtraTabControl1);
            // gcDetail
            this.gcDetail.Name = "gcDetail";
            this.gcDetail.MainView = this.gvDetail;
            this.gcDetail.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gvDetail });
            this.gvDetail.Name = "gvDetail";
            this.gvDetail.GridControl = this.gcDetail;
            this.gvDetail.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.colD_Queue, this.colD_OrderID, this.colD_Amount, this.colD_Remark });
            this.colD_Queue.Name = "colD_Queue";
            this.colD_Queue.FieldName = "Queue";
            this.colD_Queue.Caption = "#";
            this.colD_Queue.Visible = true;
            this.colD_Queue.VisibleIndex = 0;
            this.colD_Queue.OptionsColumn.AllowEdit = false;
            this.colD_Amount.Name = "colD_Amount";
            this.colD_Amount.FieldName = "Amount";
            this.colD_Amount.Caption = "收款金额";
            this.colD_Amount.Visible = true;
            this.colD_Amount.VisibleIndex = 2;
            this.colD_Amount.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            this.colD_OrderID.Name = "colD_OrderID";
            this.colD_OrderID.FieldName = "InOrderID";
            this.colD_OrderID.Caption = "单据编号";
            this.colD_OrderID.Visible = true;
            this.colD_OrderID.VisibleIndex = 1;
            this.colD_Remark.Name = "colD_Remark";
            this.colD_Remark.FieldName = "Remark";
            this.colD_Remark.Caption = "备注";
            this.colD_Remark.Visible = true;
            this.colD_Remark.VisibleIndex = 3;
            this.gcDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcDetail.UseEmbeddedNavigator = true;
            this.gcDetail.EmbeddedNavigator.Buttons.First.Visible = false;
            this.gcDetail.EmbeddedNavigator.Buttons.PrevPage.Visible = false;
            this.gcDetail.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.gcDetail.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.gcDetail.EmbeddedNavigator.Buttons.NextPage.Visible = false;
            this.gcDetail.EmbeddedNavigator.Buttons.Last.Visible = false;
            this.gcDetail.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.gcDetail.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.gcDetail.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.gcDetail.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gcDetail.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gcDetail.EmbeddedNavigator.Buttons.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] { new DevExpress.XtraEditors.NavigatorCustomButton(-1, 0, true, true, "追加行", null), new DevExpress.XtraEditors.NavigatorCustomButton(-1, 1, true, true, "插入行", null), new DevExpress.XtraEditors.NavigatorCustomButton(-1, 2, true, true, "删除行", null) });
            this.gcDetail.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.CustomGridLookUpEditGoodsID, this.CustomGridLookUpEditColor });
            this.gvDetail.OptionsView.ShowFooter = true;
            this.gvDetail.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.OnCellValueChanged);
            this.CustomGridLookUpEditGoodsID.Name = "CustomGridLookUpEditGoodsID";
            this.CustomGridLookUpEditGoodsID.View = this.repositoryItemCustomGridLookUpEdit1View;
            this.CustomGridLookUpEditGoodsID.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.CustomGridLookUpEditGoodsID.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnStockCode_ButtonClick);
            this.CustomGridLookUpEditGoodsID.Validating += new System.ComponentModel.CancelEventHandler(this.OnStockCode_Validating);
            this.CustomGridLookUpEditColor.Name = "CustomGridLookUpEditColor";
            this.CustomGridLookUpEditColor.View = this.customGridView1;
            this.CustomGridLookUpEditColor.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.CustomGridLookUpEditColor.SqlText = "SELECT * FROM (SELECT GoodsID AS 货号, GoodsName AS 品名, Color AS 颜色 FROM tb_Goods) WHERE 1=1";
            this.CustomGridLookUpEditColor.ValueMember = "颜色";
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Text = "货品明细";
            this.xtraTabPage2.Controls.Add(this.gcDetail);
            // gcReceiveNote
            this.gcReceiveNote.Name = "gcReceiveNote";
            this.gcReceiveNote.MainView = this.gvReceiveNote;
            this.gcReceiveNote.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gvReceiveNote });
            this.gvReceiveNote.Name = "gvReceiveNote";
            this.gvReceiveNote.GridControl = this.gcReceiveNote;
            this.gvReceiveNote.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.colD_Queue1, this.colD_ReceiveUser, this.colD_Amount1, this.colD_ReceiveDate, this.colD_Remark1 });
            this.colD_Queue1.Name = "colD_Queue1";
            this.colD_Queue1.FieldName = "Queue";
            this.colD_Queue1.Caption = "#";
            this.colD_Queue1.Visible = true;
            this.colD_Queue1.VisibleIndex = 0;
            this.colD_Queue1.OptionsColumn.AllowEdit = false;
            this.colD_ReceiveUser.Name = "colD_ReceiveUser";
            this.colD_ReceiveUser.FieldName = "ReceiveUser";
            this.colD_ReceiveUser.Caption = "名称";
            this.colD_ReceiveUser.Visible = true;
            this.colD_ReceiveUser.VisibleIndex = 1;
            this.colD_ReceiveUser.ColumnEdit = this.ItemAccountingDetail;
            this.colD_Amount1.Name = "colD_Amount1";
            this.colD_Amount1.FieldName = "Amount";
            this.colD_Amount1.Caption = "金额";
            this.colD_Amount1.Visible = true;
            this.colD_Amount1.VisibleIndex = 2;
            this.colD_Amount1.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            this.colD_ReceiveDate.Name = "colD_ReceiveDate";
            this.colD_ReceiveDate.FieldName = "ReceiveDate";
            this.colD_ReceiveDate.Caption = "日期";
            this.colD_ReceiveDate.Visible = true;
            this.colD_ReceiveDate.VisibleIndex = 3;
            this.colD_ReceiveDate.ColumnEdit = this.repositoryItemDateEdit5;
            this.colD_Remark1.Name = "colD_Remark1";
            this.colD_Remark1.FieldName = "Remark";
            this.colD_Remark1.Caption = "备注";
            this.colD_Remark1.Visible = true;
            this.colD_Remark1.VisibleIndex = 4;
            this.gcReceiveNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcReceiveNote.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.ItemAccountingDetail, this.repositoryItemDateEdit5 });
            this.ItemAccountingDetail.Name = "ItemAccountingDetail";
            this.ItemAccountingDetail.View = this.customGridView2;
            this.repositoryItemDateEdit5.Name = "repositoryItemDateEdit5";
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Text = "签收记录";
            this.xtraTabPage3.Controls.Add(this.gcReceiveNote);
            this.xtraTabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl2.Name = "xtraTabControl2";
            this.xtraTabControl2.TabPages.Add(this.xtraTabPage2);
            this.xtraTabControl2.TabPages.Add(this.xtraTabPage3);
            this.panelControl6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl6.Name = "panelControl6";
            this.panelControl6.Controls.Add(this.xtraTabControl2);
            this.panelDetailPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDetailPage.Name = "panelDetailPage";
            this.panelDetailPage.Controls.Add(this.panelControl6);
            this.panelDetailPage.Controls.Add(this.pcEdit);
            this.tpDetail.Controls.Add(this.panelDetailPage);
            // frmSalesAccount2
            this.ClientSize = new System.Drawing.Size(1120, 680);
            this.Name = "frmSalesAccount2";
            this.Text = "收款单";
            this.Load += new System.EventHandler(this.frmSO_Load);
            this.ResumeLayout(false);
        }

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
                 Convert.ToString(gvSummary.GetRowCellValue(
              gvSummary.FocusedRowHandle, colPrint)) == "打印"
                  )
                {
                    gvSummary.SetFocusedRowCellValue(colPrint, "不打印");
                }
                else if (Convert.ToString(gvSummary.GetRowCellValue(
              gvSummary.FocusedRowHandle, colPrint)) != "打印"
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
