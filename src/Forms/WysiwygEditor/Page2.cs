/*
 * Page2 shows a certificate continuation page. It binds header and signature-block fields one way
 * from bsCertificate, sizes the layout from DPI or from fixed pixel values, and holds a table of
 * MacroString rows in tlpTable_1. The list msList holds the rows and is the source of the table's
 * order. Each add or insert method builds a MacroString, attaches it to tlpTable's column styles
 * so its cells line up with the column headers, puts it in msList, and usually calls RenderedTable
 * to rebuild tlpTable_1 from the list. Lookups of neighbouring rows, and deletion, which can
 * remove an emptied last page, work across pages through owner.
 */
using System ;
using System.Drawing ;
using System.Windows.Forms ;

using JalvaTor.ZalsaLio.Forms.abstractForm ;

namespace JalvaTor.ZalsaLio.Forms.WysiwygEditor
{
    [ConcreteClass(typeof(Page2))]
    public partial class Page2 : Page
    {
        /// <summary>
        /// Converted to pixels with the vertical DPI, so the header row is 0.5 × 96 = 48 px on a 96
        /// dpi screen.
        /// </summary>
        private const double header_height_inch = 0.5 ;
        private const double table_height_inch = 8.4 ;

        /// <summary>
        /// Only builds the controls: no bindings, Tag or sizing are set.
        /// </summary>
        protected Page2()
        {
            InitializeComponent();
        }

        public Page2(uint formMode, models.Certificate certificate, int pageNr, FrmWysiwygEditor owner)
            :base (certificate, pageNr, owner)
        {
            // Must run first, since every later step touches controls it creates.
            InitializeComponent();
            lbPageNr.Text = pageNr.ToString();

            // formMode is stored in Tag as a boxed uint.
            this.Tag = formMode;
            SetPage(formMode);
            FillPage();
            tlpMain.RowStyles[0].SizeType = SizeType.Absolute;
            // Header row height follows screen DPI, while the signature row below it is a fixed
            // 278 px whatever the DPI.
            tlpMain.RowStyles[0].Height = Convert.ToInt32(header_height_inch*newGraphics.DpiY) ;
            tlpMain.RowStyles[2].SizeType = SizeType.Absolute;
            tlpMain.RowStyles[2].Height = 278;

            // Column headers get a fixed 42 px row. Columns 0, 1 and 5 scale with DPI and columns
            // 2 to 4 are fixed pixels. These ColumnStyles are handed to every MacroString, so
            // resizing here also resizes the rows.
            tlpTable.RowStyles[0].SizeType = SizeType.Absolute;
            tlpTable.RowStyles[0].Height = 42 ;
            tlpTable.ColumnStyles[0].SizeType = SizeType.Absolute;
            tlpTable.ColumnStyles[0].Width = Convert.ToInt32(grafa6_width_inch*newGraphics.DpiX) ;
            tlpTable.ColumnStyles[1].SizeType = SizeType.Absolute;
            tlpTable.ColumnStyles[1].Width = Convert.ToInt32(grafa7_width_inch*newGraphics.DpiX);
            tlpTable.ColumnStyles[3].SizeType = SizeType.Absolute;
            tlpTable.ColumnStyles[3].Width = 80;
            tlpTable.ColumnStyles[4].SizeType = SizeType.Absolute;
            tlpTable.ColumnStyles[4].Width = 82;
            tlpTable.ColumnStyles[5].SizeType = SizeType.Absolute;
            tlpTable.ColumnStyles[5].Width = Convert.ToInt32(grafa11_width_inch*newGraphics.DpiX);
            tlpTable.ColumnStyles[2].SizeType = SizeType.Absolute;
            tlpTable.ColumnStyles[2].Width = 320;

            // Pixel limit that InsertMacroString(item, idx) compares the whole table height
            // against.
            table_height_px = 690 ;
        }

