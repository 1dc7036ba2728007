namespace FormModule
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraPivotGrid;

    partial class frmStockReport
    {
        private IContainer components = null;
        private PivotGridControl pivotGridControl1;
        private PanelControl panelControl3;
        private DateEdit txt_GoodsDateTo;
        private DateEdit txt_GoodsDateFrom;
        private LabelControl labelControl25;
        private SimpleButton btnQuery;
        private LabelControl labelControl26;
        private TextEdit txt_Find;
        private LabelControl labelControl27;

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
            this.pivotGridControl1 = new DevExpress.XtraPivotGrid.PivotGridControl();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.txt_GoodsDateTo = new DevExpress.XtraEditors.DateEdit();
            this.txt_GoodsDateFrom = new DevExpress.XtraEditors.DateEdit();
            this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
            this.btnQuery = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            this.txt_Find = new DevExpress.XtraEditors.TextEdit();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.pnlSummary.SuspendLayout();
            this.panelControl3.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSummary
            // 
            this.pnlSummary.Controls.Add(this.pivotGridControl1);
            this.pnlSummary.Controls.Add(this.panelControl3);
            // 
            // gcNavigator
            // 
            this.gcNavigator.Visible = false;
            // 
            // pivotGridControl1
            // 
            this.pivotGridControl1.Dock = DockStyle.Fill;
            this.pivotGridControl1.Name = "pivotGridControl1";
            this.pivotGridControl1.OptionsDataField.Area = PivotDataArea.ColumnArea;
            this.pivotGridControl1.OptionsPrint.PageSettings.Margins = new Margins(30, 30, 50, 50);
            this.pivotGridControl1.OptionsPrint.PrintHorzLines = DefaultBoolean.True;
            this.pivotGridControl1.TabIndex = 15;
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.txt_GoodsDateTo);
            this.panelControl3.Controls.Add(this.txt_GoodsDateFrom);
            this.panelControl3.Controls.Add(this.labelControl25);
            this.panelControl3.Controls.Add(this.btnQuery);
            this.panelControl3.Controls.Add(this.labelControl26);
            this.panelControl3.Controls.Add(this.txt_Find);
            this.panelControl3.Controls.Add(this.labelControl27);
            this.panelControl3.Dock = DockStyle.Top;
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new Size(938, 62);
            this.panelControl3.TabIndex = 14;
            // 
            // txt_GoodsDateTo
            // 
            this.txt_GoodsDateTo.Location = new Point(82, 33);
            this.txt_GoodsDateTo.Name = "txt_GoodsDateTo";
            this.txt_GoodsDateTo.Size = new Size(150, 21);
            this.txt_GoodsDateTo.TabIndex = 31;
            // 
            // txt_GoodsDateFrom
            // 
            this.txt_GoodsDateFrom.Location = new Point(82, 6);
            this.txt_GoodsDateFrom.Name = "txt_GoodsDateFrom";
            this.txt_GoodsDateFrom.Size = new Size(150, 21);
            this.txt_GoodsDateFrom.TabIndex = 30;
            // 
            // labelControl25
            // 
            this.labelControl25.Location = new Point(52, 35);
            this.labelControl25.Name = "labelControl25";
            this.labelControl25.Text = "至：";
            // 
            // btnQuery
            // 
            this.btnQuery.Location = new Point(481, 2);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new Size(73, 42);
            this.btnQuery.TabIndex = 20;
            this.btnQuery.Text = "查询(&S)";
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // labelControl26
            // 
            this.labelControl26.Location = new Point(5, 9);
            this.labelControl26.Name = "labelControl26";
            this.labelControl26.Text = "制单日期：";
            // 
            // txt_Find
            // 
            this.txt_Find.Location = new Point(345, 5);
            this.txt_Find.Name = "txt_Find";
            this.txt_Find.Size = new Size(120, 21);
            this.txt_Find.TabIndex = 14;
            // 
            // labelControl27
            // 
            this.labelControl27.Location = new Point(250, 9);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Text = "输入查询内容：";
            // 
            // frmStockReport
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.ClientSize = new Size(938, 621);
            this.Load += new System.EventHandler(this.frmReportStockDetail_Load);
            this.pnlSummary.ResumeLayout(false);
            this.panelControl3.ResumeLayout(false);
            this.panelControl3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
