namespace InventoryModule
{
    partial class frmInventoryModuleMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInventoryModuleMain));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuInventoryMain = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStockTake = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStockAllocate = new System.Windows.Forms.ToolStripMenuItem();
            this.报表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStockTakeReport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStockAllocateReport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStockTotalReport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStockDetailReport = new System.Windows.Forms.ToolStripMenuItem();
            this.listReports = new DevExpress.XtraEditors.ImageListBoxControl();
            this.btnStockAllocate = new DevExpress.XtraEditors.SimpleButton();
            this.btnStockTake = new DevExpress.XtraEditors.SimpleButton();
            this.btnPurchaseReturn = new DevExpress.XtraEditors.SimpleButton();
            this.btnSalesReturn = new DevExpress.XtraEditors.SimpleButton();
            this.btnSalesReceipt = new DevExpress.XtraEditors.SimpleButton();
            this.btnPurchaseReceipt = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlContainer)).BeginInit();
            this.pnlContainer.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listReports)).BeginInit();
            this.SuspendLayout();
            // 
            // ilReports
            // 
            this.ilReports.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilReports.ImageStream")));
            this.ilReports.Images.SetKeyName(0, "16_ArrayWhite.bmp");
            // 
            // pnlContainer
            // 
            this.pnlContainer.Controls.Add(this.btnStockAllocate);
            this.pnlContainer.Controls.Add(this.btnStockTake);
            this.pnlContainer.Controls.Add(this.btnPurchaseReturn);
            this.pnlContainer.Controls.Add(this.btnSalesReturn);
            this.pnlContainer.Controls.Add(this.btnSalesReceipt);
            this.pnlContainer.Controls.Add(this.btnPurchaseReceipt);
            this.pnlContainer.Controls.Add(this.menuStrip1);
            this.pnlContainer.Controls.Add(this.listReports);
            this.pnlContainer.Size = new System.Drawing.Size(873, 585);
            this.pnlContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlContainer_Paint);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuInventoryMain});
            this.menuStrip1.Location = new System.Drawing.Point(2, 2);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(869, 24);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // menuInventoryMain
            // 
            this.menuInventoryMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStockTake,
            this.menuStockAllocate,
            this.报表ToolStripMenuItem});
            this.menuInventoryMain.Name = "menuInventoryMain";
            this.menuInventoryMain.Size = new System.Drawing.Size(65, 20);
            this.menuInventoryMain.Text = "库存管理";
            // 
            // menuStockTake
            // 
            this.menuStockTake.Name = "menuStockTake";
            this.menuStockTake.Size = new System.Drawing.Size(130, 22);
            this.menuStockTake.Text = "库存盘点单";
            this.menuStockTake.Click += new System.EventHandler(this.menuStockTake_Click);
            // 
            // menuStockAllocate
            // 
            this.menuStockAllocate.Name = "menuStockAllocate";
            this.menuStockAllocate.Size = new System.Drawing.Size(130, 22);
            this.menuStockAllocate.Text = "仓库调拨单";
            this.menuStockAllocate.Click += new System.EventHandler(this.menuStockAllocate_Click);
            // 
            // 报表ToolStripMenuItem
            // 
            this.报表ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStockTakeReport,
            this.menuStockAllocateReport,
            this.menuStockTotalReport,
            this.menuStockDetailReport});
            this.报表ToolStripMenuItem.Name = "报表ToolStripMenuItem";
            this.报表ToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.报表ToolStripMenuItem.Text = "报表";
            // 
            // menuStockTakeReport
            // 
            this.menuStockTakeReport.Name = "menuStockTakeReport";
            this.menuStockTakeReport.Size = new System.Drawing.Size(166, 22);
            this.menuStockTakeReport.Text = "库存盘点单明细表";
            this.menuStockTakeReport.Click += new System.EventHandler(this.menuStockTakeReport_Click);
            // 
            // menuStockAllocateReport
            // 
            this.menuStockAllocateReport.Name = "menuStockAllocateReport";
            this.menuStockAllocateReport.Size = new System.Drawing.Size(166, 22);
            this.menuStockAllocateReport.Text = "仓库调拨单明细表";
            this.menuStockAllocateReport.Click += new System.EventHandler(this.menuStockAllocateReport_Click);
            // 
            // menuStockTotalReport
            // 
            this.menuStockTotalReport.Name = "menuStockTotalReport";
            this.menuStockTotalReport.Size = new System.Drawing.Size(166, 22);
            this.menuStockTotalReport.Text = "库存汇总表";
            this.menuStockTotalReport.Click += new System.EventHandler(this.menuStockTotalReport_Click);
            // 
            // menuStockDetailReport
            // 
            this.menuStockDetailReport.Name = "menuStockDetailReport";
            this.menuStockDetailReport.Size = new System.Drawing.Size(166, 22);
            this.menuStockDetailReport.Text = "库存明细表";
            this.menuStockDetailReport.Click += new System.EventHandler(this.menuStockDetailReport_Click);
            // 
            // listReports
            // 
            this.listReports.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.listReports.HotTrackItems = true;
            this.listReports.ImageList = this.ilReports;
            this.listReports.Location = new System.Drawing.Point(684, 56);
            this.listReports.Name = "listReports";
            this.listReports.Size = new System.Drawing.Size(189, 363);
            this.listReports.TabIndex = 53;
            this.listReports.Visible = false;
            // 
            // btnStockAllocate
            // 
            this.btnStockAllocate.Image = global::InventoryModule.Properties.Resources._48_PeriodEnd;
            this.btnStockAllocate.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.btnStockAllocate.Location = new System.Drawing.Point(94, 93);
            this.btnStockAllocate.Name = "btnStockAllocate";
            this.btnStockAllocate.Size = new System.Drawing.Size(84, 84);
            this.btnStockAllocate.TabIndex = 65;
            this.btnStockAllocate.Text = "仓库调拨单";
            this.btnStockAllocate.Click += new System.EventHandler(this.btnStockAllocate_Click);
            // 
            // btnStockTake
            // 
            this.btnStockTake.Image = global::InventoryModule.Properties.Resources._48_PromotionPlan;
            this.btnStockTake.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.btnStockTake.Location = new System.Drawing.Point(94, 297);
            this.btnStockTake.Name = "btnStockTake";
            this.btnStockTake.Size = new System.Drawing.Size(84, 84);
            this.btnStockTake.TabIndex = 63;
            this.btnStockTake.Text = "库存盘点单";
            this.btnStockTake.Click += new System.EventHandler(this.btnPurchaseDetail_Click);
            // 
            // btnPurchaseReturn
            // 
            this.btnPurchaseReturn.Image = global::InventoryModule.Properties.Resources._48_StockTakeOpenReport;
            this.btnPurchaseReturn.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.btnPurchaseReturn.Location = new System.Drawing.Point(700, 93);
            this.btnPurchaseReturn.Name = "btnPurchaseReturn";
            this.btnPurchaseReturn.Size = new System.Drawing.Size(84, 84);
            this.btnPurchaseReturn.TabIndex = 61;
            this.btnPurchaseReturn.Text = "采购退货单";
            this.btnPurchaseReturn.Visible = false;
            this.btnPurchaseReturn.Click += new System.EventHandler(this.btnPurchaseReceipt_Click);
            // 
            // btnSalesReturn
            // 
            this.btnSalesReturn.Image = global::InventoryModule.Properties.Resources._48_StockTakeOpenReport;
            this.btnSalesReturn.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.btnSalesReturn.Location = new System.Drawing.Point(700, 214);
            this.btnSalesReturn.Name = "btnSalesReturn";
            this.btnSalesReturn.Size = new System.Drawing.Size(84, 84);
            this.btnSalesReturn.TabIndex = 58;
            this.btnSalesReturn.Text = "销售退货单";
            this.btnSalesReturn.Visible = false;
            this.btnSalesReturn.Click += new System.EventHandler(this.btnAccountPay_Click);
            // 
            // btnSalesReceipt
            // 
            this.btnSalesReceipt.Image = global::InventoryModule.Properties.Resources._48_StockTakeOpenReport;
            this.btnSalesReceipt.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.btnSalesReceipt.Location = new System.Drawing.Point(472, 214);
            this.btnSalesReceipt.Name = "btnSalesReceipt";
            this.btnSalesReceipt.Size = new System.Drawing.Size(84, 84);
            this.btnSalesReceipt.TabIndex = 54;
            this.btnSalesReceipt.Text = "销售出库单";
            this.btnSalesReceipt.Visible = false;
            this.btnSalesReceipt.Click += new System.EventHandler(this.btnPurchaseReturn_Click);
            // 
            // btnPurchaseReceipt
            // 
            this.btnPurchaseReceipt.Image = global::InventoryModule.Properties.Resources._48_Quotation;
            this.btnPurchaseReceipt.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.btnPurchaseReceipt.Location = new System.Drawing.Point(472, 93);
            this.btnPurchaseReceipt.Name = "btnPurchaseReceipt";
            this.btnPurchaseReceipt.Size = new System.Drawing.Size(84, 84);
            this.btnPurchaseReceipt.TabIndex = 1;
            this.btnPurchaseReceipt.Text = "采购入库单";
            this.btnPurchaseReceipt.Visible = false;
            this.btnPurchaseReceipt.Click += new System.EventHandler(this.menuItemPO_Click);
            // 
            // frmInventoryModuleMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.ClientSize = new System.Drawing.Size(873, 585);
            this.Name = "frmInventoryModuleMain";
            ((System.ComponentModel.ISupportInitialize)(this.pnlContainer)).EndInit();
            this.pnlContainer.ResumeLayout(false);
            this.pnlContainer.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listReports)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnPurchaseReceipt;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuInventoryMain;
        private DevExpress.XtraEditors.ImageListBoxControl listReports;
        private DevExpress.XtraEditors.SimpleButton btnSalesReceipt;
        private DevExpress.XtraEditors.SimpleButton btnSalesReturn;
        private DevExpress.XtraEditors.SimpleButton btnPurchaseReturn;
        private DevExpress.XtraEditors.SimpleButton btnStockAllocate;
        private DevExpress.XtraEditors.SimpleButton btnStockTake;
        private System.Windows.Forms.ToolStripMenuItem menuStockTotalReport;
        private System.Windows.Forms.ToolStripMenuItem menuStockDetailReport;
        private System.Windows.Forms.ToolStripMenuItem menuStockTake;
        private System.Windows.Forms.ToolStripMenuItem menuStockAllocate;
        private System.Windows.Forms.ToolStripMenuItem menuStockTakeReport;
        private System.Windows.Forms.ToolStripMenuItem menuStockAllocateReport;
        private System.Windows.Forms.ToolStripMenuItem 报表ToolStripMenuItem;
    }
}
