using System;
namespace JalvaTor.ZalsaLio.Forms.events
{
    /// <summary>
    /// Carries the name of the field whose text must be split again after the macro string size
    /// changes.
    /// </summary>
    public class AfterMacroStringSizeChangeEventArgs : EventArgs
    {
        private string fieldName;
        /// <summary>
        /// Имя поля, для которого необходимо интеллектуальная разбивка текста
        /// </summary>
        public string FieldName
        {
            get { return fieldName; }
        }

        public AfterMacroStringSizeChangeEventArgs(string fieldName)
        {
            this.fieldName = fieldName;
        }
    }
}
