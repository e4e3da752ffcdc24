using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.ZalsaLio.action;
using JalvaTor.ZalsaLio.Forms.controls;
using JalvaTor.ZalsaLio.Forms.events;
using JalvaTor.ZalsaLio.Forms.messages;
using JalvaTor.ZalsaLio.manager;
using JalvaTor.ZalsaLio.models;
using log4net;

namespace JalvaTor.ZalsaLio.Forms.editor
{
    /// <summary>
    /// Редактор акта: поля акта, строки товаров (CertificateItemString) и строки изготовителей
    /// (ProducerString). The mode is kept in Tag as a boxed uint, which the rows read: below 3 the
    /// rows are editable, a duplicate's rows are read-only. The form is modeless; the list that
    /// opens it sets currentAction and subscribes the events after construction.
    /// </summary>
    public partial class FrmEditor : Form
    {
        /// <summary>
        /// Режим работы редактора; значение хранится в Tag как uint
        /// </summary>
        public enum EditMode : uint
        {
            /// <summary>
            /// Новый акт (в том числе по шаблону)
            /// </summary>
            CreateNewModel = 0,
            /// <summary>
            /// Редактирование акта в статусе "Формируется"
            /// </summary>
            Edit = 1,
            /// <summary>
            /// Дубликат выданного акта: строки только для чтения
            /// </summary>
            CertificateDuplicate = 3
        }

        public delegate void EditorOpenEventHandler(object sender, EventArgs e);
        public delegate void EditorCloseEventHandler(object sender, EventArgs e);
        public delegate void CertificateChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// The list's own action; it saves new and edited certificates. Set by the caller before
        /// Show, so the constructor does not use it.
        /// </summary>
        public CertificateListAction currentAction;

        private static readonly ILog log = LogManager.GetLogger(typeof(FrmEditor));

        private readonly Certificate currentCertificate;
        // Set once the certificate is saved; a close without it is a cancel.
        private bool saved;
        private readonly ResourceManager localRm;
        // The rows in screen order; they follow the order of the certificate's Items and Producers.
        private readonly List<CertificateItemString> itemRows = new List<CertificateItemString>();
        private readonly List<ProducerString> producerRows = new List<ProducerString>();

        private FrmEditor()
        {
            // The culture is set before InitializeComponent, so resources and numbers (font sizes)
            // use the configured culture, as in the rows.
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();
            localRm = new ResourceManager(typeof(FrmEditor));
        }

        /// <param name="parent">The list that opens the editor; it shows the editor with
        /// Show(owner), so the editor itself keeps no reference to it.</param>
        public FrmEditor(EditMode mode, Certificate certificate, Form parent)
            : this()
        {
            // The rows cast Tag to uint, so the mode is stored as a boxed uint, before any row is
            // built.
            Tag = (uint)mode;
            currentCertificate = certificate;
            InitForm();
        }

        private bool RowsEditable
        {
            get { return (uint)Tag < (uint)EditMode.CertificateDuplicate; }
        }

        private void SetCultureInfo(string culture)
        {
            CultureInfo info = new CultureInfo(culture);
            System.Threading.Thread.CurrentThread.CurrentCulture = info;
            System.Threading.Thread.CurrentThread.CurrentUICulture = info;
        }

