using System.Runtime.CompilerServices;

namespace valvovel.aldetix.auth.Exceptions
{
    /// <summary>
    /// The valvovel.aldetix.auth.Exceptions namespace encompasses all exception classes 
    /// defined by the all ALDETIX libraries.
    /// </summary>
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
