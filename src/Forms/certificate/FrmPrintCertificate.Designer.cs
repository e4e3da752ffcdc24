namespace JalvaTor.ZalsaLio.Forms.certificate
{
    partial class FrmPrintCertificate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPrintCertificate));
            this.lblCertificate = new System.Windows.Forms.Label();
            this.lblTopMargin = new System.Windows.Forms.Label();
            this.tbTopMargin = new System.Windows.Forms.TextBox();
            this.lblLeftMargin = new System.Windows.Forms.Label();
            this.tbLeftMargin = new System.Windows.Forms.TextBox();
            this.lblHeaderHeight = new System.Windows.Forms.Label();
            this.tbHeaderHeight = new System.Windows.Forms.TextBox();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            resources.ApplyResources(this.lblCertificate, "lblCertificate");
            this.lblCertificate.Name = "lblCertificate";
            resources.ApplyResources(this.lblTopMargin, "lblTopMargin");
            this.lblTopMargin.Name = "lblTopMargin";
            resources.ApplyResources(this.tbTopMargin, "tbTopMargin");
            this.tbTopMargin.Name = "tbTopMargin";
            resources.ApplyResources(this.lblLeftMargin, "lblLeftMargin");
            this.lblLeftMargin.Name = "lblLeftMargin";
            resources.ApplyResources(this.tbLeftMargin, "tbLeftMargin");
            this.tbLeftMargin.Name = "tbLeftMargin";
            resources.ApplyResources(this.lblHeaderHeight, "lblHeaderHeight");
            this.lblHeaderHeight.Name = "lblHeaderHeight";
            resources.ApplyResources(this.tbHeaderHeight, "tbHeaderHeight");
            this.tbHeaderHeight.Name = "tbHeaderHeight";
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmPrintCertificate
            // 
            this.AcceptButton = this.btnPrint;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblCertificate);
            this.Controls.Add(this.lblTopMargin);
            this.Controls.Add(this.tbTopMargin);
            this.Controls.Add(this.lblLeftMargin);
            this.Controls.Add(this.tbLeftMargin);
            this.Controls.Add(this.lblHeaderHeight);
            this.Controls.Add(this.tbHeaderHeight);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPrintCertificate";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblCertificate;
        private System.Windows.Forms.Label lblTopMargin;
        private System.Windows.Forms.TextBox tbTopMargin;
        private System.Windows.Forms.Label lblLeftMargin;
        private System.Windows.Forms.TextBox tbLeftMargin;
        private System.Windows.Forms.Label lblHeaderHeight;
        private System.Windows.Forms.TextBox tbHeaderHeight;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnCancel;
    }
}
