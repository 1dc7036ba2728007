/*
 * Declares the controls of a business form derived from Library.frmBaseBusinessForm and releases
 * its component container when the form is disposed. The fields fall into a few groups: a search
 * panel with from/to document number and date editors plus two buttons, a summary grid, an edit
 * panel of header editors, and detail and receive-note grids on tab pages with lookup editors for
 * their cells. Apart from Dispose, the code here only declares fields and assigns none of them.
 */
#region UsingDirectives
using Library;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;
using Library.UserControls;
using GridLookUpEdit_MultiAutoSearch;

#endregion
namespace FormModule
{
	public partial class frmProductionReceipt : Library.frmBaseBusinessForm
    {
        /// <summary>
        /// View over the summary grid. It is a plain DevExpress GridView, while the detail grid
        /// views use the CustomGridView type from GridLookUpEdit_MultiAutoSearch.
        /// </summary>
        protected DevExpress.XtraGrid.Views.Grid.GridView gvSummary;
        /// <summary>
        /// This is a PanelControl, despite the gc prefix that the grid controls further down also
        /// use.
        /// </summary>
        protected DevExpress.XtraEditors.PanelControl gcFindGroup;
        protected DevExpress.XtraEditors.SimpleButton btnEmpty;
        protected DevExpress.XtraEditors.SimpleButton btnQuery;
        protected DevExpress.XtraEditors.LabelControl labelControl23;
        protected DevExpress.XtraEditors.LabelControl labelControl22;
        /// <summary>
        /// Document date and document number each come as a From/To pair, with the four fields
        /// declared out of order. The underscore in these names sets them apart from the txt-named
        /// editors of the edit panel.
        /// </summary>
        protected DevExpress.XtraEditors.DateEdit txt_DocDateTo;
        protected DevExpress.XtraEditors.TextEdit txt_DocNoTo;
        protected PictureBox pictureBox3;
        protected DevExpress.XtraEditors.DateEdit txt_DocDateFrom;
        protected DevExpress.XtraEditors.LabelControl labelControl8;
        protected DevExpress.XtraEditors.TextEdit txt_DocNoFrom;
        protected DevExpress.XtraEditors.LabelControl labelControl5;
        /// <summary>
        /// Detail view of the custom grid library type. A handler that reaches it through a plain
        /// GridView reference loses access to any members the custom type adds.
        /// </summary>
        protected GridLookUpEdit_MultiAutoSearch.CustomGridView gvDetail;
        protected DevExpress.XtraGrid.Columns.GridColumn colD_Queue;
        /// <summary>
        /// Repository items are in-cell editors that grid columns can reference. Declaring them as
        /// fields lets the form's code reach each one by name. The numbered lookup edits are not
        /// declared in numeric order.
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
        /// Panel for the header edit controls, kept apart from the search panel above.
        /// </summary>
        protected DevExpress.XtraEditors.PanelControl pcEdit;
        protected DevExpress.XtraEditors.LabelControl labelControl12;
        protected DevExpress.XtraEditors.TextEdit txtSONO;
        protected DevExpress.XtraEditors.LabelControl labelControl24;
        protected DevExpress.XtraEditors.LabelControl labelControl36;
        protected DevExpress.XtraEditors.LabelControl labelControl37;
        protected DevExpress.XtraEditors.DateEdit txtHappenDay;
        protected LabelControl labelControl4;
        protected MemoEdit txtRemark;
        protected LabelControl labelControl3;
        protected DevExpress.XtraEditors.LabelControl labelControl2;
        protected DevExpress.XtraEditors.TextEdit txtVerNo;
        protected DevExpress.XtraEditors.LabelControl labelControl1;
        protected DevExpress.XtraEditors.TextEdit txtContractID;
        protected DevExpress.XtraEditors.LabelControl labelControl9;
        protected DevExpress.XtraEditors.DateEdit txtCreationDate;
        protected DevExpress.XtraEditors.LabelControl labelControl29;
        /// <summary>
        /// From here on several fields are private, mixed in among protected ones. A derived form
        /// can reach the protected editors but not txtAppDate, most columns or
        /// ItemAccountingDetail.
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
        protected ImageList imageList1;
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
        /// Created-by, approval user and salesman are LookUpEdit controls rather than text boxes,
        /// so each shows a list of choices instead of free text.
        /// </summary>
        protected DevExpress.XtraEditors.LookUpEdit txtCreatedBy;
        protected DevExpress.XtraEditors.LookUpEdit txtAppUser;
        protected DevExpress.XtraEditors.LookUpEdit txtSalesman;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit11;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit12;
        protected DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        /// <summary>
        /// Customer uses the multi-search grid lookup from GridLookUpEdit_MultiAutoSearch rather
        /// than a plain LookUpEdit.
        /// </summary>
        protected GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtCustomer;
        protected DevExpress.XtraGrid.Columns.GridColumn colD_Qty;
        protected DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        protected DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        /// <summary>
        /// A TextEdit rather than a check editor, even though the name reads as a flag.
        /// </summary>
        protected TextEdit txtIsAddStock;
        protected Library.UserControls.ucAttachment ucAttachment1;
        /// <summary>
        /// CustomGridLookUpEditGoodsID is declared next to repositoryItemCustomGridLookUpEdit1View,
        /// and CustomGridLookUpEditColor next to customGridView1. Each of these view fields is a
        /// CustomGridView of the same library type as gvDetail.
        /// </summary>
        protected GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditGoodsID;
        protected GridLookUpEdit_MultiAutoSearch.CustomGridView repositoryItemCustomGridLookUpEdit1View;
        protected DevExpress.XtraGrid.Columns.GridColumn ColD_Color;
        protected GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditColor;
        protected GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView1;
        protected DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        protected DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        protected DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        /// <summary>
        /// The receive-note view is a plain GridView, although its grid control gcReceiveNote is a
        /// CustomGridControl.
        /// </summary>
        protected DevExpress.XtraGrid.Views.Grid.GridView gvReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Queue1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ReceiveUser;
        /// <summary>
        /// Despite its name, this is an ordinary RepositoryItemLookUpEdit, not the custom grid
        /// lookup type of CustomGridLookUpEditColor.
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
        /// <summary>
        /// The profit, rate, standard and goods-name editors are plain TextEdit controls with no
        /// lookup behaviour of their own.
        /// </summary>
        protected TextEdit txtProfit;
        protected LabelControl labelControl7;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Amount1;
        protected TextEdit txtStandard;
        protected LabelControl labelControl13;
        protected TextEdit txtGoodsName;
        protected LabelControl labelControl11;
        protected LabelControl labelControl10;
        protected TextEdit txtRate;
        /// <summary>
        /// Goods ID and connected ID are ButtonEdit controls, so each carries an editor button next
        /// to its text.
        /// </summary>
        protected ButtonEdit txtGoodsID;
        protected LabelControl labelControl14;
        protected LabelControl labelControl15;
        protected ButtonEdit txtConnectedID;
        private DevExpress.XtraGrid.Columns.GridColumn ColD_Unit;
        private DevExpress.XtraGrid.Columns.GridColumn colPrintQty;
        private DevExpress.XtraGrid.Columns.GridColumn colPrint;
        protected DevExpress.XtraEditors.LabelControl labelControl18;
        /// <summary>
        /// The warehouse selector uses the same custom grid lookup type as txtCustomer.
        /// </summary>
        protected GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtWarehouseID;
        /// <summary>
        /// The detail and receive-note grids are CustomGridControl instances, while gcSummary is a
        /// standard GridControl.
        /// </summary>
        protected GridLookUpEdit_MultiAutoSearch.CustomGridControl gcDetail;
        protected GridLookUpEdit_MultiAutoSearch.CustomGridControl gcReceiveNote;
        /// <summary>
        /// Declared protected internal, so other classes in the same assembly can reach the summary
        /// grid as well as derived forms.
        /// </summary>
        protected internal DevExpress.XtraGrid.GridControl gcSummary;
        private DevExpress.XtraGrid.Columns.GridColumn colD_WarehouseID;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ConnectedID;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        /// <summary>
        /// A private custom grid lookup editor, declared next to customGridView2.
        /// </summary>
        private RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;
        private CustomGridView customGridView2;
        protected LabelControl labelControl16;
        /// <summary>
        /// Container whose components are released by Dispose below. It may be null, which Dispose
        /// checks before using it.
        /// </summary>
        private System.ComponentModel.IContainer components;
		/// <summary>
		/// Disposes the component container first and then always calls the base form's Dispose,
		/// which passes the same flag on.
		/// </summary>
		protected override void Dispose( bool disposing )
        {
            // The condition is true only when disposing is true and components is not null. With
            // disposing false, the ternary gives true and the negation gives false, so it is
            // skipped. With disposing true and components null, it is likewise skipped. Only with
            // disposing true and a non-null container does the body run.
            if (!(!disposing ? true : this.components == null))
            {
                // Reached only from an explicit Dispose call, not from finalization, and only when
                // a container exists.
                this.components.Dispose();
            }
            // Runs whatever the flag, so the base form's own cleanup happens even when components
            // is null or disposing is false.
            base.Dispose(disposing);
        }
    }
}
