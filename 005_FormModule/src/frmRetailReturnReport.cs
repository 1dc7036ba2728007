/*
 * A pivot-grid report of retail return lines, filled by a report query filtered by one search text
 * and a date range. On load it restores the grid layout from an XML file named after the window
 * caption, if one exists, and sets the date range to the last twelve months. On closing it saves
 * the layout back to that same path. The base form's export action reruns the query, and its print
 * action previews the grid.
 */
namespace FormModule
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraPivotGrid;
    using Library;
    using Server.DataAccess;
    using System;
    using System.Data;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using Common;
    using System.ComponentModel;
    using System.Drawing;
    using Core.Interfaces;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using System.Drawing.Printing;

    //零售退货单明细表
    public class frmRetailReturnReport : frmBaseBusinessFormForQuery
    {
        /// <summary>
        /// Rows nest by OrderID, CreationDate, CustomerID, type, then the goods columns, following
        /// their AreaIndex values; Qty, Price and Amount run across the columns because the data
        /// field area is ColumnArea.
        /// </summary>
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
        /// <summary>
        /// Its caption doubles as the subtotal toggle state and starts as "不显示小计", matching
        /// subtotals being shown.
        /// </summary>
        private SimpleButton simpleButton1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pivotGridControl1 = new PivotGridControl();
            this.pivotGridField1 = new PivotGridField();
            this.pivotGridField2 = new PivotGridField();
            this.pivotGridField3 = new PivotGridField();
            this.pivotGridField4 = new PivotGridField();
            this.pivotGridField5 = new PivotGridField();
            this.pivotGridField6 = new PivotGridField();
            this.pivotGridField7 = new PivotGridField();
            this.pivotGridField9 = new PivotGridField();
            this.pivotGridField11 = new PivotGridField();
            this.pivotGridField13 = new PivotGridField();
            this.pivotGridField14 = new PivotGridField();
            this.pivotGridField8 = new PivotGridField();
            this.panelControl3 = new PanelControl();
            this.simpleButton1 = new SimpleButton();
            this.txt_GoodsDateTo = new DateEdit();
            this.txt_GoodsDateFrom = new DateEdit();
            this.labelControl25 = new LabelControl();
            this.btnEmpty = new SimpleButton();
            this.btnQuery = new SimpleButton();
            this.labelControl26 = new LabelControl();
            this.pictureBox3 = new PictureBox();
            this.txt_Find = new TextEdit();
            this.labelControl27 = new LabelControl();
            this.pnlSummary.SuspendLayout();
            ((ISupportInitialize)(this.gcNavigator)).BeginInit();
            this.gcNavigator.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.pivotGridControl1)).BeginInit();
            ((ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((ISupportInitialize)(this.txt_GoodsDateTo.Properties.VistaTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.txt_GoodsDateTo.Properties)).BeginInit();
            ((ISupportInitialize)(this.txt_GoodsDateFrom.Properties.VistaTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.txt_GoodsDateFrom.Properties)).BeginInit();
            ((ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((ISupportInitialize)(this.txt_Find.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlSummary
            // 
            this.pnlSummary.Controls.Add(this.pivotGridControl1);
            this.pnlSummary.Controls.Add(this.panelControl3);
            this.pnlSummary.Location = new Point(0, 10);
            this.pnlSummary.Size = new Size(938, 611);
            // 
            // gcNavigator
            // 
            this.gcNavigator.Size = new Size(938, 10);
            this.gcNavigator.Visible = false;
            // 
            // pivotGridControl1
            // 
            this.pivotGridControl1.Cursor = Cursors.Default;
            this.pivotGridControl1.Dock = DockStyle.Fill;
            this.pivotGridControl1.Fields.AddRange(new PivotGridField[] {
            this.pivotGridField1,
            this.pivotGridField2,
            this.pivotGridField3,
            this.pivotGridField4,
            this.pivotGridField5,
            this.pivotGridField6,
            this.pivotGridField7,
            this.pivotGridField9,
            this.pivotGridField11,
            this.pivotGridField13,
            this.pivotGridField14,
            this.pivotGridField8});
            this.pivotGridControl1.Location = new Point(0, 62);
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
            this.pivotGridControl1.Size = new Size(938, 549);
            this.pivotGridControl1.TabIndex = 15;
            // 
            // pivotGridField1
            // 
            this.pivotGridField1.Area = PivotArea.RowArea;
            this.pivotGridField1.AreaIndex = 4;
            this.pivotGridField1.Caption = "商品编号";
            this.pivotGridField1.FieldName = "GoodsID";
            this.pivotGridField1.Name = "pivotGridField1";
            // 
            // pivotGridField2
            // 
            this.pivotGridField2.Area = PivotArea.RowArea;
            this.pivotGridField2.AreaIndex = 5;
            this.pivotGridField2.Caption = "品名";
            this.pivotGridField2.FieldName = "GoodsName";
            this.pivotGridField2.Name = "pivotGridField2";
            // 
            // pivotGridField3
            // 
            this.pivotGridField3.Area = PivotArea.RowArea;
            this.pivotGridField3.AreaIndex = 6;
            this.pivotGridField3.Caption = "规格";
            this.pivotGridField3.FieldName = "Standard";
            this.pivotGridField3.Name = "pivotGridField3";
            // 
            // pivotGridField4
            // 
            this.pivotGridField4.Area = PivotArea.RowArea;
            this.pivotGridField4.AreaIndex = 7;
            this.pivotGridField4.Caption = "颜色";
            this.pivotGridField4.FieldName = "ColorID";
            this.pivotGridField4.Name = "pivotGridField4";
            // 
            // pivotGridField5
            // 
            this.pivotGridField5.Area = PivotArea.DataArea;
            this.pivotGridField5.AreaIndex = 0;
            this.pivotGridField5.Caption = "数量";
            this.pivotGridField5.CellFormat.FormatType = FormatType.Numeric;
            this.pivotGridField5.FieldName = "Qty";
            this.pivotGridField5.Name = "pivotGridField5";
            // 
            // pivotGridField6
            // 
            this.pivotGridField6.Area = PivotArea.DataArea;
            this.pivotGridField6.AreaIndex = 1;
            this.pivotGridField6.Caption = "单价";
            this.pivotGridField6.CellFormat.FormatType = FormatType.Numeric;
            this.pivotGridField6.FieldName = "Price";
            this.pivotGridField6.Name = "pivotGridField6";
            // 
            // pivotGridField7
            // 
            this.pivotGridField7.Area = PivotArea.DataArea;
            this.pivotGridField7.AreaIndex = 2;
            this.pivotGridField7.Caption = "金额";
            this.pivotGridField7.CellFormat.FormatType = FormatType.Numeric;
            this.pivotGridField7.FieldName = "Amount";
            this.pivotGridField7.Name = "pivotGridField7";
            // 
            // pivotGridField9
            // 
            this.pivotGridField9.Area = PivotArea.RowArea;
            this.pivotGridField9.AreaIndex = 0;
            this.pivotGridField9.Caption = "单据编号";
            this.pivotGridField9.FieldName = "OrderID";
            this.pivotGridField9.Name = "pivotGridField9";
            // 
            // pivotGridField11
            // 
            this.pivotGridField11.Area = PivotArea.RowArea;
            this.pivotGridField11.AreaIndex = 2;
            this.pivotGridField11.Caption = "往来单位";
            this.pivotGridField11.FieldName = "CustomerID";
            this.pivotGridField11.Name = "pivotGridField11";
            // 
            // pivotGridField13
            // 
            this.pivotGridField13.Area = PivotArea.RowArea;
            this.pivotGridField13.AreaIndex = 1;
            this.pivotGridField13.Caption = "单据日期";
            this.pivotGridField13.FieldName = "CreationDate";
            this.pivotGridField13.Name = "pivotGridField13";
            // 
            // pivotGridField14
            // 
            this.pivotGridField14.AreaIndex = 0;
            this.pivotGridField14.Caption = "制单人";
            this.pivotGridField14.FieldName = "CreatedBy";
            this.pivotGridField14.Name = "pivotGridField14";
            // 
            // pivotGridField8
            // 
            this.pivotGridField8.Area = PivotArea.RowArea;
            this.pivotGridField8.AreaIndex = 3;
            this.pivotGridField8.Caption = "商品类别";
            this.pivotGridField8.FieldName = "type";
            this.pivotGridField8.Name = "pivotGridField8";
            // 
            // panelControl3
            // 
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
            this.panelControl3.Size = new Size(938, 62);
            this.panelControl3.TabIndex = 14;
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new Point(692, 2);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new Size(73, 42);
            this.simpleButton1.TabIndex = 33;
            this.simpleButton1.Text = "不显示小计";
            this.simpleButton1.Click += new EventHandler(this.simpleButton1_Click_1);
            // 
            // txt_GoodsDateTo
            // 
            this.txt_GoodsDateTo.EditValue = null;
            this.txt_GoodsDateTo.Location = new Point(142, 33);
            this.txt_GoodsDateTo.Name = "txt_GoodsDateTo";
            this.txt_GoodsDateTo.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.txt_GoodsDateTo.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.txt_GoodsDateTo.Size = new Size(114, 21);
            this.txt_GoodsDateTo.TabIndex = 31;
            // 
            // txt_GoodsDateFrom
            // 
            this.txt_GoodsDateFrom.EditValue = null;
            this.txt_GoodsDateFrom.Location = new Point(142, 6);
            this.txt_GoodsDateFrom.Name = "txt_GoodsDateFrom";
            this.txt_GoodsDateFrom.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.txt_GoodsDateFrom.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.txt_GoodsDateFrom.Size = new Size(114, 21);
            this.txt_GoodsDateFrom.TabIndex = 30;
            // 
            // labelControl25
            // 
            this.labelControl25.Location = new Point(112, 35);
            this.labelControl25.Name = "labelControl25";
            this.labelControl25.Size = new Size(24, 14);
            this.labelControl25.TabIndex = 25;
            this.labelControl25.Text = "至：";
            // 
            // btnEmpty
            // 
            this.btnEmpty.Location = new Point(565, 2);
            this.btnEmpty.Name = "btnEmpty";
            this.btnEmpty.Size = new Size(76, 41);
            this.btnEmpty.TabIndex = 21;
            this.btnEmpty.Text = "清空(&E)";
            // 
            // btnQuery
            // 
            this.btnQuery.Location = new Point(481, 2);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new Size(73, 42);
            this.btnQuery.TabIndex = 20;
            this.btnQuery.Text = "查询(&S)";
            this.btnQuery.Click += new EventHandler(this.btnQuery_Click);
            // 
            // labelControl26
            // 
            this.labelControl26.Location = new Point(75, 9);
            this.labelControl26.Name = "labelControl26";
            this.labelControl26.Size = new Size(60, 14);
            this.labelControl26.TabIndex = 24;
            this.labelControl26.Text = "建档日期：";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Location = new Point(5, 2);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(50, 50);
            this.pictureBox3.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 22;
            this.pictureBox3.TabStop = false;
            // 
            // txt_Find
            // 
            this.txt_Find.Location = new Point(363, 5);
            this.txt_Find.Name = "txt_Find";
            this.txt_Find.Size = new Size(100, 21);
            this.txt_Find.TabIndex = 14;
            // 
            // labelControl27
            // 
            this.labelControl27.Location = new Point(279, 10);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new Size(84, 14);
            this.labelControl27.TabIndex = 16;
            this.labelControl27.Text = "输入查询内容：";
            // 
            // frmRetailReturnReport
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.ClientSize = new Size(938, 621);
            this.Name = "frmRetailReturnReport";
            this.Text = "零售退货单明细表";
            this.Load += new EventHandler(this.frmReportStockDetail_Load);
            this.pnlSummary.ResumeLayout(false);
            ((ISupportInitialize)(this.gcNavigator)).EndInit();
            this.gcNavigator.ResumeLayout(false);
            this.gcNavigator.PerformLayout();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.pivotGridControl1)).EndInit();
            ((ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            this.panelControl3.PerformLayout();
            ((ISupportInitialize)(this.txt_GoodsDateTo.Properties.VistaTimeProperties)).EndInit();
            ((ISupportInitialize)(this.txt_GoodsDateTo.Properties)).EndInit();
            ((ISupportInitialize)(this.txt_GoodsDateFrom.Properties.VistaTimeProperties)).EndInit();
            ((ISupportInitialize)(this.txt_GoodsDateFrom.Properties)).EndInit();
            ((ISupportInitialize)(this.pictureBox3)).EndInit();
            ((ISupportInitialize)(this.txt_Find.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components = null;
        public frmRetailReturnReport()
        {
            this.InitializeComponent();
        }

        private void frmReportStockDetail_Load(object sender, EventArgs e)
        {
            this.InitializeForm();
            // The query button follows the Enable flag of the base form's "btnExport" button, so a
            // user who cannot export cannot query either.
            btnQuery.Enabled = this._buttons.GetButtonByName("btnExport").Enable;
            // The layout path depends on the caption, so changing Text moves where layouts are
            // read and saved.
            if (System.IO.File.Exists(Application.StartupPath + "\\Reports\\" + this.Text + ".xml"))
                pivotGridControl1.RestoreLayoutFromXml(Application.StartupPath + "\\Reports\\" + this.Text + ".xml");
            //控件绑定信息
            this.txt_GoodsDateFrom.DateTime = DateTime.Now.AddMonths(-12);
            this.txt_GoodsDateTo.DateTime = DateTime.Now;
        }

        public override void DoExport(IButtonInfo button)
        {
            // Export runs the same query as clicking the query button, passing a null EventArgs.
            btnQuery_Click(btnQuery, null);
        }
        protected override void frmBaseBusinessFormForQuery_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saving on close lets the next load restore field positions and sizes.
            pivotGridControl1.SaveLayoutToXml(Application.StartupPath + "\\Reports\\" + this.Text + ".xml");
        }
        private void btnQuery_Click(object sender, EventArgs e)
        {
            dalReport report = new dalReport(Loginer.CurrentUser);
            // The caption selects the report, and the single search text fills four filter slots.
            DataTable dt = report.ReportSearch(this.Text.ToString(), "", "", "", "", this.txt_Find.Text.ToString(), this.txt_Find.Text.ToString(), this.txt_Find.Text.ToString(), this.txt_Find.Text.ToString(), this.txt_GoodsDateFrom.DateTime, this.txt_GoodsDateTo.DateTime);
            pivotGridControl1.DataSource = dt;
        }
        public override void DoPrint(IButtonInfo button)
        {
            this.pivotGridControl1.ShowPrintPreview();
        }
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            if (simpleButton1.Text == "显示小计")
            {
                pivotGridControl1.OptionsView.ShowRowTotals = true;
                simpleButton1.Text = "不显示小计";
            }
            else
            {
                pivotGridControl1.OptionsView.ShowRowTotals = false;
                simpleButton1.Text = "显示小计";
            }
        }

        /// <summary>
        /// The caption comparison picks the branch: from the initial "不显示小计" a click hides row
        /// totals and switches the caption to "显示小计", and the next click shows them again.
        /// </summary>
        private void simpleButton1_Click_1(object sender, EventArgs e)
        {
            if (simpleButton1.Text == "显示小计")
            {
                pivotGridControl1.OptionsView.ShowRowTotals = true;
                simpleButton1.Text = "不显示小计";
            }
            else
            {
                pivotGridControl1.OptionsView.ShowRowTotals = false;
                simpleButton1.Text = "显示小计";
            }
        }


    }
}
