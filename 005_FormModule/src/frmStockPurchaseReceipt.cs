/*
 * Declares the fields of the partial form class frmStockPurchaseReceipt, which builds on
 * frmBaseBusinessForm, and releases the form's components when it is disposed. The fields hold
 * WinForms and DevExpress controls: a summary GridControl with its GridView, a query panel, an
 * edit panel of labels and single-value editors, two CustomGridControl grids with their views and
 * columns, two tab controls, an attachment control, and repository items that act as in-place grid
 * editors. Dispose is the only code with logic: it disposes the components container and then
 * defers to the base form.
 */
namespace FormModule
{
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraTab;
    using GridLookUpEdit_MultiAutoSearch;
    using Library;
	using Library.UserControls;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Base;
    
    public partial class frmStockPurchaseReceipt : frmBaseBusinessForm
    {
        /// <summary>
        /// GridControl and GridView are declared as a pair; a DevExpress GridControl shows its rows
        /// through a view such as this GridView.
        /// </summary>
        private GridControl gcSummary;
        private GridView gvSummary;
        /// <summary>
        /// Panel and controls of the query area; the From and To editors come in matching pairs,
        /// each pair a TextEdit and a DateEdit.
        /// </summary>
        private PanelControl gcFindGroup;
        private SimpleButton btnEmpty;
        private SimpleButton btnQuery;
        private LabelControl labelControl23;
        private LabelControl labelControl22;
        private DateEdit txt_DocDateTo;
        private TextEdit txt_DocNoTo;
        private PictureBox pictureBox3;
        private DateEdit txt_DocDateFrom;
        private LabelControl labelControl8;
        private TextEdit txt_DocNoFrom;
        private LabelControl labelControl5;
        private CustomGridControl gcDetail;
        private CustomGridView gvDetail;
        private GridColumn colD_Queue;
        /// <summary>
        /// Repository items from DevExpress.XtraEditors.Repository are editor templates rather than
        /// visible controls; a grid column shows and edits its cells with the item assigned to it,
        /// and one item can serve several columns.
        /// </summary>
        private RepositoryItemComboBox repositoryItemComboBox1;
        private RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit2;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit3;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit9;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit6;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit5;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit4;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit7;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit8;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit10;
        /// <summary>
        /// Panel of single-record editors: a LookUpEdit shows display text for a key taken from its
        /// bound list, a DateEdit holds a date and a MemoEdit holds multi-line text.
        /// </summary>
        private PanelControl pcEdit;
        private LabelControl labelControl12;
        private TextEdit txtSONO;
        private LabelControl labelControl24;
        private LabelControl labelControl36;
        private LabelControl labelControl37;
        private DateEdit txtHappenDay;
        private LabelControl labelControl4;
        private MemoEdit txtRemark;
        private LabelControl labelControl3;
        private LabelControl labelControl2;
        private TextEdit txtVerNo;
        private LabelControl labelControl1;
        private TextEdit txtContractID;
        private LabelControl labelControl9;
        private DateEdit txtCreationDate;
        private LabelControl labelControl29;
        private DateEdit txtAppDate;
        private LabelControl labelControl21;
        private GridColumn colD_StockCode;
        private GridColumn colD_Amount;
        private GridColumn colD_Price;
        private GridColumn colD_Remark;
        private GridColumn colSONO;
        private GridColumn colSalesman;
        private GridColumn colFlagApp;
        private GridColumn colAppUser;
        private GridColumn colAppDate;
        private GridColumn colCreationDate;
        private GridColumn colCreatedBy;
        /// <summary>
        /// A WinForms ImageList stores images that other controls refer to by index or key.
        /// </summary>
        private ImageList imageList1;
        private GridColumn colD_StockName;
        private PanelControl panelControl1;
        private GridColumn colRemark;
        private GridColumn colCustomerName;
        private LabelControl labelControl6;
        private TextEdit txtAmount;
        private GridColumn colAmount;
        private RepositoryItemDateEdit repositoryItemDateEdit1;
        private PanelControl panelDetailPage;
        private PanelControl panelControl6;
        private LookUpEdit txtCreatedBy;
        private LookUpEdit txtAppUser;
        private LookUpEdit txtSalesman;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit11;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit12;
        private RepositoryItemButtonEdit repositoryItemButtonEdit2;
        private CustomGridLookUpEdit txtCustomer;
        private GridColumn colD_Qty;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtraTabPage1;
        private TextEdit txtIsAddStock;
        private ucAttachment ucAttachment1;
        /// <summary>
        /// Each RepositoryItemCustomGridLookUpEdit in this class is declared next to a
        /// CustomGridView field, here repositoryItemCustomGridLookUpEdit1View.
        /// </summary>
        private RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditGoodsID;
        private CustomGridView repositoryItemCustomGridLookUpEdit1View;
        private GridColumn ColD_Color;
        private RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditColor;
        private CustomGridView customGridView1;
        /// <summary>
        /// Second tab control, declared with two pages, while xtraTabControl1 has one page declared
        /// in this class.
        /// </summary>
        private XtraTabControl xtraTabControl2;
        private XtraTabPage xtraTabPage2;
        private XtraTabPage xtraTabPage3;
        private GridView gvReceiveNote;
        private GridColumn colD_Queue1;
        private GridColumn colD_ReceiveUser;
        private RepositoryItemLookUpEdit CustomGridLookUpEditColor2;
        private GridColumn colD_ReceiveDate;
        private RepositoryItemDateEdit repositoryItemDateEdit5;
        private GridColumn colD_Remark1;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit16;
        private RepositoryItemButtonEdit repositoryItemButtonEdit4;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit17;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit18;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit19;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit20;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit21;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit22;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit23;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit24;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit25;
        private RepositoryItemComboBox repositoryItemComboBox2;
        private RepositoryItemDateEdit repositoryItemDateEdit3;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit26;
        private RepositoryItemButtonEdit repositoryItemButtonEdit3;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit27;
        private RepositoryItemDateEdit repositoryItemDateEdit4;
        private CustomGridControl gcReceiveNote;
        private GridColumn colD_Standard;
        private TextEdit txtProfit;
        private LabelControl labelControl7;
        private GridColumn colD_Amount1;
        private TextEdit txtStandard;
        private LabelControl labelControl13;
        private TextEdit txtGoodsName;
        private LabelControl labelControl11;
        private LabelControl labelControl10;
        private TextEdit txtRate;
        /// <summary>
        /// ButtonEdit is a text editor with embedded buttons that raise its ButtonClick event,
        /// unlike the plain TextEdit fields around it.
        /// </summary>
        private ButtonEdit txtGoodsID;
        private LabelControl labelControl14;
        private LabelControl labelControl15;
        private ButtonEdit txtConnectedID;
        private GridColumn ColD_Unit;
        private GridColumn colPrintQty;
        private GridColumn colPrint;
        private LabelControl labelControl18;
        private CustomGridLookUpEdit txtWarehouseID;
        private GridColumn colD_WarehouseID;
        private GridColumn colConnectedID;
        private GridColumn gridColumn1;
        private RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;
        private CustomGridView customGridView2;

        /// <summary>
        /// Standard dispose pattern: disposing is true when the call comes from Dispose() rather
        /// than from a finalizer, and only then may managed objects such as the components
        /// container be released. The null check skips that step when no container exists.
        /// base.Dispose runs in both cases and comes last, so the base form releases its own
        /// resources after this class has released its components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