        private void FillPage(){
            // Every binding uses DataSourceUpdateMode.Never, so the controls display certificate
            // data but never write it back.
            lbReference.DataBindings.Add("Text", bsCertificate, "ReferenceNo", false, DataSourceUpdateMode.Never);
            tbExpert.DataBindings.Add("Text", bsCertificate, "Expert", false, DataSourceUpdateMode.Never);
            // Font sizes are kept as strings. FSize12 sizes both grafa 12 fields and FSize13 both
            // grafa 13 fields, so one value restyles a pair.
            Binding expertFont = new Binding("Font", bsCertificate, "FSize12", false, DataSourceUpdateMode.Never);
            expertFont.Format += FontFormat;
            expertFont.Parse += FontSizeParse;
            tbExpert.DataBindings.Add(expertFont);

            lbBelmevelInfo.DataBindings.Add("Text", bsCertificate, "BelmevelInfo", false, DataSourceUpdateMode.Never);
            Binding belmevelInfoFont = new Binding("Font", bsCertificate, "FSize12", false, DataSourceUpdateMode.Never);
            belmevelInfoFont.Format += FontFormat;
            belmevelInfoFont.Parse += FontSizeParse;
            lbBelmevelInfo.DataBindings.Add(belmevelInfoFont);

            dtIssued.DataBindings.Add("Text", bsCertificate, "Issued", false, DataSourceUpdateMode.Never);

            tbMadeIn.DataBindings.Add("Text", bsCertificate, "MadeIn", false, DataSourceUpdateMode.Never);
            Binding madeInFont = new Binding("Font", bsCertificate, "FSize13", false, DataSourceUpdateMode.Never);
            madeInFont.Format += FontFormat;
            madeInFont.Parse += FontSizeParse;
            tbMadeIn.DataBindings.Add(madeInFont);

            tbDeclaratorFio.DataBindings.Add("Text", bsCertificate, "DeclaratorFio", false, DataSourceUpdateMode.Never);
            Binding declaratorFioFont = new Binding("Font", bsCertificate, "FSize13", false, DataSourceUpdateMode.Never);
            declaratorFioFont.Format += FontFormat;
            declaratorFioFont.Parse += FontSizeParse;
            tbDeclaratorFio.DataBindings.Add(declaratorFioFont);

            dtDeclarationDate.DataBindings.Add("Text", bsCertificate, "Declaration", false, DataSourceUpdateMode.Never);
        }

        private void SetPage(uint formMode){
        }

        /// <summary>
        /// Turns a stored size string into a Font in the editor's family. For example, "12" gives a
        /// 12-point font, and a null or empty value gives DEFAULT_FONT_SIZE.
        /// </summary>
        void FontFormat(object sender, ConvertEventArgs cevent){
            // Other target types are left untouched.
            if (!cevent.DesiredType.Equals(typeof(System.Drawing.Font))) return;
            if (string.IsNullOrEmpty((string)cevent.Value))
            {
                // The family is the editor's: under Mono the binding formats in the constructor,
                // before the sheet has a Parent.
                cevent.Value = new System.Drawing.Font(owner.Font.FontFamily, DEFAULT_FONT_SIZE);
            }
            else
            {
                cevent.Value = new System.Drawing.Font(owner.Font.FontFamily, float.Parse((string)cevent.Value));
            }
        }

        /// <summary>
        /// Reverse of FontFormat: a 12-point Font becomes "12".
        /// </summary>
        void FontSizeParse(object sender, ConvertEventArgs cevent){
            if (!cevent.DesiredType.Equals(typeof(String))) return;
            cevent.Value = ((Font)cevent.Value).Size.ToString();
        }

        void Page2_Load(object sender, EventArgs e)
        {
            Page_Load(sender, e);
        }

        /// <summary>
        /// Appends to the editor's last page rather than to this one, and opens a new page first
        /// when the last is full. The item is created with this page's number, and the new row gets
        /// focus after the table is rebuilt.
        /// </summary>
        public override void AddMacroString()
        {
            Page lastPage = owner.GetLastPage();
            if(lastPage.IsFull()){
                lastPage = owner.AddNewPage();
            }

            string item = owner.currentAction.AddNewItemForGui(pageNr);

            controls.MacroString ms = new controls.MacroString(lastPage, (models.Certificate)bsCertificate.DataSource);
            ms.bsCertificateItem.DataSource = item;
            ms.AttachMacroString(tlpTable.ColumnStyles);
            lastPage.msList.Add(ms);
            lastPage.RenderedTable();
            ms.Focus();
        }

        public override void AddMacroString(string item)
        {
            // Adds to this page without checking whether it is full.
            controls.MacroString ms = new controls.MacroString(this, (models.Certificate)bsCertificate.DataSource);
            ms.bsCertificateItem.DataSource = item;
            ms.AttachMacroString(tlpTable.ColumnStyles);
            msList.Add(ms);
            RenderedTable();
        }

        /// <summary>
        /// Inserts at idx, rebuilds, then measures. If the table is, say, 730 px against the 690
        /// limit, the last row is given pageNr and the 40 px excess.
        /// </summary>
        public override void InsertMacroString(string item, int idx){
            // Takes the certificate from owner.currentCertificate, unlike the other insert
            // methods, which use bsCertificate.
            controls.MacroString ms = new controls.MacroString(this, owner.currentCertificate);
            ms.bsCertificateItem.DataSource = item;
            ms.AttachMacroString(tlpTable.ColumnStyles);
            msList.Insert(idx, ms);
            RenderedTable();

            int h = GetWholeTableHeight();
            if(h > table_height_px){
                controls.MacroString lastMS = (controls.MacroString)tlpTable_1.Controls[tlpTable_1.Controls.Count-1];
                if( lastMS == null )      return ;
                lastMS.AfterInsertNewMarcoString(pageNr, h-table_height_px );
            }
        }

