namespace JalvaTor.ZalsaLio.Forms
{
    partial class FrmStarter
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
            this.lblArm = new System.Windows.Forms.Label();
            this.cbArm = new System.Windows.Forms.ComboBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.cbUser = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblArm
            // 
            this.lblArm.AutoSize = true;
            this.lblArm.Location = new System.Drawing.Point(12, 15);
            this.lblArm.Name = "lblArm";
            this.lblArm.TabIndex = 0;
            this.lblArm.Text = "Рабочее место:";
            // 
            // cbArm
            // 
            this.cbArm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbArm.FormattingEnabled = true;
            this.cbArm.Location = new System.Drawing.Point(120, 12);
            this.cbArm.Name = "cbArm";
            this.cbArm.Size = new System.Drawing.Size(260, 21);
            this.cbArm.TabIndex = 1;
            this.cbArm.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbModel_Format);
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(12, 45);
            this.lblUser.Name = "lblUser";
            this.lblUser.TabIndex = 2;
            this.lblUser.Text = "Пользователь:";
            // 
            // cbUser
            // 
            this.cbUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUser.FormattingEnabled = true;
            this.cbUser.Location = new System.Drawing.Point(120, 42);
            this.cbUser.Name = "cbUser";
            this.cbUser.Size = new System.Drawing.Size(260, 21);
            this.cbUser.TabIndex = 3;
            this.cbUser.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbModel_Format);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(224, 80);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 24);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "Войти";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(305, 80);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Выход";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmStarter
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(392, 116);
            this.Controls.Add(this.lblArm);
            this.Controls.Add(this.cbArm);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.cbUser);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FrmStarter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GZEXP: вход";
            this.Load += new System.EventHandler(this.FrmStarter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblArm;
        private System.Windows.Forms.ComboBox cbArm;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.ComboBox cbUser;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
