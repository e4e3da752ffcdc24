/*
 * Lays out one A4-sized page of a WYSIWYG certificate editor as a Form and keeps its rows of
 * MacroString within the page's table height. The parameterless constructor sets the thread
 * culture, builds the components and then calls InitForm, which turns the inch constants into
 * pixels using the DPI of the form's own window; the other constructor binds the certificate and
 * subscribes the owning FrmWysiwygEditor to this page's events. When a row grows or shrinks, the
 * handlers here measure the rows in msList against table_height_px and move text or whole rows
 * between pages through the owner and its currentAction sub-item operations. Each private delegate
 * field is reached only through its event's add/remove accessors and raised by a matching On
 * method, which skips the call when nobody is subscribed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using JalvaTor.Framework;
using JalvaTor.Framework.action;
using JalvaTor.ZalsaLio.Forms.abstractForm;
using JalvaTor.ZalsaLio.Forms.controls;
using JalvaTor.ZalsaLio.Forms.events;
using System.Drawing;
using System.Linq;
using JalvaTor.ZalsaLio.models;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;



namespace JalvaTor.ZalsaLio.Forms.WysiwygEditor
{



    [ConcreteClass(typeof(Form))]
    [TypeDescriptionProvider(typeof(GeneralConcreteClassProvider))]
    public abstract class Page : Form
    {
        /// <summary>
        /// Win32 call that moves and resizes a window by handle in one step; Page_Load uses it to
        /// give the native window the page's pixel size.
        /// </summary>
        [DllImport("user32.dll")]
        protected static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        /// <summary>
        /// Holds bsCertificate, so Dispose frees both together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Its DataSource is the Certificate passed to the second constructor;
        /// DeleteGoodByMacroString casts it back to Certificate.
        /// </summary>
        protected System.Windows.Forms.BindingSource bsCertificate;

        // The height in inches of the page
        private const double page_height_inch = 11.7;

        // The width in inches of the page
        private const double page_width_inch = 8.3;

        // The height in pixels of the page
        protected int page_height_px;

        // The width in pixels of the page
        protected int page_width_px;

        // The x location in FrmWysiwyg RightToLeftPanel and LeftToRightPanel
        protected int location_x;

        // The y location in FrmWysiwyg RightToLeftPanel and LeftToRightPanel
        protected int location_y = 50;

        // The padding from top in inches
        private const double page_padding_top_inch = 0.4;

        // The padding from left in inches
        private const double page_padding_left_inch = 0.8;

        // The padding from right in inches
        private const double page_padding_right_inch = 0.6;

        // The padding from bottom in inches
        private const double page_padding_bottom_inch = 0.55;

        // The space between pages
        protected const int space_between_pages = 50;

        protected const float DEFAULT_FONT_SIZE = 10;

        protected const float MIN_FONT_SIZE = 6;

        // The pixel padding from top,left,right and bottom
        protected int page_padding_top_px;
        protected int page_padding_left_px;
        protected int page_padding_right_px;
        protected int page_padding_bottom_px;

        //Height of the grafa 12 in inches
        protected const double grafa12_height_inch = 2.8;

        //This is the height in inches of the grafa 6 TableLayoutPanel
        protected const double grafa6_height_inch = 0.4;

        //This is the width in inches of the grafa 6 TableLayoutPanel
        protected const double grafa6_width_inch = 0.35;

        //This is the width in inches of the grafa 7 TableLayoutPanel
        protected const double grafa7_width_inch = 0.9;

        //This is the width in inches of the grafa 8 TableLayoutPanel
        protected const double grafa8_width_inch = 3;

        //This is the width in inches of the grafa 9 TableLayoutPanel
        protected const double grafa9_width_inch = 0.9;

        //This is the width in inches of the grafa 10 TableLayoutPanel
        protected const double grafa10_width_inch = 0.9;

        //This is the width in inches of the grafa 11 TableLayoutPanel
        protected const double grafa11_width_inch = 0.9;

        //This is the height of the table head row in inches
        protected const double table_header_height_inch = 0.5;

        // The height in px of the table, because we know here is the height of MacroString
        public int table_height_px;

        /// <summary>
        /// IsFull treats the page as full once fewer than this many pixels remain below the last
        /// row.
        /// </summary>
        private const int macro_string_minimum_height = 24;

        /// <summary>
        /// Created from this form's handle in InitForm and kept until Dispose; its DpiX and DpiY
        /// drive every inch-to-pixel conversion.
        /// </summary>
        protected System.Drawing.Graphics newGraphics;

        /// <summary>
        /// Page 0 is placed at the top by RelocatePage, and every other page is placed below the
        /// page the owner reports before it; also used as the key for owner.GetPageByNr.
        /// </summary>
        public int pageNr;

        /// <summary>
        /// Rows in display order; heights are summed in list order, so position decides which row
        /// counts as overflowing.
        /// </summary>
        public IList<MacroString> msList = new List<MacroString>();

        //We need colleration between Page and FrmWysiwyEditor
        public FrmWysiwygEditor owner;


        /// <summary>
        /// Raised after a size increase has been handled; the owner subscribes in the second
        /// constructor.
        /// </summary>
        public delegate void PageContentMaximizeEventHandler(object sender, EventArgs e);
        private PageContentMaximizeEventHandler ContentMaximize;

        public event PageContentMaximizeEventHandler PageContentMaximize
        {
            add { ContentMaximize += value; }
            remove { ContentMaximize -= value; }
        }

        /// <summary>
        /// Copying is not needed here because the delegate field is private and only changed
        /// through the event accessors on this object.
        /// </summary>
        protected virtual void OnPageContentMaximize()
        {
            if (ContentMaximize != null)
            {
                ContentMaximize(this, new EventArgs());
            }
        }

        /// <summary>
        /// Carries the field name of the row that shrank so the owner can react for that column.
        /// </summary>
        public delegate void PageContentMinimizeEventHandler(object sender, AfterMacroStringSizeChangeEventArgs e);
        private PageContentMinimizeEventHandler ContentMinimized;

        public event PageContentMinimizeEventHandler PageContentMinimize
        {
            add { ContentMinimized += value; }
            remove { ContentMinimized -= value; }
        }

        /// <summary>
        /// May be raised more than once for one shrink by OnAfterMacroStringMinimize.
        /// </summary>
        protected virtual void OnPageContentMinimize(string fieldName)
        {
            if (ContentMinimized != null)
            {
                ContentMinimized(this, new AfterMacroStringSizeChangeEventArgs(fieldName));
            }
        }



        //-----------------------MacroStringFontChange-------------------------

        /// <summary>
        /// The delegate that will be run when font is changed
        /// </summary>
        public delegate void PageFontChangeEventHandler(object sender,MacroStringFontChangeEventArgs e);
        /// <summary>
        /// Private handler, that we have to call everytime when font in macro string is changed
        /// </summary>
        private PageFontChangeEventHandler pageFontChange;

        /// <summary>
        /// Fired when the user change the font in some MacroString
        /// </summary>
        public event PageFontChangeEventHandler PageFontChange
        {
            add { pageFontChange += value; }
            remove { pageFontChange -= value; }
        }

        /// <summary>
        /// Reached from OnMacroStringFontChange, which hands on the new size and field name
        /// unchanged.
        /// </summary>
        protected virtual void OnPageFontChange(float newFontSize,string fieldName)
        {
            if (pageFontChange != null)
            {
                pageFontChange(this, new MacroStringFontChangeEventArgs(newFontSize,fieldName));
            }
        }

        /// <summary>
        /// Not subscribed by the second constructor; the args are built with 0 as their second
        /// value.
        /// </summary>
        public delegate void PageFontChangedEventHandler(object sender, MacroStringEventArgs e);
        private PageFontChangedEventHandler pageFontChanged;

        public event PageFontChangedEventHandler PageFontChanged
        {
            add { pageFontChanged += value; }
            remove { pageFontChanged -= value; }
        }

        protected virtual void OnPageFontChanged(string fieldName)
        {
            if (pageFontChanged != null)
            {
                pageFontChanged(this, new MacroStringEventArgs(fieldName,0));
            }
        }

        //-------------------------------------MacroStringDeleteGood--------------------------------------

        public delegate void DeleteGoodFromPageEventHandler(object sender, DeleteMacroStringEventArgs e);
        /// <summary>
        /// Raised from OnDeleteGood with the row that sent the request.
        /// </summary>
        private DeleteGoodFromPageEventHandler deleteGoodFromPage;

        public event DeleteGoodFromPageEventHandler DeleteGoodFromPage
        {
            add { deleteGoodFromPage += value; }
            remove { deleteGoodFromPage -= value; }
        }

        /// <summary>
        /// The owner's OnDeleteGood receives this page as sender and the row inside the args.
        /// </summary>
        protected virtual void OnDeleteGoodFromPage(MacroString macroString)
        {
            if (deleteGoodFromPage != null)
            {
                deleteGoodFromPage(this, new DeleteMacroStringEventArgs(macroString));
            }
        }

        //------------------------------------InsertMacroStringOnPageBefore-----------------------------------

        public delegate void InsertMacroStringOnPageBeforeEventHandler(object sender, InsertMacroStringBeforeEventArgs e);

        /// <summary>
        /// Raised from OnInsertMacroStringBefore so the owner decides where the new row goes.
        /// </summary>
        private InsertMacroStringOnPageBeforeEventHandler insertMacroStringOnPageBefore;

        /// <summary>
        /// Sets event handler if needed
        /// </summary>
        public event InsertMacroStringOnPageBeforeEventHandler InsertMacroStringOnPageBefore
        {
            add { insertMacroStringOnPageBefore += value; }
            remove { insertMacroStringOnPageBefore -= value; }
        }

        /// <summary>
        /// Passes the row before which a new row should be inserted.
        /// </summary>
        protected virtual void OnInsertMacroStringOnPageBefore(MacroString macroString)
        {
            if (insertMacroStringOnPageBefore != null)
            {
                insertMacroStringOnPageBefore(this,new InsertMacroStringBeforeEventArgs(macroString));
            }
        }

        /// <summary>
        /// Row operations each page type supplies. Code in this class calls AddMacroString in both
        /// forms, InsertMacroString(string), InsertMacroStringEnd and GetNextMacroString(int).
        /// </summary>
        public abstract void AddMacroString(string item);
        public abstract void AddMacroString();
        public abstract void InsertMacroString(string item, int idx);
        public abstract void InsertMacroString(string item);
        public abstract void InsertMacroStringWithoutEvents(string item);
        public abstract void InsertMacroStringEnd(string item);
        public abstract void InsertMacroStringEndWithoutEvents(string item);
        public abstract void RenderedTable();
        public abstract MacroString GetNextMacroString(MacroString macroString);
        public abstract MacroString GetNextMacroString(int pageNr);
        public abstract MacroString GetPrevMacroString(MacroString macroString);

        /// <summary>
        /// Also disposes the Graphics made in InitForm, which is not held by the components
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && newGraphics != null)
            {
                newGraphics.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container first so the binding source registers with it; BeginInit and
        /// EndInit bracket the binding source setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bsCertificate = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).BeginInit();
            this.SuspendLayout();
            // 
            // Page
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 270);
            this.Name = "Page";
            this.Text = "Page";
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sets both the formatting culture and the UI culture of the calling thread; an unknown
        /// culture name makes the CultureInfo constructor throw.
        /// </summary>
        private void SetCultureInfo(string culture)
        {
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }
        

        /// <summary>
        /// Culture comes first, then the components, then InitForm, so the pixel fields are filled
        /// before any derived constructor body runs.
        /// </summary>
        protected Page() : base()
        {
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();
            InitForm();
        }

        /// <summary>
        /// Chaining to this() means the page sizes already exist when the owner is stored and its
        /// handlers are attached.
        /// </summary>
        protected Page(Certificate certificate, int pageNr, FrmWysiwygEditor owner) : this()
        {
            this.bsCertificate.DataSource = certificate;
            this.pageNr = pageNr;
            this.owner = owner;
            this.PageContentMaximize += owner.OnPageContentMaximize;
            this.PageContentMinimize += owner.OnPageContentMinimize;
            this.PageFontChange += owner.OnPageFontChange;
            this.DeleteGoodFromPage += owner.OnDeleteGood;
            this.InsertMacroStringOnPageBefore += owner.OnInsertMacroStringOnPageBefore;
        }

        /// <summary>
        /// Reading Handle forces the window to be created so a Graphics can be taken from it. At 96
        /// DPI, for example, the page becomes 797 by 1123 pixels (8.3 × 96 = 796.8 and 11.7 × 96 =
        /// 1123.2, rounded by Convert.ToInt32). The padding becomes top 38, left 77, right 58 and
        /// bottom 53. Because this is virtual and called from a constructor, an override runs
        /// before its own class's constructor body.
        /// </summary>
        protected virtual void InitForm()
        {
            IntPtr hWnd = this.Handle;

            newGraphics = Graphics.FromHwnd(hWnd);
            Graphics graphics = newGraphics;

            page_width_px = Convert.ToInt32(page_width_inch * graphics.DpiX);
            page_height_px = Convert.ToInt32(page_height_inch * graphics.DpiY);

            page_padding_top_px = Convert.ToInt32(page_padding_top_inch * graphics.DpiY);
            page_padding_left_px = Convert.ToInt32(page_padding_left_inch * graphics.DpiX);
            page_padding_right_px = Convert.ToInt32(page_padding_right_inch * graphics.DpiX);
            page_padding_bottom_px = Convert.ToInt32(page_padding_bottom_inch * graphics.DpiY);

            this.Padding = new Padding(page_padding_left_px, page_padding_top_px, page_padding_right_px, page_padding_bottom_px);
        }

        /************************************Page Methods*************************/

        protected void Page_Load(object sender, EventArgs e)
        {
            // Places the window 50 pixels in from the owner's client origin and sizes it to the
            // page in one native call.
            MoveWindow(this.Handle, owner.ClientRectangle.X + space_between_pages, owner.ClientRectangle.Y + space_between_pages, page_width_px, page_height_px, true);
            // Brings the Form's Bounds back in line with the native window after the move that
            // bypassed WinForms.
            this.UpdateBounds();
            RelocatePage(0);
        }

        /// <summary>
        /// Centres the page horizontally in the owner's client area and stacks it vertically. For
        /// example, with an owner 1000 pixels wide and a 797 pixel page, x = 203 / 2 = 101 after
        /// integer division. Page 0 with offset 200 lands at y = -150; a later page whose previous
        /// page sits at 50 lands at 50 + 1123 + 50 = 1223.
        /// </summary>
        public void RelocatePage(int offset)
        {
            location_x = (owner.ClientSize.Width - page_width_px) / 2;

            if (pageNr == 0)
            {
                location_y = -1 * offset + space_between_pages;
            }
            else
            {
                location_y = owner.GetPrevPageLocation(pageNr) + page_height_px + space_between_pages;
            }

            this.Location = new Point(location_x, location_y);
        }

        /// <summary>
        /// Handles a row growing past the space it has: if the available size cannot hold even one
        /// line of the field, nothing moves. Otherwise the text beyond that space goes to the next
        /// page after the sender's own page, tied to the sender's sub item.
        /// </summary>
        public void OnMacroStringMaximize(object sender, MacroStringEventArgs e)
        {
            int minimumStringHeight = ((MacroString)sender).GetRichTextBoxHeightLines(e.FieldName, 1);

            if (e.Available_size < minimumStringHeight)
            {
                return;
            }

            string transferText = ((MacroString)sender).GetTransferTextForMaximize(e.FieldName, e.Available_size);
            this.TransferOnNextPage(((MacroString)sender).owner.pageNr, e.FieldName, transferText, (string)(((MacroString)sender).bsCertificateItem.DataSource));
        }

        /// <summary>
        /// When a row shrinks, text is pulled back from the next page's first row, but only if the
        /// sender's sub item has a following sub item. The pulled text is added at the sender's
        /// cursor position for that field.
        /// </summary>
        public void OnMacroStringMinimize(object sender, MacroStringMinimizeEventArgs e)
        {
            MacroString nextString = GetNextMacroString(pageNr);

            if (nextString != null)
            {
                string subItem = GetNextSubItem((string)(((MacroString)sender).bsCertificateItem.DataSource));
                if (subItem != null)
                {
                    string textToMerge = nextString.GetTransferText(e.FieldName, e.Available_size);

                    if (!string.IsNullOrEmpty(textToMerge))
                    {
                        ((MacroString)sender).AddValueEnd(e.FieldName, textToMerge, e.Current_cursor_pos);
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the owner must rebalance after a row shrank. If the space left for the
        /// field is under one line, the event is raised at once. If at least one line's height is
        /// free and the next page has no row, the method stops; in every other case the event is
        /// raised at the end.
        /// </summary>
        public void OnAfterMacroStringMinimize(object sender, AfterMacroStringSizeChangeEventArgs e)
        {
            if (!IsFreeSpaceForTextOnPage(e.FieldName))
            {
                OnPageContentMinimize(e.FieldName);
            }

            int FreeSpaceOnPage = GetFreeSpaceForText(e.FieldName);
            // The one-line height comes from the last row, using its column with the tallest font.
            int minimumstringHeight = msList[msList.Count-1].GetRichTextBoxHeightLines(MacroStringUtils.GetColumnNameMaximumHeightFont(msList[msList.Count - 1]), 1);//It can be 0 if no data!

            if (FreeSpaceOnPage >= minimumstringHeight)
            {
                MacroString nextString = GetNextMacroString(pageNr);
                if (nextString == null)
                {
                    return;
                }
            }

            OnPageContentMinimize(e.FieldName);
        }

        /// <summary>
        /// With no overflow the owner is only told that content grew. Otherwise the first row whose
        /// running height total passes the table height is found, and rows are handled from the
        /// last one back to it. The last row (if it is not the overflowing one) is merged onto the
        /// next page, rows in between move whole, and the overflowing row is either merged whole or
        /// split.
        /// </summary>
        public void OnAfterMacroStringMaximize(object sender, AfterMacroStringSizeChangeEventArgs e)
        {
            if (!this.IsOverflow())
            {
                OnPageContentMaximize();
                return;
            }

            int occupiedHeight = 0;
            int overflowIndex = -1;

            // Example: table 600 and heights 200, 250, 200 and 100 give running totals 200, 450
            // and 650, so the index is 2.
            foreach (MacroString ms in msList)
            {
                occupiedHeight += ms.Height;
                if (occupiedHeight > table_height_px)
                {
                    overflowIndex = msList.IndexOf(ms);
                    break;
                }
            }

            if (overflowIndex == -1)
            {
                return;
            }

            bool isLastString = true;

            for (int count = msList.Count; count > overflowIndex; count--)
            {
                int idx = count - 1;

                if (idx == overflowIndex)
                {
                    // Free space is the table height minus the rows above; in the example, 600 −
                    // 450 = 150 pixels.
                    int freeSpace = GetFreeSpaceForThisString(msList[idx]);
                    int minimumStringHeight = msList[idx].GetRichTextBoxHeightLines(MacroStringUtils.GetColumnNameMaximumHeightFont(msList[idx]), 1);

                    // When at most one line would stay on this page, the whole row is merged onto
                    // the next page instead of being split.
                    if (freeSpace <= minimumStringHeight)
                    {
                        owner.MergeAndTransferMacroStringOnNextPage(this, msList[idx]);
                        continue;
                    }

                    string transferText = msList[idx].GetTransferTextForMaximize(e.FieldName, freeSpace);
                    TransferOnNextPage(pageNr, e.FieldName, transferText, (string)(msList[idx].bsCertificateItem.DataSource));
                }
                else if (isLastString)
                {
                    owner.MergeAndTransferMacroStringOnNextPage(this, msList[idx]);
                    isLastString = false;
                }
                else
                {
                    owner.TransferMacroStringOnNextPage(this, msList[idx]);
                }

                // Raised once for each row handled in this loop.
                OnPageContentMaximize();
            }
        }

        /// <summary>
        /// Deletes the row's sub item from the model first, then removes and disposes the row on
        /// the page that owns it. If that page is not found, the sub item is already gone but the
        /// row stays.
        /// </summary>
        private void DeleteMacroString(MacroString mstring)
        {
            this.owner.currentAction.DeleteSubItem((string)(mstring.bsCertificateItem.DataSource));
            Page currentPage = this.owner.GetPageByNr(mstring.owner.pageNr);
            if (currentPage == null)
            {
                return;
            }
            currentPage.msList.Remove(mstring);
            mstring.Dispose();
        }

        /// <summary>
        /// Passing true keeps the sub item in the model; TransferItemOnNextPage does this when it
        /// moves a row whole.
        /// </summary>
        public virtual void DeleteMacroString(bool withoutSubItem, MacroString macroString)
        {
            if (!withoutSubItem)
            {
                this.owner.currentAction.DeleteSubItem((string)(macroString.bsCertificateItem.DataSource));
            }
            this.msList.Remove(macroString);
            macroString.Dispose();
        }

        /// <summary>
        /// Makes a new sub item for the earlier page holding the value and appends a row for it at
        /// the end of that page; an unknown page number changes nothing.
        /// </summary>
        internal void TransferOnPrevPage(int pageNr, string fieldName, string value, string subItem)
        {
            Page prevPage = this.owner.GetPageByNr(pageNr);
            if(prevPage == null)
            {
                return;
            }

            string newItem = owner.currentAction.AddNewSubItemForGui(prevPage.pageNr, fieldName, value, subItem);

            prevPage.InsertMacroStringEnd(newItem);
        }

        /// <summary>
        /// An empty value moves nothing. If the sub item has no successor, a new sub item is
        /// created on the next page and a row for it is inserted there. Otherwise the value is put
        /// in front of the field in the row that shows the successor; if that row cannot be found,
        /// the text is dropped.
        /// </summary>
        internal void TransferOnNextPage(int pageNr, string fieldName, string value, string subItem)
        {
            Page nextPage;
            string nextItem;
            MacroString nextMacroString;

            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            nextPage = this.owner.GetNextPageByNr(pageNr);
            nextItem = this.owner.currentAction.GetNextSubItem(subItem);

            if (nextItem == null)
            {
                string newItem = owner.currentAction.AddNewSubItemForGui(nextPage.pageNr, fieldName, value, subItem);

                nextPage.InsertMacroString(newItem);
                return;
            }

            nextMacroString = GetMacroStringByItem(nextPage.pageNr, nextItem);

            if (nextMacroString == null)
            {
                return;
            }

            nextMacroString.AddValueBegin(fieldName, value);
        }

        public void TransferItemOnNextPage(int pageNr, string subItem)
        {
            Page currentPage = this.owner.GetPageByNr(pageNr);
            Page nextPage = owner.GetNextPageByNr(pageNr);
            string nextItem = owner.currentAction.GetNextSubItem(subItem);

            // With no following sub item the row is moved whole, its sub item kept. Otherwise both
            // rows are replaced by one merged row. If the merge returns null, both pages are left
            // as they were.
            if (nextItem == null)
            {
                MacroString macroString = GetMacroStringByItem(pageNr, subItem);
                if (macroString != null)
                {
                    currentPage.DeleteMacroString(true, macroString);
                }
                nextPage.AddMacroString(subItem);
                return;
            }

            string mergedSubItem = owner.currentAction.MergeSubItems(subItem, nextItem);

            if (mergedSubItem == null)
            {
                return;
            }

            // Each call deletes the sub item from the model and disposes the row on the page it is
            // called on.
            currentPage.DeleteMacroString(subItem);
            nextPage.DeleteMacroString(nextItem);
            nextPage.AddMacroString(mergedSubItem);
        }

        private void DeleteMacroString(string subItem)
        {
            MacroString mstring = GetMacroStringByItem(this.pageNr, subItem);

            if (mstring == null)
            {
                return;
            }

            owner.currentAction.DeleteSubItem(subItem);
            
            msList.Remove(mstring);
            mstring.Dispose();
        }

        /// <summary>
        /// Matches by reference: a row counts only if its DataSource is the same string instance as
        /// subItem, not just an equal string.
        /// </summary>
        public MacroString GetMacroStringByItem(int pageNr, string subItem)
        {
            Page page = owner.GetPageByNr(pageNr);

            if (page == null || page.msList == null)
            {
                return null;
            }

            IEnumerable<MacroString> enumerable = page.msList.Where<MacroString>((MacroString macroString) => { return macroString.bsCertificateItem.DataSource == (object)subItem; });

            if (enumerable == null || enumerable.Count<MacroString>() == 0)
            {
                return null;
            }

            return enumerable.First<MacroString>();
        }

        public string GetNextSubItem(string subItem)
        {
            return this.owner.currentAction.GetNextSubItem(subItem);
        }

        /// <summary>
        /// The first test is already covered by the second, since any negative space is also below
        /// the minimum.
        /// </summary>
        internal bool IsFull()
        {
            int spaceOnPage = this.table_height_px - GetWholeTableHeight();

            return (spaceOnPage < 0) || (spaceOnPage < macro_string_minimum_height);
        }

        //Returns free space on page for insert some row
        public int GetFreeSpaceForThisString(MacroString macroString)
        {
            int heightAbove = 0;

            List<MacroString> prevList = msList.Where(str => msList.IndexOf(str) < msList.IndexOf(macroString)).ToList();
            heightAbove = prevList.Select(str => str.Height).Sum();

            return table_height_px - heightAbove;
        }

        /// <summary>
        /// True only when the rows together are taller than the table; exactly full is not
        /// overflow.
        /// </summary>
        public bool IsOverflow()
        {
            int spaceOnPage = this.table_height_px - GetWholeTableHeight();

            return (spaceOnPage < 0);
        }

        /// <summary>
        /// Re-raises the row's font change as this page's PageFontChange.
        /// </summary>
        public void OnMacroStringFontChange(object sender, MacroStringFontChangeEventArgs e)
        {
            this.OnPageFontChange(e.NewFontSize,e.FieldName);
        }

        /// <summary>
        /// Returns true as soon as one row has been clamped to the space left above it, and false
        /// when no rich text box needed more than that. Only controls of the exact RichTextBox type
        /// that carry a Tag are measured.
        /// </summary>
        internal bool IsOverflowText()
        {
            foreach (MacroString ms in msList)
            {
                // The text height per control position in tlpMain, for this row alone. Only
                // positions 0 to 5 fit in this array.
                int[] maxHeightAtIndexColumn = { 0, 0, 0, 0, 0, 0 };//there are 6 columns
                Int32 maxStringHeight = GetFreeSpaceForThisString(ms);

                for (Int32 i = 0; i < ms.tlpMain.Controls.Count; i++)
                {
                    Control c = ms.tlpMain.Controls[i];

                    if (c.Tag != null && c.GetType().Equals(typeof(RichTextBox)))
                    { 
                        maxHeightAtIndexColumn[i] += ((RichTextBox)c).GetRichTextBoxHeight();
                        // The first column height that passes the space left above the row clamps
                        // that row and stops the scan, so later rows keep their heights. Otherwise
                        // the row only ever grows here, never shrinks.
                        if (maxHeightAtIndexColumn[i] > maxStringHeight)
                        {
                            ms.Height = maxStringHeight;//resize this MacroString
                            return true;
                        }
                        else if(maxHeightAtIndexColumn[i] > ms.Height)
                        {
                            ms.Height = maxHeightAtIndexColumn[i];//resize this MacroString
                        }
                    }
                }
            }
            return false;
        }

        //Returns the height in pixels for editing text, must be devided to approximateStringHeight(or height in rows) to get the free space in text rows for text for field <fieldName>
        internal int GetFreeSpaceForText(string fieldName)
        {
            int occupiedSpace = 0;

            foreach (MacroString str in msList)
            {
                occupiedSpace += str.GetRichTextBoxHeight(fieldName);
            }
            return table_height_px - occupiedSpace;
        }

        //Returns the boolean value if there are free space for editing text
        public bool IsFreeSpaceForTextOnPage(string fieldName)
        {
            int occupiedSpace = 0;
            bool first = true;
            int minimumStringHeight = 0;

            foreach (MacroString str in msList)
            {
                if (first)
                {
                    minimumStringHeight = str.GetRichTextBoxHeightLines(MacroStringUtils.GetColumnNameMaximumHeightFont(str), 1);
                    first = false;
                }
                occupiedSpace += str.GetRichTextBoxHeight(fieldName);
            }

            int freeSpace = table_height_px - occupiedSpace;

            return ((freeSpace >= minimumStringHeight) && (freeSpace > 0));//if free space equal minimum editing text area
        }

        /// <summary>
        /// A null list counts as empty as well as a list with no rows.
        /// </summary>
        internal bool IsEmpty()
        {
            return msList == null || msList.Count == 0;
        }

        /// <summary>
        /// Sums the control heights of the rows, which is what IsFull, IsOverflow and
        /// GetFreeSpaceOnPage compare with table_height_px.
        /// </summary>
        public int GetWholeTableHeight()
        {
            int tableHeight = 0;

            foreach (MacroString str in msList)
            {
                tableHeight += str.Height;
            }

            return tableHeight;
        }

        /// <summary>
        /// Negative when the rows are taller than the table.
        /// </summary>
        public int GetFreeSpaceOnPage()
        {
            return table_height_px - GetWholeTableHeight();
        }

        /// <summary>
        /// Detaches the resize handler from every control of the exact RichTextBox type in every
        /// row, so text can change without starting a transfer. Removing a handler that is not
        /// attached does nothing.
        /// </summary>
        public void RemoveContentsResizedHandlerInString()
        {
            foreach (MacroString str in this.msList)
            {
                foreach (Control c in str.tlpMain.Controls)
                {
                    if (c.GetType().Equals(typeof(RichTextBox)))
                    {
                        ((RichTextBox)c).ContentsResized -= str.richTextBox_ContentsResized;
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of RemoveContentsResizedHandlerInString. Each call adds one more
        /// subscription, so calling it twice without a removal in between makes the handler run
        /// twice.
        /// </summary>
        public void AddContentsResizedHandlerInString()
        {
            foreach (MacroString str in msList)
            {
                foreach (Control c in str.tlpMain.Controls)
                {
                    if (c.GetType().Equals(typeof(RichTextBox)))
                    {
                        ((RichTextBox)c).ContentsResized += str.richTextBox_ContentsResized;
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the row that sent the request to the owner through DeleteGoodFromPage.
        /// </summary>
        public void OnDeleteGood(object sender, EventArgs e)
        {
            OnDeleteGoodFromPage(((MacroString)sender));
        }

        internal void FindDeleteMacroString(string certificateItem, bool withoutSubItem)
        {
        }

        internal void FindDeleteGood(string certificateItem)
        {
        }

        /// <summary>
        /// Points the model at this page's bound Certificate before deleting the row's item, then
        /// removes and disposes the row. It calls DeleteItem where the other delete methods call
        /// DeleteSubItem.
        /// </summary>
        private void DeleteGoodByMacroString(MacroString macroString)
        {
            this.owner.currentAction.setModel((Certificate)this.bsCertificate.DataSource);
            this.owner.currentAction.DeleteItem((string)(macroString.bsCertificateItem.DataSource));
            
            this.msList.Remove(macroString);
            macroString.Dispose();
        }

        /// <summary>
        /// Appends a new empty row through the page type's AddMacroString().
        /// </summary>
        public void OnAddMacroString(object sender, EventArgs e)
        {
            this.AddMacroString();
        }

        /// <summary>
        /// The owner, not this page, performs the insertion.
        /// </summary>
        public void OnInsertMacroStringBefore(object sender, EventArgs e)
        {
            OnInsertMacroStringOnPageBefore((MacroString)sender);
        }

        /// <summary>
        /// Passes only the sender to the owner's focus handler; the mouse wheel data is replaced by
        /// an empty EventArgs.
        /// </summary>
        public void OnRichTextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            owner.OnMainPanel_Focused(sender, new EventArgs());
        }
    }
}
