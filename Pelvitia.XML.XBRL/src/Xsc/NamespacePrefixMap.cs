/*
 * Maps namespace prefixes to namespace URIs and exposes the default namespace.
 */
using System;

namespace Pelvitia.XML.XBRL.Xsc
{
    public interface NamespacePrefixMap
    {
        String DefaultNamespace
        {
            get;
        }

        String getNamespace(String prefix);
    }
}
