using System.Text;

namespace meldaVan.Common.Utilities
{
    /// <summary>
    /// Text built by appending: += adds to one StringBuilder instead of copying the string each
    /// time, and the value converts to the text built so far.
    /// </summary>
    public class FastString
    {
        private readonly StringBuilder builder = new StringBuilder();

        public static FastString operator +(FastString fs, string text)
        {
            fs.builder.Append(text);
            return fs;
        }

        /// <summary>
        /// Appends the byte as its decimal number, e.g. 10 gives "10".
        /// </summary>
        public static FastString operator +(FastString fs, byte value)
        {
            fs.builder.Append(value);
            return fs;
        }

        public static implicit operator string(FastString fs) => fs.builder.ToString();
    }
}
