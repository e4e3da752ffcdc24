using System;
namespace JalvaTor.ZalsaLio.Forms.events
{
    /// <summary>
    /// Carries the field of a macro string whose text no longer fits and the space in pixels
    /// still available for it.
    /// </summary>
    public class MacroStringEventArgs : EventArgs
    {
        private string fieldName;
        private int available_size;

        /// <summary>
        /// Имя поля (Tag ячейки макростроки)
        /// </summary>
        public string FieldName
        {
            get { return fieldName; }
        }

        /// <summary>
        /// Доступное место в пикселях
        /// </summary>
        public int Available_size
        {
            get { return available_size; }
        }

        public MacroStringEventArgs(string fieldName, int availableSize)
        {
            this.fieldName = fieldName;
            this.available_size = availableSize;
        }
    }
}
