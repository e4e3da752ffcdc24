using System.Collections.Generic;
using System.Drawing;

namespace JalvaTor.ZalsaLio.models
{
    /// <summary>
    /// Status of a certificate as stored in CERTIFICATE.STATUS; 0 is "any status" in the search.
    /// </summary>
    public enum CertificateStatus
    {
        Any = 0,
        ISSUED = 7,
        CORRUPTED = 8,
        CANCELED = 9,
        DUPLICATED = 10,
        /// <summary>
        /// A draft: its reference number counts as taken (GenerateNextReferenceNr counts 7, 9, 10,
        /// 11 and 12), so two drafts never get the same number.
        /// </summary>
        FORM = 11
    }

    /// <summary>
    /// Kind of certificate the program makes.
    /// </summary>
    public enum CertificateType
    {
        ZalsaLio = 0
    }

    public static class ExtentionCertificateStatus
    {
        private static readonly Dictionary<CertificateStatus, string> names = new Dictionary<CertificateStatus, string>
        {
            { CertificateStatus.Any, "any" }, { CertificateStatus.ISSUED, "issued" }, { CertificateStatus.CORRUPTED, "corrupted" },
            { CertificateStatus.CANCELED, "canceled" }, { CertificateStatus.DUPLICATED, "duplicated" }, { CertificateStatus.FORM, "form" }
        };

        /// <summary>
        /// Resource key of the status's name, e.g. "certificate_status_issued" ("certificate_status_12"
        /// for a status without a name).
        /// </summary>
        public static string GetDescription(this CertificateStatus status)
        {
            string name;
            return "certificate_status_" + (names.TryGetValue(status, out name) ? name : ((int)status).ToString());
        }

        public static string GetDescription(int status)
        {
            return GetStatusByValue(status).GetDescription();
        }

        public static CertificateStatus GetStatusByValue(int status)
        {
            return (CertificateStatus)status;
        }

        /// <summary>
        /// The statuses of the search's combo, "any" first.
        /// </summary>
        public static IEnumerable<CertificateStatus> GetValuesByCertificateType(CertificateType type)
        {
            return new[]
            {
                CertificateStatus.Any, CertificateStatus.FORM, CertificateStatus.ISSUED,
                CertificateStatus.CORRUPTED, CertificateStatus.CANCELED, CertificateStatus.DUPLICATED
            };
        }

        /// <summary>
        /// Back colour of a row of the list.
        /// </summary>
        public static Color GetColor(this CertificateStatus status)
        {
            switch (status)
            {
                case CertificateStatus.ISSUED:
                    return Color.Honeydew;
                case CertificateStatus.CORRUPTED:
                    return Color.MistyRose;
                case CertificateStatus.CANCELED:
                    return Color.Gainsboro;
                case CertificateStatus.DUPLICATED:
                    return Color.LightYellow;
                default:
                    return Color.White;
            }
        }
    }
}
