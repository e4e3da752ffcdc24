using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using JalvaTor.ZalsaLio.Forms.events;
using JalvaTor.ZalsaLio.Forms.WysiwygEditor;
using JalvaTor.ZalsaLio.models;

namespace JalvaTor.ZalsaLio.Forms.controls
{
    /// <summary>
    /// One goods row of a sheet of the page editor: the cells of grafas 6 to 11. The row's item
    /// (or sub-item) key is the string held in bsCertificateItem.DataSource, and owner is the sheet
    /// that holds the row. A field cell carries its field name in Tag. The row grows and shrinks
    /// with its text and tells the sheet, which moves text and rows between the sheets.
    /// </summary>
    public class MacroString : UserControl
    {
        public delegate void MacroStringMaximizeEventHandler(object sender, MacroStringEventArgs e);
        public delegate void MacroStringMinimizeEventHandler(object sender, MacroStringMinimizeEventArgs e);
        public delegate void AfterMacroStringSizeChangeEventHandler(object sender, AfterMacroStringSizeChangeEventArgs e);
        public delegate void MacroStringFontChangeEventHandler(object sender, MacroStringFontChangeEventArgs e);

        private const float DEFAULT_FONT_SIZE = 10f;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip cmsMacroString;
        private System.Windows.Forms.ToolStripMenuItem mi_ms_add;
        private System.Windows.Forms.ToolStripMenuItem mi_ms_insert;
        private System.Windows.Forms.ToolStripMenuItem mi_ms_delete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_8;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_9;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_10;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_11;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_12;
        public System.Windows.Forms.BindingSource bsCertificateItem;
        public System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.TextBox tbIdx;
        private System.Windows.Forms.RichTextBox rtbPackageCount;
        private System.Windows.Forms.RichTextBox rtbTitle;
        private System.Windows.Forms.RichTextBox rtbOrigin;
        private System.Windows.Forms.RichTextBox rtbBrutto;
        private System.Windows.Forms.RichTextBox rtbDocuments;

        /// <summary>
        /// The sheet that holds the row.
        /// </summary>
        public Page owner;

