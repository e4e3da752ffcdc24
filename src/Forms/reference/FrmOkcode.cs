/*
 * Shows one page of Okcod rows in a grid and lets the user search, sort, quick-find, page through
 * them and, in choose mode, pick one row and hand it to subscribers of ChooseModel. All querying,
 * sorting, paging and model lookup go through currentAction; the form only moves its List into
 * bsOkcodeList. Every assignment to bsOkcodeList.DataSource raises DataSourceChanged, whose
 * handler rebinds the grid and rebuilds the range label and page links, so searches and page jumps
 * end by assigning a new list. Each cell that becomes current is recorded; the search button and
 * the quick-find box later use that column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using System.Runtime.CompilerServices;
using JalvaTor.ZalsaLio.models;
using JalvaTor.ZalsaLio.Forms.events;
using JalvaTor.ZalsaLio.action;
using JalvaTor.Framework.util;

namespace JalvaTor.ZalsaLio.Forms.reference
{
    public partial class FrmOkcode : Form
    {
        /// <summary>
        /// Holds the search expressions, sort fields, scroller position and the model chosen by id;
        /// every data operation on the form goes through it.
        /// </summary>
        protected OkcodListAction currentAction;

        /// <summary>
        /// Zero means browse only: the Choose button is hidden and a double-click loads the model
        /// but does not raise ChooseModel or close the form; any other value enables choosing.
        /// </summary>
        private uint formMode;
        private ResourceManager localRm;

        /// <summary>
        /// Column index of the last current cell; quick-find puts the found row's current cell in
        /// this column.
        /// </summary>
        private int columnIdx = 0;
        private int rowIdx = 0;

        public delegate void ChooseModelEventHandler(object sender, ChooseEventArgs<Okcod> e);

        /// <summary>
        /// Replaced with a new instance on each UpdatePageLayer run, from the action's current page
        /// and page count.
        /// </summary>
        private PagerStrategy pagerStrategy = null;

        private ChooseModelEventHandler chooseModelHandler;

        /// <summary>
        /// Grid column Name (not the data property) of the last current cell; stays empty until a
        /// cell has been current, and until then quick-find does nothing.
        /// </summary>
        private String selectedColumn = String.Empty;

        #region FrmOkcode
        /*
         * Конструктор формы. Требует внутренней инициализации. Для использования в режиме выбора
         * модели следует использовать второй конструктор
         */

        public FrmOkcode()
        {
            // Only builds the controls: currentAction stays null, so loading data and the handlers
            // that touch it need the formMode constructor.
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: the action must exist before the first DataSource assignment, because
        /// DataSourceChanged reads its scroller; the final call runs the first query with an empty
        /// search box, which clears the Title and Code expressions.
        /// </summary>
        public FrmOkcode(uint formMode)
            : this()
        {
            this.formMode = formMode;
            currentAction = new OkcodListAction();
            bsOkcodeList.DataSource = currentAction.List;
            InitForm();
            InitGrid();
            btnSearch_Click(null, null);
        }
        #endregion

        /// <summary>
        /// Sets the page size the action uses to 1000 rows and rebinds the list so the pager is
        /// built with that size.
        /// </summary>
        private void InitForm()
        {
            localRm = new ResourceManager(typeof(FrmOkcode));
            // Display the appropriate buttons.
            btnChoose.Visible = (formMode != 0) ? true : false;
            currentAction.RowCount = 1000;
            bsOkcodeList.DataSource = new BindingList<Okcod>(currentAction.List);
            Framework.util.Scroller<Okcod> scroller = currentAction.getScroller();
            if (scroller != null)
            {
                scroller.SelectPos = 1;
                // Page count here is rounded to nearest, e.g. 2000 rows at 1000 per page give 2.
                pagerStrategy = new PagerStrategy(scroller.SelectPos, (int)Math.Round((float)scroller.AllRowCount / (float)scroller.RowCount), 3, 3, 3);
            }

        }

        public void InitGrid()
        {
            dgvList.RowHeadersWidth = 25;
            columnId.DataPropertyName = "Id";
            columnId.Visible = false;
            columnCode.DataPropertyName = "Code";
            columnTitle.DataPropertyName = "Title";
            dgvList.AutoResizeColumn(1, DataGridViewAutoSizeColumnMode.AllCells);
            dgvList.AutoResizeColumn(2, DataGridViewAutoSizeColumnMode.AllCells);
        }

        /// <summary>
        /// Clearing the quick-find box first raises its TextChanged, which returns at once on blank
        /// text.
        /// </summary>
        public void btnSearch_Click(object sender, EventArgs e)
        {
            tbFilter.Text = "";

            if (!String.IsNullOrEmpty(rtbSearch.Text.Trim()))
            {
                // The searched column comes from the current cell, or, when the grid has none,
                // from the column name last recorded by CurrentCellChanged, looked up back to its
                // data property.
                String columnName = "";
                if (dgvList.CurrentCell != null)
                { columnName = dgvList.CurrentCell.OwningColumn.DataPropertyName; }
                else if (!String.IsNullOrEmpty(this.selectedColumn))
                { columnName = dgvList.Columns[this.selectedColumn].DataPropertyName; }

                if (!String.IsNullOrEmpty(columnName))
                {
                    // Only the current column's expression is set; the other column keeps whatever
                    // value it had. With no current cell (an empty result) the column last current
                    // is searched.
                    currentAction.getExpression(columnName).ExpValue = rtbSearch.Text.Trim();
                }
            }
            else
            {
                // A blank search box clears both expressions, so find returns the unfiltered list.
                currentAction.getExpression("Title").ExpValue = null;
                currentAction.getExpression("Code").ExpValue = null;
            }
            currentAction.find();
            // Under Mono the grid seeks the old position in the new rows and throws when a shorter list
            // lacks it, so the position goes to the first row before each list that may be shorter.
            bsOkcodeList.Position = 0;
            // A new BindingList raises DataSourceChanged even when List returns the same object as
            // before, so the range label and the pager are rebuilt.
            bsOkcodeList.DataSource = new BindingList<Okcod>(currentAction.List);
            // Refreshes bound rows in case the grid still shows items from before the query ran.
            bsOkcodeList.ResetBindings(false);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Also called by the Choose button with null arguments, so it reads only the grid's
        /// current row and ignores the event data.
        /// </summary>
        private void dgvList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dgvList.CurrentRow == null)
            {
                return;
            }

            if (dgvList.CurrentRow.Index < 0)
            {
                return;
            }

            if (dgvList.CurrentRow.Cells["columnId"].Value == null)
            {
                return;
            }
            // The action looks the model up by the hidden Id cell; a null model from that lookup
            // ends the handler without choosing.
            currentAction.setModelById(dgvList.CurrentRow.Cells["columnId"].Value);

            if (currentAction.getModel() == null)
            {
                return;
            }

            if (formMode == 0)
            {
                return;
            }

            // Subscribers receive the model before the form closes.
            this.OnChooseModel(currentAction.getModel());
            this.Close();
        }

        private void btnChoose_Click(object sender, EventArgs e)
        {
            this.dgvList_CellDoubleClick(null, null);
        }

        /// <summary>
        /// Hidden columns have no clickable header, so in practice only Code and Title reach the
        /// sort.
        /// </summary>
        private void dgvList_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn column = dgvList.Columns[e.ColumnIndex];
            String columnName = column.DataPropertyName;
            if (String.IsNullOrEmpty(columnName))
            {
                return;
            }
            currentAction.sort(columnName);
            // Binds the action's list directly; ResetBindings below repaints the rows even when
            // this is the same object as before and no DataSourceChanged is raised.
            bsOkcodeList.DataSource = currentAction.List;
            bsOkcodeList.ResetBindings(false);

            // Glyph is ascending when the column has no sort field or an ascending one, descending
            // otherwise.
            column.HeaderCell.SortGlyphDirection = (currentAction.getSortField(columnName) == null || currentAction.getSortField(columnName).isAsc()) ? SortOrder.Ascending : SortOrder.Descending;
            dgvList.Refresh();
        }

        /// <summary>
        /// Jumps to a row without querying: the first grid row whose value in the remembered column
        /// starts with the typed text, compared after lower-casing both, e.g. typing "ab" finds
        /// "ABC"; no match leaves the current cell where it is.
        /// </summary>
        private void tbFilter_TextChanged(object sender, EventArgs e)
        {
            if (tbFilter.Text.Trim().Length == 0)
            {
                return;
            }
            if (String.IsNullOrEmpty(this.selectedColumn))
            {
                return;
            }
            DataGridViewRow foundRow = dgvList.Rows.Cast<DataGridViewRow>().Where(r => Convert.ToString(r.Cells[this.selectedColumn].Value).ToLower().StartsWith(tbFilter.Text.Trim().ToLower())).FirstOrDefault();

            if (foundRow != null)
            {
                // Setting CurrentCell raises CurrentCellChanged, which records the new row and
                // column.
                dgvList.CurrentCell = dgvList[this.columnIdx, foundRow.Index];
            }
        }

        /// <summary>
        /// Skips null because the grid reports a null current cell while it is rebound or empties,
        /// and the last real column must survive that for searching.
        /// </summary>
        private void dgvList_CurrentCellChanged(object sender, EventArgs e)
        {
            if (dgvList.CurrentCell == null)
            {
                return;
            }
            this.selectedColumn = dgvList.CurrentCell.OwningColumn.Name;
            this.columnIdx = dgvList.CurrentCell.ColumnIndex;
            this.rowIdx = dgvList.CurrentCell.RowIndex;
        }

        /// <summary>
        /// Running the search with an empty box clears both expressions, so this reloads the
        /// unfiltered list.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            this.rtbSearch.Text = string.Empty;
            this.tbFilter.Text = string.Empty;
            btnSearch_Click(this, new EventArgs());
        }

        /*
         * Метод обновляет информацию в список, из-за того, что члены класса гдето не вовремя изменили внутреннюю информацию
         */

        public void OnUpdateList(object sender, EventArgs e)
        {
            this.btnClear_Click(this, new EventArgs());
        }

        #region ChooseModel Event Handling

        /*
         *	Add and remove event used for communication with another objects 
         */

        public event ChooseModelEventHandler ChooseModel
        {
            // Synchronized accessors lock the form instance while combining or removing delegates.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { chooseModelHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { chooseModelHandler -= value; }
        }

        /*
         *	The real event handle mechanism
         */

        public virtual void OnChooseModel(Okcod model)
        {
            // With no subscribers the chosen model is dropped silently.
            if (chooseModelHandler != null)
            {
                chooseModelHandler(this, new ChooseEventArgs<Okcod>(model));
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the page-number links in pager columns 2 to 6: left block, left separator,
        /// middle block, right separator, right block; an empty scroller or page size of zero
        /// leaves the old links in place.
        /// </summary>
        private void UpdatePageLayer(Framework.util.Scroller<Okcod> scroller)
        {
            if (scroller == null || scroller.RowCount == 0)
            {
                return;
            }

            // The three trailing numbers are passed to PagerStrategy as they stand.
            pagerStrategy = new PagerStrategy(this.currentAction.getPage(), this.currentAction.getPageAmount(), 3, 3, 3);
            // First and Previous follow hasPrev, Next and Last follow hasNext, so the ends of the
            // range disable their own arrows.
            linkFirstPage.Enabled = scroller.hasPrev();
            linkPrevPage.Enabled = scroller.hasPrev();
            linkNextPage.Enabled = scroller.hasNext();
            linkLastPage.Enabled = scroller.hasNext();

            int cnt = 0;
            tlpLeftBlock.ColumnStyles.Clear();
            tlpLeftBlock.Controls.Clear();
            tlpLeftBlock.ColumnCount = pagerStrategy.getLeftSize();
            for (int i = 0; i < pagerStrategy.getLeftSize(); i++)
            {
                tlpLeftBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));

                LinkLabel linkPg = null;
                int page = this.currentAction.getPage();
                // Loop index i is zero-based, the action's page is one-based; the current page's
                // link is created disabled with a sunken border.
                if (page == (i + 1))
                {
                    linkPg = CreateLinkPageNumber(i, false);
                }
                else
                {
                    linkPg = CreateLinkPageNumber(i, true);
                }

                tlpLeftBlock.Controls.Add(linkPg, cnt, 0);
                cnt++;
            }
            tlpPager.ColumnStyles[2].SizeType = SizeType.Absolute;
            // Each link occupies 50 pixels plus one pixel per link, e.g. three links make the
            // column 153 wide; an empty block collapses to 0.
            tlpPager.ColumnStyles[2].Width = (tlpLeftBlock.Controls.Count * 50) + tlpLeftBlock.Controls.Count;

            tlpLeftSeparator.ColumnStyles.Clear();
            tlpLeftSeparator.Controls.Clear();
            if (pagerStrategy.hasLeftSeparator())
            {
                tlpLeftSeparator.ColumnCount = 1;
                tlpLeftSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
                tlpLeftSeparator.Controls.Add(CreatePageNumberSeparator(), 0, 0);
            }
            tlpPager.ColumnStyles[3].SizeType = SizeType.Absolute;
            // The separator column is 51 wide when present, 0 when not.
            tlpPager.ColumnStyles[3].Width = (tlpLeftSeparator.Controls.Count * 50) + tlpLeftSeparator.Controls.Count;

            tlpMiddleBlock.ColumnStyles.Clear();
            tlpMiddleBlock.Controls.Clear();
            tlpMiddleBlock.ColumnCount = pagerStrategy.getMiddleSize();
            cnt = 0;
            // Middle links start at the strategy's first middle index and run for getMiddleSize
            // links.
            for (int i = pagerStrategy.getFirstNumberPageInMiddle(); i < pagerStrategy.getMiddleSize() + pagerStrategy.getFirstNumberPageInMiddle(); i++)
            {
                tlpMiddleBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
                LinkLabel linkPg = null;
                if (this.currentAction.getPage() == (i + 1))
                {
                    linkPg = CreateLinkPageNumber(i, false);
                }
                else
                {
                    linkPg = CreateLinkPageNumber(i, true);
                }

                tlpMiddleBlock.Controls.Add(linkPg, cnt, 0);
                cnt++;
            }
            tlpPager.ColumnStyles[4].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[4].Width = (tlpMiddleBlock.Controls.Count * 50) + tlpMiddleBlock.Controls.Count;

            tlpRightSeparator.ColumnStyles.Clear();
            tlpRightSeparator.Controls.Clear();
            if (pagerStrategy.hasRightSeparator())
            {
                tlpRightSeparator.ColumnCount = 1;
                tlpRightSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
                tlpRightSeparator.Controls.Add(CreatePageNumberSeparator(), 0, 0);
            }
            tlpPager.ColumnStyles[5].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[5].Width = (tlpRightSeparator.Controls.Count * 50) + tlpRightSeparator.Controls.Count;

            tlpRightBlock.ColumnStyles.Clear();
            tlpRightBlock.Controls.Clear();
            tlpRightBlock.ColumnCount = pagerStrategy.getRightSize();
            cnt = 0;
            // Right links run from the strategy's first right index up to the page total,
            // exclusive.
            for (int i = pagerStrategy.getFirstNumberPageInRight(); i < pagerStrategy.getPageTotal(); i++)
            {
                tlpRightBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));

                LinkLabel linkPg = null;
                int page = this.currentAction.getPage();
                if (page == (i + 1))
                {
                    linkPg = CreateLinkPageNumber(i, false);
                }
                else
                {
                    linkPg = CreateLinkPageNumber(i, true);
                }

                tlpRightBlock.Controls.Add(linkPg, cnt, 0);
                cnt++;
            }
            tlpPager.ColumnStyles[6].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[6].Width = (tlpRightBlock.Controls.Count * 50) + tlpRightBlock.Controls.Count;
        }

        /// <summary>
        /// A disabled "..." link standing for the pages left out between blocks.
        /// </summary>
        private Control CreatePageNumberSeparator()
        {
            LinkLabel lb = new LinkLabel();
            lb.Text = "...";
            lb.Dock = DockStyle.Fill;
            lb.Font = new Font(lb.Font.FontFamily, 10.0f, FontStyle.Bold);
            lb.LinkColor = Color.Black;
            lb.TextAlign = ContentAlignment.MiddleCenter;
            lb.LinkBehavior = LinkBehavior.NeverUnderline;
            lb.Enabled = false;
            return lb;
        }

        /// <summary>
        /// Takes a zero-based page index and shows it one-based, padded to at least three digits,
        /// e.g. index 4 shows "005"; Tag keeps the one-based number for the click handler.
        /// </summary>
        private LinkLabel CreateLinkPageNumber(int pageNumber, bool active)
        {
            LinkLabel lb = new LinkLabel();
            lb.Text = (pageNumber + 1).ToString("000");
            lb.Dock = DockStyle.Fill;
            lb.Font = new Font(lb.Font.FontFamily, 10.0f, FontStyle.Bold);
            lb.LinkColor = Color.Black;
            lb.TextAlign = ContentAlignment.MiddleCenter;
            lb.LinkBehavior = LinkBehavior.NeverUnderline;
            lb.Tag = (pageNumber + 1);
            lb.LinkClicked += new LinkLabelLinkClickedEventHandler(linkPageNumber_LinkClicked);
            lb.Enabled = active;
            if (!active)
            {
                lb.BorderStyle = BorderStyle.Fixed3D;
            }
            else
            {
                lb.BorderStyle = BorderStyle.FixedSingle;
            }
            return lb;
        }

        private void linkPageNumber_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (((LinkLabel)sender).Tag == null)
            {
                return;
            }
            // Tag was set as a boxed int, so it unboxes directly to the one-based page passed to
            // setPage.
            int pageNumber = (int)((LinkLabel)sender).Tag;
            this.currentAction.setPage(pageNumber);
            // Resets the position before the new, possibly shorter list is bound, the same guard
            // the search uses.
            bsOkcodeList.Position = 0;
            bsOkcodeList.DataSource = new BindingList<Okcod>(currentAction.List);
        }

        private void UpdateScrollerLayer()
        {
            // Shows first row plus one, last row and the total, e.g. first 0, last 1000, total
            // 2400 reads "1 .. 1000 из 2400".
            lbPagesInfo.Text = (this.currentAction.getFirst() + 1) + " .. " + this.currentAction.getLast() + " из " + this.currentAction.getAllRowCount();
        }

        private void linkFirstPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.currentAction.first();
            // The action and its scroller's SelectPos are moved in step by each arrow link.
            this.currentAction.getScroller().SelectPos = 1;
            bsOkcodeList.DataSource = new BindingList<Okcod>(currentAction.List);
        }

        private void linkPrevPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.currentAction.prev();
            this.currentAction.getScroller().SelectPos = this.currentAction.getScroller().SelectPos - 1;
            bsOkcodeList.DataSource = new BindingList<Okcod>(currentAction.List);
        }

        private void linkNextPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.currentAction.next();
            this.currentAction.getScroller().SelectPos = this.currentAction.getScroller().SelectPos + 1;
            bsOkcodeList.Position = 0;
            bsOkcodeList.DataSource = new BindingList<Okcod>(currentAction.List);
        }

        private void linkLastPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.currentAction.last();
            // Last page number rounds up, e.g. 2400 rows at 1000 per page give page 3.
            this.currentAction.getScroller().SelectPos = (int)Math.Ceiling((float)this.currentAction.getScroller().AllRowCount / (float)this.currentAction.getScroller().RowCount);
            bsOkcodeList.Position = 0;
            bsOkcodeList.DataSource = new BindingList<Okcod>(currentAction.List);
        }

        /// <summary>
        /// Single refresh point for every new list: rebinds and repaints the grid at once, then
        /// rebuilds the range label and the page links from the action's current state.
        /// </summary>
        private void bsOkcodeList_DataSourceChanged(object sender, EventArgs e)
        {
            bsOkcodeList.ResetBindings(false);
            dgvList.DataSource = bsOkcodeList;
            dgvList.Invalidate();
            dgvList.Update();
            UpdateScrollerLayer();
            UpdatePageLayer(this.currentAction.getScroller());
        }

    }
}
