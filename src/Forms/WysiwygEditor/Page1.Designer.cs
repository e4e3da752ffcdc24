namespace JalvaTor.ZalsaLio.Forms.WysiwygEditor {
    partial class Page1 {
        /// <summary>
        /// Переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Page1));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tlpGrafa12 = new System.Windows.Forms.TableLayoutPanel();
            this.lbBelmevelInfo = new System.Windows.Forms.Label();
            this.lbGrafa12 = new System.Windows.Forms.Label();
            this.tbExpert = new System.Windows.Forms.TextBox();
            this.cmsEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tlpGrafa12_1 = new System.Windows.Forms.TableLayoutPanel();
            this.dtIssued = new System.Windows.Forms.DateTimePicker();
            this.tlpGrafa12_2 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa12_stamp = new System.Windows.Forms.Label();
            this.lbGrafa12_date = new System.Windows.Forms.Label();
            this.lbGrafa12_signature = new System.Windows.Forms.Label();
            this.tlpGrafa13 = new System.Windows.Forms.TableLayoutPanel();
            this.tbMadeIn = new System.Windows.Forms.TextBox();
            this.lbGrafa13_1 = new System.Windows.Forms.Label();
            this.lbGrafa13_country = new System.Windows.Forms.Label();
            this.lbGrafa13_2 = new System.Windows.Forms.Label();
            this.tlpGrafa13_1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa13_stamp = new System.Windows.Forms.Label();
            this.lbGrafa13_date = new System.Windows.Forms.Label();
            this.lbGrafa13_signature = new System.Windows.Forms.Label();
            this.tlpGrafa13_2 = new System.Windows.Forms.TableLayoutPanel();
            this.dtDeclarationDate = new System.Windows.Forms.DateTimePicker();
            this.tbDeclaratorFio = new System.Windows.Forms.TextBox();
            this.tlpHeader = new System.Windows.Forms.TableLayoutPanel();
            this.lbHeader1 = new System.Windows.Forms.Label();
            this.lbHeader2 = new System.Windows.Forms.Label();
            this.lbReference = new System.Windows.Forms.Label();
            this.tlpTable = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa11 = new System.Windows.Forms.Label();
            this.lbGrafa10 = new System.Windows.Forms.Label();
            this.lbGrafa9 = new System.Windows.Forms.Label();
            this.lbGrafa8 = new System.Windows.Forms.Label();
            this.lbGrafa7 = new System.Windows.Forms.Label();
            this.lbGrafa6 = new System.Windows.Forms.Label();
            this.tlpTable_1 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpGrafa1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa1 = new System.Windows.Forms.Label();
            this.tbSender = new System.Windows.Forms.TextBox();
            this.tlpGrafa2 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa2 = new System.Windows.Forms.Label();
            this.tbCustomer = new System.Windows.Forms.TextBox();
            this.tlpMain.SuspendLayout();
            this.tlpGrafa12.SuspendLayout();
            this.tlpGrafa12_1.SuspendLayout();
            this.tlpGrafa12_2.SuspendLayout();
            this.tlpGrafa13.SuspendLayout();
            this.tlpGrafa13_1.SuspendLayout();
            this.tlpGrafa13_2.SuspendLayout();
            this.tlpHeader.SuspendLayout();
            this.tlpTable.SuspendLayout();
            this.tlpGrafa1.SuspendLayout();
            this.tlpGrafa2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.tlpGrafa12, 0, 3);
            this.tlpMain.Controls.Add(this.tlpGrafa13, 1, 3);
            this.tlpMain.Controls.Add(this.tlpHeader, 0, 0);
            this.tlpMain.Controls.Add(this.tlpGrafa1, 0, 1);
            this.tlpMain.Controls.Add(this.tlpGrafa2, 1, 1);
            this.tlpMain.Controls.Add(this.tlpTable, 0, 2);
            this.tlpMain.Name = "tlpMain";
            // 
            // tlpGrafa12
            // 
            resources.ApplyResources(this.tlpGrafa12, "tlpGrafa12");
            this.tlpGrafa12.Controls.Add(this.lbBelmevelInfo, 0, 1);
            this.tlpGrafa12.Controls.Add(this.lbGrafa12, 0, 0);
            this.tlpGrafa12.Controls.Add(this.tbExpert, 0, 2);
            this.tlpGrafa12.Controls.Add(this.tlpGrafa12_1, 0, 3);
            this.tlpGrafa12.Controls.Add(this.tlpGrafa12_2, 0, 4);
            this.tlpGrafa12.Name = "tlpGrafa12";
            // 
            // lbBelmevelInfo
            // 
            resources.ApplyResources(this.lbBelmevelInfo, "lbBelmevelInfo");
            this.lbBelmevelInfo.Name = "lbBelmevelInfo";
            // 
            // lbGrafa12
            // 
            resources.ApplyResources(this.lbGrafa12, "lbGrafa12");
            this.lbGrafa12.Name = "lbGrafa12";
            // 
            // tbExpert
            // 
            this.tbExpert.BackColor = System.Drawing.SystemColors.Info;
            this.tbExpert.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbExpert.ContextMenuStrip = this.cmsEmpty;
            resources.ApplyResources(this.tbExpert, "tbExpert");
            this.tbExpert.Name = "tbExpert";
            this.tbExpert.ReadOnly = true;
            // 
            // cmsEmpty
            // 
            this.cmsEmpty.Name = "cmsEmpty";
            resources.ApplyResources(this.cmsEmpty, "cmsEmpty");
            // 
            // tlpGrafa12_1
            // 
            resources.ApplyResources(this.tlpGrafa12_1, "tlpGrafa12_1");
            this.tlpGrafa12_1.Controls.Add(this.dtIssued, 1, 0);
            this.tlpGrafa12_1.Name = "tlpGrafa12_1";
            // 
            // dtIssued
            // 
            resources.ApplyResources(this.dtIssued, "dtIssued");
            this.dtIssued.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtIssued.Name = "dtIssued";
            // 
            // tlpGrafa12_2
            // 
            resources.ApplyResources(this.tlpGrafa12_2, "tlpGrafa12_2");
            this.tlpGrafa12_2.Controls.Add(this.lbGrafa12_stamp, 0, 0);
            this.tlpGrafa12_2.Controls.Add(this.lbGrafa12_date, 0, 0);
            this.tlpGrafa12_2.Controls.Add(this.lbGrafa12_signature, 0, 0);
            this.tlpGrafa12_2.Name = "tlpGrafa12_2";
            // 
            // lbGrafa12_stamp
            // 
            resources.ApplyResources(this.lbGrafa12_stamp, "lbGrafa12_stamp");
            this.lbGrafa12_stamp.Name = "lbGrafa12_stamp";
            // 
            // lbGrafa12_date
            // 
            resources.ApplyResources(this.lbGrafa12_date, "lbGrafa12_date");
            this.lbGrafa12_date.Name = "lbGrafa12_date";
            // 
            // lbGrafa12_signature
            // 
            resources.ApplyResources(this.lbGrafa12_signature, "lbGrafa12_signature");
            this.lbGrafa12_signature.Name = "lbGrafa12_signature";
            // 
            // tlpGrafa13
            // 
            resources.ApplyResources(this.tlpGrafa13, "tlpGrafa13");
            this.tlpGrafa13.Controls.Add(this.tbMadeIn, 0, 1);
            this.tlpGrafa13.Controls.Add(this.lbGrafa13_1, 0, 0);
            this.tlpGrafa13.Controls.Add(this.lbGrafa13_country, 0, 2);
            this.tlpGrafa13.Controls.Add(this.lbGrafa13_2, 0, 3);
            this.tlpGrafa13.Controls.Add(this.tlpGrafa13_1, 0, 6);
            this.tlpGrafa13.Controls.Add(this.tlpGrafa13_2, 0, 5);
            this.tlpGrafa13.Controls.Add(this.tbDeclaratorFio, 0, 4);
            this.tlpGrafa13.Name = "tlpGrafa13";
            // 
            // tbMadeIn
            // 
            this.tbMadeIn.BackColor = System.Drawing.SystemColors.Info;
            this.tbMadeIn.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbMadeIn, "tbMadeIn");
            this.tbMadeIn.Name = "tbMadeIn";
            this.tbMadeIn.ReadOnly = true;
            // 
            // lbGrafa13_1
            // 
            resources.ApplyResources(this.lbGrafa13_1, "lbGrafa13_1");
            this.lbGrafa13_1.Name = "lbGrafa13_1";
            // 
            // lbGrafa13_country
            // 
            resources.ApplyResources(this.lbGrafa13_country, "lbGrafa13_country");
            this.lbGrafa13_country.Name = "lbGrafa13_country";
            // 
            // lbGrafa13_2
            // 
            resources.ApplyResources(this.lbGrafa13_2, "lbGrafa13_2");
            this.lbGrafa13_2.Name = "lbGrafa13_2";
            // 
            // tlpGrafa13_1
            // 
            resources.ApplyResources(this.tlpGrafa13_1, "tlpGrafa13_1");
            this.tlpGrafa13_1.Controls.Add(this.lbGrafa13_stamp, 2, 0);
            this.tlpGrafa13_1.Controls.Add(this.lbGrafa13_date, 1, 0);
            this.tlpGrafa13_1.Controls.Add(this.lbGrafa13_signature, 0, 0);
            this.tlpGrafa13_1.Name = "tlpGrafa13_1";
            // 
            // lbGrafa13_stamp
            // 
            resources.ApplyResources(this.lbGrafa13_stamp, "lbGrafa13_stamp");
            this.lbGrafa13_stamp.Name = "lbGrafa13_stamp";
            // 
            // lbGrafa13_date
            // 
            resources.ApplyResources(this.lbGrafa13_date, "lbGrafa13_date");
            this.lbGrafa13_date.Name = "lbGrafa13_date";
            // 
            // lbGrafa13_signature
            // 
            resources.ApplyResources(this.lbGrafa13_signature, "lbGrafa13_signature");
            this.lbGrafa13_signature.Name = "lbGrafa13_signature";
            // 
            // tlpGrafa13_2
            // 
            resources.ApplyResources(this.tlpGrafa13_2, "tlpGrafa13_2");
            this.tlpGrafa13_2.Controls.Add(this.dtDeclarationDate, 1, 0);
            this.tlpGrafa13_2.Name = "tlpGrafa13_2";
            // 
            // dtDeclarationDate
            // 
            resources.ApplyResources(this.dtDeclarationDate, "dtDeclarationDate");
            this.dtDeclarationDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDeclarationDate.Name = "dtDeclarationDate";
            // 
            // tbDeclaratorFio
            // 
            this.tbDeclaratorFio.BackColor = System.Drawing.SystemColors.Info;
            this.tbDeclaratorFio.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDeclaratorFio.ContextMenuStrip = this.cmsEmpty;
            resources.ApplyResources(this.tbDeclaratorFio, "tbDeclaratorFio");
            this.tbDeclaratorFio.Name = "tbDeclaratorFio";
            this.tbDeclaratorFio.ReadOnly = true;
            // 
            // tlpHeader
            // 
            resources.ApplyResources(this.tlpHeader, "tlpHeader");
            this.tlpMain.SetColumnSpan(this.tlpHeader, 2);
            this.tlpHeader.Controls.Add(this.lbHeader1, 0, 0);
            this.tlpHeader.Controls.Add(this.lbHeader2, 0, 1);
            this.tlpHeader.Controls.Add(this.lbReference, 1, 0);
            this.tlpHeader.Name = "tlpHeader";
            // 
            // lbHeader1
            // 
            resources.ApplyResources(this.lbHeader1, "lbHeader1");
            this.lbHeader1.Name = "lbHeader1";
            // 
            // lbHeader2
            // 
            resources.ApplyResources(this.lbHeader2, "lbHeader2");
            this.lbHeader2.Name = "lbHeader2";
            // 
            // lbReference
            // 
            resources.ApplyResources(this.lbReference, "lbReference");
            this.lbReference.Name = "lbReference";
            // 
            // tlpTable
            // 
            resources.ApplyResources(this.tlpTable, "tlpTable");
            this.tlpMain.SetColumnSpan(this.tlpTable, 2);
            this.tlpTable.Controls.Add(this.lbGrafa11, 5, 0);
            this.tlpTable.Controls.Add(this.lbGrafa10, 4, 0);
            this.tlpTable.Controls.Add(this.lbGrafa9, 3, 0);
            this.tlpTable.Controls.Add(this.lbGrafa8, 2, 0);
            this.tlpTable.Controls.Add(this.lbGrafa7, 1, 0);
            this.tlpTable.Controls.Add(this.lbGrafa6, 0, 0);
            this.tlpTable.Controls.Add(this.tlpTable_1, 0, 1);
            this.tlpTable.Name = "tlpTable";
            // 
            // lbGrafa11
            // 
            resources.ApplyResources(this.lbGrafa11, "lbGrafa11");
            this.lbGrafa11.Name = "lbGrafa11";
            // 
            // lbGrafa10
            // 
            resources.ApplyResources(this.lbGrafa10, "lbGrafa10");
            this.lbGrafa10.Name = "lbGrafa10";
            // 
            // lbGrafa9
            // 
            resources.ApplyResources(this.lbGrafa9, "lbGrafa9");
            this.lbGrafa9.Name = "lbGrafa9";
            // 
            // lbGrafa8
            // 
            resources.ApplyResources(this.lbGrafa8, "lbGrafa8");
            this.lbGrafa8.Name = "lbGrafa8";
            // 
            // lbGrafa7
            // 
            resources.ApplyResources(this.lbGrafa7, "lbGrafa7");
            this.lbGrafa7.Name = "lbGrafa7";
            // 
            // lbGrafa6
            // 
            resources.ApplyResources(this.lbGrafa6, "lbGrafa6");
            this.lbGrafa6.Name = "lbGrafa6";
            // 
            // tlpTable_1
            // 
            resources.ApplyResources(this.tlpTable_1, "tlpTable_1");
            this.tlpTable.SetColumnSpan(this.tlpTable_1, 6);
            this.tlpTable_1.Name = "tlpTable_1";
            // 
            // tlpGrafa1
            // 
            resources.ApplyResources(this.tlpGrafa1, "tlpGrafa1");
            this.tlpGrafa1.Controls.Add(this.lbGrafa1, 0, 0);
            this.tlpGrafa1.Controls.Add(this.tbSender, 0, 1);
            this.tlpGrafa1.Name = "tlpGrafa1";
            // 
            // lbGrafa1
            // 
            resources.ApplyResources(this.lbGrafa1, "lbGrafa1");
            this.lbGrafa1.Name = "lbGrafa1";
            // 
            // tbSender
            // 
            this.tbSender.BackColor = System.Drawing.SystemColors.Info;
            this.tbSender.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbSender, "tbSender");
            this.tbSender.Name = "tbSender";
            // 
            // tlpGrafa2
            // 
            resources.ApplyResources(this.tlpGrafa2, "tlpGrafa2");
            this.tlpGrafa2.Controls.Add(this.lbGrafa2, 0, 0);
            this.tlpGrafa2.Controls.Add(this.tbCustomer, 0, 1);
            this.tlpGrafa2.Name = "tlpGrafa2";
            // 
            // lbGrafa2
            // 
            resources.ApplyResources(this.lbGrafa2, "lbGrafa2");
            this.lbGrafa2.Name = "lbGrafa2";
            // 
            // tbCustomer
            // 
            this.tbCustomer.BackColor = System.Drawing.SystemColors.Info;
            this.tbCustomer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbCustomer, "tbCustomer");
            this.tbCustomer.Name = "tbCustomer";
            // 
            // Page1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Page1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.Page1_Load);
            this.tlpMain.ResumeLayout(false);
            this.tlpGrafa12.ResumeLayout(false);
            this.tlpGrafa12.PerformLayout();
            this.tlpGrafa12_1.ResumeLayout(false);
            this.tlpGrafa12_2.ResumeLayout(false);
            this.tlpGrafa12_2.PerformLayout();
            this.tlpGrafa13.ResumeLayout(false);
            this.tlpGrafa13.PerformLayout();
            this.tlpGrafa13_1.ResumeLayout(false);
            this.tlpGrafa13_1.PerformLayout();
            this.tlpGrafa13_2.ResumeLayout(false);
            this.tlpHeader.ResumeLayout(false);
            this.tlpHeader.PerformLayout();
            this.tlpTable.ResumeLayout(false);
            this.tlpTable.PerformLayout();
            this.tlpGrafa1.ResumeLayout(false);
            this.tlpGrafa1.PerformLayout();
            this.tlpGrafa2.ResumeLayout(false);
            this.tlpGrafa2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.TableLayoutPanel tlpHeader;
        private System.Windows.Forms.Label lbHeader1;
        private System.Windows.Forms.Label lbHeader2;
        private System.Windows.Forms.Label lbReference;
        private System.Windows.Forms.TableLayoutPanel tlpTable;
        private System.Windows.Forms.Label lbGrafa6;
        private System.Windows.Forms.Label lbGrafa7;
        private System.Windows.Forms.Label lbGrafa8;
        private System.Windows.Forms.Label lbGrafa9;
        private System.Windows.Forms.Label lbGrafa10;
        private System.Windows.Forms.Label lbGrafa11;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa12;
        private System.Windows.Forms.Label lbGrafa12;
        private System.Windows.Forms.TextBox tbExpert;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa12_1;
        private System.Windows.Forms.DateTimePicker dtIssued;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa12_2;
        private System.Windows.Forms.Label lbGrafa12_stamp;
        private System.Windows.Forms.Label lbGrafa12_date;
        private System.Windows.Forms.Label lbGrafa12_signature;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa13;
        private System.Windows.Forms.TextBox tbMadeIn;
        private System.Windows.Forms.Label lbGrafa13_1;
        private System.Windows.Forms.Label lbGrafa13_country;
        private System.Windows.Forms.Label lbGrafa13_2;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa13_1;
        private System.Windows.Forms.Label lbGrafa13_stamp;
        private System.Windows.Forms.Label lbGrafa13_date;
        private System.Windows.Forms.Label lbGrafa13_signature;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa13_2;
        private System.Windows.Forms.DateTimePicker dtDeclarationDate;
        private System.Windows.Forms.TextBox tbDeclaratorFio;
        public System.Windows.Forms.TableLayoutPanel tlpTable_1;
        private System.Windows.Forms.Label lbBelmevelInfo;
        private System.Windows.Forms.ContextMenuStrip cmsEmpty;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa1;
        private System.Windows.Forms.Label lbGrafa1;
        private System.Windows.Forms.TextBox tbSender;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa2;
        private System.Windows.Forms.Label lbGrafa2;
        private System.Windows.Forms.TextBox tbCustomer;
    }
}
