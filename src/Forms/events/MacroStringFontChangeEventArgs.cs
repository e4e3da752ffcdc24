using System;

namespace JalvaTor.ZalsaLio.Forms.events
{
    /// <summary>
    /// Carries the new font size of a row and the field it was chosen for. The certificate
    /// editor's rows pass an empty field name, because all their fields share one size.
    /// </summary>
    public class MacroStringFontChangeEventArgs : EventArgs
    {
        private float newFontSize;
        private string fieldName;

        /// <summary>
        /// Новый размер шрифта
        /// </summary>
        public float NewFontSize
        {
            get { return newFontSize; }
        }

        /// <summary>
        /// Имя поля, для которого изменен шрифт
        /// </summary>
        public string FieldName
        {
            get { return fieldName; }
        }

        public MacroStringFontChangeEventArgs(float newFontSize, string fieldName)
        {
            this.newFontSize = newFontSize;
            this.fieldName = fieldName;
        }
    }
}
