namespace DataDictionary
{
    partial class frmDataDictionaryMain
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDataDictionaryMain));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuMainDataDict = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCustomer = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemTrader = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBranch = new System.Windows.Forms.ToolStripMenuItem();
            this.menuunit = new System.Windows.Forms.ToolStripMenuItem();
            this.menutype = new System.Windows.Forms.ToolStripMenuItem();
            this.menubrand = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSales = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAccounting = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCommonDataDict = new System.Windows.Forms.ToolStripMenuItem();
            this.panelControl11 = new DevExpress.XtraEditors.PanelControl();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.panelControl6 = new DevExpress.XtraEditors.PanelControl();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.panelControl12 = new DevExpress.XtraEditors.PanelControl();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.panelControl7 = new DevExpress.XtraEditors.PanelControl();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.btnBranch = new DevExpress.XtraEditors.SimpleButton();
            this.btnemployee = new DevExpress.XtraEditors.SimpleButton();
            this.btnTrader = new DevExpress.XtraEditors.SimpleButton();
            this.btnColor = new DevExpress.XtraEditors.SimpleButton();
            this.btnWarehouse = new DevExpress.XtraEditors.SimpleButton();
            this.btnBarcode = new DevExpress.XtraEditors.SimpleButton();
            this.btnCategory = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct = new DevExpress.XtraEditors.SimpleButton();
            this.btnCommonDataDict = new DevExpress.XtraEditors.SimpleButton();
            this.btnSales = new DevExpress.XtraEditors.SimpleButton();
            this.btnCustomer = new DevExpress.XtraEditors.SimpleButton();
            this.btnVip = new DevExpress.XtraEditors.SimpleButton();
            this.btnAccounting = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlContainer)).BeginInit();
            this.pnlContainer.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl11)).BeginInit();
            this.panelControl11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
            this.panelControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl12)).BeginInit();
            this.panelControl12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl7)).BeginInit();
            this.panelControl7.SuspendLayout();
            this.SuspendLayout();
            // 
            // ilReports
            // 
            this.ilReports.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilReports.ImageStream")));
            this.ilReports.Images.SetKeyName(0, "16_ArrayWhite.bmp");
            // 
            // pnlContainer
            // 
            this.pnlContainer.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlContainer.Appearance.Options.UseBackColor = true;
            this.pnlContainer.Controls.Add(this.btnAccounting);
            this.pnlContainer.Controls.Add(this.btnVip);
            this.pnlContainer.Controls.Add(this.btnBranch);
            this.pnlContainer.Controls.Add(this.btnemployee);
            this.pnlContainer.Controls.Add(this.btnTrader);
            this.pnlContainer.Controls.Add(this.panelControl7);
            this.pnlContainer.Controls.Add(this.panelControl12);
            this.pnlContainer.Controls.Add(this.btnColor);
            this.pnlContainer.Controls.Add(this.panelControl6);
            this.pnlContainer.Controls.Add(this.btnWarehouse);
            this.pnlContainer.Controls.Add(this.panelControl11);
            this.pnlContainer.Controls.Add(this.btnBarcode);
            this.pnlContainer.Controls.Add(this.btnCategory);
            this.pnlContainer.Controls.Add(this.btnProduct);
            this.pnlContainer.Controls.Add(this.btnCommonDataDict);
            this.pnlContainer.Controls.Add(this.btnSales);
            this.pnlContainer.Controls.Add(this.btnCustomer);
            this.pnlContainer.Size = new System.Drawing.Size(906, 631);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuMainDataDict});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(906, 24);
            this.menuStrip1.TabIndex = 27;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // menuMainDataDict
            // 
            this.menuMainDataDict.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuProduct,
            this.menuItemCustomer,
            this.menuItemTrader,
            this.menuBranch,
            this.menuunit,
            this.menutype,
            this.menubrand,
            this.menuSales,
            this.menuAccounting,
            this.menuCommonDataDict});
            this.menuMainDataDict.Name = "menuMainDataDict";
            this.menuMainDataDict.Size = new System.Drawing.Size(65, 20);
            this.menuMainDataDict.Text = "基础资料";
            // 
            // menuProduct
            // 
            this.menuProduct.Name = "menuProduct";
            this.menuProduct.Size = new System.Drawing.Size(166, 22);
            this.menuProduct.Text = "商品资料";
            this.menuProduct.Click += new System.EventHandler(this.menuProduct_Click);
            // 
            // menuItemCustomer
            // 
            this.menuItemCustomer.Image = global::DataDictionary.Properties.Resources._48_Customer;
            this.menuItemCustomer.Name = "menuItemCustomer";
            this.menuItemCustomer.Size = new System.Drawing.Size(166, 22);
            this.menuItemCustomer.Text = "客户资料";
            this.menuItemCustomer.Click += new System.EventHandler(this.menuItemCustomer_Click);
            // 
            // menuItemTrader
            // 
            this.menuItemTrader.Name = "menuItemTrader";
            this.menuItemTrader.Size = new System.Drawing.Size(166, 22);
            this.menuItemTrader.Text = "供应商资料";
            this.menuItemTrader.Click += new System.EventHandler(this.menuItemTrader_Click);
            // 
            // menuBranch
            // 
            this.menuBranch.Name = "menuBranch";
            this.menuBranch.Size = new System.Drawing.Size(166, 22);
            this.menuBranch.Text = "部门资料";
            this.menuBranch.Click += new System.EventHandler(this.menuBranch_Click);
            // 
            // menuunit
            // 
            this.menuunit.Name = "menuunit";
            this.menuunit.Size = new System.Drawing.Size(166, 22);
            this.menuunit.Text = "单位档案";
            this.menuunit.Click += new System.EventHandler(this.menuunit_Click);
            // 
            // menutype
            // 
            this.menutype.Name = "menutype";
            this.menutype.Size = new System.Drawing.Size(166, 22);
            this.menutype.Text = "类型档案";
            this.menutype.Click += new System.EventHandler(this.menutype_Click);
            // 
            // menubrand
            // 
            this.menubrand.Name = "menubrand";
            this.menubrand.Size = new System.Drawing.Size(166, 22);
            this.menubrand.Text = "品牌档案";
            this.menubrand.Click += new System.EventHandler(this.menubrand_Click);
            // 
            // menuSales
            // 
            this.menuSales.Name = "menuSales";
            this.menuSales.Size = new System.Drawing.Size(166, 22);
            this.menuSales.Text = "销售员管理";
            this.menuSales.Click += new System.EventHandler(this.menuSales_Click);
            // 
            // menuAccounting
            // 
            this.menuAccounting.Name = "menuAccounting";
            this.menuAccounting.Size = new System.Drawing.Size(166, 22);
            this.menuAccounting.Text = "会计科目";
            this.menuAccounting.Click += new System.EventHandler(this.menuAccounting_Click);
            // 
            // menuCommonDataDict
            // 
            this.menuCommonDataDict.Name = "menuCommonDataDict";
            this.menuCommonDataDict.Size = new System.Drawing.Size(166, 22);
            this.menuCommonDataDict.Text = "公共数据字典定义";
            this.menuCommonDataDict.Click += new System.EventHandler(this.menuCommonDataDict_Click);
            // 
            // panelControl11
            // 
            this.panelControl11.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl11.Appearance.Options.UseBackColor = true;
            this.panelControl11.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl11.Controls.Add(this.label21);
            this.panelControl11.Controls.Add(this.label22);
            this.panelControl11.Location = new System.Drawing.Point(844, 413);
            this.panelControl11.Name = "panelControl11";
            this.panelControl11.Size = new System.Drawing.Size(254, 59);
            this.panelControl11.TabIndex = 58;
            this.panelControl11.Visible = false;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(3, 25);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(151, 14);
            this.label21.TabIndex = 23;
            this.label21.Text = "批量定义并管理货品条形码";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.ForeColor = System.Drawing.Color.OrangeRed;
            this.label22.Location = new System.Drawing.Point(3, 4);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(72, 14);
            this.label22.TabIndex = 22;
            this.label22.Text = "条形码管理";
            // 
            // panelControl6
            // 
            this.panelControl6.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl6.Appearance.Options.UseBackColor = true;
            this.panelControl6.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl6.Controls.Add(this.label11);
            this.panelControl6.Controls.Add(this.label12);
            this.panelControl6.Location = new System.Drawing.Point(844, 204);
            this.panelControl6.Name = "panelControl6";
            this.panelControl6.Size = new System.Drawing.Size(254, 59);
            this.panelControl6.TabIndex = 62;
            this.panelControl6.Visible = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 25);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(115, 14);
            this.label11.TabIndex = 23;
            this.label11.Text = "仓库定义及档案管理";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.OrangeRed;
            this.label12.Location = new System.Drawing.Point(3, 4);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(59, 14);
            this.label12.TabIndex = 22;
            this.label12.Text = "仓库资料";
            // 
            // panelControl12
            // 
            this.panelControl12.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl12.Appearance.Options.UseBackColor = true;
            this.panelControl12.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl12.Controls.Add(this.label23);
            this.panelControl12.Controls.Add(this.label24);
            this.panelControl12.Location = new System.Drawing.Point(844, 307);
            this.panelControl12.Name = "panelControl12";
            this.panelControl12.Size = new System.Drawing.Size(254, 59);
            this.panelControl12.TabIndex = 64;
            this.panelControl12.Visible = false;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(3, 25);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(163, 14);
            this.label23.TabIndex = 23;
            this.label23.Text = "定义货品中使用到的颜色颜料";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label24.ForeColor = System.Drawing.Color.OrangeRed;
            this.label24.Location = new System.Drawing.Point(3, 4);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(59, 14);
            this.label24.TabIndex = 22;
            this.label24.Text = "颜色资料";
            // 
            // panelControl7
            // 
            this.panelControl7.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl7.Controls.Add(this.label13);
            this.panelControl7.Controls.Add(this.label14);
            this.panelControl7.Location = new System.Drawing.Point(844, 95);
            this.panelControl7.Name = "panelControl7";
            this.panelControl7.Size = new System.Drawing.Size(254, 59);
            this.panelControl7.TabIndex = 65;
            this.panelControl7.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(3, 31);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(103, 14);
            this.label13.TabIndex = 27;
            this.label13.Text = "定义货品类别资料";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.OrangeRed;
            this.label14.Location = new System.Drawing.Point(3, 10);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(59, 14);
            this.label14.TabIndex = 26;
            this.label14.Text = "货品类别";
            // 
            // btnBranch
            // 
            this.btnBranch.Image = global::DataDictionary.Properties.Resources._48_Customer;
            this.btnBranch.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleBottom;
            this.btnBranch.Location = new System.Drawing.Point(94, 166);
            this.btnBranch.Name = "btnBranch";
            this.btnBranch.Size = new System.Drawing.Size(84, 84);
            this.btnBranch.TabIndex = 72;
            this.btnBranch.Text = "部门资料";
            this.btnBranch.Click += new System.EventHandler(this.btnBranch_Click);
            // 
            // btnemployee
            // 
            this.btnemployee.Image = global::DataDictionary.Properties.Resources._48_Job;
            this.btnemployee.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleBottom;
            this.btnemployee.Location = new System.Drawing.Point(322, 417);
            this.btnemployee.Name = "btnemployee";
            this.btnemployee.Size = new System.Drawing.Size(84, 84);
            this.btnemployee.TabIndex = 70;
            this.btnemployee.Text = "员工资料";
            this.btnemployee.Visible = false;
            // 
            // btnTrader
            // 
            this.btnTrader.Image = global::DataDictionary.Properties.Resources._48_Member;
            this.btnTrader.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleBottom;
            this.btnTrader.Location = new System.Drawing.Point(322, 297);
            this.btnTrader.Name = "btnTrader";
            this.btnTrader.Size = new System.Drawing.Size(84, 84);
            this.btnTrader.TabIndex = 66;
            this.btnTrader.Text = "供应商资料";
            this.btnTrader.Click += new System.EventHandler(this.btnTrader_Click);
            // 
            // btnColor
            // 
            this.btnColor.Image = global::DataDictionary.Properties.Resources.颜色3;
            this.btnColor.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleBottom;
            this.btnColor.Location = new System.Drawing.Point(742, 296);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(84, 84);
            this.btnColor.TabIndex = 63;
            this.btnColor.Text = "颜色资料";
            this.btnColor.Visible = false;
            // 
            // btnWarehouse
            // 
            this.btnWarehouse.Image = global::DataDictionary.Properties.Resources._48_Warehouse;
            this.btnWarehouse.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleBottom;
            this.btnWarehouse.Location = new System.Drawing.Point(742, 191);
            this.btnWarehouse.Name = "btnWarehouse";
            this.btnWarehouse.Size = new System.Drawing.Size(84, 84);
            this.btnWarehouse.TabIndex = 59;
            this.btnWarehouse.Text = "仓库资料";
            this.btnWarehouse.Visible = false;
            // 
            // btnBarcode
            // 
            this.btnBarcode.Image = global::DataDictionary.Properties.Resources.genbarcode21;
            this.btnBarcode.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleBottom;
            this.btnBarcode.Location = new System.Drawing.Point(742, 401);
            this.btnBarcode.Name = "btnBarcode";
            this.btnBarcode.Size = new System.Drawing.Size(84, 84);
            this.btnBarcode.TabIndex = 57;
            this.btnBarcode.Text = "条形码管理";
            this.btnBarcode.Visible = false;
            // 
            // btnCategory
            // 
            this.btnCategory.Enabled = false;
            this.btnCategory.Image = global::DataDictionary.Properties.Resources._48_IssueFactory;
            this.btnCategory.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleBottom;
            this.btnCategory.Location = new System.Drawing.Point(742, 84);
            this.btnCategory.Name = "btnCategory";
            this.btnCategory.Size = new System.Drawing.Size(84, 84);
            this.btnCategory.TabIndex = 56;
            this.btnCategory.Text = "货品类别";
            this.btnCategory.Visible = false;
            // 
            // btnProduct
            // 
            this.btnProduct.Image = global::DataDictionary.Properties.Resources._48_NewProduct;
            this.btnProduct.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleBottom;
            this.btnProduct.Location = new System.Drawing.Point(94, 45);
            this.btnProduct.Name = "btnProduct";
            this.btnProduct.Size = new System.Drawing.Size(84, 84);
            this.btnProduct.TabIndex = 50;
            this.btnProduct.Text = "商品资料";
            this.btnProduct.Click += new System.EventHandler(this.menuProduct_Click);
            // 
            // btnCommonDataDict
            // 
            this.btnCommonDataDict.Enabled = false;
            this.btnCommonDataDict.Image = global::DataDictionary.Properties.Resources._48_GiftExchange;
            this.btnCommonDataDict.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleBottom;
            this.btnCommonDataDict.Location = new System.Drawing.Point(322, 45);
            this.btnCommonDataDict.Name = "btnCommonDataDict";
            this.btnCommonDataDict.Size = new System.Drawing.Size(84, 84);
            this.btnCommonDataDict.TabIndex = 49;
            this.btnCommonDataDict.Text = "公共字典";
            this.btnCommonDataDict.Click += new System.EventHandler(this.menuCommonDataDict_Click);
            // 
            // btnSales
            // 
            this.btnSales.Enabled = false;
            this.btnSales.Image = global::DataDictionary.Properties.Resources._48_Job;
            this.btnSales.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleBottom;
            this.btnSales.Location = new System.Drawing.Point(322, 166);
            this.btnSales.Name = "btnSales";
            this.btnSales.Size = new System.Drawing.Size(84, 84);
            this.btnSales.TabIndex = 46;
            this.btnSales.Text = "销售员资料";
            this.btnSales.Click += new System.EventHandler(this.menuSales_Click);
            // 
            // btnCustomer
            // 
            this.btnCustomer.Image = global::DataDictionary.Properties.Resources._48_Customer;
            this.btnCustomer.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleBottom;
            this.btnCustomer.Location = new System.Drawing.Point(94, 297);
            this.btnCustomer.Name = "btnCustomer";
            this.btnCustomer.Size = new System.Drawing.Size(84, 84);
            this.btnCustomer.TabIndex = 42;
            this.btnCustomer.Text = "客户资料";
            this.btnCustomer.Click += new System.EventHandler(this.menuItemCustomer_Click);
            // 
            // btnVip
            // 
            this.btnVip.Image = global::DataDictionary.Properties.Resources._48_Customer;
            this.btnVip.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleBottom;
            this.btnVip.Location = new System.Drawing.Point(94, 417);
            this.btnVip.Name = "btnVip";
            this.btnVip.Size = new System.Drawing.Size(84, 84);
            this.btnVip.TabIndex = 73;
            this.btnVip.Text = "VIP资料";
            this.btnVip.Visible = false;
            this.btnVip.Click += new System.EventHandler(this.btnVip_Click);
            // 
            // btnAccounting
            // 
            this.btnAccounting.Image = global::DataDictionary.Properties.Resources._48_Job;
            this.btnAccounting.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleBottom;
            this.btnAccounting.Location = new System.Drawing.Point(540, 45);
            this.btnAccounting.Name = "btnAccounting";
            this.btnAccounting.Size = new System.Drawing.Size(84, 84);
            this.btnAccounting.TabIndex = 74;
            this.btnAccounting.Text = "会计科目";
            this.btnAccounting.Visible = false;
            this.btnAccounting.Click += new System.EventHandler(this.btnAccounting_Click);
            // 
            // frmDataDictionaryMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.ClientSize = new System.Drawing.Size(906, 631);
            this.Controls.Add(this.menuStrip1);
            this.Name = "frmDataDictionaryMain";
            this.Text = "数据字典定义";
            this.Controls.SetChildIndex(this.pnlContainer, 0);
            this.Controls.SetChildIndex(this.menuStrip1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pnlContainer)).EndInit();
            this.pnlContainer.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl11)).EndInit();
            this.panelControl11.ResumeLayout(false);
            this.panelControl11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
            this.panelControl6.ResumeLayout(false);
            this.panelControl6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl12)).EndInit();
            this.panelControl12.ResumeLayout(false);
            this.panelControl12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl7)).EndInit();
            this.panelControl7.ResumeLayout(false);
            this.panelControl7.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuMainDataDict;
        private DevExpress.XtraEditors.SimpleButton btnCustomer;
        private System.Windows.Forms.ToolStripMenuItem menuItemCustomer;
        private DevExpress.XtraEditors.SimpleButton btnSales;
        private System.Windows.Forms.ToolStripMenuItem menuSales;
        private DevExpress.XtraEditors.SimpleButton btnCommonDataDict;
        private System.Windows.Forms.ToolStripMenuItem menuCommonDataDict;
        private DevExpress.XtraEditors.SimpleButton btnProduct;
        private System.Windows.Forms.ToolStripMenuItem menuProduct;
        private DevExpress.XtraEditors.SimpleButton btnCategory;
        private DevExpress.XtraEditors.PanelControl panelControl11;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private DevExpress.XtraEditors.SimpleButton btnBarcode;
        private DevExpress.XtraEditors.SimpleButton btnWarehouse;
        private DevExpress.XtraEditors.PanelControl panelControl6;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private DevExpress.XtraEditors.PanelControl panelControl12;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private DevExpress.XtraEditors.SimpleButton btnColor;
        private DevExpress.XtraEditors.PanelControl panelControl7;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private DevExpress.XtraEditors.SimpleButton btnTrader;
        private System.Windows.Forms.ToolStripMenuItem menuItemTrader;
        private DevExpress.XtraEditors.SimpleButton btnemployee;
        private DevExpress.XtraEditors.SimpleButton btnBranch;
        private System.Windows.Forms.ToolStripMenuItem menuBranch;
        private DevExpress.XtraEditors.SimpleButton btnVip;
        private DevExpress.XtraEditors.SimpleButton btnAccounting;
        private System.Windows.Forms.ToolStripMenuItem menuAccounting;
        private System.Windows.Forms.ToolStripMenuItem menuunit;
        private System.Windows.Forms.ToolStripMenuItem menutype;
        private System.Windows.Forms.ToolStripMenuItem menubrand;
        


    }
}
