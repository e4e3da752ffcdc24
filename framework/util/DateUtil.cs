/*
 * Static date helpers: year and day bounds computed as the first instant and the last tick before
 * the next period, plus the current year's last digit and Unix seconds.
 */
using System;

namespace JalvaTor.Framework.util
{
    public static class DateUtil
    {
        /// <summary>
        /// Last digit of the current year, the first character of a reference number.
        /// </summary>
        public static string GetLastNumOfYear()
        {
            // A year ending in 7 gives "7", so the digit repeats every ten years.
            return (DateTime.Now.Year % 10).ToString();
        }

        public static DateTime BeginOfYear(DateTime date)
        {
            return new DateTime(date.Year, 1, 1);
        }

        public static DateTime EndOfYear(DateTime date)
        {
            // Ends one tick before the next 1 January, so an inclusive range test covers all of 31
            // December.
            return BeginOfYear(date).AddYears(1).AddTicks(-1);
        }

        public static DateTime BeginOfDay(DateTime date)
        {
            return date.Date;
        }

        public static DateTime EndOfDay(DateTime date)
        {
            return date.Date.AddDays(1).AddTicks(-1);
        }

        /// <summary>
        /// Seconds since 1970-01-01 UTC.
        /// </summary>
        public static long currentTimeSeconds()
        {
            // The cast drops fractional seconds, and UtcNow keeps the result free of the local
            // time zone.
            return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }
    }
}
