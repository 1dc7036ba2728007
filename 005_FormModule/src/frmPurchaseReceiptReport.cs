/*
 * Lists purchase receipt detail rows in a pivot grid for a chosen date range and search text. On
 * load the form sets the query button's state, restores a saved pivot layout from an XML file
 * named after the form title, and sets default dates. On closing it writes the layout back to the
 * same path. Export reruns the query, print opens a preview of the grid, and a button toggles row
 * subtotals.
 */
namespace FormModule
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using DevExpress.XtraPivotGrid;

    public class frmPurchaseReceiptReport : Library.frmBaseBusinessFormForQuery
    {
        private IContainer components = null;
        private PivotGridControl pivotGridControl1;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.DateEdit txt_GoodsDateTo;
        private DevExpress.XtraEditors.DateEdit txt_GoodsDateFrom;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        private DevExpress.XtraEditors.SimpleButton btnEmpty;
        private DevExpress.XtraEditors.SimpleButton btnQuery;
        private DevExpress.XtraEditors.LabelControl labelControl26;
        private PictureBox pictureBox3;
        private DevExpress.XtraEditors.TextEdit txt_Find;
        private DevExpress.XtraEditors.LabelControl labelControl27;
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
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private PivotGridField pivotGridField10;
        private PivotGridField pivotGridField12;

        public frmPurchaseReceiptReport()
        {
            this.InitializeComponent();
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            // The form title is the first argument, and the single search text fills four
            // parameters. The dates come straight from the two editors, so the load defaults apply
            // until the user changes them.
            DataTable table = new Server.DataAccess.dalReport(Common.Loginer.CurrentUser).ReportSearch(base.Text.ToString(), "", "", "", "", this.txt_Find.Text.ToString(), this.txt_Find.Text.ToString(), this.txt_Find.Text.ToString(), this.txt_Find.Text.ToString(), this.txt_GoodsDateFrom.DateTime, this.txt_GoodsDateTo.DateTime);
            this.pivotGridControl1.DataSource = table;
        }

        private void frmReportStockDetail_Load(object sender, EventArgs e)
        {
            this.InitializeForm();
            // Querying is allowed only when the base form's export button is enabled, so both
            // actions share one permission.
            this.btnQuery.Enabled = base._buttons.GetButtonByName("btnExport").Enable;
            // Checking for the file first keeps the first run, when no layout has been saved yet,
            // from failing on the restore.
            if (System.IO.File.Exists(Application.StartupPath + @"\Reports\" + base.Text + ".xml"))
            {
                this.pivotGridControl1.RestoreLayoutFromXml(Application.StartupPath + @"\Reports\" + base.Text + ".xml");
            }
            // The range starts twelve months before the current moment and ends at that moment.
            this.txt_GoodsDateFrom.DateTime = DateTime.Now.AddMonths(-12);
            this.txt_GoodsDateTo.DateTime = DateTime.Now;
        }

        protected override void frmBaseBusinessFormForQuery_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saved on every close and overwritten each time. Because the path is built from Text,
            // changing the title points load and save at a different file.
            this.pivotGridControl1.SaveLayoutToXml(Application.StartupPath + @"\Reports\" + base.Text + ".xml");
        }

        public override void DoExport(Core.Interfaces.IButtonInfo button)
        {
            // Export only refills the grid by running the same query as the query button.
            this.btnQuery_Click(this.btnQuery, null);
        }

        public override void DoPrint(Core.Interfaces.IButtonInfo button)
        {
            this.pivotGridControl1.ShowPrintPreview();
        }

        /// <summary>
        /// Builds the controls and pivot fields. Data fields are laid out across the column area.
        /// The row fields nest by AreaIndex, from OrderID (0) through CreationDate, CustomerID,
        /// GoodsID and onward to WarehouseID (10).
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmPurchaseReceiptReport));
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
            this.pivotGridField10 = new PivotGridField();
            this.pivotGridField12 = new PivotGridField();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.txt_GoodsDateTo = new DevExpress.XtraEditors.DateEdit();
            this.txt_GoodsDateFrom = new DevExpress.XtraEditors.DateEdit();
            this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
            this.btnEmpty = new DevExpress.XtraEditors.SimpleButton();
            this.btnQuery = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            this.pictureBox3 = new PictureBox();
            this.txt_Find = new DevExpress.XtraEditors.TextEdit();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.pnlSummary.SuspendLayout();
            this.gcNavigator.BeginInit();
            this.gcNavigator.SuspendLayout();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            this.pivotGridControl1.BeginInit();
            this.panelControl3.BeginInit();
            this.panelControl3.SuspendLayout();
            this.txt_GoodsDateTo.Properties.VistaTimeProperties.BeginInit();
            this.txt_GoodsDateTo.Properties.BeginInit();
            this.txt_GoodsDateFrom.Properties.VistaTimeProperties.BeginInit();
            this.txt_GoodsDateFrom.Properties.BeginInit();
            ((ISupportInitialize) this.pictureBox3).BeginInit();
            this.txt_Find.Properties.BeginInit();
            base.SuspendLayout();
            this.pnlSummary.Controls.Add(this.pivotGridControl1);
            this.pnlSummary.Controls.Add(this.panelControl3);
            this.pnlSummary.Location = new System.Drawing.Point(0, 10);
            this.pnlSummary.Size = new System.Drawing.Size(0x40f, 0x263);
            this.gcNavigator.Size = new System.Drawing.Size(0x40f, 10);
            this.gcNavigator.Visible = false;
            this.pivotGridControl1.Cursor = Cursors.Default;
            this.pivotGridControl1.Dock = DockStyle.Fill;
            this.pivotGridControl1.Fields.AddRange(new PivotGridField[] { this.pivotGridField1, this.pivotGridField2, this.pivotGridField3, this.pivotGridField4, this.pivotGridField5, this.pivotGridField6, this.pivotGridField7, this.pivotGridField9, this.pivotGridField11, this.pivotGridField13, this.pivotGridField14, this.pivotGridField8, this.pivotGridField10, this.pivotGridField12 });
            this.pivotGridControl1.Location = new System.Drawing.Point(0, 0x3e);
            this.pivotGridControl1.Name = "pivotGridControl1";
            this.pivotGridControl1.OptionsCustomization.AllowExpand = false;
            this.pivotGridControl1.OptionsData.AllowCrossGroupVariation = false;
            this.pivotGridControl1.OptionsDataField.Area = PivotDataArea.ColumnArea;
            this.pivotGridControl1.OptionsDataField.AreaIndex = 0;
            this.pivotGridControl1.OptionsPrint.MergeRowFieldValues = false;
            this.pivotGridControl1.OptionsPrint.PageSettings.Margins = new Margins(30, 30, 50, 50);
            this.pivotGridControl1.OptionsPrint.PrintFilterHeaders = DevExpress.Utils.DefaultBoolean.True;
            this.pivotGridControl1.OptionsPrint.PrintHorzLines = DevExpress.Utils.DefaultBoolean.True;
            this.pivotGridControl1.OptionsPrint.PrintRowHeaders = DevExpress.Utils.DefaultBoolean.True;
            this.pivotGridControl1.OptionsView.ShowGrandTotalsForSingleValues = true;
            this.pivotGridControl1.Size = new System.Drawing.Size(0x40f, 0x225);
            this.pivotGridControl1.TabIndex = 15;
            this.pivotGridField1.Area = PivotArea.RowArea;
            this.pivotGridField1.AreaIndex = 3;
            this.pivotGridField1.Caption = "产品编号";
            this.pivotGridField1.FieldName = "GoodsID";
            this.pivotGridField1.Name = "pivotGridField1";
            this.pivotGridField2.Area = PivotArea.RowArea;
            this.pivotGridField2.AreaIndex = 4;
            this.pivotGridField2.Caption = "产品名称";
            this.pivotGridField2.FieldName = "GoodsName";
            this.pivotGridField2.Name = "pivotGridField2";
            this.pivotGridField3.Area = PivotArea.RowArea;
            this.pivotGridField3.AreaIndex = 5;
            this.pivotGridField3.Caption = "产品规格";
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
            this.pivotGridField5.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.pivotGridField5.FieldName = "Qty";
            this.pivotGridField5.Name = "pivotGridField5";
            this.pivotGridField6.Area = PivotArea.DataArea;
            this.pivotGridField6.AreaIndex = 1;
            this.pivotGridField6.Caption = "单价";
            this.pivotGridField6.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.pivotGridField6.FieldName = "Price";
            this.pivotGridField6.Name = "pivotGridField6";
            this.pivotGridField7.Area = PivotArea.DataArea;
            this.pivotGridField7.AreaIndex = 2;
            this.pivotGridField7.Caption = "金额";
            this.pivotGridField7.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.pivotGridField7.FieldName = "Amount";
            this.pivotGridField7.Name = "pivotGridField7";
            this.pivotGridField9.Area = PivotArea.RowArea;
            this.pivotGridField9.AreaIndex = 0;
            this.pivotGridField9.Caption = "单据编号";
            this.pivotGridField9.FieldName = "OrderID";
            this.pivotGridField9.Name = "pivotGridField9";
            this.pivotGridField11.Area = PivotArea.RowArea;
            this.pivotGridField11.AreaIndex = 2;
            this.pivotGridField11.Caption = "供应商名称";
            this.pivotGridField11.FieldName = "CustomerID";
            this.pivotGridField11.Name = "pivotGridField11";
            this.pivotGridField13.Area = PivotArea.RowArea;
            this.pivotGridField13.AreaIndex = 1;
            this.pivotGridField13.Caption = "单据日期";
            this.pivotGridField13.FieldName = "CreationDate";
            this.pivotGridField13.Name = "pivotGridField13";
            this.pivotGridField14.Area = PivotArea.RowArea;
            this.pivotGridField14.AreaIndex = 6;
            this.pivotGridField14.Caption = "制单人";
            this.pivotGridField14.FieldName = "CreatedBy";
            this.pivotGridField14.Name = "pivotGridField14";
            this.pivotGridField8.Area = PivotArea.RowArea;
            this.pivotGridField8.AreaIndex = 7;
            this.pivotGridField8.Caption = "产品类别";
            this.pivotGridField8.FieldName = "type";
            this.pivotGridField8.Name = "pivotGridField8";
            this.pivotGridField10.Area = PivotArea.RowArea;
            this.pivotGridField10.AreaIndex = 9;
            this.pivotGridField10.Caption = "合同号";
            this.pivotGridField10.FieldName = "ContractID";
            this.pivotGridField10.Name = "pivotGridField10";
            this.pivotGridField12.Area = PivotArea.RowArea;
            this.pivotGridField12.AreaIndex = 10;
            this.pivotGridField12.Caption = "部门";
            this.pivotGridField12.FieldName = "WarehouseID";
            this.pivotGridField12.Name = "pivotGridField12";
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
            this.panelControl3.Size = new System.Drawing.Size(0x40f, 0x3e);
            this.panelControl3.TabIndex = 14;
            this.simpleButton1.Location = new System.Drawing.Point(0x2a5, 2);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(0x49, 0x2a);
            this.simpleButton1.TabIndex = 0x21;
            this.simpleButton1.Text = "不显示小计";
            this.simpleButton1.Click += new EventHandler(this.simpleButton1_Click_1);
            this.txt_GoodsDateTo.EditValue = null;
            this.txt_GoodsDateTo.Location = new System.Drawing.Point(0x8e, 0x21);
            this.txt_GoodsDateTo.Name = "txt_GoodsDateTo";
            this.txt_GoodsDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.txt_GoodsDateTo.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            this.txt_GoodsDateTo.Size = new System.Drawing.Size(0x72, 0x15);
            this.txt_GoodsDateTo.TabIndex = 0x1f;
            this.txt_GoodsDateFrom.EditValue = null;
            this.txt_GoodsDateFrom.Location = new System.Drawing.Point(0x8e, 6);
            this.txt_GoodsDateFrom.Name = "txt_GoodsDateFrom";
            this.txt_GoodsDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.txt_GoodsDateFrom.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            this.txt_GoodsDateFrom.Size = new System.Drawing.Size(0x72, 0x15);
            this.txt_GoodsDateFrom.TabIndex = 30;
            this.labelControl25.Location = new System.Drawing.Point(0x70, 0x23);
            this.labelControl25.Name = "labelControl25";
            this.labelControl25.Size = new System.Drawing.Size(0x18, 14);
            this.labelControl25.TabIndex = 0x19;
            this.labelControl25.Text = "至：";
            this.btnEmpty.Location = new System.Drawing.Point(0x235, 2);
            this.btnEmpty.Name = "btnEmpty";
            this.btnEmpty.Size = new System.Drawing.Size(0x4c, 0x29);
            this.btnEmpty.TabIndex = 0x15;
            this.btnEmpty.Text = "清空(&E)";
            this.btnQuery.Location = new System.Drawing.Point(0x1e1, 2);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(0x49, 0x2a);
            this.btnQuery.TabIndex = 20;
            this.btnQuery.Text = "查询(&S)";
            this.btnQuery.Click += new EventHandler(this.btnQuery_Click);
            this.labelControl26.Location = new System.Drawing.Point(0x4b, 9);
            this.labelControl26.Name = "labelControl26";
            this.labelControl26.Size = new System.Drawing.Size(60, 14);
            this.labelControl26.TabIndex = 0x18;
            this.labelControl26.Text = "制单日期：";
            this.pictureBox3.Image = (System.Drawing.Image) manager.GetObject("pictureBox3.Image");
            this.pictureBox3.Location = new System.Drawing.Point(5, 2);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(0x32, 0x32);
            this.pictureBox3.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 0x16;
            this.pictureBox3.TabStop = false;
            this.txt_Find.Location = new System.Drawing.Point(0x16b, 5);
            this.txt_Find.Name = "txt_Find";
            this.txt_Find.Size = new System.Drawing.Size(100, 0x15);
            this.txt_Find.TabIndex = 14;
            this.labelControl27.Location = new System.Drawing.Point(0x117, 10);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new System.Drawing.Size(0x54, 14);
            this.labelControl27.TabIndex = 0x10;
            this.labelControl27.Text = "输入查询内容：";
            base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
            base.ClientSize = new System.Drawing.Size(0x40f, 0x26d);
            base.Name = "frmPurchaseReceiptReport";
            this.Text = "采购入库单明细表";
            base.Load += new EventHandler(this.frmReportStockDetail_Load);
            this.pnlSummary.ResumeLayout(false);
            this.gcNavigator.EndInit();
            this.gcNavigator.ResumeLayout(false);
            this.gcNavigator.PerformLayout();
            ((ISupportInitialize) this.pictureBox1).EndInit();
            this.pivotGridControl1.EndInit();
            this.panelControl3.EndInit();
            this.panelControl3.ResumeLayout(false);
            this.panelControl3.PerformLayout();
            this.txt_GoodsDateTo.Properties.VistaTimeProperties.EndInit();
            this.txt_GoodsDateTo.Properties.EndInit();
            this.txt_GoodsDateFrom.Properties.VistaTimeProperties.EndInit();
            this.txt_GoodsDateFrom.Properties.EndInit();
            ((ISupportInitialize) this.pictureBox3).EndInit();
            this.txt_Find.Properties.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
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
            // The caption is the only record of the toggle's state. It starts as "不显示小计", which
            // fails this test, so the first click hides row totals.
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

        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here; the base class handles the rest.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
