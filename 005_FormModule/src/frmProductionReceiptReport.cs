/*
 * Queries a report table and shows it in a pivot grid. On load, the form restores a saved grid
 * layout and sets a default date range. Running the query, from its button or from the base form's
 * export action, fetches a DataTable and binds it to the grid. On closing, the form writes the
 * layout back to the same file, so field changes carry over between sessions. A caption-driven
 * button switches row subtotals on and off.
 */
namespace FormModule
{
    using Common;
    using Core;
    using Core.Interfaces;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraPivotGrid;
    using Library;
    using Server.DataAccess;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmProductionReceiptReport : frmBaseBusinessFormForQuery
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
        private SimpleButton simpleButton1;
        private PivotGridField pivotGridField10;
        private PivotGridField pivotGridField12;
        private System.ComponentModel.IContainer components = null;

        public frmProductionReceiptReport()
        {
            this.InitializeComponent();
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            // Passes the form title first, then four empty strings, then the search box text in
            // four slots, then the date range. The returned table replaces the grid source, and
            // each pivot field binds by FieldName (for example GoodsID or Qty).
            DataTable dt = new dalReport(Loginer.CurrentUser).ReportSearch(base.Text.ToString(), "", "", "", "", this.txt_Find.Text.ToString(), this.txt_Find.Text.ToString(), this.txt_Find.Text.ToString(), this.txt_Find.Text.ToString(), this.txt_GoodsDateFrom.DateTime, this.txt_GoodsDateTo.DateTime);
            this.pivotGridControl1.DataSource = dt;
        }

