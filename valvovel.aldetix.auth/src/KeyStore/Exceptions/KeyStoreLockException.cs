/*
 * Exception thrown when the keystore serializer cannot get the transporter's lock before reading
 * or writing the store; its constructors are internal to this assembly.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using valvovel.aldetix.auth.KeyStore;
using valvovel.aldetix.auth.Shared;

namespace valvovel.aldetix.auth.KeyStore.Exceptions
{
    /// <summary>
    /// KeyStore Lock Exception
    /// </summary>
    [Serializable]
    public class KeyStoreLockException : KeyStoreException
    {
        /// <summary>
        /// Built once from this class's own type, and supplies the code and description that each
        /// constructor passes on.
        /// </summary>
        private static AldetixExceptionDetails details = new AldetixExceptionDetails(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Class Constructor
        /// </summary>
        internal KeyStoreLockException() : this("", null) { }
        /// <summary>
        /// Class Constructor
        /// </summary>
        internal KeyStoreLockException(String message) : this(message, null) { }

        /// <summary>
        /// Class Constructor
        /// </summary>
        internal KeyStoreLockException(String message, Exception innerException) : base(details.Code, details.Description, message, innerException) { }
    }
}
