/*
 * A query form that loads report rows into a pivot grid and lets the user rearrange, print and
 * subtotal them. The data comes from dalReport.ReportSearch, keyed by the form's title, the search
 * box text and a creation-date range. On load, the saved pivot layout is restored from an XML file
 * named after the title. On closing, the layout is written back to that file, so field
 * arrangements persist between sessions. The export button reruns the query, and the print button
 * previews the grid.
 */
namespace FormModule
{
    using Common;
    using Core;
    using Core.Interfaces;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraPivotGrid;
    using Library;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using Server.DataAccess;
    
    public class frmStockSaleReceiptReport : frmBaseBusinessFormForQuery
	{
		private PivotGridControl pivotGridControl1;
		private PanelControl panelControl3;
		private DateEdit txt_GoodsDateTo;
		private DateEdit txt_GoodsDateFrom;
		private LabelControl labelControl25;
		private SimpleButton btnEmpty;
		private SimpleButton btnQuery;
		private LabelControl labelControl26;
		private PictureBox pictureBox3;
        private TextEdit txt_Find;
		private LabelControl labelControl27;
		private PivotGridField pivotGridField1;
		private PivotGridField pivotGridField2;
		private PivotGridField pivotGridField3;
		private PivotGridField pivotGridField4;
		private PivotGridField pivotGridField5;
		private PivotGridField pivotGridField6;
		private PivotGridField pivotGridField7;
		private PivotGridField pivotGridField9;
		private PivotGridField pivotGridField11;
		private PivotGridField pivotGridField13;
		private PivotGridField pivotGridField14;
		private PivotGridField pivotGridField8;
		private PivotGridField pivotGridField10;
		private SimpleButton simpleButton1;
   

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the search panel docked at the top and the pivot grid filling the rest. Rows
        /// group by order, date, warehouses, goods type and goods details, and Qty is the only
        /// visible data field because Price and Amount start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStockSaleReceiptReport));
            this.pivotGridControl1 = new DevExpress.XtraPivotGrid.PivotGridControl();
            this.pivotGridField1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField2 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField3 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField4 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField5 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField6 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField7 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField9 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField11 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField13 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField14 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField8 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.pivotGridField10 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.txt_GoodsDateTo = new DevExpress.XtraEditors.DateEdit();
            this.txt_GoodsDateFrom = new DevExpress.XtraEditors.DateEdit();
            this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
            this.btnEmpty = new DevExpress.XtraEditors.SimpleButton();
            this.btnQuery = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.txt_Find = new DevExpress.XtraEditors.TextEdit();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.pnlSummary.SuspendLayout();
            ((ISupportInitialize) this.gcNavigator).BeginInit();
            this.gcNavigator.SuspendLayout();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            ((ISupportInitialize) this.pivotGridControl1).BeginInit();
            ((ISupportInitialize) this.panelControl3).BeginInit();
            this.panelControl3.SuspendLayout();
            ((ISupportInitialize) this.txt_GoodsDateTo.Properties.VistaTimeProperties).BeginInit();
            ((ISupportInitialize) this.txt_GoodsDateTo.Properties).BeginInit();
            ((ISupportInitialize) this.txt_GoodsDateFrom.Properties.VistaTimeProperties).BeginInit();
            ((ISupportInitialize) this.txt_GoodsDateFrom.Properties).BeginInit();
            ((ISupportInitialize) this.pictureBox3).BeginInit();
            ((ISupportInitialize) this.txt_Find.Properties).BeginInit();
            base.SuspendLayout();
            this.pnlSummary.Controls.Add(this.pivotGridControl1);
            this.pnlSummary.Controls.Add(this.panelControl3);
            this.pnlSummary.Location = new Point(0, 10);
            this.pnlSummary.Size = new Size(0x3aa, 0x263);
            this.gcNavigator.Size = new Size(0x3aa, 10);
            this.gcNavigator.Visible = false;
            this.pivotGridControl1.Cursor = Cursors.Default;
            this.pivotGridControl1.Dock = DockStyle.Fill;
            PivotGridField[] fields = new PivotGridField[] { this.pivotGridField1, this.pivotGridField2, this.pivotGridField3, this.pivotGridField4, this.pivotGridField5, this.pivotGridField6, this.pivotGridField7, this.pivotGridField9, this.pivotGridField11, this.pivotGridField13, this.pivotGridField14, this.pivotGridField8, this.pivotGridField10 };
            this.pivotGridControl1.Fields.AddRange(fields);
            this.pivotGridControl1.Location = new Point(0, 0x3e);
            this.pivotGridControl1.Name = "pivotGridControl1";
            this.pivotGridControl1.OptionsCustomization.AllowExpand = false;
            this.pivotGridControl1.OptionsData.AllowCrossGroupVariation = false;
            this.pivotGridControl1.OptionsDataField.Area = PivotDataArea.ColumnArea;
            this.pivotGridControl1.OptionsDataField.AreaIndex = 0;
            this.pivotGridControl1.OptionsPrint.MergeRowFieldValues = false;
            this.pivotGridControl1.OptionsPrint.PageSettings.Margins = new Margins(30, 30, 50, 50);
            this.pivotGridControl1.OptionsPrint.PrintFilterHeaders = DefaultBoolean.True;
            this.pivotGridControl1.OptionsPrint.PrintHorzLines = DefaultBoolean.True;
            this.pivotGridControl1.OptionsPrint.PrintRowHeaders = DefaultBoolean.True;
            this.pivotGridControl1.OptionsView.ShowGrandTotalsForSingleValues = true;
            this.pivotGridControl1.Size = new Size(0x3aa, 0x225);
            this.pivotGridControl1.TabIndex = 15;
            this.pivotGridField1.Area = PivotArea.RowArea;
            this.pivotGridField1.AreaIndex = 5;
            this.pivotGridField1.Caption = "商品编号";
            this.pivotGridField1.FieldName = "GoodsID";
            this.pivotGridField1.Name = "pivotGridField1";
            this.pivotGridField2.Area = PivotArea.RowArea;
            this.pivotGridField2.AreaIndex = 6;
            this.pivotGridField2.Caption = "品名";
            this.pivotGridField2.FieldName = "GoodsName";
            this.pivotGridField2.Name = "pivotGridField2";
            this.pivotGridField3.Area = PivotArea.RowArea;
            this.pivotGridField3.AreaIndex = 7;
            this.pivotGridField3.Caption = "规格";
            this.pivotGridField3.FieldName = "Standard";
            this.pivotGridField3.Name = "pivotGridField3";
            this.pivotGridField4.Area = PivotArea.RowArea;
            this.pivotGridField4.AreaIndex = 8;
            this.pivotGridField4.Caption = "颜色";
            this.pivotGridField4.FieldName = "ColorID";
            this.pivotGridField4.Name = "pivotGridField4";
            this.pivotGridField5.Area = PivotArea.DataArea;
            this.pivotGridField5.AreaIndex = 0;
            this.pivotGridField5.Caption = "数量";
            this.pivotGridField5.CellFormat.FormatType = FormatType.Numeric;
            this.pivotGridField5.FieldName = "Qty";
            this.pivotGridField5.Name = "pivotGridField5";
            this.pivotGridField6.Area = PivotArea.DataArea;
            this.pivotGridField6.AreaIndex = 1;
            this.pivotGridField6.Caption = "单价";
            this.pivotGridField6.FieldName = "Price";
            this.pivotGridField6.Name = "pivotGridField6";
            this.pivotGridField6.Visible = false;
            this.pivotGridField7.Area = PivotArea.DataArea;
            this.pivotGridField7.AreaIndex = 2;
            this.pivotGridField7.Caption = "金额";
            this.pivotGridField7.FieldName = "Amount";
            this.pivotGridField7.Name = "pivotGridField7";
            this.pivotGridField7.Visible = false;
            this.pivotGridField9.Area = PivotArea.RowArea;
            this.pivotGridField9.AreaIndex = 0;
            this.pivotGridField9.Caption = "单据编号";
            this.pivotGridField9.FieldName = "OrderID";
            this.pivotGridField9.Name = "pivotGridField9";
            this.pivotGridField11.Area = PivotArea.RowArea;
            this.pivotGridField11.AreaIndex = 3;
            this.pivotGridField11.Caption = "调入仓库";
            this.pivotGridField11.FieldName = "CustomerID";
            this.pivotGridField11.Name = "pivotGridField11";
            this.pivotGridField13.Area = PivotArea.RowArea;
            this.pivotGridField13.AreaIndex = 1;
            this.pivotGridField13.Caption = "单据日期";
            this.pivotGridField13.FieldName = "CreationDate";
            this.pivotGridField13.Name = "pivotGridField13";
            this.pivotGridField14.AreaIndex = 0;
            this.pivotGridField14.Caption = "制单人";
            this.pivotGridField14.FieldName = "CreatedBy";
            this.pivotGridField14.Name = "pivotGridField14";
            this.pivotGridField8.Area = PivotArea.RowArea;
            this.pivotGridField8.AreaIndex = 2;
            this.pivotGridField8.Caption = "调出仓库";
            this.pivotGridField8.FieldName = "WarehouseID";
            this.pivotGridField8.Name = "pivotGridField8";
            this.pivotGridField10.Area = PivotArea.RowArea;
            this.pivotGridField10.AreaIndex = 4;
            this.pivotGridField10.Caption = "商品类别";
            this.pivotGridField10.FieldName = "type";
            this.pivotGridField10.Name = "pivotGridField10";
            this.panelControl3.Controls.Add(this.simpleButton1);
            this.panelControl3.Controls.Add(this.txt_GoodsDateTo);
            this.panelControl3.Controls.Add(this.txt_GoodsDateFrom);
            this.panelControl3.Controls.Add(this.labelControl25);
            this.panelControl3.Controls.Add(this.btnEmpty);
            this.panelControl3.Controls.Add(this.btnQuery);
            this.panelControl3.Controls.Add(this.labelControl26);
            this.panelControl3.Controls.Add(this.pictureBox3);
            this.panelControl3.Controls.Add(this.txt_Find);
            this.panelControl3.Controls.Add(this.labelControl27);
            this.panelControl3.Dock = DockStyle.Top;
            this.panelControl3.Location = new Point(0, 0);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new Size(0x3aa, 0x3e);
            this.panelControl3.TabIndex = 14;
            this.simpleButton1.Location = new Point(0x2b2, 2);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new Size(0x49, 0x2a);
            this.simpleButton1.TabIndex = 0x21;
            this.simpleButton1.Text = "不显示小计";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click_1);
            this.txt_GoodsDateTo.EditValue = null;
            this.txt_GoodsDateTo.Location = new Point(0x8e, 0x21);
            this.txt_GoodsDateTo.Name = "txt_GoodsDateTo";
            this.txt_GoodsDateTo.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.txt_GoodsDateTo.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.txt_GoodsDateTo.Size = new Size(0x72, 0x15);
            this.txt_GoodsDateTo.TabIndex = 0x1f;
            this.txt_GoodsDateFrom.EditValue = null;
            this.txt_GoodsDateFrom.Location = new Point(0x8e, 6);
            this.txt_GoodsDateFrom.Name = "txt_GoodsDateFrom";
            this.txt_GoodsDateFrom.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.txt_GoodsDateFrom.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.txt_GoodsDateFrom.Size = new Size(0x72, 0x15);
            this.txt_GoodsDateFrom.TabIndex = 30;
            this.labelControl25.Location = new Point(0x70, 0x23);
            this.labelControl25.Name = "labelControl25";
            this.labelControl25.Size = new Size(0x18, 14);
            this.labelControl25.TabIndex = 0x19;
            this.labelControl25.Text = "至：";
            this.btnEmpty.Location = new Point(0x235, 2);
            this.btnEmpty.Name = "btnEmpty";
            this.btnEmpty.Size = new Size(0x4c, 0x29);
            this.btnEmpty.TabIndex = 0x15;
            this.btnEmpty.Text = "清空(&E)";
            this.btnQuery.Location = new Point(0x1e1, 2);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new Size(0x49, 0x2a);
            this.btnQuery.TabIndex = 20;
            this.btnQuery.Text = "查询(&S)";
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            this.labelControl26.Location = new Point(0x4b, 9);
            this.labelControl26.Name = "labelControl26";
            this.labelControl26.Size = new Size(60, 14);
            this.labelControl26.TabIndex = 0x18;
            this.labelControl26.Text = "制单日期：";
            this.pictureBox3.Image = (Image) resources.GetObject("pictureBox3.Image");
            this.pictureBox3.Location = new Point(5, 2);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(50, 50);
            this.pictureBox3.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 0x16;
            this.pictureBox3.TabStop = false;
            this.txt_Find.Location = new Point(0x16b, 5);
            this.txt_Find.Name = "txt_Find";
            this.txt_Find.Size = new Size(100, 0x15);
            this.txt_Find.TabIndex = 14;
            this.labelControl27.Location = new Point(0x117, 10);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new Size(0x54, 14);
            this.labelControl27.TabIndex = 0x10;
            this.labelControl27.Text = "输入查询内容：";
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.ClientSize = new Size(0x3aa, 0x26b);
            base.Name = "frmStockSaleReceiptReport";
            this.Text = "配货发货单明细表";
            base.Load += new System.EventHandler(this.frmReportStockDetail_Load);
            this.pnlSummary.ResumeLayout(false);
            ((ISupportInitialize) this.gcNavigator).EndInit();
            this.gcNavigator.ResumeLayout(false);
            this.gcNavigator.PerformLayout();
            ((ISupportInitialize) this.pictureBox1).EndInit();
            ((ISupportInitialize) this.pivotGridControl1).EndInit();
            ((ISupportInitialize) this.panelControl3).EndInit();
            this.panelControl3.ResumeLayout(false);
            this.panelControl3.PerformLayout();
            ((ISupportInitialize) this.txt_GoodsDateTo.Properties.VistaTimeProperties).EndInit();
            ((ISupportInitialize) this.txt_GoodsDateTo.Properties).EndInit();
            ((ISupportInitialize) this.txt_GoodsDateFrom.Properties.VistaTimeProperties).EndInit();
            ((ISupportInitialize) this.txt_GoodsDateFrom.Properties).EndInit();
            ((ISupportInitialize) this.pictureBox3).EndInit();
            ((ISupportInitialize) this.txt_Find.Properties).EndInit();
            base.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.ComponentModel.IContainer components = null;

