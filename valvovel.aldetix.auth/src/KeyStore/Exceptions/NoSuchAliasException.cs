/*
 * Reports that an alias is missing from the store, as a KeyStoreException whose code and
 * description come from a details object shared by the type; the shorter constructors pass an
 * empty message or a null inner exception.
 */
using System;
using valvovel.aldetix.auth.Shared;

namespace valvovel.aldetix.auth.KeyStore.Exceptions
{
    /// <summary>Thrown when alias cannot be found in the store.</summary>
    [Serializable]
    public class NoSuchAliasException : KeyStoreException
    {
        /// <summary>internal constructor.</summary>
        internal NoSuchAliasException()
            : this(String.Empty,null)
        {
        }
        /// <summary>internal constructor</summary>
        internal NoSuchAliasException(string message)
            : this(message,null)
        {
        }
        /// <summary>internal constructor</summary>
        internal NoSuchAliasException(string message, Exception innerException)
            : base(details.Code,details.Description,message, innerException)
        {
        }
        
        /// <summary>
        /// A static initializer runs before any constructor of the type, so details is already set
        /// when the constructors pass its fields to the base.
        /// </summary>
        private static AldetixExceptionDetails details = new AldetixExceptionDetails(typeof(NoSuchAliasException));
    }
}
