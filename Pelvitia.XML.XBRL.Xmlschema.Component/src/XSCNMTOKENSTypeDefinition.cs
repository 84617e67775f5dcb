/*
 * Defines the built-in NMTOKENS type: a list type in the 2001 schema namespace whose items are
 * NMTOKEN and whose base is anySimpleType. The constructor without root leaves the owning schema
 * unset.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	
	internal class XSCNMTOKENSTypeDefinition:XSCListSimpleTypeDefinition
	{
		
		internal XSCNMTOKENSTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames):base(namespaceNames)
		{
			setName("NMTOKENS");
			setTargetNamespace(Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser.SCHEMA_FOR_SCHEMA_URI_2001);
			m_basetype = namespaceNameList.anySimpleTypeInstance;
			m_itemTypeDefinition = namespaceNameList.nmtokenTypeInstance;
			m_root = root;
		}
		
		public XSCNMTOKENSTypeDefinition(NamespaceNameList namespaceNames):this(null, namespaceNames)
		{
		}
		
		/// <summary>
		/// Built-in instances answer TYPE_NMTOKENS; a user-derived type climbs its base chain until
		/// a built-in type answers.
		/// </summary>
		public override int getBuiltInType()
		{
			if (isBuiltIn())
			{
				return XSCSimpleTypeDefinition.TYPE_NMTOKENS;
			}
			XSCSimpleTypeDefinition basetype = getBaseTypeDefinition();
			return basetype.getBuiltInType();
		}
		
		internal override int getEnumerationType()
		{
			return XSCSimpleTypeDefinition.LIST_TYPE_NMTOKENS;
		}
	}
}
