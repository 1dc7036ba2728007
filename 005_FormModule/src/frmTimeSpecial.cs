/*
 * Declares the controls of a WinForms business form built on frmBaseBusinessForm, and releases the
 * form's component container when the form is disposed. The fields are DevExpress panels, labels,
 * text, date, memo and lookup editors, several grids with their views and columns, tab controls,
 * and in-place repository editors for grid cells. Every field is declared without an initializer,
 * so each stays null until something assigns it. Dispose is the only method, and it runs its own
 * cleanup before handing off to the base class.
 */
namespace FormModule
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraTab;
    using GridLookUpEdit_MultiAutoSearch;
    using Library;
    using Library.UserControls;
    using System.Windows.Forms;

    public partial class frmTimeSpecial : frmBaseBusinessForm
    {
        /// <summary>
        /// Uses the standard dispose pattern. When disposing is true the call comes from Dispose(),
        /// so managed objects may still be released. When it is false the call comes from a
        /// finalizer, and the components container is left alone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is null when nothing was ever added to it, so this check
            // prevents a NullReferenceException in that case.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // Runs on both the disposing and finalizer paths, so the base form always gets to
            // release its handle and child controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// A stock DevExpress grid with a plain GridView (gvSummary), unlike gcDetail and
        /// gcReceiveNote, which use CustomGridControl.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcSummary;

        private DevExpress.XtraGrid.Views.Grid.GridView gvSummary;

        private PanelControl gcFindGroup;

        private SimpleButton btnEmpty;

        private SimpleButton btnQuery;

        private LabelControl labelControl23;

        private LabelControl labelControl22;

        /// <summary>
        /// Date and text editors come in separately declared From/To pairs. These declarations do
        /// not enforce any ordering between the two ends of a pair.
        /// </summary>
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
        /// Repository items are in-place editor templates that a grid column uses once one is set
        /// as its ColumnEdit. A single item can serve several columns, so changing one affects
        /// every column bound to it.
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
        /// An ImageList stores images that other controls pick by index or key. Reordering its
        /// images changes what any index-based reference shows.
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

        /// <summary>
        /// These are standalone LookUpEdit controls for the edit panel. Grid cells use
        /// RepositoryItemLookUpEdit instead.
        /// </summary>
        private LookUpEdit txtCreatedBy;

        private LookUpEdit txtAppUser;

        private LookUpEdit txtSalesman;

        private RepositoryItemLookUpEdit repositoryItemLookUpEdit11;

        private RepositoryItemLookUpEdit repositoryItemLookUpEdit12;

        private RepositoryItemButtonEdit repositoryItemButtonEdit2;

        private CustomGridLookUpEdit txtCustomer;

        private XtraTabControl xtraTabControl1;

        private XtraTabPage xtraTabPage1;

        private TextEdit txtIsAddStock;

        private ucAttachment ucAttachment1;

        /// <summary>
        /// In a DevExpress grid lookup the dropdown is itself a grid view. Each
        /// RepositoryItemCustomGridLookUpEdit here is therefore declared next to a CustomGridView
        /// that serves as its popup.
        /// </summary>
        private RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditGoodsID;

        private CustomGridView repositoryItemCustomGridLookUpEdit1View;

        private GridColumn ColD_Color;

        private RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditColor;

        private CustomGridView customGridView1;

        private XtraTabControl xtraTabControl2;

        private XtraTabPage xtraTabPage2;

        private XtraTabPage xtraTabPage3;

        /// <summary>
        /// gvReceiveNote is a standard GridView, while the control it is declared alongside,
        /// gcReceiveNote, is a CustomGridControl.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gvReceiveNote;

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
        /// A ButtonEdit is a text box with embedded buttons. Clicks on those buttons arrive through
        /// its ButtonClick event, separately from typed text.
        /// </summary>
        private ButtonEdit txtGoodsID;

        private LabelControl labelControl14;

        private LabelControl labelControl15;

        private ButtonEdit txtConnectedID;

        private GridColumn ColD_Unit;

        private GridColumn colPrintQty;

        private GridColumn colPrint;

        private LabelControl labelControl18;

        /// <summary>
        /// A single-value grid lookup, the same custom type as txtCustomer.
        /// </summary>
        private CustomGridLookUpEdit txtWarehouseID;

        private DateEdit txtdateto;

        private LabelControl labelControl17;

        private DateEdit txtdatefrom;

        private LabelControl labelControl16;

        /// <summary>
        /// Another grid lookup repository item, paired with customGridView2 as its dropdown view in
        /// the same way as CustomGridLookUpEditGoodsID and its view.
        /// </summary>
        private RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;

        private CustomGridView customGridView2;
    }
}
