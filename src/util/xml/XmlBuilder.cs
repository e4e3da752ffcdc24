/*
 * Builds the dataPacket XML that carries an Arm's details and its certificates. XmlSerializer
 * serializes the ArmInfo snapshot and each certificate separately, and each result has its XML
 * declaration stripped. The pieces are then appended line by line inside a hand-written dataPacket
 * element. BuildCertificatePackage uses the host-probed ArmInfo, while the local-file variant
 * writes its own declaration, header attributes from the Arm and a minimal arm element. Errors
 * surface as AppXMLBuiderException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Management;
using System.Text;
using System.Xml.Serialization;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.ZalsaLio.manager;
using JalvaTor.ZalsaLio.models;

namespace JalvaTor.ZalsaLio.util.xml
{
    public class XmlBuilder
    {
        private static string BuildArmInfo(Arm arm)
        {
            try
            {
                PojoClasses.ArmInfo armInfo = new PojoClasses.ArmInfo(arm);
                XmlSerializer xmlSerializer = new XmlSerializer(armInfo.GetType());

                //Remove unnecessary namespaces
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                // An empty prefix mapped to an empty namespace keeps the serializer from adding
                // xsi and xsd declarations to the root element.
                namespaces.Add(String.Empty, String.Empty);

                //Serialize
                var xml = new StringBuilder();
                var writer = new StringWriter(xml, CultureInfo.InvariantCulture);
                xmlSerializer.Serialize(writer, armInfo, namespaces);
                // Cuts the "<?xml ...?>" declaration so the fragment can sit inside dataPacket.
                // Because the declaration starts at index 0, the count IndexOf("?>") + 2 is
                // exactly its length, so 39 characters go for a declaration ending at index 37.
                return xml.ToString().Remove(xml.ToString().IndexOf("<?"), xml.ToString().IndexOf("?>") + 2);
            }
            catch (Exception ex)
            {
                // Constructing ArmInfo also runs inside this try, so failures while gathering its
                // data are reported under this message key as well.
                throw new AppXMLBuiderException("error_buildingxml_arminfo", ex);
            }
        }

        private static string BuildCertificate(Certificate certificate)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(certificate.GetType());

                //Remove unnecessary namespaces
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                namespaces.Add(String.Empty, String.Empty);

                //Serialize
                var xml = new StringBuilder();
                var writer = new StringWriter(xml, CultureInfo.InvariantCulture);
                xmlSerializer.Serialize(writer, certificate, namespaces);
                return xml.ToString().Remove(xml.ToString().IndexOf("<?"), xml.ToString().IndexOf("?>") + 2);
            }
            catch (Exception ex)
            {
                throw new AppXMLBuiderException("error_buildingxml_certificate", ex);
            }
        }

        public static string BuildCertificatePackage(Arm arm, IList<Certificate> certificates)
        {
            try
            {
                StringBuilder xml = new StringBuilder();

                xml.AppendLine("<dataPacket version=\"2.0\" name=\"mcod\">");
                xml.AppendLine(BuildArmInfo(arm));
                // Certificates are written in list order, one serialized element per line; an
                // empty list gives a packet holding only the arm element.
                foreach (Certificate certificate in certificates)
                {
                    xml.AppendLine(BuildCertificate(certificate));
                }
                xml.AppendLine("</dataPacket>");
                return xml.ToString();
            }
            catch (AppXMLBuiderException ex)
            {
                throw ex;
            }
            catch (Exception exc)
            {
                throw new AppXMLBuiderException("error_buildxml", exc);
            }
        }


        public static string BuildCertificatePackageForLocalFile(IList<Certificate> certificates, Arm arm)
        {
            try
            {
                StringBuilder xml = new StringBuilder();
                xml.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>");
                // Header values are concatenated directly into the attributes, and DateOfCreate is
                // the current date formatted as dd.MM.yyyy.
                xml.AppendLine("<dataPacket version=\"2.0\" name=\"mcod\" Program=\"GZEXP.exe\" NumBELMEVEL=\"" + arm.Belmevel.Idx + "\" NumARM=\"" + arm.Idx + "\" ProgramVersion=\"" + arm.ArmVersion + "\" ProgramFullVersion=\"" + arm.ArmFullVersion + "\" DateOfCreate=\"" + DateTime.Now.ToString("dd.MM.yyyy") + "\">");
                // Only lastKnownChange is written, taken from the first ArmSyncInfos entry, or "0"
                // when the collection is null or empty or its first entry is null.
                xml.AppendLine("<arm lastKnownChange=\"" + (arm.ArmSyncInfos != null && arm.ArmSyncInfos.Count != 0 && arm.ArmSyncInfos[0] != null ? arm.ArmSyncInfos[0].LastChangeId.ToString() : "0") + "\"/>");
                foreach (Certificate certificate in certificates)
                {
                    xml.AppendLine(BuildCertificate(certificate));
                }
                xml.AppendLine("</dataPacket>");
                return xml.ToString();
            }
            catch (AppXMLBuiderException ex)
            {
                throw ex;
            }
            catch (Exception exc)
            {
                throw new AppXMLBuiderException("error_buildxml", exc);
            }
        }
    }
}
