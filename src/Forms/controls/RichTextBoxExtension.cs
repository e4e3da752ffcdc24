using System.Windows.Forms;

namespace JalvaTor.ZalsaLio.Forms.controls
{
    public static class RichTextBoxExtension
    {
        /// <summary>
        /// Height of the box's text, as MacroStringUtils.GetRichTextBoxHeight measures it.
        /// </summary>
        public static int GetRichTextBoxHeight(this RichTextBox ctrl)
        {
            return MacroStringUtils.GetRichTextBoxHeight(ctrl);
        }
    }
}
