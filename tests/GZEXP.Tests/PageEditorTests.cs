using System.Linq;
using JalvaTor.Framework.model;
using JalvaTor.ZalsaLio.action;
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
        /// goods row and adds rows (Mono cannot show the sheets: their Load needs user32).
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
            editor.Dispose();
        }
    }
}
