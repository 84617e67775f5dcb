using System;
using valvovel.aldetix.auth.Shared;

namespace valvovel.aldetix.auth
{
    /// <summary>
    /// Thrown when the library itself is at fault, e.g. a missing embedded schema.
    /// </summary>
    [Serializable]
    public class InternalCodeException : valvovel.aldetix.auth.Exceptions.AldetixException
    {
        private static AldetixExceptionDetails details = new AldetixExceptionDetails(typeof(InternalCodeException));

        internal InternalCodeException(string message) : this(message, null) {}

        internal InternalCodeException(string message, Exception innerException)
            : base(details.Code, details.Description, message, innerException) {}
    }
}
