using System;
using valvovel.aldetix.auth.Shared;

namespace valvovel.aldetix.auth.KeyStore.Exceptions
{
    /// <summary>
    /// Thrown when keystore file cannot be found on the file system.
    /// </summary>
    [Serializable]
    public class KeyStoreNotFoundException : KeyStoreException
    {
        /// <summary>internal constructor.</summary>
        internal KeyStoreNotFoundException()
            : this(String.Empty,null)
        {
        }
        /// <summary>internal constructor</summary>
        internal KeyStoreNotFoundException(string message)
            : this(message,null)
        {
        }
        /// <summary>internal constructor</summary>
        internal KeyStoreNotFoundException(string message, Exception innerException)
            : base(details.Code,details.Description,message, innerException)
        {
        }
        
        /// <summary>
        /// Supplies the code and description passed to the base class for this exception type.
        /// </summary>
        private static AldetixExceptionDetails details = new AldetixExceptionDetails(typeof(KeyStoreNotFoundException));
    }
}
