/*
 * Exception for a keystore that cannot be written; it is built only from inside this assembly, and
 * every constructor chains to the one that takes a message and an inner exception.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using valvovel.aldetix.auth.KeyStore;
using valvovel.aldetix.auth.Shared;

namespace valvovel.aldetix.auth.KeyStore.Exceptions
{
    /// <summary>
    /// KeyStore Not Writable Exception
    /// </summary>
    [Serializable]
    public class KeyStoreNotWritableException : KeyStoreException
    {
        /// <summary>
        /// Built once from this class's own type, and supplies the code and description passed to
        /// KeyStoreException.
        /// </summary>
        private static AldetixExceptionDetails details = new AldetixExceptionDetails(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Class Constructor
        /// </summary>
        internal KeyStoreNotWritableException() : this("", null) { }
        /// <summary>
        /// Class Constructor
        /// </summary>
        internal KeyStoreNotWritableException(String message) : this(message, null) { }

        /// <summary>
        /// Class Constructor
        /// </summary>
        internal KeyStoreNotWritableException(String message, Exception innerException) : base(details.Code, details.Description, message, innerException) { }
    }
}
