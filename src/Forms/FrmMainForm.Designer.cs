namespace JalvaTor.ZalsaLio.Forms
{
    partial class FrmMainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.msMain = new System.Windows.Forms.MenuStrip();
            this.miFile = new System.Windows.Forms.ToolStripMenuItem();
            this.miExit = new System.Windows.Forms.ToolStripMenuItem();
            this.miCertificatesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.miCertificates = new System.Windows.Forms.ToolStripMenuItem();
            this.miSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.miPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.miColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.miReferences = new System.Windows.Forms.ToolStripMenuItem();
            this.miOkcodes = new System.Windows.Forms.ToolStripMenuItem();
            this.miWmi = new System.Windows.Forms.ToolStripMenuItem();
            this.miProducts = new System.Windows.Forms.ToolStripMenuItem();
            this.miCustomers = new System.Windows.Forms.ToolStripMenuItem();
            this.miSenders = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.msMain.SuspendLayout();
            this.tsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // msMain
            // 
            this.msMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFile,
            this.miCertificatesMenu,
            this.miReferences});
            this.msMain.Name = "msMain";
            this.msMain.TabIndex = 0;
            // 
            // miFile
            // 
            this.miFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miExit});
            this.miFile.Name = "miFile";
            this.miFile.Text = "Файл";
            // 
            // miExit
            // 
            this.miExit.Name = "miExit";
            this.miExit.Text = "Выход";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // miCertificatesMenu
            // 
            this.miCertificatesMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCertificates,
            this.miSearch,
            this.miPrint,
            this.miColumns});
            this.miCertificatesMenu.Name = "miCertificatesMenu";
            this.miCertificatesMenu.Text = "Акты";
            // 
            // miCertificates
            // 
            this.miCertificates.Name = "miCertificates";
            this.miCertificates.Text = "Список актов";
            this.miCertificates.Click += new System.EventHandler(this.miCertificates_Click);
            // 
            // miSearch
            // 
            this.miSearch.Name = "miSearch";
            this.miSearch.Text = "Поиск...";
            this.miSearch.Click += new System.EventHandler(this.miSearch_Click);
            // 
            // miPrint
            // 
            this.miPrint.Name = "miPrint";
            this.miPrint.Text = "Печать акта...";
            this.miPrint.Click += new System.EventHandler(this.miPrint_Click);
            // 
            // miColumns
            // 
            this.miColumns.Name = "miColumns";
            this.miColumns.Text = "Столбцы списка...";
            this.miColumns.Click += new System.EventHandler(this.miColumns_Click);
            // 
            // miReferences
            // 
            this.miReferences.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miOkcodes,
            this.miWmi,
            this.miProducts,
            this.miCustomers,
            this.miSenders});
            this.miReferences.Name = "miReferences";
            this.miReferences.Text = "Справочники";
            // 
            // miOkcodes
            // 
            this.miOkcodes.Name = "miOkcodes";
            this.miOkcodes.Text = "Коды ОК";
            this.miOkcodes.Click += new System.EventHandler(this.miOkcodes_Click);
            // 
            // miWmi
            // 
            this.miWmi.Name = "miWmi";
            this.miWmi.Text = "Коды WMI";
            this.miWmi.Click += new System.EventHandler(this.miWmi_Click);
            // 
            // miProducts
            // 
            this.miProducts.Name = "miProducts";
            this.miProducts.Text = "Товары";
            this.miProducts.Click += new System.EventHandler(this.miProducts_Click);
            // 
            // miCustomers
            // 
            this.miCustomers.Name = "miCustomers";
            this.miCustomers.Text = "Заказчики";
            this.miCustomers.Click += new System.EventHandler(this.miCustomers_Click);
            // 
            // miSenders
            // 
            this.miSenders.Name = "miSenders";
            this.miSenders.Text = "Заявители";
            this.miSenders.Click += new System.EventHandler(this.miSenders_Click);
            // 
            // tsMain
            // 
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnEdit});
            this.tsMain.Name = "tsMain";
            this.tsMain.TabIndex = 1;
            // 
            // btnEdit
            // 
            this.btnEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnEdit.Enabled = false;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Text = "Редактировать";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // FrmMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 680);
            this.Controls.Add(this.tsMain);
            this.Controls.Add(this.msMain);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.msMain;
            this.Name = "FrmMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GZEXP";
            this.Load += new System.EventHandler(this.FrmMainForm_Load);
            this.msMain.ResumeLayout(false);
            this.msMain.PerformLayout();
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip msMain;
        private System.Windows.Forms.ToolStripMenuItem miFile;
        private System.Windows.Forms.ToolStripMenuItem miExit;
        private System.Windows.Forms.ToolStripMenuItem miCertificatesMenu;
        private System.Windows.Forms.ToolStripMenuItem miCertificates;
        private System.Windows.Forms.ToolStripMenuItem miSearch;
        private System.Windows.Forms.ToolStripMenuItem miPrint;
        private System.Windows.Forms.ToolStripMenuItem miColumns;
        private System.Windows.Forms.ToolStripMenuItem miReferences;
        private System.Windows.Forms.ToolStripMenuItem miOkcodes;
        private System.Windows.Forms.ToolStripMenuItem miWmi;
        private System.Windows.Forms.ToolStripMenuItem miProducts;
        private System.Windows.Forms.ToolStripMenuItem miCustomers;
        private System.Windows.Forms.ToolStripMenuItem miSenders;
        private System.Windows.Forms.ToolStrip tsMain;
        public System.Windows.Forms.ToolStripButton btnEdit;
    }
}
