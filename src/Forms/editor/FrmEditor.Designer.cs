namespace JalvaTor.ZalsaLio.Forms.editor
{
    partial class FrmEditor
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmEditor));
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlProducers = new System.Windows.Forms.Panel();
            this.pnlProducersHeader = new System.Windows.Forms.Panel();
            this.btnAddProducer = new System.Windows.Forms.Button();
            this.lbProducers = new System.Windows.Forms.Label();
            this.pnlItems = new System.Windows.Forms.Panel();
            this.pnlItemsHeader = new System.Windows.Forms.Panel();
            this.btnAddItem = new System.Windows.Forms.Button();
            this.lbItems = new System.Windows.Forms.Label();
            this.tlpFields = new System.Windows.Forms.TableLayoutPanel();
            this.lbReferenceNo = new System.Windows.Forms.Label();
            this.tbReferenceNo = new System.Windows.Forms.TextBox();
            this.lbBlankNo = new System.Windows.Forms.Label();
            this.tbBlankNo = new System.Windows.Forms.TextBox();
            this.lbDuplicateFor = new System.Windows.Forms.Label();
            this.tbDuplicateFor = new System.Windows.Forms.TextBox();
            this.lbSender = new System.Windows.Forms.Label();
            this.tbSender = new System.Windows.Forms.TextBox();
            this.lbCustomer = new System.Windows.Forms.Label();
            this.tbCustomer = new System.Windows.Forms.TextBox();
            this.lbBelmevelInfo = new System.Windows.Forms.Label();
            this.tbBelmevelInfo = new System.Windows.Forms.TextBox();
            this.lbMadeIn = new System.Windows.Forms.Label();
            this.tbMadeIn = new System.Windows.Forms.TextBox();
            this.lbConclusion = new System.Windows.Forms.Label();
            this.tbConclusion = new System.Windows.Forms.TextBox();
            this.lbDeclaratorFio = new System.Windows.Forms.Label();
            this.tbDeclaratorFio = new System.Windows.Forms.TextBox();
            this.lbDeclaration = new System.Windows.Forms.Label();
            this.dtpDeclaration = new System.Windows.Forms.DateTimePicker();
            this.lbIssued = new System.Windows.Forms.Label();
            this.dtpIssued = new System.Windows.Forms.DateTimePicker();
            this.lbPrepared = new System.Windows.Forms.Label();
            this.dtpPrepared = new System.Windows.Forms.DateTimePicker();
            this.lbExpert = new System.Windows.Forms.Label();
            this.tbExpert = new System.Windows.Forms.TextBox();
            this.bsCertificate = new System.Windows.Forms.BindingSource(this.components);
            this.tsMain.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlProducersHeader.SuspendLayout();
            this.pnlItemsHeader.SuspendLayout();
            this.tlpFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).BeginInit();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.btnCancel});
            this.tsMain.Name = "tsMain";
            resources.ApplyResources(this.tsMain, "tsMain");
            // 
            // btnSave
            // 
            this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSave.Name = "btnSave";
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCancel.Name = "btnCancel";
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.AutoScroll = true;
            this.pnlMain.Controls.Add(this.pnlProducers);
            this.pnlMain.Controls.Add(this.pnlProducersHeader);
            this.pnlMain.Controls.Add(this.pnlItems);
            this.pnlMain.Controls.Add(this.pnlItemsHeader);
            this.pnlMain.Controls.Add(this.tlpFields);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(6);
            // 
            // pnlProducers
            // 
            this.pnlProducers.AutoSize = true;
            this.pnlProducers.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlProducers.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlProducers.Name = "pnlProducers";
            // 
            // pnlProducersHeader
            // 
            this.pnlProducersHeader.Controls.Add(this.btnAddProducer);
            this.pnlProducersHeader.Controls.Add(this.lbProducers);
            this.pnlProducersHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlProducersHeader.Height = 34;
            this.pnlProducersHeader.Name = "pnlProducersHeader";
            // 
            // btnAddProducer
            // 
            this.btnAddProducer.Location = new System.Drawing.Point(200, 5);
            this.btnAddProducer.Name = "btnAddProducer";
            this.btnAddProducer.Size = new System.Drawing.Size(200, 25);
            resources.ApplyResources(this.btnAddProducer, "btnAddProducer");
            this.btnAddProducer.UseVisualStyleBackColor = true;
            this.btnAddProducer.Click += new System.EventHandler(this.btnAddProducer_Click);
            // 
            // lbProducers
            // 
            this.lbProducers.AutoSize = true;
            this.lbProducers.Location = new System.Drawing.Point(0, 10);
            this.lbProducers.Name = "lbProducers";
            resources.ApplyResources(this.lbProducers, "lbProducers");
            // 
            // pnlItems
            // 
            this.pnlItems.AutoSize = true;
            this.pnlItems.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlItems.Name = "pnlItems";
            // 
            // pnlItemsHeader
            // 
            this.pnlItemsHeader.Controls.Add(this.btnAddItem);
            this.pnlItemsHeader.Controls.Add(this.lbItems);
            this.pnlItemsHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlItemsHeader.Height = 34;
            this.pnlItemsHeader.Name = "pnlItemsHeader";
            // 
            // btnAddItem
            // 
            this.btnAddItem.Location = new System.Drawing.Point(200, 5);
            this.btnAddItem.Name = "btnAddItem";
            this.btnAddItem.Size = new System.Drawing.Size(200, 25);
            resources.ApplyResources(this.btnAddItem, "btnAddItem");
            this.btnAddItem.UseVisualStyleBackColor = true;
            this.btnAddItem.Click += new System.EventHandler(this.btnAddItem_Click);
            // 
            // lbItems
            // 
            this.lbItems.AutoSize = true;
            this.lbItems.Location = new System.Drawing.Point(0, 10);
            this.lbItems.Name = "lbItems";
            resources.ApplyResources(this.lbItems, "lbItems");
            // 
            // tlpFields
            // 
            this.tlpFields.AutoSize = true;
            this.tlpFields.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpFields.ColumnCount = 2;
            this.tlpFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tlpFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFields.Controls.Add(this.lbReferenceNo, 0, 0);
            this.tlpFields.Controls.Add(this.tbReferenceNo, 1, 0);
            this.tlpFields.Controls.Add(this.lbBlankNo, 0, 1);
            this.tlpFields.Controls.Add(this.tbBlankNo, 1, 1);
            this.tlpFields.Controls.Add(this.lbDuplicateFor, 0, 2);
            this.tlpFields.Controls.Add(this.tbDuplicateFor, 1, 2);
            this.tlpFields.Controls.Add(this.lbSender, 0, 3);
            this.tlpFields.Controls.Add(this.tbSender, 1, 3);
            this.tlpFields.Controls.Add(this.lbCustomer, 0, 4);
            this.tlpFields.Controls.Add(this.tbCustomer, 1, 4);
            this.tlpFields.Controls.Add(this.lbBelmevelInfo, 0, 5);
            this.tlpFields.Controls.Add(this.tbBelmevelInfo, 1, 5);
            this.tlpFields.Controls.Add(this.lbMadeIn, 0, 6);
            this.tlpFields.Controls.Add(this.tbMadeIn, 1, 6);
            this.tlpFields.Controls.Add(this.lbConclusion, 0, 7);
            this.tlpFields.Controls.Add(this.tbConclusion, 1, 7);
            this.tlpFields.Controls.Add(this.lbDeclaratorFio, 0, 8);
            this.tlpFields.Controls.Add(this.tbDeclaratorFio, 1, 8);
            this.tlpFields.Controls.Add(this.lbDeclaration, 0, 9);
            this.tlpFields.Controls.Add(this.dtpDeclaration, 1, 9);
            this.tlpFields.Controls.Add(this.lbIssued, 0, 10);
            this.tlpFields.Controls.Add(this.dtpIssued, 1, 10);
            this.tlpFields.Controls.Add(this.lbPrepared, 0, 11);
            this.tlpFields.Controls.Add(this.dtpPrepared, 1, 11);
            this.tlpFields.Controls.Add(this.lbExpert, 0, 12);
            this.tlpFields.Controls.Add(this.tbExpert, 1, 12);
            this.tlpFields.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpFields.MaximumSize = new System.Drawing.Size(770, 0);
            this.tlpFields.Name = "tlpFields";
            this.tlpFields.RowCount = 13;
            this.tlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.tlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.tlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.tlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            // 
            // lbReferenceNo
            // 
            this.lbReferenceNo.AutoSize = true;
            this.lbReferenceNo.Name = "lbReferenceNo";
            resources.ApplyResources(this.lbReferenceNo, "lbReferenceNo");
            // 
            // tbReferenceNo
            // 
            this.tbReferenceNo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbReferenceNo.Name = "tbReferenceNo";
            this.tbReferenceNo.ReadOnly = true;
            // 
            // lbBlankNo
            // 
            this.lbBlankNo.AutoSize = true;
            this.lbBlankNo.Name = "lbBlankNo";
            resources.ApplyResources(this.lbBlankNo, "lbBlankNo");
            // 
            // tbBlankNo
            // 
            this.tbBlankNo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbBlankNo.Name = "tbBlankNo";
            this.tbBlankNo.ReadOnly = true;
            // 
            // lbDuplicateFor
            // 
            this.lbDuplicateFor.AutoSize = true;
            this.lbDuplicateFor.Name = "lbDuplicateFor";
            resources.ApplyResources(this.lbDuplicateFor, "lbDuplicateFor");
            // 
            // tbDuplicateFor
            // 
            this.tbDuplicateFor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbDuplicateFor.Name = "tbDuplicateFor";
            this.tbDuplicateFor.ReadOnly = true;
            // 
            // lbSender
            // 
            this.lbSender.AutoSize = true;
            this.lbSender.Name = "lbSender";
            resources.ApplyResources(this.lbSender, "lbSender");
            // 
            // tbSender
            // 
            this.tbSender.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSender.MaxLength = 6900;
            this.tbSender.Multiline = true;
            this.tbSender.Name = "tbSender";
            this.tbSender.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // lbCustomer
            // 
            this.lbCustomer.AutoSize = true;
            this.lbCustomer.Name = "lbCustomer";
            resources.ApplyResources(this.lbCustomer, "lbCustomer");
            // 
            // tbCustomer
            // 
            this.tbCustomer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbCustomer.MaxLength = 6900;
            this.tbCustomer.Multiline = true;
            this.tbCustomer.Name = "tbCustomer";
            this.tbCustomer.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // lbBelmevelInfo
            // 
            this.lbBelmevelInfo.AutoSize = true;
            this.lbBelmevelInfo.Name = "lbBelmevelInfo";
            resources.ApplyResources(this.lbBelmevelInfo, "lbBelmevelInfo");
            // 
            // tbBelmevelInfo
            // 
            this.tbBelmevelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbBelmevelInfo.MaxLength = 2000;
            this.tbBelmevelInfo.Multiline = true;
            this.tbBelmevelInfo.Name = "tbBelmevelInfo";
            this.tbBelmevelInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // lbMadeIn
            // 
            this.lbMadeIn.AutoSize = true;
            this.lbMadeIn.Name = "lbMadeIn";
            resources.ApplyResources(this.lbMadeIn, "lbMadeIn");
            // 
            // tbMadeIn
            // 
            this.tbMadeIn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbMadeIn.MaxLength = 2000;
            this.tbMadeIn.Name = "tbMadeIn";
            // 
            // lbConclusion
            // 
            this.lbConclusion.AutoSize = true;
            this.lbConclusion.Name = "lbConclusion";
            resources.ApplyResources(this.lbConclusion, "lbConclusion");
            // 
            // tbConclusion
            // 
            this.tbConclusion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbConclusion.MaxLength = 10000;
            this.tbConclusion.Multiline = true;
            this.tbConclusion.Name = "tbConclusion";
            this.tbConclusion.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // lbDeclaratorFio
            // 
            this.lbDeclaratorFio.AutoSize = true;
            this.lbDeclaratorFio.Name = "lbDeclaratorFio";
            resources.ApplyResources(this.lbDeclaratorFio, "lbDeclaratorFio");
            // 
            // tbDeclaratorFio
            // 
            this.tbDeclaratorFio.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbDeclaratorFio.MaxLength = 500;
            this.tbDeclaratorFio.Name = "tbDeclaratorFio";
            // 
            // lbDeclaration
            // 
            this.lbDeclaration.AutoSize = true;
            this.lbDeclaration.Name = "lbDeclaration";
            resources.ApplyResources(this.lbDeclaration, "lbDeclaration");
            // 
            // dtpDeclaration
            // 
            this.dtpDeclaration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtpDeclaration.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDeclaration.Name = "dtpDeclaration";
            // 
            // lbIssued
            // 
            this.lbIssued.AutoSize = true;
            this.lbIssued.Name = "lbIssued";
            resources.ApplyResources(this.lbIssued, "lbIssued");
            // 
            // dtpIssued
            // 
            this.dtpIssued.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtpIssued.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpIssued.Name = "dtpIssued";
            // 
            // lbPrepared
            // 
            this.lbPrepared.AutoSize = true;
            this.lbPrepared.Name = "lbPrepared";
            resources.ApplyResources(this.lbPrepared, "lbPrepared");
            // 
            // dtpPrepared
            // 
            this.dtpPrepared.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtpPrepared.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpPrepared.Name = "dtpPrepared";
            // 
            // lbExpert
            // 
            this.lbExpert.AutoSize = true;
            this.lbExpert.Name = "lbExpert";
            resources.ApplyResources(this.lbExpert, "lbExpert");
            // 
            // tbExpert
            // 
            this.tbExpert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbExpert.MaxLength = 500;
            this.tbExpert.Name = "tbExpert";
            // 
            // FrmEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.tsMain);
            this.Name = "FrmEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FrmEditor_Load);
            this.Shown += new System.EventHandler(this.FrmEditor_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmEditor_FormClosed);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.pnlProducersHeader.ResumeLayout(false);
            this.pnlProducersHeader.PerformLayout();
            this.pnlItemsHeader.ResumeLayout(false);
            this.pnlItemsHeader.PerformLayout();
            this.tlpFields.ResumeLayout(false);
            this.tlpFields.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton btnSave;
        private System.Windows.Forms.ToolStripButton btnCancel;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.TableLayoutPanel tlpFields;
        private System.Windows.Forms.Panel pnlItemsHeader;
        private System.Windows.Forms.Label lbItems;
        private System.Windows.Forms.Button btnAddItem;
        private System.Windows.Forms.Panel pnlItems;
        private System.Windows.Forms.Panel pnlProducersHeader;
        private System.Windows.Forms.Label lbProducers;
        private System.Windows.Forms.Button btnAddProducer;
        private System.Windows.Forms.Panel pnlProducers;
        private System.Windows.Forms.Label lbReferenceNo;
        private System.Windows.Forms.TextBox tbReferenceNo;
        private System.Windows.Forms.Label lbBlankNo;
        private System.Windows.Forms.TextBox tbBlankNo;
        private System.Windows.Forms.Label lbDuplicateFor;
        private System.Windows.Forms.TextBox tbDuplicateFor;
        private System.Windows.Forms.Label lbSender;
        private System.Windows.Forms.TextBox tbSender;
        private System.Windows.Forms.Label lbCustomer;
        private System.Windows.Forms.TextBox tbCustomer;
        private System.Windows.Forms.Label lbBelmevelInfo;
        private System.Windows.Forms.TextBox tbBelmevelInfo;
        private System.Windows.Forms.Label lbMadeIn;
        private System.Windows.Forms.TextBox tbMadeIn;
        private System.Windows.Forms.Label lbConclusion;
        private System.Windows.Forms.TextBox tbConclusion;
        private System.Windows.Forms.Label lbDeclaratorFio;
        private System.Windows.Forms.TextBox tbDeclaratorFio;
        private System.Windows.Forms.Label lbDeclaration;
        private System.Windows.Forms.DateTimePicker dtpDeclaration;
        private System.Windows.Forms.Label lbIssued;
        private System.Windows.Forms.DateTimePicker dtpIssued;
        private System.Windows.Forms.Label lbPrepared;
        private System.Windows.Forms.DateTimePicker dtpPrepared;
        private System.Windows.Forms.Label lbExpert;
        private System.Windows.Forms.TextBox tbExpert;
        private System.Windows.Forms.BindingSource bsCertificate;
    }
}
