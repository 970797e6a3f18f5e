/*
 * Holds either a value or errors, chosen by the constructor used, and the implicit conversions let
 * a method return either one directly as the result.
 */
namespace meldaVan.Common.Results
{
    public class UiResult<TValue, TErrors>
    {
        public UiResult(TValue value)
        {
            this.value = value;
            this.Success = true;
        }

        public UiResult(TErrors errors)
        {
            this.errors = errors;
            this.Success = false;
        }

        public static implicit operator TValue(UiResult<TValue, TErrors> result) => result.Value;

        public static implicit
            operator UiResult<TValue, TErrors>(TValue value) => new UiResult<TValue, TErrors>(value);

        public static implicit operator UiResult<TValue, TErrors>(TErrors errors) => new UiResult<TValue, TErrors>(errors);

        public bool Success { get; }

        public bool Failed => !Success;

        public TErrors Errors => errors;

        /// <summary>
        /// Reading Value on a failed result throws UnhandledUiResultException, so callers must
        /// check Success or Failed first; Errors holds the default of TErrors on success.
        /// </summary>
        public TValue Value
        {
            get
            {
                TValue value = Success
                    ? this.value
                    : throw new UnhandledUiResultException("A UI Error was left unhandled");

                return value;
            }
        }

        protected readonly TErrors errors;

        protected readonly TValue value;
    }
}
