/*
 * Compares strings with ordinal, case-sensitive string.Equals and hashes with string.GetHashCode;
 * a null first argument throws NullReferenceException.
 */
using System.Collections.Generic;

namespace meldaVan.Common.Extensions
{
    public class CaseComparer : IEqualityComparer<string>
    {
        public bool Equals(string x, string y)
        {
            return x.Equals(y);
        }

        public int GetHashCode(string obj)
        {
            return obj.GetHashCode();
        }

        public CaseComparer()
        {
        }
    }
}
