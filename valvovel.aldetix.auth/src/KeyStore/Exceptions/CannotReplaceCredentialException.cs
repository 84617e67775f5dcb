/*
 * Defines the key store exception for a credential that cannot be replaced; all constructors chain
 * to the one taking a message and inner exception, which supplies the shared code and description.
 */
using System;
using System.Security;

namespace valvovel.aldetix.auth.KeyStore.Exceptions
{
    /// <summary>
    /// Thrown if a credential in the key store cannot be replaced.
    /// </summary>
    [Serializable()]
    public class CannotReplaceCredentialException : valvovel.aldetix.auth.Shared.KeyStoreException
    {
        internal CannotReplaceCredentialException() : this("", null)
        {
        }

        internal CannotReplaceCredentialException(string message) : this(message, null)
        {
        }

        internal CannotReplaceCredentialException(string message, Exception innerException)
            : base(details.Code, details.Description, message, innerException)
        {
        }

        /// <summary>
        /// Static, so the details are built once from this type and reused by every instance.
        /// </summary>
        private static valvovel.aldetix.auth.Shared.AldetixExceptionDetails details = new valvovel.aldetix.auth.Shared.AldetixExceptionDetails(typeof(CannotReplaceCredentialException));
    }
}