        private void InitForm()
        {
            Text = Text + " № " + currentCertificate.ReferenceNo;

            // A date the picker cannot show (an unset DateTime) becomes today.
            if (currentCertificate.Declaration < DateTimePicker.MinimumDateTime)
                currentCertificate.Declaration = DateTime.Today;
            if (currentCertificate.Issued < DateTimePicker.MinimumDateTime)
                currentCertificate.Issued = DateTime.Today;
            if (currentCertificate.Prepared < DateTimePicker.MinimumDateTime)
                currentCertificate.Prepared = DateTime.Today;

            bsCertificate.DataSource = currentCertificate;
            tbReferenceNo.DataBindings.Add("Text", bsCertificate, "ReferenceNo", false, DataSourceUpdateMode.Never);
            tbBlankNo.DataBindings.Add("Text", bsCertificate, "BlankNo", false, DataSourceUpdateMode.Never);
            tbDuplicateFor.DataBindings.Add("Text", bsCertificate, "DuplicateFor", false, DataSourceUpdateMode.Never);
            tbSender.DataBindings.Add("Text", bsCertificate, "Sender", false, DataSourceUpdateMode.OnPropertyChanged);
            tbCustomer.DataBindings.Add("Text", bsCertificate, "Customer", false, DataSourceUpdateMode.OnPropertyChanged);
            tbBelmevelInfo.DataBindings.Add("Text", bsCertificate, "BelmevelInfo", false, DataSourceUpdateMode.OnPropertyChanged);
            tbMadeIn.DataBindings.Add("Text", bsCertificate, "MadeIn", false, DataSourceUpdateMode.OnPropertyChanged);
            tbConclusion.DataBindings.Add("Text", bsCertificate, "Conclusion", false, DataSourceUpdateMode.OnPropertyChanged);
            tbDeclaratorFio.DataBindings.Add("Text", bsCertificate, "DeclaratorFio", false, DataSourceUpdateMode.OnPropertyChanged);
            dtpDeclaration.DataBindings.Add("Value", bsCertificate, "Declaration", false, DataSourceUpdateMode.OnPropertyChanged);
            dtpIssued.DataBindings.Add("Value", bsCertificate, "Issued", false, DataSourceUpdateMode.OnPropertyChanged);
            dtpPrepared.DataBindings.Add("Value", bsCertificate, "Prepared", false, DataSourceUpdateMode.OnPropertyChanged);
            tbExpert.DataBindings.Add("Text", bsCertificate, "Expert", false, DataSourceUpdateMode.OnPropertyChanged);

            btnAddItem.Enabled = RowsEditable;
            btnAddProducer.Enabled = RowsEditable;

            foreach (CertificateItem item in currentCertificate.Items)
            {
                CreateItemRow(itemRows.Count, item);
            }
            foreach (Producer producer in currentCertificate.Producers)
            {
                CreateProducerRow(producerRows.Count, producer);
            }
            // A new certificate starts with one empty goods row to fill.
            if (RowsEditable && itemRows.Count == 0)
            {
                InsertItem(0);
            }
            ArrangeRows(pnlItems, itemRows);
            ArrangeRows(pnlProducers, producerRows);
        }

        // ===================  EVENTS SECION ================ //
        #region Events
        public event EditorOpenEventHandler EditorOpen;

        protected virtual void OnEditorOpen()
        {
            if (EditorOpen != null)
                EditorOpen(this, new EventArgs());
        }

        public event EditorCloseEventHandler EditorClose;

        protected virtual void OnEditorClose()
        {
            if (EditorClose != null)
                EditorClose(this, new EventArgs());
        }

        public event CertificateChangedEventHandler CertificateChanged;

        protected virtual void OnCertificateChanged()
        {
            if (CertificateChanged != null)
                CertificateChanged(this, new EventArgs());
        }
        #endregion

        private void FrmEditor_Load(object sender, EventArgs e)
        {
            // Raised here, not in the constructor: the list subscribes after construction.
            OnEditorOpen();
            ActiveControl = tbSender;
        }

        /// <summary>
        /// The rows got their text before they had their width, so once the form is laid out
        /// every row refits its height to its text at the shared size.
        /// </summary>
        private void FrmEditor_Shown(object sender, EventArgs e)
        {
            float itemSize = ParseFontSize(currentCertificate.FSize6);
            foreach (CertificateItemString row in itemRows)
            {
                row.FontChange(itemSize);
            }
            float producerSize = ParseFontSize(currentCertificate.FSize7);
            foreach (ProducerString row in producerRows)
            {
                row.FontChange(producerSize);
            }
        }

        private static float ParseFontSize(string size)
        {
            float result;
            if (!float.TryParse(size, out result) || result <= 0)
                result = 10f;
            return result;
        }

