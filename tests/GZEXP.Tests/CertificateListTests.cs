/*
 * Runs the certificate list in the main window the way a user would. Handlers are called by name
 * through Probe.Call and private controls are reached through Probe.Field. Dialogs that a call
 * opens are answered by the Modal.Do, Modal.Close and Modal.Message callbacks given to Modal.Run,
 * nested when one dialog opens another. Each test first adds rows with CertificateData, then opens
 * a MainWindow and checks the grid, the pager text, the enabled state of buttons, the database and
 * an exported file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JalvaTor.Framework.model;
using JalvaTor.ZalsaLio.Forms.certificate;
using JalvaTor.ZalsaLio.Forms.messages;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace GZEXP.Tests
{
    /// <summary>
    /// The certificate list in the main window, as a user works it.
    /// </summary>
    public class CertificateListTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so this initializer resets the
        /// database and sets up the workplace before each test.
        /// </summary>
        private readonly Arm arm = CertificateData.StartArm();

        [Fact]
        public void TheListPagesSortsAndKeepsItsLayoutOverARestart()
        {
            for (int i = 1; i <= 75; i++)
            {
                // There are 75 rows and every third one has status 7; the rest have 11. Row i was
                // created i minutes ago, so RefNo(1) is the newest and is listed first. Only rows
                // 1 to 71 have a signed contract.
                CertificateData.Add(i, CertificateData.RefNo(i), i % 3 == 0 ? 7 : 11, created: DateTime.Now.AddMinutes(-i),
                    contractSigned: i <= 71 ? DateTime.Now : (DateTime?)null);
            }
            using (MainWindow window = new MainWindow())
            {
                // Pages hold 50 rows, so the first page is rows 1 to 50 of 75.
                Assert.Equal("1 .. 50 из 75", window.Range);
                Assert.Equal(CertificateData.RefNo(1), window.Column("ColumnReferenceNo")[0]);
                // From row 40, which the next page (25 rows) lacks.
                window.Select(CertificateData.RefNo(40));
                // The next page shows rows 51 to 75. The selected row 40 is not among them, so the
                // current row falls back to index 0.
                Probe.Call(window.List, "linkNextPage_LinkClicked");
                Assert.Equal("51 .. 75 из 75", window.Range);
                Assert.Equal(0, window.Grid.CurrentRow.Index);

                DataGridView grid = window.Grid;
                // Row index -1 makes this a click on the column header. Sorting by reference
                // number puts RefNo(1) first, because the serials are zero-padded, and returns the
                // list to page 1.
                Probe.Call(window.List, "dgvCertificates_ColumnHeaderMouseClick", grid,
                    new DataGridViewCellMouseEventArgs(grid.Columns["ColumnReferenceNo"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                Assert.Equal(CertificateData.RefNo(1), window.Column("ColumnReferenceNo")[0]);
                Assert.Equal("1 .. 50 из 75", window.Range);

                // A contract search moves the last page's start back to a full page: 22..71 is page 2.
                Modal.Run(() => Probe.Call(window.Main, "miSearch_Click"), Modal.Do<FrmSearch>(search =>
                {
                    // The contract filter leaves the 71 rows that have CONTRACTSIGNED set. The
                    // range asserted below counts those rows.
                    Probe.Field<ComboBox>(search, "cbContract").SelectedValue = 1;
                    Probe.Call(search, "btnOk_Click");
                }));
                Probe.Call(window.List, "linkNextPage_LinkClicked");
                // 71 - 50 = 21 rows remain, so the last page starts at row 22 to stay full, not at
                // row 51.
                Assert.Equal("22 .. 71 из 71", window.Range);
                // The pager's page links carry a Tag, and the link for the current page is the
                // disabled one. Its three-digit text shows that page 2 is open.
                Assert.Equal("002", All(Probe.Field<TableLayoutPanel>(window.List, "tlpPager")).OfType<LinkLabel>().Single(l => l.Tag != null && !l.Enabled).Text);

                // These changes are made before the window is disposed. The second window below
                // reads them back, which shows the layout is kept after the first window closes.
                grid.Columns["ColumnSender"].Width = 333;
                grid.Columns["ColumnCustomer"].Visible = false;
            }
            using (MainWindow window = new MainWindow())
            {
                Assert.Equal(333, window.Grid.Columns["ColumnSender"].Width);
                Assert.False(window.Grid.Columns["ColumnCustomer"].Visible);
            }
        }

        [Fact]
        public void TheColumnChooserReordersAndHidesButKeepsOneColumn()
        {
            CertificateData.Add(1, CertificateData.RefNo(1), 11);
            using (MainWindow window = new MainWindow())
            {
                Modal.Run(() => Probe.Call(window.Main, "miColumns_Click"), Modal.Do<FrmColumnVisible>(chooser =>
                {
                    CheckedListBox list = Probe.Field<CheckedListBox>(chooser, "clbColumns");
                    // Moving item 1 up puts it first, so "Prepared" comes before "Reference No",
                    // as the assertion below checks. After that move, index 2 is the sender
                    // column, which is hidden here.
                    list.SelectedIndex = 1;
                    Probe.Call(chooser, "btnUp_Click");
                    list.SetItemChecked(2, false);
                    Probe.Call(chooser, "btnOk_Click");
                }));
                // The chooser's order is the display order RefreshMainGrid applies (Mono's grid
                // does not move columns by DisplayIndex, so the order is read from the list).
                Assert.Equal(new[] { "ColumnPrepared", "ColumnReferenceNo" }, window.List.MainGridColumnVisible.Take(2).Select(c => c.ColumnName));
                // Besides reordering, the chooser hid the sender column.
                Assert.False(window.Grid.Columns["ColumnSender"].Visible);

                Modal.Run(() => Probe.Call(window.Main, "miColumns_Click"), Modal.Do<FrmColumnVisible>(chooser =>
                {
                    CheckedListBox list = Probe.Field<CheckedListBox>(chooser, "clbColumns");
                    // Unchecking every column makes OK show an error message, which the nested
                    // Modal.Run closes. The chooser is then canceled, so no change is applied.
                    for (int i = 0; i < list.Items.Count; i++)
                    {
                        list.SetItemChecked(i, false);
                    }
                    Modal.Run(() => Probe.Call(chooser, "btnOk_Click"), Modal.Close<FrmErrorMessage>(DialogResult.OK));
                    Probe.Call(chooser, "btnCancel_Click");
                }));
                // Because OK was refused and the chooser canceled, the reference-number column is
                // still visible.
                Assert.True(window.Grid.Columns["ColumnReferenceNo"].Visible);
            }
        }

        [Fact]
        public void TheSearchDialogAndTheOnlyMineFilterSelectTheCertificates()
        {
            CertificateData.Add(1, CertificateData.RefNo(1), 7, sender: "ООО Альфа", expert: "expert");
            CertificateData.Add(2, CertificateData.RefNo(2), 11, sender: "ООО Альфа", expert: "Петров");
            CertificateData.Add(3, CertificateData.RefNo(3), 7, sender: "ЗАО Бета", expert: "Петров", created: DateTime.Now.AddDays(-5));
            CertificateData.Add(4, CertificateData.RefNo(4), 11, expert: "expert", created: DateTime.Now.AddDays(-6));
            using (MainWindow window = new MainWindow())
            {
                Modal.Run(() => Probe.Call(window.Main, "miSearch_Click"), Modal.Do<FrmSearch>(search =>
                {
                    ComboBox status = Probe.Field<ComboBox>(search, "cbStatus");
                    // The status box offers "Any" followed by the five statuses, in this order.
                    Assert.Equal(new[] { "Любой", "Черновик", "Выдан", "Испорчен", "Аннулирован", "Дубликат" },
                        status.Items.Cast<object>().Select(status.GetItemText));
                    // Lower-case "альфа" matches "ООО Альфа", so the sender match ignores case.
                    // Status 7 then keeps certificate 1 and drops certificate 2, which has status
                    // 11.
                    Probe.Field<RichTextBox>(search, "tbSender").Text = "альфа";
                    Probe.Field<ComboBox>(search, "cbStatus").SelectedValue = 7;
                    Probe.Call(search, "btnOk_Click");
                }));
                Assert.Equal(new[] { CertificateData.RefNo(1) }, window.Column("ColumnReferenceNo"));

                Modal.Run(() => Probe.Call(window.Main, "miSearch_Click"), Modal.Do<FrmSearch>(search =>
                {
                    // The dialog keeps the previous entries, so the sender and status are cleared
                    // here. "петров" matches certificates 2 and 3, and the start date of yesterday
                    // drops certificate 3, which is five days old.
                    Probe.Field<RichTextBox>(search, "tbSender").Text = "";
                    Probe.Field<ComboBox>(search, "cbStatus").SelectedValue = 0;
                    Probe.Field<TextBox>(search, "tbExpert").Text = "петров";
                    DateTimePicker from = Probe.Field<DateTimePicker>(search, "dtFrom");
                    from.Value = DateTime.Now.AddDays(-1);
                    from.Checked = true;
                    Probe.Call(search, "btnOk_Click");
                }));
                Assert.Equal(new[] { CertificateData.RefNo(2) }, window.Column("ColumnReferenceNo"));

                // This call clears the search first, so the filter below applies to the whole
                // list. With the button pressed, only rows whose EXPERT equals the user's login
                // "expert" remain: certificates 1 and 4.
                Probe.Call(window.List, "GetAllCertificateList");
                Probe.Field<ToolStripButton>(window.List, "btnFilter").Checked = true;
                Probe.Call(window.List, "btnFilter_Click");
                Assert.Equal(new[] { CertificateData.RefNo(1), CertificateData.RefNo(4) }, window.Column("ColumnReferenceNo"));
                // Deleting reloads the list; the pressed button keeps it to the user's acts.
                window.Select(CertificateData.RefNo(4));
                // Certificate 4 has status 11, which can be deleted, so only certificate 1 stays
                // in the list.
                Probe.Call(window.List, "contextMenudeleteToolStripMenuItem_Click");
                Assert.Equal(new[] { CertificateData.RefNo(1) }, window.Column("ColumnReferenceNo"));
            }
            // The role is cleared both in the table and on the current user object, so the next
            // window loads without CertManager.
            TestDatabase.Execute("update USER_PROFILE set ROLES = null");
            JalvaTor.Framework.service.GlobalContextService.GetCurrentUser().Roles = null;
            using (MainWindow window = new MainWindow())
            {
                Assert.Equal(new[] { CertificateData.RefNo(1) }, window.Column("ColumnReferenceNo"));
                // Without the role the list opens with only the user's own acts, and the filter
                // button cannot be used.
                Assert.False(Probe.Field<ToolStripButton>(window.List, "btnFilter").Enabled);
                // Without the role a search with the Эксперт box emptied keeps to the user's acts.
                Modal.Run(() => Probe.Call(window.Main, "miSearch_Click"), Modal.Do<FrmSearch>(search =>
                {
                    Probe.Field<TextBox>(search, "tbExpert").Text = "";
                    Probe.Call(search, "btnOk_Click");
                }));
                Assert.Equal(new[] { CertificateData.RefNo(1) }, window.Column("ColumnReferenceNo"));
            }
        }

        [Fact]
        public void JumpsGoFromADuplicateToItsOriginalAndBack()
        {
            CertificateData.Add(1, CertificateData.RefNo(1), 7);
            // Certificate 2, with status 10, is a duplicate of certificate 1. The update below
            // marks certificate 1 as having that duplicate, so links work in both directions.
            CertificateData.Add(2, CertificateData.RefNo(2), 10, duplicateFor: CertificateData.RefNo(1));
            CertificateData.Add(3, CertificateData.RefNo(3), 11);
            TestDatabase.Execute("update CERTIFICATE set HASDUPLICATE = @p0 where ID = 1", CertificateData.RefNo(2));
            using (MainWindow window = new MainWindow())
            {
                window.Select(CertificateData.RefNo(2));
                // When a duplicate is selected, the link to the original is offered and editing is
                // not allowed.
                Assert.True(Probe.Field<ToolStripMenuItem>(window.List, "btnGotoBase").Enabled);
                Assert.False(window.Main.btnEdit.Enabled);
                // The jump narrows the list to the original and its duplicate and makes the
                // original current. The pair is sorted here so the check does not depend on the
                // list's order.
                Probe.Call(window.List, "contextMenuoriginalCertificateToolStripMenuItem_Click");
                Assert.Equal(new[] { CertificateData.RefNo(1), CertificateData.RefNo(2) }, window.Column("ColumnReferenceNo").OrderBy(r => r));
                Assert.Equal(CertificateData.RefNo(1), window.Grid.CurrentRow.Cells["ColumnReferenceNo"].Value);

                // This follows HASDUPLICATE from the original back to the duplicate.
                Probe.Call(window.List, "contextMenuhasDuplicateToolStripMenuItem_Click");
                Assert.Equal(CertificateData.RefNo(2), window.Grid.CurrentRow.Cells["ColumnReferenceNo"].Value);
                Probe.Call(window.List, "btnReturnToList_Click");
                // Returning to the list brings back all three certificates.
                Assert.Equal(3, window.Column("ColumnReferenceNo").Length);
            }
        }

        [Fact]
        public void ADraftIsDeletedAndAContractMarkToggles()
        {
            // The draft is the bottom row.
            CertificateData.Add(1, CertificateData.RefNo(1), 11, created: DateTime.Now.AddMinutes(-1));
            // Certificate 2 is the newest row, so it is row 0. Certificate 3 is 30 seconds old and
            // sits between it and the draft.
            CertificateData.Add(2, CertificateData.RefNo(2), 7);
            CertificateData.Add(3, CertificateData.RefNo(3), 9, created: DateTime.Now.AddSeconds(-30));
            using (MainWindow window = new MainWindow())
            {
                window.Select(CertificateData.RefNo(1));
                Assert.True(window.Main.btnEdit.Enabled);
                Assert.True(Probe.Field<ToolStripButton>(window.List, "btnDelete").Enabled);
                // A canceled act after a draft: neither deleted, edited nor issued.
                window.Select(CertificateData.RefNo(3));
                // Opening the context menu sets the enabled state of its items and of the toolbar
                // buttons for the selected row.
                Probe.Call(window.List, "contextMenuCertificate_Opening", null, new System.ComponentModel.CancelEventArgs());
                Assert.Equal(new[] { false, false, false, false }, new[] { window.Main.btnEdit.Enabled, Probe.Field<ToolStripButton>(window.List, "btnDelete").Enabled,
                    Probe.Field<ToolStripButton>(window.List, "btnIssued").Enabled, Probe.Field<ToolStripMenuItem>(window.List, "contextMenudeleteToolStripMenuItem").Enabled });
                window.Select(CertificateData.RefNo(1));
                Probe.Call(window.List, "contextMenudeleteToolStripMenuItem_Click");
                // count(*) is read as a long here, hence the 0L.
                Assert.Equal(0L, TestDatabase.Scalar("select count(*) from CERTIFICATE where ID = 1"));
                Assert.Equal(new[] { CertificateData.RefNo(2), CertificateData.RefNo(3) }, window.Column("ColumnReferenceNo"));
                // After the delete the list reloads with the two remaining rows, and the first row
                // becomes current.
                Assert.Equal(0, window.Grid.CurrentRow.Index);

                window.Select(CertificateData.RefNo(2));
                // Certificate 2 has status 7, and such a certificate cannot be deleted.
                Assert.False(Probe.Field<ToolStripButton>(window.List, "btnDelete").Enabled);
                // The toggle asks for confirmation, answered Yes, and then shows a message, closed
                // with OK. Certificate 2 is the newest, so its contract mark shows in row 0.
                Modal.Run(() => Probe.Call(window.List, "contractSignedToolStripMenuItem_Click"),
                    Modal.Message(DialogResult.Yes), Modal.Close<FrmErrorMessage>(DialogResult.OK));
                Assert.NotEqual(DBNull.Value, TestDatabase.Scalar("select CONTRACTSIGNED from CERTIFICATE where ID = 2"));
                Assert.True((bool)window.Grid.Rows[0].Cells["ColumnContractSigned"].Value);

                window.Select(CertificateData.RefNo(2));
                // Toggling a second time clears CONTRACTSIGNED again.
                Modal.Run(() => Probe.Call(window.List, "contractSignedToolStripMenuItem_Click"),
                    Modal.Message(DialogResult.Yes), Modal.Close<FrmErrorMessage>(DialogResult.OK));
                Assert.Equal(DBNull.Value, TestDatabase.Scalar("select CONTRACTSIGNED from CERTIFICATE where ID = 2"));
            }
        }

        [Fact]
        public void TheListGoesToExcelThroughTheTemplate()
        {
            CertificateData.Add(1, CertificateData.RefNo(1), 7, sender: "ООО Альфа");
            CertificateData.Add(2, CertificateData.RefNo(2), 11, sender: "ЗАО Бета");
            // A GUID in the file name keeps runs from overwriting each other's exports.
            string file = Path.Combine(Path.GetTempPath(), "gzexp-list-" + Guid.NewGuid() + ".xls");
            using (MainWindow window = new MainWindow())
            {
                // SaveAs answers the save dialog that the export opens.
                Modal.Run(() => Probe.Call(window.List, "mi_listToExcel_Click"), SaveAs(file));
            }
            using (FileStream stream = File.OpenRead(file))
            {
                ISheet sheet = new HSSFWorkbook(stream).GetSheet("Sheet1");
                // NPOI rows and cells count from 0. The template puts the office title in row 0,
                // cell 1, and the reference numbers in rows 6 and 7. They are sorted before
                // comparing because the export order is not fixed.
                Assert.Equal("Центр", sheet.GetRow(0).GetCell(1).StringCellValue);
                Assert.Equal(new[] { CertificateData.RefNo(1), CertificateData.RefNo(2) },
                    new[] { sheet.GetRow(6).GetCell(1).StringCellValue, sheet.GetRow(7).GetCell(1).StringCellValue }.OrderBy(r => r));
                // The count of two certificates is in row 10, cell 2.
                Assert.Equal(2, sheet.GetRow(10).GetCell(2).NumericCellValue);
            }
            File.Delete(file);
        }

        /// <summary>
        /// Types the file name into the save dialog (its box holds the proposed name) and saves.
        /// </summary>
        public static Func<Form, bool> SaveAs(string file)
        {
            // A form with no combo box whose text ends in ".xls" gives false and is left alone.
            // Otherwise the full path replaces the proposed name and the button labelled "Save" is
            // clicked. First throws if no such button exists.
            return form =>
            {
                ComboBox name = All(form).OfType<ComboBox>().FirstOrDefault(c => c.Text.EndsWith(".xls"));
                if (name == null)
                {
                    return false;
                }
                name.Text = file;
                All(form).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                return true;
            };
        }

        public static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            // Walks the control tree depth first and yields each control before its own children,
            // so nested panels are searched at every level.
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }
    }
}
