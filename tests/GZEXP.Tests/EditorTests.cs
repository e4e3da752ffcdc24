/*
 * Drives the certificate editor as a user would. A MainWindow is opened, a list command opens a
 * FrmEditor, private controls reached through Probe are filled in, and btnSave_Click saves. Goods
 * rows are CertificateItemString controls held in the editor's itemRows list, and OK codes are
 * picked through the real FrmOkcode dialog. Results are read back from the database.
 * Application.DoEvents runs after each command, so the forms it opens or closes have done so
 * before the test looks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JalvaTor.Framework.model;
using JalvaTor.ZalsaLio.Forms.controls;
using JalvaTor.ZalsaLio.Forms.editor;
using JalvaTor.ZalsaLio.Forms.messages;
using JalvaTor.ZalsaLio.Forms.reference;
using Xunit;

namespace GZEXP.Tests
{
    /// <summary>
    /// The certificate editor opened from the list: new, edit, template and duplicate.
    /// </summary>
    public class EditorTests
    {
        private readonly Arm arm = CertificateData.StartArm();

        /// <summary>
        /// Runs the list's command and returns the editor it opened.
        /// </summary>
        private static FrmEditor Open(MainWindow window, string handler)
        {
            // The handler is raised on the list form with no sender, and the newest open FrmEditor
            // is taken as the one it just opened.
            Probe.Call(window.List, handler, null, EventArgs.Empty);
            Application.DoEvents();
            return Application.OpenForms.OfType<FrmEditor>().Last();
        }

        private static List<CertificateItemString> Goods(FrmEditor editor)
        {
            // The field is read at each call, so rows added or removed since the last call are
            // included.
            return Probe.Field<List<CertificateItemString>>(editor, "itemRows");
        }

        /// <summary>
        /// Chooses the OK code as a user does: the row menu's item opens the OK-code list, a double
        /// click on the code's row hands it back.
        /// </summary>
        private static void ChooseCode(CertificateItemString row, string code)
        {
            // A menu in Mono's own field would win over the row's menu on a right click.
            Assert.Null(typeof(Control).GetField("context_menu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Probe.Field<TextBox>(row, "tbCode")));
            // The menu click opens the FrmOkcode list. The callback finds the row whose columnCode
            // equals the code (First throws if there is none), makes it current and raises the
            // double click that hands the code back.
            Modal.Run(() => Probe.Call(row, "mi_choose_code_Click", null, EventArgs.Empty), Modal.Do<FrmOkcode>(list =>
            {
                DataGridView grid = Probe.Field<DataGridView>(list, "dgvList");
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => code.Equals(r.Cells["columnCode"].Value)).Cells["columnCode"];
                Probe.Call(list, "dgvList_CellDoubleClick", grid, new DataGridViewCellEventArgs(grid.CurrentCell.ColumnIndex, grid.CurrentCell.RowIndex));
            }));
        }

        private static void FillGood(CertificateItemString row, string code, string title, string quantity)
        {
            ChooseCode(row, code);
            Probe.Field<RichTextBox>(row, "rtbTitle").Text = title;
            Probe.Field<TextBox>(row, "tbQuantity").Text = quantity;
        }

        private static void Save(FrmEditor editor)
        {
            // Save is clicked with no sender, and DoEvents lets the editor close and the list
            // refresh before the test checks.
            Probe.Call(editor, "btnSave_Click", null, EventArgs.Empty);
            Application.DoEvents();
        }

        private static string Items(int certificateId)
        {
            // One query counts the certificate's goods, then one query per offset fetches the row
            // at that place in IDX order. The result reads like "1 Лошади верховые 2; 2 Ослы 1".
            return string.Join("; ", Enumerable.Range(0, Convert.ToInt32(TestDatabase.Scalar("select count(*) from CERTIFICATE_ITEM where Certificate = @p0", certificateId)))
                .Select(i => (string)TestDatabase.Scalar("select IDX || ' ' || TITLE || ' ' || QUANTITY from CERTIFICATE_ITEM where Certificate = @p0 order by IDX offset @p1 limit 1", certificateId, i)));
        }

        [Fact]
        public void ANewCertificateIsFilledSavedAndShownInTheList()
        {
            // These are the two OK codes the dialog offers: 0101 titled "Лошади" and 0102 titled
            // "Ослы".
            TestDatabase.Execute("insert into COD_OK (ID, CODE, TITLE) values (1, '0101', 'Лошади'), (2, '0102', 'Ослы')");
            using (MainWindow window = new MainWindow())
            {
                FrmEditor editor = Open(window, "btnNewWe_Click");
                // The list grid stays disabled while the editor is open and is enabled again once
                // the editor closes.
                Assert.False(window.Grid.Enabled);
                Probe.Field<TextBox>(editor, "tbSender").Text = "ООО Альфа";
                Probe.Field<TextBox>(editor, "tbCustomer").Text = "ЗАО Бета";
                Probe.Field<TextBox>(editor, "tbConclusion").Text = "Соответствует";
                // Row 0 gets code 0101, and adding a row after it gives row 1, which is filled
                // with code 0102 and quantity "12,5".
                FillGood(Goods(editor)[0], "0101", "Лошади верховые", "2");
                editor.OnAddCertificateItemString(Goods(editor)[0], EventArgs.Empty);
                FillGood(Goods(editor)[1], "0102", "Пони", "12,5");

                // The first save, with quantity 12,5, shows an error message that is closed with
                // OK, and no certificate is written.
                Modal.Run(() => Save(editor), Modal.Close<FrmErrorMessage>(DialogResult.OK));
                Assert.Equal(0L, TestDatabase.Scalar("select count(*) from CERTIFICATE"));

                // Quantity 12 replaces 12,5, and a row inserted at place 1 pushes "Пони" down to
                // third, as the saved IDX order 1, 2, 3 shows.
                Probe.Field<TextBox>(Goods(editor)[1], "tbQuantity").Text = "12";
                editor.OnInsertCertificateItemString(Goods(editor)[1], EventArgs.Empty);
                FillGood(Goods(editor)[1], "0102", "Ослы", "1");
                Save(editor);

                Assert.True(editor.IsDisposed);
                Assert.True(window.Grid.Enabled);
                Assert.Equal(new[] { CertificateData.RefNo(1) }, window.Column("ColumnReferenceNo"));
                // The new certificate is saved with status 11 and the first reference number. Its
                // OKTITLE is the chosen code's title "Лошади", not the typed goods title.
                Assert.Equal(11, TestDatabase.Scalar("select STATUS from CERTIFICATE"));
                int id = (int)TestDatabase.Scalar("select ID from CERTIFICATE");
                Assert.Equal("1 Лошади верховые 2; 2 Ослы 1; 3 Пони 12", Items(id));
                Assert.Equal("Лошади", TestDatabase.Scalar("select OKTITLE from CERTIFICATE_ITEM where IDX = 1"));
                Assert.Equal("0101 0102 0102", TestDatabase.Scalar("select string_agg(CODE, ' ' order by IDX) from CERTIFICATE_ITEM"));
            }
        }

        [Fact]
        public void ADraftIsEditedWithItsRowsRenumbered()
        {
            // A status 11 certificate with three goods rows numbered 1 to 3.
            CertificateData.Add(1, CertificateData.RefNo(1), 11);
            TestDatabase.Execute(@"insert into CERTIFICATE_ITEM (ID, IDX, CODE, TITLE, QUANTITY, Certificate) values
                (1, 1, '0101', 'Первый', '1', 1), (2, 2, '0101', 'Второй', '2', 1), (3, 3, '0101', 'Третий', '3', 1)");
            using (MainWindow window = new MainWindow())
            {
                window.Select(CertificateData.RefNo(1));
                FrmEditor editor = Open(window, "btnEditWe_Click");
                Probe.Field<TextBox>(editor, "tbSender").Text = "ООО Новый заявитель";
                // After the first row is deleted and the editor saved, the remaining rows are
                // renumbered from 1 and the new sender is written.
                editor.OnDeleteCertificateItemString(Goods(editor)[0], EventArgs.Empty);
                Save(editor);
            }
            Assert.Equal("ООО Новый заявитель", TestDatabase.Scalar("select SENDER from CERTIFICATE where ID = 1"));
            Assert.Equal("1 Второй 2; 2 Третий 3", Items(1));
        }

        [Fact]
        public void ATemplateCopyGetsNewNumbersAndDatesAndADuplicateLinksItsOriginal()
        {
            // The original is status 7, with its creation, issue and preparation dates twenty days
            // back.
            CertificateData.Add(1, CertificateData.RefNo(1), 7, created: DateTime.Now.AddDays(-20));
            TestDatabase.Execute("update CERTIFICATE set ISSUED = @p0, PREPARED = @p0 where ID = 1", DateTime.Now.AddDays(-20));
            CertificateData.AddItem(1, 1, "Сахар");
            using (MainWindow window = new MainWindow())
            {
                window.Select(CertificateData.RefNo(1));
                // The template copy is expected to get the next reference number, a blank other
                // than B1, today's issue date, status 11 and the same goods.
                FrmEditor copy = Open(window, "btnTemplate_Click");
                Save(copy);
                int copyId = (int)TestDatabase.Scalar("select max(ID) from CERTIFICATE");
                Assert.Equal(CertificateData.RefNo(2), TestDatabase.Scalar("select REFERENCENO from CERTIFICATE where ID = @p0", copyId));
                Assert.NotEqual("B1", TestDatabase.Scalar("select BLANKNO from CERTIFICATE where ID = @p0", copyId));
                Assert.Equal(DateTime.Today, TestDatabase.Scalar("select date_trunc('day', ISSUED) from CERTIFICATE where ID = @p0", copyId));
                Assert.Equal(11, TestDatabase.Scalar("select STATUS from CERTIFICATE where ID = @p0", copyId));
                Assert.Equal("1 Сахар 1", Items(copyId));

                window.Select(CertificateData.RefNo(1));
                // A duplicate locks the goods title and is saved with status 10. It stores the
                // original's number in DUPLICATEFOR, and the original stores the duplicate's
                // number in HASDUPLICATE.
                FrmEditor duplicate = Open(window, "contextMenuduplicateToolStripMenuItem_Click");
                Assert.False(Probe.Field<RichTextBox>(Goods(duplicate)[0], "rtbTitle").Enabled);
                Save(duplicate);
                int duplicateId = (int)TestDatabase.Scalar("select max(ID) from CERTIFICATE");
                string duplicateNo = (string)TestDatabase.Scalar("select REFERENCENO from CERTIFICATE where ID = @p0", duplicateId);
                Assert.Equal(10, TestDatabase.Scalar("select STATUS from CERTIFICATE where ID = @p0", duplicateId));
                Assert.Equal(CertificateData.RefNo(1), TestDatabase.Scalar("select DUPLICATEFOR from CERTIFICATE where ID = @p0", duplicateId));
                Assert.Equal(duplicateNo, TestDatabase.Scalar("select HASDUPLICATE from CERTIFICATE where ID = 1"));
            }
        }
    }
}
