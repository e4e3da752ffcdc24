using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.util.xml
{
    /// <summary>
    /// Loads the XML of sync files: plain text checked against a named schema, and certificate
    /// packages, which are zip archives encrypted for one workplace.
    /// </summary>
    public class XmlParser : IXmlParser
    {
        public static XmlParser Instance
        {
            get { return Nested.XmlParser; }
        }

        private class Nested
        {
            static Nested()
            {
            }

            internal static readonly XmlParser XmlParser = new XmlParser();
        }

        /// <summary>
        /// The document, or null when the text is no XML.
        /// </summary>
        public XmlDocument LoadXml(string xml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                return doc;
            }
            catch (XmlException)
            {
                return null;
            }
        }

        /// <summary>
        /// Loads the text and validates it against the schema of that file name.
        /// </summary>
        public XmlDocument PreParse(string content, string xsdFileName)
        {
            XmlDocument doc = LoadXml(content);
            if (doc == null)
            {
                throw new AppParseException("error_readingXml_" + xsdFileName);
            }
            XsdSchema schema = new XsdSchemaManager().GetXsdSchemaByFileName(xsdFileName);
            if (schema == null)
            {
                throw new AppParseException("error_loading_xsd_" + xsdFileName);
            }
            XmlSchemaValidator validator = new XmlSchemaValidator();
            if (!validator.ValidXmlDoc(doc, "", schema.DecryptedContent))
            {
                throw new AppParseException("error_schema_validate_" + xsdFileName, validator.ValidationError);
            }
            return doc;
        }

        /// <summary>
        /// A certificate package: the file is a 16-byte IV and the AES-256-CBC ciphertext (key:
        /// SHA-256 of the workplace key, UTF-8) of a zip archive whose first entry is the XML.
        /// Null when the file cannot be decrypted, unpacked or loaded.
        /// </summary>
        public XmlDocument LoadXmlFromDecrypteZipFile(string filePath, string key)
        {
            try
            {
                byte[] data = File.ReadAllBytes(filePath);
                using (Aes aes = Aes.Create())
                using (SHA256 sha = SHA256.Create())
                {
                    aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                    byte[] iv = new byte[16];
                    Array.Copy(data, iv, 16);
                    aes.IV = iv;
                    byte[] zip = aes.CreateDecryptor().TransformFinalBlock(data, 16, data.Length - 16);
                    using (ZipArchive archive = new ZipArchive(new MemoryStream(zip), ZipArchiveMode.Read))
                    using (StreamReader reader = new StreamReader(archive.Entries[0].Open(), Encoding.UTF8))
                    {
                        return LoadXml(reader.ReadToEnd());
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
