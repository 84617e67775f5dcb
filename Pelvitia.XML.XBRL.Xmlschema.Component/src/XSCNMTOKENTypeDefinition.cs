/*
 * Defines the built-in NMTOKEN type, a restriction of token that adds one check to token's
 * processing. The string must also be a valid XML name token, and otherwise an XMLSchemaException
 * is thrown that names the type, or the anonymous-type name, together with the offending value.
 * Restrictions created from it are copies whose base type is this instance.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	
	using FiXmlStringType            = Pelvitia.XML.XBRL.Xmlschema.Util.FiXmlStringType;
	using NamespacePrefixMap         = Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap;
	using XSQName                    = Pelvitia.XML.XBRL.Xmlschema.Util.XSQName;
	using XMLSchemaException         = Pelvitia.XML.XBRL.Xmlschema.Util.XMLSchemaException;
	internal class XSCNMTOKENTypeDefinition:XSCTokenTypeDefinition
	{
		private const short ERR_NOT_NMTOKEN = 6188;
		
		internal XSCNMTOKENTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames):base(namespaceNames)
		{
			setName("NMTOKEN");
			setTargetNamespace(Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser.SCHEMA_FOR_SCHEMA_URI_2001);
			m_basetype = namespaceNameList.tokenTypeInstance;
			m_root = root;
		}
		
		public XSCNMTOKENTypeDefinition(NamespaceNameList namespaceNames):this(null, namespaceNames)
		{
		}
		
		/// <summary>
		/// The token processing in the base class runs first, so the NMTOKEN test sees its
		/// normalised result.
		/// </summary>
		public override XSQName toCanonicalRepresentation(string str, NamespacePrefixMap nspm)
		{
			XSQName qname = base.toCanonicalRepresentation(str, nspm);
			if (!(FiXmlStringType.isNmtoken(qname.QualifiedName)))
			{
				throw new XMLSchemaException(ERR_NOT_NMTOKEN, new string[]{(getName() != null)?getName():XSCSimpleTypeDefinition.ANONYMOUS_TYPE_NAME, qname.QualifiedName, "NMTOKEN"});
			}
			return qname;
		}
		
		public override string toString(string str)
		{
			string normalized = base.toString(str);
			if (!(FiXmlStringType.isNmtoken(normalized)))
			{
				throw new XMLSchemaException(ERR_NOT_NMTOKEN, new string[]{(getName() != null)?getName():XSCSimpleTypeDefinition.ANONYMOUS_TYPE_NAME, normalized, "NMTOKEN"});
			}
			return normalized;
				
		}

        /// <summary>
        /// Without a pattern facet, the canonical form is returned. With a pattern facet, toString
        /// runs only to throw on invalid input, and the whitespace-processed input is returned as
        /// given.
        /// </summary>
        public override XSQName validateSimpleTypeXMLRepresentation(string str, NamespacePrefixMap nspm)
		{
			if (m_pattern == null)
			{
				return toCanonicalRepresentation(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
			else
			{
				toString(str);
				return XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
		}
		
		/// <summary>
		/// The copy takes this instance as its base type and is marked as user-derived; its
		/// primitive type is set to the shared NMTOKEN instance.
		/// </summary>
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCNMTOKENTypeDefinition td = new XSCNMTOKENTypeDefinition(namespaceNameList);
			td.Clone(this);
			td.m_basetype = this;
			td.m_primitiveTypeDefinition = namespaceNameList.nmtokenTypeInstance;
			td.m_derivedByUser = true;
			return td;
		}
		
		public override int getBuiltInType()
        {
			if (isBuiltIn())
			{
				return XSCSimpleTypeDefinition.TYPE_NMTOKEN;
			}
			XSCSimpleTypeDefinition basetype = getBaseTypeDefinition();
			return basetype.getBuiltInType();
		}
	}
}
