using System.Reflection;

namespace valvovel.aldetix.auth.Attribute
{
    /// <summary>
    /// The code version of the keystore library: the version attribute of this assembly.
    /// </summary>
    internal static class VersionOfKeyStoreAttributeAssembly
    {
        public static string Value()
        {
            return typeof(VersionOfKeyStoreAttributeAssembly).Assembly.GetName().Version.ToString();
        }
    }
}
