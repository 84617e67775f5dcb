/*
 * Implements the built-in int and long simple types. Each type reads a lexical value by applying
 * the collapse whitespace rule, matching an optional sign followed by ASCII digits, and parsing
 * with the invariant culture; anything else, including an overflow, throws 6174. Canonical output
 * drops any plus sign and leading zeros. Both types report fixed fractionDigits 0 and a whiteSpace
 * facet of collapse. deriveByRestriction makes the user-derived type objects, copying the
 * whitespace settings and moving the bound flags to the new type.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// The built-in int type (32-bit integers). Its restrictions are XSCIntDerivedTypeDefinition
	/// objects, which hold the facets.
	/// </summary>
	internal class XSCIntTypeDefinition : XSCAtomicSimpleTypeDefinition
	{
		/// <summary>
		/// \z anchors at the very end, so a trailing newline is rejected, where $ would allow it.
		/// </summary>
		private static readonly Regex INTEGER = new Regex(@"^[+-]?[0-9]+\z");

		/// <summary>
		/// Static and always collapse; toInt applies it whatever setWhiteSpaceFacet was given.
		/// </summary>
		protected internal static readonly int m_whiteSpace = WHITESPACE_COLLAPSE;
		protected internal const int m_fractionDigits = 0;
		/// <summary>
		/// Starts fixed; setWhiteSpaceFacet throws rather than clear it.
		/// </summary>
		protected internal bool m_whiteSpaceFixed = true;
		protected internal XSCAnnotation m_whiteSpaceAnnotation;
		protected internal bool m_facetset;
		/// <summary>True while the bound facets of this type come from its base (see deriveByRestriction).</summary>
		protected internal bool m_maxfacetInfo;
		/// <summary>
		/// Counterpart of m_maxfacetInfo for the lower bounds.
		/// </summary>
		protected internal bool m_minfacetInfo;

		internal XSCIntTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			setName("int");
			setTargetNamespace(XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI);
			m_basetype = namespaceNames.longTypeInstance;
			m_primitiveTypeDefinition = namespaceNames.decimalTypeInstance;
			m_root = root;
		}

		internal XSCIntTypeDefinition(NamespaceNameList namespaceNames) : this(null, namespaceNames)
		{
		}

		/// <summary>Reads an integer literal (optional sign, digits) without checking facets.</summary>
		/// <exception cref="XMLSchemaException">not an integer literal or out of range (6174)</exception>
		protected internal virtual int toIntNoValid(string str)
		{
			int value;
			// "+007" matches and parses to 7. "2147483648" matches the pattern but makes TryParse
			// fail, so it throws 6174 just like "1.0" does.
			if (str == null || !INTEGER.IsMatch(str) || !int.TryParse(str, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value))
			{
				throw new XMLSchemaException(6174, new string[] { getName() == null ? ANONYMOUS_TYPE_NAME : getName() });
			}
			return value;
		}

		public override int toInt(string str)
		{
			// Under the XML Schema collapse rule, " 42 " becomes "42" before it is parsed.
			return toIntNoValid(applyWhiteSpaceFacet(str, m_whiteSpace));
		}

		public override long toLong(string str)
		{
			// This goes through toInt, so a long value outside the int range is rejected for this
			// type.
			return toInt(str);
		}

		public override decimal toDecimal(string str)
		{
			return toInt(str);
		}

		public override string toCanonicalRepresentation(int i)
		{
			// "#0;-#0" gives 7 → "7", -5 → "-5" and 0 → "0"; together with toInt this makes "+007"
			// canonical as "7".
			return i.ToString("#0;-#0", CultureInfo.InvariantCulture);
		}

		public override XSQName validateSimpleTypeXMLRepresentation(string str, NamespacePrefixMap nspm)
		{
			return XSQName.valueOf(toCanonicalRepresentation(toInt(str)), nspm);
		}

		public override string toString(string str)
		{
			return toCanonicalRepresentation(toInt(str));
		}

		internal override BaseTypeDependValue evaluateString(XSQName str)
		{
			XSCEnumeration enumeration = new XSCEnumeration();
			// Enumeration values are compared as parsed ints, so "07" and "7" give the same value.
			enumeration.setValue(toInt(str.QualifiedName));
			enumeration.setValueType(VALUETYPE_INT);
			return enumeration;
		}

		/// <summary>
		/// A new collection is built on each call, holding fractionDigits 0 (fixed) and whiteSpace
		/// with the current fixed flag and annotation.
		/// </summary>
		public override FacetCollection getFacets()
		{
			FacetCollection facets = new FacetCollection();
			XSCFractionDigits fractionDigits = new XSCFractionDigits();
			fractionDigits.setValue(0);
			fractionDigits.setFixed(true);
			facets.Add(fractionDigits);
			XSCWhiteSpace whiteSpace = new XSCWhiteSpace();
			whiteSpace.setValue(m_whiteSpace);
			whiteSpace.setFixed(m_whiteSpaceFixed);
			whiteSpace.setAnnotation(m_whiteSpaceAnnotation);
			facets.Add(whiteSpace);
			return facets;
		}

		internal override void setWhiteSpaceFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			// The annotation is stored only if the checks in the two-argument overload do not
			// throw.
			setWhiteSpaceFacet(facetValue, fixed_Renamed);
			m_whiteSpaceAnnotation = annotation;
		}

		/// <summary>Only "collapse" is accepted, and it stays fixed.</summary>
		internal override void setWhiteSpaceFacet(string facetValue, bool fixed_Renamed)
		{
			// A null value skips the value check; otherwise the trimmed value must be "collapse"
			// or 6175 is thrown. While the flag is true, a false fixed throws 5970.
			if (facetValue != null && !facetValue.Trim().Equals("collapse"))
			{
				throw new XMLSchemaException(6175);
			}
			if (m_whiteSpaceFixed && !fixed_Renamed)
			{
				throw new XMLSchemaException(5970);
			}
			m_whiteSpaceFixed = fixed_Renamed;
			m_facetset = true;
		}

		/// <summary>
		/// The new type copies this type's whitespace state, takes this type as its base and takes
		/// over the bound facets: its flags are set and this type's flags are cleared.
		/// </summary>
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCIntDerivedTypeDefinition derived = new XSCIntDerivedTypeDefinition(namespaceNameList);
			derived.Clone(this);
			derived.m_basetype = this;
			derived.m_primitiveTypeDefinition = namespaceNameList.intTypeInstance;
			derived.m_derivedByUser = true;
			derived.m_maxfacetInfo = true;
			derived.m_minfacetInfo = true;
			m_maxfacetInfo = false;
			m_minfacetInfo = false;
			return derived;
		}

		public override int getBuiltInType()
		{
			// Only the built-in instance answers INT_TYPE; a derived one asks its base type.
			return isBuiltIn() ? XSCBuiltInSimpleTypeDefinition.INT_TYPE : getBaseTypeDefinition().getBuiltInType();
		}

		public override int getBasePrimitiveType()
		{
			return XSCBuiltInSimpleTypeDefinition.DECIMAL_TYPE;
		}

		/// <summary>
		/// These fundamental facets are constants: total order, bounded, finite and numeric.
		/// </summary>
		public override int getOrdered()
		{
			return ORDERED_TOTAL;
		}

		public override bool isBounded()
		{
			return true;
		}

		public override int getCardinality()
		{
			return CARDINALITY_FINITE;
		}

		public override bool isNumeric()
		{
			return true;
		}

		internal override int getEnumerationType()
		{
			return VALUETYPE_INT;
		}

		/// <summary>
		/// The whitespace settings are copied before the base class copies its own state.
		/// </summary>
		internal virtual void Clone(XSCIntTypeDefinition sc)
		{
			m_whiteSpaceFixed = sc.m_whiteSpaceFixed;
			m_whiteSpaceAnnotation = sc.m_whiteSpaceAnnotation;
			base.Clone(sc);
		}
	}

	/// <summary>
	/// The built-in long type (64-bit integers). Its restrictions are
	/// XSCLongDerivedTypeDefinition objects, which hold the facets.
	/// </summary>
	internal class XSCLongTypeDefinition : XSCAtomicSimpleTypeDefinition
	{
		/// <summary>
		/// The same pattern as the int type, anchored with \z.
		/// </summary>
		private static readonly Regex INTEGER = new Regex(@"^[+-]?[0-9]+\z");

		protected internal static readonly int m_whiteSpace = WHITESPACE_COLLAPSE;
		protected internal bool m_whiteSpaceFixed = true;
		protected internal XSCAnnotation m_whiteSpaceAnnotation;
		protected internal bool m_facetset;
		protected internal bool m_maxfacetInfo;
		protected internal bool m_minfacetInfo;

		internal XSCLongTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			setName("long");
			setTargetNamespace(XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI);
			m_basetype = namespaceNames.integerTypeInstance;
			m_primitiveTypeDefinition = namespaceNames.decimalTypeInstance;
			m_root = root;
		}

		internal XSCLongTypeDefinition(NamespaceNameList namespaceNames) : this(null, namespaceNames)
		{
		}

		/// <summary>Reads an integer literal without checking facets.</summary>
		/// <exception cref="XMLSchemaException">not an integer literal or out of range (6174)</exception>
		protected internal virtual long toLongNoValid(string str)
		{
			long value;
			// "9223372036854775808" matches the pattern but overflows a long, so it throws 6174.
			if (str == null || !INTEGER.IsMatch(str) || !long.TryParse(str, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value))
			{
				throw new XMLSchemaException(6174, new string[] { getName() == null ? ANONYMOUS_TYPE_NAME : getName() });
			}
			return value;
		}

		public override long toLong(string str)
		{
			// Whitespace is collapsed first; the value is parsed without checking facets.
			return toLongNoValid(applyWhiteSpaceFacet(str, m_whiteSpace));
		}

		public override decimal toDecimal(string str)
		{
			return toLong(str);
		}

		public override string toCanonicalRepresentation(long l)
		{
			// The same format as int, so -0042 gives "-42".
			return l.ToString("#0;-#0", CultureInfo.InvariantCulture);
		}

		public override XSQName validateSimpleTypeXMLRepresentation(string str, NamespacePrefixMap nspm)
		{
			return XSQName.valueOf(toCanonicalRepresentation(toLong(str)), nspm);
		}

		public override string toString(string str)
		{
			return toCanonicalRepresentation(toLong(str));
		}

		internal override BaseTypeDependValue evaluateString(XSQName str)
		{
			XSCEnumeration enumeration = new XSCEnumeration();
			// Enumeration values are stored as longs with VALUETYPE_LONG.
			enumeration.setValue(toLong(str.QualifiedName));
			enumeration.setValueType(VALUETYPE_LONG);
			return enumeration;
		}

		public override FacetCollection getFacets()
		{
			FacetCollection facets = new FacetCollection();
			XSCFractionDigits fractionDigits = new XSCFractionDigits();
			fractionDigits.setValue(0);
			fractionDigits.setFixed(true);
			facets.Add(fractionDigits);
			XSCWhiteSpace whiteSpace = new XSCWhiteSpace();
			whiteSpace.setValue(m_whiteSpace);
			whiteSpace.setFixed(m_whiteSpaceFixed);
			whiteSpace.setAnnotation(m_whiteSpaceAnnotation);
			facets.Add(whiteSpace);
			return facets;
		}

		internal override void setWhiteSpaceFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setWhiteSpaceFacet(facetValue, fixed_Renamed);
			m_whiteSpaceAnnotation = annotation;
		}

		/// <summary>Only "collapse" is accepted, and it stays fixed.</summary>
		internal override void setWhiteSpaceFacet(string facetValue, bool fixed_Renamed)
		{
			// The same rules as the int type: only "collapse" is accepted, and a fixed flag cannot
			// be cleared.
			if (facetValue != null && !facetValue.Trim().Equals("collapse"))
			{
				throw new XMLSchemaException(6175);
			}
			if (m_whiteSpaceFixed && !fixed_Renamed)
			{
				throw new XMLSchemaException(5970);
			}
			m_whiteSpaceFixed = fixed_Renamed;
			m_facetset = true;
		}

		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			// As for int, except that the new type's primitive is set to the long instance.
			XSCLongDerivedTypeDefinition derived = new XSCLongDerivedTypeDefinition(namespaceNameList);
			derived.Clone(this);
			derived.m_basetype = this;
			derived.m_primitiveTypeDefinition = namespaceNameList.longTypeInstance;
			derived.m_derivedByUser = true;
			derived.m_maxfacetInfo = true;
			derived.m_minfacetInfo = true;
			m_maxfacetInfo = false;
			m_minfacetInfo = false;
			return derived;
		}

		public override int getBuiltInType()
		{
			// A derived long defers to its base type until it reaches the built-in instance.
			return isBuiltIn() ? XSCBuiltInSimpleTypeDefinition.LONG_TYPE : getBaseTypeDefinition().getBuiltInType();
		}

		public override int getBasePrimitiveType()
		{
			return XSCBuiltInSimpleTypeDefinition.DECIMAL_TYPE;
		}

		public override int getOrdered()
		{
			return ORDERED_TOTAL;
		}

		public override bool isBounded()
		{
			return true;
		}

		public override int getCardinality()
		{
			return CARDINALITY_FINITE;
		}

		public override bool isNumeric()
		{
			return true;
		}

		internal override int getEnumerationType()
		{
			return VALUETYPE_LONG;
		}

		/// <summary>
		/// Copies the whitespace settings, then the base class state.
		/// </summary>
		internal virtual void Clone(XSCLongTypeDefinition sc)
		{
			m_whiteSpaceFixed = sc.m_whiteSpaceFixed;
			m_whiteSpaceAnnotation = sc.m_whiteSpaceAnnotation;
			base.Clone(sc);
		}
	}
}
