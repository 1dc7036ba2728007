/*
 * Declares the controls of a business form built on Library.frmBaseBusinessForm, plus the Dispose
 * override that frees its component container. The fields form a panel of paired From/To number
 * and date editors with two buttons, an editing panel of header editors, several grids with their
 * views and column objects, two tab controls, an attachment control, and many repository editors
 * that grid columns can share. Every field is declared without a value, so each is null until it
 * is assigned. Dispose frees the components container first, then passes control to the base form.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

using Library;
using Business;
using Models;
using GridLookUpEdit_MultiAutoSearch;


namespace FormModule
{
	public partial class frmPurchaseAccount2 : Library.frmBaseBusinessForm
	{
		/// <summary>
		/// Declared as the stock DevExpress GridView, while gvDetail uses CustomGridView from
		/// GridLookUpEdit_MultiAutoSearch. Only gvDetail exposes that library's extra members
		/// without a cast.
		/// </summary>
		protected DevExpress.XtraGrid.Views.Grid.GridView gvSummary;
		protected DevExpress.XtraEditors.PanelControl gcFindGroup;
		protected DevExpress.XtraEditors.SimpleButton btnEmpty;
		protected DevExpress.XtraEditors.SimpleButton btnQuery;
		protected DevExpress.XtraEditors.LabelControl labelControl23;
		protected DevExpress.XtraEditors.LabelControl labelControl22;
		/// <summary>
		/// txt_DocDateFrom and txt_DocDateTo form a From/To date pair, and txt_DocNoFrom and
		/// txt_DocNoTo form a text pair. Code that treats either pair as a range has to allow for
		/// one end being left empty.
		/// </summary>
		protected DevExpress.XtraEditors.DateEdit txt_DocDateTo;
		protected DevExpress.XtraEditors.TextEdit txt_DocNoTo;
		protected System.Windows.Forms.PictureBox pictureBox3;
		protected DevExpress.XtraEditors.DateEdit txt_DocDateFrom;
		protected DevExpress.XtraEditors.LabelControl labelControl8;
		protected DevExpress.XtraEditors.TextEdit txt_DocNoFrom;
		protected DevExpress.XtraEditors.LabelControl labelControl5;
		protected GridLookUpEdit_MultiAutoSearch.CustomGridView gvDetail;
		protected DevExpress.XtraGrid.Columns.GridColumn colD_Queue;
		/// <summary>
		/// Repository items are editor templates that a grid column uses through its ColumnEdit.
		/// One item can serve several columns, so changing its properties changes the editor in
		/// every column bound to it.
		/// </summary>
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
		/// <summary>
		/// From here on, some fields are private. Unlike the protected controls, txtAppDate, its
		/// label and the private grid columns can't be reached from forms that derive from this
		/// class.
		/// </summary>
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
		/// <summary>
		/// These three are LookUpEdit controls, not TextEdit. Their EditValue is the value-member
		/// key of the chosen row, not the text the user sees.
		/// </summary>
		protected DevExpress.XtraEditors.LookUpEdit txtCreatedBy;
		protected DevExpress.XtraEditors.LookUpEdit txtAppUser;
		protected DevExpress.XtraEditors.LookUpEdit txtSalesman;
		protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit11;
		protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit12;
		protected DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
		/// <summary>
		/// There are two tab controls: xtraTabControl1 with the page xtraTabPage1, and
		/// xtraTabControl2 with xtraTabPage2 and xtraTabPage3.
		/// </summary>
		protected DevExpress.XtraTab.XtraTabControl xtraTabControl1;
		protected DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		protected DevExpress.XtraEditors.TextEdit txtIsAddStock;
		protected Library.UserControls.ucAttachment ucAttachment1;
		/// <summary>
		/// Custom grid-lookup repository items from GridLookUpEdit_MultiAutoSearch. Each is
		/// followed by a CustomGridView field, which is the view type a grid lookup uses to show
		/// its drop-down rows.
		/// </summary>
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
		/// <summary>
		/// Despite its name, this is declared as the plain RepositoryItemLookUpEdit, not the custom
		/// grid-lookup type used by CustomGridLookUpEditColor. It has no multi-column search
		/// members.
		/// </summary>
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
		/// <summary>
		/// ButtonEdit is a text editor with embedded buttons that raise ButtonClick. txtConnectedID
		/// below is the same type, so a value can come from typing or from whatever a button
		/// handler writes.
		/// </summary>
		protected DevExpress.XtraEditors.ButtonEdit txtGoodsID;
		protected DevExpress.XtraEditors.LabelControl labelControl14;
		protected DevExpress.XtraEditors.LabelControl labelControl15;
		protected DevExpress.XtraEditors.ButtonEdit txtConnectedID;
		private DevExpress.XtraGrid.Columns.GridColumn colPrintQty;
		private DevExpress.XtraGrid.Columns.GridColumn colPrint;
		protected DevExpress.XtraEditors.LabelControl labelControl18;
		/// <summary>
		/// txtPayType and txtCustomer are standalone CustomGridLookUpEdit editors. The other custom
		/// lookups in this class are repository items used inside grid cells.
		/// </summary>
		protected GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtPayType;
		/// <summary>
		/// gcDetail and gcReceiveNote use the custom grid control, but gcSummary is the stock
		/// GridControl. Only gvDetail is typed as the custom view, while gvReceiveNote is a plain
		/// GridView.
		/// </summary>
		protected GridLookUpEdit_MultiAutoSearch.CustomGridControl gcDetail;
		protected GridLookUpEdit_MultiAutoSearch.CustomGridControl gcReceiveNote;
		/// <summary>
		/// protected internal lets any code in the same assembly reach gcSummary, as well as
		/// derived forms. No other field here has wider access.
		/// </summary>
		protected internal DevExpress.XtraGrid.GridControl gcSummary;
		private DevExpress.XtraGrid.Columns.GridColumn colD_WarehouseID;
		private DevExpress.XtraGrid.Columns.GridColumn colD_ConnectedID;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		/// <summary>
		/// Private, unlike the other custom grid-lookup items. Only this class can configure
		/// ItemAccountingDetail and its view customGridView2.
		/// </summary>
		private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;
		private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView2;
		private DevExpress.XtraEditors.DateEdit txtFinishingData;
		private DevExpress.XtraEditors.LabelControl labelControl17;
		protected DevExpress.XtraEditors.LabelControl labelControl16;
		protected DevExpress.XtraEditors.TextEdit txtPayAccount;
		protected GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtCustomer;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // disposing is true when Dispose is called directly and false when it is called from a
            // finalizer. Managed members are freed only in the first case. The null check covers a
            // form where components was never created, which is the field's initial state.
            if (disposing && (components != null))
            {
                // Disposing the container also disposes every component registered with it. This
                // frees resources that are not child controls and so are not freed through the
                // form's Controls collection.
                components.Dispose();
            }
            // This runs in both branches, so frmBaseBusinessForm and the underlying Form can free
            // their own resources, including the child controls declared above. If it were
            // skipped, those controls would stay undisposed.
            base.Dispose(disposing);
        }
	}
}
