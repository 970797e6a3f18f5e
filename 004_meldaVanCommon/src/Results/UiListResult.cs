/*
 * A result wrapper whose successful value is a collection, so the result can be enumerated in a
 * foreach directly.
 */
using System.Collections;
using System.Collections.Generic;

namespace meldaVan.Common.Results
{
    public class UiListResult<TValue, TErrors> : UiResult<TValue, TErrors>, IEnumerable
    {
        public UiListResult(TValue value) : base(value)
        {
        }

        public UiListResult(TErrors errors) : base(errors)
        {
        }

        public static implicit operator TValue(UiListResult<TValue, TErrors> result) => result.Value;
        public static implicit operator UiListResult<TValue, TErrors>(TValue value) => new UiListResult<TValue, TErrors>(value);
        public static implicit operator UiListResult<TValue, TErrors>(TErrors errors) => new UiListResult<TValue, TErrors>(errors);

        /// <summary>
        /// Reads the stored field, not Value, so no unhandled-result check runs; TValue must
        /// implement IEnumerable or the cast throws.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable)value).GetEnumerator();
        }
    }
}
