/*
 * Formats, converts and counts DateTime values. The local-time string helpers call ToLocalTime and
 * then the culture-dependent short or long formatters. The Formated and PrintAll helpers use fixed
 * day-first patterns, and each DateTime? overload returns an empty string when there is no value.
 * The remaining helpers compute Unix-style timestamps without any time-zone handling, week numbers
 * and week start dates, weekday and Friday counts, business days and workday offsets, and
 * conversion to a system time zone.
 */
namespace meldaVan.Common.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    public static class DateTimeExtensions
    {
        // Define local/common string formats
        const string FormatShortDatetime = "dd-MM-yyyy HH:mm";
        const string FormatLongDatetime = "dd-MM-yyyy HH:mm:ss";
        /// <summary>
        /// HH is the 24-hour clock and fffffff prints seven fractional-second digits, the full tick
        /// resolution, so PrintAll loses no precision.
        /// </summary>
        const string FormatExactDatetime = "dd-MM-yyyy HH:mm:ss.fffffff";

        /// <summary>
        /// Converts the date to local time
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime ToLocalUserTime(this DateTime date)
        {
            // ToLocalTime treats a Kind of Unspecified as UTC and returns a Local value unchanged,
            // so the input's Kind decides whether the hours shift.
            return date.ToLocalTime();
        }

        public static String ToShortLocalUserTimeString(this DateTime date)
        {
            return date.ToLocalTime().ToShortDateTimeString();
        }

        public static String ToShortLocalUserTimeString(this DateTime? date)
        {
            // An empty nullable gives an empty string instead of throwing.
            return !date.HasValue ? "" : date.Value.ToLocalTime().ToShortDateTimeString();
        }

        public static string ToLongLocalUserTimeString(this DateTime date)
        {
            // The value is converted to local time first, then formatted with the current
            // culture's long date and long time patterns.
            return date.ToLocalTime().ToLongDateTimeString();
        }

        public static string ToLongLocalUserTimeString(this DateTime? date)
        {
            return !date.HasValue ? "" : date.Value.ToLocalTime().ToLongDateTimeString();
        }

        /// <summary>
        /// Converts the TimeSpan to double. Takes the TotalHours property.
        /// </summary>
        /// <param name="ts"></param>
        /// <returns></returns>
        public static double ToDouble(this TimeSpan ts)
        {
            // TotalHours is fractional: 90 minutes gives 1.5, and a negative span gives a negative
            // value.
            return ts.TotalHours;
        }

        public static String ToLongDateTimeString(this DateTime date)
        {
            // Both halves use the current thread culture's patterns, so the text changes with
            // culture.
            return string.Format("{0} {1}", date.ToLongDateString(), date.ToLongTimeString());
        }

        public static String ToLongDateTimeString(this DateTime? date)
        {
            return !date.HasValue ? "" : string.Format("{0} {1}", date.Value.ToLongDateString(),
                                                       date.Value.ToLongTimeString());
        }

        public static String ToShortDateTimeString(this DateTime date)
        {
            // Joins the culture's short date and short time with one space.
            return string.Format("{0} {1}", date.ToShortDateString(), date.ToShortTimeString());
        }

        public static String ToShortDateTimeString(this DateTime? date)
        {
            return !date.HasValue ? "" : string.Format("{0} {1}", date.Value.ToShortDateString(),
                                                       date.Value.ToShortTimeString());
        }

        public static String ToLongFormatedDateTimeString(this DateTime date)
        {
            // In a custom pattern the ':' is replaced by the current culture's time separator,
            // while '-' stays literal.
            return date.ToString(FormatLongDatetime);
        }

        public static String ToLongFormatedDateTimeString(this DateTime? date)
        {
            return !date.HasValue ? "" : date.Value.ToString(FormatLongDatetime);
        }

        public static String ToShortFormatedDateTimeString(this DateTime date)
        {
            return date.ToString(FormatShortDatetime);
        }

        public static String ToShortFormatedDateTimeString(this DateTime? date)
        {
            return !date.HasValue ? "" : date.Value.ToString(FormatShortDatetime);
        }

        public static String PrintAll(this DateTime date)
        {
            return date.ToString(FormatExactDatetime);
        }

        public static String PrintAll(this DateTime? date)
        {
            return !date.HasValue ? "" : date.Value.ToString(FormatExactDatetime);
        }

        /// <summary>
        /// Converts DateTime object to TimeSpan
        /// </summary>
        /// <param name="date">DateTime to convert</param>
        /// <returns>Equivalent TimeSpan</returns>
        public static TimeSpan ToTimeSpan(this DateTime date)
        {
            // Only the hour, minute and second are kept; the date and milliseconds are dropped, so
            // 14:30:15.900 gives 14:30:15.
            return new TimeSpan(date.Hour, date.Minute, date.Second);
        }

        public static double ToUnixTimeStamp(this DateTime date)
        {
            return date.ToUnixTimeStamp(true);
        }

        public static double ToUnixTimeStamp(this DateTime date, Boolean midnight)
        {
            // Subtract ignores Kind, so the result counts seconds from the Unix epoch only when
            // date is already UTC. With midnight false the reference is noon, so one day after the
            // epoch's midnight gives 43200 instead of 86400. Math.Round with 0 digits rounds
            // halves to even, so 2.5 gives 2.
            return Math.Round(date.Subtract(new DateTime(1970, 1, 1, midnight ? 0 : 12, 0, 0)).TotalSeconds, 0);
        }

        public static double ToUnixTimeStampMilliseconds(this DateTime date)
        {
            return date.ToUnixTimeStampMilliseconds(true);
        }

        public static double ToUnixTimeStampMilliseconds(this DateTime date, Boolean midnight)
        {
            // Uses the same reference choice in milliseconds: one day after the midnight reference
            // gives 86400000.
            return Math.Round(date.Subtract(new DateTime(1970, 1, 1, midnight ? 0 : 12, 0, 0)).TotalMilliseconds, 0);
        }

        /// <summary>
        /// Get the week of the year for a given DateTime object.
        /// </summary>
        /// <param name="date">The DateTime to evaluate.</param>
        /// <param name="ci">Culture to use for calendar</param>
        /// <returns>The week of the year.</returns>
        /// This method uses the given culture to get the CalendarWeekRule and FirstDayOfWeek 
        /// values used to determine the week of the year.
        public static int GetWeekNumber(this DateTime date, CultureInfo ci)
        {
            // Get the calendar and DateTimeFormatInfo of the given culture.
            Calendar cal = ci.Calendar;
            // The week rule and first weekday come from the culture, so the same date can get
            // different week numbers under different cultures.
            var dfi = ci.DateTimeFormat;

            // Get the week of the year for the specified DateTime value.
            return cal.GetWeekOfYear(date, dfi.CalendarWeekRule, dfi.FirstDayOfWeek);
        }

        public static DateTime FixForJavascript(this DateTime date)
        {
            // SpecifyKind only relabels Kind as Local; the ticks stay the same, so no hours shift.
            return DateTime.SpecifyKind(date, DateTimeKind.Local);
        }

        public static double GetBusinessDays(this DateTime startDate, DateTime endDate, Boolean includeEndDate = false, List<DateTime> bankHolidays = null)
        {
            // Weekdays are estimated as total days times 5/7, corrected by the weekday-number gap
            // times 2/7. For example, Monday to the next Monday gives (35 - 0)/7 = 5, and Monday
            // to Friday gives (20 + 8)/7 = 4 with the end excluded. TotalDays keeps any time of
            // day, so the result can be fractional.
            var businessDays = (includeEndDate ? 1 : 0) + ((endDate - startDate).TotalDays * 5 - ((int)startDate.DayOfWeek - (int)endDate.DayOfWeek) * 2) / 7;

            if (endDate.DayOfWeek == DayOfWeek.Saturday) businessDays--;
            if (startDate.DayOfWeek == DayOfWeek.Sunday) businessDays--;

            if (bankHolidays != null)
            {
                // Each distinct holiday is subtracted once, and only if it is a weekday inside the
                // inclusive range. The comparison uses the full DateTime, so a midnight holiday on
                // the start date is skipped when startDate carries a 09:00 time.
                var distinctBankHH = new HashSet<DateTime>();
                foreach (var bankHH in bankHolidays)
                {
                    if (!distinctBankHH.Contains(bankHH))
                    {
                        if (startDate <= bankHH && bankHH <= endDate)
                            if (bankHH.DayOfWeek != DayOfWeek.Saturday && bankHH.DayOfWeek != DayOfWeek.Sunday)
                                businessDays--;
                        distinctBankHH.Add(bankHH);
                    }
                }
            }

            return businessDays;
        }

        public static int WeekdaysInMonth(this DateTime date)
        {
            // Builds every day from 1 to DaysInMonth (28 to 31) in date's month and counts Monday
            // to Friday; only Year and Month of date matter.
            var count =
                Enumerable.Range(1, DateTime.DaysInMonth(date.Year, date.Month))
                          .Select(d => new DateTime(date.Year, date.Month, d))
                          .Count(d => d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday);
            return count;
        }

        public static int WeekdaysInPeriod(this DateTime current, DateTime endDate)
        {
            var count = 0;
            // Steps whole days from current up to, but not including, endDate, keeping the time of
            // day. An endDate not after current gives 0, and Monday to the next Monday gives 5.
            for (; current < endDate; current = current.AddDays(1))
                if (current.DayOfWeek != DayOfWeek.Saturday && current.DayOfWeek != DayOfWeek.Sunday) count++;
            return count;
        }

        public static int FridaysInMonth(this DateTime date)
        {
            // Gives 4 or 5, depending on the month's length and the weekday it starts on.
            var count =
                Enumerable.Range(1, DateTime.DaysInMonth(date.Year, date.Month))
                          .Select(d => new DateTime(date.Year, date.Month, d))
                          .Count(d => d.DayOfWeek == DayOfWeek.Friday);
            return count;
        }

        public static int FridaysInPeriod(this DateTime current, DateTime endDate)
        {
            var count = 0;
            // Excludes endDate the same way, so a range ending on a Friday does not count that
            // Friday.
            for (; current < endDate; current = current.AddDays(1))
                if (current.DayOfWeek == DayOfWeek.Friday) count++;
            return count;
        }

        public static DateTime AddWorkdays(this DateTime current, int workDays)
        {
            // The decrement counts the start day as the first workday. AddWorkdays(1) returns
            // current, 3 from a Monday gives Wednesday, 3 from a Thursday gives the next Monday,
            // and zero or negative returns current.
            workDays--;
            for (var i = 0; i < workDays; i++)
            {
                // A step that lands on Saturday or Sunday goes on to Monday; a weekend start is
                // still counted.
                current = current.AddDays(1);
                if (current.DayOfWeek == DayOfWeek.Saturday) current = current.AddDays(2);
                else if (current.DayOfWeek == DayOfWeek.Sunday) current = current.AddDays(1);
            }

            return current;
        }

        public static DateTime FirstDateOfWeek(this int year, int weekOfYear, CultureInfo ci)
        {
            // Passes Monday as the start of week to the five-argument overload.
            return year.FirstDateOfWeek(weekOfYear, ci, DayOfWeek.Monday);
        }

        public static DateTime FirstDateOfWeek(this int year, int weekOfYear, CultureInfo ci, DayOfWeek startOfWeek)
        {
            var jan1 = new DateTime(year, 1, 1);
            // The offset ranges from -2 when the year starts on a Saturday to 4 when it starts on
            // a Sunday, so this Thursday can fall in the previous year's last days.
            var firstThursday = jan1.AddDays(DayOfWeek.Thursday - jan1.DayOfWeek);
            Calendar cal = ci.Calendar;
            // Only ci's Calendar is used; the rule is fixed to FirstFourDayWeek and the first
            // weekday comes from startOfWeek.
            int firstWeek = cal.GetWeekOfYear(firstThursday, CalendarWeekRule.FirstFourDayWeek, startOfWeek);
            int weekNum = weekOfYear;
            // A Thursday still in the prior year gets that year's high week number, so weekOfYear
            // is used as is; otherwise it is week 1 and the offset is weekOfYear minus 1.
            if (firstWeek <= 1)
            {
                weekNum -= 1;
            }

            var result = firstThursday.AddDays(weekNum * 7);
            // Three days before a Thursday is its Monday, so week 1 resolves to the Monday before
            // the first Thursday.
            return result.AddDays(-3);
        }

        public static DateTime FirstDayOfWeek(this DateTime now)
        {
            return FirstDayOfWeek(now, DayOfWeek.Monday);
        }

        public static DateTime FirstDayOfWeek(this DateTime now, DayOfWeek startOfWeek)
        {
            // diff is the number of days back to the latest startOfWeek: a Sunday with a Monday
            // start gives 0 - 1 = -1, which wraps to 6.
            int diff = now.DayOfWeek - startOfWeek;
            if (diff < 0)
            {
                diff += 7;
            }

            // .Date drops the time, so the result is midnight of that first day.
            return now.AddDays(-1 * diff).Date;

        }


        public static DateTime ChangeTimeZone(this DateTime dt, string timeZoneId)
        {
            // ConvertTime reads the source zone from the input's Kind and treats Unspecified as
            // local; FindSystemTimeZoneById throws TimeZoneNotFoundException for an id the
            // operating system does not know.
            return TimeZoneInfo.ConvertTime(dt, TimeZoneInfo.FindSystemTimeZoneById(timeZoneId));
        }
    }
}
