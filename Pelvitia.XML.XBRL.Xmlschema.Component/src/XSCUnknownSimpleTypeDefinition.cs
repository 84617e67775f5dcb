/*
 * Subclass of XSCAnySimpleType that records the owning schema, null from the one-argument
 * constructor, and sets the fixed name XSCUnknownSimpleTypeDefinition.
 */
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    internal class XSCUnknownSimpleTypeDefinition:XSCAnySimpleType
    {
        // constructors

        internal XSCUnknownSimpleTypeDefinition(NamespaceNameList namespaceNames):this(null,namespaceNames) {}

        internal XSCUnknownSimpleTypeDefinition(XSCSchema root,NamespaceNameList namespaceNames):base(namespaceNames)
        {
            this.m_root = root;
            setName("XSCUnknownSimpleTypeDefinition");
        }
    }
}
