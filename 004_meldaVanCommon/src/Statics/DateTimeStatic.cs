/*
 * Give midnight on the first and last day of the current local month; each property reads
 * DateTime.Now separately.
 */
using System;

namespace meldaVan.Common.Statics
{
    public static class DateTimeStatic
    {
        public static DateTime FirstOfCurrentMonth { get { var now = DateTime.Now; return new DateTime(now.Year, now.Month, 1); } }
        public static DateTime LastOfCurrentMonth { get { var now = DateTime.Now; return new DateTime(now.Year, now.Month, DateTime.DaysInMonth(now.Year, now.Month)); } }
    }
}
