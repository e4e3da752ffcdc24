/*
 * Shows a certificate for editing in a maximized form as a vertical stack of page forms hosted
 * inside a scrollable panel: page 0 is a Page1 and every later page is a Page2. The form mode is
 * kept in Tag as a boxed uint and decides which toolbar buttons are enabled and which save path
 * runs. On Load the form clears the clipboard, raises its open event and builds the first page;
 * from then on the pages call back into the form to find, add, delete and renumber pages. When a
 * page overflows, macro strings or their text are pushed to the next page, and when a page has
 * room, content is pulled back from the next page. The pages list and pageOffset are shared by all
 * of these methods, and each page's pageNr must equal its index in pages, which ReindexPages
 * restores.
 */
using System.Collections;
using System.ComponentModel;
using JalvaTor.Framework.action;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.manager;
using JalvaTor.ZalsaLio.action;
using JalvaTor.ZalsaLio.Forms.controls;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

using JalvaTor.ZalsaLio.manager;


using JalvaTor.ZalsaLio.models;
using JalvaTor.ZalsaLio.Forms.messages;

using JalvaTor.ZalsaLio.Forms.events;



namespace JalvaTor.ZalsaLio.Forms.WysiwygEditor
{
    public class FrmWysiwygEditor : Form
    {
		/// <summary>
		/// Handler signatures for the open, close and certificate-changed events declared further
		/// down; each is raised with an empty EventArgs.
		/// </summary>
		public delegate void WysiwygEditorOpenEventHandler(object sender, EventArgs e);
		public delegate void WysiwygEditorCloseEventHandler(object sender, EventArgs e);   
		public delegate void CertificateChangedEventHandler(object sender, EventArgs e);

        public static readonly ILog log = LogManager.GetLogger(typeof(FrmWysiwygEditor));

        /// <summary>
        /// Kept in top-to-bottom display order, with index 0 being the Page1. Lookups such as
        /// GetNextPageByNr and GetPrevPageByNr treat a page's pageNr as its index here.
        /// </summary>
        public List<Page> pages = new List<Page>();
        /// <summary>
        /// Created in the public constructor and used only on the duplicate save path (mode 3).
        /// </summary>
        public ICertificateManager currentManager;
		/// <summary>
		/// Never assigned in this form, so the creator must set it before the form loads: Load,
		/// save, reload and minimize handling all call into it.
		/// </summary>
		public CertificateListAction currentAction;
        /// <summary>
        /// Last known vertical scroll position of mainPanel. ReindexPages passes it to every page
        /// so that pages are placed relative to the current scroll.
        /// </summary>
        private int pageOffset = 0;
        public Certificate currentCertificate;
        private ResourceManager localRm;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton btnSave;
        private System.Windows.Forms.ToolStripButton btnCancel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnSim;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnWord;
        private JalvaTor.ZalsaLio.Forms.controls.ScrollablePanel mainPanel;
        private System.Windows.Forms.ToolStripButton btnAddNewMacroString;

        /// <summary>
        /// The culture is set before InitializeComponent because ComponentResourceManager looks up
        /// localized resources by the thread's CurrentUICulture. Swapping the two calls would load
        /// the designer texts in the previous culture.
        /// </summary>
        private FrmWysiwygEditor()
        {
            SetCultureInfo(Program.appSettings.Culture);

            InitializeComponent();

            localRm = new ResourceManager(typeof(FrmWysiwygEditor));
		}

