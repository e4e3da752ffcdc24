using System.Collections;
using System.Collections.Generic;

namespace JalvaTor.ZalsaLio.models
{
    /// <summary>
    /// Counts of issued certificates and duplicates of a workplace for a period.
    /// </summary>
    public class CertificateStat
    {
        public string BelmevelInfo { get; set; }

        public string Arm { get; set; }

        public string DateFrom { get; set; }

        public string DateTo { get; set; }

        public IList<string> LstExporters { get; set; }

        public IList<string> LstGoods { get; set; }

        /// <summary>
        /// Rows [status name, count], the total last.
        /// </summary>
        public IList StatList { get; set; }
    }
}
