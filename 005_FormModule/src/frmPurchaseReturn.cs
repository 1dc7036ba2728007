/*
 * Declares the controls of a business document form as one part of a partial class based on
 * Library.frmBaseBusinessForm. There is a summary grid with a search panel, and a header panel
 * with date, lookup, memo and text editors. There is also a detail grid with in-place editors, a
 * second tab with a further grid, and an attachment control. The fields are only declared here, so
 * each one stays null until it is assigned. Dispose releases the components container and then
 * always hands off to the base form.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using GridLookUpEdit_MultiAutoSearch;
using DevExpress.XtraEditors.Repository;

namespace FormModule
{
    public partial class frmPurchaseReturn : Library.frmBaseBusinessForm
    {
        /// <summary>
        /// The summary grid and its view make up the list side of the form, and gcFindGroup holds
        /// the criteria for filling that list.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcSummary;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSummary;
        /// <summary>
        /// The search panel pairs each criterion as a From/To editor, giving document number ranges
        /// in TextEdits and document date ranges in DateEdits, with btnQuery and btnEmpty beside
        /// them.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl gcFindGroup;
        private DevExpress.XtraEditors.SimpleButton btnEmpty;
        private DevExpress.XtraEditors.SimpleButton btnQuery;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        /// <summary>
        /// Each From/To DateEdit pair gives two separate bounds, and nothing in these declarations
        /// requires the From value to come before the To value.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit txt_DocDateTo;
        private DevExpress.XtraEditors.TextEdit txt_DocNoTo;
        private System.Windows.Forms.PictureBox pictureBox3;
        private DevExpress.XtraEditors.DateEdit txt_DocDateFrom;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.TextEdit txt_DocNoFrom;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        /// <summary>
        /// The detail grid uses the CustomGridControl and CustomGridView types instead of the stock
        /// DevExpress grid classes, so any behaviour added by those types applies to the detail
        /// rows.
        /// </summary>
        private CustomGridControl gcDetail;
        private CustomGridView gvDetail;
        /// <summary>
        /// The colD_ prefix marks the detail grid's columns, while the unprefixed columns such as
        /// colSONO and colCustomerName match the header and summary fields.
        /// </summary>
        private GridColumn colD_Queue;
        /// <summary>
        /// Repository items are DevExpress in-place editors that columns can use for cell editing,
        /// and one instance can be shared by several columns.
        /// </summary>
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
        /// <summary>
        /// The edit panel holds the header fields of one document, such as its number, dates,
        /// version, contract, remark, people and totals.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl pcEdit;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.TextEdit txtSONO;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.LabelControl labelControl36;
        private DevExpress.XtraEditors.LabelControl labelControl37;
        private DevExpress.XtraEditors.DateEdit txtHappenDay;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        /// <summary>
        /// The remark uses a MemoEdit, which accepts multi-line text, unlike the single-line
        /// TextEdits around it.
        /// </summary>
        private DevExpress.XtraEditors.MemoEdit txtRemark;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtVerNo;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtContractID;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        /// <summary>
        /// Creation and approval dates are DateEdits, matching the summary columns colCreationDate
        /// and colAppDate.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit txtCreationDate;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        private DevExpress.XtraEditors.DateEdit txtAppDate;
        private DevExpress.XtraEditors.LabelControl labelControl21;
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
        /// An ImageList stores images by index or key, so controls that reference it depend on the
        /// order or keys of its images.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private GridColumn colD_StockName;
        private PanelControl panelControl1;
        private GridColumn colRemark;
        private GridColumn colCustomerName;
        private LabelControl labelControl6;
        private TextEdit txtAmount;
        private GridColumn colAmount;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private PanelControl panelDetailPage;
        private PanelControl panelControl6;
        /// <summary>
        /// Created-by, approver and salesman are LookUpEdits, which hold a key value and show a
        /// display text looked up from a bound list.
        /// </summary>
        private LookUpEdit txtCreatedBy;
        private LookUpEdit txtAppUser;
        private LookUpEdit txtSalesman;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit11;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit12;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        /// <summary>
        /// The customer and warehouse editors use CustomGridLookUpEdit, a lookup that shows its
        /// choices in a drop-down grid.
        /// </summary>
        private CustomGridLookUpEdit txtCustomer;
        private GridColumn colD_Qty;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        /// <summary>
        /// txtIsAddStock is a plain TextEdit, so any value it carries is held as text.
        /// </summary>
        private TextEdit txtIsAddStock;
        /// <summary>
        /// ucAttachment1 is a user control from Library.UserControls placed on the form.
        /// </summary>
        private Library.UserControls.ucAttachment ucAttachment1;

        /// <summary>
        /// Each RepositoryItemCustomGridLookUpEdit is declared with its own CustomGridView, which
        /// serves as the drop-down grid of that lookup, so each editor and its view belong
        /// together.
        /// </summary>
        private RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditGoodsID;
        private CustomGridView repositoryItemCustomGridLookUpEdit1View;
        private GridColumn ColD_Color;
        private RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditColor;
        private CustomGridView customGridView1;

        /// <summary>
        /// The second tab control separates its two pages, and gcReceiveNote with gvReceiveNote is
        /// declared as the grid for one of them.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        /// <summary>
        /// gvReceiveNote is a stock GridView even though its control gcReceiveNote is a
        /// CustomGridControl, so view-level behaviour here is standard DevExpress.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gvReceiveNote;
        private GridColumn colD_Queue1;
        private GridColumn colD_ReceiveUser;
        /// <summary>
        /// The name suggests a custom grid lookup, but CustomGridLookUpEditColor2 is a plain
        /// RepositoryItemLookUpEdit.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit CustomGridLookUpEditColor2;
        private GridColumn colD_ReceiveDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit5;
        private GridColumn colD_Remark1;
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
        /// Goods ID and connected ID are ButtonEdits, which are text boxes with embedded buttons
        /// whose clicks raise an event.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit txtGoodsID;
        private LabelControl labelControl14;
        private LabelControl labelControl15;
        private DevExpress.XtraEditors.ButtonEdit txtConnectedID;
        private GridColumn ColD_Unit;
        private GridColumn colPrintQty;
        private GridColumn colPrint;
        private LabelControl labelControl18;
        private CustomGridLookUpEdit txtWarehouseID;
        private GridColumn colD_stknum;
        private GridColumn colD_WarehouseID;
        private GridColumn colD_ConnectedID;
        private GridColumn gridColumn1;
        /// <summary>
        /// ItemAccountingDetail is another grid lookup editor paired with its own view,
        /// customGridView2.
        /// </summary>
        private RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;
        private CustomGridView customGridView2;
        private LabelControl labelControl16;
        private GridColumn gridColumn2;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing ) {
            // The components container is released only when disposing is true, meaning an
            // explicit Dispose call and not a finalizer. The null check covers a form that never
            // created the container. base.Dispose runs in both cases, so the base form's cleanup
            // is never skipped.
            if( disposing ) {if(components != null) {
                    components.Dispose();
                }
            }base.Dispose( disposing );
        }
    }
}
