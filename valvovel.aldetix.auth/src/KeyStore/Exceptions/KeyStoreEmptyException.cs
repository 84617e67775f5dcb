/*
 * Exception for an empty keystore, carrying a message and an optional inner exception; the
 * parameterless form passes an empty message and no inner exception.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using valvovel.aldetix.auth.KeyStore;
using valvovel.aldetix.auth.Shared;

namespace valvovel.aldetix.auth.KeyStore.Exceptions
{
    /// <summary>
    /// KeyStore Empty Exception
    /// </summary>
    [Serializable]
    public class KeyStoreEmptyException : KeyStoreException
    {
        /// <summary>
        /// Built once from this class's own type, and supplies the code and description that each
        /// constructor passes on.
        /// </summary>
        private static AldetixExceptionDetails details = new AldetixExceptionDetails(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Class Constructor
        /// </summary>
        internal KeyStoreEmptyException() : this("", null) { }
        /// <summary>
        /// Class Constructor
        /// </summary>
        internal KeyStoreEmptyException(String message) : this(message, null) { }

        /// <summary>
        /// Class Constructor
        /// </summary>
        internal KeyStoreEmptyException(String message, Exception innerException) : base(details.Code,details.Description, message, innerException) { }
    }
}
