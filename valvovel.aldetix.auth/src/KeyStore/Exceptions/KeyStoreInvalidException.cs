using System;

namespace valvovel.aldetix.auth.KeyStore.Exceptions
{
    /// <summary>
    /// Thrown if the keystore has been changed by another process since it was last read.
    /// </summary>
    [Serializable()]
    public class KeyStoreInvalidException : valvovel.aldetix.auth.Shared.KeyStoreException
    {
        /// <summary>
        /// Parameterless form uses an empty message and no inner exception.
        /// </summary>
        internal KeyStoreInvalidException() : this("", null)
        {
        }

        internal KeyStoreInvalidException(string message) : this(message, null)
        {
        }

        internal KeyStoreInvalidException(string message, Exception innerException)
            : base(details.Code, details.Description, message, innerException)
        {
        }

        /// <summary>
        /// Built once for this type. It supplies the code and description shared by all instances.
        /// </summary>
        private static valvovel.aldetix.auth.Shared.AldetixExceptionDetails details = new valvovel.aldetix.auth.Shared.AldetixExceptionDetails(typeof(KeyStoreInvalidException));
    }
}
