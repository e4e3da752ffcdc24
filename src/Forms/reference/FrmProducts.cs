/*
 * Shows a paged, searchable, sortable product list and, when opened with a non-zero mode, lets the
 * user pick one product and passes it on through the ChooseModel event. A ProductListAction holds
 * the filter expressions, sort and page state, and the handlers ask it to search, sort or move
 * pages before giving bsProducts a new list. Assigning that list raises DataSourceChanged, whose
 * handler rebinds the grid, writes the row range label and rebuilds the numbered page links, so
 * the pager follows the action's current page. Only the mode constructor creates the action that
 * the search, sort, choose and paging handlers rely on.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

#pragma warning disable 0168

#pragma warning disable 0219

using JalvaTor.Framework.action;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.util;
using JalvaTor.ZalsaLio.action;
using JalvaTor.ZalsaLio.Forms.events;
using JalvaTor.ZalsaLio.models;

#endregion

namespace JalvaTor.ZalsaLio.Forms.reference {
    public class FrmProducts:Form {
				/// <summary>
				/// Disposes the designer container, which owns bsProducts because it was created
				/// with that container, then lets the base form release the controls.
				/// </summary>
				protected override void Dispose(bool disposing) {
          if (disposing && (components != null)) {
            components.Dispose();
          }
          base.Dispose(disposing);
        }
		
		/// <summary>
		/// Builds the control tree with layout suspended; ApplyResources takes sizes, positions and
		/// texts for each control from the form's resource file, so many layout values live there.
		/// In the pager row the left block, left separator, middle block, right separator and right
		/// block sit in columns 2 to 6, which UpdatePageLayer resizes by index.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JalvaTor.ZalsaLio.Forms.reference.FrmProducts));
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
			this.columnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bsProducts = new System.Windows.Forms.BindingSource(this.components);
			this.tlpMain.SuspendLayout();
			this.tlpPager.SuspendLayout();
			this.tlpButtons.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tlpFilter.SuspendLayout();
			this.tlpFilterButton.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsProducts)).BeginInit();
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
            this.columnTitle});
			this.dgvList.DataSource = this.bsProducts;
			resources.ApplyResources(this.dgvList, "dgvList");
			this.dgvList.Name = "dgvList";
			this.dgvList.ReadOnly = true;
			this.dgvList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvList_CellDoubleClick);
			this.dgvList.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvList_ColumnHeaderMouseClick);
			this.dgvList.CurrentCellChanged += new System.EventHandler(this.dgvList_CurrentCellChanged);
			// 
			// columnId
			// 
			resources.ApplyResources(this.columnId, "columnId");
			this.columnId.Name = "columnId";
			this.columnId.ReadOnly = true;
			// 
			// columnTitle
			// 
			resources.ApplyResources(this.columnTitle, "columnTitle");
			this.columnTitle.Name = "columnTitle";
			this.columnTitle.ReadOnly = true;
			// 
			// bsProducts
			// 
			this.bsProducts.DataSourceChanged += new System.EventHandler(this.bsProducts_DataSourceChanged);
			// 
			// FrmProducts
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tlpMain);
			this.Name = "FrmProducts";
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
			((System.ComponentModel.ISupportInitialize)(this.bsProducts)).EndInit();
			this.ResumeLayout(false);
		}
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tlpMain;
		private System.Windows.Forms.DataGridView dgvList;
		private System.Windows.Forms.BindingSource bsProducts;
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
		private System.Windows.Forms.DataGridViewTextBoxColumn columnTitle;
		
    		
    		/// <summary>
    		/// Builds only the controls and leaves currentAction null.
    		/// </summary>
    		public FrmProducts() {
            InitializeComponent();
        }
    	
    		/// <summary>
    		/// Setting DataSource here already raises DataSourceChanged before InitForm runs. The
    		/// closing search then loads the first results and rebuilds the pager.
    		/// </summary>
    		public FrmProducts(uint formMode):this() {
            this.formMode = formMode;
            currentAction = new ProductListAction();
            bsProducts.DataSource = currentAction.List;
            InitForm();
            InitGrid();
            btnSearch_Click(null,null);
        }
    	
    		/// <summary>
    		/// Holds the expressions, sort fields, page position and loaded rows that most handlers
    		/// below read or change.
    		/// </summary>
    		protected ProductListAction currentAction;
    		
    		
    		/// <summary>
    		/// Zero means browse only: the Choose button is hidden, and a double-click neither
    		/// raises ChooseModel nor closes the form. Any other value enables choosing.
    		/// </summary>
    		uint formMode=0;
    		
    		
    		
    		/// <summary>
    		/// Name of the column that last held the current cell, not its data property. It
    		/// survives when the current cell becomes null, so a search on an empty result still
    		/// knows its column.
    		/// </summary>
    		string selectedColumn = string.Empty;
    		int columnIdx;
    		int rowIdx;
    		ResourceManager localRm;
    		/// <summary>
    		/// Rebuilt from the action's page and page count on every pager refresh.
    		/// </summary>
    		PagerStrategy pagerStrategy;
    		
    		void InitForm() {
          localRm = new ResourceManager(typeof(FrmProducts));
          btnChoose.Visible = formMode != 0;

          // The action is asked for 1000 rows at a time. The last-page link divides the scroller's
          // total row count by this value.
          currentAction.RowCount = 1000;

          bsProducts.DataSource = new BindingList<Product>(currentAction.List);

          // With no scroller, no strategy is built here, and UpdatePageLayer also returns early.
          Scroller<Product> scroller=currentAction.getScroller();
          if(scroller!=null) {
            scroller.SelectPos = 1;
            pagerStrategy = new PagerStrategy(scroller.SelectPos,(int)Math.Round((float)scroller.AllRowCount/scroller.RowCount),3,3,3);
          }
        }
    
    		/// <summary>
    		/// Binds the two columns by property name. The Id column is hidden but is still read by
    		/// name, as "columnId", when a row is chosen.
    		/// </summary>
    		public void InitGrid() {
          dgvList.RowHeadersWidth = 25;

          columnId.DataPropertyName = "Id";
          columnId.Visible = false;

          columnTitle.DataPropertyName = "Title";

          // Index 1 is the Title column, sized to fit every loaded cell.
          dgvList.AutoResizeColumn(1, DataGridViewAutoSizeColumnMode.AllCells);
        }
        
        public void btnSearch_Click(object sender,EventArgs e) {
          // The quick-find box is emptied first; its TextChanged handler returns at once on empty
          // text, so this does not move the current cell.
          tbFilter.Text = "";

          if(!string.IsNullOrEmpty(rtbSearch.Text.Trim())) {
            
            string columnName = "";

            // The search value goes only to the expression of the current cell's column. With no
            // current cell (an empty result) the column last current is searched.
            if(dgvList.CurrentCell != null) {
              columnName = dgvList.CurrentCell.OwningColumn.DataPropertyName;
            } else if(!string.IsNullOrEmpty(selectedColumn)) {
              columnName = dgvList.Columns[selectedColumn].DataPropertyName;
            }

            // A column without a data property name gets no expression, and the search runs with
            // the expressions as they already stand.
            if (!string.IsNullOrEmpty(columnName)) {
              currentAction.getExpression(columnName).ExpValue = rtbSearch.Text.Trim();
            }

          } else {

            // An empty search box resets the Title expression (a product has no code), so find returns the
            // unfiltered list.
            currentAction.getExpression("Title").ExpValue = null;
          }

          currentAction.find();

          // Under Mono the grid seeks the old position in the new rows and throws when a shorter list
          // lacks it, so the position goes to the first row before each list that may be shorter.
          bsProducts.Position = 0;
          // A new BindingList raises DataSourceChanged even when List returns the same object,
          // so the range label and the page links are rebuilt.
          bsProducts.DataSource = new BindingList<Product>(currentAction.List);

          // Makes bound controls reread the items; false because the item properties themselves
          // are unchanged.
          bsProducts.ResetBindings(false);
        }
        
        void btnClose_Click(object sender, EventArgs e) {
          Close();
        }
    
    		/// <summary>
    		/// Runs on double-click and from the Choose button, which passes null arguments, so it
    		/// reads the grid's current row and never the event args. It stops on a missing row, a
    		/// negative index or an empty hidden id.
    		/// </summary>
    		private void dgvList_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {

          if (dgvList.CurrentRow == null) {
            return;
          }

          if (dgvList.CurrentRow.Index<0) {
            return;
          }

          if (dgvList.CurrentRow.Cells["columnId"].Value == null) {
            return;
          }

          // Loads the product by the hidden id. A null model stops here, before any event or
          // close.
          currentAction.setModelById(dgvList.CurrentRow.Cells["columnId"].Value);

          if (currentAction.getModel() == null) {
            return;
          }

          if (formMode == 0) {
            return;
          }

          OnChooseModel(currentAction.getModel());

          Close();
        }
        
        void btnChoose_Click(object sender, EventArgs e) {
          dgvList_CellDoubleClick(null,null);
        }
		
				/// <summary>
				/// Sorts through the action by the clicked column's data property. Headers whose
				/// column has no data property are ignored.
				/// </summary>
				private
									void
									dgvList_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
          DataGridViewColumn column = dgvList.Columns[e.ColumnIndex];
          string propName = column.DataPropertyName;

          if (string.IsNullOrEmpty(propName)) {
            return;
          }

          currentAction.sort(propName);
          // The action's List itself is assigned here rather than a new BindingList, so the
          // bindings are reset explicitly on the next line.
          bsProducts.DataSource = currentAction.List;
          bsProducts.ResetBindings(false);
          // The glyph shows Ascending when the action has no sort field for this property or that
          // field is ascending, otherwise Descending.
          column.HeaderCell.SortGlyphDirection = ((currentAction.getSortField(propName) == null ||
                                                   currentAction.getSortField(propName).isAsc()) ?
                                                  SortOrder.Ascending : SortOrder.Descending);
          dgvList.Refresh();
        }
        
        /// <summary>
        /// Quick find moves to the first loaded row whose value in the remembered column starts
        /// with the typed text, ignoring case; typing "ab " matches a title "Abc" because the typed
        /// text is trimmed. Only rows already in the grid are searched, and nothing happens until
        /// some cell has been current.
        /// </summary>
        void tbFilter_TextChanged(object sender, EventArgs e) {
          if(tbFilter.Text.Trim().Length==0 || string.IsNullOrEmpty(selectedColumn)) {
            return;
          }
				  DataGridViewRow gridRow = (from DataGridViewRow r in dgvList.Rows
                                     where Convert.ToString(r.Cells[selectedColumn].Value).ToLower().StartsWith(
                                       tbFilter.Text.Trim().ToLower())
                                     select r).FirstOrDefault();

          if (gridRow != null) {
            // Uses the remembered column index, so the current cell moves between rows but stays
            // in the same column.
            dgvList.CurrentCell = dgvList[columnIdx, gridRow.Index];
          }
        }

    		/// <summary>
    		/// A null current cell returns early, keeping the last column and row for search and
    		/// quick find.
    		/// </summary>
    		void dgvList_CurrentCellChanged(object sender, EventArgs e) {
          if (dgvList.CurrentCell == null) {
            return;
          }
          selectedColumn = dgvList.CurrentCell.OwningColumn.Name;
          columnIdx = dgvList.CurrentCell.ColumnIndex;
          rowIdx = dgvList.CurrentCell.RowIndex;
        }
        
        /// <summary>
        /// The search that follows sees an empty box, resets the Title expression and reloads the
        /// list.
        /// </summary>
        void btnClear_Click(object sender, EventArgs e) {
          
          rtbSearch.Text = string.Empty;
          tbFilter.Text = string.Empty;
          
          btnSearch_Click(this,new EventArgs());
        }
        
        /// <summary>
        /// Has the EventHandler signature, so it can be attached to an event that signals changed
        /// data; it clears both boxes and reloads.
        /// </summary>
        public void OnUpdateList(object sender,EventArgs e) {
          btnClear_Click(this,new EventArgs());
        }
        
        #region ChooseEvent


        public event ChooseModelEventHandler ChooseModel;
        public delegate void ChooseModelEventHandler(object sender, ChooseEventArgs<Product> e);

        /// <summary>
        /// Raises ChooseModel with the picked product. With no subscribers nothing happens.
        /// </summary>
        public virtual void OnChooseModel(Product model) {
          if (ChooseModel != null)
            ChooseModel(this, new ChooseEventArgs<Product>(model));
        }

        #endregion
    
				#region Pager logic


        /// <summary>
        /// Returns early, leaving the links as they were, when there is no scroller or its RowCount
        /// is zero. Otherwise each link group and separator is emptied and refilled, and its pager
        /// column is set to 51 pixels per control: a 50-pixel column plus one. Three links give
        /// 153, and an empty separator gives 0.
        /// </summary>
        void UpdatePageLayer(Scroller<Product> scroller) {
          if (scroller == null || scroller.RowCount == 0) {
            return;
          }
          pagerStrategy = new PagerStrategy(currentAction.getPage(),currentAction.getPageAmount(),3,3,3);
          // First and Prev follow hasPrev; Next and Last follow hasNext.
          linkFirstPage.Enabled = scroller.hasPrev();
          linkPrevPage.Enabled = scroller.hasPrev();
          linkNextPage.Enabled = scroller.hasNext();
          linkLastPage.Enabled = scroller.hasNext();

          int col = 0;

          //Очищаем левую границу страниц
          tlpLeftBlock.ColumnStyles.Clear();
          tlpLeftBlock.Controls.Clear();
          //Устанавливаем необходимое количество колонок в левой границе страниц
          tlpLeftBlock.ColumnCount = pagerStrategy.getLeftSize();
          //Заполняем левую границу страниц
          for (int i = 0; i < pagerStrategy.getLeftSize(); i++) {
            tlpLeftBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute,50));
            LinkLabel linkLabel = null;
            int page = currentAction.getPage();
            // getPage is one-based while i is zero-based, so index i is the current page when page
            // equals i + 1. Its link is drawn disabled and sunken.
            if (page == (i + 1)) {
              linkLabel = CreateLinkPageNumber(i, false);
            } else {
              linkLabel = CreateLinkPageNumber(i, true);
            }
            tlpLeftBlock.Controls.Add(linkLabel, col, 0);
            col++;
          }
          tlpPager.ColumnStyles[2].SizeType = SizeType.Absolute;
          tlpPager.ColumnStyles[2].Width = tlpLeftBlock.Controls.Count * 50 + tlpLeftBlock.Controls.Count;

          //Очищаем левый разделитель
          tlpLeftSeparator.ColumnStyles.Clear();
          tlpLeftSeparator.Controls.Clear();
          // The separator takes a column only when the strategy reports a gap between the blocks.
          if (pagerStrategy.hasLeftSeparator()) {
            tlpLeftSeparator.ColumnCount = 1;
            tlpLeftSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute,50));
            tlpLeftSeparator.Controls.Add(CreatePageNumberSeparator(),0,0);

          }
          tlpPager.ColumnStyles[3].SizeType = SizeType.Absolute;
          tlpPager.ColumnStyles[3].Width = tlpLeftSeparator.Controls.Count * 50 + tlpLeftSeparator.Controls.Count;

          //Очищаем середину страниц
          tlpMiddleBlock.ColumnStyles.Clear();
          tlpMiddleBlock.Controls.Clear();
          //Устанавливаем необходимое количество колонок в грани
          tlpMiddleBlock.ColumnCount = pagerStrategy.getMiddleSize();
          //Заполняем середину страниц
          col = 0;
          // The middle block holds getMiddleSize zero-based page indexes starting at
          // getFirstNumberPageInMiddle.
          for (int j = pagerStrategy.getFirstNumberPageInMiddle(); j < (pagerStrategy.getMiddleSize() + pagerStrategy.getFirstNumberPageInMiddle()); j++) {
            tlpMiddleBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute,50));
            LinkLabel linkLabel = null;
            if (currentAction.getPage() == (j + 1)) {
              linkLabel = CreateLinkPageNumber(j, false);
            } else {
              linkLabel = CreateLinkPageNumber(j, true);
            }
            tlpMiddleBlock.Controls.Add(linkLabel, col, 0);
            col++;
          }
          tlpPager.ColumnStyles[4].SizeType = SizeType.Absolute;
          tlpPager.ColumnStyles[4].Width = tlpMiddleBlock.Controls.Count * 50 + tlpMiddleBlock.Controls.Count;

          //Очищаем правый разделитель
          tlpRightSeparator.ColumnStyles.Clear();
          tlpRightSeparator.Controls.Clear();
          if (pagerStrategy.hasRightSeparator()) {
            tlpRightSeparator.ColumnCount = 1;
            tlpRightSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute,50));
            tlpRightSeparator.Controls.Add(CreatePageNumberSeparator(),0,0);
          }
          tlpPager.ColumnStyles[5].SizeType = SizeType.Absolute;
          tlpPager.ColumnStyles[5].Width = tlpRightSeparator.Controls.Count * 50 + tlpRightSeparator.Controls.Count;

          //Очищаем правую границу страниц
          tlpRightBlock.ColumnStyles.Clear();
          tlpRightBlock.Controls.Clear();
          //Устанавливаем необходимое количество колонок в правой границе страниц
          tlpRightBlock.ColumnCount = pagerStrategy.getRightSize();
          //Заполняем правую границу страниц
          col = 0;
          // Runs up to getPageTotal exclusive, so the last index is the total minus one, shown as
          // the last page number.
          for (int k = pagerStrategy.getFirstNumberPageInRight(); k < pagerStrategy.getPageTotal(); k++) {
            tlpRightBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute,50));
            LinkLabel linkLabel = null;
            int page = currentAction.getPage();
            if (page == (k + 1)) {
              linkLabel = CreateLinkPageNumber(k, false);
            } else {
              linkLabel = CreateLinkPageNumber(k, true);
            }
            tlpRightBlock.Controls.Add(linkLabel, col, 0);
            col++;
          }
          tlpPager.ColumnStyles[6].SizeType = SizeType.Absolute;
          tlpPager.ColumnStyles[6].Width = tlpRightBlock.Controls.Count * 50 + tlpRightBlock.Controls.Count;

        }

        #region Методы

        /// <summary>
        /// The "..." label is disabled, so the gap it marks cannot be clicked.
        /// </summary>
        Control CreatePageNumberSeparator() {
          LinkLabel linkLabel = new LinkLabel {
            Text = "...",
            Dock = DockStyle.Fill,
            Font = new Font(DefaultFont.FontFamily,10,FontStyle.Bold),
            LinkColor = Color.Black,
            TextAlign = ContentAlignment.MiddleCenter,
            LinkBehavior = LinkBehavior.NeverUnderline,
            Enabled = false,
          };
          return linkLabel;
        }

        /// <summary>
        /// pageNumber is zero-based. The text shows it plus one padded to three digits, so index 4
        /// gives "005", and Tag keeps the one-based number for the click handler. An inactive link,
        /// the current page, is disabled with a Fixed3D border.
        /// </summary>
        LinkLabel CreateLinkPageNumber(int pageNumber,bool active) {
          LinkLabel linkLabel = new LinkLabel {
            Text = (pageNumber + 1).ToString("000"),
            Dock = DockStyle.Fill,
            Font = new Font(DefaultFont.FontFamily,10,FontStyle.Bold),
            LinkColor = Color.Black,
            TextAlign = ContentAlignment.MiddleCenter,
            LinkBehavior = LinkBehavior.NeverUnderline,
            Tag = pageNumber + 1,
          };
          linkLabel.LinkClicked += linkPageNumber_LinkClicked;
          linkLabel.Enabled = active;
          if (!active)
            linkLabel.BorderStyle = BorderStyle.Fixed3D;
          else
            linkLabel.BorderStyle = BorderStyle.FixedSingle;

          return linkLabel;
        }
        private
								void linkPageNumber_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
          // Only links made by CreateLinkPageNumber carry a Tag, an int holding the one-based page
          // number.
          if ((sender as LinkLabel).Tag == null) return;
          int pageNumber = (int)(sender as LinkLabel).Tag;
          currentAction.setPage(pageNumber);

          bsProducts.Position = 0;
          // A new BindingList raises DataSourceChanged, which rebuilds the label and the page
          // links around the new page.
          bsProducts.DataSource = new BindingList<Product>(currentAction.List);
        } 
        private
								void UpdateScrollerLayer() {
          
          // getFirst is shown plus one; with getFirst 1000, getLast 2000 and 2500 rows in all, the
          // label reads "1001 .. 2000 из 2500".
          lbPagesInfo.Text = (currentAction.getFirst() + 1) + " .. " + currentAction.getLast() +
                                 " из " + currentAction.getAllRowCount();
        }


				private
								void linkFirstPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
          currentAction.first();
          // The scroller's SelectPos is kept in step with the page the action moved to.
          currentAction.getScroller().SelectPos = 1;
          bsProducts.DataSource = new BindingList<Product>(currentAction.List);
        }

        private
								void linkPrevPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
          currentAction.prev();
          currentAction.getScroller().SelectPos -= 1;
          bsProducts.DataSource = new BindingList<Product>(currentAction.List);
        }

        private
								void linkNextPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
          currentAction.next();
          currentAction.getScroller().SelectPos += 1;
          // Next can land on the last page, which may hold fewer rows, so the position goes to the
          // first row first.
          bsProducts.Position = 0;
          bsProducts.DataSource = new BindingList<Product>(currentAction.List);
        }

				private
								void linkLastPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
          currentAction.last();

          // The last page number is the row total divided by the page size, rounded up: 2500 rows
          // at 1000 per page give 2.5, so page 3.
          currentAction.getScroller().SelectPos = (int)Math.Ceiling((float)currentAction.getScroller().AllRowCount /
                   currentAction.getScroller().RowCount);
          bsProducts.Position = 0;
          bsProducts.DataSource = new BindingList<Product>(currentAction.List);
        }  
        #endregion
				/// <summary>
				/// Every new list ends here. The grid is rebound and repainted at once, then the
				/// range label and the page links are rebuilt from the action's state.
				/// </summary>
				private
										void bsProducts_DataSourceChanged(object sender, EventArgs e) {
          bsProducts.ResetBindings(false);
          dgvList.DataSource = bsProducts;
          dgvList.Invalidate();
          dgvList.Update();

          UpdateScrollerLayer();
          UpdatePageLayer(currentAction.getScroller());
        }
        #endregion
    }
}
