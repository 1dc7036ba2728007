/*
 * A pivot report form whose derived classes add fields in their constructors. On load it prepares
 * the base form and restores a layout saved under Reports by the form's Text. It then sets the
 * date range to the last twelve months. The query button and the export action both load
 * ReportSearch's table for Text into the pivot, and closing saves the layout back to the same
 * file.
 */
namespace FormModule
{
    using Common;
    using Core.Interfaces;
    using DevExpress.Utils;
    using DevExpress.XtraPivotGrid;
    using Library;
    using Server.DataAccess;
    using System;
    using System.Data;
    using System.Windows.Forms;

    /// <summary>
    /// Base of the four stock reports: the pivot grid of the report lines that ReportSearch gives
    /// for the form's caption. Each report names its fields.
    /// </summary>
    public partial class frmStockReport : frmBaseBusinessFormForQuery
    {
        public frmStockReport()
        {
            // This runs before a derived constructor, so pivotGridControl1 exists by the time that
            // constructor calls AddField.
            this.InitializeComponent();
        }

        /// <summary>
        /// Adds a field after the others of its area; the data fields show numbers.
        /// </summary>
        protected void AddField(PivotArea area, string caption, string fieldName)
        {
            PivotGridField field = new PivotGridField { Area = area, Caption = caption, FieldName = fieldName, Name = fieldName };
            // AreaIndex is the count of fields already in that area; for example, a third RowArea
            // field gets index 2.
            field.AreaIndex = this.pivotGridControl1.Fields.FindAll(f => f.Area == area).Count;
            if (area == PivotArea.DataArea) field.CellFormat.FormatType = FormatType.Numeric;
            this.pivotGridControl1.Fields.Add(field);
        }

        private void frmReportStockDetail_Load(object sender, EventArgs e)
        {
            base.InitializeForm();
            // The query button is enabled only when the btnExport button's Enable is true.
            this.btnQuery.Enabled = base._buttons.GetButtonByName("btnExport").Enable;
            // A layout found at StartupPath\Reports\<Text>.xml replaces the field order set by the
            // constructor.
            if (System.IO.File.Exists(Application.StartupPath + @"\Reports\" + this.Text + ".xml"))
                this.pivotGridControl1.RestoreLayoutFromXml(Application.StartupPath + @"\Reports\" + this.Text + ".xml");
            this.txt_GoodsDateFrom.DateTime = DateTime.Now.AddMonths(-12);
            this.txt_GoodsDateTo.DateTime = DateTime.Now;
        }

        public override void DoExport(IButtonInfo button)
        {
            // Export runs the same query as btnQuery, with btnQuery as sender and null event args.
            this.btnQuery_Click(this.btnQuery, null);
        }

        protected override void frmBaseBusinessFormForQuery_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.pivotGridControl1.SaveLayoutToXml(Application.StartupPath + @"\Reports\" + this.Text + ".xml");
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            // Each query uses a new dalReport for the current user. The txt_Find text fills four
            // parameters, four others are empty, and the result replaces the pivot's data.
            DataTable da = new dalReport(Loginer.CurrentUser).ReportSearch(this.Text, "", "", "", "", this.txt_Find.Text, this.txt_Find.Text, this.txt_Find.Text, this.txt_Find.Text, this.txt_GoodsDateFrom.DateTime, this.txt_GoodsDateTo.DateTime);
            this.pivotGridControl1.DataSource = da;
        }

        public override void DoPrint(IButtonInfo button)
        {
            this.pivotGridControl1.ShowPrintPreview();
        }
    }
}
