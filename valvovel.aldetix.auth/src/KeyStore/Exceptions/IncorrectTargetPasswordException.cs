using System;
using valvovel.aldetix.auth.Shared;

namespace valvovel.aldetix.auth.KeyStore.Exceptions
{
    /// <summary>Thrown when the password of the keystore a credential is copied to is incorrect.</summary>
    [Serializable]
    public class IncorrectTargetPasswordException : KeyStoreException
    {
        internal IncorrectTargetPasswordException()
            : base(details.Code, details.Description, String.Empty, null) {}

        private static AldetixExceptionDetails details = new AldetixExceptionDetails(typeof(IncorrectTargetPasswordException));
    }
}
