/*
 * Small helpers convert booleans and boolean arrays to strings, flags and integers.
 */
using System;

namespace meldaVan.Common.Extensions
{
    public static class BooleanExtensions
    {
        public static string ToJsString(this bool val) => val.ToString().ToLowerInvariant();

        /// <summary>
        /// Joins the values as 1 or 0 with commas, e.g. {true, false, true} gives "1,0,1"; the
        /// trailing comma is cut, and an empty array yields an empty string.
        /// </summary>
        public static string BooleanArrayToString(this bool[] values)
        {
            var fs = new Utilities.FastString();
            values.ForEach(v => fs += (v ? "1" : "0") + ",");
            string fst = fs;
            if (string.IsNullOrEmpty(fst)) return fst;
            return fst.Substring(0, fst.Length - 1);
        }
        public static bool HasTrue(this bool[] values)
        {
            foreach (bool b in values)
            {
                if (b == true) return true;
            }
            return false;
        }
        /// <summary>
        /// Null counts as false.
        /// </summary>
        public static bool IsTrue(this bool? val) => val.HasValue && val != false;
        public static int Value(this bool boolean) => (boolean ? 1 : 0);
    }
}
