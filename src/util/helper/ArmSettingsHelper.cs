using System;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;

namespace JalvaTor.ZalsaLio.util.helper
{
    /// <summary>
    /// The workplace's numbering settings: the range of reference numbers and the year the range
    /// was last renewed ("RangeModifyYear").
    /// </summary>
    public static class ArmSettingsHelper
    {
        private const int DefaultReferenceNrStart = 1;
        private const int DefaultReferenceNrEnd = 999999;

        /// <summary>
        /// Year the range was last renewed; 0 when no year was stored before.
        /// </summary>
        public static int RangeModifyYear;

        public static int ReferenceNrStart;

        public static int ReferenceNrEnd;

        /// <summary>
        /// Loads the arm's settings, stores the defaults of those that are unset and keeps the
        /// numbering values in the static fields. A first start stores the current year as the
        /// renewal year, while RangeModifyYear stays 0 for this run.
        /// </summary>
        public static void InitDefaultArmSettings(this ArmSettings settings, Arm arm)
        {
            IArmManager manager = ArmManager.Instance;
            manager.LoadArmSettings(arm);

            if (settings.GetInt("ReferenceNrStart") == 0)
            {
                settings.SetValue("ReferenceNrStart", DefaultReferenceNrStart);
            }
            if (settings.GetInt("ReferenceNrEnd") == 0)
            {
                settings.SetValue("ReferenceNrEnd", DefaultReferenceNrEnd);
            }
            RangeModifyYear = settings.GetInt("RangeModifyYear");
            if (RangeModifyYear == 0)
            {
                settings.SetValue("RangeModifyYear", DateTime.Now.Year);
            }
            ReferenceNrStart = settings.GetInt("ReferenceNrStart");
            ReferenceNrEnd = settings.GetInt("ReferenceNrEnd");

            manager.SaveArmSettings(arm);
        }

        /// <summary>
        /// Starts the numbering of a new year: the default range, renewed this year.
        /// </summary>
        public static void ResetRange(this ArmSettings settings, Arm arm)
        {
            settings.SetValue("ReferenceNrStart", DefaultReferenceNrStart);
            settings.SetValue("ReferenceNrEnd", DefaultReferenceNrEnd);
            settings.SetValue("RangeModifyYear", DateTime.Now.Year);
            RangeModifyYear = DateTime.Now.Year;
            ReferenceNrStart = DefaultReferenceNrStart;
            ReferenceNrEnd = DefaultReferenceNrEnd;

            ArmManager.Instance.SaveArmSettings(arm);
        }
    }
}
