/*
 * Opens FrmMainForm and exposes its certificate list form, grid and page label through Probe so
 * tests can read and drive them; Dispose closes and disposes the window.
 */
using System.Linq;
using System.Windows.Forms;
using JalvaTor.ZalsaLio.Forms;
using JalvaTor.ZalsaLio.Forms.certificate;

namespace GZEXP.Tests
{
    /// <summary>
    /// The main window as the starter opens it, with its certificate list.
    /// </summary>
    public class MainWindow : System.IDisposable
    {
        public readonly FrmMainForm Main = new FrmMainForm();

        public MainWindow()
        {
            // DoEvents runs the messages that Show posted, so the form has loaded before the
            // constructor returns.
            Main.Show();
            Application.DoEvents();
        }

        public FrmCertificates List
        {
            get { return Probe.Field<FrmCertificates>(Main, "frmCertificates"); }
        }

        public DataGridView Grid
        {
            get { return Probe.Field<DataGridView>(List, "dgvCertificates"); }
        }

        public string Range
        {
            get { return Probe.Field<Label>(List, "lbPagesInfo").Text; }
        }

        public string[] Column(string name)
        {
            // Cell values are read as text, and an empty value gives an empty string.
            return Grid.Rows.Cast<DataGridViewRow>().Select(r => System.Convert.ToString(r.Cells[name].Value)).ToArray();
        }

        /// <summary>
        /// Makes the row of the reference number the current one.
        /// </summary>
        public void Select(string referenceNo)
        {
            // First throws if no row has the number, and DoEvents lets the grid handle the new
            // current cell before a command reads it.
            DataGridViewRow row = Grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["ColumnReferenceNo"].Value == referenceNo);
            Grid.CurrentCell = row.Cells["ColumnReferenceNo"];
            Application.DoEvents();
        }

        public void Dispose()
        {
            Main.Close();
            Main.Dispose();
        }
    }
}
