namespace JalvaTor.ZalsaLio.Forms.certificate
{
    partial class FrmCertificates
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCertificates));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lbGoodDesc = new System.Windows.Forms.RichTextBox();
            this.dgvCertificates = new System.Windows.Forms.DataGridView();
            this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnReferenceNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPrepared = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSender = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCustomer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnExpert = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnContractSigned = new FrmCertificates.DataGridViewDisableCheckBoxColumn();
            this.ColumnCreated = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuCertificate = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenunewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenutemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuissueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuduplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenucorruptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenudeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuoriginalCertificateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuhasDuplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contractSignedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bsCertificates = new System.Windows.Forms.BindingSource(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnNewWe = new System.Windows.Forms.ToolStripButton();
            this.btnViewWe = new System.Windows.Forms.ToolStripButton();
            this.btnEditWe = new System.Windows.Forms.ToolStripButton();
            this.btnColumnVisible = new System.Windows.Forms.ToolStripButton();
            this.btnTemplate = new System.Windows.Forms.ToolStripButton();
            this.btnIssued = new System.Windows.Forms.ToolStripButton();
            this.btnDuplicate = new System.Windows.Forms.ToolStripButton();
            this.btnCorrupt = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.btnExport = new System.Windows.Forms.ToolStripDropDownButton();
            this.toWordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toPdfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_listToExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.btnFilter = new System.Windows.Forms.ToolStripButton();
            this.btnGoto = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnGotoBase = new System.Windows.Forms.ToolStripMenuItem();
            this.btnGotoDuplicate = new System.Windows.Forms.ToolStripMenuItem();
            this.tlpPager = new System.Windows.Forms.TableLayoutPanel();
            this.linkNextPage = new System.Windows.Forms.LinkLabel();
            this.linkPrevPage = new System.Windows.Forms.LinkLabel();
            this.linkFirstPage = new System.Windows.Forms.LinkLabel();
            this.linkLastPage = new System.Windows.Forms.LinkLabel();
            this.lbPagesInfo = new System.Windows.Forms.Label();
            this.tlpMiddleBlock = new System.Windows.Forms.TableLayoutPanel();
            this.tlpLeftBlock = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRightBlock = new System.Windows.Forms.TableLayoutPanel();
            this.tlpLeftSeparator = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRightSeparator = new System.Windows.Forms.TableLayoutPanel();
            this.btnReturnToList = new System.Windows.Forms.Button();
            this.bsCertificateItems = new System.Windows.Forms.BindingSource(this.components);
            this.tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCertificates)).BeginInit();
            this.contextMenuCertificate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificates)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.tlpPager.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificateItems)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.lbGoodDesc, 0, 3);
            this.tlpMain.Controls.Add(this.dgvCertificates, 0, 2);
            this.tlpMain.Controls.Add(this.toolStrip1, 0, 0);
            this.tlpMain.Controls.Add(this.tlpPager, 0, 1);
            this.tlpMain.Name = "tlpMain";
            // 
            // lbGoodDesc
            // 
            this.lbGoodDesc.BackColor = System.Drawing.SystemColors.Info;
            this.lbGoodDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.lbGoodDesc, "lbGoodDesc");
            this.lbGoodDesc.Name = "lbGoodDesc";
            this.lbGoodDesc.ReadOnly = true;
            // 
            // dgvCertificates
            // 
            this.dgvCertificates.AllowUserToAddRows = false;
            this.dgvCertificates.AllowUserToDeleteRows = false;
            this.dgvCertificates.AutoGenerateColumns = false;
            this.dgvCertificates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCertificates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnId,
            this.ColumnReferenceNo,
            this.ColumnPrepared,
            this.ColumnSender,
            this.ColumnCustomer,
            this.ColumnExpert,
            this.ColumnContractSigned,
            this.ColumnCreated});
            this.dgvCertificates.ContextMenuStrip = this.contextMenuCertificate;
            this.dgvCertificates.DataSource = this.bsCertificates;
            resources.ApplyResources(this.dgvCertificates, "dgvCertificates");
            this.dgvCertificates.MultiSelect = false;
            this.dgvCertificates.Name = "dgvCertificates";
            this.dgvCertificates.ReadOnly = true;
            this.dgvCertificates.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCertificates.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCertificates_CellDoubleClick);
            this.dgvCertificates.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvCertificates_ColumnHeaderMouseClick);
            this.dgvCertificates.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvCertificates_CellMouseDown);
            this.dgvCertificates.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvCertificates_CellFormatting);
            this.dgvCertificates.CurrentCellChanged += new System.EventHandler(this.dgvCertificates_CurrentCellChanged);
            // 
            // ColumnId
            // 
            resources.ApplyResources(this.ColumnId, "ColumnId");
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.ReadOnly = true;
            // 
            // ColumnReferenceNo
            // 
            resources.ApplyResources(this.ColumnReferenceNo, "ColumnReferenceNo");
            this.ColumnReferenceNo.Name = "ColumnReferenceNo";
            this.ColumnReferenceNo.ReadOnly = true;
            // 
            // ColumnPrepared
            // 
            resources.ApplyResources(this.ColumnPrepared, "ColumnPrepared");
            this.ColumnPrepared.Name = "ColumnPrepared";
            this.ColumnPrepared.ReadOnly = true;
            // 
            // ColumnSender
            // 
            resources.ApplyResources(this.ColumnSender, "ColumnSender");
            this.ColumnSender.Name = "ColumnSender";
            this.ColumnSender.ReadOnly = true;
            // 
            // ColumnCustomer
            // 
            resources.ApplyResources(this.ColumnCustomer, "ColumnCustomer");
            this.ColumnCustomer.Name = "ColumnCustomer";
            this.ColumnCustomer.ReadOnly = true;
            // 
            // ColumnExpert
            // 
            resources.ApplyResources(this.ColumnExpert, "ColumnExpert");
            this.ColumnExpert.Name = "ColumnExpert";
            this.ColumnExpert.ReadOnly = true;
            // 
            // ColumnContractSigned
            // 
            resources.ApplyResources(this.ColumnContractSigned, "ColumnContractSigned");
            this.ColumnContractSigned.Name = "ColumnContractSigned";
            this.ColumnContractSigned.ReadOnly = true;
            this.ColumnContractSigned.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ColumnCreated
            // 
            resources.ApplyResources(this.ColumnCreated, "ColumnCreated");
            this.ColumnCreated.Name = "ColumnCreated";
            this.ColumnCreated.ReadOnly = true;
            // 
            // contextMenuCertificate
            // 
            this.contextMenuCertificate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenunewToolStripMenuItem,
            this.contextMenutemplateToolStripMenuItem,
            this.contextMenuissueToolStripMenuItem,
            this.contextMenuduplicateToolStripMenuItem,
            this.contextMenucorruptToolStripMenuItem,
            this.contextMenudeleteToolStripMenuItem,
            this.contextMenuoriginalCertificateToolStripMenuItem,
            this.contextMenuhasDuplicateToolStripMenuItem,
            this.contractSignedToolStripMenuItem});
            this.contextMenuCertificate.Name = "contextMenuCertificate";
            resources.ApplyResources(this.contextMenuCertificate, "contextMenuCertificate");
            this.contextMenuCertificate.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuCertificate_Opening);
            // 
            // contextMenunewToolStripMenuItem
            // 
            this.contextMenunewToolStripMenuItem.Name = "contextMenunewToolStripMenuItem";
            resources.ApplyResources(this.contextMenunewToolStripMenuItem, "contextMenunewToolStripMenuItem");
            this.contextMenunewToolStripMenuItem.Click += new System.EventHandler(this.contextMenunewToolStripMenuItem_Click);
            // 
            // contextMenutemplateToolStripMenuItem
            // 
            this.contextMenutemplateToolStripMenuItem.Name = "contextMenutemplateToolStripMenuItem";
            resources.ApplyResources(this.contextMenutemplateToolStripMenuItem, "contextMenutemplateToolStripMenuItem");
            this.contextMenutemplateToolStripMenuItem.Click += new System.EventHandler(this.contextMenutemplateToolStripMenuItem_Click);
            // 
            // contextMenuissueToolStripMenuItem
            // 
            this.contextMenuissueToolStripMenuItem.Name = "contextMenuissueToolStripMenuItem";
            resources.ApplyResources(this.contextMenuissueToolStripMenuItem, "contextMenuissueToolStripMenuItem");
            this.contextMenuissueToolStripMenuItem.Click += new System.EventHandler(this.contextMenuissueToolStripMenuItem_Click);
            // 
            // contextMenuduplicateToolStripMenuItem
            // 
            this.contextMenuduplicateToolStripMenuItem.Name = "contextMenuduplicateToolStripMenuItem";
            resources.ApplyResources(this.contextMenuduplicateToolStripMenuItem, "contextMenuduplicateToolStripMenuItem");
            this.contextMenuduplicateToolStripMenuItem.Click += new System.EventHandler(this.contextMenuduplicateToolStripMenuItem_Click);
            // 
            // contextMenucorruptToolStripMenuItem
            // 
            this.contextMenucorruptToolStripMenuItem.Name = "contextMenucorruptToolStripMenuItem";
            resources.ApplyResources(this.contextMenucorruptToolStripMenuItem, "contextMenucorruptToolStripMenuItem");
            this.contextMenucorruptToolStripMenuItem.Click += new System.EventHandler(this.contextMenucorruptToolStripMenuItem_Click);
            // 
            // contextMenudeleteToolStripMenuItem
            // 
            this.contextMenudeleteToolStripMenuItem.Name = "contextMenudeleteToolStripMenuItem";
            resources.ApplyResources(this.contextMenudeleteToolStripMenuItem, "contextMenudeleteToolStripMenuItem");
            this.contextMenudeleteToolStripMenuItem.Click += new System.EventHandler(this.contextMenudeleteToolStripMenuItem_Click);
            // 
            // contextMenuoriginalCertificateToolStripMenuItem
            // 
            this.contextMenuoriginalCertificateToolStripMenuItem.Name = "contextMenuoriginalCertificateToolStripMenuItem";
            resources.ApplyResources(this.contextMenuoriginalCertificateToolStripMenuItem, "contextMenuoriginalCertificateToolStripMenuItem");
            this.contextMenuoriginalCertificateToolStripMenuItem.Click += new System.EventHandler(this.contextMenuoriginalCertificateToolStripMenuItem_Click);
            // 
            // contextMenuhasDuplicateToolStripMenuItem
            // 
            this.contextMenuhasDuplicateToolStripMenuItem.Name = "contextMenuhasDuplicateToolStripMenuItem";
            resources.ApplyResources(this.contextMenuhasDuplicateToolStripMenuItem, "contextMenuhasDuplicateToolStripMenuItem");
            this.contextMenuhasDuplicateToolStripMenuItem.Click += new System.EventHandler(this.contextMenuhasDuplicateToolStripMenuItem_Click);
            // 
            // contractSignedToolStripMenuItem
            // 
            this.contractSignedToolStripMenuItem.Name = "contractSignedToolStripMenuItem";
            resources.ApplyResources(this.contractSignedToolStripMenuItem, "contractSignedToolStripMenuItem");
            this.contractSignedToolStripMenuItem.Click += new System.EventHandler(this.contractSignedToolStripMenuItem_Click);
            // 
            // bsCertificates
            // 
            this.bsCertificates.AllowNew = true;
            this.bsCertificates.DataSourceChanged += new System.EventHandler(this.bsCertificates_DataSourceChanged);
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNewWe,
            this.btnViewWe,
            this.btnEditWe,
            this.btnColumnVisible,
            this.btnTemplate,
            this.btnIssued,
            this.btnDuplicate,
            this.btnCorrupt,
            this.btnDelete,
            this.btnExport,
            this.btnFilter,
            this.btnGoto});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // btnNewWe
            // 
            resources.ApplyResources(this.btnNewWe, "btnNewWe");
            this.btnNewWe.Name = "btnNewWe";
            this.btnNewWe.Click += new System.EventHandler(this.btnNewWe_Click);
            // 
            // btnViewWe
            // 
            resources.ApplyResources(this.btnViewWe, "btnViewWe");
            this.btnViewWe.Name = "btnViewWe";
            this.btnViewWe.Click += new System.EventHandler(this.btnViewWe_Click);
            // 
            // btnEditWe
            // 
            resources.ApplyResources(this.btnEditWe, "btnEditWe");
            this.btnEditWe.Name = "btnEditWe";
            this.btnEditWe.Click += new System.EventHandler(this.btnEditWe_Click);
            // 
            // btnColumnVisible
            // 
            resources.ApplyResources(this.btnColumnVisible, "btnColumnVisible");
            this.btnColumnVisible.Name = "btnColumnVisible";
            this.btnColumnVisible.Click += new System.EventHandler(this.btnColumnVisible_Click);
            // 
            // btnTemplate
            // 
            resources.ApplyResources(this.btnTemplate, "btnTemplate");
            this.btnTemplate.Name = "btnTemplate";
            this.btnTemplate.Click += new System.EventHandler(this.btnTemplate_Click);
            // 
            // btnIssued
            // 
            resources.ApplyResources(this.btnIssued, "btnIssued");
            this.btnIssued.Name = "btnIssued";
            this.btnIssued.Click += new System.EventHandler(this.btnIssued_Click);
            // 
            // btnDuplicate
            // 
            resources.ApplyResources(this.btnDuplicate, "btnDuplicate");
            this.btnDuplicate.Name = "btnDuplicate";
            this.btnDuplicate.Click += new System.EventHandler(this.btnDuplicate_Click);
            // 
            // btnCorrupt
            // 
            resources.ApplyResources(this.btnCorrupt, "btnCorrupt");
            this.btnCorrupt.Name = "btnCorrupt";
            this.btnCorrupt.Click += new System.EventHandler(this.btnCorrupt_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnExport
            // 
            this.btnExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toWordToolStripMenuItem,
            this.toPdfToolStripMenuItem,
            this.mi_listToExcel});
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Name = "btnExport";
            // 
            // toWordToolStripMenuItem
            // 
            resources.ApplyResources(this.toWordToolStripMenuItem, "toWordToolStripMenuItem");
            this.toWordToolStripMenuItem.Name = "toWordToolStripMenuItem";
            this.toWordToolStripMenuItem.Click += new System.EventHandler(this.toWordToolStripMenuItem_Click);
            // 
            // toPdfToolStripMenuItem
            // 
            resources.ApplyResources(this.toPdfToolStripMenuItem, "toPdfToolStripMenuItem");
            this.toPdfToolStripMenuItem.Name = "toPdfToolStripMenuItem";
            this.toPdfToolStripMenuItem.Click += new System.EventHandler(this.toPdfToolStripMenuItem_Click);
            // 
            // mi_listToExcel
            // 
            this.mi_listToExcel.Image = global::JalvaTor.ZalsaLio.Properties.Resources.excel_32;
            this.mi_listToExcel.Name = "mi_listToExcel";
            resources.ApplyResources(this.mi_listToExcel, "mi_listToExcel");
            this.mi_listToExcel.Click += new System.EventHandler(this.mi_listToExcel_Click);
            // 
            // btnFilter
            // 
            this.btnFilter.CheckOnClick = true;
            resources.ApplyResources(this.btnFilter, "btnFilter");
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // btnGoto
            // 
            this.btnGoto.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnGotoBase,
            this.btnGotoDuplicate});
            resources.ApplyResources(this.btnGoto, "btnGoto");
            this.btnGoto.Name = "btnGoto";
            // 
            // btnGotoBase
            // 
            this.btnGotoBase.Name = "btnGotoBase";
            resources.ApplyResources(this.btnGotoBase, "btnGotoBase");
            this.btnGotoBase.Click += new System.EventHandler(this.btnGotoBase_Click);
            // 
            // btnGotoDuplicate
            // 
            this.btnGotoDuplicate.Name = "btnGotoDuplicate";
            resources.ApplyResources(this.btnGotoDuplicate, "btnGotoDuplicate");
            this.btnGotoDuplicate.Click += new System.EventHandler(this.btnGotoDuplicate_Click);
            // 
            // tlpPager
            // 
            this.tlpPager.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tlpPager, "tlpPager");
            this.tlpPager.Controls.Add(this.linkNextPage, 7, 0);
            this.tlpPager.Controls.Add(this.linkPrevPage, 1, 0);
            this.tlpPager.Controls.Add(this.linkFirstPage, 0, 0);
            this.tlpPager.Controls.Add(this.linkLastPage, 8, 0);
            this.tlpPager.Controls.Add(this.lbPagesInfo, 10, 0);
            this.tlpPager.Controls.Add(this.tlpMiddleBlock, 4, 0);
            this.tlpPager.Controls.Add(this.tlpLeftBlock, 2, 0);
            this.tlpPager.Controls.Add(this.tlpRightBlock, 6, 0);
            this.tlpPager.Controls.Add(this.tlpLeftSeparator, 3, 0);
            this.tlpPager.Controls.Add(this.tlpRightSeparator, 5, 0);
            this.tlpPager.Controls.Add(this.btnReturnToList, 9, 0);
            this.tlpPager.Name = "tlpPager";
            // 
            // linkNextPage
            // 
            resources.ApplyResources(this.linkNextPage, "linkNextPage");
            this.linkNextPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkNextPage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkNextPage.LinkColor = System.Drawing.Color.Black;
            this.linkNextPage.Name = "linkNextPage";
            this.linkNextPage.TabStop = true;
            this.linkNextPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkNextPage_LinkClicked);
            // 
            // linkPrevPage
            // 
            resources.ApplyResources(this.linkPrevPage, "linkPrevPage");
            this.linkPrevPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkPrevPage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkPrevPage.LinkColor = System.Drawing.Color.Black;
            this.linkPrevPage.Name = "linkPrevPage";
            this.linkPrevPage.TabStop = true;
            this.linkPrevPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPrevPage_LinkClicked);
            // 
            // linkFirstPage
            // 
            resources.ApplyResources(this.linkFirstPage, "linkFirstPage");
            this.linkFirstPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkFirstPage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkFirstPage.LinkColor = System.Drawing.Color.Black;
            this.linkFirstPage.Name = "linkFirstPage";
            this.linkFirstPage.TabStop = true;
            this.linkFirstPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFirstPage_LinkClicked);
            // 
            // linkLastPage
            // 
            resources.ApplyResources(this.linkLastPage, "linkLastPage");
            this.linkLastPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkLastPage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLastPage.LinkColor = System.Drawing.Color.Black;
            this.linkLastPage.Name = "linkLastPage";
            this.linkLastPage.TabStop = true;
            this.linkLastPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLastPage_LinkClicked);
            // 
            // lbPagesInfo
            // 
            resources.ApplyResources(this.lbPagesInfo, "lbPagesInfo");
            this.lbPagesInfo.Name = "lbPagesInfo";
            // 
            // tlpMiddleBlock
            // 
            resources.ApplyResources(this.tlpMiddleBlock, "tlpMiddleBlock");
            this.tlpMiddleBlock.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            this.tlpMiddleBlock.Name = "tlpMiddleBlock";
            // 
            // tlpLeftBlock
            // 
            resources.ApplyResources(this.tlpLeftBlock, "tlpLeftBlock");
            this.tlpLeftBlock.Name = "tlpLeftBlock";
            // 
            // tlpRightBlock
            // 
            resources.ApplyResources(this.tlpRightBlock, "tlpRightBlock");
            this.tlpRightBlock.Name = "tlpRightBlock";
            // 
            // tlpLeftSeparator
            // 
            resources.ApplyResources(this.tlpLeftSeparator, "tlpLeftSeparator");
            this.tlpLeftSeparator.Name = "tlpLeftSeparator";
            // 
            // tlpRightSeparator
            // 
            resources.ApplyResources(this.tlpRightSeparator, "tlpRightSeparator");
            this.tlpRightSeparator.Name = "tlpRightSeparator";
            // 
            // btnReturnToList
            // 
            resources.ApplyResources(this.btnReturnToList, "btnReturnToList");
            this.btnReturnToList.Name = "btnReturnToList";
            this.btnReturnToList.UseVisualStyleBackColor = true;
            this.btnReturnToList.Click += new System.EventHandler(this.btnReturnToList_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.Controls.Add(this.tlpMain);
            this.Name = "FrmCertificates";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmCertificates_Load);
            this.Shown += new System.EventHandler(this.FrmCertificates_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmCertificates_FormClosing);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCertificates)).EndInit();
            this.contextMenuCertificate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificates)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tlpPager.ResumeLayout(false);
            this.tlpPager.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificateItems)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.RichTextBox lbGoodDesc;
        private System.Windows.Forms.DataGridView dgvCertificates;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnColumnVisible;
        private System.Windows.Forms.ContextMenuStrip contextMenuCertificate;
        private System.Windows.Forms.ToolStripMenuItem contextMenunewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenutemplateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenuissueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenuduplicateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenucorruptToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenudeleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenuoriginalCertificateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenuhasDuplicateToolStripMenuItem;
        private System.Windows.Forms.BindingSource bsCertificates;
        private System.Windows.Forms.ToolStripButton btnNewWe;
        private System.Windows.Forms.ToolStripButton btnViewWe;
        private System.Windows.Forms.ToolStripButton btnEditWe;
        private System.Windows.Forms.BindingSource bsCertificateItems;
        private System.Windows.Forms.ToolStripButton btnIssued;
        private System.Windows.Forms.ToolStripButton btnTemplate;
        private System.Windows.Forms.ToolStripButton btnCorrupt;
        private System.Windows.Forms.ToolStripButton btnDuplicate;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStripButton btnFilter;
        private System.Windows.Forms.ToolStripDropDownButton btnGoto;
        private System.Windows.Forms.ToolStripMenuItem btnGotoDuplicate;
        private System.Windows.Forms.ToolStripMenuItem btnGotoBase;
        private System.Windows.Forms.TableLayoutPanel tlpPager;
        private System.Windows.Forms.LinkLabel linkFirstPage;
        private System.Windows.Forms.LinkLabel linkPrevPage;
        private System.Windows.Forms.LinkLabel linkLastPage;
        private System.Windows.Forms.LinkLabel linkNextPage;
        private System.Windows.Forms.Label lbPagesInfo;
        private System.Windows.Forms.TableLayoutPanel tlpMiddleBlock;
        private System.Windows.Forms.TableLayoutPanel tlpLeftBlock;
        private System.Windows.Forms.TableLayoutPanel tlpRightBlock;
        private System.Windows.Forms.TableLayoutPanel tlpLeftSeparator;
        private System.Windows.Forms.TableLayoutPanel tlpRightSeparator;
        private System.Windows.Forms.Button btnReturnToList;
        private System.Windows.Forms.ToolStripDropDownButton btnExport;
        private System.Windows.Forms.ToolStripMenuItem toWordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toPdfToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnReferenceNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPrepared;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSender;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCustomer;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnExpert;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCreated;
        private System.Windows.Forms.ToolStripMenuItem contractSignedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mi_listToExcel;
        private DataGridViewDisableCheckBoxColumn ColumnContractSigned;
    }
}
