namespace JalvaTor.Framework.util.xml
{
    /// <summary>
    /// Base of a program's parser of sync files.
    /// </summary>
    public abstract class AbstractXmlParser
    {
        /// <summary>
        /// The program's parser, set by its Init.
        /// </summary>
        protected static AbstractXmlParser Instance { get; set; }

        public abstract IXmlParser GetXmlParser();
    }
}
