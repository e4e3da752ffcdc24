/*
 * Returns the shared XmlParser.Instance, typed as IXmlParser.
 */
namespace JalvaTor.Framework.util.xml
{
    public class XmlParserImpl
    {
        public static IXmlParser GetInstance()
        {
            return XmlParser.Instance;
        }
    }
}
