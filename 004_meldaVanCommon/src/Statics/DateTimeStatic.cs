using System;

namespace meldaVan.Common.Statics
{
    public static class DateTimeStatic
    {
        /// <summary>
        /// Local date at midnight, day 1.
        /// </summary>
        public static DateTime FirstOfCurrentMonth { get { return new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1); } }
        /// <summary>
        /// DaysInMonth handles leap years, e.g. 29 for February in a leap year.
        /// </summary>
        public static DateTime LastOfCurrentMonth { get { return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)); } }
    }
}
