/*
 * A WinForms row control that shows one certificate line item: a read-only number, a multi-line
 * title, a quantity, a code and a WMI code, bound through two BindingSources to a CertificateItem
 * and its parent Certificate. The constructor that takes the editor form binds the fields, enables
 * or disables them by the form's mode, and subscribes the form to the row's add, insert, delete,
 * font-change and WMI-choice events, all raised from one shared context menu. The title's font
 * size is bound to the certificate's FSize6 string, and the row's minimum height follows the
 * title's content height. Chooser dialogs opened from the menu put the picked values into the
 * fields and write them to the data source at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JalvaTor.Framework.exception;
using JalvaTor.ZalsaLio.command;
using JalvaTor.ZalsaLio.Forms.editor;
using JalvaTor.ZalsaLio.Forms.events;
using JalvaTor.ZalsaLio.Forms.messages;
using JalvaTor.ZalsaLio.Forms.reference;
using JalvaTor.ZalsaLio.models;
using JalvaTor.ZalsaLio.util.exception;

namespace JalvaTor.ZalsaLio.Forms.controls
{
    /// <summary>
    /// One row of the certificate item list. The designer fixes its width at 770 with a minimum
    /// height of 44; the resize handlers later raise or lower only the minimum height, so the row
    /// grows with the title's text.
    /// </summary>
    public class CertificateItemString : UserControl
    {
        // Доступные события

        /// <summary>
        /// Делегат для события добавления новой строки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void AddCertificateItemStringEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Делегат для события удаления строки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void DeleteCertificateItemStringEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Делегат для события вставки новой строки на место текущей
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void InsertCertificateItemStringEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Делегат изменения размера шрифта
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void CertificateItemFontChangeEventHandler(object sender, MacroStringFontChangeEventArgs e);
    
        /// <summary>
        /// Делегат выбора модели для макроподановки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ChooseWmiCertificateItemEventHandler(object sender, ChooseEventArgs<Wmicod> e);

        /// <summary>
        /// Fallback size in points, used when FSize6 cannot be parsed or is not positive, and when
        /// a font menu item has no Tag.
        /// </summary>
        private const float DEFAULT_FONT_SIZE = 10f;
        /// <summary>
        /// Floor for the row height. The constructor overwrites it with MinimumSize.Height after
        /// the designer code has run, so the designer value is the one that counts.
        /// </summary>
        private readonly int DEFAULT_MIN_HEIGHT = 44;//новая высота контрола

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip cmsMacroString;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_11;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_12;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_8;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_9;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_10;
        private System.Windows.Forms.BindingSource bsCertificate;
        private System.Windows.Forms.ToolStripMenuItem mi_ms_add;
        private System.Windows.Forms.ToolStripMenuItem mi_ms_insert;
        private System.Windows.Forms.ToolStripMenuItem mi_ms_delete;
        /// <summary>
        /// Holds the CertificateItem this row edits. ValidateString reads the item back from its
        /// DataSource.
        /// </summary>
        public System.Windows.Forms.BindingSource bsCertificateItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private ErrorProvider m_ErrorProvider;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private PromptedTextBox tbIdx;
        private System.Windows.Forms.RichTextBox rtbTitle;
        private PromptedTextBox tbCode;
        private PromptedTextBox tbWmi;
        private PromptedTextBox tbQuantity;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_13;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_14;
        /// <summary>
        /// The editor form hosting the row. It supplies the font family for the bound title font,
        /// the edit mode through its Tag, the owner of the chooser dialogs and the mouse-wheel
        /// handler.
        /// </summary>
        public FrmEditor owner;
        /// <summary>
        /// The four macro items below are created in SetupControls, not in InitializeComponent, so
        /// they stay null until SetupControls has run. The menu's Opening handler sets their
        /// Visible property.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mi_choose_good;
        private System.Windows.Forms.ToolStripMenuItem mi_choose_wmi;
        private System.Windows.Forms.ToolStripMenuItem mi_choose_code;
        private System.Windows.Forms.ToolStripMenuItem mi_add_good;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">true, если управляемые ресурсы должны быть удалены</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the context menu, both binding sources
            // and the error provider.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// The context menu is shared by the title, quantity, code and WMI fields. The number field
        /// has no menu and its shortcuts are disabled. Only the title gets the clipboard key
        /// handler and the ContentsResized handler, and only the code field gets the clearing key
        /// handler. Each font item carries its size as a string in Tag, which the click and Opening
        /// handlers parse. The title spans two table rows, and the code and WMI fields are stacked
        /// in column 3.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CertificateItemString));
            this.cmsMacroString = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_ms_add = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_ms_insert = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_ms_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_font_size_8 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_9 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_10 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_11 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_12 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_13 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_14 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bsCertificate = new System.Windows.Forms.BindingSource(this.components);
            this.bsCertificateItem = new System.Windows.Forms.BindingSource(this.components);
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tbCode = new PromptedTextBox();
            this.tbWmi = new PromptedTextBox();
            this.tbQuantity = new PromptedTextBox();
            this.tbIdx = new PromptedTextBox();
            this.rtbTitle = new System.Windows.Forms.RichTextBox();
            this.m_ErrorProvider = new ErrorProvider(this.components);
            this.cmsMacroString.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificateItem)).BeginInit();
            this.tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // cmsMacroString
            // 
            this.cmsMacroString.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator3,
            this.mi_ms_add,
            this.mi_ms_insert,
            this.mi_ms_delete,
            this.toolStripSeparator2,
            this.mi_font_size_8,
            this.mi_font_size_9,
            this.mi_font_size_10,
            this.mi_font_size_11,
            this.mi_font_size_12,
            this.mi_font_size_13,
            this.mi_font_size_14,
            this.toolStripSeparator1,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.selectAllToolStripMenuItem});
            this.cmsMacroString.Name = "contextMenuStrip1";
            resources.ApplyResources(this.cmsMacroString, "cmsMacroString");
            this.cmsMacroString.Opening += new System.ComponentModel.CancelEventHandler(this.cmsMacroString_Opening);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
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
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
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
            // mi_font_size_13
            // 
            this.mi_font_size_13.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mi_font_size_13.Name = "mi_font_size_13";
            resources.ApplyResources(this.mi_font_size_13, "mi_font_size_13");
            this.mi_font_size_13.Tag = "13";
            this.mi_font_size_13.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_14
            // 
            this.mi_font_size_14.Name = "mi_font_size_14";
            resources.ApplyResources(this.mi_font_size_14, "mi_font_size_14");
            this.mi_font_size_14.Tag = "14";
            this.mi_font_size_14.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            resources.ApplyResources(this.selectAllToolStripMenuItem, "selectAllToolStripMenuItem");
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.tbCode, 3, 0);
            this.tlpMain.Controls.Add(this.tbWmi, 3, 1);
            this.tlpMain.Controls.Add(this.tbQuantity, 2, 0);
            this.tlpMain.Controls.Add(this.tbIdx, 0, 0);
            this.tlpMain.Controls.Add(this.rtbTitle, 1, 0);
            this.tlpMain.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tlpMain.Name = "tlpMain";
            // 
            // tbCode
            // 
            this.tbCode.BackColor = System.Drawing.SystemColors.Info;
            this.tbCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCode.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.tbCode, "tbCode");
            this.tbCode.FocusSelect = true;
            this.tbCode.Name = "tbCode";
            this.tbCode.PromptFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbCode.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.tbCode.PromptText = "Код ОК-034";
            this.tbCode.ReadOnly = true;
            this.tbCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbCode_KeyDown);
            // 
            // tbWmi
            // 
            this.tbWmi.BackColor = System.Drawing.SystemColors.Info;
            this.tbWmi.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbWmi.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.tbWmi, "tbWmi");
            this.tbWmi.FocusSelect = true;
            this.tbWmi.Name = "tbWmi";
            this.tbWmi.PromptFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbWmi.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.tbWmi.PromptText = "Код WMI";
            // 
            // tbQuantity
            // 
            this.tbQuantity.BackColor = System.Drawing.SystemColors.Info;
            this.tbQuantity.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbQuantity.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.tbQuantity, "tbQuantity");
            this.tbQuantity.FocusSelect = true;
            this.tbQuantity.Name = "tbQuantity";
            this.tbQuantity.PromptFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbQuantity.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.tbQuantity.PromptText = "Количество";
            // 
            // tbIdx
            // 
            this.tbIdx.BackColor = System.Drawing.SystemColors.Info;
            this.tbIdx.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbIdx, "tbIdx");
            this.tbIdx.FocusSelect = true;
            this.tbIdx.Name = "tbIdx";
            this.tbIdx.PromptFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbIdx.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.tbIdx.PromptText = "№";
            this.tbIdx.ReadOnly = true;
            this.tbIdx.ShortcutsEnabled = false;
            // 
            // rtbTitle
            // 
            this.rtbTitle.BackColor = System.Drawing.SystemColors.Info;
            this.rtbTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbTitle.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.rtbTitle, "rtbTitle");
            this.rtbTitle.Name = "rtbTitle";
            this.tlpMain.SetRowSpan(this.rtbTitle, 2);
            this.rtbTitle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.rtbTitle.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(this.richTextBox_ContentsResized);
            // 
            // m_ErrorProvider
            // 
            this.m_ErrorProvider.ContainerControl = this;
            // 
            // CertificateItemString
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tlpMain);
            this.MaximumSize = new System.Drawing.Size(770, 0);
            this.MinimumSize = new System.Drawing.Size(770, 44);
            this.Name = "CertificateItemString";
            this.cmsMacroString.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificateItem)).EndInit();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Конструкторы

        /// <summary>
        /// The culture is set before InitializeComponent, so every later number parse and format on
        /// this thread uses it. This includes the FSize6 parse and FontSizeParse. It changes the
        /// culture of the whole thread, not only of this control.
        /// </summary>
        public CertificateItemString()
        {
            // установим культуру, работаем с числами в формате Singl
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();

            // Takes the minimum height that the designer code applied, which makes it the floor
            // for MinimizeCtrl.
            DEFAULT_MIN_HEIGHT = MinimumSize.Height;
        }

        /// <summary>
        /// Binds the item and certificate but applies no edit mode and subscribes no event
        /// handlers. Rows built this way raise their events to nobody.
        /// </summary>
        public CertificateItemString(CertificateItem item, Certificate certificate)
            : this()
        {
            SetupControls(item, certificate);
        }

        /// <summary>
        /// The main constructor used by the editor form. Each row it builds subscribes the same
        /// owner handlers, and the owner receives the row itself as sender.
        /// </summary>
        public CertificateItemString(FrmEditor owner, CertificateItem item, Certificate certificate)
            : this()
        {
            this.owner = owner;
            // The Font binding's format reads owner.Font as soon as it is added (Mono pushes at
            // once), so the controls are set up after owner is assigned, as ProducerString does.
            SetupControls(item, certificate);
            // Runs after owner is assigned because it reads owner.Tag.
            SetMacroString();
            // The owner decides where to add, insert or delete rows and how to spread a font
            // change. The row only raises these requests.
            AddCertificateItemString += owner.OnAddCertificateItemString;
            InsertCertificateItemString += owner.OnInsertCertificateItemString;
            CertificateItemFontChange += owner.OnCertificateItemFontChange;
            DeleteCertificateItemString += owner.OnDeleteCertificateItemString;
            // The title's wheel events go to the owner, so scrolling over the title scrolls the
            // editor.
            this.rtbTitle.MouseWheel += this.richTextBox_MouseWheel;
            ChooseWmiCertificateItem += owner.OnChooseWmiCertificateItem;
        }

        #endregion

        /// <summary>
        /// Установить текущую культуру
        /// для парсинга чисел в форматах различных культур
        /// </summary>
        /// <param name="culture">Культура</param>
        private void SetCultureInfo(String culture)
        {
            // An unknown culture name makes the CultureInfo constructor throw, and the control is
            // then not created.
            var ci = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        private void SetMacroString()
        {
            // With no owner or no mode in Tag, every field keeps its designer state and stays
            // enabled.
            if (owner == null) return;
            if (owner.Tag == null) return;
            // Modes numerically below CertificateDuplicate allow editing. CertificateDuplicate and
            // any higher mode disable the editable fields. Disabling the menu also removes the
            // add, insert, delete, font and clipboard actions. The number field is not touched
            // because it is already read-only.
            tbQuantity.Enabled = (uint)owner.Tag < (uint)FrmEditor.EditMode.CertificateDuplicate;
            tbCode.Enabled = (uint)owner.Tag < (uint)FrmEditor.EditMode.CertificateDuplicate;
            rtbTitle.Enabled = (uint)owner.Tag < (uint)FrmEditor.EditMode.CertificateDuplicate;
            cmsMacroString.Enabled = (uint)owner.Tag < (uint)FrmEditor.EditMode.CertificateDuplicate;
            tbWmi.Enabled = (uint)owner.Tag < (uint)FrmEditor.EditMode.CertificateDuplicate;
        }

        /// <summary>
        /// Format handler of the title's Font binding, data to control. The FSize6 string becomes a
        /// Font. For example, "12" gives 12 pt and "0" or "" gives 10 pt.
        /// </summary>
        private void FontFormat(object sender, ConvertEventArgs cevent)
        {
            // The method converts only to Font.
            if (cevent.DesiredType != typeof(Font)) return;

            // An empty, unreadable or non-positive size falls back to 10 pt. The font family comes
            // from the owner form's font, not from the row.
            float size;
            if (!float.TryParse((string)cevent.Value, out size) || size <= 0)
                cevent.Value = new Font(owner.Font.FontFamily, DEFAULT_FONT_SIZE);
            else
                cevent.Value = new Font(owner.Font.FontFamily, size);
        }

        /// <summary>
        /// Parse handler, control to data. The font size is written back as text in the thread
        /// culture, so 10.5 becomes "10,5" under a culture that uses a decimal comma. FSize6 is
        /// later parsed with that same culture.
        /// </summary>
        private void FontSizeParse(object sender, ConvertEventArgs cevent)
        {
            // The method converts only to String.
            if (cevent.DesiredType != typeof(string)) return;

            cevent.Value = ((Font)cevent.Value).Size.ToString();
        }

        /// <summary>
        /// Meant to run once per control. A second call would bind the same properties again, which
        /// makes the bindings collection throw, and would also insert the macro menu items a second
        /// time.
        /// </summary>
        public void SetupControls(CertificateItem item, Certificate certificate)
        {
            // The certificate source feeds only the title's font size. The item source feeds all
            // text fields.
            bsCertificate.DataSource = certificate;
            bsCertificateItem.DataSource = item;

            // Привязка текстовых полей к источнику данных
            Binding fontBinding = new Binding("Font", bsCertificate, "FSize6", false, DataSourceUpdateMode.OnPropertyChanged);
            // Both handlers are attached before the binding is added, because adding it pushes a
            // value at once.
            fontBinding.Format += FontFormat;
            fontBinding.Parse += FontSizeParse;

            // The number is never written from the control. RefreshControl rereads it when the
            // item changes.
            tbIdx.DataBindings.Add("Text", bsCertificateItem, "Idx", false, DataSourceUpdateMode.Never);
            tbQuantity.DataBindings.Add("Text", bsCertificateItem, "Quantity", false, DataSourceUpdateMode.OnPropertyChanged);
            // The title is written only on validation, that is when focus leaves or Validate runs.
            // This is why the menu and paste handlers call WriteValue on it themselves.
            rtbTitle.DataBindings.Add("Text", bsCertificateItem, "Title", false, DataSourceUpdateMode.OnValidation);
            // Only the title's font is bound. The other fields get their size set by hand below
            // and again in FontChange.
            rtbTitle.DataBindings.Add(fontBinding);
            tbCode.DataBindings.Add("Text", bsCertificateItem, "Code", false, DataSourceUpdateMode.OnPropertyChanged);
            tbWmi.DataBindings.Add("Text", bsCertificateItem, "Wmi", false, DataSourceUpdateMode.OnPropertyChanged);

            // The four text boxes get the same size the binding gives the title, so all columns
            // start at one size.
            Single fSize;
            // FSize6 is parsed with the thread culture set in the constructor. An empty, unparsable
            // or non-positive size (e.g. a stored NULL) falls back to 10, as ProducerString does.
            if (!Single.TryParse((bsCertificate.DataSource as Certificate).FSize6, out fSize) || fSize <= 0)
                fSize = DEFAULT_FONT_SIZE;
            tbIdx.Font = new Font(tbIdx.Font.FontFamily, fSize);
            tbCode.Font = new Font(tbCode.Font.FontFamily, fSize);
            tbQuantity.Font = new Font(tbQuantity.Font.FontFamily, fSize);
            tbWmi.Font = new Font(tbWmi.Font.FontFamily, fSize);

            // The three choose items share the name and resource key "mi_choose", so they show the
            // same text. The Opening handler tells them apart by making only one of them visible.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CertificateItemString));
            this.mi_choose_good = new ToolStripMenuItem();
            this.mi_choose_good.Click += this.mi_choose_good_Click;
            this.mi_choose_good.Name = "mi_choose";
            resources.ApplyResources(mi_choose_good, "mi_choose");

            this.mi_choose_wmi = new ToolStripMenuItem();
            this.mi_choose_wmi.Click += this.mi_choose_wmi_Click;
            this.mi_choose_wmi.Name = "mi_choose";
            resources.ApplyResources(mi_choose_wmi, "mi_choose");

            this.mi_choose_code = new ToolStripMenuItem();
            this.mi_choose_code.Click += this.mi_choose_code_Click;
            this.mi_choose_code.Name = "mi_choose";
            resources.ApplyResources(mi_choose_code, "mi_choose");

            this.mi_add_good = new ToolStripMenuItem();
            this.mi_add_good.Click += this.mi_add_good_Click;
            this.mi_add_good.Name = "mi_add";
            resources.ApplyResources(mi_add_good, "mi_add");

            // Each Insert at index 0 pushes the earlier items down. The final order is add, choose
            // code, choose WMI, choose good, then the designer's first separator.
            cmsMacroString.Items.Insert(0, mi_choose_good);
            cmsMacroString.Items.Insert(0, mi_choose_wmi);
            cmsMacroString.Items.Insert(0, mi_choose_code);
            cmsMacroString.Items.Insert(0, mi_add_good);
        }

        /// <summary>
        /// Sets the minimum height to the largest of the title's content height from
        /// MacroStringUtils, newSize and the floor. For example, content 30 with newSize 60 gives
        /// 60, and content 30 with newSize 20 gives 44.
        /// </summary>
        private void MinimizeCtrl(int newSize, RichTextBox sender)//уменьшает размеры контрола
        {
            int rtbHeigh = Math.Max(MacroStringUtils.GetRichTextBoxHeight(rtbTitle), newSize);
            this.MinimumSize = new Size(0, Math.Max(rtbHeigh, DEFAULT_MIN_HEIGHT));
        }

        /// <summary>
        /// Sets the minimum height straight to the requested height. No floor is needed because the
        /// only caller passes a height above the title's current height.
        /// </summary>
        private void MaximizeCtrl(int newSize, RichTextBox sender)//увеличивает размеры контрола
        {
            this.MinimumSize = new Size(0, newSize);
        }

        /// <summary>
        /// True only when the title, quantity, code and WMI fields are all blank after trimming.
        /// The number field is ignored.
        /// </summary>
        private bool StringIsEmpty()
        {
            return String.IsNullOrEmpty(rtbTitle.Text.Trim()) &&
                   String.IsNullOrEmpty(tbQuantity.Text.Trim()) &&
                   String.IsNullOrEmpty(tbCode.Text.Trim()) &&
                   String.IsNullOrEmpty(tbWmi.Text.Trim());

        }

        /// <summary>
        /// Через событие ContentsResized можно получить размер необходимый для визуализации всего содержимого элемента управления RichTextBox
        /// Тем самым можно регулировать высоту строки (CertificateItemString UserControl)
        /// при этом размер не может уменьшаться ниже стандартного (DEFAULT_MIN_HEIGH)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void richTextBox_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            // Handles the title's real ContentsResized events and the synthetic one that
            // FontChange raises.
            Control textBox = (sender as Control);

            //для случаев, когда при изменении содержимого изменения размера не происходит
            if (e.NewRectangle.Height <= DEFAULT_MIN_HEIGHT)
            {
                MinimizeCtrl(DEFAULT_MIN_HEIGHT, (RichTextBox)sender);
                return;
            }

            // Note that this compares with the row's Height, while the checks below compare with
            // the title box's height.
            if (e.NewRectangle.Height == Height || String.IsNullOrEmpty(((RichTextBox)sender).Text))
                return;

            // Content taller than the title box grows the row to fit.
            if (e.NewRectangle.Height > textBox.Height)
            {
                MaximizeCtrl(e.NewRectangle.Height, (RichTextBox)sender);
            }
            else if (e.NewRectangle.Height < textBox.Height)
            {
                // Shrinks only when the loss is at least one measured line minus one pixel. For
                // example, with a line of 20 and a box of 80, a new height of 60 loses 20 ≥ 19 and
                // shrinks, while 70 loses 10 and is ignored, which keeps small changes from
                // jittering the row.
                if (GetRichTextBoxHeightLines(textBox.Name, 1) - 1 <= textBox.Height - e.NewRectangle.Height)
                    MinimizeCtrl(e.NewRectangle.Height, (RichTextBox)sender);
            }
        }

        /// <summary>
        /// Обработчик при отображении контекстного меню
        /// В соответствии с выделенным шрифтом отмечает его как выбранный
        /// </summary>
        /// <param name="sender">Контекстное меню</param>
        private void cmsMacroString_Opening(object sender, CancelEventArgs e)
        {
            // Validates the focused field first, so a title edit held back by its OnValidation
            // binding is written before any menu action reads the item.
            Validate();
            // SourceControl is the field that was right-clicked. Its font size selects which size
            // item gets checked.
            Single curFontSize = ((ContextMenuStrip)sender).SourceControl.Font.Size;
            foreach (ToolStripItem item in ((ContextMenuStrip)sender).Items)
            {
                // Every item in this menu is a separator or a ToolStripMenuItem. Only the font
                // items carry a Tag, so a 12 pt field checks the "12" item and every untagged item
                // is unchecked.
                if (item is ToolStripSeparator) continue;
                if (item.Tag != null && float.Parse((string)item.Tag) == curFontSize)
                    (item as ToolStripMenuItem).Checked = true;
                else
                    (item as ToolStripMenuItem).Checked = false;
            }

            ((ContextMenuStrip)sender).SourceControl.Focus();
            // Cut, copy and delete are enabled only for the title when it has a selection. For the
            // other fields these three items keep the state the last opening left.
            if (((ContextMenuStrip)sender).SourceControl is RichTextBox)
            {
                if ((((ContextMenuStrip)sender).SourceControl as RichTextBox).SelectedText.Length == 0)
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

            // The title shows choose-good and add-good, the code field shows choose-code, the WMI
            // field shows choose-WMI, and the quantity field shows none of them.
            if (((ContextMenuStrip)sender).SourceControl.Equals(rtbTitle))
            {
                mi_choose_good.Visible = true;
                mi_choose_code.Visible = false;
                mi_choose_wmi.Visible = false;
                mi_add_good.Visible = true;
            }
            else if (((ContextMenuStrip)sender).SourceControl.Equals(tbCode))
            {
                mi_choose_good.Visible = false;
                mi_choose_code.Visible = true;
                mi_choose_wmi.Visible = false;
                mi_add_good.Visible = false;
            }
            else if (((ContextMenuStrip)sender).SourceControl.Equals(tbWmi))
            {
                mi_choose_good.Visible = false;
                mi_choose_code.Visible = false;
                mi_choose_wmi.Visible = true;
                mi_add_good.Visible = false;
            }
            else
            {
                mi_choose_good.Visible = false;
                mi_choose_code.Visible = false;
                mi_choose_wmi.Visible = false;
                mi_add_good.Visible = false;
            }
        }

        private void mi_font_size_Click(object sender, EventArgs e)
        {
            // The tags hold whole numbers, so parsing them does not depend on the thread culture.
            float newFontSize = ((ToolStripMenuItem)sender).Tag == null ? DEFAULT_FONT_SIZE : float.Parse((string)((ToolStripMenuItem)sender).Tag);
            
            // Applies the size here first, then asks the owner, which may pass it on to the other
            // rows.
            FontChange(newFontSize);

            OnCertificateItemFontChange(newFontSize);
        }

        /// <summary>
        /// Public so the owner can apply a size to a row without raising the event again. It
        /// refonts all five fields and writes the title's Font binding, so FontSizeParse stores the
        /// new size in FSize6.
        /// </summary>
        public void FontChange(float newFontSize)
        {
            tbIdx.Font = new Font(tbIdx.Font.FontFamily, newFontSize);
            tbCode.Font = new Font(tbCode.Font.FontFamily, newFontSize);
            tbQuantity.Font = new Font(tbQuantity.Font.FontFamily, newFontSize);
            tbWmi.Font = new Font(tbWmi.Font.FontFamily, newFontSize);
            rtbTitle.Font = new Font(rtbTitle.Font.FontFamily, newFontSize);
            rtbTitle.DataBindings["Font"].WriteValue();
            // The empty rectangle has height 0, which sends the handler to its floor branch, so
            // the row height is recomputed for the new font.
            richTextBox_ContentsResized(rtbTitle, new ContentsResizedEventArgs(new Rectangle()));
        }

        // Доступные события
        /// <summary>
        /// Событие изменения размера шрифта.
        /// </summary>
        public event CertificateItemFontChangeEventHandler CertificateItemFontChange;

        // Метод, отвечающий за вызов события
        /// <summary>
        /// Метод вызова события изменения шрифта
        /// элемента управления
        /// </summary>
        /// <param name="newFontSize">Новый шрифт</param>
        protected virtual void OnCertificateItemFontChange(float newFontSize)
        {
            // The event carries the new size and an empty string.
            if (CertificateItemFontChange != null)
                CertificateItemFontChange(this, new MacroStringFontChangeEventArgs(newFontSize, ""));
        }

        private void mi_choose_good_Click(object sender, EventArgs e)
        {
            // Writes the typed values to the item before the modal dialog takes focus.
            SaveChanges();
            FrmProducts form = new FrmProducts(1) { Owner = owner };
            form.ChooseModel += OnChooseProducts;
            form.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            form.Dispose();
        }

        private void OnChooseProducts(object sender, ChooseEventArgs<Product> e)
        {
            // Appends with a space separator when the title already has text. For example, "Bolt"
            // plus a chosen "Nut" becomes "Bolt Nut".
            rtbTitle.AppendText((String.IsNullOrEmpty(rtbTitle.Text) ? "" : " ") + e.ChoosenModel.Title);
            // Written at once because the title binding would otherwise wait for validation.
            rtbTitle.DataBindings["Text"].WriteValue();
        }

        // Доступные события
        /// <summary>
        /// Событие добавления новой строки.
        /// </summary>
        public event AddCertificateItemStringEventHandler AddCertificateItemString;

        // Метод, отвечающий за вызов события
        /// <summary>
        /// Метод вызова события добавления строки
        /// элемента управления
        /// </summary>
        protected virtual void OnAddCertificateItemString()
        {
            // Raised only when a handler is subscribed, that is for rows built with an owner.
            if (AddCertificateItemString != null)
                AddCertificateItemString(this, new EventArgs());
        }

        /// <summary>
        /// The owner decides where the new row goes.
        /// </summary>
        private void mi_ms_add_Click(object sender, EventArgs e)
        {
            OnAddCertificateItemString();
        }

        private void mi_ms_delete_Click(object sender, EventArgs e)
        {
            // The owner removes the row. The row does nothing to itself.
            OnDeleteCertificateItemString();
        }

        // Доступные события
        /// <summary>
        /// Событие удаления строки.
        /// </summary>
        public event DeleteCertificateItemStringEventHandler DeleteCertificateItemString;

        // Метод, отвечающий за вызов события
        /// <summary>
        /// Метод вызова события удаления строки
        /// элемента управления
        /// </summary>
        protected virtual void OnDeleteCertificateItemString()
        {
            // Raised only when a handler is subscribed.
            if (DeleteCertificateItemString != null)
                DeleteCertificateItemString(this, new EventArgs());
        }

        private void mi_ms_insert_Click(object sender, EventArgs e)
        {
            // The owner places the new row at this row's position.
            OnInsertCertificateItemString();
        }

        // Доступные события
        /// <summary>
        /// Событие вставки новой строки перед текущей.
        /// </summary>
        public event InsertCertificateItemStringEventHandler InsertCertificateItemString;

        // Метод, отвечающий за вызов события
        /// <summary>
        /// Метод вызова события вставки перед текущим
        /// элемента управления
        /// </summary>
        protected virtual void OnInsertCertificateItemString()
        {
            // Raised only when a handler is subscribed.
            if (InsertCertificateItemString != null)
                InsertCertificateItemString(this, new EventArgs());
        }

        private void mi_add_good_Click(object sender, EventArgs e)
        {
            try
            {
                // Creates a new product reference entry from the trimmed title.
                InsertNewProductCommand command = new InsertNewProductCommand(rtbTitle.Text.Trim());
                command.Execute();
            }
            catch (AppAddNewReferenceElement ex)
            {
                // AppAddNewReferenceElement is reported as a warning and is not logged.
                ErrorMessage.Show("message_warning", ex.Message);
            }
            catch (AppException ex)
            {
                // Any other AppException is shown and logged.
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Flushes all five text bindings to the item. It is internal so code in the assembly, such
        /// as the owner before saving, can call it. The chooser handlers call it before opening a
        /// dialog.
        /// </summary>
        internal void SaveChanges()
        {
            tbIdx.DataBindings["Text"].WriteValue();
            rtbTitle.DataBindings["Text"].WriteValue();
            tbQuantity.DataBindings["Text"].WriteValue();
            tbCode.DataBindings["Text"].WriteValue();
            tbWmi.DataBindings["Text"].WriteValue();
        }

        public void richTextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            // Subscribed only by the owner constructor, so owner is set whenever this runs.
            owner.OnRichTextBox_MouseWheel(sender, e);
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item's Owner is the shared strip, and its SourceControl is the field that
            // was right-clicked.
            var menu = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            var source = menu.SourceControl;
            // After the cut, the text is written back at once so the title's OnValidation binding
            // does not lag behind.
            if (source is TextBoxBase)
            {
                (source as TextBoxBase).Cut();
                (source as TextBoxBase).DataBindings["Text"].WriteValue();
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var menu = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            var source = menu.SourceControl;
            if (source is TextBoxBase)
            {
                (source as TextBoxBase).Copy();
            }
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Does nothing unless the clipboard holds text. The title pastes Unicode plain text,
            // so rich formatting is dropped.
            if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
            {
                var menu = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
                var source = menu.SourceControl;
                if (source is TextBoxBase)
                {
                    if (source is RichTextBox)
                        (source as RichTextBox).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                    else
                        (source as TextBoxBase).Paste();
                    (source as TextBoxBase).DataBindings["Text"].WriteValue();
                }
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var menu = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            var source = menu.SourceControl;
            if (source is TextBoxBase)
            {
                TextBoxBase textBox = source as TextBoxBase;
                // Setting Text resets the caret, so the old selection start is restored
                // afterwards. For example, "abcdef" with start 2 and length 2 becomes "abef" with
                // the caret at 2, and an empty selection removes nothing.
                int selectionStart = textBox.SelectionStart;
                int selectionLength = textBox.SelectionLength;

                textBox.Text = textBox.Text.Remove(selectionStart, selectionLength);
                textBox.SelectionStart = selectionStart;

                textBox.DataBindings["Text"].WriteValue();
            }
        }

        /// <summary>
        /// Selection only, so nothing is written to the data source.
        /// </summary>
        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var menu = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            var source = menu.SourceControl;
            if (source is TextBoxBase)
            {
                (source as TextBoxBase).SelectAll();
            }
        }

        /// <summary>
        /// Валидация строки сертификата
        /// </summary>
        /// <returns>Возвращает значение true, если строка прошла валидацию</returns>
        public bool ValidateString()
        {
            // A row with no item counts as valid.
            CertificateItem ci = bsCertificateItem.DataSource as CertificateItem;
            if (ci == null) return true;
            // Each field gets the message that the item's string indexer returns for its property.
            m_ErrorProvider.SetError(tbCode, ci["Code"]);
            m_ErrorProvider.SetError(tbQuantity, ci["Quantity"]);
            m_ErrorProvider.SetError(tbWmi, ci["Wmi"]);
            m_ErrorProvider.SetError(rtbTitle, ci["Title"]);
            // Valid only when all four fields have an empty error text.
            return !(new Control[] { tbCode, tbQuantity, tbWmi, rtbTitle }.Any(c => m_ErrorProvider.GetError(c).Length > 0));
        }

        /// <summary>
        /// Получить имя колонки имеющей наибольший размер шрифта
        /// </summary>
        /// <returns>Имя колонки</returns>
        public string GetColumnNameMaximumHeightFont()
        {
            // Only RichTextBox children are checked, and the title is the only one, so the result
            // is "rtbTitle" for any positive size. The size is truncated, so 10.5 is stored as 10,
            // and a tie keeps the first control found.
            string fName = String.Empty;
            int maxFSize = 0;

            foreach (Control ctrl in tlpMain.Controls)
            {
                if (ctrl is RichTextBox && ctrl.Font.Size > maxFSize)
                {
                    maxFSize = (int)ctrl.Font.Size;
                    fName = ctrl.Name;
                }
            }
            return fName;
        }

        /// <summary>
        /// Получить высоту, при текущем шрифте, заданного числа строк для заданного контрола
        /// </summary>
        /// <param name="fieldName">Имя поля</param>
        /// <param name="line_count">Количество строк</param>
        /// <returns>Высота контрола для line_count строк</returns>
        public int GetRichTextBoxHeightLines(string fieldName, int line_count)
        {
            // Returns 0 when no RichTextBox with that name is found.
            foreach (Control ctrl in tlpMain.Controls)
                if (ctrl.Name.Equals(fieldName) && ctrl is RichTextBox)
                    return GetRichTextBoxHeightLines((RichTextBox)ctrl, line_count);

            return 0;
        }

        /// <summary>
        /// Получить высоту, при текущем шрифте, заданного числа строк для заданного контрола
        /// </summary>
        /// <param name="line_count">Количество строк</param>
        /// <returns>Высота контрола для line_count строк</returns>
        public int GetRichTextBoxHeightLines(RichTextBox ctrl, int line_count)
        {
            //Получить размер шрифта
            Font textFont = ctrl.Font;

            //Определить как расположен текст относительно окна управления с помощью значения Bounds и ClientSize размера графического окна управления.
            int delta = ctrl.Bounds.Height - ctrl.ClientSize.Height;

            //Определить высоту текста в элементе управления
            float ctrlHeight = TextRenderer.MeasureText(" ", textFont).Height * line_count + delta;
            return (int)ctrlHeight;
        }

        public void RefreshControl()
        {
            // Rereads the number from the item, because the Idx binding never updates on its own,
            // for example after rows are renumbered.
            this.tbIdx.DataBindings["Text"].ReadValue();
        }
        #region Обработка макроподстановки

        private void mi_choose_wmi_Click(object sender, EventArgs e)
        {
            // Same pattern as choosing a product: flush the fields, show the modal chooser, then
            // dispose it.
            SaveChanges();
            FrmWmiList form = new FrmWmiList(1) { Owner = owner };
            form.ChooseModel += OnChooseWmi;
            form.ShowDialog();
            form.Dispose();
        }

        private void OnChooseWmi(object sender, ChooseEventArgs<Wmicod> e)
        {
            // Appends the chosen code with a space separator, writes it, then raises the event
            // with the same arguments so the owner also learns of the choice.
            tbWmi.AppendText((String.IsNullOrEmpty(tbWmi.Text) ? "" : " ") + e.ChoosenModel.Code);
            tbWmi.DataBindings["Text"].WriteValue();
            OnChooseWmiCertificateItem(e);
        }

        #region Эвенты выбранных моделей

        // Доступные события
        /// <summary>
        /// Событие выбора кода WMI.
        /// </summary>
        public event ChooseWmiCertificateItemEventHandler ChooseWmiCertificateItem;

        // Метод, отвечающий за вызов события
        /// <summary>
        /// Метод вызова события выбора кода WMI
        /// из модуля макроподстановки
        /// </summary>
        protected virtual void OnChooseWmiCertificateItem(ChooseEventArgs<Wmicod> e)
        {
            // Raised only when a handler is subscribed.
            if(ChooseWmiCertificateItem != null)
                ChooseWmiCertificateItem(this, e);
        }


        #endregion
        #endregion

        private void mi_choose_code_Click(object sender, EventArgs e)
        {
            SaveChanges();
            // Same flush, show and dispose pattern as the other choosers.
            FrmOkcode form = new FrmOkcode(1) { Owner = owner };
            form.ChooseModel += OnChooseCode;
            form.ShowDialog();
            form.Dispose();
        }

        private void OnChooseCode(object sender, ChooseEventArgs<Okcod> e)
        {
            // The code field is read-only, so the chosen code replaces the text instead of being
            // appended.
            tbCode.Text = e.ChoosenModel.Code;
            tbCode.DataBindings["Text"].WriteValue();
        }

        /// <summary>
        /// Attached only to the title. It replaces the default clipboard keys so that paste brings
        /// in plain text only and every change is written to the item at once.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+V || Shift+Insert;
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V || 
                e.Modifiers == Keys.Shift && e.KeyCode == Keys.Insert)
            {
                if (sender is TextBoxBase)
                {
                    if (sender is RichTextBox)
                    {
                        // кол-во знаков до вставки
                        int oldTextLength = (sender as TextBoxBase).TextLength;
                        // позиция курсора до вставки
                        int anchorPosition = (sender as TextBoxBase).SelectionStart;

                        // нельзя вставить с учетом форматирования!!!
                        (sender as RichTextBox).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                        (sender as TextBoxBase).DataBindings["Text"].WriteValue();

                        // колличество знаков после вставки
                        int newTextLenght = (sender as TextBoxBase).TextLength;
                        // позиция курсора после вставки
                        int newAnchorPosition = anchorPosition + newTextLenght - oldTextLength;
                        (sender as TextBoxBase).SelectionStart = newAnchorPosition < 0 ? 0 : newAnchorPosition;
                    }
                    else
                    {
                        (sender as TextBoxBase).Paste();
                        (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                    }
                }
                // Marking the key handled stops the box's own paste, which would bring in
                // formatting.
                e.Handled = true;
            }

            // Ctrl+A
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                if (sender is TextBoxBase)
                {
                    (sender as TextBoxBase).SelectAll();
                }
                // Ctrl+A is handled here too, so the box's default handling of the key does not
                // run.
                e.Handled = true;
            }

            // Ctrl+X || Shift+Delete
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.X ||
                e.Modifiers == Keys.Shift && e.KeyCode == Keys.Delete)
            {
                // Cuts only a non-empty selection and puts the caret back where the selection
                // started.
                if (sender is TextBoxBase && (sender as TextBoxBase).SelectedText.Length > 0)
                {
                    // позиция курсора до отрезания
                    int anchorPosition = (sender as TextBoxBase).SelectionStart;

                    (sender as TextBoxBase).Cut();
                    (sender as TextBoxBase).DataBindings["Text"].WriteValue();

                    (sender as TextBoxBase).SelectionStart = anchorPosition;
                }
                // Handled even with no selection, so the key then does nothing.
                e.Handled = true;
            }

            // Ctrl+C
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                // Copying changes no text, so nothing is written back.
                if (sender is TextBoxBase && (sender as TextBoxBase).SelectedText.Length > 0)
                {
                    (sender as TextBoxBase).Copy();
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// The code field is read-only, so Delete or Backspace clears the whole code and writes the
        /// empty value to the item. Apart from choosing a new code, this is the only way to change
        /// the field.
        /// </summary>
        private void tbCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                tbCode.Text = String.Empty;
                tbCode.DataBindings["Text"].WriteValue();
            }
        }
    }
}
