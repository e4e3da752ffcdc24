namespace JalvaTor.Framework.util.xml
{
    /// <summary>
    /// The framework's XML loader (XmlParser), as a program's parser hands it on.
    /// </summary>
    public interface IXmlParser
    {
    }
}
