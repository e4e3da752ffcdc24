namespace JalvaTor.ZalsaLio.Forms.actionForm
{
    partial class ActionForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionForm));
            this.lblCertificate = new System.Windows.Forms.Label();
            this.lblNewStatus = new System.Windows.Forms.Label();
            this.lblExpert = new System.Windows.Forms.Label();
            this.tbExpert = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCertificate
            // 
            resources.ApplyResources(this.lblCertificate, "lblCertificate");
            this.lblCertificate.Name = "lblCertificate";
            // 
            // lblNewStatus
            // 
            resources.ApplyResources(this.lblNewStatus, "lblNewStatus");
            this.lblNewStatus.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.lblNewStatus.Name = "lblNewStatus";
            // 
            // lblExpert
            // 
            resources.ApplyResources(this.lblExpert, "lblExpert");
            this.lblExpert.Name = "lblExpert";
            // 
            // tbExpert
            // 
            resources.ApplyResources(this.tbExpert, "tbExpert");
            this.tbExpert.Name = "tbExpert";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ActionForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblCertificate);
            this.Controls.Add(this.lblNewStatus);
            this.Controls.Add(this.lblExpert);
            this.Controls.Add(this.tbExpert);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActionForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblCertificate;
        private System.Windows.Forms.Label lblNewStatus;
        private System.Windows.Forms.Label lblExpert;
        private System.Windows.Forms.TextBox tbExpert;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
