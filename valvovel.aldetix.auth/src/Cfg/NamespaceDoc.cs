using System.Runtime.CompilerServices;

namespace valvovel.aldetix.auth.Cfg
{
    /// <summary>
    /// The valvovel.aldetix.auth.Cfg namespace encompasses all common configuration 
    /// classes thta are used to store configuration information, such as logging 
    /// framework or performance configuration data.
    /// </summary>
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
