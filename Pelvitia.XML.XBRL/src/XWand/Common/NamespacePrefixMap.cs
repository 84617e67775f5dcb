/*
 * Extends the Xsc NamespacePrefixMap and hides getNamespace and DefaultNamespace with new, so
 * calls through this type bind to these declarations.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    [Guid("586F4089-9210-46e0-9FDA-76903E6401F0")]
    public interface NamespacePrefixMap : Pelvitia.XML.XBRL.Xsc.NamespacePrefixMap
    {
        new string getNamespace(string prefix);
        new string DefaultNamespace { get; }
        /// <summary>
        /// Code that uses PrefixSet gets a compiler warning from Obsolete; Prefixes gives a
        /// non-generic IEnumerator instead of an ICollection.
        /// </summary>
        [Obsolete]
        ICollection PrefixSet { get; }
        IEnumerator Prefixes { get; }
    }
}