        /// <summary>
        /// Above 0 while the row changes its own text or height, so ContentsResized raised by that
        /// change is not taken for an edit.
        /// </summary>
        private int changing = 0;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MacroString));
            this.cmsMacroString = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mi_ms_add = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_ms_insert = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_ms_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_font_size_8 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_9 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_10 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_11 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_12 = new System.Windows.Forms.ToolStripMenuItem();
            this.bsCertificateItem = new System.Windows.Forms.BindingSource(this.components);
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.rtbPackageCount = new System.Windows.Forms.RichTextBox();
            this.rtbTitle = new System.Windows.Forms.RichTextBox();
            this.rtbOrigin = new System.Windows.Forms.RichTextBox();
            this.rtbBrutto = new System.Windows.Forms.RichTextBox();
            this.rtbDocuments = new System.Windows.Forms.RichTextBox();
            this.tbIdx = new System.Windows.Forms.TextBox();
            this.cmsMacroString.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificateItem)).BeginInit();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsMacroString
            // 
            this.cmsMacroString.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_ms_add,
            this.mi_ms_insert,
            this.mi_ms_delete,
            this.toolStripSeparator1,
            this.mi_font_size_8,
            this.mi_font_size_9,
            this.mi_font_size_10,
            this.mi_font_size_11,
            this.mi_font_size_12});
            this.cmsMacroString.Name = "cmsMacroString";
            resources.ApplyResources(this.cmsMacroString, "cmsMacroString");
            this.cmsMacroString.Opening += new System.ComponentModel.CancelEventHandler(this.cmsMacroString_Opening);
            // 
            // mi_ms_add
            // 
            this.mi_ms_add.Name = "mi_ms_add";
            resources.ApplyResources(this.mi_ms_add, "mi_ms_add");
            this.mi_ms_add.Click += new System.EventHandler(this.mi_ms_add_Click);
            // 
            // mi_ms_insert
            // 
            this.mi_ms_insert.Name = "mi_ms_insert";
            resources.ApplyResources(this.mi_ms_insert, "mi_ms_insert");
            this.mi_ms_insert.Click += new System.EventHandler(this.mi_ms_insert_Click);
            // 
            // mi_ms_delete
            // 
            this.mi_ms_delete.Name = "mi_ms_delete";
            resources.ApplyResources(this.mi_ms_delete, "mi_ms_delete");
            this.mi_ms_delete.Click += new System.EventHandler(this.mi_ms_delete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // mi_font_size_8
            // 
            this.mi_font_size_8.Name = "mi_font_size_8";
            resources.ApplyResources(this.mi_font_size_8, "mi_font_size_8");
            this.mi_font_size_8.Tag = "8";
            this.mi_font_size_8.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_9
            // 
            this.mi_font_size_9.Name = "mi_font_size_9";
            resources.ApplyResources(this.mi_font_size_9, "mi_font_size_9");
            this.mi_font_size_9.Tag = "9";
            this.mi_font_size_9.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_10
            // 
            this.mi_font_size_10.Name = "mi_font_size_10";
            resources.ApplyResources(this.mi_font_size_10, "mi_font_size_10");
            this.mi_font_size_10.Tag = "10";
            this.mi_font_size_10.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_11
            // 
            this.mi_font_size_11.Name = "mi_font_size_11";
            resources.ApplyResources(this.mi_font_size_11, "mi_font_size_11");
            this.mi_font_size_11.Tag = "11";
            this.mi_font_size_11.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_12
            // 
            this.mi_font_size_12.Name = "mi_font_size_12";
            resources.ApplyResources(this.mi_font_size_12, "mi_font_size_12");
            this.mi_font_size_12.Tag = "12";
            this.mi_font_size_12.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // tlpMain
            // 
            // The text cells are added before the number cell: of cells with equal fonts the
            // first wins MacroStringUtils.GetColumnNameMaximumHeightFont, and it must be a
            // RichTextBox for the one-line heights measured from it.
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.rtbPackageCount, 1, 0);
            this.tlpMain.Controls.Add(this.rtbTitle, 2, 0);
            this.tlpMain.Controls.Add(this.rtbOrigin, 3, 0);
            this.tlpMain.Controls.Add(this.rtbBrutto, 4, 0);
            this.tlpMain.Controls.Add(this.rtbDocuments, 5, 0);
            this.tlpMain.Controls.Add(this.tbIdx, 0, 0);
            this.tlpMain.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tlpMain.Name = "tlpMain";
            // 
            // rtbPackageCount
            // 
            this.rtbPackageCount.BackColor = System.Drawing.SystemColors.Info;
            this.rtbPackageCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbPackageCount.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.rtbPackageCount, "rtbPackageCount");
            this.rtbPackageCount.Name = "rtbPackageCount";
            this.rtbPackageCount.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtbPackageCount.Tag = "PackageCount";
            // 
            // rtbTitle
            // 
            this.rtbTitle.BackColor = System.Drawing.SystemColors.Info;
            this.rtbTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbTitle.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.rtbTitle, "rtbTitle");
            this.rtbTitle.Name = "rtbTitle";
            this.rtbTitle.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtbTitle.Tag = "Title";
            // 
            // rtbOrigin
            // 
            this.rtbOrigin.BackColor = System.Drawing.SystemColors.Info;
            this.rtbOrigin.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbOrigin.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.rtbOrigin, "rtbOrigin");
            this.rtbOrigin.Name = "rtbOrigin";
            this.rtbOrigin.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtbOrigin.Tag = "Origin";
            // 
            // rtbBrutto
            // 
            this.rtbBrutto.BackColor = System.Drawing.SystemColors.Info;
            this.rtbBrutto.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbBrutto.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.rtbBrutto, "rtbBrutto");
            this.rtbBrutto.Name = "rtbBrutto";
            this.rtbBrutto.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtbBrutto.Tag = "Brutto";
            // 
            // rtbDocuments
            // 
            this.rtbDocuments.BackColor = System.Drawing.SystemColors.Info;
            this.rtbDocuments.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbDocuments.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.rtbDocuments, "rtbDocuments");
            this.rtbDocuments.Name = "rtbDocuments";
            this.rtbDocuments.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtbDocuments.Tag = "Documents";
            // 
            // tbIdx
            // 
            this.tbIdx.BackColor = System.Drawing.SystemColors.Info;
            this.tbIdx.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbIdx, "tbIdx");
            this.tbIdx.Name = "tbIdx";
            this.tbIdx.ReadOnly = true;
            this.tbIdx.Tag = "Idx";
            // 
            // MacroString
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Controls.Add(this.tlpMain);
            this.MinimumSize = new System.Drawing.Size(0, 24);
            this.Name = "MacroString";
            this.cmsMacroString.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificateItem)).EndInit();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Конструкторы

        public MacroString()
        {
            // установим культуру, работаем с числами в формате Single
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();
        }

        public MacroString(Page owner, Certificate certificate)
            : this()
        {
            this.owner = owner;
            SetMacroString();
            SetupFonts(certificate);
        }

        #endregion

        private void SetCultureInfo(String culture)
        {
            CultureInfo ci = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        /// <summary>
        /// From mode 3 on (the sheet's Tag holds the editor's mode as a uint) the row is read-only.
        /// </summary>
        private void SetMacroString()
        {
            if (owner == null || !(owner.Tag is uint)) return;
            bool editable = (uint)owner.Tag < 3;
            foreach (Control ctrl in tlpMain.Controls)
            {
                if (ctrl is RichTextBox)
                    ((RichTextBox)ctrl).ReadOnly = !editable;
            }
            cmsMacroString.Enabled = editable;
        }

        /// <summary>
        /// Each grafa has its own font size on the certificate: 6 FSize6 … 11 FSize11.
        /// </summary>
        private void SetupFonts(Certificate certificate)
        {
            if (certificate == null) return;
            SetFontSize(tbIdx, certificate.FSize6);
            SetFontSize(rtbPackageCount, certificate.FSize7);
            SetFontSize(rtbTitle, certificate.FSize8);
            SetFontSize(rtbOrigin, certificate.FSize9);
            SetFontSize(rtbBrutto, certificate.FSize10);
            SetFontSize(rtbDocuments, certificate.FSize11);
        }

        private void SetFontSize(Control ctrl, string fontSize)
        {
            float size;
            // An empty or unreadable size falls back to 10 pt.
            if (!float.TryParse(fontSize, out size) || size <= 0)
                size = DEFAULT_FONT_SIZE;
            ctrl.Font = new Font(ctrl.Font.FontFamily, size);
        }

        #region Привязка к странице

        /// <summary>
        /// Gives the row the sheet's column widths (the grafa 6–11 header) and connects its events
        /// to the sheet.
        /// </summary>
        public void AttachMacroString(TableLayoutColumnStyleCollection columnStyles)
        {
            AttachMacroStringWithoutEvents(columnStyles);

            MacroStringMaximize += owner.OnMacroStringMaximize;
            MacroStringMinimize += owner.OnMacroStringMinimize;
            AfterMacroStringMaximize += owner.OnAfterMacroStringMaximize;
            AfterMacroStringMinimize += owner.OnAfterMacroStringMinimize;
            MacroStringFontChange += owner.OnMacroStringFontChange;
            AddMacroString += owner.OnAddMacroString;
            InsertMacroStringBefore += owner.OnInsertMacroStringBefore;
            DeleteGood += owner.OnDeleteGood;

            foreach (Control ctrl in tlpMain.Controls)
            {
                if (ctrl.GetType().Equals(typeof(RichTextBox)))
                {
                    ((RichTextBox)ctrl).ContentsResized += richTextBox_ContentsResized;
                    ctrl.MouseWheel += owner.OnRichTextBox_MouseWheel;
                }
            }
        }

        /// <summary>
        /// Only the column widths; no event of the row reaches the sheet.
        /// </summary>
        public void AttachMacroStringWithoutEvents(TableLayoutColumnStyleCollection columnStyles)
        {
            for (int i = 0; i < tlpMain.ColumnStyles.Count && i < columnStyles.Count; i++)
            {
                tlpMain.ColumnStyles[i].SizeType = columnStyles[i].SizeType;
                tlpMain.ColumnStyles[i].Width = columnStyles[i].Width;
            }
        }

        /// <summary>
        /// The row is the last of sheet pageNr, and the sheet's table is overflowPx taller than it
        /// may be: the text of every field beyond the row's height less overflowPx goes on to the
        /// next sheet.
        /// </summary>
        public void AfterInsertNewMarcoString(int pageNr, int overflowPx)
        {
            int availablePx = Height - overflowPx;

            foreach (Control ctrl in tlpMain.Controls)
            {
                if (ctrl.GetType().Equals(typeof(RichTextBox)) && ctrl.Tag != null)
                {
                    string transferText = GetTransferTextForMaximize((string)ctrl.Tag, availablePx);
                    owner.TransferOnNextPage(pageNr, (string)ctrl.Tag, transferText, (string)bsCertificateItem.DataSource);
                }
            }
        }

        #endregion

        #region Перенос текста

        private RichTextBox GetRichTextBox(string fieldName)
        {
            foreach (Control ctrl in tlpMain.Controls)
            {
                if (ctrl.GetType().Equals(typeof(RichTextBox)) && ctrl.Tag != null && ((string)ctrl.Tag).Equals(fieldName))
                    return (RichTextBox)ctrl;
            }
            return null;
        }

        /// <summary>
        /// How many whole lines of the box's font fit into heightPx.
        /// </summary>
        private int GetLinesForHeight(RichTextBox rtb, int heightPx)
        {
            int margin = MacroStringUtils.GetRichTextBoxHeightLines(rtb, 0);
            int lineHeight = MacroStringUtils.GetRichTextBoxHeightLines(rtb, 1) - margin;
            if (lineHeight <= 0) return 0;
            return Math.Max(0, (heightPx - margin) / lineHeight);
        }

        private int GetTextLinesCount(RichTextBox rtb)
        {
            return rtb.GetLineFromCharIndex(rtb.TextLength) + 1;
        }

        /// <summary>
        /// Sets the text of a cell and fits the row to it, without taking it for an edit.
        /// </summary>
        private void SetText(RichTextBox rtb, string text)
        {
            changing++;
            try
            {
                rtb.Text = text;
                MacroStringUtils.SetHeightMacroStringByTextBound(this);
            }
            finally
            {
                changing--;
            }
        }

        /// <summary>
        /// Keeps in field fieldName the whole lines that fit into availablePx and cuts off the
        /// rest, which it returns; null when all fits or the field is no RichTextBox.
        /// </summary>
        public string GetTransferTextForMaximize(string fieldName, int availablePx)
        {
            RichTextBox rtb = GetRichTextBox(fieldName);
            if (rtb == null || rtb.TextLength == 0) return null;

            int fitLines = GetLinesForHeight(rtb, availablePx);
            if (GetTextLinesCount(rtb) <= fitLines) return null;

            int idx = fitLines == 0 ? 0 : rtb.GetFirstCharIndexFromLine(fitLines);
            if (idx < 0) return null;

            string text = rtb.Text;
            SetText(rtb, text.Substring(0, idx));
            return text.Substring(idx);
        }

        /// <summary>
        /// Cuts from the start of field fieldName the whole lines that fit into availablePx and
        /// returns them; null when nothing fits or there is nothing to take.
        /// </summary>
        public string GetTransferText(string fieldName, int availablePx)
        {
            RichTextBox rtb = GetRichTextBox(fieldName);
            if (rtb == null || rtb.TextLength == 0) return null;

            int fitLines = GetLinesForHeight(rtb, availablePx);
            if (fitLines == 0) return null;

            string text = rtb.Text;
            int idx = GetTextLinesCount(rtb) <= fitLines ? text.Length : rtb.GetFirstCharIndexFromLine(fitLines);
            if (idx <= 0) return null;

            SetText(rtb, text.Substring(idx));
            return text.Substring(0, idx);
        }

        /// <summary>
        /// The leading part of field fieldName that fits into freePx, cut from the row; empty when
        /// nothing fits.
        /// </summary>
        public string GetTransferTextForMinimize(string fieldName, int freePx)
        {
            string text = GetTransferText(fieldName, freePx);
            return text == null ? string.Empty : text;
        }

        public void AddValueEnd(string fieldName, string text, int cursorPos)
        {
            RichTextBox rtb = GetRichTextBox(fieldName);
            if (rtb == null) return;

            SetText(rtb, rtb.Text + text);
            rtb.SelectionStart = Math.Min(Math.Max(cursorPos, 0), rtb.TextLength);
        }

        public void AddValueBegin(string fieldName, string text)
        {
            RichTextBox rtb = GetRichTextBox(fieldName);
            if (rtb == null) return;

            SetText(rtb, text + rtb.Text);
        }

        /// <summary>
        /// Height of lineCount lines of the RichTextBox whose Tag is fieldName; 0 if there is none.
        /// </summary>
        public int GetRichTextBoxHeightLines(string fieldName, int lineCount)
        {
            return MacroStringUtils.GetRichTextBoxHeightLines(this, fieldName, lineCount);
        }

        /// <summary>
        /// Height of the text of the RichTextBox whose Tag is fieldName; 0 if there is none.
        /// </summary>
        public int GetRichTextBoxHeight(string fieldName)
        {
            return MacroStringUtils.GetRichTextBoxHeight(this, fieldName);
        }

        /// <summary>
        /// An edit changed the height of a field's text. A field taller than what is left of the
        /// sheet's table below the rows above passes its overflow on (MacroStringMaximize); then
        /// the row takes the height of its tallest text and reports whether it grew or shrank.
        /// </summary>
        public void richTextBox_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            RichTextBox rtb = sender as RichTextBox;
            if (changing > 0 || rtb == null) return;

            string fieldName = (string)rtb.Tag;
            int oldHeight = Height;

            changing++;
            try
            {
                if (owner != null)
                {
                    int availablePx = owner.GetFreeSpaceForThisString(this);
                    if (MacroStringUtils.GetRichTextBoxHeight(rtb) > availablePx)
                    {
                        OnMacroStringMaximize(fieldName, availablePx);
                    }
                }
                MacroStringUtils.SetHeightMacroStringByTextBound(this);
            }
            finally
            {
                changing--;
            }

            if (Height > oldHeight)
            {
                OnAfterMacroStringMaximize(fieldName);
            }
            else if (Height < oldHeight)
            {
                OnMacroStringMinimize(fieldName, oldHeight - Height, rtb.SelectionStart);
                OnAfterMacroStringMinimize(fieldName);
            }
        }

        #endregion

        #region События

        /// <summary>
        /// Текст поля не помещается на странице
        /// </summary>
        public event MacroStringMaximizeEventHandler MacroStringMaximize;

        protected virtual void OnMacroStringMaximize(string fieldName, int availableSize)
        {
            if (MacroStringMaximize != null)
                MacroStringMaximize(this, new MacroStringEventArgs(fieldName, availableSize));
        }

        /// <summary>
        /// Текст поля уменьшился
        /// </summary>
        public event MacroStringMinimizeEventHandler MacroStringMinimize;

        protected virtual void OnMacroStringMinimize(string fieldName, int availableSize, int currentCursorPos)
        {
            if (MacroStringMinimize != null)
                MacroStringMinimize(this, new MacroStringMinimizeEventArgs(fieldName, availableSize, currentCursorPos));
        }

        /// <summary>
        /// Строка стала выше
        /// </summary>
        public event AfterMacroStringSizeChangeEventHandler AfterMacroStringMaximize;

        protected virtual void OnAfterMacroStringMaximize(string fieldName)
        {
            if (AfterMacroStringMaximize != null)
                AfterMacroStringMaximize(this, new AfterMacroStringSizeChangeEventArgs(fieldName));
        }

        /// <summary>
        /// Строка стала ниже
        /// </summary>
        public event AfterMacroStringSizeChangeEventHandler AfterMacroStringMinimize;

        protected virtual void OnAfterMacroStringMinimize(string fieldName)
        {
            if (AfterMacroStringMinimize != null)
                AfterMacroStringMinimize(this, new AfterMacroStringSizeChangeEventArgs(fieldName));
        }

        /// <summary>
        /// Изменен размер шрифта поля
        /// </summary>
        public event MacroStringFontChangeEventHandler MacroStringFontChange;

        protected virtual void OnMacroStringFontChange(float newFontSize, string fieldName)
        {
            if (MacroStringFontChange != null)
                MacroStringFontChange(this, new MacroStringFontChangeEventArgs(newFontSize, fieldName));
        }

        /// <summary>
        /// Добавление новой строки
        /// </summary>
        public event EventHandler AddMacroString;

        /// <summary>
        /// Вставка новой строки перед текущей
        /// </summary>
        public event EventHandler InsertMacroStringBefore;

        /// <summary>
        /// Удаление товара
        /// </summary>
        public event EventHandler DeleteGood;

        #endregion

        #region Контекстное меню

        /// <summary>
        /// Marks the font size of the cell the menu opens on.
        /// </summary>
        private void cmsMacroString_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Control source = ((ContextMenuStrip)sender).SourceControl;
            if (source == null) return;

            foreach (ToolStripItem item in ((ContextMenuStrip)sender).Items)
            {
                if (item is ToolStripMenuItem)
                    ((ToolStripMenuItem)item).Checked = item.Tag != null && float.Parse((string)item.Tag) == source.Font.Size;
            }
        }

        private void mi_ms_add_Click(object sender, EventArgs e)
        {
            if (AddMacroString != null)
                AddMacroString(this, new EventArgs());
        }

        private void mi_ms_insert_Click(object sender, EventArgs e)
        {
            if (InsertMacroStringBefore != null)
                InsertMacroStringBefore(this, new EventArgs());
        }

        private void mi_ms_delete_Click(object sender, EventArgs e)
        {
            if (DeleteGood != null)
                DeleteGood(this, new EventArgs());
        }

        /// <summary>
        /// The cell the menu was opened on takes the size; the sheet stores it for the cell's field.
        /// </summary>
        private void mi_font_size_Click(object sender, EventArgs e)
        {
            Control source = cmsMacroString.SourceControl;
            if (source == null || source.Tag == null) return;

            float newFontSize = float.Parse((string)((ToolStripMenuItem)sender).Tag);
            source.Font = new Font(source.Font.FontFamily, newFontSize);

            OnMacroStringFontChange(newFontSize, (string)source.Tag);
        }

        #endregion
    }
}
