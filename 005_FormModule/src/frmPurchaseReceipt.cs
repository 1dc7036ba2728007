/*
 * Holds the control references and the disposal hook of a partial WinForms form that derives from
 * Library.frmBaseBusinessForm. Its fields cover DevExpress grids with their views and columns,
 * text, date, memo, button and lookup editors, repository items for in-cell editing, tab controls
 * and pages, panels, labels, a picture box and an image list. Access varies by field: protected
 * ones are reachable from derived forms, private ones only from this class, and gcSummary from
 * anywhere in the same assembly as well. Dispose frees the components container on an explicit
 * disposal and then hands off to the base form in every case.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using Library;
using Business;
using Server.DataAccess;
using Server;
using Common;
using Library.UserControls;
namespace FormModule
{
    public partial class frmPurchaseReceipt : Library.frmBaseBusinessForm
    {



        #region Region1
        /// <summary>
        /// gvSummary is declared as a plain DevExpress GridView, while gvDetail below is declared
        /// as CustomGridView from GridLookUpEdit_MultiAutoSearch, so members that exist only on
        /// CustomGridView are available through gvDetail's field without a cast but not through
        /// gvSummary's.
        /// </summary>
        protected DevExpress.XtraGrid.Views.Grid.GridView gvSummary;
        protected DevExpress.XtraEditors.PanelControl gcFindGroup;
        protected DevExpress.XtraEditors.SimpleButton btnEmpty;
        protected DevExpress.XtraEditors.SimpleButton btnQuery;
        protected DevExpress.XtraEditors.LabelControl labelControl23;
        protected DevExpress.XtraEditors.LabelControl labelControl22;
        /// <summary>
        /// The four range controls come in two kinds: txt_DocDateFrom and txt_DocDateTo are
        /// DateEdit controls, and txt_DocNoFrom and txt_DocNoTo are TextEdit controls. Their
        /// EditValue is typed as object, so code that reads a range from them has to convert the
        /// value and allow for either end being left empty.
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
        /// Repository items are shared editor settings rather than visible controls: one item can
        /// be assigned to several grid columns, and changing its properties changes the in-cell
        /// editor of every column that uses it.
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
        /// <summary>
        /// pcEdit, like gcFindGroup above, is a PanelControl container; hiding, disabling or moving
        /// a panel carries along whatever controls are placed inside it.
        /// </summary>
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
        /// Access changes from here on: txtAppDate, labelControl21 and these grid columns are
        /// private, so a derived form cannot reach them through the field, while txtCreationDate
        /// and colCreationDate next to them stay protected.
        /// </summary>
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
        protected DevExpress.XtraGrid.Columns.GridColumn colCreationDate;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
        protected System.Windows.Forms.ImageList imageList1;
        #endregion

        /// <summary>
        /// These fields sit outside the region block; #region only controls folding in the editor
        /// and has no effect on the compiled class or on field order at run time.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colD_StockName;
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
		/// txtCreatedBy, txtAppUser and txtSalesman are standard LookUpEdit controls, whereas
		/// txtCustomer and txtWarehouseID are CustomGridLookUpEdit controls, so the two groups
		/// expose different editor APIs.
		/// </summary>
		protected DevExpress.XtraEditors.LookUpEdit txtCreatedBy;
		protected DevExpress.XtraEditors.LookUpEdit txtAppUser;
		protected DevExpress.XtraEditors.LookUpEdit txtSalesman;
		protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit11;
		protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit12;
		protected DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        protected GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtCustomer;
		protected DevExpress.XtraGrid.Columns.GridColumn colD_Qty;
        protected DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        protected DevExpress.XtraEditors.TextEdit txtIsAddStock;
        protected Library.UserControls.ucAttachment ucAttachment1;
        /// <summary>
        /// CustomGridLookUpEditGoodsID, CustomGridLookUpEditColor and ItemAccountingDetail are
        /// RepositoryItemCustomGridLookUpEdit items, the grid-lookup kind of repository item,
        /// unlike the many RepositoryItemLookUpEdit items declared around them.
        /// </summary>
        protected GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditGoodsID;
        protected GridLookUpEdit_MultiAutoSearch.CustomGridView repositoryItemCustomGridLookUpEdit1View;
        protected DevExpress.XtraGrid.Columns.GridColumn ColD_Color;
        protected GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditColor;
        protected GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView1;
        protected DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        protected DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        protected DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        protected DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        /// <summary>
        /// gvReceiveNote is declared as a plain GridView, while the grid control gcReceiveNote
        /// further down is a CustomGridControl.
        /// </summary>
        protected DevExpress.XtraGrid.Views.Grid.GridView gvReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Queue1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ReceiveUser;
        /// <summary>
        /// Despite its name, CustomGridLookUpEditColor2 is declared as a standard
        /// RepositoryItemLookUpEdit, not as the custom grid-lookup repository item type used by
        /// CustomGridLookUpEditColor.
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
        private DevExpress.XtraGrid.Columns.GridColumn colD_Standard;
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
        /// txtGoodsID and txtConnectedID are ButtonEdit controls, so besides their text they raise
        /// ButtonClick for the buttons shown inside the editor.
        /// </summary>
        protected DevExpress.XtraEditors.ButtonEdit txtGoodsID;
        protected DevExpress.XtraEditors.LabelControl labelControl14;
        protected DevExpress.XtraEditors.LabelControl labelControl15;
        protected DevExpress.XtraEditors.ButtonEdit txtConnectedID;
        private DevExpress.XtraGrid.Columns.GridColumn ColD_Unit;
        private DevExpress.XtraGrid.Columns.GridColumn colPrintQty;
        private DevExpress.XtraGrid.Columns.GridColumn colPrint;
        protected DevExpress.XtraEditors.LabelControl labelControl18;
        protected GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtWarehouseID;
        /// <summary>
        /// gcDetail and gcReceiveNote are CustomGridControl instances, while gcSummary below is a
        /// plain DevExpress GridControl.
        /// </summary>
        protected GridLookUpEdit_MultiAutoSearch.CustomGridControl gcDetail;
        protected GridLookUpEdit_MultiAutoSearch.CustomGridControl gcReceiveNote;
        /// <summary>
        /// protected internal is the widest access among these fields: gcSummary is visible both to
        /// derived forms and to any type in the same assembly, so renaming or retyping it can
        /// affect code beyond this class hierarchy.
        /// </summary>
        protected internal DevExpress.XtraGrid.GridControl gcSummary;
        private DevExpress.XtraGrid.Columns.GridColumn colD_WarehouseID;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ConnectedID;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView2;
        protected DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        /// <summary>
        /// The container disposes whatever components were added to it; it may be null, which is
        /// why Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components;


        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only for an explicit Dispose call; on the finalizer path it is
            // false, and managed objects such as the container are left alone because they may
            // already have been finalized.
            if (disposing && (components != null))
            {
                // Disposing the container in turn disposes each component registered in it.
                components.Dispose();
            }
            // Runs whether or not disposing is true, so the base form's own cleanup, such as
            // releasing its window handle, is never skipped.
            base.Dispose(disposing);
        }
    }
}
