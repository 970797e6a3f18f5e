namespace meldaVan.Common.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Numerics;
    using System.Security.Cryptography;
    using System.Text;
    using meldaVan.Common.Utilities;

    /// <summary>
    /// Extension methods for <see cref="byte"/> arrays
    /// </summary>
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// BitConverter reads in the machine's byte order, so these overloads are not portable
        /// across endianness; GetInteger and GetLong below are big-endian regardless.
        /// </summary>
        public static Boolean ToBoolean(this Byte[] value)
        {
            return BitConverter.ToBoolean(value, 0);
        }

        public static Boolean ToBoolean(this Byte[] value, Int32 startIndex)
        {
            return BitConverter.ToBoolean(value, startIndex);
        }

        public static Char ToChar(this Byte[] value)
        {
            return BitConverter.ToChar(value, 0);
        }

        public static Char ToChar(this Byte[] value, Int32 startIndex)
        {
            return BitConverter.ToChar(value, startIndex);
        }

        public static Int16 ToInt16(this Byte[] value)
        {
            return BitConverter.ToInt16(value, 0);
        }

        public static Int16 ToInt16(this Byte[] value, Int32 startIndex)
        {
            return BitConverter.ToInt16(value, startIndex);
        }

        public static Int32 ToInt32(this Byte[] value)
        {
            return BitConverter.ToInt32(value, 0);
        }

        public static Int32 ToInt32(this Byte[] value, Int32 startIndex)
        {
            return BitConverter.ToInt32(value, startIndex);
        }

        public static Int64 ToInt64(this Byte[] value)
        {
            return BitConverter.ToInt64(value, 0);
        }

        public static Int64 ToInt64(this Byte[] value, Int32 startIndex)
        {
            return BitConverter.ToInt64(value, startIndex);
        }

        public static UInt16 ToUInt16(this Byte[] value)
        {
            return BitConverter.ToUInt16(value, 0);
        }

        public static UInt16 ToUInt16(this Byte[] value, Int32 startIndex)
        {
            return BitConverter.ToUInt16(value, startIndex);
        }

        public static UInt32 ToUInt32(this Byte[] value)
        {
            return BitConverter.ToUInt32(value, 0);
        }

        public static UInt32 ToUInt32(this Byte[] value, Int32 startIndex)
        {
            return BitConverter.ToUInt32(value, startIndex);
        }

        public static UInt64 ToUInt64(this Byte[] value)
        {
            return BitConverter.ToUInt64(value, 0);
        }

        public static UInt64 ToUInt64(this Byte[] value, Int32 startIndex)
        {
            return BitConverter.ToUInt64(value, startIndex);
        }

        public static Single ToSingle(this Byte[] value)
        {
            return BitConverter.ToSingle(value, 0);
        }

        public static Single ToSingle(this Byte[] value, Int32 startIndex)
        {
            return BitConverter.ToSingle(value, startIndex);
        }

        public static Double ToDouble(this Byte[] value)
        {
            return BitConverter.ToDouble(value, 0);
        }

        public static Double ToDouble(this Byte[] value, Int32 startIndex)
        {
            return BitConverter.ToDouble(value, startIndex);
        }

        /// <summary>
        /// Expects the 16-byte layout of Decimal.GetBits (lo, mid, hi, flags); new Decimal throws
        /// ArgumentException if the flags word is not a valid scale and sign.
        /// </summary>
        public static Decimal ToDecimal(this Byte[] value)
        {
            Int32[] bits = new Int32[4];
            // The byte count is 16, not 4; BlockCopy works in bytes, and the array must hold 16
            // bytes from the start index.
            Buffer.BlockCopy(value, 0, bits, 0, 16);
            return new Decimal(bits);
        }

        public static Decimal ToDecimal(this Byte[] value, Int32 startIndex)
        {
            Int32[] bits = new Int32[4];
            Buffer.BlockCopy(value, startIndex, bits, 0, 16);
            return new Decimal(bits);
        }

        /// <summary>
        /// Keeps only the first 8 of the 16 MD5 bytes, so distinct inputs can collide; this is a
        /// short key, not a digest.
        /// </summary>
        public static Int64 ToInt64Md5Hash(this Byte[] value)
        {
            var alg = new MD5CryptoServiceProvider();
            var hashed = alg.ComputeHash(value);
            alg.Dispose();
            return BitConverter.ToInt64(hashed, 0);
        }

        // all of these methods use the default encoding unless one is passed in

        public static String ToString(this Byte[] value)
        {
            // Encoding.Default is UTF-8 on .NET Core but the ANSI code page on .NET Framework, so
            // the same bytes can decode differently per runtime.
            return Encoding.Default.GetString(value);
        }

        public static String ToString(this Byte[] value, Int32 offset)
        {
            return Encoding.Default.GetString(value, offset, value.Length - offset);
        }

        public static String ToString(this Byte[] value, Int32 offset, Int32 count)
        {
            return Encoding.Default.GetString(value, offset, count);
        }

        public static String ToString(this Byte[] value, Encoding encoding)
        {
            return encoding.GetString(value);
        }

        public static String ToString(this Byte[] value, Encoding encoding, Int32 offset)
        {
            return encoding.GetString(value, offset, value.Length - offset);
        }

        public static String ToString(this Byte[] value, Encoding encoding, Int32 offset, Int32 count)
        {
            return encoding.GetString(value, offset, count);
        }

        public static void SaveToFile(this Byte[] value, String filename)
        {
            File.WriteAllBytes(filename, value);
        }

        public static Int32 BlockCopyTo(this byte[] ary, byte[] dst, Int32 offset, int count)
        {
            // Always copies from index 0 of the source; offset applies only to the destination.
            // The return value lets callers advance a write position.
            Buffer.BlockCopy(ary, 0, dst, offset, count);
            return count;
        }

        public static Int32 BlockCopyTo(this byte[] ary, byte[] dst, Int32 offset)
        {
            return ary.BlockCopyTo(dst, offset, ary.Length);
        }

        public static String ToHexString(this byte[] value)
        {
            return value.ToHexString(false);
        }

        public static String ToHexString(this byte[] value, Boolean noSpaces)
        {
            return value.ToHexString(0, value.Length, noSpaces);
        }

        public static String ToHexString(this byte[] value, int offset)
        {
            return value.ToHexString(offset, false);
        }

        public static String ToHexString(this byte[] value, int offset, Boolean noSpaces)
        {
            return value.ToHexString(offset, value.Length - offset, noSpaces);
        }

        public static String ToHexString(this byte[] value, int offset, Int32 count)
        {
            return value.ToHexString(offset, count, false);
        }

        /// <summary>
        /// The loop stops at the array end, so an oversized count is clipped rather than thrown.
        /// Without noSpaces every byte gets a leading space, e.g. {0x0A,0xFF} gives " 0A FF".
        /// </summary>
        public static String ToHexString(this byte[] value, int offset, Int32 count, Boolean noSpaces)
        {
            var result = new FastString();
            for (Int32 i = offset; i < value.Length && i < count + offset; i++)
            {
                result += (noSpaces ? String.Empty : " ") + value[i].ToString("X2");
            }

            return result;
        }

        /// <summary>
        /// Compares one array to another
        /// </summary>
        /// <param name="thisValue">this value</param>
        /// <param name="compareWithThisArray">Compare with this array.</param>
        /// <returns></returns>
        public static Boolean Compare(this Byte[] thisValue, Byte[] compareWithThisArray)
        {
            // Reference equality also covers both null; one null and one not falls through to
            // false.
            if (thisValue == compareWithThisArray)
            {
                return true;
            }

            if (thisValue != null && compareWithThisArray != null)
            {
                if (thisValue.Length != compareWithThisArray.Length)
                {
                    return false;
                }

                for (Int32 i = 0; i < thisValue.Length; i++)
                {
                    if (thisValue[i] != compareWithThisArray[i])
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts a "normal" string to base-36, good for  DNS hostnames etc.
        /// </summary>
        /// <param name="toConvert">To convert.</param>
        /// <returns></returns>
        public static String ToBase36String(this String toConvert)
        {
            // The string's bytes go through Encoding.Default, so the result depends on the
            // runtime's default encoding.
            return ToBase36String(Encoding.Default.GetBytes(toConvert));
        }

        /// <summary>
        /// Converts a "normal" byte array to base-36
        /// </summary>
        /// <param name="toConvert">To convert.</param>
        /// <returns></returns>
        public static String ToBase36String(this byte[] toConvert)
        {
            return ToBase36String(toConvert, false);
        }

        /// <summary>
        /// Converts a "normal" byte array to base-36
        /// </summary>
        /// <param name="toConvert">To convert.</param>
        /// <param name="bigEndian">if set to <c>true</c> [big endian].</param>
        /// <returns></returns>
        public static String ToBase36String(this byte[] toConvert, Boolean bigEndian)
        {
            if (bigEndian)
            {
                // Reverses the caller's array in place; the argument stays reversed after the
                // call.
                Array.Reverse(toConvert);
            }

            // BigInteger reads little-endian two's complement, so a top byte of 0x80 or more gives
            // a negative number; the Math.Abs on the remainder then yields the digits of the
            // magnitude with no sign marker.
            var myInt = new BigInteger(toConvert);
            var sb = new StringBuilder();
            // An empty or all-zero array gives an empty string, not "0". Leading zero bytes are
            // lost, so the encoding cannot be reversed to the original length.
            while (myInt != 0)
            {
                BigInteger intThing;
                myInt = BigInteger.DivRem(myInt, 36, out intThing);
                // Insert at 0 because DivRem produces the least significant digit first, e.g. 71
                // gives remainder 35 'z', then 1 '1', producing "1z".
                sb.Insert(0, "0123456789abcdefghijklmnopqrstuvwxyz"[Math.Abs((Int32) intThing)]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets an integer that is stored in the array. You can specify the size (4bytes, 2bytes or 1byte)
        /// </summary>
        /// <param name="bytes">Bytes to read from.</param>
        /// <param name="position">Position in array.</param>
        /// <param name="size">Size.</param>
        /// <returns></returns>
        public static Int32 GetInteger(this byte[] bytes, Int64 position, MemoryByteSize size)
        {
            // Only the first byte is bounds-checked; for sizes Two and Four the later indexes can
            // still throw IndexOutOfRangeException.
            if (bytes.Length <= position)
            {
                throw new ArgumentOutOfRangeException("position", "Position must be within array boundaries");
            }

            return size switch
            {
                MemoryByteSize.Four => (bytes[position] << 24) | (bytes[1 + position] << 16) | (bytes[2 + position] << 8) | bytes[3 + position],
                MemoryByteSize.Two => (bytes[position] << 8) | bytes[1 + position],
                MemoryByteSize.One => bytes[position],
                _ => throw new ArgumentOutOfRangeException("size", size, null)
            };
        }

        /// <summary>
        /// Sets an integer that is stored in the array. You can specify the size (4bytes, 2bytes or 1byte)
        /// </summary>
        /// <param name="bytes">Bytes to read from.</param>
        /// <param name="integer">Integer.</param>
        /// <param name="position">Position in array.</param>
        /// <param name="size">Size.</param>
        public static void SetInteger(this byte[] bytes, Int32 integer, Int64 position, MemoryByteSize size)
        {
            switch (size)
            {
                case MemoryByteSize.Four:
                    // Writes big-endian to match GetInteger; higher bits that do not fit the
                    // chosen size are dropped.
                    bytes[position] = (Byte) (integer >> 24);
                    bytes[1 + position] = (Byte) (integer >> 16);
                    bytes[2 + position] = (Byte) (integer >> 8);
                    bytes[3 + position] = (Byte) integer;
                    break;
                case MemoryByteSize.Two:
                    bytes[position] = (Byte) (integer >> 8);
                    bytes[1 + position] = (Byte) integer;
                    break;
                case MemoryByteSize.One:
                    bytes[position] = (Byte) integer;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("size", size, null);
            }
        }

        /// <summary>
        /// Gets a long that is stored in the array. Will always advance 8 bytes.
        /// </summary>
        /// <param name="bytes">Bytes source.</param>
        /// <param name="position">Position to read from.</param>
        /// <returns>Long int</returns>
        public static long GetLong(this byte[] bytes, long position)
        {
            // The cast to long must happen before shifting; an int shift by 32 or more wraps the
            // count and loses the upper bytes.
            return ((long) bytes[position] << 56) |
                   ((long) bytes[position + 1] << 48) |
                   ((long) bytes[position + 2] << 40) |
                   ((long) bytes[position + 3] << 32) |
                   ((long) bytes[position + 4] << 24) |
                   ((long) bytes[position + 5] << 16) |
                   ((long) bytes[position + 6] << 8) |
                   (long) bytes[position + 7];
        }

        /// <summary>
        /// Gets the date time.
        /// </summary>
        /// <param name="bytes">Bytes in source.</param>
        /// <returns></returns>
        public static DateTime GetDateTime(this byte[] bytes)
        {
            return GetDateTime(bytes, 0);
        }

        /// <summary>
        /// Gets the date time.
        /// </summary>
        /// <param name="bytes">Bytes in source.</param>
        /// <param name="position">Position in bytes.</param>
        /// <returns></returns>
        public static DateTime GetDateTime(this byte[] bytes, long position)
        {
            // FromBinary keeps the DateTimeKind, so a value round-tripped through SetDateTime
            // keeps its kind, and Local values are adjusted to the reader's current offset.
            return DateTime.FromBinary(bytes.GetLong(position));
        }

        /// <summary>
        /// Sets the date time.
        /// </summary>
        /// <param name="bytes">Bytes in source.</param>
        /// <param name="timeStamp">Timestamp.</param>
        public static void SetDateTime(this byte[] bytes, DateTime timeStamp)
        {
            bytes.SetDateTime(timeStamp, 0);
        }

        /// <summary>
        /// Sets the date time.
        /// </summary>
        /// <param name="bytes">Bytes in Source.</param>
        /// <param name="timeStamp">Timestamp.</param>
        /// <param name="position">Position in array.</param>
        public static void SetDateTime(this byte[] bytes, DateTime timeStamp, long position)
        {
            // Stored big-endian in 8 bytes, the layout GetLong reads back.
            var dtBin = timeStamp.ToBinary();
            bytes[position] = (byte) (dtBin >> 56);
            bytes[1 + position] = (byte) (dtBin >> 48);
            bytes[2 + position] = (byte) (dtBin >> 40);
            bytes[3 + position] = (byte) (dtBin >> 32);
            bytes[4 + position] = (byte) (dtBin >> 24);
            bytes[5 + position] = (byte) (dtBin >> 16);
            bytes[6 + position] = (byte) (dtBin >> 8);
            bytes[7 + position] = (byte) dtBin;
        }

        /// <summary>
        /// Sets a float value to the bytes
        /// </summary>
        /// <param name="bytes">Bytes in Source.</param>
        /// <param name="floatValue">Value.</param>
        public static void SetFloat(this byte[] bytes, Single floatValue)
        {
            bytes.SetFloat(floatValue, 0);
        }

        /// <summary>
        /// Sets a float value to the bytes
        /// </summary>
        /// <param name="bytes">Bytes in source.</param>
        /// <param name="floatValue">Value.</param>
        /// <param name="position">Position in bytes.</param>
        public static void SetFloat(this byte[] bytes, Single floatValue, long position)
        {
            using MemoryStream ms = new MemoryStream(bytes) { Position = position };
            // BinaryWriter writes little-endian, unlike the big-endian Set helpers above; the
            // fixed-size MemoryStream throws if fewer than 4 bytes remain.
            using var bw = new BinaryWriter(ms);
            bw.Write(floatValue);
        }

        /// <summary>
        /// Gets the float value from the bytes
        /// </summary>
        /// <param name="bytes">Bytes in source.</param>
        /// <returns></returns>
        public static float GetFloat(this byte[] bytes)
        {
            return GetFloat(bytes, 0);
        }

        /// <summary>
        /// Gets the float value from the bytes
        /// </summary>
        /// <param name="bytes">Bytes in source.</param>
        /// <param name="position">Position in Bytes.</param>
        /// <returns></returns>
        public static float GetFloat(this byte[] bytes, long position)
        {
            using MemoryStream ms = new MemoryStream(bytes) { Position = position };
            // Reads little-endian, matching SetFloat.
            using var br = new BinaryReader(ms);
            return br.ReadSingle();
        }

        /// <summary>
        /// Slices chunk of array and advances position.
        /// </summary>
        /// <param name="bytes">Bytes to slice.</param>
        /// <param name="amount">Amount to slice.</param>
        /// <param name="position">Position in original array.</param>
        /// <returns></returns>
        public static byte[] ReadAndAdvance(this byte[] bytes, int amount, ref int position)
        {
            var ret = new byte[amount];
            Buffer.BlockCopy(bytes, position, ret, 0, amount);
            // Advances only after a successful copy, so position is unchanged if BlockCopy throws.
            position += amount;
            return ret;
        }

        public static bool IsNullOrEmpty(this byte[] bytes)
        {
            return bytes == null || bytes.Length == 0;
        }

        public static String ToNumericString(this byte[] bytes)
        {
            return bytes.ToNumericString(50);
        }

        public static String ToNumericString(this byte[] bytes, int length)
        {
            if (IsNullOrEmpty(bytes))
            {
                // Returns a message instead of digits for null or empty input; callers should not
                // parse this result.
                return "Empty byte array";
            }

            var ret = new FastString();
            // Prints at most length bytes, by default 50; e.g. {1,2} gives " | 1 | 2 |".
            var retLength = bytes.Length <= length ? bytes.Length : length;
            for (int i = 0; i < retLength; i++)
            {
                ret += " | ";
                ret += bytes[i];
            }

            ret += " |";
            return ret;
        }

        /// <summary>
        /// Converts a string into byte array naively
        /// </summary>
        /// <param name="str">String</param>
        /// <returns>Byte array</returns>
        public static byte[] ToByteArray(this string str)
        {
            // Copies the raw UTF-16 code units in memory order, two bytes per char, with no
            // encoding and no byte order mark.
            var bytes = new byte[str.Length * sizeof(char)];
            Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Merges 2 bytes into ushort value
        /// </summary>
        /// <param name="byte1">Least significant byte</param>
        /// <param name="byte2">Most significant byte</param>
        /// <returns>Merged value in ushort type</returns>
        public static ushort ToShort(this byte byte1, byte byte2)
        {
            // Little-endian merge, whereas ToBytes below emits big-endian, so the two are not
            // inverses.
            return (ushort) (byte1 | (byte2 << 8));
        }

        /// <summary>
        /// Converts ushort value to two bytes
        /// </summary>
        /// <param name="value">ushort value</param>
        /// <returns></returns>
        public static byte[] ToBytes(this ushort value)
        {
            return new[]
            {
                (byte) (value >> 8),
                (byte) value,
            };
        }

        /// <summary>
        /// Returns if the byte array is empty
        /// </summary>
        /// <returns></returns>
        public static Boolean IsEmpty(this byte[] source)
        {
            // Means all bytes are zero, not zero length; an empty array also returns true, and
            // null throws.
            for (int i = 0; i < source.Length; i++)
            {
                if (source[i] != 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// This three-argument static does not hide object.Equals; Separate calls it with an
        /// explicit index. An empty separator matches everywhere, so Separate does not split on it.
        /// </summary>
        public static Boolean Equals(this byte[] source, byte[] separator, Int32 index)
        {
            for (int i = 0; i < separator.Length; i++)
            {
                // Separator bytes past the end of source count as no match instead of throwing.
                if (index + i >= source.Length || source[index + i] != separator[i])
                {
                    return false;
                }
            }

            return true;
        }

        public static List<byte[]> Separate(this byte[] source, byte[] separator)
        {
            var Parts = new List<byte[]>();
            Int32 Index = 0;
            byte[] Part;
            for (Int32 i = 0; separator.Length > 0 && i < source.Length; i++)
            {
                if (!Equals(source, separator, i))
                {
                    continue;
                }

                Part = new byte[i - Index];

                Buffer.BlockCopy(source, Index, Part, 0, Part.Length);

                Parts.Add(Part);
                Index = i + separator.Length;
                // Skips past the whole separator so overlapping matches are not found; the for
                // loop adds the final 1.
                i += separator.Length - 1;
            }

            // The tail is always added, so a trailing separator gives a final empty part and input
            // with no separator, or an empty separator, gives one part equal to the whole.
            Part = new byte[source.Length - Index];
            Buffer.BlockCopy(source, Index, Part, 0, Part.Length);
            Parts.Add(Part);

            return Parts;
        }
    }
}
