namespace JalvaTor.Framework.model
{
    /// <summary>
    /// An XML schema the sync files are validated against.
    /// </summary>
    public class XsdSchema
    {
        public XsdSchema(string fileName, string content)
        {
            FileName = fileName;
            DecryptedContent = content;
        }

        public string FileName { get; private set; }

        /// <summary>
        /// The schema's text.
        /// </summary>
        public string DecryptedContent { get; private set; }
    }
}
