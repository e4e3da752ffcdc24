/*
 * Shows one producer row of a certificate editor: a read-only index box and an editable rich-text
 * title, both bound to a Producer, with the title font bound to the certificate's FSize7 size
 * string. The owning FrmEditor supplies the edit mode, the font family and mouse-wheel handling,
 * and receives add, insert, delete and font-size requests through this control's events. The title
 * binding writes back only on validation, so every edit path (context menu, keyboard shortcuts,
 * WMI choice) calls WriteValue itself. Content resizes feed a height calculation that raises or
 * lowers the control's MinimumSize so the row fits its text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JalvaTor.ZalsaLio.models;
using JalvaTor.ZalsaLio.Forms.editor;
using JalvaTor.ZalsaLio.Forms.events;
using JalvaTor.ZalsaLio.Forms.reference;
using System.Globalization;
using System.Threading;

namespace JalvaTor.ZalsaLio.Forms.controls
{
    public partial class ProducerString : UserControl
    {
        /// <summary>
        /// Fallback size for both boxes when FSize7 is empty, unreadable or not positive, and for a
        /// font-size menu item without a Tag.
        /// </summary>
        const float DEFAULT_FONT_SIZE = 10f;
        /// <summary>
        /// Smallest row height in pixels; it equals the designer's MinimumSize height, and every
        /// height this class assigns to MinimumSize is at least this value.
        /// </summary>
        int DEFAULT_MIN_HEIGHT = 22;

        public ProducerString()
        {
            // Culture is set on the current thread before InitializeComponent so the resource
            // manager loads texts for it; float parsing and formatting of font sizes in this class
            // use the same culture.
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();
        }
        private void SetCultureInfo(string culture)
        {
            CultureInfo _Culture = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = _Culture;
            Thread.CurrentThread.CurrentUICulture = _Culture;
        }
        /// <summary>
        /// Order matters: owner is assigned before SetMacroString reads its Tag and before the font
        /// binding is added, whose formatting reads owner.Font.
        /// </summary>
        public ProducerString(FrmEditor owner, Producer item, Certificate certificate)
            : this()
        {
            this.owner = owner;
            SetMacroString();
            DataBinding(item, certificate);
            this.rtbTitle.MouseWheel += new MouseEventHandler(richTextBox_MouseWheel);
            // The four events are wired straight to the owner, so each row reports itself as
            // sender when its menu asks for a font change or a row add, delete or insert.
            ProducerItemFontChange += new ProducerItemFontChangeEventHandler(owner.OnProducerItemFontChange);
            AddProducerItemString += new AddProducerItemStringEventHandler(owner.OnAddProducerItemString);
            DeleteProducerItemString += new DeleteProducerItemStringEventHandler(owner.OnDeleteProducerItemString);
            InsertProducerItemString += new InsertProducerItemStringEventHandler(owner.OnInsertProducerItemString);
        }

        /// <summary>
        /// Binds the index and title to the Producer and the title font to the certificate, sizes
        /// the index box to match, and adds the WMI menu item at runtime.
        /// </summary>
        private void DataBinding(Producer item, Certificate certificate)
        {
            this.bsCertificate.DataSource = certificate;
            this.bsProducer.DataSource = item;
            //Наименование
            Binding nameFont = new Binding("Font", this.bsCertificate, "FSize7", false, DataSourceUpdateMode.OnPropertyChanged);
            nameFont.Format += new ConvertEventHandler(this.FontFormat);
            nameFont.Parse += new ConvertEventHandler(this.FontSizeParse);
            // The index is display-only: with Never, edits in the box are not pushed back, and
            // RefreshControl pulls new values.
            this.tbIdx.DataBindings.Add("Text", this.bsProducer, "Idx", false, DataSourceUpdateMode.Never);

            // The title reaches Producer.Title only when the control validates, which is why the
            // handlers below call WriteValue directly after changing text.
            this.rtbTitle.DataBindings.Add("Text", this.bsProducer, "Title", false, DataSourceUpdateMode.OnValidation);
            this.rtbTitle.DataBindings.Add(nameFont);

            float font_size;
            // The index box has no font binding, so its size is read once here with the same
            // fallback as FontFormat. Example: "12" gives 12; "" or "-1" gives 10.
            if (!float.TryParse((this.bsCertificate.DataSource as Certificate).FSize7, out font_size) || font_size <= 0)
                font_size = DEFAULT_FONT_SIZE;
            this.tbIdx.Font = new Font(this.tbIdx.Font.FontFamily, font_size);

            //WMI menu
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProducerString));
            // This item is built here rather than in the designer and inserted at index 0, above
            // the first separator; Opening decides whether it is visible.
            this.mi_choose_wmi = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_choose_wmi.Click += new System.EventHandler(this.mi_choose_wmi_Click);
            this.mi_choose_wmi.Name = "mi_choose";
            resources.ApplyResources(this.mi_choose_wmi, "mi_choose");

            this.cmsMacroString.Items.Insert(0, mi_choose_wmi);
        }
        /// <summary>
        /// The editor holding this row; it supplies the edit mode, the title's font family and
        /// mouse-wheel handling, and receives the row events.
        /// </summary>
        public FrmEditor owner;
        private System.Windows.Forms.ToolStripMenuItem mi_choose_wmi;

        /// <summary>
        /// Enables the title box and its whole context menu only when the owner's edit mode is
        /// ordered before CertificateDuplicate; with no owner or no Tag the designer defaults stay.
        /// </summary>
        private void SetMacroString()
        {
            if (owner == null)
                return;
            if (owner.Tag == null)
                return;

            this.rtbTitle.Enabled = ((uint)owner.Tag < (uint)FrmEditor.EditMode.CertificateDuplicate);
            this.cmsMacroString.Enabled = ((uint)owner.Tag < (uint)FrmEditor.EditMode.CertificateDuplicate);
        }


        /// <summary>
        /// Format side of the font binding: turns the FSize7 string into a Font in the owner's font
        /// family.
        /// </summary>
        private void FontFormat(object sender, ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(System.Drawing.Font))
                return;
            //converting from string to Font
            float size;
            if (!float.TryParse((string)cevent.Value, out size) || size <= 0)
            {
                // An empty, unreadable or non-positive stored size shows the title at the default
                // size of 10, as the index box does.
                cevent.Value = new Font(owner.Font.FontFamily, DEFAULT_FONT_SIZE);

                return;
            }

            cevent.Value = new Font(owner.Font.FontFamily, size);
        }
        /// <summary>
        /// Parse side: when the Font binding writes back, stores the font's size as a string in
        /// FSize7. Example: a 12-point font is stored as "12".
        /// </summary>
        private void FontSizeParse(object sender, ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(string))
                return;

            cevent.Value = ((System.Drawing.Font)cevent.Value).Size.ToString();
        }

        /// <summary>
        /// Prepares the menu each time it opens: commits pending title edits, checks the size item
        /// matching the source control's font, enables editing items by selection state and shows
        /// the WMI item only over the title box.
        /// </summary>
        private void cmsMacroString_Opening(object sender, CancelEventArgs e)
        {            
            // Validate pushes any typed title text through the OnValidation binding before menu
            // actions read or change it.
            this.Validate();
            float cm_font_size = ((sender as ContextMenuStrip).SourceControl).Font.Size;

            foreach (ToolStripItem item in (sender as ContextMenuStrip).Items)
            {
                if ((item is ToolStripSeparator))
                    continue;
                // Only font-size items carry a Tag, so all others, the WMI item included, end up
                // unchecked. Example: title font 12 checks only mi_font_size_12; a size of 10.5
                // matches none.
                if ((item.Tag != null) && (float.Parse((string)item.Tag) == cm_font_size))
                {
                    (item as ToolStripMenuItem).Checked = true;
                    continue;
                }
                (item as ToolStripMenuItem).Checked = false;
            }

            (sender as ContextMenuStrip).SourceControl.Focus();
            Control ctrl = (sender as ContextMenuStrip).SourceControl;
            if (ctrl != null && ctrl is TextBoxBase)
            {
                // Cut, copy and delete are found by Name and enabled only when text is selected.
                if ((ctrl as TextBoxBase).SelectedText.Length == 0)
                {
                    cmsMacroString.Items["cutToolStripMenuItem"].Enabled = false;
                    cmsMacroString.Items["copyToolStripMenuItem"].Enabled = false;
                    cmsMacroString.Items["deleteToolStripMenuItem"].Enabled = false;
                }
                else
                {
                    cmsMacroString.Items["cutToolStripMenuItem"].Enabled = true;
                    cmsMacroString.Items["copyToolStripMenuItem"].Enabled = true;
                    cmsMacroString.Items["deleteToolStripMenuItem"].Enabled = true;
                }
            }

            if ((sender as ContextMenuStrip).SourceControl.Equals(rtbTitle))
                mi_choose_wmi.Visible = true;
            else
                mi_choose_wmi.Visible = false;
        }

        /// <summary>
        /// Pushes both box texts to the Producer now instead of waiting for validation.
        /// </summary>
        internal void SaveChanges()
        {

            this.tbIdx.DataBindings["Text"].WriteValue();
            this.rtbTitle.DataBindings["Text"].WriteValue();
        }

        /// <summary>
        /// Saves the current text first so the choice is appended to the stored title; the dialog
        /// is modal, OnChooseWmi runs from its ChooseModel event, and the dialog is disposed after
        /// it closes.
        /// </summary>
        private void mi_choose_wmi_Click(object sender, EventArgs e)
        {
            SaveChanges();

            FrmWmiList frmwmilist = new FrmWmiList(1) { Owner = owner };
            frmwmilist.ChooseModel += new FrmWmiList.ChooseModelEventHandler(OnChooseWmi);
            frmwmilist.ShowDialog();
            frmwmilist.Dispose();

        }
        /// <summary>
        /// Appends the chosen entry, separated by a space when the title already has text, then
        /// stores the title and copies the entry's code to Producer.Wmi. Example: title "X" and
        /// entry Title "A", Address "B", Code "C1" give "X A; B код WMI – «C1»;"; a null or empty
        /// Code drops the WMI part and is still copied to Wmi.
        /// </summary>
        private void OnChooseWmi(object sender, ChooseEventArgs<Wmicod> e)
        {
            rtbTitle.AppendText((string.IsNullOrEmpty(rtbTitle.Text) ? "" : " ")
                + e.ChoosenModel.Title + "; " + e.ChoosenModel.Address
                + (string.IsNullOrEmpty(e.ChoosenModel.Code) ? "" : " код WMI – «" + e.ChoosenModel.Code + "»;")
                );
            rtbTitle.DataBindings["Text"].WriteValue();
            Producer item = this.bsProducer.DataSource as Producer;
            item.Wmi = e.ChoosenModel.Code;
        }

        /// <summary>
        /// Keeps MinimumSize in line with the title's content height: heights at or below 22
        /// recompute the size through MinimizeCtrl, taller content grows the row at once, and
        /// shorter content shrinks it only when the gap is at least one text line minus one pixel;
        /// empty text skips both of the latter.
        /// </summary>
        public void richTextBox_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            Control ctrl = sender as Control;
            if (e.NewRectangle.Height <= DEFAULT_MIN_HEIGHT)
            {
                MinimizeCtrl(DEFAULT_MIN_HEIGHT, (sender as RichTextBox));
            }
            else if ((e.NewRectangle.Height != this.Height) && !string.IsNullOrEmpty((sender as RichTextBox).Text))
            {
                if (e.NewRectangle.Height > this.Height)
                {
                    MaximizeCtrl(e.NewRectangle.Height, (sender as RichTextBox));
                    return;
                }

                if (e.NewRectangle.Height < this.Height)
                {
                    // Example: line height 18, control height 60; content 40 leaves a gap of 20,
                    // at least 17, and shrinks; content 50 leaves 10 and keeps the height.
                    if (GetRichTextBoxHeightLines(ctrl.Name, 1) - 1 <= (this.Height - e.NewRectangle.Height))
                        MinimizeCtrl(e.NewRectangle.Height,(sender as RichTextBox));
                }
            }
        }


        /// <summary>
        /// Raising MinimumSize grows the row; the designer's MaximumSize has height 0, which sets
        /// no upper limit on height.
        /// </summary>
        private void MaximizeCtrl(int newSize, RichTextBox sender)
        {
            this.MinimumSize = new System.Drawing.Size(0, newSize);
        }

        /// <summary>
        /// Sets MinimumSize to the largest of newSize, the height MacroStringUtils reports for the
        /// title box, and 22; does nothing when no rich text box is found in the layout.
        /// </summary>
        private void MinimizeCtrl(int newSize, RichTextBox sender)
        {
            string newName = GetColumnNameMaximumHeightFont();

            if (string.IsNullOrEmpty(newName))
                return;

            int min_h = Math.Max(MacroStringUtils.GetRichTextBoxHeight(this.rtbTitle), newSize);

            this.MinimumSize = new System.Drawing.Size(0, Math.Max(min_h, DEFAULT_MIN_HEIGHT));
        }

        /// <summary>
        /// Returns the name of the rich text box in tlpMain with the largest font, or an empty
        /// string when there is none. The running maximum is truncated to an int, so a later box at
        /// 10.2 replaces an earlier one at 10.5.
        /// </summary>
        public string GetColumnNameMaximumHeightFont()
        {
            string strName = string.Empty;
            int maxFontSize = 0;

            foreach (Control ctrl in tlpMain.Controls)
            {
                if ((ctrl is RichTextBox) && (ctrl.Font.Size > maxFontSize))
                {
                    maxFontSize = (int)ctrl.Font.Size;
                    strName = ctrl.Name;
                }
            }
            return strName;
        }
        /// <summary>
        /// Looks up a rich text box in tlpMain by Name; returns 0 when none matches.
        /// </summary>
        public int GetRichTextBoxHeightLines(string fieldName, int line_count)
        {
            foreach (Control ctrl in tlpMain.Controls)
                if (ctrl.Name.Equals(fieldName) && (ctrl is RichTextBox))
                    return GetRichTextBoxHeightLines((RichTextBox)ctrl, line_count);
            return 0;
        }
        /// <summary>
        /// Height of line_count lines: the measured height of one space in the box's font times
        /// line_count, plus the border thickness (outer height minus client height). Example: 17 px
        /// per line, 2 lines, no border give 34.
        /// </summary>
        public int GetRichTextBoxHeightLines(RichTextBox ctrl, int line_count)
        {
            Font font = ctrl.Font;
            int nBorderHeight = ctrl.Bounds.Height - ctrl.ClientSize.Height;

            float textHeight = TextRenderer.MeasureText(" ", font).Height * line_count + nBorderHeight;
            return (int)textHeight;
        }

        /// <summary>
        /// Wheel scrolling over the title is handed to the owner; the handler is attached only in
        /// the constructor that takes an owner.
        /// </summary>
        public void richTextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            this.owner.OnRichTextBox_MouseWheel(sender, e);
        }

        /// <summary>
        /// The size comes from the item's Tag, "8" to "14"; it is applied here first, then
        /// ProducerItemFontChange tells the owner.
        /// </summary>
        private void mi_font_size_Click(object sender, EventArgs e)
        {
            float cm_font_size = ((ToolStripMenuItem)sender).Tag == null ? DEFAULT_FONT_SIZE : float.Parse((string)((ToolStripMenuItem)sender).Tag);

            this.FontChange(cm_font_size);
            this.OnProducerItemFontChange(cm_font_size);
        }

        /// <summary>
        /// Sets both boxes to the new size in their current font families, writes the title font
        /// back to FSize7 through FontSizeParse, then recalculates the height.
        /// </summary>
        public void FontChange(float newFontSize)
        {
            this.tbIdx.Font = new Font(this.tbIdx.Font.FontFamily, newFontSize);
            
            this.rtbTitle.Font = new Font(this.rtbTitle.Font.FontFamily, newFontSize);
            this.rtbTitle.DataBindings["Font"].WriteValue();
            // The empty rectangle has height 0, so the resize handler takes its first branch and
            // recomputes the minimum height from the newly sized title.
            this.richTextBox_ContentsResized(rtbTitle, new ContentsResizedEventArgs(new Rectangle()));
        }

        public event ProducerItemFontChangeEventHandler ProducerItemFontChange;
        /// <summary>
        /// Raises the event with the new size and an empty string as the second argument.
        /// </summary>
        protected virtual void OnProducerItemFontChange(float newFontSize)
        {
            if (ProducerItemFontChange != null)
                ProducerItemFontChange(this, new MacroStringFontChangeEventArgs(newFontSize, ""));
        }

        public delegate void ProducerItemFontChangeEventHandler(object sender, MacroStringFontChangeEventArgs e);
        /// <summary>
        /// Re-reads Idx into the index box, whose binding never writes and does not refresh here by
        /// itself.
        /// </summary>
        public void RefreshControl()
        {
            this.tbIdx.DataBindings["Text"].ReadValue();
        }

        /// <summary>
        /// Each menu handler finds the box the menu was opened over through the menu's
        /// SourceControl; cut text is written back to the binding at once.
        /// </summary>
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Control oCtrl = (((sender as System.Windows.Forms.ToolStripMenuItem)
                .Owner) as System.Windows.Forms.ContextMenuStrip).SourceControl;
            if (oCtrl is TextBoxBase)
            {
                (oCtrl as TextBoxBase).Cut();
                (oCtrl as TextBoxBase).DataBindings["Text"].WriteValue();
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Control oCtrl = (((sender as System.Windows.Forms.ToolStripMenuItem)
                .Owner) as System.Windows.Forms.ContextMenuStrip).SourceControl;
            if (oCtrl is TextBoxBase)
            {
                (oCtrl as TextBoxBase).Copy();
            }
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs only when the clipboard holds text; a rich text box receives it as Unicode
            // plain text so no formatting comes in, and the result is written back.
            if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
            {
                Control oCtrl = (((sender as System.Windows.Forms.ToolStripMenuItem)
                    .Owner) as System.Windows.Forms.ContextMenuStrip).SourceControl;
                if (oCtrl is TextBoxBase)
                {
                    if (oCtrl is RichTextBox)
                    {
                        (oCtrl as RichTextBox).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                    }
                    else
                    {
                        (oCtrl as TextBoxBase).Paste();
                    }
                    (oCtrl as TextBoxBase).DataBindings["Text"].WriteValue();
                }
            }
        }

        /// <summary>
        /// Removes the selection by rebuilding Text, then puts the caret back at the selection
        /// start. Example: "abcdef" with 3 characters selected from 2 gives "abf" and caret 2.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Control oCtrl = (((sender as System.Windows.Forms.ToolStripMenuItem)
                .Owner) as System.Windows.Forms.ContextMenuStrip).SourceControl;
            if (oCtrl is TextBoxBase)
            {
                TextBoxBase txtCtrl = (oCtrl as TextBoxBase);
                int index = txtCtrl.SelectionStart;
                int length = txtCtrl.SelectionLength;
                txtCtrl.Text = txtCtrl.Text.Remove(index, length);
                txtCtrl.SelectionStart = index;
                txtCtrl.DataBindings["Text"].WriteValue();
            }
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Control oCtrl = (((sender as System.Windows.Forms.ToolStripMenuItem)
                .Owner) as System.Windows.Forms.ContextMenuStrip).SourceControl;
            if (oCtrl is TextBoxBase)
            {
                (oCtrl as TextBoxBase).SelectAll();
            }
        }

        /// <summary>
        /// The three row events carry no data: the sender identifies the row, and the owner does
        /// the adding, deleting or inserting.
        /// </summary>
        public event AddProducerItemStringEventHandler AddProducerItemString;
        protected virtual void OnAddProducerItemString()
        {
            if (AddProducerItemString != null)
                AddProducerItemString(this, new EventArgs());
        }
        private void mi_ms_add_Click(object sender, EventArgs e)
        {
            OnAddProducerItemString();
        }

        public event DeleteProducerItemStringEventHandler DeleteProducerItemString;
        protected virtual void OnDeleteProducerItemString()
        {
            if (DeleteProducerItemString != null)
                DeleteProducerItemString(this, new EventArgs());
        }
        private void mi_ms_delete_Click(object sender, EventArgs e)
        {
            OnDeleteProducerItemString();
        }
        public event InsertProducerItemStringEventHandler InsertProducerItemString;
        protected virtual void OnInsertProducerItemString()
        {
            if (InsertProducerItemString != null)
                InsertProducerItemString(this, new EventArgs());
        }
        private void mi_ms_insert_Click(object sender, EventArgs e)
        {
            OnInsertProducerItemString();
        }

        /// <summary>
        /// Takes over paste, select-all, cut and copy so each text change is written back at once;
        /// modifiers are compared exactly, so Ctrl+Shift+V is not caught, and each matched key is
        /// marked handled even when nothing was done.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {

            //обработка вставки
            if (((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.V))
                || ((e.Modifiers == Keys.Shift) && (e.KeyCode == Keys.Insert)))
            {
                if (sender is TextBoxBase)
                {
                    // Example: 10 characters with the caret at 4; pasting 5 characters gives
                    // length 15 and moves the caret to 4 + 15 − 10 = 9, just after the pasted
                    // text.
                    if (sender is RichTextBox)
                    {
                        // Первоначальноая длина текста
                        int textLength = (sender as TextBoxBase).TextLength;
                        // Запоминаем начало выделения, до второго курсора или начало вставки
                        int selectionStart = (sender as TextBoxBase).SelectionStart;
                        // Вставка
                        (sender as RichTextBox).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                        (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                        // Длина текста после вставки
                        int textNewLength = (sender as TextBoxBase).TextLength;
                        // Курсор после вставки
                        // = первоначальное начало выделения + длина после вставки - ддина до вставки
                        int newCarriage = selectionStart + textNewLength - textLength;
                        (sender as TextBoxBase).SelectionStart = newCarriage < 0 ? 0 : newCarriage;
                    }
                    else
                    {
                        (sender as TextBoxBase).Paste();
                        (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                    }
                }
                e.Handled = true;
            }

            //обработка ctrl+a
            if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.A))
            {
                if (sender is TextBoxBase)
                {
                    (sender as TextBoxBase).SelectAll();
                }
                e.Handled = true;
            }


            //обработка вырезания
            if (((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.X)) 
                || ((e.Modifiers == Keys.Shift) && (e.KeyCode == Keys.Delete)))
            {
                // Cut needs a selection; the caret is returned to where the selection began after
                // the text is written back.
                if ((sender is TextBoxBase) && (sender as TextBoxBase).SelectedText.Length > 0)
                {
                    int index = (sender as TextBoxBase).SelectionStart;
                    (sender as TextBoxBase).Cut();
                    (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                    (sender as TextBoxBase).SelectionStart = index;
                }
                e.Handled = true;
            }

            //обработка копирования
            if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.C))
            {
                if ((sender is TextBoxBase) && (sender as TextBoxBase).SelectedText.Length > 0)
                {
                    (sender as TextBoxBase).Copy();
                }
                e.Handled = true;
            }

        }


        /// <summary>
        /// True only for a null or empty title; spaces count as content.
        /// </summary>
        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(this.rtbTitle.Text);
        }

  

        /// <summary>
        /// Same text format as OnChooseWmi, but replaces the whole title instead of appending, then
        /// stores the title and copies the entry's code to Producer.Wmi.
        /// </summary>
        internal void SetProducer(Wmicod wmicod)
        {
            rtbTitle.Text = wmicod.Title + "; " + wmicod.Address
                + (string.IsNullOrEmpty(wmicod.Code) ? "" : " код WMI – «" + wmicod.Code + "»;"); 
            rtbTitle.DataBindings["Text"].WriteValue();
            Producer item = this.bsProducer.DataSource as Producer;
            item.Wmi = wmicod.Code;
        }

        public delegate void AddProducerItemStringEventHandler(object sender, EventArgs e);
        public delegate void DeleteProducerItemStringEventHandler(object sender, EventArgs e);
        public delegate void InsertProducerItemStringEventHandler(object sender, EventArgs e);
    }
}
