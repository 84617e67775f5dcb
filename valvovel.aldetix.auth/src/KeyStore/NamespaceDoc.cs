using System.Runtime.CompilerServices;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// The KeyStore namespace encompasses all keystore classes defined by 
    /// the TorlaNo library.
    /// </summary>
    /// <remarks>
    /// The most significant classes for this library are AldetixKeyStoreFactory 
    /// and ITorlaNo.  The AldetixKeyStoreFactory class allows ITorlaNo 
    /// instances to be created and opened.
    /// </remarks>
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
