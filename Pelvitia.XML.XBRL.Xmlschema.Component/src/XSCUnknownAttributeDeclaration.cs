/*
 * Attribute declaration subclass that adds no members. One constructor leaves Root and Parent
 * null; the other takes them from the given schema and parent component.
 */
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    public class XSCUnknownAttributeDeclaration:XSCAttributeDeclaration
    {
	    // constructors
        internal XSCUnknownAttributeDeclaration(NamespaceNameList namespaceNames):base(namespaceNames)
        {
            this.Root = null;
            this.Parent = null;
        }
	internal XSCUnknownAttributeDeclaration(XSCSchema root,XMLSchemaComponent parent):base(root.namespaceNameList)
        {
            this.Root = root;
            this.Parent = parent;
        }
    }
}