        public override void InsertMacroString(string item){
            controls.MacroString ms = new controls.MacroString(this, (models.Certificate)bsCertificate.DataSource);
            ms.bsCertificateItem.DataSource = item;
            ms.AttachMacroString(tlpTable.ColumnStyles);
            msList.Insert(0, ms);
            RenderedTable();
        }

        /// <summary>
        /// Same as InsertMacroString(item), but the row is attached without its events.
        /// </summary>
        public override void InsertMacroStringWithoutEvents(string item){
            controls.MacroString ms = new controls.MacroString(this, (models.Certificate)bsCertificate.DataSource);
            ms.bsCertificateItem.DataSource = item;
            ms.AttachMacroStringWithoutEvents(tlpTable.ColumnStyles);
            msList.Insert(0, ms);
            RenderedTable();
        }

        public override void InsertMacroStringEnd(string item){
            controls.MacroString ms = new controls.MacroString(this, (models.Certificate)bsCertificate.DataSource);
            ms.bsCertificateItem.DataSource = item;
            ms.AttachMacroString(tlpTable.ColumnStyles);
            msList.Add(ms);
            RenderedTable();
        }

        /// <summary>
        /// Does not call RenderedTable, so the row stays invisible until a later rebuild. This lets
        /// many rows be queued and laid out once.
        /// </summary>
        public override void InsertMacroStringEndWithoutEvents(string item){
            controls.MacroString ms = new controls.MacroString(this, (models.Certificate)bsCertificate.DataSource);
            ms.bsCertificateItem.DataSource = item;
            ms.AttachMacroStringWithoutEvents(tlpTable.ColumnStyles);
            msList.Add(ms);
        }

        public override void RenderedTable(){
            // Rebuilds from scratch: row i of tlpTable_1 is msList[i], and RowCount matches the
            // list length.
            tlpTable_1.Controls.Clear();
            tlpTable_1.RowCount = msList.Count;
            for (int i = 0; i < msList.Count ; i++)
            {
                try{
                    tlpTable_1.Controls.Add(msList[i], 0, i);
                    msList[i].Dock = DockStyle.Top;
                }catch(Exception ex){
                    throw ex;
                }
            }
        }

        /// <summary>
        /// After the base removal, if this is the editor's last page and tlpTable_1 holds no rows,
        /// the page closes and is removed by number; otherwise the table is rebuilt.
        /// </summary>
        public override void DeleteMacroString(bool withoutSubItem, controls.MacroString macroString){
            base.DeleteMacroString(withoutSubItem, macroString);
            if(owner.pages.IndexOf(this) == owner.pages.Count-1 &&
               tlpTable_1.Controls.Count == 0)
            {
                this.Close();
                owner.DeletePage(this.pageNr);
            }
            else{
                RenderedTable();
            }
        }

        /// <summary>
        /// Order comes from tlpTable_1's controls. Returns null when the row is absent or is
        /// already the last.
        /// </summary>
        public override controls.MacroString GetNextMacroString(controls.MacroString currentMacroString){
            int idx = tlpTable_1.Controls.IndexOf(currentMacroString);
            if(idx < 0 || idx == tlpTable_1.Controls.Count-1 ) return null;
            return (controls.MacroString)tlpTable_1.Controls[idx+1];
        }

        /// <summary>
        /// Looks only at page pageNr+1, and only if its exact type is Page2 (a subclass does not
        /// qualify). Returns null when that page is missing or empty.
        /// </summary>
        public override controls.MacroString GetNextMacroString(int pageNr){
            Page p = owner.GetPageByNr(pageNr+1);
            if(p == null || !p.GetType().Equals(typeof(Page2)) ) return null;
            if(((Page2)p).tlpTable_1.Controls.Count == 0) return null;
            return (controls.MacroString)((Page2)p).tlpTable_1.Controls[0];
        }

        /// <summary>
        /// Uses msList rather than tlpTable_1. An index of 0 or -1 (first or absent) yields null.
        /// </summary>
        public override controls.MacroString GetPrevMacroString(controls.MacroString macroString){
            int idx = msList.IndexOf(macroString);
            if(idx <= 0) return null;
            return msList[idx-1];
        }
    }
}
