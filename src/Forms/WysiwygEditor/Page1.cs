using System ;
using System.Drawing ;
using System.Windows.Forms ;

using JalvaTor.ZalsaLio.Forms.abstractForm ;

namespace JalvaTor.ZalsaLio.Forms.WysiwygEditor
{
    /// <summary>
    /// The first sheet: heading with the reference number, grafas 1 (sender) and 2 (customer),
    /// the goods table (grafas 6–11) and grafas 12 and 13. Its first rows are the GUI items the
    /// list action holds for the certificate.
    /// </summary>
    [ConcreteClass(typeof(Page1))]
    public partial class Page1 : Page
    {
        private const double header_height_inch = 0.5 ;

        protected Page1()
        {
            InitializeComponent();
        }

        public Page1(uint formMode, models.Certificate certificate, int pageNr, FrmWysiwygEditor owner)
            :base (certificate, pageNr, owner)
        {
            InitializeComponent();

            // The form mode is stored in Tag, where the rows read it back.
            this.Tag = formMode;
            SetPage(formMode);
            FillPage();
            // The same geometry as Page2, with the grafa 1–2 block (row 1) above the table.
            tlpMain.RowStyles[0].SizeType = SizeType.Absolute;
            tlpMain.RowStyles[0].Height = Convert.ToInt32(header_height_inch*newGraphics.DpiY) ;
            tlpMain.RowStyles[3].SizeType = SizeType.Absolute;
            tlpMain.RowStyles[3].Height = 278;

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

            // Page2's 690 px less the 120 px of the grafa 1–2 block.
            table_height_px = 570 ;

            FillTable();
        }

        private void FillPage(){
            lbReference.DataBindings.Add("Text", bsCertificate, "ReferenceNo", false, DataSourceUpdateMode.Never);
            tbSender.DataBindings.Add("Text", bsCertificate, "Sender", false, DataSourceUpdateMode.OnValidation);
            tbCustomer.DataBindings.Add("Text", bsCertificate, "Customer", false, DataSourceUpdateMode.OnValidation);

            tbExpert.DataBindings.Add("Text", bsCertificate, "Expert", false, DataSourceUpdateMode.Never);
            lbBelmevelInfo.DataBindings.Add("Text", bsCertificate, "BelmevelInfo", false, DataSourceUpdateMode.Never);
            dtIssued.DataBindings.Add("Text", bsCertificate, "Issued", false, DataSourceUpdateMode.Never);
            tbMadeIn.DataBindings.Add("Text", bsCertificate, "MadeIn", false, DataSourceUpdateMode.Never);
            tbDeclaratorFio.DataBindings.Add("Text", bsCertificate, "DeclaratorFio", false, DataSourceUpdateMode.Never);
            dtDeclarationDate.DataBindings.Add("Text", bsCertificate, "Declaration", false, DataSourceUpdateMode.Never);

            models.Certificate certificate = (models.Certificate)bsCertificate.DataSource;
            SetFontSize(tbExpert, certificate.FSize12);
            SetFontSize(lbBelmevelInfo, certificate.FSize12);
            SetFontSize(tbMadeIn, certificate.FSize13);
            SetFontSize(tbDeclaratorFio, certificate.FSize13);
        }

        private void SetFontSize(Control ctrl, string fontSize){
            float size;
            // An empty or unreadable size falls back to 10 pt.
            if (!float.TryParse(fontSize, out size) || size <= 0) size = DEFAULT_FONT_SIZE;
            ctrl.Font = new Font(ctrl.Font.FontFamily, size);
        }

        /// <summary>
        /// From mode 3 on grafas 1 and 2 are read-only, like the rows.
        /// </summary>
        private void SetPage(uint formMode){
            tbSender.ReadOnly = formMode >= 3;
            tbCustomer.ReadOnly = formMode >= 3;
        }

        /// <summary>
        /// One row for each GUI item of the certificate (InitCertificateForGui has prepared them).
        /// </summary>
        private void FillTable(){
            foreach (string item in owner.currentAction.GetListItemForGui())
            {
                controls.MacroString ms = NewMacroString(this, item);
                ms.AttachMacroString(tlpTable.ColumnStyles);
                msList.Add(ms);
            }
            RenderedTable();
        }

