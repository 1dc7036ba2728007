/*
 * Declares the form's editor, grid, panel, tab and lookup fields as one part of a partial class
 * derived from frmBaseBusinessForm, together with its Dispose override. The fields group into a
 * filter panel with paired From/To editors and query buttons, summary and detail grids, a header
 * panel of single-value editors, a second tabbed grid, and shared in-place grid editors. Dispose
 * first releases the components container, then hands control to the base form so that its own
 * teardown still runs.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Library;
using Library.UserControls;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPivotGrid;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
namespace FormModule
{
    /// <summary>
    /// 现金、银行账管理
    /// </summary>
    public partial class frmCashBusinessAccount : frmBaseBusinessForm
    {

        /// <summary>
        /// Summary grid control and its view. A GridControl draws its rows through the GridView
        /// assigned to it, so these two fields work as a pair.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcSummary;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSummary;
        /// <summary>
        /// Filter panel. txt_DocNoFrom/txt_DocNoTo and txt_DocDateFrom/txt_DocDateTo form two
        /// From/To ranges, and btnQuery and btnEmpty sit beside them.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl gcFindGroup;
        private DevExpress.XtraEditors.SimpleButton btnEmpty;
        private DevExpress.XtraEditors.SimpleButton btnQuery;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.DateEdit txt_DocDateTo;
        private DevExpress.XtraEditors.TextEdit txt_DocNoTo;
        private PictureBox pictureBox3;
        private DevExpress.XtraEditors.DateEdit txt_DocDateFrom;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.TextEdit txt_DocNoFrom;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        /// <summary>
        /// Detail grid built on the custom grid and view types from GridLookUpEdit_MultiAutoSearch,
        /// not on the stock DevExpress ones. Code that handles gvDetail must therefore expect
        /// CustomGridView.
        /// </summary>
        private GridLookUpEdit_MultiAutoSearch.CustomGridControl gcDetail;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView gvDetail;
        /// <summary>
        /// Column fields prefixed colD_ belong to the detail grids, while unprefixed columns such
        /// as colSONO or colAmount match header editors like txtSONO and txtAmount.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colD_Queue;
        /// <summary>
        /// Repository items are in-place editors that grid columns reference through ColumnEdit,
        /// and a single item can be shared by several columns. Changing one of these can therefore
        /// affect every column that points to it.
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
        /// Header edit panel, holding one editor per field: text, memo, date and lookup editors
        /// paired with their labels.
        /// </summary>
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
        /// <summary>
        /// Image list available to buttons or other controls that take images by index.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_StockName;
        private PanelControl panelControl1;
        private DevExpress.XtraGrid.Columns.GridColumn colRemark;
        private DevExpress.XtraGrid.Columns.GridColumn colCustomerName;
        private LabelControl labelControl6;
        private TextEdit txtAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colAmount;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        /// <summary>
        /// Container that collects components registered with the form. Dispose checks it for null,
        /// because it stays unset when nothing was registered.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl panelDetailPage;
        private DevExpress.XtraEditors.PanelControl panelControl6;
        /// <summary>
        /// Creator, approver and salesman are LookUpEdit controls, so each one shows a display text
        /// while its EditValue holds a key from its data source.
        /// </summary>
        private LookUpEdit txtCreatedBy;
        private LookUpEdit txtAppUser;
        private LookUpEdit txtSalesman;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit11;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit12;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        /// <summary>
        /// Customer picker built on the custom grid lookup, so its drop-down list is itself a grid
        /// view.
        /// </summary>
        private GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtCustomer;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Qty;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private TextEdit txtIsAddStock;
        /// <summary>
        /// Attachment user control from Library.UserControls, placed on a tab page of the form.
        /// </summary>
        private ucAttachment ucAttachment1;
        /// <summary>
        /// Goods lookup used as an in-cell editor, with repositoryItemCustomGridLookUpEdit1View as
        /// the grid view its popup uses. CustomGridLookUpEditColor pairs with customGridView1 in
        /// the same way.
        /// </summary>
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditGoodsID;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView repositoryItemCustomGridLookUpEdit1View;
        private DevExpress.XtraGrid.Columns.GridColumn ColD_Color;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditColor;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        /// <summary>
        /// The second detail grid's view is a plain GridView, while its control gcReceiveNote is a
        /// CustomGridControl.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gvReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Queue1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ReceiveUser;
        /// <summary>
        /// Despite its name, this is a plain RepositoryItemLookUpEdit and not the custom grid
        /// lookup type used by CustomGridLookUpEditColor.
        /// </summary>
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
        /// <summary>
        /// Grid control that displays gvReceiveNote inside the second tab control.
        /// </summary>
        private GridLookUpEdit_MultiAutoSearch.CustomGridControl gcReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Standard;
        /// <summary>
        /// Profit, standard, goods name and rate are plain TextEdit header fields. Any numeric
        /// meaning comes from how their values are formatted and parsed elsewhere in the class.
        /// </summary>
        private TextEdit txtProfit;
        private LabelControl labelControl7;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Amount1;
        private TextEdit txtStandard;
        private LabelControl labelControl13;
        private TextEdit txtGoodsName;
        private LabelControl labelControl11;
        private LabelControl labelControl10;
        private TextEdit txtRate;
        /// <summary>
        /// ButtonEdit adds clickable buttons beside the text. Goods ID and connected ID therefore
        /// raise a button-click event, separate from typing, when a button is pressed.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit txtGoodsID;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.ButtonEdit txtConnectedID;
        private DevExpress.XtraGrid.Columns.GridColumn ColD_Unit;
        /// <summary>
        /// Print quantity and print flag columns, set apart from the colD_ detail columns.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colPrintQty;
        private DevExpress.XtraGrid.Columns.GridColumn colPrint;
        private DevExpress.XtraGrid.Columns.GridColumn colD_InOrderID;
        private DevExpress.XtraGrid.Columns.GridColumn colD_InDate;
        private DevExpress.XtraGrid.Columns.GridColumn colD_WQty;
        private DevExpress.XtraGrid.Columns.GridColumn colD_WAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colD_YQty;
        private DevExpress.XtraGrid.Columns.GridColumn colD_YAmount;
        /// <summary>
        /// Grid lookup used as an in-cell editor, with customGridView2 as the view its drop-down
        /// displays.
        /// </summary>
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView2;

        /// <summary>
        /// 清理任何正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only on an explicit Dispose call and false during finalization.
            // Managed objects such as the container are touched only in the first case, and the
            // null check covers forms where nothing was added to components.
            if (disposing && (components != null))
            {
                // Disposing the container also disposes every component added to it, such as image
                // lists or tooltip providers. These are not children in the Controls collection,
                // so base.Dispose would not release them.
                components.Dispose();
            }
            // Runs whatever disposing is, so the base form can still release its window handle and
            // child controls, including the grids and panels declared above. Calling it last lets
            // the components be released while the form is still intact.
            base.Dispose(disposing);
        }
    }
}
