using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using JalvaTor.Framework.util;
using JalvaTor.ZalsaLio.action;
using JalvaTor.ZalsaLio.Forms.events;
using JalvaTor.ZalsaLio.models;

namespace JalvaTor.ZalsaLio.Forms.reference {
	/// <summary>
	/// Экранная форма справочника контрагентов (заказчиков или заявителей)
	/// </summary>
	public partial class FrmContragents : Form {

		#region Variables

		protected ContragentListAction currentAction;
		/// <summary>
		/// 0 means view mode. Any other value means choose mode.
		/// </summary>
		private uint formMode;

		private int columnIdx;
		private string selectedColumn = string.Empty;
		#endregion Variables

		#region Constructors
		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public FrmContragents() {
			InitializeComponent();
		}

		/// <summary>
		/// Конструктор для создания справочника
		/// </summary>
		/// <param name="formMode">режим работы справочника: 0 - просмотр, иначе - выбор</param>
		/// <param name="sign">вид контрагентов: 1 - заказчики, 0 - заявители</param>
		public FrmContragents(uint formMode, uint sign):this() {
			this.formMode = formMode;
			// The action must exist before InitForm, because assigning DataSource raises
			// DataSourceChanged, whose handler reads currentAction. The action keeps the Sign
			// filter for the whole life of the form.
			this.currentAction = new ContragentListAction(sign);
			this.Text = sign == 1 ? "Справочник заказчиков" : "Справочник заявителей";
			InitForm();
			InitGrid();
			this.btnSearch_Click(null, null);
		}
		#endregion Constructors

		#region GUI initialization
		/// <summary>
		/// Инициализация формы
		/// </summary>
		private void InitForm() {
			//Если режим просмотра то выключаем видимость кнопки выбора
			this.btnChoose.Visible = formMode != 0;

			// Page size is set before the first find, so the pager is built for 1000 rows per page.
			currentAction.RowCount = 1000;
			// A new BindingList is a different instance, so DataSourceChanged fires and rebuilds
			// the grid, the range label and the page links.
			bsContragents.DataSource = new BindingList<Contragent>(currentAction.List);
		}

		/// <summary>
		/// Инициализение табличного представления
		/// </summary>
		public void InitGrid() {
			dgvList.RowHeadersWidth = 25;
			columnId.DataPropertyName = "Id";
			columnId.Visible = false;
			// The Title column fills the grid, so it needs no auto resize.
			columnTitle.DataPropertyName = "Title";
		}
		#endregion GUI initialization

		#region Grid and Search logic

		/// <summary>
		/// Обновление списка
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void btnSearch_Click(object sender, EventArgs e) {
			// An emptied quick filter makes its TextChanged handler return without moving the
			// selection.
			tbFilter.Text = "";

			//Если критерии поиска заданны - создаем условие для поиска
			if (!string.IsNullOrEmpty(rtbSearch.Text.Trim())) {
				string column = "";
				if (dgvList.CurrentCell != null) {
					// The search field is taken from the focused cell's column. With no current
					// cell (an empty result) the column last current is searched.
					column = dgvList.CurrentCell.OwningColumn.DataPropertyName;
				} else if (!string.IsNullOrEmpty(selectedColumn)) {
					column = dgvList.Columns[selectedColumn].DataPropertyName;
				}
				if (!string.IsNullOrEmpty(column)) {
					currentAction.getExpression(column).ExpValue = rtbSearch.Text.Trim();
				}
			} else {
				//Иначе сбрасываем условие поиска; условие "Sign" остается заданным действием
				currentAction.getExpression("Title").ExpValue = null;
			}
			//Нажатие кнопки поиска пользователь производит после конструирования критерия поиска
			currentAction.find();
			// Under Mono the grid seeks the old position in the new rows and throws when a shorter list
			// lacks it, so the position goes to the first row before each list that may be shorter.
			bsContragents.Position = 0;
			// A new BindingList raises DataSourceChanged even when List returns the same object,
			// so the range label and the page links are rebuilt.
			bsContragents.DataSource = new BindingList<Contragent>(currentAction.List);
			bsContragents.ResetBindings(false);
		}