        private controls.MacroString NewMacroString(Page page, string item){
            controls.MacroString ms = new controls.MacroString(page, (models.Certificate)bsCertificate.DataSource);
            ms.bsCertificateItem.DataSource = item;
            return ms;
        }

        void Page1_Load(object sender, EventArgs e)
        {
            Page_Load(sender, e);
        }

        public override void AddMacroString()
        {
            // New rows go onto the owner's last page; a new page is appended first when the last
            // page is full.
            Page lastPage = owner.GetLastPage();
            if(lastPage.IsFull()){
                lastPage = owner.AddNewPage();
            }

            controls.MacroString ms = NewMacroString(lastPage, owner.currentAction.AddNewItemForGui(lastPage.pageNr));
            ms.AttachMacroString(tlpTable.ColumnStyles);
            lastPage.msList.Add(ms);
            lastPage.RenderedTable();
            ms.Focus();
        }

        public override void AddMacroString(string item)
        {
            controls.MacroString ms = NewMacroString(this, item);
            ms.AttachMacroString(tlpTable.ColumnStyles);
            msList.Add(ms);
            RenderedTable();
        }

        public override void InsertMacroString(string item, int idx){
            controls.MacroString ms = NewMacroString(this, item);
            ms.AttachMacroString(tlpTable.ColumnStyles);
            msList.Insert(idx, ms);
            RenderedTable();

            // Rows that no longer fit flow on from the last row, as on Page2.
            int h = GetWholeTableHeight();
            if(h > table_height_px){
                controls.MacroString lastMS = (controls.MacroString)tlpTable_1.Controls[tlpTable_1.Controls.Count-1];
                lastMS.AfterInsertNewMarcoString(pageNr, h-table_height_px );
            }
        }

        public override void InsertMacroString(string item){
            controls.MacroString ms = NewMacroString(this, item);
            ms.AttachMacroString(tlpTable.ColumnStyles);
            msList.Insert(0, ms);
            RenderedTable();
        }

        public override void InsertMacroStringWithoutEvents(string item){
            controls.MacroString ms = NewMacroString(this, item);
            ms.AttachMacroStringWithoutEvents(tlpTable.ColumnStyles);
            msList.Insert(0, ms);
            RenderedTable();
        }

        public override void InsertMacroStringEnd(string item){
            controls.MacroString ms = NewMacroString(this, item);
            ms.AttachMacroString(tlpTable.ColumnStyles);
            msList.Add(ms);
            RenderedTable();
        }

        /// <summary>
        /// Does not render; the caller renders once after a batch of rows.
        /// </summary>
        public override void InsertMacroStringEndWithoutEvents(string item){
            controls.MacroString ms = NewMacroString(this, item);
            ms.AttachMacroStringWithoutEvents(tlpTable.ColumnStyles);
            msList.Add(ms);
        }

        public override void RenderedTable(){
            // The grid is rebuilt from msList, one row per table row.
            tlpTable_1.Controls.Clear();
            tlpTable_1.RowCount = msList.Count;
            for (int i = 0; i < msList.Count ; i++)
            {
                tlpTable_1.Controls.Add(msList[i], 0, i);
                msList[i].Dock = DockStyle.Top;
            }
        }

        public override controls.MacroString GetNextMacroString(controls.MacroString currentMacroString){
            int idx = tlpTable_1.Controls.IndexOf(currentMacroString);
            if(idx < 0 || idx == tlpTable_1.Controls.Count-1 ) return null;
            return (controls.MacroString)tlpTable_1.Controls[idx+1];
        }

        public override controls.MacroString GetNextMacroString(int pageNr){
            // The first row of the following sheet (always a Page2), or null.
            Page p = owner.GetPageByNr(pageNr+1);
            if(p == null || !p.GetType().Equals(typeof(Page2)) ) return null;
            if(((Page2)p).tlpTable_1.Controls.Count == 0) return null;
            return (controls.MacroString)((Page2)p).tlpTable_1.Controls[0];
        }

        public override controls.MacroString GetPrevMacroString(controls.MacroString macroString){
            int idx = msList.IndexOf(macroString);
            if(idx <= 0) return null;
            return msList[idx-1];
        }
    }
}
