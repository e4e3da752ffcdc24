/*
 * Runs certificate status changes and the report functions through the main window's list,
 * answering each modal dialog as it appears. Status changes call the list's handlers, confirm the
 * ActionForm and close the closing message, then read the CERTIFICATE row: issuing gives 7,
 * spoiling 8, cancelling 9. The report tests type print offsets, check that they are saved to the
 * user profile and added to the page margins, and check the exported PDF and RTF files for the
 * certificate's text. A non-numeric offset is refused and leaves no saved settings.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FastReport;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.ZalsaLio.Forms.actionForm;
using JalvaTor.ZalsaLio.Forms.certificate;
using JalvaTor.ZalsaLio.Forms.messages;
using JalvaTor.ZalsaLio.models;
using Xunit;

namespace GZEXP.Tests
{
    /// <summary>
    /// Issue, spoil and cancel from the list through ActionForm; view, print and export a certificate.
    /// </summary>
    public class StatusAndReportTests
    {
        /// <summary>
        /// Field initializers run for every test instance, so each test gets its own started
        /// workplace.
        /// </summary>
        private readonly Arm arm = CertificateData.StartArm();

        private static Func<Form, bool> ConfirmAction()
        {
            // The handler calls the ActionForm's OK handler directly instead of clicking the
            // button.
            return Modal.Do<ActionForm>(form => Probe.Call(form, "btnOk_Click"));
        }

        private static object Column(int id, string column)
        {
            // The column name is joined into the SQL; the value comes back as the raw provider
            // object, so asserts compare it with an int or DBNull.Value.
            return TestDatabase.Scalar("select " + column + " from CERTIFICATE where ID = @p0", id);
        }

        [Fact]
        public void IssuingChecksTheCertificateAndSetsStatusSeven()
        {
            // Certificate 1 has status 11 and one item; certificate 2 has status 11, no items and
            // was created a minute earlier.
            CertificateData.Add(1, CertificateData.RefNo(1), 11);
            CertificateData.AddItem(1, 1, "Сахар");
            CertificateData.Add(2, CertificateData.RefNo(2), 11, created: DateTime.Now.AddMinutes(-1));
            using (MainWindow window = new MainWindow())
            {
                window.Select(CertificateData.RefNo(1));
                // Issuing raises, in this order, the ActionForm to confirm, a question answered No
                // and a closing message closed with OK.
                Modal.Run(() => Probe.Call(window.List, "btnIssued_Click"), ConfirmAction(),
                    Modal.Message(DialogResult.No), Modal.Close<FrmErrorMessage>(DialogResult.OK));
                Assert.Equal(7, Column(1, "STATUS"));
                // The issuing expert is the login of the current user.
                Assert.Equal("expert", Column(1, "EXPERT"));

                window.Select(CertificateData.RefNo(2));
                FrmErrorMessage refusal = null;
                // The OK press runs inside the ActionForm handler so the refusal shown over the
                // still-open action form can be captured; Cancel then closes the action form.
                Modal.Run(() => Probe.Call(window.List, "btnIssued_Click"), Modal.Do<ActionForm>(form =>
                {
                    Modal.Run(() => Probe.Call(form, "btnOk_Click"), Modal.Close<FrmErrorMessage>(DialogResult.OK, message => refusal = message));
                    Probe.Call(form, "btnCancel_Click");
                }));
                Assert.Contains("отсутствуют товары", Probe.Field<Label>(refusal, "lblContent").Text);
                // The refused certificate keeps status 11.
                Assert.Equal(11, Column(2, "STATUS"));
            }
        }

        [Fact]
        public void SpoilingADuplicateUnlinksItsOriginalAndCancelSetsNine()
        {
            // Certificate 2 (status 10) is a duplicate of certificate 1; the link goes both ways,
            // DUPLICATEFOR on the copy and HASDUPLICATE on the original.
            CertificateData.Add(1, CertificateData.RefNo(1), 7, contractSigned: DateTime.Now);
            CertificateData.Add(2, CertificateData.RefNo(2), 10, duplicateFor: CertificateData.RefNo(1), contractSigned: DateTime.Now);
            TestDatabase.Execute("update CERTIFICATE set HASDUPLICATE = @p0 where ID = 1", CertificateData.RefNo(2));
            using (MainWindow window = new MainWindow())
            {
                window.Select(CertificateData.RefNo(2));
                Modal.Run(() => Probe.Call(window.List, "btnCorrupt_Click"), ConfirmAction(), Modal.Close<FrmErrorMessage>(DialogResult.OK));
                // Spoiling gives status 8 and clears the copy's link and signed-contract date as
                // well as the original's back link.
                Assert.Equal(8, Column(2, "STATUS"));
                Assert.Equal(DBNull.Value, Column(2, "DUPLICATEFOR"));
                Assert.Equal(DBNull.Value, Column(2, "CONTRACTSIGNED"));
                Assert.Equal(DBNull.Value, Column(1, "HASDUPLICATE"));

                window.Select(CertificateData.RefNo(1));
                // Cancelling from the context menu gives status 9.
                Modal.Run(() => Probe.Call(window.List, "contextMenucancelToolStripMenuItem_Click"), ConfirmAction(),
                    Modal.Close<FrmErrorMessage>(DialogResult.OK));
                Assert.Equal(9, Column(1, "STATUS"));
            }
        }

        [Fact]
        public void ACertificateIsViewedPrintedWithSavedOffsetsAndExportedToPdfAndWord()
        {
            CertificateData.Add(1, CertificateData.RefNo(1), 7, sender: "ООО Альфа", customer: "ЗАО Бета");
            CertificateData.AddItem(1, 1, "Сахар белый");
            // The exports land here because PickFolder accepts the folder the dialog proposes.
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            using (MainWindow window = new MainWindow())
            {
                window.Select(CertificateData.RefNo(1));
                string previewed = null;
                // The handler records the preview's control type names and closes it; the assert
                // only proves a preview form appeared.
                Modal.Run(() => window.List.btnViewWe_Click(null, null), form =>
                {
                    previewed = string.Join(" ", CertificateListTests.All(form).Select(c => c.GetType().Name));
                    form.Close();
                    return true;
                });
                Assert.NotNull(previewed);

                Modal.Run(() => window.List.btnPrint_Click(null, null), Modal.Do<FrmPrintCertificate>(print =>
                {
                    // Top offset 5, left offset 7, typed before printing.
                    Probe.Field<TextBox>(print, "tbTopMargin").Text = "5";
                    Probe.Field<TextBox>(print, "tbLeftMargin").Text = "7";
                    // Without a printer the print ends in a message; with one (CUPS) the dialog closes.
                    try
                    {
                        Modal.Run(() => Probe.Call(print, "btnPrint_Click"), Modal.Close<FrmErrorMessage>(DialogResult.OK));
                    }
                    catch (InvalidOperationException) when (!print.Visible)
                    {
                    }
                    // Cancel closes the print form whether or not printing ended in a message.
                    Probe.Call(print, "btnCancel_Click");
                }));
                // The typed offsets are saved in the profile whichever way the print ended.
                FormSettingsShouldHold("5", "7");
                Report report = window.List.PrepareCertificatePrint(new[] { window.List.CurrentAction.getModel() });
                // Each page margin is a base of 10 plus the saved offset: left 10 + 7 = 17, top 10
                // + 5 = 15.
                Assert.Equal(10 + 7, ((ReportPage)report.FindObject("Page1")).LeftMargin);
                Assert.Equal(10 + 5, ((ReportPage)report.FindObject("Page1")).TopMargin);

                // Each export opens a folder dialog that PickFolder confirms; the file is named
                // after the reference number.
                Modal.Run(() => Probe.Call(window.List, "toPdfToolStripMenuItem_Click", null, null), PickFolder());
                Modal.Run(() => Probe.Call(window.List, "toWordToolStripMenuItem_Click", null, null), PickFolder());
            }
            string pdf = Path.Combine(folder, CertificateData.RefNo(1) + ".pdf");
            string rtf = Path.Combine(folder, CertificateData.RefNo(1) + ".rtf");
            // The "-" argument makes pdftotext write the text to standard output, read here in
            // full.
            string pdfText = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true })
                .StandardOutput.ReadToEnd();
            string rtfText = File.ReadAllText(rtf);
            // The files are deleted before the asserts, so a failing assert leaves none behind in
            // the program folder.
            File.Delete(pdf);
            File.Delete(rtf);
            Assert.Contains(CertificateData.RefNo(1), pdfText);
            Assert.Contains("ООО Альфа", pdfText);
            Assert.Contains("Сахар белый", pdfText);
            Assert.StartsWith("{\\rtf1", rtfText);
            Assert.Contains(CertificateData.RefNo(1), rtfText);
            Assert.Contains(string.Concat("Сахар".Select(c => "\\u" + (int)c + "?")), rtfText.Replace("{", "").Replace("}", ""));
        }

        [Fact]
        public void AnOffsetThatIsNotANumberIsRefusedAndTheViewStillWorks()
        {
            // One issued certificate with an item, enough for print and view.
            CertificateData.Add(1, CertificateData.RefNo(1), 7);
            CertificateData.AddItem(1, 1, "Сахар белый");
            using (MainWindow window = new MainWindow())
            {
                window.Select(CertificateData.RefNo(1));
                string message = null;
                bool stayed = false;
                Modal.Run(() => window.List.btnPrint_Click(null, null), Modal.Do<FrmPrintCertificate>(print =>
                {
                    // A point is no decimal separator under ru-RU.
                    Probe.Field<TextBox>(print, "tbLeftMargin").Text = "1.5";
                    Modal.Run(() => Probe.Call(print, "btnPrint_Click"),
                        Modal.Close<FrmErrorMessage>(DialogResult.OK, error => message = Probe.Field<string>(error, "content")));
                    // The print form is still visible after the refusal, so the bad value did not
                    // close it.
                    stayed = print.Visible;
                    Probe.Call(print, "btnCancel_Click");
                }));
                Assert.True(stayed);
                Assert.Contains("Смещение слева", message);
                // Nothing is saved for the form when an offset is refused.
                Assert.Null(GlobalContextService.GetCurrentUser().UserSettings.GetFormSettings("FrmPrintCertificate"));
                // The report still builds after the refusal.
                Assert.NotNull(window.List.PrepareCertificatePrint(new[] { window.List.CurrentAction.getModel() }));
            }
        }

        private static void FormSettingsShouldHold(string top, string left)
        {
            // The offsets are checked both in the stored profile XML and in the current user's
            // in-memory form settings.
            string settings = (string)TestDatabase.Scalar("select SETTINGS from USER_PROFILE");
            Assert.Contains("<Name>tbTopMargin</Name>", settings);
            Assert.Contains("<Value>" + top + "</Value>", settings);
            Assert.Contains("<Value>" + left + "</Value>", settings);
            Assert.Equal(top, GlobalContextService.GetCurrentUser().UserSettings.GetFormSettings("FrmPrintCertificate").GetFieldValue("tbTopMargin"));
        }

        /// <summary>
        /// Takes the folder the folder dialog proposes (the program's folder).
        /// </summary>
        private static Func<Form, bool> PickFolder()
        {
            return form =>
            {
                // The OK button is looked for among all nested controls by its text; a form
                // without one gives false and stays unhandled.
                Button ok = CertificateListTests.All(form).OfType<Button>().FirstOrDefault(b => b.Text == "OK");
                if (ok == null)
                {
                    return false;
                }
                ok.PerformClick();
                return true;
            };
        }
    }
}
