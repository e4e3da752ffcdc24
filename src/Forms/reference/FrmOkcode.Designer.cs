namespace JalvaTor.ZalsaLio.Forms.reference
{
    partial class FrmOkcode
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmOkcode));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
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
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnChoose = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tlpFilter = new System.Windows.Forms.TableLayoutPanel();
            this.rtbSearch = new System.Windows.Forms.RichTextBox();
            this.labelFilterInfo = new System.Windows.Forms.Label();
            this.labelFilter = new System.Windows.Forms.Label();
            this.tbFilter = new System.Windows.Forms.TextBox();
            this.tlpFilterButton = new System.Windows.Forms.TableLayoutPanel();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.dgvList = new System.Windows.Forms.DataGridView();
            this.bsOkcodeList = new System.Windows.Forms.BindingSource(this.components);
            this.columnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tlpMain.SuspendLayout();
            this.tlpPager.SuspendLayout();
            this.tlpButtons.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tlpFilter.SuspendLayout();
            this.tlpFilterButton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsOkcodeList)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.tlpPager, 0, 0);
            this.tlpMain.Controls.Add(this.tlpButtons, 0, 3);
            this.tlpMain.Controls.Add(this.groupBox1, 0, 2);
            this.tlpMain.Controls.Add(this.dgvList, 0, 1);
            this.tlpMain.Name = "tlpMain";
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
            // tlpButtons
            // 
            resources.ApplyResources(this.tlpButtons, "tlpButtons");
            this.tlpButtons.Controls.Add(this.btnChoose, 2, 0);
            this.tlpButtons.Controls.Add(this.btnClose, 3, 0);
            this.tlpButtons.Name = "tlpButtons";
            // 
            // btnChoose
            // 
            resources.ApplyResources(this.btnChoose, "btnChoose");
            this.btnChoose.Name = "btnChoose";
            this.btnChoose.UseVisualStyleBackColor = true;
            this.btnChoose.Click += new System.EventHandler(this.btnChoose_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tlpFilter);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tlpFilter
            // 
            resources.ApplyResources(this.tlpFilter, "tlpFilter");
            this.tlpFilter.Controls.Add(this.rtbSearch, 0, 1);
            this.tlpFilter.Controls.Add(this.labelFilterInfo, 0, 0);
            this.tlpFilter.Controls.Add(this.labelFilter, 1, 0);
            this.tlpFilter.Controls.Add(this.tbFilter, 1, 1);
            this.tlpFilter.Controls.Add(this.tlpFilterButton, 0, 2);
            this.tlpFilter.Name = "tlpFilter";
            // 
            // rtbSearch
            // 
            resources.ApplyResources(this.rtbSearch, "rtbSearch");
            this.rtbSearch.Name = "rtbSearch";
            // 
            // labelFilterInfo
            // 
            resources.ApplyResources(this.labelFilterInfo, "labelFilterInfo");
            this.labelFilterInfo.Name = "labelFilterInfo";
            // 
            // labelFilter
            // 
            resources.ApplyResources(this.labelFilter, "labelFilter");
            this.labelFilter.Name = "labelFilter";
            // 
            // tbFilter
            // 
            resources.ApplyResources(this.tbFilter, "tbFilter");
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.TextChanged += new System.EventHandler(this.tbFilter_TextChanged);
            // 
            // tlpFilterButton
            // 
            resources.ApplyResources(this.tlpFilterButton, "tlpFilterButton");
            this.tlpFilter.SetColumnSpan(this.tlpFilterButton, 2);
            this.tlpFilterButton.Controls.Add(this.btnSearch, 0, 0);
            this.tlpFilterButton.Controls.Add(this.btnClear, 1, 0);
            this.tlpFilterButton.Name = "tlpFilterButton";
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // dgvList
            // 
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.AutoGenerateColumns = false;
            this.dgvList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnId,
            this.columnCode,
            this.columnTitle});
            this.dgvList.DataSource = this.bsOkcodeList;
            resources.ApplyResources(this.dgvList, "dgvList");
            this.dgvList.Name = "dgvList";
            this.dgvList.ReadOnly = true;
            this.dgvList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvList_CellDoubleClick);
            this.dgvList.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvList_ColumnHeaderMouseClick);
            this.dgvList.CurrentCellChanged += new System.EventHandler(this.dgvList_CurrentCellChanged);
            // 
            // bsOkcodeList
            // 
            this.bsOkcodeList.AllowNew = false;
            this.bsOkcodeList.DataSourceChanged += new System.EventHandler(this.bsOkcodeList_DataSourceChanged);
            // 
            // columnId
            // 
            resources.ApplyResources(this.columnId, "columnId");
            this.columnId.Name = "columnId";
            this.columnId.ReadOnly = true;
            // 
            // columnCode
            // 
            resources.ApplyResources(this.columnCode, "columnCode");
            this.columnCode.Name = "columnCode";
            this.columnCode.ReadOnly = true;
            // 
            // columnTitle
            // 
            resources.ApplyResources(this.columnTitle, "columnTitle");
            this.columnTitle.Name = "columnTitle";
            this.columnTitle.ReadOnly = true;
            // 
            // FrmOkcode
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "FrmOkcode";
            this.ShowIcon = false;
            this.tlpMain.ResumeLayout(false);
            this.tlpPager.ResumeLayout(false);
            this.tlpPager.PerformLayout();
            this.tlpButtons.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tlpFilter.ResumeLayout(false);
            this.tlpFilter.PerformLayout();
            this.tlpFilterButton.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsOkcodeList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.DataGridView dgvList;
        private System.Windows.Forms.BindingSource bsOkcodeList;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tlpFilter;
        private System.Windows.Forms.RichTextBox rtbSearch;
        private System.Windows.Forms.Label labelFilterInfo;
        private System.Windows.Forms.Label labelFilter;
        private System.Windows.Forms.TextBox tbFilter;
        private System.Windows.Forms.TableLayoutPanel tlpFilterButton;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        private System.Windows.Forms.Button btnChoose;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TableLayoutPanel tlpPager;
        private System.Windows.Forms.LinkLabel linkNextPage;
        private System.Windows.Forms.LinkLabel linkPrevPage;
        private System.Windows.Forms.LinkLabel linkFirstPage;
        private System.Windows.Forms.LinkLabel linkLastPage;
        private System.Windows.Forms.Label lbPagesInfo;
        private System.Windows.Forms.TableLayoutPanel tlpMiddleBlock;
        private System.Windows.Forms.TableLayoutPanel tlpLeftBlock;
        private System.Windows.Forms.TableLayoutPanel tlpRightBlock;
        private System.Windows.Forms.TableLayoutPanel tlpLeftSeparator;
        private System.Windows.Forms.TableLayoutPanel tlpRightSeparator;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnId;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnTitle;
    }
}
