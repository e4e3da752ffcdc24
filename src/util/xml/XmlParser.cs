/*
 * Turns XML into domain objects: a certificate package read from an encrypted zip file, and three
 * reference lists and a certificate change set built from content passed through the framework's
 * PreParse. The package path loads the document with a key taken from the Arm, fetches the named
 * XSD and validates against it, reads a lastKnownChange attribute, then deserializes each row
 * element into a Certificate and fills its dates by hand. The list parsers share one shape: they
 * return null if the document, its root or the node list is missing, and otherwise copy attributes
 * from each ROWDATA/ROW element. GetInstance returns whatever Init last stored in the shared
 * Instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.xml;
using static JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.ZalsaLio.models;
using FrameworkXmlParser = JalvaTor.Framework.util.xml.XmlParser;

namespace JalvaTor.ZalsaLio.util.xml
{
	public class XmlParser : AbstractXmlParser
	{
		// ============================ Common Methods  ============================

		public static void Init()
		{
			// Replaces the shared Instance held by the base class, so calling Init again swaps in
			// a new parser.
			Instance = new XmlParser();
		}

		protected static XmlParser GetInstance()
		{
			// The cast fails if Instance holds another AbstractXmlParser subtype.
			return (XmlParser)Instance;
		}

		public override IXmlParser GetXmlParser()
		{
			return XmlParserImpl.GetInstance();
		}

		// ============================ Package Methods  ============================
        
		public static PojoClasses.CertificatePackage ParseCertificatePackage(string filePath, Arm arm, string schema)
		{
			var certificatePackage = new PojoClasses.CertificatePackage();

            // The key comes from arm.ArmIcod.IcodInfo, so a null anywhere in that chain throws
            // before loading; a null document is reported with the schema name.
            XmlDocument doc = FrameworkXmlParser.Instance.LoadXmlFromDecrypteZipFile(filePath, arm.ArmIcod.IcodInfo.armKey);

			if (doc == null)
			{
				throw new AppParseException("error_readingXml_" + schema);
			}

			// The schema name selects the XSD; its content is parsed here only as a check, while
			// validation below works from the string itself.
			IXsdSchemaManager schemaManager = new XsdSchemaManager();
			XsdSchema xsdSchema = schemaManager.GetXsdSchemaByFileName(schema);

			if (xsdSchema == null)
			{
				throw new AppParseException("error_loading_xsd_" + schema);
			}

			string xsdString = xsdSchema.DecryptedContent;

            XmlDocument xsd = FrameworkXmlParser.Instance.LoadXml(xsdString);

			if (xsd == null)
			{
				throw new AppParseException("error_readingXml_" + schema);
			}

            var validator = new XmlSchemaValidator();
			bool valid = validator.ValidXmlDoc(doc, "", xsdString);

			if (!valid)
			{
				throw new AppParseException("error_schema_validate_" + schema, validator.ValidationError);
			}

			XmlElement root = doc.DocumentElement;
			XmlNode nodeToParse = null;
			if (root == null)
			{
				throw new AppParseException("error_parsing_certificatePackage_cantfindroot");
			}
			// Only the first arm element anywhere under the root is read; without one,
			// lastKnownChange keeps its default.
			nodeToParse = root.SelectSingleNode("descendant::arm");

			if (nodeToParse != null)
			{
				try
				{
					// A missing attribute makes GetNamedItem return null, and the
					// NullReferenceException from InnerText is caught below and means 0. A
					// non-numeric value such as "abc" makes int.Parse throw, and that error is
					// wrapped instead.
					string lastKnownChange = nodeToParse.Attributes.GetNamedItem("lastKnownChange").InnerText;
					if (!string.IsNullOrEmpty(lastKnownChange))
					{
						certificatePackage.lastKnownChange = int.Parse(lastKnownChange);
					}
				}
				catch (NullReferenceException)
				{
					certificatePackage.lastKnownChange = 0;
				}
				catch (Exception ex)
				{
					throw new AppParseException("error_parsing_certificatePackage_cantfindattribute_lastknownchange", ex);
				}
			}

			XmlNodeList rows = null;
			rows = root.SelectNodes("descendant::row");

			// SelectNodes gives an empty list when nothing matches, so the loop then adds no
			// certificates.
			if (rows == null)
			{
				return certificatePackage;
			}

			// One serializer, built before the loop, is reused for every row.
			XmlSerializer deserializer = new XmlSerializer(typeof(Certificate));

			foreach (XmlElement rowNode in rows)
			{
				try
				{
					// Each row is read from its own OuterXml, so the serializer sees the row as
					// the root of a standalone document.
					XmlReader reader = XmlReader.Create(new StringReader(rowNode.OuterXml));
					Certificate certificateObj = (Certificate)deserializer.Deserialize(reader);
					// The dates are set after deserialization and override it; an absent attribute
					// gives DateTime.MinValue, and DateTime.Parse reads with the current culture.
					certificateObj.Created = rowNode.Attributes.GetNamedItem("created") == null
												 ? DateTime.MinValue
												 : DateTime.Parse(rowNode.Attributes.GetNamedItem("created").InnerText);
					certificateObj.Modified = rowNode.Attributes.GetNamedItem("modified") == null
												  ? DateTime.MinValue
												  : DateTime.Parse(rowNode.Attributes.GetNamedItem("modified").InnerText);
					certificateObj.Issued = rowNode.Attributes.GetNamedItem("issued") == null
												? DateTime.MinValue
												: DateTime.Parse(rowNode.Attributes.GetNamedItem("issued").InnerText);
					certificateObj.Prepared = rowNode.Attributes.GetNamedItem("prepared") == null
												  ? DateTime.MinValue
												  : DateTime.Parse(rowNode.Attributes.GetNamedItem("prepared").InnerText);
					// ContractSigned is set only when the attribute is present and not empty;
					// otherwise it keeps whatever deserialization left.
					if (rowNode.Attributes.GetNamedItem("contractSigned") != null &&
						!String.IsNullOrEmpty(rowNode.Attributes.GetNamedItem("contractSigned").InnerText))
						certificateObj.ContractSigned = DateTime.Parse(rowNode.Attributes.GetNamedItem("contractSigned").InnerText);

					if (certificateObj != null)
					{
						certificateObj.Arm = arm;
						certificatePackage.certificates.Add(certificateObj);
					}
				}
				catch (Exception ex)
				{
					// A failure in any one row aborts the whole package; no partial result is
					// returned.
					throw new AppParseException("error_parsing_certificatePackage", ex);
				}
			}

			return certificatePackage;
		}
        // ============================ WMI Methods  ============================

		public static IList<Wmicod> ParseWmi(string content, string schema)
		{
			XmlDocument doc = FrameworkXmlParser.Instance.PreParse(content, schema);
			// GetWmi returns null when PreParse yields no document.
			return GetWmi(doc);
		}

		private static IList<Wmicod> GetWmi(XmlDocument doc)
		{
			if (doc == null)
			{
				return null;
			}

			XmlElement root = doc.DocumentElement;
			if (root == null)
			{
				return null;
			}

			// Only ROW elements that are direct children of a ROWDATA element, at any depth below
			// the root, are read.
			XmlNodeList wmiRows = root.SelectNodes("descendant::ROWDATA/ROW");
			if (wmiRows == null)
			{
				return null;
			}

			IList<Wmicod> wmiList = new List<Wmicod>();

			foreach (XmlElement wmiNode in wmiRows)
			{
				Wmicod wmiCode = new Wmicod();
				// A row lacking title, code or address throws a NullReferenceException that
				// nothing here catches, so one incomplete row fails the whole call.
				wmiCode.Title = wmiNode.Attributes.GetNamedItem("title").InnerText;
				wmiCode.Code = wmiNode.Attributes.GetNamedItem("code").InnerText;
				wmiCode.Address = wmiNode.Attributes.GetNamedItem("address").InnerText;
				wmiList.Add(wmiCode);
			}

			return wmiList;
		}

        /// ============================== OKCOD Methods ===============================
        public static IList<Okcod> ParseOkcod(string content, string schema)
		{
			XmlDocument doc = FrameworkXmlParser.Instance.PreParse(content, schema);
			return GetOkcod(doc);
		}

		private static IList<Okcod> GetOkcod(XmlDocument doc)
		{
			if (doc == null)
			{
				return null;
			}

			XmlElement root = doc.DocumentElement;
			if (root == null)
			{
				return null;
			}

			XmlNodeList okcodRows = root.SelectNodes("descendant::ROWDATA/ROW");
			if (okcodRows == null)
			{
				return null;
			}

			IList<Okcod> okcodList = new List<Okcod>();

			foreach (XmlElement okcodNode in okcodRows)
			{
				Okcod okcod = new Okcod();
				// As with the WMI rows, a missing title or code attribute fails the whole call.
				okcod.Title = okcodNode.Attributes.GetNamedItem("title").InnerText;
				okcod.Code = okcodNode.Attributes.GetNamedItem("code").InnerText;
				okcodList.Add(okcod);
			}

			return okcodList;
		}

        #region Ecod

		public static IList<Ecod> ParseEcod(string content, string schema)
        {
            XmlDocument doc = FrameworkXmlParser.Instance.PreParse(content, schema);
            return GetEcod(doc);
        }

        private static IList<Ecod> GetEcod(XmlDocument doc)
        {
            if (doc == null)
            {
                return null;
            }

            XmlElement root = doc.DocumentElement;
            if (root == null)
            {
                return null;
            }

            XmlNodeList ecodRows = root.SelectNodes("descendant::ROWDATA/ROW");
            if (ecodRows == null)
            {
                return null;
            }

            IList<Ecod> ecodList = new List<Ecod>();

            foreach (XmlElement ecodNode in ecodRows)
            {
                Ecod ecod = new Ecod();
                try
                {
                    // A missing or non-numeric code, for example "12a", is stored as 0 rather than
                    // failing the row.
                    ecod.Code = Int32.Parse(ecodNode.Attributes.GetNamedItem("code").InnerText);
                }
                catch (Exception)
                {
                    ecod.Code = 0;
                }
                // The title comes from the ru attribute, which must be present.
                ecod.Title = ecodNode.Attributes.GetNamedItem("ru").InnerText;
                ecodList.Add(ecod);
            }

            return ecodList;
        }
        #endregion Ecod


		public static CertificateChanges ParseChanges(string content, string schema)
		{
			XmlDocument doc = FrameworkXmlParser.Instance.PreParse(content, schema);
			return GetCertificateChanges(doc);
		}

		/// <summary>
		/// Without a clean element the result is a freshly constructed CertificateChanges, and any
		/// certificate-change elements are ignored.
		/// </summary>
		public static CertificateChanges GetCertificateChanges(XmlDocument doc)
		{
			CertificateChanges dataSourceChanges = new CertificateChanges();
			XmlElement root = doc.DocumentElement;
			if (root == null)
			{
				throw new AppParseException("error_parsing_changes_cantfindroot");
			}

			XmlNode cleanNode = root.SelectSingleNode("descendant::clean");

			if (cleanNode != null)
			{
				try
				{
					XmlSerializer deserializer = new XmlSerializer(typeof(CertificateChanges));
					XmlElement el = (XmlElement)cleanNode;
					XmlReader reader = XmlReader.Create(new StringReader(el.OuterXml));
					// The deserialized object replaces the one created above.
					dataSourceChanges = (CertificateChanges)deserializer.Deserialize(reader);
				}
				catch (Exception ex)
				{
					throw new AppParseException("error_parsing_cleantag", ex);
				}

				try
				{
                    XmlSerializer deserializer = new XmlSerializer(typeof(PojoClasses.CertificateChangeActs));

                    // These elements are searched from the root, not from the clean element, so
                    // they need not sit inside it.
                    XmlNodeList certificateChangeNodes = root.SelectNodes("descendant::certificate-change");
                    // Assigning a new list discards anything deserialization put into
                    // certificateList, so only the entries added below remain.
                    dataSourceChanges.certificateList = new List<CertificateChange>();
                    foreach (XmlElement item in certificateChangeNodes)
                    {
                        XmlReader reader = XmlReader.Create(new StringReader(item.OuterXml));
                        PojoClasses.CertificateChangeActs certificateChange = (PojoClasses.CertificateChangeActs)deserializer.Deserialize(reader);
                        if (certificateChange != null)
                        {
                            // Each element adds one entry, in document order.
                            dataSourceChanges.certificateList.Add(certificateChange.GetCertificateChange());
                        }
                    }
				}
				catch (Exception ex)
				{
					// A failure in any element discards the whole result.
					throw new AppParseException("error_parsing_certificate_changetag", ex);
				}
			}

			return dataSourceChanges;
		}
	}
}
