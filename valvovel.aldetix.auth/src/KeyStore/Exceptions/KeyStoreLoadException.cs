/*
 * Defines the key store exception that AldetixKeyStoreSerializerTransporter raises, with the
 * transport name as message and the caught error as inner exception, when reading or writing
 * fails.
 */
using System;
using System.Security;

namespace valvovel.aldetix.auth.KeyStore.Exceptions
{
    /// <summary>
    /// Thrown if the keystore cannot be read from or written to its transport.
    /// </summary>
    [Serializable()]
    public class KeyStoreLoadException : valvovel.aldetix.auth.Shared.KeyStoreException
    {
        internal KeyStoreLoadException() : this("", null)
        {
        }

        internal KeyStoreLoadException(string message) : this(message, null)
        {
        }

        /// <summary>
        /// Code and description come from the static details built once for this type.
        /// </summary>
        internal KeyStoreLoadException(string message, Exception innerException)
            : base(details.Code, details.Description, message, innerException)
        {
        }

        private static valvovel.aldetix.auth.Shared.AldetixExceptionDetails details = new valvovel.aldetix.auth.Shared.AldetixExceptionDetails(typeof(KeyStoreLoadException));
    }
}