		private void btnClose_Click(object sender, EventArgs e) {
			Close();
		}

		/// <summary>
		/// Двойное нажатие на строку таблицы
		/// </summary>
		/// <param name="sender">источник события</param>
		/// <param name="e">аргументы</param>
		private void dgvList_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
			if (dgvList.CurrentRow == null) {
				return;
			}
			if (dgvList.CurrentRow.Index < 0) {
				return;
			}
			// The Id column is hidden but still bound, and the choice relies on its value.
			if (dgvList.CurrentRow.Cells["columnId"].Value == null) {
				return;
			}
			//Установка выбранной модели по идентификатору
			this.currentAction.setModelById(dgvList.CurrentRow.Cells["columnId"].Value);
			//Проверка выбранности модели
			if (currentAction.getModel() == null) {
				return;
			}
			//Если это режим просмотра - то после выходим
			if (formMode == 0) {
				return;
			}
			//Если это режим выбора, то нужно оповестить уведомить подписчика
			this.OnChooseModel(this.currentAction.getModel());
			this.Close();
		}

		/// <summary>
		/// Обработка нажатия кнопки выбора
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnChoose_Click(object sender, EventArgs e) {
			// Null arguments are fine because the handler reads only the grid's current row.
			dgvList_CellDoubleClick(null, null);
		}

