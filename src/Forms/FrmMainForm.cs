using System;
using System.Windows.Forms;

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
    }
}
