/*
 * Reads the precise Windows system time through Kernel32 and returns it as local time.
 */
using System;

namespace meldaVan.Common.Statics
{
    public static class DateTime2
    {
        public static DateTime Now { get { 
                FileTime ft;
                GetSystemTimePreciseAsFileTime(out ft);
                // FILETIME counts 100-ns ticks from 1601 UTC and DateTime counts from year 1,
                // hence the 1600-year shift; ToLocalTime treats the unspecified-kind result as
                // UTC.
                ulong ss = (((ulong)ft.dwHighDateTime) << 32) + ft.dwLowDateTime;
                long bigss = Convert.ToInt64(ss);
                DateTime RtnDt = new DateTime(bigss);
                RtnDt = RtnDt.AddYears(1600);
                return RtnDt.ToLocalTime();
            } }
        [System.Runtime.InteropServices.DllImport("Kernel32.dll")]
        public static extern void GetSystemTimePreciseAsFileTime(out FileTime lpSystemTimeAsFileTime);
    }
}
