/*
 * Models the built-in nonNegativeInteger simple type and the user types restricted from it, on top
 * of the integer type definition. Text is whitespace-processed and pattern-checked when regex
 * support is on. It is then parsed by toDecimalNoValid, which rejects a leading minus before the
 * integer parser runs, and the result is checked against the value facets and the enumeration.
 * toInt narrows that validated decimal to an int, and the QName length-facet setters call it
 * through the shared nonNegativeInteger instance to parse their facet values.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	using System;
	using XMLSchemaException = Pelvitia.XML.XBRL.Xmlschema.Util.XMLSchemaException;
	using XSQName = Pelvitia.XML.XBRL.Xmlschema.Util.XSQName;
	
	/// <summary>
	/// Defines SchemaComponent for xsd:nonNegativeInteger kind.
	/// </summary>
	internal class XSCNonNegativeIntegerTypeDefinition:XSCIntegerTypeDefinition
	{
		internal XSCNonNegativeIntegerTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames):base(namespaceNames)
		{
			setName("nonNegativeInteger");
			setTargetNamespace("http://www.w3.org/2001/XMLSchema");
			// Built-in form: the base type is the shared integer instance, and a lower bound of 0
			// is recorded as an effective minInclusive.
			m_basetype = namespaceNameList.integerTypeInstance;
			m_minInclusive = 0;
			m_isMinInclusiveEffective = true;
			m_root = root;
		}
		public XSCNonNegativeIntegerTypeDefinition(NamespaceNameList namespaceNames):this(null, namespaceNames)
		{
		}
		
		/// <seealso cref="XSCDecimalTypeDefinition.toCanonicalRepresentation(Decimal)">
		/// </seealso>
		public override System.String toCanonicalRepresentation(decimal value_Renamed)
		{
			return base.toCanonicalRepresentation(value_Renamed);
		}
		
		/// <seealso cref="XSCIntegerTypeDefinition.toCanonicalRepresentation(int)">
		/// </seealso>
		public override System.String toCanonicalRepresentation(int i)
		{
			return base.toCanonicalRepresentation(i);
		}
		
		/// <seealso cref="XSCIntegerTypeDefinition.toDecimal(string)">
		/// </seealso>
		public override decimal toDecimal(System.String str)
		{
			// The order matters: whitespace is processed first, so the leading-minus check in
			// toDecimalNoValid sees the real first character. Patterns then run on the processed
			// text, and facets run on the parsed value.
			System.String str_Renamed = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCDecimalTypeDefinition.m_whiteSpace);
			if (XSCSimpleTypeDefinition.m_regexSupport)
			{
				checkValidationString(str_Renamed);
			}
			decimal d = toDecimalNoValid(str_Renamed);
			checkValidationValue(d);
			// Enumeration is checked last; a failure raises 6187 with the type name, or
			// ANONYMOUS_TYPE_NAME for an unnamed type.
			if (!isInEnumeration(d))
			{
				System.String[] args;
				args = new System.String[]{getName(), "enumeration"}; if (args[0] == null) args[0] = ANONYMOUS_TYPE_NAME; throw new XMLSchemaException(6187, args);
			}
			return d;
		}
		
		/// <seealso cref="XSCIntegerTypeDefinition.toDecimalNoValid(string)">
		/// </seealso>
		protected internal override decimal toDecimalNoValid(System.String str)
		{
			// Rejected before the integer parser runs: empty text and any text whose first
			// character is '-', such as "-5"; both raise 6174 with the type name.
			if (str.Length == 0 || str[0] == '-')
			{
				System.String[] args;
				args = new System.String[]{getName()}; if (args[0] == null) args[0] = ANONYMOUS_TYPE_NAME; throw new XMLSchemaException(6174, args);
			}
			return base.toDecimalNoValid(str);
		}
		
		/// <returns> integer value corresponding to the string representation which is in the value space of nonNegativeInteger
		/// 
		/// </returns>
		/// <exception cref="Pelvitia.XML.XBRL.Xmlschema.Util.XMLSchemaException">
		/// not valid as a integer value of nonNegativeInteger
		/// Exception message SHOULD be output. Depend on cause of error,
		/// the message is output as either error or warning.
		/// </exception>
		/// <seealso cref="XSCIntegerTypeDefinition.toInt(string)">
		/// </seealso>
		public override int toInt(System.String str)
		{
			decimal value_Renamed = toDecimal(str);
			// The value has already passed full validation, so only the int range remains:
			// "2147483647" converts, while "2147483648" raises 6174.
			if (value_Renamed.CompareTo(new decimal(System.Int32.MaxValue)) <= 0 && value_Renamed.CompareTo(new decimal(System.Int32.MinValue)) >= 0)
			{
				return decimal.ToInt32(value_Renamed);
			}
			else
			{
				System.String[] args;
				args = new System.String[]{getName()}; if (args[0] == null) args[0] = ANONYMOUS_TYPE_NAME; throw new XMLSchemaException(6174, args);
			}
		}

		/// <seealso cref="XSCSimpleTypeDefinition.validateSimpleTypeXMLRepresentation(string, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap)">
		/// </seealso>
		public override XSQName validateSimpleTypeXMLRepresentation(System.String str, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap nspm)
		{
			// Without patterns only the lexical parse runs, with no facet checks, and the QName is
			// built from the canonical form of the parsed number instead of the text as written.
			if (m_pattern == null)
			{
				return XSQName.valueOf(toCanonicalRepresentation(toDecimalNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCDecimalTypeDefinition.m_whiteSpace))), nspm);
			}
			else
			{
				// With patterns, full validation runs only for the exceptions it may throw, and
				// the result is built from the whitespace-processed text as written.
				toDecimal(str);
				return XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCDecimalTypeDefinition.m_whiteSpace), nspm);
			}
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.deriveByRestriction">
		/// </seealso>
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			// The copy is built without a root and filled from this instance by Clone, so the
			// fields assigned after it override the copied values.
			XSCNonNegativeIntegerTypeDefinition newScmpl1 = new XSCNonNegativeIntegerTypeDefinition(namespaceNameList);
			newScmpl1.Clone(this);
			newScmpl1.m_basetype = this;
			newScmpl1.m_primitiveTypeDefinition = namespaceNameList.nonNegativeIntegerTypeInstance;
			newScmpl1.m_derivedByUser = true;
			// The facet-info flags move to the new derived type: they are set on it and cleared on
			// this instance.
			newScmpl1.m_maxfacetInfo = true;
			newScmpl1.m_minfacetInfo = true;
			m_maxfacetInfo = false;
			m_minfacetInfo = false;
			return newScmpl1;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.getBuiltInType">
		/// </seealso>
		public override int getBuiltInType()
		{
			// Built-in instances report the code 40; a restricted type walks up its base chain
			// until a built-in type answers.
			if (isBuiltIn())
			{
				return 40;
			}
			
			XSCSimpleTypeDefinition basetype = getBaseTypeDefinition();
			return basetype.getBuiltInType();
		}
	}
}
