using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTor.ZalsaLio.Forms.controls
{
    /// <summary>
    /// A TextBox that shows a grey hint (PromptText) while it is empty and not focused, and that
    /// can select its whole text when it gets the focus (FocusSelect).
    /// </summary>
    public class PromptedTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;

        private string promptText = String.Empty;
        private Font promptFont;
        private Color promptForeColor = SystemColors.GrayText;
        private bool focusSelect;
        // Set when the focus came with a mouse click, whose button-up would drop the selection.
        private bool selectOnMouseUp;

        public PromptedTextBox()
        {
            // Mono's TextBox installs a ContextMenu of its own, which wins over ContextMenuStrip;
            // on .NET it is null already.
            ContextMenu = null;
        }

        /// <summary>
        /// Подсказка, которая показывается в пустом поле
        /// </summary>
        [Category("Appearance"), DefaultValue("")]
        public string PromptText
        {
            get { return promptText; }
            set
            {
                promptText = value ?? String.Empty;
                Invalidate();
            }
        }

        /// <summary>
        /// Шрифт подсказки; без него подсказка пишется шрифтом поля
        /// </summary>
        [Category("Appearance")]
        public Font PromptFont
        {
            get { return promptFont ?? Font; }
            set
            {
                promptFont = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Цвет подсказки
        /// </summary>
        [Category("Appearance")]
        public Color PromptForeColor
        {
            get { return promptForeColor; }
            set
            {
                promptForeColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Выделять весь текст при получении фокуса
        /// </summary>
        [Category("Behavior"), DefaultValue(false)]
        public bool FocusSelect
        {
            get { return focusSelect; }
            set { focusSelect = value; }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (focusSelect)
            {
                SelectAll();
                selectOnMouseUp = MouseButtons != MouseButtons.None;
            }
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            if (selectOnMouseUp && SelectionLength == 0)
            {
                SelectAll();
            }
            selectOnMouseUp = false;
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            selectOnMouseUp = false;
            Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The box paints itself first; the hint is drawn over the empty box afterwards.
            if (m.Msg == WM_PAINT && TextLength == 0 && !Focused && !String.IsNullOrEmpty(promptText))
            {
                using (Graphics g = CreateGraphics())
                {
                    DrawPrompt(g);
                }
            }
        }

        private void DrawPrompt(Graphics g)
        {
            TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
            switch (TextAlign)
            {
                case HorizontalAlignment.Center:
                    flags |= TextFormatFlags.HorizontalCenter;
                    break;
                case HorizontalAlignment.Right:
                    flags |= TextFormatFlags.Right;
                    break;
                default:
                    flags |= TextFormatFlags.Left;
                    break;
            }
            TextRenderer.DrawText(g, promptText, PromptFont, ClientRectangle, promptForeColor, flags);
        }
    }
}
