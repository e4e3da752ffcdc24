#pragma warning disable 1591

namespace JalvaTor.ZalsaLio.Forms.reference {
    
    
    /// <summary>
    /// Экранная форма служебная
    /// </summary>
    public partial class FrmWmiList : global::System.Windows.Forms.Form {
        
        private global::System.ComponentModel.IContainer components;
        #region Controls
        private global::System.Windows.Forms.TableLayoutPanel tlpMain;
        private global::System.Windows.Forms.DataGridView dgvList;
        private global::System.Windows.Forms.BindingSource bsWmiList;
        private global::System.Windows.Forms.GroupBox groupBox1;
        private global::System.Windows.Forms.TableLayoutPanel tlpFilter;
        private global::System.Windows.Forms.RichTextBox rtbSearch;
        private global::System.Windows.Forms.Label labelFilterInfo;
        private global::System.Windows.Forms.Label labelFilter;
        private global::System.Windows.Forms.TextBox tbFilter;
        private global::System.Windows.Forms.TableLayoutPanel tlpFilterButton;
        private global::System.Windows.Forms.Button btnSearch;
        private global::System.Windows.Forms.Button btnClear;
        private global::System.Windows.Forms.TableLayoutPanel tlpButtons;
        private global::System.Windows.Forms.Button btnChoose;
        private global::System.Windows.Forms.Button btnClose;
        private global::System.Windows.Forms.TableLayoutPanel tlpPager;
        private global::System.Windows.Forms.LinkLabel linkNextPage;
        private global::System.Windows.Forms.LinkLabel linkPrevPage;
        private global::System.Windows.Forms.LinkLabel linkFirstPage;
        private global::System.Windows.Forms.LinkLabel linkLastPage;
        private global::System.Windows.Forms.Label lbPagesInfo;
        private global::System.Windows.Forms.TableLayoutPanel tlpMiddleBlock;
        private global::System.Windows.Forms.TableLayoutPanel tlpLeftBlock;
        private global::System.Windows.Forms.TableLayoutPanel tlpRightBlock;
        private global::System.Windows.Forms.TableLayoutPanel tlpLeftSeparator;
        private global::System.Windows.Forms.TableLayoutPanel tlpRightSeparator;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn columnId;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn columnCode;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn columnTitle;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn columnAddress;
		#endregion Controls
        protected override void Dispose(bool disposing) {
            if ((disposing && (components != null))) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWmiList));
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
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
			this.bsWmiList = new System.Windows.Forms.BindingSource(this.components);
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
			this.columnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tlpMain.SuspendLayout();
			this.tlpButtons.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tlpFilter.SuspendLayout();
			this.tlpFilterButton.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsWmiList)).BeginInit();
			this.tlpPager.SuspendLayout();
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
            this.columnTitle,
            this.columnAddress});
			this.dgvList.DataSource = this.bsWmiList;
			resources.ApplyResources(this.dgvList, "dgvList");
			this.dgvList.Name = "dgvList";
			this.dgvList.ReadOnly = true;
			this.dgvList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvList_CellDoubleClick);
			this.dgvList.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvList_ColumnHeaderMouseClick);
			this.dgvList.CurrentCellChanged += new System.EventHandler(this.dgvList_CurrentCellChanged);
			// 
			// bsWmiList
			// 
			this.bsWmiList.DataSourceChanged += new System.EventHandler(this.bsWmiList_DataSourceChanged);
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
			// columnAddress
			// 
			resources.ApplyResources(this.columnAddress, "columnAddress");
			this.columnAddress.Name = "columnAddress";
			this.columnAddress.ReadOnly = true;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tlpMain);
			this.Name = "FrmWmiList";
			this.ShowIcon = false;
			this.tlpMain.ResumeLayout(false);
			this.tlpButtons.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tlpFilter.ResumeLayout(false);
			this.tlpFilter.PerformLayout();
			this.tlpFilterButton.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsWmiList)).EndInit();
			this.tlpPager.ResumeLayout(false);
			this.tlpPager.PerformLayout();
			this.ResumeLayout(false);
		}
    }
}
#pragma warning restore 1591
