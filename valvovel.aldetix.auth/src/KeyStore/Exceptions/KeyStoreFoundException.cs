using System;
using valvovel.aldetix.auth.Shared;

namespace valvovel.aldetix.auth.KeyStore.Exceptions
{
    /// <summary>Thrown when a keystore is to be created where one already exists.</summary>
    [Serializable]
    public class KeyStoreFoundException : KeyStoreException
    {
        internal KeyStoreFoundException(string message)
            : base(details.Code, details.Description, message, null) {}

        private static AldetixExceptionDetails details = new AldetixExceptionDetails(typeof(KeyStoreFoundException));
    }
}
