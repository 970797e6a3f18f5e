/*
 * Reports success or errors for an operation with no return value; Success is true only through
 * the parameterless constructor, which the UiVoid conversion uses.
 */
namespace meldaVan.Common.Results
{
    public class UiVoid<TErrors>
    {
        public UiVoid() => Success = true;
        public UiVoid(TErrors errors)
        {
            this.Errors = errors;
            this.Success = false;
        }

        public static implicit operator UiVoid<TErrors>(TErrors errors) => new UiVoid<TErrors>(errors);
        /// <summary>
        /// The argument is never read.
        /// </summary>
        public static implicit operator UiVoid<TErrors>(UiVoid value) => new UiVoid<TErrors>();
        public bool Success { get; }

        public bool Failed => !Success;

        public TErrors Errors { get; }
    }
}
