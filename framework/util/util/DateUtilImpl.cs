using System;

namespace JalvaTor.Framework.util.util
{
    public class DateUtilImpl
    {
        public enum DateComparisonResult
        {
            Earlier,
            NotEarlier
        }

        /// <summary>
        /// Earlier when the date lies more than two months before now.
        /// </summary>
        public static DateComparisonResult DateLessThen2Month(DateTime date)
        {
            return date < DateTime.Now.AddMonths(-2) ? DateComparisonResult.Earlier : DateComparisonResult.NotEarlier;
        }
    }
}