        private void FrmEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!saved && (uint)Tag == (uint)EditMode.Edit)
            {
                DiscardChanges();
            }
            // Every close, saved or cancelled, unlocks the list.
            OnEditorClose();
        }

        /// <summary>
        /// An edited certificate is the list's own object in the shared session: without a reload
        /// its cancelled changes would stay on screen and be written by the next flush.
        /// </summary>
        private void DiscardChanges()
        {
            NHibernateSessionManager sessionManager = CertificateManager.Instance.SessionManager;
            try
            {
                sessionManager.GetSession().Refresh(currentCertificate);
            }
            catch (Exception ex)
            {
                log.Error("error_certificate_refresh", ex);
                sessionManager.CloseSession();
            }
        }

        #region Rows
        /// <summary>
        /// Rows are docked to the top, and docking places the last control of the collection
        /// first, so the child indices are set in reverse screen order.
        /// </summary>
        private static void ArrangeRows<T>(Panel panel, List<T> rows) where T : Control
        {
            panel.SuspendLayout();
            for (int i = 0; i < rows.Count; i++)
            {
                panel.Controls.SetChildIndex(rows[i], rows.Count - 1 - i);
            }
            panel.ResumeLayout(true);
        }

        private CertificateItemString CreateItemRow(int index, CertificateItem item)
        {
            CertificateItemString row = new CertificateItemString(this, item, currentCertificate);
            row.Dock = DockStyle.Top;
            itemRows.Insert(index, row);
            pnlItems.Controls.Add(row);
            return row;
        }

        private ProducerString CreateProducerRow(int index, Producer producer)
        {
            ProducerString row = new ProducerString(this, producer, currentCertificate);
            row.Dock = DockStyle.Top;
            producerRows.Insert(index, row);
            pnlProducers.Controls.Add(row);
            return row;
        }

        /// <summary>
        /// Вставляет пустой товар и его строку на место index
        /// </summary>
        private CertificateItemString InsertItem(int index)
        {
            CertificateItem item = new CertificateItem { Certificate = currentCertificate };
            currentCertificate.Items.Insert(index, item);
            CertificateItemString row = CreateItemRow(index, item);
            ArrangeRows(pnlItems, itemRows);
            RenumberItems();
            return row;
        }

        /// <summary>
        /// Вставляет пустого изготовителя и его строку на место index
        /// </summary>
        private ProducerString InsertProducer(int index)
        {
            Producer producer = new Producer { Certificate = currentCertificate };
            currentCertificate.Producers.Insert(index, producer);
            ProducerString row = CreateProducerRow(index, producer);
            ArrangeRows(pnlProducers, producerRows);
            RenumberProducers();
            return row;
        }

        /// <summary>
        /// The rows write their shown number back on SaveChanges, so every row re-reads Idx after
        /// renumbering.
        /// </summary>
        private void RenumberItems()
        {
            for (int i = 0; i < currentCertificate.Items.Count; i++)
            {
                currentCertificate.Items[i].Idx = i + 1;
            }
            foreach (CertificateItemString row in itemRows)
            {
                row.RefreshControl();
            }
        }

        private void RenumberProducers()
        {
            for (int i = 0; i < currentCertificate.Producers.Count; i++)
            {
                currentCertificate.Producers[i].Idx = i + 1;
            }
            foreach (ProducerString row in producerRows)
            {
                row.RefreshControl();
            }
        }

        /// <summary>
        /// Removes the row from the screen at once; it is disposed after the menu click that asked
        /// for it has finished, because the menu belongs to the row.
        /// </summary>
        private void RemoveRow(Panel panel, Control row)
        {
            panel.Controls.Remove(row);
            BeginInvoke((MethodInvoker)row.Dispose);
        }

        private void btnAddItem_Click(object sender, EventArgs e)
        {
            InsertItem(itemRows.Count).Focus();
        }

        private void btnAddProducer_Click(object sender, EventArgs e)
        {
            InsertProducer(producerRows.Count).Focus();
        }

        public void OnAddCertificateItemString(object sender, EventArgs e)
        {
            InsertItem(itemRows.Count);
        }

        public void OnInsertCertificateItemString(object sender, EventArgs e)
        {
            int index = itemRows.IndexOf(sender as CertificateItemString);
            if (index < 0) return;
            InsertItem(index);
        }

        public void OnDeleteCertificateItemString(object sender, EventArgs e)
        {
            CertificateItemString row = sender as CertificateItemString;
            int index = itemRows.IndexOf(row);
            if (index < 0) return;
            currentCertificate.Items.Remove(row.bsCertificateItem.DataSource as CertificateItem);
            itemRows.RemoveAt(index);
            RemoveRow(pnlItems, row);
            RenumberItems();
        }

        /// <summary>
        /// All goods rows share one size (Certificate.FSize6); the sender has already applied it.
        /// </summary>
        public void OnCertificateItemFontChange(object sender, MacroStringFontChangeEventArgs e)
        {
            foreach (CertificateItemString row in itemRows)
            {
                if (row != sender)
                    row.FontChange(e.NewFontSize);
            }
            pnlItems.PerformLayout();
        }

        /// <summary>
        /// A WMI code chosen for a goods item names its producer: it fills the first empty
        /// producer row, or a new one, unless a producer with that code is listed already.
        /// </summary>
        public void OnChooseWmiCertificateItem(object sender, ChooseEventArgs<Wmicod> e)
        {
            if (e.ChoosenModel == null) return;
            if (!String.IsNullOrEmpty(e.ChoosenModel.Code))
            {
                foreach (Producer producer in currentCertificate.Producers)
                {
                    if (e.ChoosenModel.Code.Equals(producer.Wmi)) return;
                }
            }
            ProducerString row = producerRows.Find(r => r.IsEmpty()) ?? InsertProducer(producerRows.Count);
            row.SetProducer(e.ChoosenModel);
        }

        /// <summary>
        /// The wheel over a row's text scrolls the editor, not the text box.
        /// </summary>
        public void OnRichTextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            Point position = pnlMain.AutoScrollPosition;
            pnlMain.AutoScrollPosition = new Point(-position.X, Math.Max(0, -position.Y - e.Delta));
        }

        public void OnAddProducerItemString(object sender, EventArgs e)
        {
            InsertProducer(producerRows.Count);
        }

        public void OnInsertProducerItemString(object sender, EventArgs e)
        {
            int index = producerRows.IndexOf(sender as ProducerString);
            if (index < 0) return;
            InsertProducer(index);
        }

        public void OnDeleteProducerItemString(object sender, EventArgs e)
        {
            ProducerString row = sender as ProducerString;
            int index = producerRows.IndexOf(row);
            if (index < 0) return;
            currentCertificate.Producers.RemoveAt(index);
            producerRows.RemoveAt(index);
            RemoveRow(pnlProducers, row);
            RenumberProducers();
        }

        /// <summary>
        /// All producer rows share one size (Certificate.FSize7); the sender has already applied it.
        /// </summary>
        public void OnProducerItemFontChange(object sender, MacroStringFontChangeEventArgs e)
        {
            foreach (ProducerString row in producerRows)
            {
                if (row != sender)
                    row.FontChange(e.NewFontSize);
            }
            pnlProducers.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Pushes every row's text into its model and checks the goods rows; every row is checked,
        /// so all wrong fields are marked at once. Empty producer rows are dropped.
        /// </summary>
        private bool ValidateRows()
        {
            Validate();
            foreach (CertificateItemString row in itemRows)
            {
                row.SaveChanges();
            }
            foreach (ProducerString row in producerRows)
            {
                row.SaveChanges();
            }

            if (!RowsEditable) return true;

            for (int i = producerRows.Count - 1; i >= 0; i--)
            {
                if (producerRows[i].IsEmpty())
                    OnDeleteProducerItemString(producerRows[i], EventArgs.Empty);
            }

            bool valid = true;
            foreach (CertificateItemString row in itemRows)
            {
                valid &= row.ValidateString();
            }
            return valid;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!ValidateRows())
            {
                ErrorMessage.Show("message_warning", localRm.GetString("message_items_invalid"));
                return;
            }

            // Tag holds the mode: a duplicate is created through the manager, which links the
            // original; a new or edited certificate is validated and saved by the list's action.
            try
            {
                if ((uint)Tag == (uint)EditMode.CertificateDuplicate)
                {
                    CertificateManager.Instance.CreateDuplicateCertificate(currentCertificate);
                }
                else
                {
                    currentAction.SaveCertificateFromEditor(currentCertificate);
                }
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
                return;
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog((uint)Tag == (uint)EditMode.Edit
                    ? "error_certificate_save_certificate" : "error_certificate_save_newcertificate", ex);
                return;
            }

            // A failed save returns above and keeps the form open; on success the list is
            // unlocked by the close and then reloaded.
            saved = true;
            Close();
            OnCertificateChanged();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
