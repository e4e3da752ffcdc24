/*
 * Lets the user edit the search criteria held in the owning FrmCertificates form's CurrentAction
 * expressions. On load, InitForm copies each stored expression value into the controls. OK and
 * Print both call InitSearch to write the controls back into those expressions, raise
 * FindCertificates or FindPrintCertificates, and then close the form. The two ten-row grids
 * collect product and producer titles, which are typed in or picked from chooser dialogs, and each
 * grid has an AND/OR switch. The thread culture is set before the designer code runs, so every
 * resource loads in the configured language.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.ZalsaLio.models;
using System.Threading;
using JalvaTor.ZalsaLio.Forms.reference;
using JalvaTor.ZalsaLio.Forms.events;
using JalvaTor.ZalsaLio;

namespace JalvaTor.ZalsaLio.Forms.certificate
{
    public partial class FrmSearch : Form
    {

        #region Events

        /// <summary>
        /// Handlers of FindCertificates run only after InitSearch has updated the owner's
        /// expressions, so they can read the new criteria directly from CurrentAction.
        /// </summary>
        public delegate void FindCertificatesEventHandler(object sender, EventArgs e);
        public event FindCertificatesEventHandler FindCertificates;

        /// <summary>
        /// Raises FindCertificates with empty EventArgs, and does nothing when there are no
        /// subscribers.
        /// </summary>
        public virtual void OnFindCertificates() {
            if (FindCertificates != null) {
                FindCertificates(this, new EventArgs());
            }
        }

        public delegate void FindPrintCertificatesEventHandler(object sender, EventArgs e);
        public event FindPrintCertificatesEventHandler FindPrintCertificates;

        /// <summary>
        /// Print counterpart of OnFindCertificates, raised from btnPrint_Click after the same
        /// InitSearch step.
        /// </summary>
        public virtual void OnFindPrintCertificates() {
            if (FindPrintCertificates != null) {
                FindPrintCertificates(this, new EventArgs());
            }
        }

        #endregion 

        public FrmSearch()
        {
            // This must come before InitializeComponent, because ApplyResources looks up localized
            // texts using the thread's CurrentUICulture.
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();
        }

        /// <summary>
        /// Created in InitForm before InitSatusList and the tooltip setup, both of which read
        /// strings from it.
        /// </summary>
        private System.Resources.ResourceManager localRm;

        /// <summary>
        /// Changes the culture and UI culture of the whole current thread, not just this form. A
        /// culture name the platform does not recognise makes the CultureInfo constructor throw.
        /// </summary>
        private void SetCultureInfo(string culture)
        {
            CultureInfo ci = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        /// <summary>
        /// Maps display text to status number, using the localized text when the resource has one
        /// and the raw description otherwise. Two statuses with the same text would make
        /// Dictionary.Add throw. The combo binds to KeyValuePair items, which is why "Key" and
        /// "Value" are used.
        /// </summary>
        private void InitSatusList()
        {
            Dictionary<string, int> items = new Dictionary<string, int>();
            string value;
            foreach (CertificateStatus status in ExtentionCertificateStatus.GetValuesByCertificateType(CertificateType.ZalsaLio))
            {
                value = localRm.GetString(ExtentionCertificateStatus.GetDescription(status));

                if (String.IsNullOrEmpty(value))
                {
                    items.Add(ExtentionCertificateStatus.GetDescription(status), (int)status);
                }
                else
                {
                    items.Add(value, (int)status);
                }
            }
            cbStatus.DisplayMember = "Key";
            cbStatus.ValueMember = "Value";
            cbStatus.DataSource = new BindingSource(items, null);
            // The handler is attached after DataSource is set, so the initial binding does not
            // fire it.
            cbStatus.SelectedValueChanged += new EventHandler(cbStatus_SelectedValueChanged);
        }

        /// <summary>
        /// The null value means no contract filter, 1 means a contract exists and 0 means none.
        /// InitSearch stores the selected value unchanged.
        /// </summary>
        private void InitContractList()
        {
            Dictionary<string, int?> contractList = new Dictionary<string, int?>();
            contractList.Add("Не учитывать", null);
            contractList.Add("Имеет контракт", 1);
            contractList.Add("Не имеет контракт", 0);
            cbContract.DisplayMember = "Key";
            cbContract.ValueMember = "Value";
            cbContract.DataSource = new BindingSource(contractList, null);
        }

        /// <summary>
        /// The designer does not let users add rows, so these ten blank rows are all the capacity
        /// the fill loops and chooser handlers can use.
        /// </summary>
        private void InitProductGrid()
        {
            dgvProductList.RowHeadersWidth = 4;
            dgvProductList.Rows.Add(10);

            dgvProducerList.RowHeadersWidth = 4;
            dgvProducerList.Rows.Add(10);
        }

        /// <summary>
        /// The order matters here. localRm must exist before InitSatusList, the combos must be
        /// bound before SelectedValue is set, and the grid rows must exist before stored titles are
        /// written into them.
        /// </summary>
        private void InitForm()
        {
            FrmCertificates frm = (FrmCertificates)Owner;

            localRm = new System.Resources.ResourceManager(typeof(FrmSearch));

            this.rbProductAnd.Checked = true;
            this.rbProducerAnd.Checked = true;

            // init combobox of statuses
            InitSatusList();

            InitContractList();

            // init products datagrid
            InitProductGrid();

            // init search values
            this.tbRefNoYNr.Text = frm.CurrentAction.getExpression("RefYear").ExpValue == null ? String.Empty : (string)frm.CurrentAction.getExpression("RefYear").ExpValue;
            // Pads the current ARM's Belmevel index to three digits (7 becomes "007") and locks
            // the box, so this part of the reference number is never taken from user input.
            this.tbRefNoBelmevelNr.Text = GlobalContextService.GetCurrentArm().Belmevel.Idx.ToString("000");
            this.tbRefNoBelmevelNr.Enabled = false;
            this.tbRefNoNr.Text = frm.CurrentAction.getExpression("RefNoNr").ExpValue == null ? String.Empty : (string)frm.CurrentAction.getExpression("RefNoNr").ExpValue;                        
            // A null bound leaves the picker unchecked; InitSearch then writes null back, so no
            // lower date limit is applied.
            DateTime? dtFromValue = (DateTime?)frm.CurrentAction.getExpression("IssuedFrom").ExpValue;
            if (dtFromValue == null) {
                this.dtFrom.Checked = false;
            }
            else
            {
                this.dtFrom.Checked = true;
                this.dtFrom.Value = dtFromValue.Value;
            }
            DateTime? dtToValue = (DateTime?)frm.CurrentAction.getExpression("IssuedTo").ExpValue;
            if (dtToValue == null) {
                this.dtTo.Checked = false;
            }
            else
            {
                this.dtTo.Checked = true;
                this.dtTo.Value = dtToValue.Value;
            }

            this.tbCustomer.Text = (string)frm.CurrentAction.getExpression("Customer").ExpValue;
            this.tbSender.Text = (string)frm.CurrentAction.getExpression("Sender").ExpValue;
            // A missing status is shown as 0, and InitSearch turns 0 back into null, so 0 means no
            // status filter in both directions.
            this.cbStatus.SelectedValue = frm.CurrentAction.getExpression("Status").ExpValue == null ? 0 : (int?)frm.CurrentAction.getExpression("Status").ExpValue;
            this.tbExpert.Text = (string)frm.CurrentAction.getExpression("Expert").ExpValue;

            // With no stored value the first item, whose value is null, is selected; otherwise the
            // item is found by its value of 1 or 0.
            if (((int?)frm.CurrentAction.getExpression("ContractExist").ExpValue) == null) {
                cbContract.SelectedIndex = 0;
            }
            else
            {
                cbContract.SelectedValue = (int?)frm.CurrentAction.getExpression("ContractExist").ExpValue;
            }

            List<string> productList = new List<string>();
            // The type check skips a stored value that is not a List<string>, which leaves the
            // grid blank.
            object storedTitles = frm.CurrentAction.getExpression("CertificateItem.Title").ExpValue;
            if (storedTitles != null && storedTitles is List<string>)
            {
                productList = storedTitles as List<string>;
            }
            // fill product grid
            int i = 0;
            foreach (string product in productList)
            {
                this.dgvProductList.Rows[i].Cells[0].Value = product;
                i++;
            }

            // ИЛИ/И поиска по продукции
            object storedOr = frm.CurrentAction.getExpression("CertificateItem.Title.Or").ExpValue;
            // A stored true selects OR. Anything missing or not a bool falls back to AND.
            if (storedOr != null && storedOr is bool)
            {
                rbProductAnd.Checked = !(bool)storedOr;
                rbProductOr.Checked = (bool)storedOr;
            }
            else
            {
                rbProductAnd.Checked = true;
            }

            // Producer
            List<string> producerList = new List<string>();
            storedTitles = frm.CurrentAction.getExpression("Producer.Title").ExpValue;
            if (storedTitles != null && storedTitles is List<string>)
            {
                producerList = storedTitles as List<string>;
            }
            // fill producer grid
            i = 0;
            foreach (string producer in producerList)
            {
                this.dgvProducerList.Rows[i].Cells[0].Value = producer;
                i++;
            }

            // ИЛИ/И поиска по производителям
            storedOr = frm.CurrentAction.getExpression("Producer.Title.Or").ExpValue;
            if (storedOr != null && storedOr is bool)
            {
                rbProducerAnd.Checked = !(bool)storedOr;
                rbProducerOr.Checked = (bool)storedOr;
            }
            else
            {
                rbProducerAnd.Checked = true;
            }

            // Tooltip texts come from localRm. The producer buttons get no tooltips here.
            ttChoose.SetToolTip(btnChooseProduct, localRm.GetString("label_choose_button"));
            ttChoose.SetToolTip(btnChooseCustomer, localRm.GetString("label_choose_button"));
            ttChoose.SetToolTip(btnChooseSender, localRm.GetString("label_choose_button"));
            ttDelete.SetToolTip(btnDeleteProduct, localRm.GetString("label_delete_button"));
            ttDelete.SetToolTip(btnClearCustomer, localRm.GetString("label_delete_button"));
            ttDelete.SetToolTip(btnSenderClear, localRm.GetString("label_delete_button"));
            ttDeleteAll.SetToolTip(btnClearProduct, localRm.GetString("label_clear_button"));
        }

        #region Form Event Handlers

        private void FrmSearch_Load(object sender, EventArgs e)
        {
            // InitForm and InitSearch both cast Owner to FrmCertificates, so the form closes
            // before either runs under any other owner.
            if (this.Owner.GetType() != typeof(FrmCertificates))
            {
                this.Close();
                return;
            }

            InitForm();
        }

        /// <summary>
        /// Writes the criteria first so handlers of the event see the updated CurrentAction, and
        /// only then closes.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.InitSearch();
            this.OnFindCertificates();
            this.Close();
        }

        /// <summary>
        /// Copies every control into its named expression on the owner's CurrentAction. Empty or
        /// blank inputs become null, which the code treats as no filter.
        /// </summary>
        private void InitSearch()
        {
            FrmCertificates frm = (FrmCertificates)Owner;

            // refno joins the first line of the three reference boxes; for example "24" + "007" +
            // "15" gives "2400715". Adding a string to the initial null yields that string, and if
            // all three parts are empty the result is "", which is stored as null.
            string refno = null;
            frm.CurrentAction.getExpression("RefYear").ExpValue = String.IsNullOrEmpty(tbRefNoYNr.Text) ? null : tbRefNoYNr.Text;
            refno += tbRefNoYNr.Lines[0];

            frm.CurrentAction.getExpression("RefNoBelmevelNr").ExpValue = String.IsNullOrEmpty(tbRefNoBelmevelNr.Text) ? null : tbRefNoBelmevelNr.Text;
            refno += tbRefNoBelmevelNr.Lines[0];

            frm.CurrentAction.getExpression("RefNoNr").ExpValue = String.IsNullOrEmpty(tbRefNoNr.Text) ? null : tbRefNoNr.Text;
            refno += tbRefNoNr.Lines[0];

            frm.CurrentAction.getExpression("ReferenceNo").ExpValue = String.IsNullOrEmpty(refno) ? null : refno;


            // An unchecked picker clears its bound whatever date it still shows.
            frm.CurrentAction.getExpression("IssuedFrom").ExpValue = dtFrom.Checked ? DateUtil.BeginOfDay(dtFrom.Value) : (DateTime?)null;
            frm.CurrentAction.getExpression("IssuedTo").ExpValue = dtTo.Checked ? DateUtil.EndOfDay(dtTo.Value) : (DateTime?)null;
            // The text is trimmed before the check, so whitespace-only input is stored as null.
            frm.CurrentAction.getExpression("Customer").ExpValue = String.IsNullOrEmpty(tbCustomer.Text.Trim()) ? null : tbCustomer.Text.Trim();
            frm.CurrentAction.getExpression("Sender").ExpValue = String.IsNullOrEmpty(tbSender.Text.Trim()) ? null : tbSender.Text.Trim();
            // The status combo's value is unboxed as int; a value of 0 clears the status filter.
            frm.CurrentAction.getExpression("Status").ExpValue = (int)this.cbStatus.SelectedValue == 0 ? null : (int?)this.cbStatus.SelectedValue;
            // A user without the CertManager role stays pinned to his own acts, as the list pins him.
            if (new UserProfileManager().IsHasRole(GlobalContextService.GetCurrentUser(), UserRoleTitle.CertManager))
                frm.CurrentAction.getExpression("Expert").ExpValue = String.IsNullOrEmpty(tbExpert.Text.Trim()) ? null : tbExpert.Text.Trim();
            // The "Не учитывать" item carries null, so choosing it removes the contract filter.
            frm.CurrentAction.getExpression("ContractExist").ExpValue = (int?)cbContract.SelectedValue;

            // Reads the first cell of every row, drops null or blank cells and trims the rest; for
            // example " Milk ", "" and null give ["Milk"]. Row order is kept and duplicates stay.
            var ftitle = from DataGridViewRow row in this.dgvProductList.Rows
                         select (string)row.Cells[0].Value into str
                         where (!String.IsNullOrEmpty(str) && !String.IsNullOrEmpty(str.Trim()))
                         select str.Trim();

            List<string> goodTitles = ftitle.ToList<string>();

            // With no titles, both the list and its OR flag are cleared. Otherwise the flag is
            // true exactly when AND is not checked.
            if (goodTitles.Count == 0)
            {
                frm.CurrentAction.getExpression("CertificateItem.Title").ExpValue = null;
                frm.CurrentAction.getExpression("CertificateItem.Title.Or").ExpValue = null;
            }
            else
            {
                frm.CurrentAction.getExpression("CertificateItem.Title").ExpValue = goodTitles;
                frm.CurrentAction.getExpression("CertificateItem.Title.Or").ExpValue = !this.rbProductAnd.Checked;
            }

            // Same extraction as for products, applied to the producer grid.
            var ptitle = from DataGridViewRow row in this.dgvProducerList.Rows
                         select (string)row.Cells[0].Value into str
                         where (!String.IsNullOrEmpty(str) && !String.IsNullOrEmpty(str.Trim()))
                         select str.Trim();

            List<string> producerTitles = ptitle.ToList<string>();

            if (producerTitles.Count == 0)
            {
                frm.CurrentAction.getExpression("Producer.Title").ExpValue = null;
                frm.CurrentAction.getExpression("Producer.Title.Or").ExpValue = null;
            }
            else
            {
                frm.CurrentAction.getExpression("Producer.Title").ExpValue = producerTitles;
                // The producer OR flag is stored only when at least one producer title is present,
                // matching the product case.
                frm.CurrentAction.getExpression("Producer.Title.Or").ExpValue = !this.rbProducerAnd.Checked;
            }

        }

        #endregion

        #region Event Handlers of FROM and TO

        private void btnChooseCustomer_Click(object sender, EventArgs e)
        {
            // The field is cleared first, so closing the chooser without a pick leaves it empty.
            // OnChooseCustomer fills it during ShowDialog, before the dialog is disposed.
            this.tbCustomer.Text = "";
            FrmContragents frm = new FrmContragents(1, 1);
            frm.ChooseModel += OnChooseCustomer;
            frm.Owner = this;
            frm.ShowDialog();
            frm.Dispose();
        }

        private void OnChooseCustomer(object sender, ChooseEventArgs<Contragent> e)
        {
            // Only the chosen Contragent's Title is kept, so the search matches on that text.
            this.tbCustomer.Text = e.ChoosenModel.Title;
        }

        private void btnChooseSender_Click(object sender, EventArgs e)
        {
            this.tbSender.Text = "";
            // Same flow as the customer chooser, but the constructor receives 0 instead of 1 as
            // its second argument, and the result goes into tbSender.
            FrmContragents frm = new FrmContragents(1, 0);
            frm.ChooseModel += OnChooseSender;
            frm.Owner = this;
            frm.ShowDialog();
            frm.Dispose();
        }

        private void OnChooseSender(object sender, ChooseEventArgs<Contragent> e)
        {
            this.tbSender.Text = e.ChoosenModel.Title;
        }

        private void btnClearCustomer_Click(object sender, EventArgs e)
        {
            tbCustomer.Text = "";
        }

        private void btnSenderClear_Click(object sender, EventArgs e)
        {
            tbSender.Text = "";
        }

        private void cbStatus_SelectedValueChanged(object sender, EventArgs e)
        {
            int status = (int)this.cbStatus.SelectedValue;
        }

        #endregion

        #region Event Handlers of Products

        private void btnChooseProduct_Click(object sender, EventArgs e)
        {
            // Unlike the customer and sender choosers, nothing is cleared first; the chosen title
            // goes into the grid's current row.
            FrmProducts frm = new FrmProducts(1);
            frm.ChooseModel += OnChooseProduct;
            frm.Owner = this;
            frm.ShowDialog();
            frm.Dispose();
        }

        private void OnChooseProduct(object sender, ChooseEventArgs<Product> e)
        {
            // When there is no current row, the last row is used if the grid has fewer than 10
            // rows, and otherwise the second-to-last; with 10 rows that is index 8.
            if (this.dgvProductList.CurrentRow == null) // текущаяя строка пустая => Выбрана пустая ячейка
            {
                if (this.dgvProductList.Rows.Count < 10)
                {
                    dgvProductList.CurrentCell = dgvProductList[0, dgvProductList.Rows.Count - 1];
                }
                else
                {
                    dgvProductList.CurrentCell = dgvProductList[0, dgvProductList.Rows.Count - 2];
                }
            }
            this.dgvProductList.CurrentRow.Cells["ColumnGoodTitle"].Value = e.ChoosenModel.Title;
        }

        private void btnDeleteProduct_Click(object sender, EventArgs e)
        {
            if ((this.dgvProductList.CurrentRow == null) || (this.dgvProductList.CurrentCell == null)) return;
            // Only the cell value is blanked and the row stays, so the grid keeps its ten slots.
            // InitSearch skips the blank cell.
            this.dgvProductList.CurrentCell.Value = string.Empty;
        }

        private void btnClearProduct_Click(object sender, EventArgs e)
        {
            // Blanks every row instead of removing it, keeping the fixed row count that the fill
            // and choose code rely on.
            foreach (DataGridViewRow row in this.dgvProductList.Rows)
            {
                row.Cells[0].Value = string.Empty;
            }
        }

        private void dgvProductList_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Editing is cancelled only when the product grid holds more than 10 rows.
            if (this.dgvProductList.Rows.Count > 10) e.Cancel = true;
        }

        private void dgvProducerList_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Same limit for the producer grid: editing is cancelled above 10 rows.
            if (this.dgvProducerList.Rows.Count > 10) e.Cancel = true;
        }


        #endregion 

        #region Event Handlers of Producer

        private void btnChooseProducer_Click(object sender, EventArgs e)
        {
            // Opens the FrmWmiList chooser; OnChooseWmi receives the picked Wmicod while the
            // dialog is open.
            FrmWmiList frm = new FrmWmiList(1);
            frm.ChooseModel += OnChooseWmi;
            frm.Owner = this;
            frm.ShowDialog();
            frm.Dispose();
        }

        private void OnChooseWmi(object sender, ChooseEventArgs<Wmicod> e)
        {
            // Uses the same fallback row rule as OnChooseProduct when the producer grid has no
            // current row.
            if (this.dgvProducerList.CurrentRow == null) // текущаяя строка пустая => Выбрана пустая ячейка
            {
                if (this.dgvProducerList.Rows.Count < 10)
                {
                    dgvProducerList.CurrentCell = dgvProducerList[0, dgvProducerList.Rows.Count - 1];
                }
                else
                {
                    dgvProducerList.CurrentCell = dgvProducerList[0, dgvProducerList.Rows.Count - 2];
                }
            }
            this.dgvProducerList.CurrentRow.Cells["ColumnWmi"].Value = e.ChoosenModel.Title;
        }

        private void btnDeleteProducer_Click(object sender, EventArgs e)
        {
            if ((this.dgvProducerList.CurrentRow == null) || (this.dgvProducerList.CurrentCell == null)) return;
            // Blanks only the current producer cell, so the row count stays the same.
            this.dgvProducerList.CurrentCell.Value = string.Empty;
        }

        private void btnClearProducer_Click(object sender, EventArgs e)
        {
            // Empties every producer row while keeping the rows themselves.
            foreach (DataGridViewRow row in this.dgvProducerList.Rows)
            {
                row.Cells[0].Value = string.Empty;
            }
        }
        #endregion 

        #region Print Search

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Same steps as OK, but raises the print event instead, after the criteria have been
            // written.
            this.InitSearch();
            this.OnFindPrintCertificates();
            this.Close();
        }

        #endregion
    }
}
