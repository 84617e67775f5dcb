/*
 * Subclass of XSCAnyType whose constructors record the owning schema, or null, and set the fixed
 * name unknownComplexTypeDefinition.
 */
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    internal class XSCUnknownComplexTypeDefinition:XSCAnyType
    {
        internal XSCUnknownComplexTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames):base(namespaceNames)
        {
            this.m_root=root;
            setName("unknownComplexTypeDefinition");
        }
        internal XSCUnknownComplexTypeDefinition(NamespaceNameList namespaceNames):this(null,namespaceNames){}
    }
}
