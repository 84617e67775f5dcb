using System;

namespace valvovel.aldetix.auth.KeyStore.Exceptions
{
    /// <summary>
    /// Thrown if the requested type of credential does not match the type stored in the key store.
    /// </summary>
    [Serializable()]
    public class InvalidCredentialTypeException : valvovel.aldetix.auth.Shared.KeyStoreException
    {
        /// <summary>
        /// Parameterless form uses an empty message and no inner exception.
        /// </summary>
        internal InvalidCredentialTypeException() : this("", null)
        {
        }

        internal InvalidCredentialTypeException(string message) : this(message, null)
        {
        }

        internal InvalidCredentialTypeException(string message, Exception innerException)
            : base(details.Code, details.Description, message, innerException)
        {
        }

        /// <summary>
        /// Built once for this type. It supplies the code and description shared by all instances.
        /// </summary>
        private static valvovel.aldetix.auth.Shared.AldetixExceptionDetails details = new valvovel.aldetix.auth.Shared.AldetixExceptionDetails(typeof(InvalidCredentialTypeException));
    }

}
