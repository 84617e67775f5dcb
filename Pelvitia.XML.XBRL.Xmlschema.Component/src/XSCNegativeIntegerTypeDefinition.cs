/*
 * Defines the built-in negativeInteger type, a nonPositiveInteger with maxInclusive lowered to -1.
 * It differs from its base mainly in demanding a leading minus sign before parsing. Full
 * validation, through toDecimal, applies whitespace handling, an optional pattern check, parsing,
 * facet checks and enumeration membership, in that order.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	
	using NamespacePrefixMap     = Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap;
	using XSQName                = Pelvitia.XML.XBRL.Xmlschema.Util.XSQName;
	using XMLSchemaException     = Pelvitia.XML.XBRL.Xmlschema.Util.XMLSchemaException;
	internal class XSCNegativeIntegerTypeDefinition:XSCNonPositiveIntegerTypeDefinition
	{
		internal XSCNegativeIntegerTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames):base(namespaceNames)
		{
			setName("negativeInteger");
			setTargetNamespace(Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser.SCHEMA_FOR_SCHEMA_URI_2001);
			m_basetype = namespaceNameList.nonPositiveIntegerTypeInstance;
			m_maxInclusive = new decimal(- 1);
			m_isMaxInclusiveEffective = true;
			m_root = root;
		}
		
		public XSCNegativeIntegerTypeDefinition(NamespaceNameList namespaceNames):this(null, namespaceNames)
		{
		}
		
		/// <summary>
		/// Both overloads defer to nonPositiveInteger, which writes a zero result as "-0".
		/// </summary>
		public override string toCanonicalRepresentation(decimal value_Renamed)
		{
			return base.toCanonicalRepresentation(value_Renamed);
		}
		public override string toCanonicalRepresentation(int i)
		{
			return base.toCanonicalRepresentation(i);
		}
		
		
		/// <summary>
		/// Whitespace is applied first, so " -5 " is checked as "-5"; a value outside the
		/// enumeration is rejected after the facets have passed.
		/// </summary>
		public override decimal toDecimal(string str)
		{
			str = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCDecimalTypeDefinition.m_whiteSpace);
			if (m_regexSupport)
				checkValidationString(str);
			decimal decimalVal = toDecimalNoValid(str);
			checkValidationValue(decimalVal);
			if (!isInEnumeration(decimalVal))
			{
				throw new XMLSchemaException(Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser.SCH_CONSTRAINT_E_VALUE_ONLY, new string[]{(getName() != null)?getName():XSCSimpleTypeDefinition.ANONYMOUS_TYPE_NAME, "enumeration"});
			}
			return decimalVal;
		}
		
		protected internal override decimal toDecimalNoValid(string str)
		{
			// Empty text or text without a leading minus is rejected before the base parser runs:
			// "5", "+5" and "" all fail here, while "-5" continues to the nonPositiveInteger
			// checks.
			if (str.Length == 0 || str[0] != '-')
			{
				
				throw new XMLSchemaException(Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser.SCH_CONSTRAINT_VALUE_INVALID, new string[]{(getName() != null)?getName():XSCSimpleTypeDefinition.ANONYMOUS_TYPE_NAME});
				
			}
			
			return base.toDecimalNoValid(str);
		}
		
		public override int toInt(string str)
		{
			decimal bd = toDecimal(str);
			// The value must lie within Int32; for example "-3000000000" is below Int32.MinValue
			// and is rejected instead of being truncated.
			if ((decimal.Compare(bd, new decimal(System.Int32.MaxValue)) != 1) && (decimal.Compare(bd, new decimal(System.Int32.MinValue)) != - 1))
			{
				return (int)bd;
			}
			
			throw new XMLSchemaException(Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser.SCH_CONSTRAINT_VALUE_INVALID, new string[]{(getName() != null)?getName():XSCSimpleTypeDefinition.ANONYMOUS_TYPE_NAME});
			
		}

        public override XSQName validateSimpleTypeXMLRepresentation(string str, NamespacePrefixMap nspm)
		{
			// Without a pattern facet, only the sign and number syntax are checked and the
			// canonical text is returned. With a pattern facet, toDecimal runs only to throw on
			// invalid input, and the whitespace-processed input is returned.
			if (m_pattern == null)
			{
				return XSQName.valueOf(toCanonicalRepresentation(toDecimalNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCDecimalTypeDefinition.m_whiteSpace))), nspm);
			}
			else
			{
				toDecimal(str);
				return XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCDecimalTypeDefinition.m_whiteSpace), nspm);
			}
		}
		
		/// <summary>
		/// The copy takes this instance as its base type and is marked as user-derived; its
		/// primitive type is set to the shared negativeInteger instance.
		/// </summary>
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCNegativeIntegerTypeDefinition td = new XSCNegativeIntegerTypeDefinition(namespaceNameList);
			td.Clone(this);
			td.m_basetype = this;
			td.m_primitiveTypeDefinition = namespaceNameList.negativeIntegerTypeInstance;
			td.m_derivedByUser = true;
			
			// mask facet
			td.m_maxfacetInfo = true;
			td.m_minfacetInfo = true;
			
			// unmask facet of base type
			m_maxfacetInfo = false;
			m_minfacetInfo = false;
			
			return td;
		}
		
		public override int getBuiltInType()
		{
			if (isBuiltIn())
			{
				return XSCSimpleTypeDefinition.TYPE_NEGATIVEINTEGER;
			}
			XSCSimpleTypeDefinition basetype = getBaseTypeDefinition();
			return basetype.getBuiltInType();
		}
	}
}
