/*
 * Reads nullable, typed column values from a data record by zero-based ordinal. Each method
 * fetches the raw object with GetValue, maps DBNull.Value to an empty nullable, and otherwise
 * unboxes the object to the requested type, with no numeric conversion. The same thirteen readers
 * are defined once for IDataRecord and once for DataTableReader with matching bodies. Strings are
 * the exception to the null mapping: a database null becomes an empty string.
 */
using System.Data;

namespace meldaVan.Common.Extensions
{
    /// <summary>
    /// The two regions are kept in step by hand, so a change to one reader's null or cast handling
    /// must be made in both regions.
    /// </summary>
    public static class DataReaderExtensions
    {
        #region IDataRecord

        /// <summary>
        /// DBNull is checked by reference against the DBNull.Value singleton; anything else goes
        /// through an unboxing cast, so the value must be a boxed bool, and a boxed byte 1, for
        /// example, throws InvalidCastException rather than giving true.
        /// </summary>
        public static bool? GetBooleanNull(this IDataRecord record, int i)
        {
            object value = record.GetValue(i);
            // new bool?() is the empty nullable, so a null column yields null, not false.
            return value == System.DBNull.Value
                       ? new bool?()
                       : (bool?)value;
        }

        public static byte? GetByteNull(this IDataRecord record, int i)
        {
            object value = record.GetValue(i);
            // The value must be boxed as exactly byte: a boxed short 5 does not unbox to byte? and
            // throws InvalidCastException.
            return value == System.DBNull.Value
                       ? new byte?()
                       : (byte?)value;
        }

        public static char? GetCharNull(this IDataRecord record, int i)
        {
            object value = record.GetValue(i);
            return value == System.DBNull.Value
                       ? new char?()
                       : (char?)value;
        }

        public static System.DateTime? GetDateTimeNull(this IDataRecord record, int i)
        {
            object value = record.GetValue(i);
            // The DateTime comes back as the provider boxed it; no Kind is set and no time-zone
            // shift is applied.
            return value == System.DBNull.Value
                       ? new System.DateTime?()
                       : (System.DateTime?)value;
        }

        public static decimal? GetDecimalNull(this IDataRecord record, int i)
        {
            object value = record.GetValue(i);
            // Unboxing does not convert between numeric types: a boxed double 1.5 in this column
            // throws instead of becoming 1.5m.
            return value == System.DBNull.Value
                       ? new decimal?()
                       : (decimal?)value;
        }

        public static double? GetDoubleNull(this IDataRecord record, int i)
        {
            object value = record.GetValue(i);
            return value == System.DBNull.Value
                       ? new double?()
                       : (double?)value;
        }

        public static float? GetFloatNull(this IDataRecord record, int i)
        {
            object value = record.GetValue(i);
            // float? needs a boxed Single; a boxed Double 2.0 throws InvalidCastException here and
            // must be read with GetDoubleNull instead.
            return value == System.DBNull.Value
                       ? new float?()
                       : (float?)value;
        }

        public static System.Guid? GetGuidNull(this IDataRecord record, int i)
        {
            object value = record.GetValue(i);
            return value == System.DBNull.Value
                       ? new System.Guid?()
                       : (System.Guid?)value;
        }

        public static short? GetInt16Null(this IDataRecord record, int i)
        {
            object value = record.GetValue(i);
            return value == System.DBNull.Value
                       ? new short?()
                       : (short?)value;
        }

        public static int? GetInt32Null(this IDataRecord record, int i)
        {
            object value = record.GetValue(i);
            // Worked cases: DBNull gives null, a boxed 42 gives 42, and a boxed 42L throws
            // InvalidCastException because unboxing needs the exact type.
            return value == System.DBNull.Value
                       ? new int?()
                       : (int?)value;
        }

        public static long? GetInt64Null(this IDataRecord record, int i)
        {
            object value = record.GetValue(i);
            return value == System.DBNull.Value
                       ? new long?()
                       : (long?)value;
        }

