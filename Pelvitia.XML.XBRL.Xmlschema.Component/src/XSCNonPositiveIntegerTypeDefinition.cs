/*
 * Defines the built-in nonPositiveInteger type, an integer restricted to maxInclusive 0.
 * toDecimalNoValid screens the sign before integer parsing: a leading minus passes, a leading plus
 * fails, and unsigned text passes only when it is all zeros. Canonical output writes zero as "-0".
 * toDecimal adds whitespace handling, an optional pattern check, facet checks and enumeration
 * membership on top of that screen.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	
	using NamespacePrefixMap     = Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap;
	using XSQName                = Pelvitia.XML.XBRL.Xmlschema.Util.XSQName;
	using XMLSchemaException     = Pelvitia.XML.XBRL.Xmlschema.Util.XMLSchemaException;
	internal class XSCNonPositiveIntegerTypeDefinition:XSCIntegerTypeDefinition
	{
		internal XSCNonPositiveIntegerTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames):base(namespaceNames)
		{
			setName("nonPositiveInteger");
			setTargetNamespace(Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser.SCHEMA_FOR_SCHEMA_URI_2001);
			m_basetype = namespaceNameList.integerTypeInstance;
			m_maxInclusive = new decimal(0);
			m_isMaxInclusiveEffective = true;
			m_root = root;
		}
		
		public XSCNonPositiveIntegerTypeDefinition(NamespaceNameList namespaceNames):this(null, namespaceNames)
		{
		}
		
		/// <summary>
		/// A base canonical result of "0" becomes "-0"; every other result is returned unchanged.
		/// </summary>
		public override string toCanonicalRepresentation(decimal value_Renamed)
		{
			string str = base.toCanonicalRepresentation(value_Renamed);
			if (str.Equals("0"))
				str = "-0";
			return str;
		}
		public override string toCanonicalRepresentation(int i)
		{
			string str = base.toCanonicalRepresentation(i);
			if (str.Equals("0"))
				str = "-0";
			return str;
		}
		
		
		/// <summary>
		/// Whitespace is applied before any check, so toDecimalNoValid below never sees surrounding
		/// spaces.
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
			// policy starts at -1 (undecided), and each branch sets 0 to reject or 1 to accept.
			int policy = - 1;
			// Empty text is rejected.
			if (str.Length == 0)
			{
				policy = 0;
			}
			else
			{
				char ch = str[0];
				
				if (ch == '-')
				{
					policy = 1;
				}
				else if (ch == '+')
				{
					policy = 0;
				}
				else
				{
					// Unsigned text is accepted only if every character is '0': "000" passes,
					// while "007" and "abc" are rejected. The loop does not stop early, but the
					// result is the same.
					for (int i = 0; i < str.Length; i++)
					{
						if (str[i] != '0')
						{
							policy = 0;
						}
					}
					if (policy == - 1)
					{
						policy = 1;
					}
				}
			}
			
			// Only text that passed this sign screen reaches the integer parser in the base class.
			if (policy == 0)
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
			// Without a pattern facet, only sign and number syntax are checked and the canonical
			// text is returned, so "0" comes back as "-0". With a pattern facet, toDecimal runs
			// only to throw on invalid input, and the whitespace-processed input is returned.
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
		/// primitive type is set to the shared nonPositiveInteger instance.
		/// </summary>
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCNonPositiveIntegerTypeDefinition td = new XSCNonPositiveIntegerTypeDefinition(namespaceNameList);
			td.Clone(this);
			td.m_basetype = this;
			td.m_primitiveTypeDefinition = namespaceNameList.nonPositiveIntegerTypeInstance;
			td.m_derivedByUser = true;
			
			// mask facet
			td.m_maxfacetInfo = true;
			td.m_minfacetInfo = true;
			
			// unmask facet of base type
			m_maxfacetInfo = false;
			m_minfacetInfo = false;
			
			return td;
		}
		
		/// <summary>
		/// Built-in instances answer TYPE_NONPOSITIVEINTEGER; a user-derived type climbs its base
		/// chain until a built-in type answers.
		/// </summary>
		public override int getBuiltInType()
		{
			if (isBuiltIn())
			{
				return XSCSimpleTypeDefinition.TYPE_NONPOSITIVEINTEGER;
			}
			XSCSimpleTypeDefinition basetype = getBaseTypeDefinition();
			return basetype.getBuiltInType();
		}
	}
}