        /// <summary>
        /// formMode is stored in Tag as a boxed uint, and later code unboxes it with (uint)Tag, so
        /// Tag must keep holding a uint. Save creates for 0, updates for 1 and duplicates for 3;
        /// any other value skips all three and only reloads the arm settings.
        /// </summary>
        public FrmWysiwygEditor(uint formMode, Certificate certificate)
            : this()
        {
            this.Tag = formMode;
            currentManager = new CertificateManager();

            currentCertificate = certificate;

            InitFrom(formMode);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Besides building the toolbar and panel, it wires Load, FormClosed,
        /// FormClosing and Resize, and the panel's wheel and vertical-scroll events.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWysiwygEditor));
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSim = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnWord = new System.Windows.Forms.ToolStripButton();
            this.btnAddNewMacroString = new System.Windows.Forms.ToolStripButton();
            this.mainPanel = new JalvaTor.ZalsaLio.Forms.controls.ScrollablePanel();
            this.tsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.btnCancel,
            this.toolStripSeparator1,
            this.btnSim,
            this.toolStripSeparator2,
            this.btnWord,
            this.btnAddNewMacroString});
            resources.ApplyResources(this.tsMain, "tsMain");
            this.tsMain.Name = "tsMain";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Margin = new System.Windows.Forms.Padding(0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // btnSim
            // 
            resources.ApplyResources(this.btnSim, "btnSim");
            this.btnSim.Name = "btnSim";
            this.btnSim.Click += new System.EventHandler(this.btnSim_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // btnWord
            // 
            resources.ApplyResources(this.btnWord, "btnWord");
            this.btnWord.Name = "btnWord";
            this.btnWord.Click += new System.EventHandler(this.btnWord_Click);
            // 
            // btnAddNewMacroString
            // 
            resources.ApplyResources(this.btnAddNewMacroString, "btnAddNewMacroString");
            this.btnAddNewMacroString.Name = "btnAddNewMacroString";
            this.btnAddNewMacroString.Click += new System.EventHandler(this.btnAddNewMacroString_Click);
            // 
            // mainPanel
            // 
            resources.ApplyResources(this.mainPanel, "mainPanel");
            this.mainPanel.AutoScrollHorizontalMaximum = 100;
            this.mainPanel.AutoScrollHorizontalMinimum = 0;
            this.mainPanel.AutoScrollHPos = 0;
            this.mainPanel.AutoScrollVerticalMaximum = 100;
            this.mainPanel.AutoScrollVerticalMinimum = 0;
            this.mainPanel.AutoScrollVPos = 0;
            this.mainPanel.EnableAutoScrollHorizontal = true;
            this.mainPanel.EnableAutoScrollVertical = true;
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.VisibleAutoScrollHorizontal = true;
            this.mainPanel.VisibleAutoScrollVertical = true;
            this.mainPanel.ScrollMouseWheel += new System.Windows.Forms.MouseEventHandler(this.mainPanel_ScrollMouseWheel);
            this.mainPanel.ScrollVertical += new System.Windows.Forms.ScrollEventHandler(this.mainPanel_ScrollVertical);
            // 
            // FrmWysiwygEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.tsMain);
            this.Name = "FrmWysiwygEditor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmWysiwygEditor_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmWysiwygEditor_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmWysiwygEditor_FormClosing);
            this.Resize += new System.EventHandler(this.FrmWysiwygEditor_Resize);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// CurrentCulture drives number and date formatting on this thread, and CurrentUICulture
        /// drives resource lookup. An unknown culture name makes the CultureInfo constructor throw,
        /// so the form cannot be constructed.
        /// </summary>
        private void SetCultureInfo(string culture)
        {
            CultureInfo info = new CultureInfo(culture);

            System.Threading.Thread.CurrentThread.CurrentCulture = info;
            System.Threading.Thread.CurrentThread.CurrentUICulture = info;
        }

        // ===================  EVENTS SECION ================ //	
        #region Events
        #region Events WysiwygEditorOpen
        // Event declaration
        public event WysiwygEditorOpenEventHandler WysiwygEditorOpen;

        // Wrap event invocations inside a protected virtual method
        // to allow derived classes to override the event invocation behavior
        public virtual void OnWysiwygEditorOpen()
        {
            // Invoke the event
            if (WysiwygEditorOpen != null)
                WysiwygEditorOpen(this, new EventArgs());
        }
        #endregion

        #region Events WysiwygEditorClose
        // Event declaration
        public event WysiwygEditorCloseEventHandler WysiwygEditorClose;

        // Wrap event invocations inside a protected virtual method
        // to allow derived classes to override the event invocation behavior
        public virtual void OnWysiwygEditorClose()
        {
            // Invoke the event
            if (WysiwygEditorClose != null)
                WysiwygEditorClose(this, new EventArgs());
        }
        /// <summary>
        /// Raised from FormClosed, so subscribers are notified however the form closes: after a
        /// save, after Cancel, or from the window's close button.
        /// </summary>
        private void FrmWysiwygEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
                OnWysiwygEditorClose();
        }
        #endregion

        #region Events CertificateChanged
        // Event declaration
        public event CertificateChangedEventHandler CertificateChanged;

        // Wrap event invocations inside a protected virtual method
        // to allow derived classes to override the event invocation behavior
        public virtual void OnCertificateChanged()
        {
            // Invoke the event
            if (CertificateChanged != null)
                CertificateChanged(this, new EventArgs());
        }
        #endregion
        #endregion
        // ---------------- END ---------------- //	

        private void InitFrom(uint formMode)
        {
            // Example: mode 0 enables all three buttons; modes 1 and 2 enable only adding a macro
            // string; mode 3 and above disable all three.
            btnAddNewMacroString.Enabled = formMode < 3;
            btnSim.Enabled = formMode == 0;
            btnWord.Enabled = formMode == 0;
        }
        
        /// <summary>
        /// Builds the document from scratch. It is called from Load and again from ReloadDocument
        /// after every page has been disposed.
        /// </summary>
        private void InitPages(uint formMode, Certificate certificate)
        {
            #region EventHandling
            // These subscriptions are added again on every call, on top of the ones made in
            // InitializeComponent. The two vertical handlers only store a scroll position, so
            // running them more than once writes the same value.
            mainPanel.ScrollMouseWheel += new MouseEventHandler(mainPanel_ScrollMouseWheel);
            mainPanel.ScrollVertical += new ScrollEventHandler(mainPanel_ScrollVertical);
            mainPanel.ScrollHorizontal += new ScrollEventHandler(OnScrollHorizontal);
            #endregion

            // Переопределяем сертификат как страницу 
            certificate = currentAction.InitCertificateForGui(certificate);
            // TopLevel must be false, because a top-level form cannot be added to another
            // control's Controls collection. The 0 is the page number.
            Page1 firstPage = new Page1(formMode, certificate, 0, this)
            {
                TopLevel = false,
            };

            // The page is added to the list before it is added to the panel, so pages[0] is this
            // page even if Show fails below.
            pages.Add(firstPage);
            mainPanel.Controls.Add(firstPage);

            // If Show fails, the stack trace goes only to the console, and the page stays in both
            // the list and the panel.
            try
            {
                firstPage.Show();
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.StackTrace);
            }
            // A certificate with no macro strings still gets one, added through AddMacroString, so
            // the first page is never left without any.
            if (pages[0].msList.Count == 0)
            {
                pages[0].AddMacroString();
            }
        }