        public static System.TimeSpan? GetTimeNull(this IDataRecord record, int i)
        {
            object value = record.GetValue(i);
            // The provider must return a boxed TimeSpan; a DateTime value in this column throws
            // rather than being cut down to its time of day.
            return value == System.DBNull.Value
                       ? new System.TimeSpan?()
                       : (System.TimeSpan?)value;
        }

        public static string GetStringNull(this IDataRecord record, int i)
        {
            object value = record.GetValue(i);
            // Unlike the nullable readers, DBNull becomes "", so callers cannot tell a database
            // null from a stored empty string; if GetValue returns a plain null, the cast passes
            // it on as null.
            return value == System.DBNull.Value
                       ? ""
                       : (string)value;
        }

        #endregion

        #region DataTableReader

        /// <summary>
        /// When the receiver's static type is DataTableReader, the compiler picks this overload
        /// over the IDataRecord one; the body is the same.
        /// </summary>
        public static bool? GetBooleanNull(this System.Data.DataTableReader record, int i)
        {
            object value = record.GetValue(i);
            return value == System.DBNull.Value
                       ? new bool?()
                       : (bool?)value;
        }

        public static byte? GetByteNull(this System.Data.DataTableReader record, int i)
        {
            object value = record.GetValue(i);
            return value == System.DBNull.Value
                       ? new byte?()
                       : (byte?)value;
        }

        public static char? GetCharNull(this System.Data.DataTableReader record, int i)
        {
            object value = record.GetValue(i);
            return value == System.DBNull.Value
                       ? new char?()
                       : (char?)value;
        }

        public static System.DateTime? GetDateTimeNull(this System.Data.DataTableReader record, int i)
        {
            object value = record.GetValue(i);
            return value == System.DBNull.Value
                       ? new System.DateTime?()
                       : (System.DateTime?)value;
        }

        public static decimal? GetDecimalNull(this System.Data.DataTableReader record, int i)
        {
            object value = record.GetValue(i);
            return value == System.DBNull.Value
                       ? new decimal?()
                       : (decimal?)value;
        }

        public static double? GetDoubleNull(this System.Data.DataTableReader record, int i)
        {
            object value = record.GetValue(i);
            return value == System.DBNull.Value
                       ? new double?()
                       : (double?)value;
        }

        public static float? GetFloatNull(this System.Data.DataTableReader record, int i)
        {
            object value = record.GetValue(i);
            return value == System.DBNull.Value
                       ? new float?()
                       : (float?)value;
        }

        public static System.Guid? GetGuidNull(this System.Data.DataTableReader record, int i)
        {
            object value = record.GetValue(i);
            return value == System.DBNull.Value
                       ? new System.Guid?()
                       : (System.Guid?)value;
        }

        public static short? GetInt16Null(this System.Data.DataTableReader record, int i)
        {
            object value = record.GetValue(i);
            return value == System.DBNull.Value
                       ? new short?()
                       : (short?)value;
        }

        public static int? GetInt32Null(this System.Data.DataTableReader record, int i)
        {
            object value = record.GetValue(i);
            return value == System.DBNull.Value
                       ? new int?()
                       : (int?)value;
        }

        public static long? GetInt64Null(this System.Data.DataTableReader record, int i)
        {
            object value = record.GetValue(i);
            return value == System.DBNull.Value
                       ? new long?()
                       : (long?)value;
        }

        public static System.TimeSpan? GetTimeNull(this System.Data.DataTableReader record, int i)
        {
            object value = record.GetValue(i);
            return value == System.DBNull.Value
                       ? new System.TimeSpan?()
                       : (System.TimeSpan?)value;
        }

        public static string GetStringNull(this System.Data.DataTableReader record, int i)
        {
            object value = record.GetValue(i);
            // Uses the same empty-string substitution for DBNull as the IDataRecord version.
            return value == System.DBNull.Value
                       ? ""
                       : (string)value;
        }

        #endregion
    }
}
