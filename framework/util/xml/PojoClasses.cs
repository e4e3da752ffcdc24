using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace JalvaTor.Framework.util.xml
{
    /// <summary>
    /// Data of the sync files: reference file versions and certificate changes.
    /// </summary>
    public class PojoClasses
    {
        /// <summary>
        /// A reference file on the server: its name and its version (an integer as text).
        /// </summary>
        public class FileVersion
        {
            public string name;
            public string version;
        }

        /// <summary>
        /// The change file's clean element: certificates created up to its date are deleted;
        /// certificateList holds the certificate changes of the file.
        /// </summary>
        [XmlRoot("clean")]
        public class CertificateChanges
        {
            [XmlIgnore]
            public DateTime? date;

            [XmlIgnore]
            public List<CertificateChange> certificateList = new List<CertificateChange>();

            /// <summary>
            /// The date as "dd.MM.yyyy HH:mm"; absent when there is none.
            /// </summary>
            [XmlAttribute("date")]
            public string XmlDate
            {
                get { return date == null ? null : date.Value.ToString("dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture); }
                set { date = string.IsNullOrEmpty(value) ? (DateTime?)null : DateTime.ParseExact(value, "dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture); }
            }
        }

        /// <summary>
        /// A change the server made to a certificate: its new reference number, blank number and status.
        /// </summary>
        public class CertificateChange
        {
            public int id;
            public DateTime date;
            public string oldReferenceNo;
            public int oldStatus;
            public string newReferenceNo;
            public int newStatus;
            public string oldBlankNoStr;
            public string newBlankNoStr;
        }
    }
}
