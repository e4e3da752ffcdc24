using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JalvaTor.ZalsaLio.Forms.messages;

namespace JalvaTor.ZalsaLio.Forms.certificate
{
    /// <summary>
    /// The column chooser of the certificate list: the order of the columns and which are shown.
    /// OK writes the list back to the owner's MainGridColumnVisible (its order becomes the display
    /// order) and refreshes the grid; at least one column stays visible.
    /// </summary>
    public partial class FrmColumnVisible : Form
    {
        private readonly FrmCertificates owner;

        public FrmColumnVisible(FrmCertificates owner)
        {
            InitializeComponent();
            this.owner = owner;
            foreach (FrmCertificates._ColumnVisible column in owner.MainGridColumnVisible)
            {
                clbColumns.Items.Add(column, column.Visible);
            }
            clbColumns.DisplayMember = "ColumnDisplayName";
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveSelected(-1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveSelected(1);
        }

        /// <summary>
        /// Moves the selected column up (-1) or down (+1), keeping its mark.
        /// </summary>
        private void MoveSelected(int step)
        {
            int index = clbColumns.SelectedIndex;
            int target = index + step;
            if (index < 0 || target < 0 || target >= clbColumns.Items.Count)
            {
                return;
            }
            object item = clbColumns.Items[index];
            bool isChecked = clbColumns.GetItemChecked(index);
            clbColumns.Items.RemoveAt(index);
            clbColumns.Items.Insert(target, item);
            clbColumns.SetItemChecked(target, isChecked);
            clbColumns.SelectedIndex = target;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (clbColumns.CheckedItems.Count == 0)
            {
                ErrorMessage.Show("message_warning", "error_columnvisible_none");
                return;
            }
            IList<FrmCertificates._ColumnVisible> columns = new List<FrmCertificates._ColumnVisible>();
            for (int i = 0; i < clbColumns.Items.Count; i++)
            {
                FrmCertificates._ColumnVisible column = (FrmCertificates._ColumnVisible)clbColumns.Items[i];
                column.Visible = clbColumns.GetItemChecked(i);
                columns.Add(column);
            }
            owner.MainGridColumnVisible = columns;
            owner.RefreshMainGrid();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
