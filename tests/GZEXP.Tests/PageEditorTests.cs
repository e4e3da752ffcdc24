using System.Linq;
using System.Windows.Forms;
using JalvaTor.Framework.model;
using JalvaTor.ZalsaLio.action;
using JalvaTor.ZalsaLio.Forms.controls;
using JalvaTor.ZalsaLio.Forms.WysiwygEditor;
using JalvaTor.ZalsaLio.models;
using Xunit;

namespace GZEXP.Tests
{
    public class PageEditorTests
    {
        private readonly Arm arm = CertificateData.StartArm();

        /// <summary>
        /// The page editor, given a certificate and the list action, builds its first sheet with a
        /// goods row, adds rows and tells when the rows' text overflows the sheet (Mono cannot show
        /// the sheets: their Load needs user32).
        /// </summary>
        [Fact]
        public void ThePageEditorBuildsItsSheetsAndRows()
        {
            Certificate certificate = new Certificate { Arm = arm, ReferenceNo = CertificateData.RefNo(1), Sender = "ООО Альфа", Customer = "ЗАО Бета" };
            FrmWysiwygEditor editor = new FrmWysiwygEditor(0, certificate) { currentAction = new CertificateListAction() };

            Probe.Call(editor, "InitPages", 0u, certificate);

            Page first = editor.pages.Single();
            Assert.IsType<Page1>(first);
            Assert.Single(first.msList);
            Probe.Call(editor, "btnAddNewMacroString_Click", null, System.EventArgs.Empty);
            Assert.Equal(2, editor.pages.Sum(p => p.msList.Count));

            // Two titles of 12 lines fit the sheet: each row takes the height of its own text.
            foreach (MacroString row in first.msList)
            {
                Probe.Field<RichTextBox>(row, "rtbTitle").Text = string.Join("\n", Enumerable.Range(1, 12).Select(i => "Строка " + i));
            }
            Assert.False((bool)Probe.Call(first, "IsOverflowText"));
            Assert.Equal(first.msList[0].Height, first.msList[1].Height);
            Probe.Field<RichTextBox>(first.msList[1], "rtbTitle").Text = string.Join("\n", Enumerable.Range(1, 40).Select(i => "Строка " + i));
            Assert.True((bool)Probe.Call(first, "IsOverflowText"));
            editor.Dispose();
        }
    }
}