		private void dgvList_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
			DataGridViewColumn column = dgvList.Columns[e.ColumnIndex];
			string fieldName = column.DataPropertyName;
			// Columns without a bound property cannot be sorted.
			if (string.IsNullOrEmpty(fieldName)) {
				return;
			}
			currentAction.sort(fieldName);
			bsContragents.DataSource = currentAction.List;
			bsContragents.ResetBindings(false);
			// A field with no sort entry is shown as ascending.
			column.HeaderCell.SortGlyphDirection = currentAction.getSortField(fieldName) == null ||
			                                       currentAction.getSortField(fieldName).isAsc()
			                                           ? SortOrder.Ascending
			                                           : SortOrder.Descending;
			dgvList.Refresh();
		}

		#endregion Grid and Search logic

		#region Filter logic

		private void tbFilter_TextChanged(object sender, EventArgs e) {
			// selectedColumn is empty until a cell has been focused, and the lookup is skipped
			// until then.
			if (tbFilter.Text.Trim().Length == 0 || string.IsNullOrEmpty(selectedColumn))
				return;

			// This is a case-insensitive prefix match on the rows of the loaded page only. The
			// first match wins and the cursor stays in the same column.
			DataGridViewRow row = dgvList.Rows.Cast<DataGridViewRow>().Where(r => Convert.ToString(r.Cells[selectedColumn].Value).ToLower().StartsWith(tbFilter.Text.Trim().ToLower())).FirstOrDefault();
			if (row != null) {
				dgvList.CurrentCell = dgvList[columnIdx, row.Index];
			}
		}

		private void dgvList_CurrentCellChanged(object sender, EventArgs e) {
			if (dgvList.CurrentCell == null)
				return;
			// The column Name is stored, not DataPropertyName, because the Cells indexer in the
			// quick filter looks columns up by name.
			selectedColumn = dgvList.CurrentCell.OwningColumn.Name;
			columnIdx = dgvList.CurrentCell.ColumnIndex;
		}

		private void btnClear_Click(object sender, EventArgs e) {
			rtbSearch.Text = string.Empty;
			tbFilter.Text = string.Empty;
			// A search with empty text resets the Title condition and reloads.
			this.btnSearch_Click(this, new EventArgs());
		}
		#endregion Filter logic

		#region Delegates

		public delegate void ChooseModelEventHandler(object sender, ChooseEventArgs<Contragent> e);

		#endregion Delegates

		#region Listeners

		public event ChooseModelEventHandler ChooseModel;

		/// <summary>
		/// The event is raised only when someone has subscribed.
		/// </summary>
		public virtual void OnChooseModel(Contragent model) {
			if (ChooseModel != null) {
				ChooseModel(this, new ChooseEventArgs<Contragent>(model));
			}
		}

		#endregion Listeners

		#region Pager logic

		private void UpdatePageLayer(Scroller<Contragent> scroller) {
			// A missing scroller or a page size of zero leaves the pager unchanged.
			if (scroller == null || scroller.RowCount == 0) {
				return;
			}

			PagerStrategy pagerStrategy = new PagerStrategy(currentAction.getPage(), currentAction.getPageAmount(), 3, 3, 3);
			linkFirstPage.Enabled = scroller.hasPrev();
			linkPrevPage.Enabled = scroller.hasPrev();
			linkNextPage.Enabled = scroller.hasNext();
			linkLastPage.Enabled = scroller.hasNext();

			int col = 0;
			//Формирование левого блока страниц
			tlpLeftBlock.ColumnStyles.Clear();
			tlpLeftBlock.Controls.Clear();
			tlpLeftBlock.ColumnCount = pagerStrategy.getLeftSize();
			for (int s = 0; s < pagerStrategy.getLeftSize(); s++) {
				tlpLeftBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
				// s counts from 0 and the page number from 1. The current page's link is created
				// disabled with a 3D border.
				tlpLeftBlock.Controls.Add(CreateLinkPageNumber(s, currentAction.getPage() != s + 1), col, 0);
				col++;
			}
			// Pager columns 2 to 6 are the cells the designer gave to the left block, left
			// separator, middle block, right separator and right block. Changing that layout
			// breaks these indices.
			tlpPager.ColumnStyles[2].SizeType = SizeType.Absolute;
			// Each link takes 50 px plus 1 px, so three links give a width of 153.
			tlpPager.ColumnStyles[2].Width = tlpLeftBlock.Controls.Count*50 + tlpLeftBlock.Controls.Count;

			//Формирование разделителя слева
			tlpLeftSeparator.ColumnStyles.Clear();
			tlpLeftSeparator.Controls.Clear();
			if (pagerStrategy.hasLeftSeparator()) {
				tlpLeftSeparator.ColumnCount = 1;
				tlpLeftSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
				tlpLeftSeparator.Controls.Add(CreatePageNumberSeparator(), 0, 0);
			}
			tlpPager.ColumnStyles[3].SizeType = SizeType.Absolute;
			tlpPager.ColumnStyles[3].Width = tlpLeftSeparator.Controls.Count*50 + tlpLeftSeparator.Controls.Count;

			//Формирование среднего блока страниц
			tlpMiddleBlock.ColumnStyles.Clear();
			tlpMiddleBlock.Controls.Clear();
			tlpMiddleBlock.ColumnCount = pagerStrategy.getMiddleSize();
			col = 0;
			for (int s = pagerStrategy.getFirstNumberPageInMiddle(); s < pagerStrategy.getMiddleSize() + pagerStrategy.getFirstNumberPageInMiddle(); s++) {
				tlpMiddleBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
				tlpMiddleBlock.Controls.Add(CreateLinkPageNumber(s, currentAction.getPage() != s + 1), col, 0);
				col++;
			}
			tlpPager.ColumnStyles[4].SizeType = SizeType.Absolute;
			tlpPager.ColumnStyles[4].Width = tlpMiddleBlock.Controls.Count*50 + tlpMiddleBlock.Controls.Count;

			//Формирование разделителя справа
			tlpRightSeparator.ColumnStyles.Clear();
			tlpRightSeparator.Controls.Clear();
			if (pagerStrategy.hasRightSeparator()) {
				tlpRightSeparator.ColumnCount = 1;
				tlpRightSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
				tlpRightSeparator.Controls.Add(CreatePageNumberSeparator(), 0, 0);
			}
			tlpPager.ColumnStyles[5].SizeType = SizeType.Absolute;
			tlpPager.ColumnStyles[5].Width = tlpRightSeparator.Controls.Count*50 + tlpRightSeparator.Controls.Count;

			//Формирование правого блока страниц
			tlpRightBlock.ColumnStyles.Clear();
			tlpRightBlock.Controls.Clear();
			tlpRightBlock.ColumnCount = pagerStrategy.getRightSize();
			col = 0;
			// This runs up to getPageTotal exclusive, so the last link is for page getPageTotal.
			for (int s = pagerStrategy.getFirstNumberPageInRight(); s < pagerStrategy.getPageTotal(); s++) {
				tlpRightBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
				tlpRightBlock.Controls.Add(CreateLinkPageNumber(s, currentAction.getPage() != s + 1), col, 0);
				col++;
			}
			tlpPager.ColumnStyles[6].SizeType = SizeType.Absolute;
			tlpPager.ColumnStyles[6].Width = tlpRightBlock.Controls.Count*50 + tlpRightBlock.Controls.Count;
		}

		private Control CreatePageNumberSeparator() {
			LinkLabel number = new LinkLabel();
			number.Text = "...";
			number.Dock = DockStyle.Fill;
			number.Font = new System.Drawing.Font(number.Font.FontFamily, 10, System.Drawing.FontStyle.Bold);
			number.LinkColor = System.Drawing.Color.Black;
			number.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			number.LinkBehavior = LinkBehavior.NeverUnderline;
			number.Enabled = false;
			return number;
		}

		private LinkLabel CreateLinkPageNumber(int pageNumber, bool active) {
			LinkLabel number = new LinkLabel();
			// The link shows the 1-based number padded to three digits: pageNumber 6 gives "007". Tag
			// keeps the same number as an int for the click handler.
			number.Text = (pageNumber + 1).ToString("000");
			number.Dock = DockStyle.Fill;
			number.Font = new System.Drawing.Font(number.Font.FontFamily, 10, System.Drawing.FontStyle.Bold);
			number.LinkColor = System.Drawing.Color.Black;
			number.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			number.LinkBehavior = LinkBehavior.NeverUnderline;
			number.Tag = (pageNumber + 1);
			number.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkPageNumber_LinkClicked);
			number.Enabled = active;
			number.BorderStyle = active ? BorderStyle.FixedSingle : BorderStyle.Fixed3D;
			return number;
		}

		private void linkPageNumber_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			if (((LinkLabel)sender).Tag == null) {
				return;
			}
			// Tag always holds a boxed int from CreateLinkPageNumber, so the cast matches.
			int pageNumber = (int)((LinkLabel)sender).Tag;
			this.currentAction.setPage(pageNumber);
			// A new BindingList is assigned so that DataSourceChanged fires and the pager redraws
			// around the new page.
			bsContragents.Position = 0;
			bsContragents.DataSource = new BindingList<Contragent>(currentAction.List);
		}

		private void UpdateScrollerLayer() {
			// The first index is 0-based, so 1 is added for display.
			this.lbPagesInfo.Text = (this.currentAction.getFirst() + 1) + " .. " + this.currentAction.getLast() + " из " + this.currentAction.getAllRowCount();
		}

		private void linkFirstPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			this.currentAction.first();
			// SelectPos is kept in step with the page by hand in every navigation handler.
			currentAction.getScroller().SelectPos = 1;
			bsContragents.DataSource = new BindingList<Contragent>(currentAction.List);
		}

		private void linkPrevPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			this.currentAction.prev();
			currentAction.getScroller().SelectPos--;
			bsContragents.DataSource = new BindingList<Contragent>(currentAction.List);
		}

		private void linkNextPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			this.currentAction.next();
			currentAction.getScroller().SelectPos++;
			bsContragents.Position = 0;
			bsContragents.DataSource = new BindingList<Contragent>(currentAction.List);
		}

		private void linkLastPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			this.currentAction.last();
			// The last page is rounded up: 2400 rows at 1000 per page give page 3.
			currentAction.getScroller().SelectPos =
				(int) Math.Ceiling((float) currentAction.getScroller().AllRowCount/
				                   currentAction.getScroller().RowCount);
			bsContragents.Position = 0;
			bsContragents.DataSource = new BindingList<Contragent>(currentAction.List);
		}

		private void bsContragents_DataSourceChanged(object sender, EventArgs e) {
			// The bindings are reset before the grid is rebound, and the labels are refreshed
			// after, so the pager reads the new page state.
			bsContragents.ResetBindings(false);
			dgvList.DataSource = bsContragents;
			dgvList.Invalidate();
			dgvList.Update();
			this.UpdateScrollerLayer();
			this.UpdatePageLayer(currentAction.getScroller());
		}

		#endregion Pager logic
	}
}
