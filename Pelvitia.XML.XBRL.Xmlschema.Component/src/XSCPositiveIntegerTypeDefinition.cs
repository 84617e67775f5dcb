using System;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	internal class XSCPositiveIntegerTypeDefinition:XSCNonNegativeIntegerTypeDefinition
	{
		/// <summary>
		/// positiveInteger restricts nonNegativeInteger by setting an effective inclusive minimum
		/// of 1. The root may be null when the type is built in.
		/// </summary>
		internal XSCPositiveIntegerTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames): base(namespaceNames)
		{
			setName("positiveInteger");
			setTargetNamespace("http://www.w3.org/2001/XMLSchema");
			m_basetype = namespaceNameList.nonNegativeIntegerTypeInstance;
			m_minInclusive = new Decimal(1);
			m_isMinInclusiveEffective = true;
			m_root = root;
		}
		
		public XSCPositiveIntegerTypeDefinition(NamespaceNameList namespaceNames):this((XSCSchema) null, namespaceNames)
		{
		}
		
		/**
		 * Convert the decimal type to the decimal type canonical value.<br>
		 * @param	value	The decimal type value
		 * @return This method returns the canonical value of the decimal type equal to the value.
		 * @exception XMLSchemaException A XMLSchemaException occurred.<br>
		 *	If the targeting value is an improper format, a processing exits by the exception.
		 *
		 */
		public override System.String toCanonicalRepresentation(Decimal value_Renamed)
		{
			return base.toCanonicalRepresentation(value_Renamed);
		}
		
		public override System.String toCanonicalRepresentation(int i)
		{
			return base.toCanonicalRepresentation(i);
		}
		
		/**
		 * This method converts a character string to a Decimal.
		 * Since an argument value is changed according to whiteSpace of the simpleType
		 * holding the value of decimal type, the canonical value of decimal type is returned.
		 * @param	str	The numeric value
		 * @return The numeric value as Decimal.
		 * @exception XMLSchemaException A XMLSchemaException occurred.<br>
		 *	If the targeting value is an improper format, a processing exits by the exception.
		 *
		 */
		public override Decimal toDecimal(System.String str)
		{
			// Whitespace is normalized first, and the pattern is checked only when regex support
			// is on. The value is then parsed, checked against the range facets, and finally
			// checked against the enumeration.
			System.String value_Renamed = applyWhiteSpaceFacet(str, m_whiteSpace);
			
			if (m_regexSupport)
			{
				checkValidationString(value_Renamed);
			}
			
			Decimal result = toDecimalNoValid(value_Renamed);
			checkValidationValue(result);
			
			if (!(isInEnumeration(result)))
			{
				System.String[] args = new System.String[]{getName(), "enumeration"};
				// An anonymous type has no name, so a placeholder name is put in the error
				// arguments.
				if (args[0] == null)
				{
					args[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(6187, args);
			}
			
			return result;
		}

		/**
		 *  Convert a character string to int.<br>
		 *  Since an argument value is changed according to whiteSpace of the simpleType
		 *  holding the value of decimal type, the canonical value of decimal type is returned.
		 * @param	str	The numeric value
		 * @return The numeric value as int.
		 * @exception XMLSchemaException A XMLSchemaException occurred.<br>
		 *	If the value is improper format, value bigger than the Integer.MAX_VALUE, and value smaller than the Integer.MIN_VALUE a processing exits by the exception.
		 *
		 */
		public override int toInt(System.String str)
		{
			Decimal dec = toDecimal(str);
			
			// Decimal.Compare returns 1, 0 or -1 here. Values within the Int32 range convert
			// directly, and anything outside it throws 6174.
			if (Decimal.Compare(dec, new Decimal(System.Int32.MaxValue)) != 1 && Decimal.Compare(dec, new Decimal(System.Int32.MinValue)) != - 1)
			{
				return Decimal.ToInt32(dec);
			}
			System.String[] args = new System.String[]{getName()};
			if (args[0] == null)
			{
				args[0] = ANONYMOUS_TYPE_NAME;
			}
			throw new XMLSchemaException(6174, args);
		}
		
		public override XSQName validateSimpleTypeXMLRepresentation(System.String str, NamespacePrefixMap nspm)
		{
			// With no pattern, the value is parsed without facet checks and the canonical decimal
			// string is returned. With a pattern, the full toDecimal validation runs and the
			// whitespace-normalized text is returned.
			if (m_pattern == null)
			{
				return XSQName.valueOf(toCanonicalRepresentation(toDecimalNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace))), nspm);
			}
			else
			{
				toDecimal(str);
				return XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
		}
		
		/**
		 * This method creates derived data.
		 * @return The data which I created
		 */
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCPositiveIntegerTypeDefinition sc = new XSCPositiveIntegerTypeDefinition(namespaceNameList);
			
			sc.Clone(this);
			sc.m_basetype = this;
			sc.m_primitiveTypeDefinition = namespaceNameList.positiveIntegerTypeInstance;
			sc.m_derivedByUser = true;
			// The derived type takes over the min/max facet-info flags, and the flags are cleared
			// on this base type.
			sc.m_maxfacetInfo = true;
			sc.m_minfacetInfo = true;
			m_maxfacetInfo = false;
			m_minfacetInfo = false;
			return sc;
		}
		
		public override int getBuiltInType()
		{
			if (isBuiltIn())
			{
				// Only the built-in type returns its own code. Derived types report the code of
				// the built-in type they restrict.
				return 45;
			}
			else
			{
				XSCSimpleTypeDefinition basetype = getBaseTypeDefinition();
				return basetype.getBuiltInType();
			}
		}
	}
}
