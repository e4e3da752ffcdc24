using System;
using System.Windows.Forms;
using JalvaTor.ZalsaLio.Forms.reference;

namespace JalvaTor.ZalsaLio.Forms
{
    /// <summary>
    /// The main window: an MDI container with the menu and the toolbar.
    /// </summary>
    public partial class FrmMainForm : Form
    {
        public FrmMainForm()
        {
            InitializeComponent();
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shows a reference list in browse mode inside the main window.
        /// </summary>
        private void ShowChild(Form form)
        {
            form.MdiParent = this;
            form.Show();
        }

        private void miOkcodes_Click(object sender, EventArgs e)
        {
            ShowChild(new FrmOkcode(0));
        }

        private void miWmi_Click(object sender, EventArgs e)
        {
            ShowChild(new FrmWmiList(0));
        }

        private void miProducts_Click(object sender, EventArgs e)
        {
            ShowChild(new FrmProducts(0));
        }

        private void miCustomers_Click(object sender, EventArgs e)
        {
            ShowChild(new FrmContragents(0, 1));
        }

        private void miSenders_Click(object sender, EventArgs e)
        {
            ShowChild(new FrmContragents(0, 0));
        }
    }
}
