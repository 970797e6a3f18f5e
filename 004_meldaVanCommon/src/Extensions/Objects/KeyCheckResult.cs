using System.Collections.Generic;

namespace meldaVan.Common.Extensions.Objects
{
    /// <summary>
    /// Items keyed by their first occurrence, and the later items whose key was already taken.
    /// </summary>
    public class KeyCheckResult<TKey, TSource>
    {
        public Dictionary<TKey, TSource> Dictionary { get; } = new Dictionary<TKey, TSource>();
        public List<TSource> Dublicates { get; } = new List<TSource>();
    }
}
