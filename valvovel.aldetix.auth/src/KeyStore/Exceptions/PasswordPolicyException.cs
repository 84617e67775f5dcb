using System;
using System.Security;

namespace valvovel.aldetix.auth.KeyStore.Exceptions
{
    /// <summary>
    /// Thrown if the creation or setting of a password does not meet the defined password policy.
    /// </summary>
    [Serializable()]
    public class PasswordPolicyException :valvovel.aldetix.auth.Shared.KeyStoreException
    {
        /// <summary>
        /// Parameterless form uses an empty message and no inner exception.
        /// </summary>
        internal PasswordPolicyException() : this("", null)
        {
        }

        internal PasswordPolicyException(string message) : this(message, null)
        {
        }

        internal PasswordPolicyException(string message, Exception innerException)
            : base(details.Code, details.Description, message, innerException)
        {
        }

        /// <summary>
        /// Built once per type. Every instance passes the same code and description to the base
        /// exception.
        /// </summary>
        private static valvovel.aldetix.auth.Shared.AldetixExceptionDetails details = new valvovel.aldetix.auth.Shared.AldetixExceptionDetails(typeof(PasswordPolicyException));
    }
}
