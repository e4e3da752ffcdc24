/*
 * Declares certificate operations: lookup by reference number, deletion, duplicate creation, and
 * per-Arm status counts returned as object-array rows.
 */
using System.Collections.Generic;
using JalvaTor.Framework.model;
using JalvaTor.ZalsaLio.models;

namespace JalvaTor.ZalsaLio.manager
{
    public interface ICertificateManager
    {
        Certificate GetCertificateByRefNo(string refNo);

        void DeleteCertificate(Certificate certificate);

        Certificate CreateDuplicateCertificate(Certificate certificate);

        IList<object[]> GetCertificatesStatusCount(Arm arm);
    }
}
