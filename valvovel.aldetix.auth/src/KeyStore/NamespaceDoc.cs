using System.Runtime.CompilerServices;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// The KeyStore namespace encompasses all keystore classes defined by 
    /// the AldetixKeyStore library.
    /// </summary>
    /// <remarks>
    /// The most significant classes for this library are AldetixKeyStoreFactory 
    /// and AldetixKeyStore.  The AldetixKeyStoreFactory class allows AldetixKeyStore 
    /// instances to be created and opened.
    /// </remarks>
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
