using System.Runtime.CompilerServices;

namespace valvovel.aldetix.auth.KeyStore.Exceptions
{
    /// <summary>
    /// The Exceptions namespace encompasses all exception classes 
    /// defined by the KeyStore namespace.
    /// </summary>
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