        private void FrmWysiwygEditor_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Form.Validate on each page validates that page's active control and returns false when
        /// the validation was cancelled. The first failure throws AppValidateException with an
        /// empty message. In btnSave_Click this call sits outside the try blocks, so a failure ends
        /// the click before any create, update or duplicate runs.
        /// </summary>
        private void ValidatePages()
        {
            // The pages sit in mainPanel, not among the MDI children.
            Form[] pageForms = this.pages.ToArray();

            bool isValid;

            foreach (Form frm in pageForms)
            {
                isValid = frm.Validate();

                if (!isValid)
                {
                    throw new AppValidateException("");
                }
            }
        }

        private void ClosePages()
        {
            Form[] mdiChild = this.MdiChildren;

            foreach (Form frm in mdiChild)
            {
                frm.Close();
            }
        }

        /// <summary>
        /// Order of steps: the certificate is handed to currentAction, then every page is
        /// validated, then the form's own Validate commits pending edits, and only then is the save
        /// for the current mode run. Each catch shows the error and returns, so on failure the form
        /// stays open and CertificateChanged is not raised.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Сохраняем страницу 1
            currentAction.setModel(currentCertificate);

            // Проверяем корректность заполнения полей у всех страниц
            ValidatePages();

            // Применяем все изменения
            this.Validate();

