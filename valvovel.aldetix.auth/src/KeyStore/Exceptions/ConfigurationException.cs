/*
 * Exception raised for unusable configuration, such as a serializer ntype that resolves to no
 * type; its constructors are internal, so only this assembly throws it.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using valvovel.aldetix.auth.KeyStore;
using valvovel.aldetix.auth.Shared;

namespace valvovel.aldetix.auth.KeyStore.Exceptions
{
    /// <summary>
    /// Configuration Exception
    /// </summary>
    [Serializable]
    public class ConfigurationException : KeyStoreException
    {
        /// <summary>
        /// Built once for the class from its own type, and supplies the code and description passed
        /// to KeyStoreException.
        /// </summary>
        private static AldetixExceptionDetails details = new AldetixExceptionDetails(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Class Constructor
        /// </summary>
        internal ConfigurationException() : this("", null) { }
        /// <summary>
        /// Class Constructor
        /// </summary>
        internal ConfigurationException(String message) : this(message, null) { }
        /// <summary>
        /// Class Constructor
        /// </summary>
        internal ConfigurationException(String message, Exception innerException) : base(details.Code, details.Description, message, innerException) { }
    }
}
