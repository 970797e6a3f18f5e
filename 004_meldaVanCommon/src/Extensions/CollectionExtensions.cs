namespace meldaVan.Common.Extensions
{
    using System.Collections.Specialized;
    using System.Linq;
    using System.Web;

    public static class CollectionExtensions
    {
        public static string ToQueryString(this NameValueCollection nvc)
        {
            // Keys with several values produce one pair per value, a key without values gives
            // "key="; UrlEncode turns spaces into '+'.
            var array = (from key in nvc.AllKeys
                         from value in nvc.GetValues(key) ?? new[] { "" }
                         select string.Format("{0}={1}", HttpUtility.UrlEncode(key), HttpUtility.UrlEncode(value))).ToArray();
            // An empty collection still gives "?".
            return "?" + string.Join("&", array);
        }
    }
}
