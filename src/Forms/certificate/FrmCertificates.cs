/*
 * Shows certificates page by page in a grid and runs the actions the user picks on the selected
 * one. A CertificateListAction in currentAction holds the query, the sort, the page scroller and
 * the selected model. Each list change ends by assigning a fresh BindingList of currentAction.List
 * to bsCertificates.DataSource; bsCertificates_DataSourceChanged then rebinds dgvCertificates and
 * rebuilds the row counter and page links. Selecting a row sets the action's model and enables
 * toolbar buttons and context-menu items by the certificate's status. Editing, status changes,
 * printing and Word, PDF and Excel exports go through other forms, FastReport and NPOI, and the
 * grid layout is read from the user's settings on construction and saved on closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using log4net;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using JalvaTor.Framework.action;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.settings;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.ZalsaLio.action;
using JalvaTor.ZalsaLio.Forms.actionForm;
using JalvaTor.ZalsaLio.Forms.editor;
using JalvaTor.ZalsaLio.Forms.messages;
using JalvaTor.ZalsaLio.Forms.WysiwygEditor;
using JalvaTor.ZalsaLio.manager;
using JalvaTor.ZalsaLio.models;
using JalvaTor.ZalsaLio.util;
using JalvaTor.ZalsaLio.util.helper;
using FastReport;
using FastReport.Export;
using FastReport.Export.Pdf;
using FastReport.Export.RichText;

namespace JalvaTor.ZalsaLio.Forms.certificate
{
    public partial class FrmCertificates : Form
    {
        /// <summary>
        /// Logger shared by all instances; it receives settings-save failures, deletion errors and
        /// export errors.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(typeof(FrmCertificates));

        /// <summary>
        /// One entry of the column chooser. ColumnName is the key into dgvCertificates.Columns,
        /// ColumnDisplayName is the header text and Visible is the wanted state. InitColumnVisible
        /// fills the list in on-screen order, and RefreshMainGrid applies it, taking the list order
        /// as the new display order.
        /// </summary>
        public class _ColumnVisible
        {
            private string columnName;
            private string columnDisplayName;
            private bool visible;

            public string ColumnName
            {
                get { return columnName; }
                set { columnName = value; }
            }

            public string ColumnDisplayName
            {
                get { return columnDisplayName; }
                set { columnDisplayName = value; }
            }

            public bool Visible
            {
                get { return visible; }
                set { visible = value; }
            }

            public _ColumnVisible(string columnName, string columnDisplayName, bool visible)
            {
                this.columnName = columnName;
                this.columnDisplayName = columnDisplayName;
                this.visible = visible;
            }
        }

        /// <summary>
        /// Snapshot of the search criteria and counts, built for the header block of the Excel
        /// export in mi_listToExcel. Criteria the user left out keep their defaults: null strings
        /// and lists, CertStatus 0 and ContractExist null. The export prints these as empty, or as
        /// not considered for the contract.
        /// </summary>
        public class SearchResult
        {
            public string ReferenceNo { get; set; }
            public long TotalCount { get; set; }
            public long ResultCount { get; set; }
            public DateTime? IssuedFrom { get; set; }
            public DateTime? IssuedTo { get; set; }
            public string Sender { get; set; }
            public string Customer { get; set; }
            public IList<string> Producers { get; set; }
            public IList<string> Products { get; set; }
            public string Expert { get; set; }
            public int CertStatus { get; set; }
            public int? ContractExist { get; set; }
            
            /// <summary>
            /// Reads each criterion by its expression key, and only when that key is present. The
            /// as casts give null for a value of another type, so an IssuedFrom stored as a string
            /// ends up null here and the export prints no start date.
            /// </summary>
            public SearchResult(IDictionary<string, Expression> expressions, long totalCount, long resultCount)
            {
                TotalCount = totalCount;
                ResultCount = resultCount;
                if (expressions.ContainsKey("ReferenceNo"))
                {
                    ReferenceNo = expressions["ReferenceNo"].ExpValue as string;
                }
                if (expressions.ContainsKey("IssuedFrom"))
                {
                    IssuedFrom = expressions["IssuedFrom"].ExpValue as DateTime?;
                }

                if (expressions.ContainsKey("IssuedTo"))
                {
                    IssuedTo = expressions["IssuedTo"].ExpValue as DateTime?;
                }

                if (expressions.ContainsKey("Sender"))
                {
                    Sender = expressions["Sender"].ExpValue as string;
                }

                if (expressions.ContainsKey("Customer"))
                {
                    Customer = expressions["Customer"].ExpValue as string;
                }

                if (expressions.ContainsKey("Expert"))
                {
                    Expert = expressions["Expert"].ExpValue as string;
                }

                if (expressions.ContainsKey("Status"))
                {
                    // CertStatus is not nullable, so a missing key and a value that is not a boxed
                    // int both leave 0. mi_listToExcel treats 0 as no status filter and prints an
                    // empty status.
                    CertStatus = expressions["Status"].ExpValue is int ? (int)expressions["Status"].ExpValue : 0;
                }

                if (expressions.ContainsKey("CertificateItem.Title"))
                {
                    // Product and producer titles are taken only as IList<string>; any other value
                    // gives null, and the export then prints the label alone.
                    Products = expressions["CertificateItem.Title"].ExpValue as IList<string>;
                }

                if (expressions.ContainsKey("Producer.Title"))
                {
                    Producers = expressions["Producer.Title"].ExpValue as IList<string>;
                }

                if (expressions.ContainsKey("ContractExist"))
                {
                    // Null means the contract criterion was not set. mi_listToExcel prints 0 as
                    // without contract and any other value as with contract.
                    ContractExist = expressions["ContractExist"].ExpValue as int?;
                }
            }
        }

        /// <summary>
        /// Check-box column used by ColumnContractSigned. Installing the custom cell as
        /// CellTemplate makes the grid build each row's cell from it, so every cell in the column
        /// paints as a read-only check box.
        /// </summary>
        public class DataGridViewDisableCheckBoxColumn : DataGridViewCheckBoxColumn
        {
            public DataGridViewDisableCheckBoxColumn()
            {
                CellTemplate = new DataGridViewDisableCheckBoxCell();
            }
        }

        /// <summary>
        /// Check-box cell that draws its glyph in the disabled look, so a signed contract shows as
        /// a greyed tick that cannot be toggled from the grid.
        /// </summary>
        public class DataGridViewDisableCheckBoxCell : DataGridViewCheckBoxCell
        {
            private bool enabledValue;

            public bool Enabled
            {
                get { return enabledValue; }
                set { enabledValue = value; }
            }

            /// <summary>
            /// The grid clones the template for each new row. base.Clone builds an instance of this
            /// type but does not know enabledValue, so the flag is copied here by hand.
            /// </summary>
            public override object Clone()
            {
                var cell = (DataGridViewDisableCheckBoxCell) base.Clone();
                cell.Enabled = Enabled;
                return cell;
            }

            /// <summary>
            /// Replaces the whole default painting. It fills the background with the style's back
            /// colour, draws the border, then draws one check-box glyph. The glyph state depends
            /// only on value, so selection colour, focus and paintParts do not change what is
            /// drawn.
            /// </summary>
            protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
                DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
                DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
                DataGridViewPaintParts paintParts)
            {
                var backBrush = new SolidBrush(cellStyle.BackColor);
                graphics.FillRectangle(backBrush, cellBounds);
                backBrush.Dispose();
                PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);

                // The glyph origin sits 7 pixels left of and above the cell centre. A cell at (0,
                // 0) sized 100 by 20 gets its glyph at (43, 3).
                var glyphLocation = new Point(cellBounds.X + cellBounds.Width/2 - 7,
                    cellBounds.Y + cellBounds.Height/2 - 7);
                // Only a boxed true draws a checked box. False, null and DBNull all fall through
                // to the unchecked glyph.
                if (value is bool && (bool) value)
                {
                    CheckBoxRenderer.DrawCheckBox(graphics, glyphLocation,
                        System.Windows.Forms.VisualStyles.CheckBoxState.CheckedDisabled);
                    return;
                }
                CheckBoxRenderer.DrawCheckBox(graphics, glyphLocation,
                    System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled);
            }
        }

        /// <summary>
        /// Drives the list: it holds the search expressions, the sort, the scroller, the loaded
        /// page in List and the model of the selected row. InitShowEditor hands this same object to
        /// the editors, so they work on the same state.
        /// </summary>
        private CertificateListAction currentAction;
        /// <summary>
        /// Chooser entries for every grid column except ColumnId, in the order the chooser shows
        /// them.
        /// </summary>
        private IList<_ColumnVisible> mainGridColumnVisible;
        /// <summary>
        /// Name of the left-most visible column. Code that selects a row puts the CurrentCell in
        /// this column, and CellFormatting paints the status colour into it.
        /// </summary>
        private string firstVisibleColumn;
        /// <summary>
        /// First visible column as it was before the column chooser opened. CellFormatting sets
        /// that column's cell back to white once the first column has changed.
        /// </summary>
        private string prevVisibleColumn;
        protected ICertificateManager currentManager;
        private FormSettings currentSettings;
        /// <summary>
        /// Splits the page numbers into left, middle and right link groups for UpdatePageLayer. It
        /// is rebuilt from the action's page and page amount on each rebind.
        /// </summary>
        private PagerStrategy pagerStrategy;
        /// <summary>
        /// Resolves this form's own strings, such as the warning caption and the contract prompts.
        /// </summary>
        private ResourceManager localRm;
        private GlobalResourceManager globalRm;
        
        /// <summary>
        /// Scroller page to go back to after a jump to an original or duplicate certificate has
        /// replaced the list. btnReturnToList_Click restores it.
        /// </summary>
        private int PrevSelectPos = 1;

        public CertificateListAction CurrentAction
        {
            get { return currentAction; }
        }

        public IList<_ColumnVisible> MainGridColumnVisible
        {
            get { return mainGridColumnVisible; }
            set { mainGridColumnVisible = value; }
        }

        /// <summary>
        /// Delegates for the events raised below. The first two bracket the times when this form is
        /// disabled while another window is in use; the third signals a confirmed status or
        /// contract change.
        /// </summary>
        public delegate void EmulateModalFormEndEventHandler(object sender, EventArgs e);

        public delegate void EmulateModalFormStartEventHandler(object sender, EventArgs e);

        public delegate void SyncCertificateEventHandler(object sender, EventArgs e);
        
        /// <summary>
        /// The thread culture is set before InitializeComponent, so the ComponentResourceManager in
        /// the designer code loads the texts and layouts of that culture. Any failure while
        /// building the manager, the action or the resources is rethrown, so construction fails.
        /// </summary>
        public FrmCertificates()
        {
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();
            // Replaces the designer's Info back colour with an opaque RGB 235, 229, 217.
            BackColor = Color.FromArgb(255, 235, 229, 217);

            try
            {
                currentManager = new CertificateManager();
                currentAction = new CertificateListAction();
                localRm = new ResourceManager(typeof (FrmCertificates));
                globalRm = new GlobalResourceManager(new CultureInfo(Program.appSettings.Culture));
                InitForm();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Needs a current user. Without one it logs, shows the key text and returns before the
        /// grid set-up, so the columns keep their designer defaults. Otherwise it loads this form's
        /// settings or starts empty ones, sets the expert filter by role, sets the page size, loads
        /// the first page and prepares the grid.
        /// </summary>
        private void InitForm()
        {
            var curUser = GlobalContextService.GetCurrentUser();
            if (curUser == null)
            {
                log.Error("error_current_userundefined");
                MessageBox.Show("error_current_userundefined", "error", MessageBoxButtons.OK);
                return;
            }

            // Settings are stored per form under the form's Name.
            currentSettings = curUser.UserSettings.GetFormSettings(this.Name);
            if (currentSettings == null)
                currentSettings = new FormSettings(this.Name);

            var userProfileManager = new UserProfileManager();
            // A certificate manager may switch the own-certificates filter freely. Any other user
            // gets it checked and locked, and the Expert expression carries that user's login from
            // the start.
            if (userProfileManager.IsHasRole(curUser, UserRoleTitle.CertManager))
            {
                btnFilter.Enabled = true;
                currentAction.getExpression("Expert").ExpValue = null;
            }
            else
            {
                btnFilter.Checked = true;
                btnFilter.Enabled = false;
                currentAction.getExpression("Expert").ExpValue = curUser.Login;
            }

            // The page size comes from the user's settings and has to be set before the list is
            // first read through currentAction.List.
            currentAction.RowCount = curUser.UserSettings.ItemCountOnPage;

            // Setting DataSource already fires bsCertificates_DataSourceChanged here. That happens
            // before InitMainGrid sets the columns' DataPropertyName and before InitColumnVisible
            // sets firstVisibleColumn, and CellFormatting returns early while that name is empty.
            bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);

            // Initial pager for page 1. The page total is the row count divided by the page size,
            // rounded to nearest: 95 rows at 20 per page give 4.75, which becomes 5.
            // UpdatePageLayer replaces this strategy on each rebind, using the action's own page
            // amount.
            Scroller<Certificate> scroller = currentAction.getScroller();
            if (scroller != null)
            {
                scroller.SelectPos = 1;
                pagerStrategy = new PagerStrategy(scroller.SelectPos,
                    (int)Math.Round((float) scroller.AllRowCount/(float) scroller.RowCount), 3, 3, 3);
            }

            // The order matters. Columns are bound first, then the saved widths, order and
            // visibility are applied, and only then is the chooser list read, so it starts from
            // the saved display order and visibility.
            InitMainGrid();
            LoadSettings();
            InitColumnVisible();
        }

        private void LoadSettings()
        {
            LoadGridSettings(dgvCertificates);
        }

        /// <summary>
        /// Applies the saved layout only when the saved column count equals the grid's. If a column
        /// was added to the grid, the counts differ and the whole saved layout is ignored, leaving
        /// designer values. Saved names that no longer match a column are skipped one by one.
        /// </summary>
        private void LoadGridSettings(DataGridView dataGridView)
        {
            GridSettings gridSettings = currentSettings.GetGridSettings(dataGridView.Name);
            if (gridSettings == null ||
                gridSettings.ColumnSettingsList.Count != dataGridView.Columns.Count)
            {
                return;
            }

            dataGridView.RowHeadersWidth = gridSettings.RowHeadersWidth;

            foreach (var columnSettings in gridSettings.ColumnSettingsList)
            {
                DataGridViewColumn dgvColumn = dataGridView.Columns[columnSettings.Name];
                if (dgvColumn == null)
                    continue;

                dgvColumn.Visible = columnSettings.Visible;
                dgvColumn.Width = columnSettings.Width;
                dgvColumn.DisplayIndex = columnSettings.DisplayIndex;
            }
        }

        /// <summary>
        /// Stores the grid layout in this form's settings, adds those to the user's settings and
        /// persists the user. Only AppException is caught and logged here; anything else reaches
        /// FrmCertificates_FormClosing, which swallows it.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                UserProfile curUser = GlobalContextService.GetCurrentUser();

                SaveGridSettings(dgvCertificates);
                curUser.UserSettings.AddFormSettings(currentSettings);
                IUserProfileManager userProfileManager = new UserProfileManager();
                userProfileManager.SaveUserSettings(curUser);
            }
            catch (AppException e)
            {
                log.Error("error_saving_userSettings", e);
            }
        }

        /// <summary>
        /// Rewrites the saved column list from scratch on each save. The fourth ColumnSettings
        /// argument is the column's position in the Columns collection, counted by i, while
        /// DisplayIndex holds the on-screen order. With Created dragged to the front, Created gets
        /// DisplayIndex 0 but keeps collection position 7.
        /// </summary>
        private void SaveGridSettings(DataGridView dataGridView)
        {
            GridSettings gridSettings = currentSettings.GetGridSettings(dataGridView.Name);
            if (gridSettings == null)
                gridSettings = new GridSettings(dataGridView.Name);

            gridSettings.RowHeadersWidth = dataGridView.RowHeadersWidth;

            gridSettings.ColumnSettingsList.Clear();
            int i = 0;
            foreach (DataGridViewColumn dataGridViewColumn in dataGridView.Columns)
            {
                var columnSettings = new ColumnSettings(dataGridViewColumn.Name,
                    dataGridViewColumn.Visible,
                    dataGridViewColumn.DisplayIndex, i, dataGridViewColumn.Width);
                gridSettings.ColumnSettingsList.Add(columnSettings);
                i++;
            }

            // The new or updated grid settings go into currentSettings, which SaveSettings then
            // adds to the user's settings.
            currentSettings.AddGridSettings(gridSettings);
        }

        /// <summary>
        /// Sets both the format culture and the UI culture of the calling thread. This decides date
        /// and number parsing on that thread, including float.Parse in PrepareCertificatePrint, and
        /// which resources ApplyResources loads.
        /// </summary>
        private void SetCultureInfo(string culture)
        {
            var cultureInfo = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }
        
        private void InitColumnVisible()
        {
            mainGridColumnVisible = new List<_ColumnVisible>();
            // Sorted by DisplayIndex with Name breaking ties, so the chooser lists columns in the
            // order they appear on screen after LoadSettings.
            var columns = from DataGridViewColumn dgvc in dgvCertificates.Columns
                          orderby dgvc.DisplayIndex, dgvc.Name
                          select dgvc;

            foreach (var column in columns)
            {
                // ColumnId and ColumnBelmevelInfo are kept out of the chooser, so they cannot be shown
                // or hidden from there.
                if (!column.Name.Equals("ColumnId") && !column.Name.Equals("ColumnBelmevelInfo"))
                    mainGridColumnVisible.Add(new _ColumnVisible(column.Name, column.HeaderText, column.Visible));
            }
            
            // The chooser list has to exist first, because SetFirstVisibleColumn reads
            // MainGridColumnVisible.
            SetFirstVisibleColumn();
        }
        
        /// <summary>
        /// Binds each column to a Certificate property. Tag holds the sort key where it differs
        /// from the shown property: Prepared shows PreparedCert but sorts by Prepared, and Created
        /// shows CreatedCert but sorts by CreatedModified. dgvCertificates_ColumnHeaderMouseClick
        /// prefers Tag over DataPropertyName.
        /// </summary>
        private void InitMainGrid()
        {
            dgvCertificates.RowHeadersWidth = 25;
            dgvCertificates.Columns["ColumnId"].DataPropertyName = "Id";
            dgvCertificates.Columns["ColumnReferenceNo"].DataPropertyName = "ReferenceNo";
            dgvCertificates.Columns["ColumnPrepared"].DataPropertyName = "PreparedCert";
            dgvCertificates.Columns["ColumnPrepared"].Tag = "Prepared";
            dgvCertificates.Columns["ColumnSender"].DataPropertyName = "Sender";
            dgvCertificates.Columns["ColumnCustomer"].DataPropertyName = "Customer";
            dgvCertificates.Columns["ColumnExpert"].DataPropertyName = "Expert";
            dgvCertificates.Columns["ColumnContractSigned"].DataPropertyName = "IsContractSigned";
            dgvCertificates.Columns["ColumnContractSigned"].Tag = "ContractSigned";
            dgvCertificates.Columns["ColumnCreated"].DataPropertyName = "CreatedCert";
            dgvCertificates.Columns["ColumnCreated"].Tag = "CreatedModified";
            // The header font is a bold copy of the grid font. The cell font keeps its family but
            // takes its size from the user's GridFontSize.
            dgvCertificates.ColumnHeadersDefaultCellStyle.Font = new Font(dgvCertificates.Font, FontStyle.Bold);
            dgvCertificates.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvCertificates.DefaultCellStyle.Font = new Font(dgvCertificates.DefaultCellStyle.Font.FontFamily,
                GlobalContextService.GetCurrentUser().UserSettings.GridFontSize);
        }

        /// <summary>
        /// First throws InvalidOperationException when no chooser entry is visible, so at least one
        /// column besides ColumnId must stay visible.
        /// </summary>
        private void SetFirstVisibleColumn()
        {
            var visibleColumns = from column in MainGridColumnVisible
                where column.Visible
                select column.ColumnName;

            firstVisibleColumn = visibleColumns.First();
        }

        public void RefreshGrid()
        {
            // Under Mono the grid seeks the old position in the new rows and throws when a shorter list
            // lacks it, so the position goes to the first row before each list that may be shorter.
            bsCertificates.Position = 0;
            bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
        }

        /// <summary>
        /// Moves the current cell to the row whose ColumnId equals the certificate's Id, or to the
        /// first row when certificate is null. Rows are searched one by one, and the (int) cast
        /// needs ColumnId values to be boxed ints. When no row matches, the current cell stays
        /// where it is.
        /// </summary>
        private void GoToCurrentRow(Certificate certificate)
        {
            if (dgvCertificates.Rows.Count == 0)
                return;

            if (certificate == null)
            {
                dgvCertificates.CurrentCell = dgvCertificates[firstVisibleColumn, 0];
                return;
            }

            // The rows are copied into an array so that the LINQ query can run over typed
            // DataGridViewRow items.
            var rows = new DataGridViewRow[dgvCertificates.Rows.Count];
            dgvCertificates.Rows.CopyTo(rows, 0);
            var currentRow = from row in rows
                where certificate.Id == (int)row.Cells["ColumnId"].Value
                select row.Index;
            if (currentRow == null || currentRow.Count() == 0 || currentRow.First() < 0)
                return;

            dgvCertificates.CurrentCell = dgvCertificates[firstVisibleColumn, currentRow.First()];
        }

        /// <summary>
        /// Keeps currentAction's model in step with the grid. With no current row, or a row without
        /// an Id, the model is cleared and the toolbar keeps its last state. Otherwise the
        /// certificate is looked up by Id in the loaded page, set as the model, and the toolbar is
        /// set for its status.
        /// </summary>
        private void dgvCertificates_CurrentCellChanged(object sender, EventArgs e)
        {
            if (dgvCertificates.CurrentRow == null ||
                dgvCertificates.CurrentRow.Index < 0 ||
                dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                currentAction.setModel(null);
                return;
            }

            var certs = currentAction.List;
            // ToArray copies the page list, and the query runs over that copy.
            var tempCerts = certs.ToArray();
            var curCerts = from Certificate cert in tempCerts
                where cert.Id == (int)dgvCertificates.CurrentRow.Cells["ColumnId"].Value
                select cert;
            // When the Id is not in currentAction.List, the previous model stays selected and the
            // toolbar is not touched.
            if (curCerts == null || curCerts.Count() == 0 || curCerts.First() == null)
                return;

            currentAction.setModel(curCerts.First());

            SetToolBar(currentAction.getModel());
        }

        /// <summary>
        /// Enables the toolbar buttons by status. It also sets btnEdit on the MDI parent, so the
        /// form must be an MDI child of FrmMainForm. A status outside the switch leaves every
        /// button as it was.
        /// </summary>
        private void SetToolBar(Certificate certificate)
        {
            switch (certificate.CertificateStatus)
            {
                // A draft can be edited, issued or deleted, but it cannot be duplicated or
                // corrupted and has no certificate to jump to.
                case CertificateStatus.FORM:
                    ((FrmMainForm) MdiParent).btnEdit.Enabled = true;
                    btnEditWe.Enabled = true;
                    btnIssued.Enabled = true;
                    btnDuplicate.Enabled = false;
                    btnCorrupt.Enabled = false;
                    btnDelete.Enabled = true;
                    btnGoto.Enabled = true;
                    btnGotoBase.Enabled = false;
                    btnGotoDuplicate.Enabled = false;
                    break;
                // For an issued certificate, duplicate is enabled only when it neither has a
                // duplicate nor is one, and corrupt only while no duplicate exists.
                // Go-to-duplicate is enabled when HasDuplicate holds a reference number. So with
                // HasDuplicate and DuplicateFor both empty, duplicate and corrupt are on; with
                // HasDuplicate set, both are off and go-to-duplicate is on.
                case CertificateStatus.ISSUED:
                    ((FrmMainForm) MdiParent).btnEdit.Enabled = false;
                    btnEditWe.Enabled = false;
                    btnIssued.Enabled = false;
                    btnDuplicate.Enabled = string.IsNullOrEmpty(certificate.HasDuplicate) &&
                                           string.IsNullOrEmpty(certificate.DuplicateFor);
                    btnCorrupt.Enabled = string.IsNullOrEmpty(certificate.HasDuplicate);
                    btnDelete.Enabled = false;
                    btnGoto.Enabled = true;
                    btnGotoBase.Enabled = false;
                    btnGotoDuplicate.Enabled = !string.IsNullOrEmpty(certificate.HasDuplicate);
                    break;
                // Cancelled and corrupted certificates allow no action at all, the go-to menu
                // included.
                case CertificateStatus.CANCELED:
                case CertificateStatus.CORRUPTED:
                    ((FrmMainForm) MdiParent).btnEdit.Enabled = false;
                    btnEditWe.Enabled = false;
                    btnIssued.Enabled = false;
                    btnDuplicate.Enabled = false;
                    btnCorrupt.Enabled = false;
                    btnDelete.Enabled = false;
                    btnGoto.Enabled = false;
                    btnGotoBase.Enabled = false;
                    btnGotoDuplicate.Enabled = false;
                    break;
                // A duplicate may still be marked corrupt, and it can jump to its original when
                // DuplicateFor names one.
                case CertificateStatus.DUPLICATED:
                    ((FrmMainForm) MdiParent).btnEdit.Enabled = false;
                    btnEditWe.Enabled = false;
                    btnIssued.Enabled = false;
                    btnDuplicate.Enabled = false;
                    btnCorrupt.Enabled = true;
                    btnDelete.Enabled = false;
                    btnGoto.Enabled = true;
                    btnGotoBase.Enabled = !string.IsNullOrEmpty(certificate.DuplicateFor);
                    btnGotoDuplicate.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Load and Shown both force a maximized window, on top of the designer's WindowState.
        /// </summary>
        private void FrmCertificates_Load(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Maximized;
        }

        private void FrmCertificates_Shown(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Remembers the current first visible column before the chooser opens, so CellFormatting
        /// can clear its colour if the user hides or moves it. FrmColumnVisible receives this form
        /// as its argument.
        /// </summary>
        public void btnColumnVisible_Click(object sender, EventArgs e)
        {
            prevVisibleColumn = firstVisibleColumn;
            var frmColumnVisible = new FrmColumnVisible(this);
            frmColumnVisible.ShowDialog(this);
        }

        /// <summary>
        /// Applies the chooser list. Each entry's position becomes its DisplayIndex, so entry 0 is
        /// shown first, and each entry's Visible is copied. firstVisibleColumn is recomputed, and
        /// the grid is repainted so that CellFormatting recolours the rows.
        /// </summary>
        internal void RefreshMainGrid()
        {
            int displayIndex = 0;
            foreach (var visibleColumn in MainGridColumnVisible)
            {
                dgvCertificates.Columns[visibleColumn.ColumnName].DisplayIndex = displayIndex;
                dgvCertificates.Columns[visibleColumn.ColumnName].Visible = visibleColumn.Visible;
                displayIndex++;
            }
            SetFirstVisibleColumn();
            dgvCertificates.Refresh();
            dgvCertificates.Update();
        }

        /// <summary>
        /// Opens the search dialog modally with this form as owner. FrmSearch raises
        /// FindCertificates to show results in the grid, or FindPrintCertificates to show them and
        /// export them to Excel.
        /// </summary>
        internal void ShowSearchForm()
        {
            var frmSearch = new FrmSearch {Owner = this};
            frmSearch.FindCertificates += OnFindCertificates;
            frmSearch.FindPrintCertificates += OnFindPrintExcelCertificates;
            frmSearch.ShowDialog();
        }

        private void btnNewCertificate_Click(object sender, EventArgs e)
        {
            btnNewWe_Click(sender, e);
        }

        /// <summary>
        /// Sets the context menu for the selected certificate by status, mirroring SetToolBar. The
        /// contract-signed item is shown for issued certificates without a duplicate and for
        /// duplicates, and its tick comes from IsContractSigned. For a status outside the listed
        /// ones only that item is hidden, and the other items keep their last state.
        /// </summary>
        private void InitContextMenu(Certificate certificate)
        {
            switch (certificate.CertificateStatus)
            {
                case CertificateStatus.FORM:
                    contextMenuissueToolStripMenuItem.Enabled = true;
                    contextMenuduplicateToolStripMenuItem.Enabled = false;
                    contextMenucorruptToolStripMenuItem.Enabled = false;
                    contextMenudeleteToolStripMenuItem.Enabled = true;
                    contextMenuoriginalCertificateToolStripMenuItem.Enabled = false;
                    contextMenuhasDuplicateToolStripMenuItem.Enabled = false;
                    contractSignedToolStripMenuItem.Visible = false;
                    break;
                case CertificateStatus.ISSUED:
                    contextMenuissueToolStripMenuItem.Enabled = false;
                    contextMenuduplicateToolStripMenuItem.Enabled = string.IsNullOrEmpty(certificate.HasDuplicate) &&
                                                                    string.IsNullOrEmpty(certificate.DuplicateFor);
                    contextMenucorruptToolStripMenuItem.Enabled = string.IsNullOrEmpty(certificate.HasDuplicate);
                    contextMenudeleteToolStripMenuItem.Enabled = false;
                    contextMenuoriginalCertificateToolStripMenuItem.Enabled = false;
                    contextMenuhasDuplicateToolStripMenuItem.Enabled = !string.IsNullOrEmpty(certificate.HasDuplicate);
                    contractSignedToolStripMenuItem.Visible = string.IsNullOrEmpty(certificate.HasDuplicate);
                    contractSignedToolStripMenuItem.Enabled = true;
                    contractSignedToolStripMenuItem.Checked = certificate.IsContractSigned;
                    break;
                case CertificateStatus.CANCELED:
                case CertificateStatus.CORRUPTED:
                    contextMenuissueToolStripMenuItem.Enabled = false;
                    contextMenuduplicateToolStripMenuItem.Enabled = false;
                    contextMenucorruptToolStripMenuItem.Enabled = false;
                    contextMenudeleteToolStripMenuItem.Enabled = false;
                    contextMenuoriginalCertificateToolStripMenuItem.Enabled = false;
                    contextMenuhasDuplicateToolStripMenuItem.Enabled = false;
                    contractSignedToolStripMenuItem.Visible = false;
                    break;
                case CertificateStatus.DUPLICATED:
                    contextMenuissueToolStripMenuItem.Enabled = false;
                    contextMenuduplicateToolStripMenuItem.Enabled = false;
                    contextMenucorruptToolStripMenuItem.Enabled = true;
                    contextMenudeleteToolStripMenuItem.Enabled = false;
                    contextMenuoriginalCertificateToolStripMenuItem.Enabled = !string.IsNullOrEmpty(certificate.DuplicateFor);
                    contextMenuhasDuplicateToolStripMenuItem.Enabled = false;
                    contractSignedToolStripMenuItem.Visible = true;
                    contractSignedToolStripMenuItem.Enabled = true;
                    contractSignedToolStripMenuItem.Checked = certificate.IsContractSigned;
                    break;
                default:
                    contractSignedToolStripMenuItem.Visible = false;
                    break;
            }
        }

        private void contextMenunewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnNewCertificate_Click(sender, e);
        }

        /// <summary>
        /// Creates a new certificate from the selected row as template. A free reference number is
        /// checked first. The copy is built from the selected Id and the configured issuing
        /// country, and a null result ends the action without a message.
        /// </summary>
        private void contextMenutemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CheckReferenceNr())
                return;

            if (dgvCertificates.CurrentRow == null ||
                dgvCertificates.CurrentRow.Index < 0 ||
                dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            var newCertificate = currentAction.GetNewModelByTemplate((int) dgvCertificates.CurrentRow.Cells["ColumnId"].Value,
                Program.appSettings.CountryIssued);
            if (newCertificate == null)
                return;

            try
            {
                var createCertificate = new FrmEditor(FrmEditor.EditMode.CreateNewModel, newCertificate, this);
                InitShowEditor(createCertificate);
            }
            catch (Exception err)
            {
                ErrorMessage.ShowAndLog("error_cant_open_editor", err);
            }
        }
        
        /// <summary>
        /// Moves the selected certificate to ISSUED through ActionForm. The model is set again from
        /// the row's Id rather than taken as CurrentCellChanged left it. On OK the user is offered
        /// printing first, then SyncCertificate is raised.
        /// </summary>
        private void contextMenuissueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dgvCertificates.CurrentRow == null ||
                dgvCertificates.CurrentRow.Index < 0 ||
                dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            var certificate = currentAction.getModel();
            if (certificate == null)
                return;

            // ActionForm receives the target status and the current user. InitShowActionForm sets
            // the owner and hooks OnCertificateChanged, so the list reloads when the form reports
            // a change.
            var frmCommandCertificate = new ActionForm(certificate, CertificateStatus.ISSUED, GlobalContextService.GetCurrentUser());
            InitShowActionForm(frmCommandCertificate);
            DialogResult result = frmCommandCertificate.ShowDialog();
            if (result == DialogResult.OK)
            {
                PrintIssuedCertificate(certificate);
                OnSyncCertificate();
            }
        }

        /// <summary>
        /// Asks whether to print the act with the certificate's reference number; Yes opens
        /// FrmPrintCertificate modally, owned by this form.
        /// </summary>
        private void PrintIssuedCertificate(Certificate certificate)
        {
            if (certificate == null)
                return;

            var result = MessageBox.Show("Напечатать акт №" + certificate.ReferenceNo + "?", 
                localRm.GetString("message_warning"), MessageBoxButtons.YesNo);
            if (result == DialogResult.No)
                return;

            var frmPrintCert = new FrmPrintCertificate(certificate, GlobalContextService.GetCurrentUser())
            {
                Owner = this
            };
            frmPrintCert.ShowDialog();
        }

        /// <summary>
        /// Moves the selected certificate to CANCELED through ActionForm and raises SyncCertificate
        /// on OK. btnCancel_Click calls this handler.
        /// </summary>
        private void contextMenucancelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dgvCertificates.CurrentRow == null ||
                dgvCertificates.CurrentRow.Index < 0 ||
                dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            if (currentAction.getModel() == null)
                return;

            var cancelCertificate = new ActionForm(currentAction.getModel(), CertificateStatus.CANCELED, 
                GlobalContextService.GetCurrentUser());
            InitShowActionForm(cancelCertificate);
            DialogResult result = cancelCertificate.ShowDialog();
            if (result == DialogResult.OK)
            {
                OnSyncCertificate();
            }
        }

        /// <summary>
        /// Same flow as cancelling, with CORRUPTED as the target status.
        /// </summary>
        private void contextMenucorruptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dgvCertificates.CurrentRow == null ||
                dgvCertificates.CurrentRow.Index < 0 ||
                dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            if (currentAction.getModel() == null)
                return;

            var badCertificate = new ActionForm(currentAction.getModel(), CertificateStatus.CORRUPTED, 
                GlobalContextService.GetCurrentUser());
            InitShowActionForm(badCertificate);
            DialogResult result = badCertificate.ShowDialog();
            if (result == DialogResult.OK)
            {
                OnSyncCertificate();
            }
        }

        /// <summary>
        /// Opens the editor for a new duplicate of the selected certificate. Creation needs a free
        /// reference number. A null result from CreateDuplicateCertificate ends the action without
        /// a message, and any exception, including one from the editor, is shown and logged.
        /// </summary>
        private void contextMenuduplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CheckReferenceNr())
                return;

            if (dgvCertificates.CurrentRow == null ||
                dgvCertificates.CurrentRow.Index < 0 ||
                dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            try
            {
                var duplicatedCertificate =
                    currentAction.CreateDuplicateCertificate((int)dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
                if (duplicatedCertificate == null)
                    return;

                var createDuplicated = new FrmEditor(FrmEditor.EditMode.CertificateDuplicate, duplicatedCertificate, this);
                InitShowEditor(createDuplicated);
            }
            catch (Exception err)
            {
                ErrorMessage.ShowAndLog("error_cant_open_editor", err);
            }
        }

        /// <summary>
        /// Jumps from a duplicate to its original. The original is first looked up by the
        /// DuplicateFor reference number, and the jump is dropped if none is found. The list is
        /// then replaced by the certificates related to this one, the current page is kept in
        /// PrevSelectPos, and the scroller is reset to page 1. The grid is rebound, the original is
        /// selected and btnReturnToList is shown as the way back.
        /// </summary>
        private void contextMenuoriginalCertificateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dgvCertificates.CurrentRow == null ||
                dgvCertificates.CurrentRow.Index < 0 ||
                dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            Certificate certificate = currentAction.getModel();
            if (certificate == null ||
                string.IsNullOrEmpty(certificate.DuplicateFor))
            {
                return;
            }

            Certificate foundCertificate = currentManager.GetCertificateByRefNo(certificate.DuplicateFor);
            if (foundCertificate == null)
                return;

            currentAction.GetRelatedCertificates(certificate);

            PrevSelectPos = currentAction.getScroller().SelectPos;
            currentAction.getScroller().SelectPos = 1;

            // The position is reset before the new source for the same reason as in RefreshGrid.
            bsCertificates.Position = 0;
            bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
            GoToCurrentRow(foundCertificate);
            btnReturnToList.Visible = true;
        }

        /// <summary>
        /// Mirror of the jump to an original: it looks up the certificate named by HasDuplicate and
        /// shows the related list with that duplicate selected.
        /// </summary>
        private void contextMenuhasDuplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dgvCertificates.CurrentRow == null ||
                dgvCertificates.CurrentRow.Index < 0 ||
                dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            var certificate = currentAction.getModel();
            if (certificate == null ||
                string.IsNullOrEmpty(certificate.HasDuplicate))
            {
                return;
            }

            var foundCertificate = currentManager.GetCertificateByRefNo(certificate.HasDuplicate);
            if (foundCertificate == null)
                return;

            currentAction.GetRelatedCertificates(certificate);

            PrevSelectPos = currentAction.getScroller().SelectPos;
            currentAction.getScroller().SelectPos = 1;

            bsCertificates.Position = 0;
            bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
            GoToCurrentRow(foundCertificate);
            btnReturnToList.Visible = true;
        }

        /// <summary>
        /// Deletes the selected certificate through the manager. An AppException message is shown
        /// as it is; other errors show a fixed key. The list is reloaded after the attempt whether
        /// or not the deletion succeeded.
        /// </summary>
        private void contextMenudeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dgvCertificates.CurrentRow == null ||
                dgvCertificates.CurrentRow.Index < 0 ||
                dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            var certificate = currentAction.getModel();
            if (certificate == null)
                return;

            try
            {
                currentManager.DeleteCertificate(certificate);
            }
            catch (AppException ex)
            {
                log.Error(ex);
                MessageBox.Show(ex.Message, "message_error", MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                log.Error("error_certificate_delete_operation", ex);
                MessageBox.Show("error_certificate_delete_operation", "message_error", MessageBoxButtons.OK);
            }

            OnCertificateChanged(this, new EventArgs());
        }

        /// <summary>
        /// Opens the editor on a blank model from currentAction, after checking that a free
        /// reference number remains.
        /// </summary>
        private void btnNewWe_Click(object sender, EventArgs e)
        {
            if (!CheckReferenceNr())
                return;

            try
            {
                var createWysiwyg = new FrmEditor(FrmEditor.EditMode.CreateNewModel, currentAction.GetNewModel(), this);
                InitShowEditor(createWysiwyg);
            }
            catch (Exception err)
            {
                ErrorMessage.ShowAndLog("message_error", err);
            }
        }
        
        /// <summary>
        /// Shows a FastReport preview of the selected certificate. While the preview is open the
        /// form is disabled through the modal-emulation events, and the finally block re-enables it
        /// even when preparing fails.
        /// </summary>
        public void btnViewWe_Click(object sender, EventArgs e)
        {
            if (dgvCertificates.CurrentRow == null)
                return;

            if (dgvCertificates.CurrentRow.Index < 0)
                return;

            if (dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
                return;

            currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            if (currentAction.getModel() == null)
                return;

            OnEmulateModalFormStart();
            try
            {
                var certificate = currentAction.getModel();
                var newCerts = new List<Certificate> {certificate};

                Report report = PrepareCertificatePrint(newCerts);
                report.Prepare();
                report.ShowPrepared();
                report.Dispose();
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("Ошибка при просмотре акта", ex);
            }
            finally
            {
                OnEmulateModalFormEnd();
            }
        }

        /// <summary>
        /// Selects the row under the pointer on any mouse button before the context menu opens, so
        /// the Opening handler and the menu actions work on the clicked row. Header clicks have
        /// RowIndex -1 and are ignored.
        /// </summary>
        private void dgvCertificates_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            dgvCertificates.Rows[e.RowIndex].Selected = true;
            dgvCertificates.CurrentCell = dgvCertificates[firstVisibleColumn, e.RowIndex];
        }
        
        /// <summary>
        /// Opens the editor on the selected certificate. It needs a free reference number, and it
        /// does nothing unless the status is FORM.
        /// </summary>
        public void btnEditWe_Click(object sender, EventArgs e)
        {
            if (!CheckReferenceNr())
                return;

            if (dgvCertificates.CurrentRow == null)
                return;

            if (dgvCertificates.CurrentRow.Index < 0)
                return;

            if (dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
                return;

            currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            if (currentAction.getModel() == null)
                return;

            if (!currentAction.getModel().CertificateStatus.Equals(CertificateStatus.FORM))
                return;

            try
            {
                var editWysiwyg = new FrmEditor(FrmEditor.EditMode.Edit, currentAction.getModel(), this);
                InitShowEditor(editWysiwyg);
            }
            catch (Exception err)
            {
                ErrorMessage.ShowAndLog("error_cant_open_editor", err);
            }
        }

        /// <summary>
        /// Paints each row's first visible cell in its status colour from
        /// CertificateStatus.GetColor. After the chooser has moved that role to another column, the
        /// old column's cell is set back to white. The handler runs for every formatted cell, so
        /// the same row is recoloured once for each visible cell.
        /// </summary>
        private void dgvCertificates_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (string.IsNullOrEmpty(firstVisibleColumn))
                return;

            // DataBoundItem is cast to Certificate, which matches the BindingList<Certificate> the
            // grid is bound to.
            dgvCertificates.Rows[e.RowIndex].Cells[firstVisibleColumn].Style.BackColor =
                (((Certificate) dgvCertificates.Rows[e.RowIndex].DataBoundItem)).CertificateStatus
                    .GetColor();

            if (string.IsNullOrEmpty(prevVisibleColumn) ||
                prevVisibleColumn.Equals(firstVisibleColumn))
                return;

            dgvCertificates.Rows[e.RowIndex].Cells[prevVisibleColumn].Style.BackColor = Color.White;
        }

        /// <summary>
        /// Sorts by the clicked column through the action, not inside the grid. The key is the
        /// column's Tag, or DataPropertyName when Tag is empty, so clicking Created sorts by
        /// CreatedModified. currentAction.sort sets the order and RefreshGrid reloads the page. The
        /// glyph then shows ascending when the field has no sort entry or is sorted ascending.
        /// </summary>
        private void dgvCertificates_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var clickedColumn = dgvCertificates.Columns[e.ColumnIndex];
            var nameProperty = clickedColumn.Tag != null && !string.IsNullOrEmpty((string)clickedColumn.Tag)
                ? (string) clickedColumn.Tag
                : clickedColumn.DataPropertyName;

            if (string.IsNullOrEmpty(nameProperty))
                return;

            currentAction.sort(nameProperty);

            RefreshGrid();

            clickedColumn.HeaderCell.SortGlyphDirection =
                currentAction.getSortField(nameProperty) == null ||
                currentAction.getSortField(nameProperty).isAsc()
                    ? System.Windows.Forms.SortOrder.Ascending
                    : System.Windows.Forms.SortOrder.Descending;
        }

        /// <summary>
        /// A double click opens a draft for editing and a certificate of any other status in the
        /// report preview.
        /// </summary>
        private void dgvCertificates_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dgvCertificates.Rows.Count > 0 && dgvCertificates.CurrentRow != null)
            {
                currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
                if (currentAction.getModel() == null)
                    return;

                if (currentAction.getModel().CertificateStatus == CertificateStatus.FORM)
                    btnEditWe_Click(sender, new EventArgs());
                else
                    btnViewWe_Click(sender, new EventArgs());
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// The toolbar buttons below forward to the context-menu handlers, so both paths share the
        /// same row checks and actions.
        /// </summary>
        private void btnTemplate_Click(object sender, EventArgs e)
        {
            contextMenutemplateToolStripMenuItem_Click(sender, new EventArgs());
        }

        private void btnIssued_Click(object sender, EventArgs e)
        {
            contextMenuissueToolStripMenuItem_Click(sender, new EventArgs());
        }
        
        private void btnCancel_Click(object sender, EventArgs e)
        {
            contextMenucancelToolStripMenuItem_Click(sender, new EventArgs());
        }

        private void btnCorrupt_Click(object sender, EventArgs e)
        {
            contextMenucorruptToolStripMenuItem_Click(sender, new EventArgs());
        }

        private void btnDuplicate_Click(object sender, EventArgs e)
        {
            contextMenuduplicateToolStripMenuItem_Click(sender, new EventArgs());
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            contextMenudeleteToolStripMenuItem_Click(sender, new EventArgs());
        }

        private void btnGotoDuplicate_Click(object sender, EventArgs e)
        {
            contextMenuhasDuplicateToolStripMenuItem_Click(sender, new EventArgs());
        }

        private void btnGotoBase_Click(object sender, EventArgs e)
        {
            contextMenuoriginalCertificateToolStripMenuItem_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Disables the whole menu when no certificate row is current. Otherwise the items are set
        /// from currentAction's model, which CurrentCellChanged keeps in step with the row.
        /// CellMouseDown has already made the clicked row current by this point.
        /// </summary>
        private void contextMenuCertificate_Opening(object sender, CancelEventArgs e)
        {
            if (dgvCertificates.CurrentRow == null ||
                dgvCertificates.CurrentRow.Index < 0 ||
                dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                contextMenuCertificate.Enabled = false;
                return;
            }

            contextMenuCertificate.Enabled = true;
            InitContextMenu(currentAction.getModel());
        }

        /// <summary>
        /// Saving the layout must not block closing, so any exception is swallowed.
        /// </summary>
        private void FrmCertificates_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                SaveSettings();
            }
            catch {/* */}
        }

        /// <summary>
        /// Every assignment of bsCertificates.DataSource lands here. Bindings are reset without a
        /// schema change, and the grid is rebound and repainted at once. The row counter and the
        /// page links are then rebuilt from the action's scroller.
        /// </summary>
        private void bsCertificates_DataSourceChanged(object sender, EventArgs e)
        {
            bsCertificates.ResetBindings(false);
            dgvCertificates.DataSource = bsCertificates;
            dgvCertificates.Invalidate();
            dgvCertificates.Update();
            UpdateScrollerLayer();
            UpdatePageLayer(currentAction.getScroller());
        }

        /// <summary>
        /// Rebuilds the page-link strip. pagerStrategy splits the pages into left, middle and right
        /// blocks with optional "..." separators. Each link gets a 50 pixel column, and the current
        /// page is shown disabled with a sunken border. Loop indexes are zero-based page numbers,
        /// compared with the one-based current page as i + 1. With no scroller, or a page size of
        /// 0, the old strip stays as it was.
        /// </summary>
        private void UpdatePageLayer(Scroller<Certificate> scroller)
        {
            if (scroller == null || scroller.RowCount == 0)
                return;

            pagerStrategy = new PagerStrategy(currentAction.getPage(), currentAction.getPageAmount(), 3, 3, 3);

            // First and previous follow hasPrev, and next and last follow hasNext, so on page 1
            // the two left arrows are disabled.
            linkFirstPage.Enabled = scroller.hasPrev();
            linkPrevPage.Enabled = scroller.hasPrev();
            linkNextPage.Enabled = scroller.hasNext();
            linkLastPage.Enabled = scroller.hasNext();

            int columnCount = 0;

            tlpLeftBlock.ColumnStyles.Clear();
            tlpLeftBlock.Controls.Clear();
            tlpLeftBlock.ColumnCount = pagerStrategy.getLeftSize();
            for (int i = 0; i < pagerStrategy.getLeftSize(); i++)
            {
                tlpLeftBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
                LinkLabel pageLink = null;
                var currentPage = currentAction.getPage();
                if (currentPage == (i + 1))
                    pageLink = CreateLinkPageNumber(i, false);
                else
                {
                    pageLink = CreateLinkPageNumber(i, true);
                }
                tlpLeftBlock.Controls.Add(pageLink, columnCount, 0);
                columnCount++;
            }

            // tlpPager columns 2 to 6 hold the left block, left separator, middle block, right
            // separator and right block. Each width is 50 per link plus 1 per link: three links
            // give 3*50 + 3 = 153 pixels, and an empty block gets width 0.
            tlpPager.ColumnStyles[2].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[2].Width = tlpLeftBlock.Controls.Count*50 + tlpLeftBlock.Controls.Count;

            tlpLeftSeparator.ColumnStyles.Clear();
            tlpLeftSeparator.Controls.Clear();
            if (pagerStrategy.hasLeftSeparator())
            {
                tlpLeftSeparator.ColumnCount = 1;
                tlpLeftSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
                tlpLeftSeparator.Controls.Add(CreatePageNumberSeparator(), 0, 0);
            }
            tlpPager.ColumnStyles[3].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[3].Width = tlpLeftSeparator.Controls.Count*50 + tlpLeftSeparator.Controls.Count;

            tlpMiddleBlock.ColumnStyles.Clear();
            tlpMiddleBlock.Controls.Clear();
            tlpMiddleBlock.ColumnCount = pagerStrategy.getMiddleSize();
            columnCount = 0;
            // Middle links run from getFirstNumberPageInMiddle for getMiddleSize pages. A first
            // index of 4 with size 3 gives zero-based pages 4, 5 and 6, labelled 005, 006 and 007.
            for (int i = pagerStrategy.getFirstNumberPageInMiddle();
                i < (pagerStrategy.getMiddleSize() + pagerStrategy.getFirstNumberPageInMiddle());
                i++)
            {
                tlpMiddleBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
                LinkLabel pageLink = null;
                if (currentAction.getPage() == (i + 1))
                    pageLink = CreateLinkPageNumber(i, false);
                else
                {
                    pageLink = CreateLinkPageNumber(i, true);
                }
                tlpMiddleBlock.Controls.Add(pageLink, columnCount, 0);
                columnCount++;
            }
            tlpPager.ColumnStyles[4].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[4].Width = tlpMiddleBlock.Controls.Count*50 + tlpMiddleBlock.Controls.Count;

            tlpRightSeparator.ColumnStyles.Clear();
            tlpRightSeparator.Controls.Clear();
            if (pagerStrategy.hasRightSeparator())
            {
                tlpRightSeparator.ColumnCount = 1;
                tlpRightSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
                tlpRightSeparator.Controls.Add(CreatePageNumberSeparator(), 0, 0);
            }
            tlpPager.ColumnStyles[5].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[5].Width = tlpRightSeparator.Controls.Count*50 + tlpRightSeparator.Controls.Count;

            tlpRightBlock.ColumnStyles.Clear();
            tlpRightBlock.Controls.Clear();
            tlpRightBlock.ColumnCount = pagerStrategy.getRightSize();
            columnCount = 0;
            // The right block runs from getFirstNumberPageInRight up to getPageTotal - 1,
            // zero-based, which is the last page.
            for (int i = pagerStrategy.getFirstNumberPageInRight(); i < pagerStrategy.getPageTotal(); i++)
            {
                tlpRightBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
                LinkLabel pageLink = null;
                var currentPage = currentAction.getPage();
                if (currentPage == (i + 1))
                    pageLink = CreateLinkPageNumber(i, false);
                else
                {
                    pageLink = CreateLinkPageNumber(i, true);
                }
                tlpRightBlock.Controls.Add(pageLink, columnCount, 0);
                columnCount++;
            }
            tlpPager.ColumnStyles[6].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[6].Width = tlpRightBlock.Controls.Count*50 + tlpRightBlock.Controls.Count;
        }

        /// <summary>
        /// Builds the "..." filler between link blocks; it is disabled, so it cannot be clicked.
        /// </summary>
        private Control CreatePageNumberSeparator()
        {
            var label = new LinkLabel
            {
                Text = "...",
                Dock = DockStyle.Fill,
                LinkColor = Color.Black,
                TextAlign = ContentAlignment.MiddleCenter,
                LinkBehavior = LinkBehavior.NeverUnderline
            };
            label.Font = new Font(label.Font.FontFamily, 10, FontStyle.Bold);
            label.Enabled = false;
            return label;
        }

        /// <summary>
        /// pageNumber is zero-based, and the label shows it plus one, padded to three digits: 0
        /// shows 001, 41 shows 042, and page 1000 shows 1000. Tag holds the one-based number for
        /// linkPageNumber_LinkClicked. An inactive label is disabled and sunken, which marks the
        /// current page.
        /// </summary>
        private LinkLabel CreateLinkPageNumber(int pageNumber, bool active)
        {
            var label = new LinkLabel
            {
                Text = (pageNumber + 1).ToString("000"),
                Dock = DockStyle.Fill,
                LinkColor = Color.Black,
                TextAlign = ContentAlignment.MiddleCenter,
                LinkBehavior = LinkBehavior.NeverUnderline,
                Tag = (pageNumber + 1)
            };
            label.Font = new Font(label.Font.FontFamily, 10, FontStyle.Bold);
            label.LinkClicked += linkPageNumber_LinkClicked;

            label.Enabled = active;
            if (!active)
            {
                label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            }
            else
            {
                label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            }
            return label;
        }

        /// <summary>
        /// Loads the page stored in the link's Tag, which is one-based. The position is reset
        /// first, as in RefreshGrid, and the DataSource assignment rebuilds the pager.
        /// </summary>
        private void linkPageNumber_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (((LinkLabel) sender).Tag == null)
            {
                return;
            }
            var pageNumber = (int) ((LinkLabel) sender).Tag;
            currentAction.setPage(pageNumber);
            bsCertificates.Position = 0;
            bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
        }

        /// <summary>
        /// getFirst is the zero-based offset of the first row, so an offset of 20 with a last row
        /// of 40 out of 95 shows "21 .. 40 из 95".
        /// </summary>
        private void UpdateScrollerLayer()
        {
            lbPagesInfo.Text = (currentAction.getFirst() + 1) + " .. " +
                               currentAction.getLast() + " из " + currentAction.getAllRowCount();
        }

        /// <summary>
        /// The arrow links move the action's page and keep Scroller.SelectPos in step: first sets
        /// 1, previous subtracts 1 and next adds 1.
        /// </summary>
        private void linkFirstPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            currentAction.first();
            currentAction.getScroller().SelectPos = 1;
            bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
        }

        private void linkPrevPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            currentAction.prev();
            currentAction.getScroller().SelectPos -= 1;
            bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
        }

        private void linkNextPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            currentAction.next();
            currentAction.getScroller().SelectPos += 1;
            bsCertificates.Position = 0;
            bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
        }

        private void linkLastPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            currentAction.last();
            // The last page is found by rounding up: 95 rows at 20 per page give 4.75, so
            // SelectPos becomes 5.
            currentAction.getScroller().SelectPos =
                (int) Math.Ceiling((float) currentAction.getScroller().AllRowCount/currentAction.getScroller().RowCount);
            bsCertificates.Position = 0;
            bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
        }

        /// <summary>
        /// Sets the Expert expression from the button state: checked puts the current user's login
        /// into it, unchecked clears it. The search is then rerun from page 1. For users without
        /// the manager role, InitForm leaves the button checked and disabled, so for them this
        /// re-applies their own login.
        /// </summary>
        private void btnFilter_Click(object sender, EventArgs e)
        {
            if (btnFilter.Checked)
            {
                currentAction.getExpression("Expert").ExpValue = GlobalContextService.GetCurrentUser().Login;
            }
            else
            {
                currentAction.getExpression("Expert").ExpValue = null;
            }
            currentAction.find();
            currentAction.getScroller().SelectPos = 1;
            bsCertificates.Position = 0;
            bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
        }

        /// <summary>
        /// Leaves the related-certificates view. refresh reloads the list for the current query,
        /// and the page saved in PrevSelectPos goes back to the scroller before the rebind.
        /// </summary>
        private void btnReturnToList_Click(object sender, EventArgs e)
        {
            currentAction.refresh();
            currentAction.getScroller().SelectPos = PrevSelectPos;
            bsCertificates.Position = 0;
            bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
            btnReturnToList.Visible = false;
        }

        /// <summary>
        /// Handler for FrmSearch.FindCertificates. It brings this form to the front, reruns the
        /// query held by currentAction and rebinds from the first row. Errors are printed and
        /// shown.
        /// </summary>
        private void OnFindCertificates(object sender, EventArgs e)
        {
            try
            {
                Activate();
                currentAction.find();
                bsCertificates.Position = 0;
                bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                ErrorMessage.ShowAndLog("Ошибка при поиске актов", ex);
            }
        }

        /// <summary>
        /// Opens the print form for the selected certificate, with the model taken from the row's
        /// Id.
        /// </summary>
        public void btnPrint_Click(object sender, EventArgs e)
        {
            if (dgvCertificates.CurrentRow == null)
                return;

            if (dgvCertificates.CurrentRow.Index < 0)
                return;

            if (dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
                return;

            currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            if (currentAction.getModel() == null)
                return;

            var frmPrintCert = new FrmPrintCertificate(currentAction.getModel(), GlobalContextService.GetCurrentUser())
            {
                Owner = this
            };
            frmPrintCert.ShowDialog();
        }

        /// <summary>
        /// Word export goes through FastReport's RTF exporter and the .rtf extension.
        /// </summary>
        private void toWordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportCurrentCertificate(new RTFExport(), ".rtf", "error_cant_export_into_word");
        }

        /// <summary>
        /// Returns the full path of a file beside the executable, or an empty string when that file
        /// does not exist.
        /// </summary>
        private string checkPrintFormTemplate(string template)
        {
            var fileInfo = new FileInfo(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\" + template);
            if (!fileInfo.Exists)
                return string.Empty;
            return fileInfo.FullName;
        }

        /// <summary>
        /// PDF export uses FastReport's PDF exporter and the .pdf extension.
        /// </summary>
        private void toPdfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportCurrentCertificate(new PDFExport(), ".pdf", "error_cant_export_into_pdf");
        }

        /// <summary>
        /// Writes the current certificate's report to "ReferenceNo + extension" in the folder the
        /// user picks.
        /// </summary>
        private void ExportCurrentCertificate(ExportBase export, string extension, string errorKey)
        {
            if (dgvCertificates.CurrentRow == null)
                return;

            if (dgvCertificates.CurrentRow.Index < 0)
                return;

            if (dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
                return;

            currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            if (currentAction.getModel() == null)
                return;

            var cert = currentAction.getModel();

            // The folder dialog starts in the application's base folder; choosing Cancel skips the
            // export.
            var folderBrowserDlg = new FolderBrowserDialog();
            folderBrowserDlg.SelectedPath = AppDomain.CurrentDomain.BaseDirectory;
            folderBrowserDlg.ShowNewFolderButton = true;
            if (folderBrowserDlg.ShowDialog() == DialogResult.OK)
            {
                var dirPath = folderBrowserDlg.SelectedPath;
                // A reference number A-17 chosen in folder C:\out gives C:\out\A-17 followed by
                // the extension.
                var newFileName = dirPath + @"\" + cert.ReferenceNo + extension;
                try
                {
                    var certs = new List<Certificate> {cert};
                    Report report = PrepareCertificatePrint(certs);

                    report.Export(export, newFileName);
                    report.Dispose();
                }
                catch (Exception ex)
                {
                    // Failures are logged under errorKey and shown to the user with the same key.
                    log.Error(errorKey, ex);
                    ErrorMessage.Show("message_error", errorKey);
                }
            }
        }

        /// <summary>
        /// Handler for FrmEditor.EditorOpen. The editor is shown non-modally, so the toolbar and
        /// grid are disabled while it is open, and OnEmulateModalFormStart tells the subscribers.
        /// </summary>
        public void OnWysiwygEditorOpen(object sender, EventArgs e)
        {
            toolStrip1.Enabled = false;
            dgvCertificates.Enabled = false;
            OnEmulateModalFormStart();
        }

        public event EmulateModalFormStartEventHandler EmulateModalFormStart;

        /// <summary>
        /// Disables this form and raises EmulateModalFormStart, but only when a handler is
        /// attached; without subscribers the form stays enabled. OnEmulateModalFormEnd is the
        /// matching call and re-enables the form under the same condition.
        /// </summary>
        public virtual void OnEmulateModalFormStart()
        {
            if (EmulateModalFormStart != null)
            {
                Enabled = false;
                EmulateModalFormStart(this, new EventArgs());
            }
        }

        public event EmulateModalFormEndEventHandler EmulateModalFormEnd;

        public virtual void OnEmulateModalFormEnd()
        {
            if (EmulateModalFormEnd != null)
            {
                Enabled = true;
                EmulateModalFormEnd(this, new EventArgs());
            }
        }

        /// <summary>
        /// Handler for FrmEditor.EditorClose; it undoes OnWysiwygEditorOpen step by step.
        /// </summary>
        public void OnWysiwygEditorClose(object sender, EventArgs e)
        {
            toolStrip1.Enabled = true;
            dgvCertificates.Enabled = true;
            OnEmulateModalFormEnd();
        }

        /// <summary>
        /// Runs when an editor or action form reports a change, and after a deletion or a contract
        /// change. It reloads with the default criteria plus the filter button's expert setting,
        /// then selects the first row, which makes CurrentCellChanged set the model and the
        /// toolbar.
        /// </summary>
        public void OnCertificateChanged(object sender, EventArgs e)
        {
            GetAllCertificateList();

            if (dgvCertificates.Rows.Count > 0)
            {
                dgvCertificates.CurrentCell = dgvCertificates[firstVisibleColumn, 0];
            }
        }

        /// <summary>
        /// Shows the editor modally with the MDI parent as owner; exceptions from the dialog are
        /// swallowed.
        /// </summary>
        private void InitShowWysiwygEditor(FrmWysiwygEditor frmEditor)
        {
            frmEditor.currentAction = currentAction;
            frmEditor.CertificateChanged += OnCertificateChanged;
            try
            {
                frmEditor.ShowDialog(MdiParent);
            }
            catch (Exception)
            {/* */}
        }

        /// <summary>
        /// Shares currentAction with the editor and wires its change, open and close events before
        /// showing it non-modally under the MDI parent. Exceptions are printed to the console and
        /// rethrown.
        /// </summary>
        private void InitShowEditor(FrmEditor frmEditor)
        {
            frmEditor.currentAction = currentAction;
            frmEditor.CertificateChanged += OnCertificateChanged;
            frmEditor.EditorOpen += OnWysiwygEditorOpen;
            frmEditor.EditorClose += OnWysiwygEditorClose;
            try
            {
                frmEditor.Show(MdiParent);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                // The callers show the error.
                throw;
            }
        }

        /// <summary>
        /// Sets this form as owner and hooks the change event, so the list reloads when the action
        /// form reports a change; the caller then shows the dialog.
        /// </summary>
        private void InitShowActionForm(ActionForm frmAction)
        {
            frmAction.Owner = this;
            frmAction.CertificateChanged += OnCertificateChanged;
        }

        public void GetAllCertificateList()
        {
            currentAction.defaultFind();
            // The defaults clear every filter; the own-acts filter goes back to what the button shows.
            btnFilter_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Guard for creating and editing certificates. It needs the current arm and asks the
        /// action whether a free reference number remains between
        /// ArmSettingsHelper.ReferenceNrStart and ReferenceNrEnd. Every failure returns false after
        /// a message: a ReferenceNrGenerateException is shown as a warning with its text, an
        /// AppException with its message, and anything else with a fixed key.
        /// </summary>
        private bool CheckReferenceNr()
        {
            var currentArm = GlobalContextService.GetCurrentArm();
            if (currentArm == null)
            {
                ErrorMessage.Show("message_error", "error_current_armundefined");
                return false;
            }

            try
            {
                return currentAction.IsFreeReferenceNrInRange(currentArm, ArmSettingsHelper.ReferenceNrStart,
                    ArmSettingsHelper.ReferenceNrEnd);
            }
            catch (ReferenceNrGenerateException ex)
            {
                ErrorMessage.ShowAndLog("message_warning", ex.Message, ex);
                return false;
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
                return false;
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_check_free_referencenr", ex);
                return false;
            }
        }
        
        public event SyncCertificateEventHandler SyncCertificate;

        /// <summary>
        /// Raises SyncCertificate after an issue, cancel, corrupt or contract change confirmed with
        /// OK or Yes; without subscribers nothing happens.
        /// </summary>
        public virtual void OnSyncCertificate()
        {
            if (SyncCertificate != null)
            {
                SyncCertificate(this, new EventArgs());
            }
        }

        /// <summary>
        /// Handler for FrmSearch.FindPrintCertificates. It reruns the query, shows the page in the
        /// grid and then builds the Excel export.
        /// </summary>
        private void OnFindPrintExcelCertificates(object sender, EventArgs e)
        {
            currentAction.find();
            var certs = currentAction.List;
            bsCertificates.Position = 0;
            bsCertificates.DataSource = new BindingList<Certificate>(certs);

            mi_listToExcel_Click(this, new EventArgs());
        }

        /// <summary>
        /// Loads the fixed template from Templates under the executable's folder. Binds the
        /// certificates as "Certificate", with nested objects registered up to three levels deep.
        /// Applies the user's saved print offsets and returns a report that is already prepared;
        /// the callers dispose it.
        /// </summary>
        public Report PrepareCertificatePrint(IList<Certificate> certificates)
        {
            var report = new Report();
            report.Load(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\Templates\GARTEREX_Template_Copy.frx");
            report.RegisterData(certificates, "Certificate", FastReport.Data.BOConverterFlags.AllowFields, 3);

            var currentUser = GlobalContextService.GetCurrentUser();

            // The offsets come from the settings saved under FrmPrintCertificate. Without a
            // current user, or without those settings, the template prints unchanged.
            if (currentUser != null)
            {
                FormSettings formPrintSettings = currentUser.UserSettings.GetFormSettings("FrmPrintCertificate");

                if (formPrintSettings != null)
                {
                    // изменения в шаблоне
                    var reportPage = (ReportPage) report.FindObject("Page1");
                    if (reportPage != null)
                    {
                        // A missing offset counts as 0. float.Parse follows the thread culture set
                        // in the constructor, so the decimal separator of the saved text has to
                        // match that culture.
                        var topOffsetText = string.IsNullOrEmpty(formPrintSettings.GetFieldValue("tbTopMargin"))
                            ? "0"
                            : formPrintSettings.GetFieldValue("tbTopMargin");
                        var topOffset = float.Parse(topOffsetText);
                        var leftOffsetText = string.IsNullOrEmpty(formPrintSettings.GetFieldValue("tbLeftMargin"))
                            ? "0"
                            : formPrintSettings.GetFieldValue("tbLeftMargin");
                        var leftOffset = float.Parse(leftOffsetText);

                        // Each offset moves the page without changing its printable size, because
                        // it is added to the left or top margin and subtracted from the right or
                        // bottom one. Left 10 and right 10 with an offset of 5 become left 15 and
                        // right 5.
                        reportPage.LeftMargin = reportPage.LeftMargin + leftOffset;
                        reportPage.RightMargin = reportPage.RightMargin + -1*leftOffset;

                        reportPage.TopMargin = reportPage.TopMargin + topOffset;
                        reportPage.BottomMargin = reportPage.BottomMargin + -1*topOffset;
                    }

                    // The title band grows by 37.8 times the header value divided by 2, so the
                    // default of 3 adds 56.7 to its height.
                    var reportTitle = report.FindObject("ReportTitle1") as ReportTitleBand;
                    if (reportTitle != null)
                    {
                        var headerHeightText = string.IsNullOrEmpty(formPrintSettings.GetFieldValue("tbHeaderHeight"))
                            ? "3"
                            : formPrintSettings.GetFieldValue("tbHeaderHeight");
                        reportTitle.Height += 37.8f*float.Parse(headerHeightText)/2.0f;
                    }
                }
            }

            // The report is already prepared here, so callers can export it directly;
            // btnViewWe_Click prepares it once more before showing it.
            report.Prepare();
            return report;
        }

        /// <summary>
        /// Changes the contract-signed state of the selected certificate after a Yes/No prompt
        /// whose text is chosen by IsContractSigned. Yes calls SetContractSigned, raises
        /// SyncCertificate and reloads the list; No returns at once.
        /// </summary>
        private void contractSignedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dgvCertificates.CurrentRow == null ||
                dgvCertificates.CurrentRow.Index < 0 ||
                dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            var currentRowIndex = dgvCertificates.SelectedRows[0].Index;
            var cert = currentAction.getModel();
            if (cert == null)
            {
                return;
            }

            var message = cert.IsContractSigned
                ? localRm.GetString("contractSigned_cancel")
                : localRm.GetString("contractSigned_accept");
            var result = MessageBox.Show(this, message, localRm.GetString("message_warning"), MessageBoxButtons.YesNo);
            if (result == DialogResult.No)
            {
                return;
            }

            if (result == DialogResult.Yes)
            {
                currentAction.SetContractSigned(cert);
                OnSyncCertificate();
            }
            
            OnCertificateChanged(this, new EventArgs());
        }

        /// <summary>
        /// Builds an Excel report of the current search from Templates\CertificateSearchResult.xls:
        /// header facts, the search criteria and one row per certificate found, then asks where to
        /// save it. The template is opened read-only and the result goes to a new file, so the
        /// template itself stays unchanged.
        /// </summary>
        private void mi_listToExcel_Click(object sender, EventArgs e)
        {
            // The rows come from GetListForExcel, not from the grid page. Their count becomes
            // ResultCount, while TotalCount is the manager's count of all certificates.
            IList<Certificate> serchResult = currentAction.GetListForExcel();

            SearchResult searchResult = new SearchResult(currentAction.GetExpressions(), CertificateManager.Instance.GetAllCount(), serchResult.Count);
            GlobalResourceManager grm = new GlobalResourceManager(new CultureInfo(Program.appSettings.Culture));
            using (FileStream fs = new FileStream(Path.GetDirectoryName(Application.ExecutablePath) + "\\Templates\\CertificateSearchResult.xls", FileMode.Open, FileAccess.Read))
            {
                try
                {
                    //Create a workbook object out of this sample xls 
                    IWorkbook workbook = new HSSFWorkbook(fs, true);

                    ISheet worksheet = workbook.GetSheet("Sheet1");

                    // Row 6 of the template is the pattern for data rows. The styles of its cells
                    // 1 to 7 are kept here, before the loop below replaces that row with the first
                    // certificate.
                    IRow searchParamsRow = worksheet.GetRow(6);
                    IList<ICellStyle> styles = new List<ICellStyle>
                    {
                        searchParamsRow.GetCell(1).CellStyle,
                        searchParamsRow.GetCell(2).CellStyle,
                        searchParamsRow.GetCell(3).CellStyle,
                        searchParamsRow.GetCell(4).CellStyle,
                        searchParamsRow.GetCell(5).CellStyle,
                        searchParamsRow.GetCell(6).CellStyle,
                        searchParamsRow.GetCell(7).CellStyle
                    };

                    // arm is used without a null check, so a current arm is needed here.
                    Arm arm = GlobalContextService.GetCurrentArm();
                    // The header uses the arm's BelmevelInfo setting, falling back to Belmevel.Title when
                    // that setting is empty.
                    worksheet.GetRow(0).GetCell(1).SetCellValue(string.IsNullOrEmpty(arm.ArmSettings.GetString("BelmevelInfo")) ? arm.Belmevel.Title : arm.ArmSettings.GetString("BelmevelInfo"));
                    worksheet.GetRow(2).GetCell(2).SetCellValue(arm.Idx);
                    // Today's date is written in day.month.year form.
                    worksheet.GetRow(2).GetCell(6).SetCellValue(DateTime.Now.ToString("dd.MM.yyyy"));
                    // The counts and criteria go into rows 8 to 20 of the template before the
                    // shift below, so they move down together with their rows.
                    worksheet.GetRow(8).GetCell(2).SetCellValue(searchResult.TotalCount);
                    worksheet.GetRow(9).GetCell(2).SetCellValue(searchResult.ResultCount);
                    // The start and end dates are each added only when set. When only the end date
                    // is set, the check below replaces the text with the bare label.
                    string issuedPeriod = "Период выдачи" + (searchResult.IssuedFrom != null ? " с " + ((DateTime)searchResult.IssuedFrom).ToString("dd.MM.yyyy") : "") + " " + (searchResult.IssuedTo != null ? " по " + ((DateTime)searchResult.IssuedTo).ToString("dd.MM.yyyy") : "");
                    if (searchResult.IssuedFrom == null)
                    {
                        if (searchResult.IssuedTo != null)
                        {
                            issuedPeriod = "Период выдачи";
                        }
                    }
                    worksheet.GetRow(12).GetCell(1).SetCellValue(issuedPeriod);
                    worksheet.GetRow(13).GetCell(1).SetCellValue("Номер сертификата: " + searchResult.ReferenceNo);
                    worksheet.GetRow(14).GetCell(1).SetCellValue("Заявитель: " + searchResult.Sender);
                    worksheet.GetRow(15).GetCell(1).SetCellValue("Заказчик: " + searchResult.Customer);
                    // Status 0 means no status filter and prints nothing after the label; any
                    // other value is looked up, and its description is translated.
                    var status = ExtentionCertificateStatus.GetStatusByValue(searchResult.CertStatus);
                    worksheet.GetRow(16).GetCell(1).SetCellValue("Статус сертификата: " + (searchResult.CertStatus == 0 ? "" : grm.GetString(status.GetDescription())));
                    worksheet.GetRow(17).GetCell(1).SetCellValue("Эксперт: " + searchResult.Expert);

                    // Null prints the not-considered text, 0 the without-contract text, and any
                    // other value the with-contract text.
                    if (searchResult.ContractExist != null)
                    {
                        if (searchResult.ContractExist == 0 && searchResult.ContractExist != null)
                        {
                            worksheet.GetRow(18).GetCell(1).SetCellValue("Контракт: Не имеет контракт");
                        }
                        else
                        {
                            worksheet.GetRow(18).GetCell(1).SetCellValue("Контракт: Имеет контракт");
                        }
                    }
                    else
                    {
                        worksheet.GetRow(18).GetCell(1).SetCellValue("Контракт: Не учитывать");
                    }
                    string products = "Продукция: ";
                    if (searchResult.Products != null && searchResult.Products.Count > 0)
                    {
                        products += string.Join(", ", searchResult.Products.ToArray());
                    }
                    worksheet.GetRow(19).GetCell(1).SetCellValue(products);
                    string producers = "Производители: ";
                    if (searchResult.Producers != null && searchResult.Producers.Count > 0)
                    {
                        producers += string.Join(", ", searchResult.Producers.ToArray());
                    }
                    worksheet.GetRow(20).GetCell(1).SetCellValue(producers);

                    // Makes room for the data by moving rows 8 to 20 down by count - 1. With 5
                    // certificates they move to rows 12 to 24, and the data fills rows 6 to 10,
                    // replacing the template's rows 6 and 7. One certificate shifts by 0; with
                    // none, nothing moves and the pattern row stays.
                    if (serchResult.Count > 0)
                        worksheet.ShiftRows(8, 20, serchResult.Count - 1);

                    for (int i = 0; i < serchResult.Count; i++)
                    {
                        // CreateRow replaces any row already at that index, so each certificate
                        // gets a fresh row whose seven cells take the kept styles in column order.
                        IRow newRow = worksheet.CreateRow(i + 6);
                        ICell newCell = newRow.CreateCell(1);
                        newCell.SetCellValue(serchResult[i].ReferenceNo);
                        newCell.CellStyle = styles[0];
                        newCell = newRow.CreateCell(2);
                        newCell.SetCellValue(serchResult[i].BlankNo);
                        newCell.CellStyle = styles[1];
                        newCell = newRow.CreateCell(3);
                        newCell.SetCellValue(serchResult[i].PreparedCert);
                        newCell.CellStyle = styles[2];
                        newCell = newRow.CreateCell(4);
                        newCell.SetCellValue(serchResult[i].Sender);
                        newCell.CellStyle = styles[3];
                        newCell = newRow.CreateCell(5);
                        newCell.SetCellValue(serchResult[i].Customer);
                        newCell.CellStyle = styles[4];
                        newCell = newRow.CreateCell(6);
                        newCell.SetCellValue(serchResult[i].Expert);
                        newCell.CellStyle = styles[5];
                        newCell = newRow.CreateCell(7);
                        newCell.SetCellValue(serchResult[i].CertificateStatusStr);
                        newCell.CellStyle = styles[6];
                    }

                    // A download folder under the application's base folder is created when
                    // missing and offered as the save location; cancelling the dialog discards the
                    // workbook.
                    var dI = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory + "download");
                    if (!dI.Exists)
                        dI.Create();

                    var sd = new SaveFileDialog()
                    {
                        Title = "Сохранение результатов поиска",
                        InitialDirectory = dI.FullName,
                        FileName = "Результаты поиска.xls",
                        Filter = "XLS|*.xls",
                        DefaultExt = "xls"
                    };
                    if (sd.ShowDialog() == DialogResult.OK)
                    {
                        using (var file = new FileStream(sd.FileName, FileMode.Create, FileAccess.Write))
                        {
                            workbook.Write(file);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("Ошибка при формировании Excel", ex);
                }
            }
        }
    }
}
