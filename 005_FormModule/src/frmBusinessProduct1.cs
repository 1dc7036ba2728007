/*
 * Declares the controls and editor templates of a form that derives from
 * Library.frmBaseBusinessForm, and overrides Dispose so the form's component container is released
 * along with the form. The fields cover a query panel with date and number range editors, a
 * summary grid, a detail grid, a second grid, two tab controls, and a large set of text, memo,
 * date, check and lookup editors. The grid columns and repository items are declared next to the
 * grids, but nothing here assigns them to a grid. Since the class is partial, the fields, the
 * components container and the base form's members all belong to one type, so they can refer to
 * each other freely.
 */
using System.Windows.Forms;
using Library;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Columns;
using Models;
using Common;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;

namespace FormModule
{
	public partial class frmBusinessProduct1 : Library.frmBaseBusinessForm
	{
		/// <summary>
		/// Runs both when Dispose() is called and when the object is finalized; disposing is true
		/// only on the first path. Managed objects such as the component container are touched only
		/// then, because during finalization they may already have been collected.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container can be null when the form holds no components that need one, so it is
			// checked before use. With disposing false this branch is skipped and the container is
			// left to its own finalization.
			if( disposing && this.components != null )
				this.components.Dispose();
			// Called on both paths and after the container, so the base form's own cleanup always
			// runs last. Returning early before this line would leave the base form's resources
			// unreleased.
			base.Dispose( disposing );
		}

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// A GridControl shows its rows through a view object, here a GridView. Columns such as
        /// colSONO or colAmount take effect only once they are added to a view's Columns
        /// collection.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcSummary;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSummary;
        /// <summary>
        /// A PanelControl that acts as a container; the query buttons, labels and range editors
        /// after it are separate fields, and a field alone says nothing about which parent holds a
        /// control.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl gcFindGroup;
        private DevExpress.XtraEditors.SimpleButton btnEmpty;
        private DevExpress.XtraEditors.SimpleButton btnQuery;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        /// <summary>
        /// A DateEdit's EditValue is null while the box is empty, so code that reads a range from
        /// txt_DocDateFrom and txt_DocDateTo has to handle one or both ends being blank.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit txt_DocDateTo;
        /// <summary>
        /// Plain TextEdit boxes return their contents as text. A number range read from
        /// txt_DocNoFrom and txt_DocNoTo therefore compares strings unless it is converted first.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txt_DocNoTo;
        private System.Windows.Forms.PictureBox pictureBox3;
        private DevExpress.XtraEditors.DateEdit txt_DocDateFrom;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.TextEdit txt_DocNoFrom;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        /// <summary>
        /// The grid control and view types come from the GridLookUpEdit_MultiAutoSearch namespace,
        /// not from DevExpress.XtraGrid. Members used on gcDetail or gvDetail may therefore differ
        /// from a standard GridView.
        /// </summary>
        private GridLookUpEdit_MultiAutoSearch.CustomGridControl gcDetail;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView gvDetail;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Queue;
        /// <summary>
        /// Repository items are editor templates, not visible controls. One instance can serve
        /// several grid columns, so changing its properties changes every column that uses it.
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
        private DevExpress.XtraEditors.PanelControl pcEdit;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.TextEdit txtSONO;
        private DevExpress.XtraEditors.LabelControl labelControl37;
        /// <summary>
        /// MemoEdit allows multi-line text, so a remark value can contain line breaks that
        /// single-line consumers must tolerate.
        /// </summary>
        private DevExpress.XtraEditors.MemoEdit txtRemark;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtVerNo;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.DateEdit txtCreationDate;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        /// <summary>
        /// The approval date, creation date and last-update date editors all hold nullable
        /// EditValue values in the same way as the query range dates.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit txtAppDate;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraGrid.Columns.GridColumn colD_StockCode;
        private DevExpress.XtraGrid.Columns.GridColumn colSONO;
        private DevExpress.XtraGrid.Columns.GridColumn colSalesman;
        private DevExpress.XtraGrid.Columns.GridColumn colFlagApp;
        private DevExpress.XtraGrid.Columns.GridColumn colCreationDate;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
        /// <summary>
        /// An ImageList only stores images. It has no effect until a control refers to it, and then
        /// images are picked by index or key.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraGrid.Columns.GridColumn colRemark;
        private DevExpress.XtraGrid.Columns.GridColumn colCustomerName;
        private DevExpress.XtraGrid.Columns.GridColumn colAmount;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraEditors.PanelControl panelDetailPage;
        private DevExpress.XtraEditors.PanelControl panelControl6;
        /// <summary>
        /// A LookUpEdit stores the key of the chosen row in EditValue and shows a display member.
        /// Reading its Text gives the shown caption, not the stored key.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit txtCreatedBy;
        private DevExpress.XtraEditors.LookUpEdit txtAppUser;
        private DevExpress.XtraEditors.LookUpEdit txtSalesman;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit11;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit12;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Qty;
        /// <summary>
        /// An XtraTabControl shows one XtraTabPage at a time. Controls on hidden pages still exist
        /// and keep their values.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        /// <summary>
        /// txtIsAddStock and txtIsGoodsOrMaterial are TextEdit controls, so any value they hold is
        /// read back as text, not as a Boolean.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtIsAddStock;
        /// <summary>
        /// A user control from Library.UserControls. As a child control it is disposed together
        /// with the form.
        /// </summary>
        private Library.UserControls.ucAttachment ucAttachment1;
        /// <summary>
        /// A grid lookup repository item shows its dropdown through its own grid view.
        /// repositoryItemCustomGridLookUpEdit1View and customGridView1 are the view types that pair
        /// with the two lookup items declared here.
        /// </summary>
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditGoodsID;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView repositoryItemCustomGridLookUpEdit1View;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditColor;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        /// <summary>
        /// gvReceiveNote is a standard DevExpress GridView, while gcReceiveNote is a
        /// CustomGridControl. Code that casts this grid's view to CustomGridView would fail if the
        /// two are paired.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gvReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Queue1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ReceiveUser;
        /// <summary>
        /// Despite its name, CustomGridLookUpEditColor2 is a plain RepositoryItemLookUpEdit, not
        /// the custom grid lookup type used by CustomGridLookUpEditColor. It has the ordinary
        /// lookup API.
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
        /// <summary>
        /// A RepositoryItemComboBox accepts free text as well as list items unless input is
        /// restricted. A column using it can receive values that are not in its list.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit26;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit27;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit4;
        private GridLookUpEdit_MultiAutoSearch.CustomGridControl gcReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Amount1;
        private DevExpress.XtraGrid.Columns.GridColumn colContractID;
        private DevExpress.XtraEditors.LabelControl labelControl30;
        private DevExpress.XtraEditors.TextEdit txtIsGoodsOrMaterial;
        /// <summary>
        /// CheckEdit holds a Boolean in Checked, while EditValue may hold another type, depending
        /// on how ValueChecked and ValueUnchecked are set. Code should read the property that
        /// matches the stored type.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit TxtIsExtractPartName;
        private DevExpress.XtraEditors.CheckEdit TxtIsExtractPartStandard;
        private DevExpress.XtraEditors.CheckEdit TxtIsComputePartStandard;
        /// <summary>
        /// TxtRate1, TxtRate2 and the three unit lookups store keys in EditValue. An empty
        /// selection gives null, which must be handled before conversion.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit TxtRate1;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        /// <summary>
        /// The loss, price, limit and cost fields are TextEdit controls, so numeric use needs
        /// parsing. Without a parse guard, an empty box or non-numeric text throws on conversion.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit TxtLoss;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.TextEdit TxtLoss2;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.TextEdit TxtLoss1;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LookUpEdit TxtRate2;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LookUpEdit TxtUnit2;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LookUpEdit TxtUnit1;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LookUpEdit TxtUnit;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LookUpEdit txtType;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.TextEdit TxtStandard;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.TextEdit txtBarcode;
        private DevExpress.XtraEditors.TextEdit txtPcode;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        private DevExpress.XtraEditors.TextEdit txtPname;
        private DevExpress.XtraEditors.LabelControl labelControl26;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private DevExpress.XtraEditors.TextEdit txtPrice;
        private DevExpress.XtraEditors.TextEdit txtSupplier;
        private DevExpress.XtraEditors.LabelControl labelControl28;
        /// <summary>
        /// gridColumn1 to gridColumn16 have generic names, so the bound field of each column is
        /// given by its FieldName, not by the field name here.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraEditors.TextEdit txtColorID;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
        /// <summary>
        /// txtLowerLimit and txtUpperLimit are separate text boxes; nothing in these declarations
        /// keeps the lower value from exceeding the upper.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtLowerLimit;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.TextEdit txtUpperLimit;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.TextEdit txtCostPrice;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraEditors.TextEdit txtMnemonicCode;
        private DevExpress.XtraEditors.LabelControl labelControl33;
        private DevExpress.XtraEditors.TextEdit txtPlaceOrigin;
        private DevExpress.XtraEditors.LabelControl labelControl32;
        private DevExpress.XtraEditors.LookUpEdit txtBrand;
        private DevExpress.XtraEditors.LabelControl labelControl31;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn16;
        /// <summary>
        /// txtLastUpdatedBy is a TextEdit, while txtCreatedBy is a LookUpEdit, so the two user
        /// fields are read differently: one as text, one as a key.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtLastUpdatedBy;
        private DevExpress.XtraEditors.LabelControl labelControl35;
        private DevExpress.XtraEditors.LabelControl labelControl34;
        private DevExpress.XtraEditors.DateEdit txtLastUpdateDate;
        private DevExpress.XtraEditors.LabelControl labelControl36;
        /// <summary>
        /// Standalone editors of the custom grid lookup type, used directly on the form rather than
        /// as templates for grid cells. Their selected key is read from EditValue like other lookup
        /// editors.
        /// </summary>
        private GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtSeason;
        private DevExpress.XtraEditors.LabelControl labelControl38;
        private GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtSizeGroup;

		#endregion
	}
}