        public frmStockSaleReceiptReport()
        {
            this.InitializeComponent();
        }

        private void frmReportStockDetail_Load(object sender, EventArgs e)
        {
            base.InitializeForm();
            // Querying is tied to the export permission, so a user without export rights cannot
            // fetch data at all.
            this.btnQuery.Enabled = base._buttons.GetButtonByName("btnExport").Enable;
            // The path is built from the title, e.g. StartupPath\Reports\配货发货单明细表.xml. If no file
            // exists yet, the designer layout stays in place.
            if (System.IO.File.Exists(Application.StartupPath + @"\Reports\" + this.Text + ".xml"))
                this.pivotGridControl1.RestoreLayoutFromXml(Application.StartupPath + @"\Reports\" + this.Text + ".xml");
            // Defaults the range to the twelve months ending now.
            this.txt_GoodsDateFrom.DateTime = System.DateTime.Now.AddMonths(-12);
            this.txt_GoodsDateTo.DateTime = System.DateTime.Now;
        }

        public override void DoExport(IButtonInfo button)
        {
            // Export just refills the grid.
            this.btnQuery_Click(this.btnQuery, null);
        }

        protected override void frmBaseBusinessFormForQuery_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Writes to the same path the load handler reads, overwriting any earlier layout.
            this.pivotGridControl1.SaveLayoutToXml(Application.StartupPath + @"\Reports\" + this.Text + ".xml");
        }
        private void btnQuery_Click(object sender, EventArgs e)
        {
            // The title selects the report, and the same search text fills four criteria slots
            // while four others stay empty.
            DataTable da = new dalReport(Loginer.CurrentUser).ReportSearch(this.Text.ToString(), "", "", "", "",this.txt_Find.Text.ToString(),this.txt_Find.Text.ToString(),this.txt_Find.Text.ToString(),this.txt_Find.Text.ToString(), this.txt_GoodsDateFrom.DateTime, this.txt_GoodsDateTo.DateTime);
            this.pivotGridControl1.DataSource = da;
        }

        public override void DoPrint(IButtonInfo button)
        {
            this.pivotGridControl1.ShowPrintPreview();
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
    
            if (this.simpleButton1.Text == "显示小计")
            {
                this.pivotGridControl1.OptionsView.ShowRowTotals = true;
                this.simpleButton1.Text = "不显示小计";
            }
            else
            {
                this.pivotGridControl1.OptionsView.ShowRowTotals = false;
                this.simpleButton1.Text = "显示小计";
            }
        }

        private void simpleButton1_Click_1(object sender, EventArgs e)
        {
            // The button caption doubles as the toggle state. It starts as "不显示小计", so the first
            // click takes the else branch, hides row totals and relabels the button "显示小计".
            if (this.simpleButton1.Text == "显示小计")
            {
                this.pivotGridControl1.OptionsView.ShowRowTotals = true;
                this.simpleButton1.Text = "不显示小计";
            }
            else
            {
                this.pivotGridControl1.OptionsView.ShowRowTotals = false;
                this.simpleButton1.Text = "显示小计";
            } 
        }
    }
}