        private void frmReportStockDetail_Load(object sender, EventArgs e)
        {
            this.InitializeForm();
            // The query button takes the Enable flag of the base form's btnExport entry, so it
            // stays disabled whenever that button is.
            this.btnQuery.Enabled = base._buttons.GetButtonByName("btnExport").Enable;
            // The layout path is the startup folder plus Reports, the form title and ".xml".
            // Closing writes to the same path. If the file is absent, the designer layout stays.
            if (System.IO.File.Exists(Application.StartupPath + @"\Reports\" + this.Text + ".xml"))
                this.pivotGridControl1.RestoreLayoutFromXml(Application.StartupPath + @"\Reports\" + this.Text + ".xml");
            // The default range runs from the same moment twelve months back to now, time of day
            // included.
            this.txt_GoodsDateFrom.DateTime = DateTime.Now.AddMonths(-12);
            this.txt_GoodsDateTo.DateTime = DateTime.Now;
        }

        public override void DoExport(IButtonInfo button)
        {
            // Export reruns the query and rebinds the grid. The null EventArgs is harmless because
            // the handler never reads it.
            this.btnQuery_Click(this.btnQuery, null);
        }

        public override void DoPrint(IButtonInfo button)
        {
            this.pivotGridControl1.ShowPrintPreview();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProductionReceiptReport));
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
            this.pivotGridField12 = new DevExpress.XtraPivotGrid.PivotGridField();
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
            ((System.ComponentModel.ISupportInitialize)(this.gcNavigator)).BeginInit();
            this.gcNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pivotGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txt_GoodsDateTo.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_GoodsDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_GoodsDateFrom.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_GoodsDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_Find.Properties)).BeginInit();
            base.SuspendLayout();
            // 
            // pnlSummary
            // 
            this.pnlSummary.Controls.Add(this.pivotGridControl1);
            this.pnlSummary.Controls.Add(this.panelControl3);
            this.pnlSummary.Location = new System.Drawing.Point(0, 10);
            this.pnlSummary.Size = new System.Drawing.Size(938, 611);
            // 
            // gcNavigator
            // 
            this.gcNavigator.Size = new System.Drawing.Size(938, 10);
            this.gcNavigator.Visible = false;
            // 
            // pivotGridControl1
            // 
            this.pivotGridControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.pivotGridControl1.Dock = DockStyle.Fill;
            this.pivotGridControl1.Fields.AddRange(new PivotGridField[] { this.pivotGridField1, this.pivotGridField2, this.pivotGridField3, this.pivotGridField4, this.pivotGridField5, this.pivotGridField6, this.pivotGridField7, this.pivotGridField9, this.pivotGridField11, this.pivotGridField13, this.pivotGridField14, this.pivotGridField8, this.pivotGridField10, this.pivotGridField12 });
            this.pivotGridControl1.Location = new System.Drawing.Point(0, 62);
            this.pivotGridControl1.Name = "pivotGridControl1";
            this.pivotGridControl1.OptionsCustomization.AllowExpand = false;
            this.pivotGridControl1.OptionsData.AllowCrossGroupVariation = false;
            this.pivotGridControl1.OptionsDataField.Area = PivotDataArea.ColumnArea;
            this.pivotGridControl1.OptionsDataField.AreaIndex = 0;
            this.pivotGridControl1.OptionsPrint.MergeRowFieldValues = false;
            this.pivotGridControl1.OptionsPrint.PageSettings.Margins = new System.Drawing.Printing.Margins(30, 30, 50, 50);
            this.pivotGridControl1.OptionsPrint.PrintFilterHeaders = DefaultBoolean.True;
            this.pivotGridControl1.OptionsPrint.PrintHorzLines = DefaultBoolean.True;
            this.pivotGridControl1.OptionsPrint.PrintRowHeaders = DefaultBoolean.True;
            this.pivotGridControl1.OptionsView.ShowGrandTotalsForSingleValues = true;
            this.pivotGridControl1.Size = new System.Drawing.Size(938, 549);
            this.pivotGridControl1.TabIndex = 15;
            // 
            // pivotGridField1
            // 
            this.pivotGridField1.Area = PivotArea.RowArea;
            this.pivotGridField1.AreaIndex = 4;
            this.pivotGridField1.Caption = "产品编号";
            this.pivotGridField1.FieldName = "GoodsID";
            this.pivotGridField1.Name = "pivotGridField1";
            // 
            // pivotGridField2
            // 
            this.pivotGridField2.Area = PivotArea.RowArea;
            this.pivotGridField2.AreaIndex = 5;
            this.pivotGridField2.Caption = "产品名称";
            this.pivotGridField2.FieldName = "GoodsName";
            this.pivotGridField2.Name = "pivotGridField2";
            // 
            // pivotGridField3
            // 
            this.pivotGridField3.Area = PivotArea.RowArea;
            this.pivotGridField3.AreaIndex = 6;
            this.pivotGridField3.Caption = "产品规格";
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
            this.pivotGridField11.Caption = "供应商名称";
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
            this.pivotGridField8.Caption = "产品类别";
            this.pivotGridField8.FieldName = "type";
            this.pivotGridField8.Name = "pivotGridField8";
            // 
            // pivotGridField10
            // 
            this.pivotGridField10.Area = PivotArea.RowArea;
            this.pivotGridField10.AreaIndex = 8;
            this.pivotGridField10.Caption = "合同号";
            this.pivotGridField10.FieldName = "ContractID";
            this.pivotGridField10.Name = "pivotGridField10";
            // 
            // pivotGridField12
            // 
            this.pivotGridField12.Area = PivotArea.RowArea;
            this.pivotGridField12.AreaIndex = 9;
            this.pivotGridField12.Caption = "部门";
            this.pivotGridField12.FieldName = "WarehouseID";
            this.pivotGridField12.Name = "pivotGridField12";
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
            this.panelControl3.Location = new System.Drawing.Point(0, 0);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(938, 62);
            this.panelControl3.TabIndex = 14;
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(690, 2);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(73, 42);
            this.simpleButton1.TabIndex = 33;
            this.simpleButton1.Text = "不显示小计";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click_1);
            // 
            // txt_GoodsDateTo
            // 
            this.txt_GoodsDateTo.EditValue = null;
            this.txt_GoodsDateTo.Location = new System.Drawing.Point(142, 33);
            this.txt_GoodsDateTo.Name = "txt_GoodsDateTo";
            this.txt_GoodsDateTo.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.txt_GoodsDateTo.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.txt_GoodsDateTo.Size = new System.Drawing.Size(114, 21);
            this.txt_GoodsDateTo.TabIndex = 31;
            // 
            // txt_GoodsDateFrom
            // 
            this.txt_GoodsDateFrom.EditValue = null;
            this.txt_GoodsDateFrom.Location = new System.Drawing.Point(142, 6);
            this.txt_GoodsDateFrom.Name = "txt_GoodsDateFrom";
            this.txt_GoodsDateFrom.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.txt_GoodsDateFrom.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.txt_GoodsDateFrom.Size = new System.Drawing.Size(114, 21);
            this.txt_GoodsDateFrom.TabIndex = 30;
            // 
            // labelControl25
            // 
            this.labelControl25.Location = new System.Drawing.Point(112, 35);
            this.labelControl25.Name = "labelControl25";
            this.labelControl25.Size = new System.Drawing.Size(24, 14);
            this.labelControl25.TabIndex = 25;
            this.labelControl25.Text = "至：";
            // 
            // btnEmpty
            // 
            this.btnEmpty.Location = new System.Drawing.Point(565, 2);
            this.btnEmpty.Name = "btnEmpty";
            this.btnEmpty.Size = new System.Drawing.Size(76, 41);
            this.btnEmpty.TabIndex = 21;
            this.btnEmpty.Text = "清空(&E)";
            // 
            // btnQuery
            // 
            this.btnQuery.Location = new System.Drawing.Point(481, 2);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(73, 42);
            this.btnQuery.TabIndex = 20;
            this.btnQuery.Text = "查询(&S)";
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // labelControl26
            // 
            this.labelControl26.Location = new System.Drawing.Point(75, 9);
            this.labelControl26.Name = "labelControl26";
            this.labelControl26.Size = new System.Drawing.Size(60, 14);
            this.labelControl26.TabIndex = 24;
            this.labelControl26.Text = "制单日期：";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(5, 2);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(50, 50);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 22;
            this.pictureBox3.TabStop = false;
            // 
            // txt_Find
            // 
            this.txt_Find.Location = new System.Drawing.Point(363, 5);
            this.txt_Find.Name = "txt_Find";
            this.txt_Find.Size = new System.Drawing.Size(100, 21);
            this.txt_Find.TabIndex = 14;
            // 
            // labelControl27
            // 
            this.labelControl27.Location = new System.Drawing.Point(279, 10);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new System.Drawing.Size(84, 14);
            this.labelControl27.TabIndex = 16;
            this.labelControl27.Text = "输入查询内容：";
            // 
            // frmProductionReceiptReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
            this.ClientSize = new System.Drawing.Size(938, 621);
            this.Name = "frmProductionReceiptReport";
            this.Text = "产品入库单明细表";
            this.Load += new System.EventHandler(this.frmReportStockDetail_Load);
            this.pnlSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcNavigator)).EndInit();
            this.gcNavigator.ResumeLayout(false);
            this.gcNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pivotGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            this.panelControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txt_GoodsDateTo.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_GoodsDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_GoodsDateFrom.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_GoodsDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_Find.Properties)).EndInit();
            base.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Writes the current field arrangement to the path that Load reads, so the next opening
        /// restores it.
        /// </summary>
        protected override void frmBaseBusinessFormForQuery_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.pivotGridControl1.SaveLayoutToXml(Application.StartupPath + @"\Reports\" + base.Text + ".xml");
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            if (simpleButton1.Text == "显示小计")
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

        /// <summary>
        /// The caption doubles as state. When it shows the "show" text, row totals are turned on
        /// and the caption switches; otherwise totals are turned off. The designer sets the other
        /// caption first, so the first click hides subtotals.
        /// </summary>
        private void simpleButton1_Click_1(object sender, EventArgs e)
        {
            if (simpleButton1.Text == "显示小计")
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
