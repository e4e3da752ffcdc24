using System;
namespace JalvaTor.ZalsaLio.Forms.events
{
    /// <summary>
    /// Carries the field of a macro string whose text shrank, the space in pixels it freed and the
    /// caret position to keep in that field.
    /// </summary>
    public class MacroStringMinimizeEventArgs : MacroStringEventArgs
    {
        private int current_cursor_pos;

        /// <summary>
        /// Позиция курсора в поле
        /// </summary>
        public int Current_cursor_pos
        {
            get { return current_cursor_pos; }
        }

        public MacroStringMinimizeEventArgs(string fieldName, int availableSize, int currentCursorPos)
            : base(fieldName, availableSize)
        {
            this.current_cursor_pos = currentCursorPos;
        }
    }
}
