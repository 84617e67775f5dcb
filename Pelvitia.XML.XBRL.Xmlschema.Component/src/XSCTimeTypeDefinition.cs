/*
 * Defines the built-in XML Schema 'time' simple type in the schema namespace, with parsing
 * delegated to ISO8601DateFormat.parseTime. toDateTime validates a lexical value in a fixed order:
 * whitespace normalisation, an optional regex check, parsing, value facets, and then enumeration.
 * Restriction produces a clone whose base is this type and whose primitive is the shared time
 * instance.
 */
using System;
using Pelvitia.XML.XBRL.Xmlschema.Helpers;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	using System;
	using XSDateTime = Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime;
	using NamespacePrefixMap = Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap;
	using XSQName = Pelvitia.XML.XBRL.Xmlschema.Util.XSQName;

	internal class XSCTimeTypeDefinition:XSCDateTimeTypeDefinition
	{
		private void InitBlock ()
		{
			// The built-in instance uses anySimpleType as both base and primitive;
			// deriveByRestriction overwrites the primitive on derived copies.
			m_basetype = namespaceNameList.anySimpleTypeInstance;
			m_primitiveTypeDefinition = namespaceNameList.anySimpleTypeInstance;
		}

		public XSCTimeTypeDefinition (XSCSchema root, NamespaceNameList namespaceNames):base (namespaceNames)
		{
			setName("time");
			setTargetNamespace("http://www.w3.org/2001/XMLSchema");
			InitBlock();
			// root may be null when the single-argument constructor is used.
			this.m_root = root;
		}

		public XSCTimeTypeDefinition (NamespaceNameList namespaceNames) : this(null, namespaceNames)
		{
		}

		/// <summary> Parses a 'time' string into a date/time value.</summary>
		internal override XSDateTime parseDateTimeString (String facetValue)
		{
			return Helpers.ISO8601DateFormat.parseTime(facetValue);
		}

		public override int getBasePrimitiveType ()
		{
			return 9;
		}

		public override String toCanonicalRepresentation (XSDateTime dTime)
		{
			return base.toCanonicalRepresentation(dTime);
		}

		/// <summary> Checks the value against the facets and the enumeration.</summary>
		/// <exception cref="XMLSchemaException"> if the value is not in the enumeration
		/// </exception>
		public override XSDateTime toDateTime (String facetValue)
		{
			// Whitespace is normalised first, so the pattern and the parser both see the collapsed
			// text.
			String nvStr = applyWhiteSpaceFacet(facetValue, m_whiteSpace);
			if (m_regexSupport)
				checkValidationString(nvStr);

			XSDateTime timeVal = parseDateTimeString(nvStr);
			checkValidationValue(timeVal);

			if (!isInEnumeration(timeVal)) 
			{
				// An unnamed type is reported as ANONYMOUS_TYPE_NAME.
				throw new XMLSchemaException(6187, new String[]{(getName() == null)?ANONYMOUS_TYPE_NAME:getName(), SchemaSymbols.ELT_ENUMERATION});
			}
			return timeVal;
		}

		/// <seealso cref="Pelvitia.XML.XBRL.Xmlschema.Component.XSCSimpleTypeDefinition.validateSimpleTypeXMLRepresentation(String, Object)">
		/// </seealso>
		public override XSQName validateSimpleTypeXMLRepresentation (String str, NamespacePrefixMap nspm)
		{
			String nvStr = applyWhiteSpaceFacet(str, m_whiteSpace);
			// With no pattern, the parsed value is turned back into canonical text. With a
			// pattern, toDateTime runs all the checks on the raw string, which it normalises
			// again, and the normalised input is kept as written.
			if (m_pattern == null) 
			{
				return XSQName.valueOf(toCanonicalRepresentation(parseDateTimeString(nvStr)), nspm);
			} else 
			{
				toDateTime(str);
				return XSQName.valueOf(nvStr, nspm);
			}
		}

		/// <summary> Derives a new type from this one by restriction.</summary>
		protected internal override XSCSimpleTypeDefinition deriveByRestriction ()
		{
			XSCTimeTypeDefinition dv = new XSCTimeTypeDefinition(namespaceNameList);
			dv.Clone(this);
			dv.m_basetype = this;
			dv.m_primitiveTypeDefinition = namespaceNameList.timeTypeInstance;
			dv.m_derivedByUser = true;
			// The facet-info flags move to the derived type: they are set on the clone and cleared
			// on this type.
			dv.m_maxfacetInfo = true;
			dv.m_minfacetInfo = true;
			m_maxfacetInfo = false;
			m_minfacetInfo = false;
			return dv;
		}

		/// <returns> the built-in 'time' type, or the built-in type of the base type.
		/// </returns>
		/// <seealso cref="Pelvitia.XML.XBRL.Xmlschema.Component.XSCSimpleTypeDefinition.getBuiltInType()">
		/// </seealso>
		public override int getBuiltInType ()
		{
			// A derived type walks up its base chain until it reaches a built-in ancestor, which
			// reports 9.
			if (isBuiltIn())
				return 9;
			else 
			{
				XSCSimpleTypeDefinition ancestor = getBaseTypeDefinition();
				return ancestor.getBuiltInType();
			}
		}
	}
}
