using System;

namespace meldaVan.Common.Results
{
    /// <summary>
    /// Thrown when the value of a failed result is read.
    /// </summary>
    public class UnhandledUiResultException : Exception
    {
        public UnhandledUiResultException(string message) : base(message)
        {
        }
    }
}
