/*
 * Checks an XmlDocument against schema text given as a string. It returns true only when no error
 * was found, and ValidationError is reset on each call.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace JalvaTor.Framework.util.xml
{
    /// <summary>
    /// Validates a document against a schema text; ValidationError holds the first failure.
    /// </summary>
    public class XmlSchemaValidator
    {
        public Exception ValidationError { get; private set; }

        public bool ValidXmlDoc(XmlDocument doc, string ns, string xsdText)
        {
            ValidationError = null;
            try
            {
                XmlSchemaSet schemas = new XmlSchemaSet();
                // An empty namespace passes null, so the schema's own targetNamespace is used.
                schemas.Add(string.IsNullOrEmpty(ns) ? null : ns, XmlReader.Create(new StringReader(xsdText)));
                doc.Schemas = schemas;
                doc.Validate((sender, e) =>
                {
                    // Warnings are ignored and only the first error is kept; later errors do not
                    // replace it.
                    if (e.Severity == XmlSeverityType.Error && ValidationError == null)
                    {
                        ValidationError = e.Exception;
                    }
                });
            }
            catch (Exception ex)
            {
                // A schema that fails to load, or a validation that throws, is reported the same
                // way and gives false.
                ValidationError = ex;
            }
            return ValidationError == null;
        }
    }
}