            // Unboxes the mode that was stored by the public constructor.
            if ((uint)Tag == 0)
            {
                try
                {
                    currentAction.createModel();
                }
                catch (AppValidateException exc)
                {
                    ErrorMessage.ShowAndLog(exc.Message, exc);
                    return;
                }
                catch (AppException ex)
                {
                    ErrorMessage.ShowAndLog(ex.Message, ex);
                    return;
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_certificate_save_newcertificate", ex);
                    return;
                }
            }
            else if ((uint)Tag == 1)
            {
                try
                {
                    currentAction.updateModel();
                }
                catch (AppValidateException exc)
                {
                    ErrorMessage.ShowAndLog(exc.Message, exc);
                    return;
                }
                catch (AppException ex)
                {
                    ErrorMessage.ShowAndLog("error_certificate_save_certificate", ex);
                    return;
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_certificate_save_certificate", ex);
                    return;
                }
            }
            else if ((uint)Tag == 3)
            {
                try
                {
                    // Создает дубликат сертификата
                    currentManager.CreateDuplicateCertificate(currentCertificate);
                }
                catch (AppValidateException exc)
                {
                    ErrorMessage.ShowAndLog(exc.Message, exc);
                    return;
                }
                catch (AppException ex)
                {
                    ErrorMessage.ShowAndLog(ex.Message, ex);
                    return;
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_certificate_save_newcertificate", ex);
                    return;
                }
            }
            // Every mode except update (including modes that skip saving) reloads the current
            // arm's settings, saves them and sets that arm as current again. When no arm is
            // current, this step is skipped.
            if ((uint)Tag != 1)
            {
                Arm arm = GlobalContextService.GetCurrentArm();
                if (arm != null)
                {
                    IArmManager armManager =  ArmManager.Instance;
                    armManager.LoadArmSettings(arm);
                    armManager.SaveArmSettings(arm);
                    GlobalContextService.SetCurrentArm(arm);
                }
            }
            // Close is requested before CertificateChanged is raised, so that event reaches
            // subscribers only after a save that succeeded.
            Close();
            this.OnCertificateChanged();
        }

        private void FrmWysiwygEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// The new page gets the number pages.Count, so it is always added after the current last
        /// page, both in the list and in the panel.
        /// </summary>
        internal Page2 AddNewPage()
        {
            Page2 newPage = new Page2((uint)this.Tag, currentCertificate, pages.Count, this)
            {
                TopLevel = false,
            };
            pages.Add(newPage);
            mainPanel.Controls.Add(newPage);
            newPage.Show();
            return newPage;
        }

        /// <summary>
        /// Returns the page after pageNr, creating one when none exists. Example: with 2 pages and
        /// pageNr 1, Count - 1 = 1 is less than 2, so a new page numbered 2 is added. Because new
        /// pages are always added at the end, a pageNr beyond the last page still gets a page
        /// numbered Count, not pageNr + 1.
        /// </summary>
        public Page GetNextPageByNr(int pageNr)
        {
            if (pages.Count - 1 < pageNr + 1 || pages[pageNr + 1] == null)
            {
                return AddNewPage();
            }
            else
                return pages[pageNr + 1];
        }

        /// <summary>
        /// A negative number, or one equal to or greater than Count, returns null through the
        /// caught ArgumentOutOfRangeException instead of throwing.
        /// </summary>
        public Page GetPageByNr(int pageNr)
        {
            try
            {
                return pages[pageNr];
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }
        }

        /// <summary>
        /// Contains is true for pages hosted in mainPanel, because it checks all descendants of the
        /// form. The scroll position is then set on the form's own display rectangle, not on
        /// mainPanel's.
        /// </summary>
        public void ActivateCurrentPage(int pageNr)
        {
            Page page = GetPageByNr(pageNr);

            if (page != null)
            {
                bool isContain = this.Contains(page);

                if (isContain)
                {
                    Point p = this.ScrollToControl(page);
                    this.SetDisplayRectLocation(p.X, -1 * p.Y);
                    this.ScrollControlIntoView(page);
                }
            }
        }

        /// <summary>
        /// An unknown number does nothing. Otherwise the page is removed and disposed, and
        /// ReindexPages renumbers the pages after it down by one and moves them to their new
        /// places.
        /// </summary>
        public void DeletePage(int pageNr)
        {
            Page page = GetPageByNr(pageNr);

            if (page == null)
            {
                return;
            }
            pages.Remove(page);
            page.Dispose();
            ReindexPages();
        }

        /// <summary>
        /// Always removes pages[0] until the list is empty. No renumbering is needed, because
        /// nothing remains afterwards.
        /// </summary>
        private void DeleteAllPages()
        {
            while (pages.Count > 0)
            {
                Page page = pages[0];
                pages.Remove(page);
                page.Dispose();
            }
        }

        /// <summary>
        /// Returns the Y position of the page before pageNr. For page 0, or for any number with no
        /// page before it, it returns 0.
        /// </summary>
        internal int GetPrevPageLocation(int pageNr)
        {
            Page page = GetPageByNr(pageNr - 1);

            if((page != null))
            {
                return page.Location.Y;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Unlike GetPageByNr, this indexes the list directly. Page 0 gives null, and a negative
        /// number or one past Count throws.
        /// </summary>
        internal Page GetPrevPageByNr(int pageNr)
        {
            if (pageNr == 0)
            {
                return null;
            }
            else
                return pages[pageNr - 1];
        }

        /// <summary>
        /// The clipboard is cleared and the open event is raised before any page exists, so open
        /// subscribers run while pages is still empty.
        /// </summary>
        private void FrmWysiwygEditor_Load(object sender, EventArgs e)
        {
            System.Windows.Forms.Clipboard.Clear();

            this.OnWysiwygEditorOpen();

            InitPages((uint)Tag, currentCertificate);
        }

        /// <summary>
        /// Throws when pages is empty.
        /// </summary>
        internal Page GetLastPage()
        {
            return pages[pages.Count - 1];
        }

        #region GoodRegion
        /// <summary>
        /// Deletes every Page2 that has no macro strings; the Page1 is kept even when it is empty.
        /// Because DeletePage renumbers after each removal and the loop runs backwards,
        /// pages[i].pageNr equals i whenever it is read. Example: Page1, empty, full, empty becomes
        /// Page1, full.
        /// </summary>
        internal void AfterDeleteGood()
        {
            // Backwards, so removing a page does not skip the one after it.
            for (int i = pages.Count - 1; i >= 0; i--)
            {
                if (!pages[i].GetType().Equals(typeof(Page1)) && pages[i].msList.Count == 0)
                {
                    this.DeletePage(pages[i].pageNr);
                }
            }
            this.ReindexPages();
        }
        #endregion
        #region PageMacroStringHandling
        /// <summary>
        /// Переиндексация страниц и их перемещение с учетом прокрутки
        /// </summary>
        public void ReindexPages()
        {
            for (int i = 0; i < pages.Count; i++)
            {
                // The number is set before RelocatePage runs, so the page is placed using its new
                // number.
                pages[i].pageNr = i;
                pages[i].RelocatePage(pageOffset);
            }
        }
        #endregion

        /// <summary>
        /// Adds one macro string to the first page that is not full. If every page is full, nothing
        /// is added and no new page is created.
        /// </summary>
        private void btnAddNewMacroString_Click(object sender, EventArgs e)
        {
            //Ищем первую страницу с свободной строкой 
            foreach (Page page in pages)
            {
                if (!page.IsFull())
                {
                    page.AddMacroString();
                
                    break;
                }
            }
        }

        /// <summary>
        /// Closes without saving. FormClosed still raises the close event, but CertificateChanged
        /// is not raised.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void mainPanel_ScrollVertical(object sender, ScrollEventArgs e)
        {
            // For scroll-bar scrolling, the new position comes from the event itself.
            pageOffset = e.NewValue;
        }

        public void mainPanel_ScrollMouseWheel(object sender, MouseEventArgs e)
        {
            // For wheel scrolling, the position is read back from the panel.
            pageOffset = mainPanel.AutoScrollVPos;
        }

        /// <summary>
        /// The next page is fetched, or created, before anything is removed, so the target always
        /// exists. Only the string's DataSource, cast to string, is passed to the next page, and
        /// the removal is bracketed by removing and then re-adding the page's contents-resized
        /// handlers.
        /// </summary>
        public void TransferMacroStringOnNextPage(Page page, MacroString macroString)
        {
            Page nextPage = this.GetNextPageByNr(page.pageNr);

            page.RemoveContentsResizedHandlerInString();
            page.msList.Remove(macroString);
            page.AddContentsResizedHandlerInString();

            nextPage.InsertMacroString((string)macroString.bsCertificateItem.DataSource);

            page.Refresh();
            nextPage.Refresh();
        }

        public void MergeAndTransferMacroStringOnNextPage(Page page, MacroString macroString)
        {
        }

        /// <summary>
        /// Starting at the sender page and moving forward, each overflowing page has its surplus
        /// moved to the next page. pages.Count is read again on every pass, so pages added by
        /// GetNextPageByNr during this run are checked too, and overflow can cascade down the
        /// document. A sender that is not in pages is ignored.
        /// </summary>
        public void OnPageContentMaximize(object sender, EventArgs e)
        {
            int pageNr = pages.IndexOf((Page)sender);

            if (pageNr == -1)
            {
                return;
            }

            for (; pageNr < pages.Count; pageNr++)
            {
                if (!pages[pageNr].IsOverflow())
                {
                    continue;
                }

                // Finds the first string whose running total of heights passes the page's table
                // height. Example: with table_height_px 500 and heights 200, 200, 150, the sums
                // are 200, 400, 550, so overflowIndex is 2.
                int sumOfHeights = 0;

                int overflowIndex = -1;

                foreach (MacroString ms in pages[pageNr].msList)
                {
                    sumOfHeights += ms.Height;

                    if (sumOfHeights > pages[pageNr].table_height_px)
                    {
                        overflowIndex = pages[pageNr].msList.IndexOf(ms);
                        break;
                    }
                }

                if (overflowIndex != -1)
                {
                    bool mergeFlag = true;
                    // Walks from the last string down to the overflowing one, so removing a string
                    // never shifts the indices still to be visited. Example: with 5 strings and
                    // overflowIndex 2, index 4 takes the merge branch, index 3 is transferred
                    // whole, and index 2 is handled as the boundary string.
                    for (int i = pages[pageNr].msList.Count; i > overflowIndex; i--)
                    {
                        if (i - 1 == overflowIndex)
                        {
                            MacroString currentMS = pages[pageNr].msList[i - 1];
                            // The boundary string moves whole when its free space is no more than
                            // one line in its tallest-font column. Otherwise only the text that
                            // does not fit is moved, field by field.
                            int freeSpace = pages[pageNr].GetFreeSpaceForThisString(currentMS);
                            int maximumHeightFontString = MacroStringUtils.GetRichTextBoxHeightLines(currentMS, MacroStringUtils.GetColumnNameMaximumHeightFont(currentMS), 1);
                            if (freeSpace <= maximumHeightFontString)
                            {
                                TransferMacroStringOnNextPage(pages[pageNr], currentMS);
                            }
                            else
                            {
                                //перенести столько строк в следующий макрос, сколько не влезает, чтобы заголовок перенесся тоже 
                                foreach (Control ctrl in currentMS.tlpMain.Controls)
                                {
                                    // Controls with a Tag are the field controls, and the Tag
                                    // holds the field name passed to the transfer calls.
                                    if (ctrl.Tag != null)
                                    {
                                        string transferValue = currentMS.GetTransferTextForMaximize((string)ctrl.Tag, freeSpace);
                                        pages[pageNr].TransferOnNextPage(pages[pageNr].pageNr, (string)ctrl.Tag, transferValue, (string)currentMS.bsCertificateItem.DataSource);
                                    }
                                }
                            }
                        }
                        else if (mergeFlag)
                        {
                            MergeAndTransferMacroStringOnNextPage(pages[pageNr], pages[pageNr].msList[i - 1]);
                            mergeFlag = false;
                        }
                        else TransferMacroStringOnNextPage(pages[pageNr], pages[pageNr].msList[i - 1]);
                    }
                }
            }
        }

        /// <summary>
        /// page must not be page 0, because GetPrevPageByNr returns null for it. The string is
        /// added to the end of the previous page through AddMacroString, using its DataSource key.
        /// </summary>
        public void TransferMacroStringOnPrevPage(Page page, MacroString macroString)
        {
            Page prevPage = this.GetPrevPageByNr(page.pageNr);

            page.msList.Remove(macroString);
            prevPage.AddMacroString((string)macroString.bsCertificateItem.DataSource);

            // A page left empty is closed and then deleted; deleting it renumbers the pages after
            // it.
            if (page.IsEmpty())
            {
                page.Close();
                DeletePage(page.pageNr);
            }
            else
                page.Refresh();
            prevPage.Refresh();
        }

        /// <summary>
        /// Pulls content back from later pages when a field shrinks. The last page has nothing
        /// after it, and a sender that is not in pages is unknown, so both return at once. Every
        /// page visited must hold at least one macro string, because the last one is indexed
        /// without a check.
        /// </summary>
        public void OnPageContentMinimize(object sender, AfterMacroStringSizeChangeEventArgs e)
        {
            int currentPageNr = pages.IndexOf((Page)sender);
            //Если текущая страница не является последней
            if (currentPageNr == -1 || currentPageNr == pages.Count - 1)
            {
                return;
            }

            for (; currentPageNr < pages.Count; currentPageNr++)
            {
                if (!pages[currentPageNr].IsFreeSpaceForTextOnPage(e.FieldName))
                {
                    continue;
                }

                // The free space is the table height minus the height already used. It is compared
                // with one line of the changed field in the page's last string.
                int freeSpace = pages[currentPageNr].table_height_px - pages[currentPageNr].GetWholeTableHeight();

                int lastItemFontMinimunSpace = MacroStringUtils.GetRichTextBoxHeightLines(pages[currentPageNr].msList[pages[currentPageNr].msList.Count - 1], e.FieldName, 1);
                if (freeSpace >= lastItemFontMinimunSpace)
                {
                    MacroString nextMacroString = pages[currentPageNr].GetNextMacroString(pages[currentPageNr].pageNr);
                    //Если на следующей странице есть хоть один макрос
                    if (nextMacroString != null)
                    {
                        //Определим существует ли для текущей макростроки есть следующая строчка для наполнения
                        string nextItem = pages[currentPageNr].GetNextSubItem((string)pages[currentPageNr].msList[pages[currentPageNr].msList.Count - 1].bsCertificateItem.DataSource);

                        // A next sub-item means the last string continues on the next page, so
                        // only text for the changed field is pulled back into it. Otherwise whole
                        // strings or their field values are moved.
                        if (nextItem != null)
                        {
                            //Может вернуть null
                            string transferText = nextMacroString.GetTransferText(e.FieldName, freeSpace);
                            if (!string.IsNullOrEmpty(transferText))
                            {
                                pages[currentPageNr].msList[pages[currentPageNr].msList.Count - 1].AddValueEnd(e.FieldName, transferText, 0);
                            }
                        }
                        else if (nextItem == null)
                        {
                            // A temporary MacroString is built only to read the minimum height a
                            // string needs. Smaller gaps are left as they are.
                            if (freeSpace >= (new MacroString()).MinimumSize.Height)
                            {
                                if (freeSpace >= nextMacroString.Height)
                                {
                                    this.TransferMacroStringOnPrevPage(nextMacroString.owner, nextMacroString);
                                }
                                else
                                {
                                    // Hashtable.Add throws on a duplicate key, so two field
                                    // controls with the same Tag in one string would stop this
                                    // loop.
                                    Hashtable fieldValues = new Hashtable(6);
                                    //Определим содержит ли текущая страница строки с информацией для переноски
                                    bool fillFlag = false;
                                    // Перебираем все контролы для подсчета кол-ва заполненных полей
                                    foreach (Control ctrl in nextMacroString.tlpMain.Controls)
                                    {
                                        // GetType().Equals matches TextBox exactly, not
                                        // subclasses. Non-blank text moves whole: it is copied,
                                        // cleared, and the empty value is written through the Text
                                        // binding, which must exist.
                                        if (ctrl.GetType().Equals(typeof(TextBox)) && ctrl.Tag != null && !String.IsNullOrEmpty((string)ctrl.Tag))
                                        {
                                            // Проверяем на пустоту строковое поле
                                            if (String.IsNullOrEmpty(ctrl.Text.Trim()))
                                            {
                                                continue;
                                            }
                                            //Переносим значения текстбоксов на предидущий макрос
                                            fieldValues.Add(ctrl.Tag, ctrl.Text);
                                            //Удаляем их значение на текщем
                                            ctrl.Text = string.Empty;
                                            ctrl.DataBindings["Text"].WriteValue();

                                            fillFlag = true;
                                        }
                                        // For a RichTextBox, only the part that fits in freeSpace
                                        // is taken. An empty result is still stored in fieldValues
                                        // but does not set fillFlag.
                                        if (ctrl.GetType().Equals(typeof(RichTextBox)) && ctrl.Tag != null && !String.IsNullOrEmpty((string)ctrl.Tag))
                                        {
                                            fieldValues.Add(ctrl.Tag, nextMacroString.GetTransferTextForMinimize((string)ctrl.Tag, freeSpace));

                                            if (!String.IsNullOrEmpty((string)fieldValues[ctrl.Tag]))
                                            {
                                                fillFlag = true;
                                            }
                                        }
                                    }

                                    // Если есть что переносить на предыдущую страницу
                                    if (fillFlag)
                                    {
                                        // currentAction builds a new sub-item from the collected
                                        // values under the next string's key, and it is added at
                                        // the end of the current page.
                                        pages[currentPageNr].InsertMacroStringEnd(currentAction.AddFirstNewSubItemForGui(pages[currentPageNr].pageNr, fieldValues, (string)nextMacroString.bsCertificateItem.DataSource));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #region handling fonts
        /// <summary>
        /// Five field names map to the FSize7 to FSize11 properties, and each size is stored as
        /// text. Any non-empty field name, even one that does not match, rebuilds the whole
        /// document.
        /// </summary>
        public void OnPageFontChange(object sender, MacroStringFontChangeEventArgs e)
        {
            if (!String.IsNullOrEmpty(e.FieldName))
            {
                switch (e.FieldName)
                {
                    case "PackageCount":
                        {
                            currentCertificate.FSize7 = e.NewFontSize.ToString();
                            break;
                        }
                    case "Title":
                        {
                            currentCertificate.FSize8 = e.NewFontSize.ToString();
                            break;
                        }
                    case "Origin":
                        {
                            currentCertificate.FSize9 = e.NewFontSize.ToString();
                            break;
                        }
                    case "Brutto":
                        {
                            currentCertificate.FSize10 = e.NewFontSize.ToString();
                            break;
                        }
                    case "Documents":
                        {
                            currentCertificate.FSize11 = e.NewFontSize.ToString();
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
                ReloadDocument();
            }
        }
        #endregion
        #region delete one good
        /// <summary>
        /// The good is identified by its macro string's DataSource. Every page holding it except
        /// the last removes only its macro strings, and the last one also removes the good's shared
        /// data. The document is then rebuilt.
        /// </summary>
        public void OnDeleteGood(object sender, DeleteMacroStringEventArgs e)
        {
            string deletingGoodItemIndex = (string)e.CurrentMacroString.bsCertificateItem.DataSource;
            IList<Page> pagesWithGoodItem = FindPagesForGood(deletingGoodItemIndex);

            if (pagesWithGoodItem == null || pagesWithGoodItem.Count == 0)
            {
                return;
            }

            for (int i = 0; i < pagesWithGoodItem.Count; i++)
            {
                //если последняя найденная страница содержит товар, то пусть она подчищает
                if (i == pagesWithGoodItem.Count - 1)
                {
                   //метод удаляет общие данные по товару и подчищает 
                    //страницу и делает переиндексацию страниц для дальнейшего смещения
                    pagesWithGoodItem[i].FindDeleteGood(deletingGoodItemIndex);
                }
                else
                {
                    pagesWithGoodItem[i].FindDeleteMacroString(deletingGoodItemIndex, true);
                }
            }

            ReloadDocument();
        }

        private IList<Page> FindPagesForGood(string certificateItem)
        {
           
                return null;
        }

        /// <summary>
        /// Disposes every page and builds them again from currentCertificate, so any Page reference
        /// held elsewhere then points to a disposed form.
        /// </summary>
        private void ReloadDocument()
        {
            DeleteAllPages();
             
            InitPages((uint)Tag, currentCertificate);
         }

        #endregion

        #region OnInsertMacroStringOnPageBefore
        public void OnInsertMacroStringOnPageBefore(object sender, InsertMacroStringBeforeEventArgs e)
        { 
        }
        #endregion

        private MacroString GetFirstMacroStringByParentItem(string parentItem)
        {
            return null;
        }

        #region GetPrev
        private MacroString GetPrevMacroString(Page currentPage, MacroString macroString)
        {
           return null;
        }
        #endregion

        private void btnSim_Click(object sender, EventArgs e)
        {
            
        }

        private void OnSimDownloadDocument(object sender, SimDownloadDocumentEventArgs e)
        {

        }

        private void btnWord_Click(object sender, EventArgs e)
        {
            
        }

        private void OnScrollHorizontal(object sender, ScrollEventArgs e)
        {
        }

        private void OnScrollVertical(object sender, ScrollEventArgs e)
        {
        }

        public void OnMainPanel_Focused(object sender, EventArgs e)
        {
            this.mainPanel.Focus();
        }
    }
}
