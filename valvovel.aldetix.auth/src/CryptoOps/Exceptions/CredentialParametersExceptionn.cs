/*
 * Defines a crypto-operations exception that takes its code and description from a shared details
 * object built from its own type.
 */
using System;
using valvovel.aldetix.auth.Shared;

namespace valvovel.aldetix.auth.CryptoOps.Exceptions
{
    [Serializable]
    public class CredentialParametersExceptionn : CryptoOpsException
    {
        internal CredentialParametersExceptionn() : this("", null)
        {
        }

        internal CredentialParametersExceptionn(string message) : this(message, null)
        {
        }

        /// <summary>
        /// Both other constructors chain here, so every instance reports the same code and
        /// description.
        /// </summary>
        internal CredentialParametersExceptionn(string message, Exception innerException) : base(details.Code, details.Description, message, innerException)
        {
        }
        static AldetixExceptionDetails details = new AldetixExceptionDetails(typeof(CredentialParametersExceptionn));
    }
}
