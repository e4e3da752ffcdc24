/*
 * Measures how tall RichTextBox controls inside a MacroString's tlpMain panel need to be for their
 * text, and resizes the MacroString to the tallest of five fields found by their Tag. Field
 * lookups match the Tag string exactly and accept only controls whose type is exactly RichTextBox.
 * The IsFullText checks compare a height against fixed pixel limits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTor.Framework;

namespace JalvaTor.ZalsaLio.Forms.controls
{
    public class MacroStringUtils
    {
        #region constants
        /// <summary>
        /// Evaluates to 96 px; the other height limits below share this value.
        /// </summary>
        private const int grafa1_text_height_px = 12 * 2 * 4;
        /// <summary>
        /// Evaluates to 348 px.
        /// </summary>
        private const int grafa1_width_px = 116 * 3;

        private const int grafa2_text_height_px = 12 * 2 * 4;
        private const int grafa2_width_px = 116 * 3;

        private const int grafa3_text_height_px = 12 * 2 * 4;
        private const int grafa5_text_height_px = 12 * 2 * 4;
        #endregion

        /// <summary>
        /// True only when the height is strictly above 96, so exactly 96 returns false.
        /// </summary>
        public static bool IsFullTextGrafa1(int newHeight)
        {
            return newHeight > grafa1_text_height_px;
        }

        public static bool IsFullTextGrafa2(int newHeight)
        {
            return newHeight > grafa2_text_height_px;
        }
        
        public static bool IsFullTextGrafa3(int newHeight)
        {
            return newHeight > grafa3_text_height_px;
        }
        
        public static bool IsFullTextGrafa5(int newHeight)
        {
            return newHeight > grafa5_text_height_px;
        }

        /// <summary>
        /// Line count times the height of one measured space, plus the border taken from Bounds
        /// minus ClientSize; e.g. 3 lines at 15 px with a 4 px border gives 49.
        /// </summary>
        public static int GetRichTextBoxHeight(RichTextBox ctrl)
        {
            Font font = ctrl.Font;
            int textLength = ctrl.Text.Length;
            // GetLineFromCharIndex is zero-based, so adding one turns the last line's index into a
            // count; empty text still counts as one line.
            int total_lines = ctrl.GetLineFromCharIndex(textLength) + 1;
            int rtbMargin = ctrl.Bounds.Height - ctrl.ClientSize.Height;
            float textHeight = TextRenderer.MeasureText(" ", font).Height * total_lines + rtbMargin;
            return (int) textHeight;
        }

        /// <summary>
        /// Same formula as above, but with a caller-given line count in place of the text's actual
        /// lines.
        /// </summary>
        public static int GetRichTextBoxHeightLines(RichTextBox ctrl, int line_count)
        {
            Font font = ctrl.Font;

            int rtbMargin = ctrl.Bounds.Height - ctrl.ClientSize.Height;
            float textHeight = TextRenderer.MeasureText(" ", font).Height * line_count + rtbMargin;
            return (int)textHeight;
        }

        /// <summary>
        /// Uses the first matching control in collection order and returns 0 when no RichTextBox
        /// carries that Tag.
        /// </summary>
        public static int GetRichTextBoxHeightLines(MacroString ctrl, string fieldName, int line_count)
        {
            foreach ( Control x in ctrl.tlpMain.Controls)
                if (x.Tag != null && ((string)x.Tag).Equals(fieldName) && x.GetType().Equals(typeof(RichTextBox)))
                {
                    return GetRichTextBoxHeightLines((RichTextBox)x, line_count);
                }

            return 0;
        }

        /// <summary>
        /// Returns 0 when no match is found, just like the line-count overload.
        /// </summary>
        public static int GetRichTextBoxHeight(MacroString ctrl, String fieldName)
        {
            foreach (Control x in ctrl.tlpMain.Controls) 
                if (x.Tag != null && ((string)x.Tag).Equals(fieldName) && x.GetType().Equals(typeof(RichTextBox)))
                {                    
                    return GetRichTextBoxHeight((RichTextBox)x);
                }

            return 0;
        }

        /// <summary>
        /// Fields that are absent keep height 0, so MinimumSize.Height decides when nothing is
        /// found or all text is short.
        /// </summary>
        public static void SetHeightMacroStringByTextBound(MacroString ctrl)
        {
            int rtb_package_height = 0;
            int rtb_title_height = 0;
            int rtb_origin_height = 0;
            int rtb_brutto_height = 0;
            int rtb_docs_height = 0;

            foreach (Control x in ctrl.tlpMain.Controls)
                if (x.GetType().Equals(typeof(RichTextBox)) && x.Tag != null && !string.IsNullOrEmpty((string)x.Tag))
                {
                    if (((string)x.Tag).Equals("PackageCount"))
                        rtb_package_height = GetRichTextBoxHeight((RichTextBox) x);
                    if (((string) x.Tag).Equals("Title"))
                        rtb_title_height = GetRichTextBoxHeight((RichTextBox) x);
                    if (((string) x.Tag).Equals("Origin"))
                        rtb_origin_height = GetRichTextBoxHeight((RichTextBox) x);
                    if (((string) x.Tag).Equals("Brutto"))
                        rtb_brutto_height = GetRichTextBoxHeight((RichTextBox) x);
                    if (((string) x.Tag).Equals("Documents"))
                        rtb_docs_height = GetRichTextBoxHeight((RichTextBox) x);
                 }

            // Takes the largest of the five heights and the minimum; e.g. heights 49, 64, 0, 0, 0
            // with a 40 px minimum set 64.
            ctrl.Height = Math.Max(Math.Max(Math.Max(rtb_package_height, rtb_title_height), Math.Max(rtb_origin_height, rtb_brutto_height)), Math.Max(rtb_docs_height, ctrl.MinimumSize.Height)); 
        }

        /// <summary>
        /// Only a strictly larger font replaces the current pick, so on ties the earlier control's
        /// Tag wins; returns an empty string if no TextBox or RichTextBox exists.
        /// </summary>
        public static String GetColumnNameMaximumHeightFont(MacroString ctrl)
        {
            String columnName = String.Empty;
            float fontSizeMax = 0;
            foreach (Control x in ctrl.tlpMain.Controls)
                if (x.GetType().Equals(typeof(RichTextBox)) || x.GetType().Equals(typeof(TextBox)))
                {
                    if (x.Font.Size > fontSizeMax)
                    {
                        fontSizeMax = x.Font.Size;
                        columnName = (string)x.Tag;
                    }
                }
            return columnName;
        }

    }

}
