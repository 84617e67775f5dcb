using System;
using valvovel.aldetix.auth.Shared;

namespace valvovel.aldetix.auth.KeyStore.Exceptions
{
    /// <summary>Thrown when the password of the keystore a credential is copied from is incorrect.</summary>
    [Serializable]
    public class IncorrectSourcePasswordException : KeyStoreException
    {
        internal IncorrectSourcePasswordException()
            : base(details.Code, details.Description, String.Empty, null) {}

        private static AldetixExceptionDetails details = new AldetixExceptionDetails(typeof(IncorrectSourcePasswordException));
    }
}
