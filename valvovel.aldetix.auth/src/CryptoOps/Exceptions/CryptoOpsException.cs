using System;

namespace valvovel.aldetix.auth.CryptoOps.Exceptions
{
    /// <summary>
    /// Base of the exceptions thrown by the cryptographic operations.
    /// </summary>
    [Serializable]
    public abstract class CryptoOpsException : valvovel.aldetix.auth.Exceptions.AldetixException
    {
        protected CryptoOpsException(int errorcode, string description, string message, Exception innerException)
            : base(errorcode, description, message, innerException) {}
    }
}
