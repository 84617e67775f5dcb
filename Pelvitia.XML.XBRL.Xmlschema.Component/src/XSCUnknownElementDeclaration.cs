/*
 * Element declaration subclass that only records the owning schema as Root; Root is null when the
 * one-argument constructor is used.
 */
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    public class XSCUnknownElementDeclaration:XSCElementDeclaration
    {
        internal XSCUnknownElementDeclaration(NamespaceNameList namespaceNames):this(null,namespaceNames) {}

        internal XSCUnknownElementDeclaration(XSCSchema root, NamespaceNameList namespaceNames):base(namespaceNames)
        {
            this.Root = root;
        }
    }
}
