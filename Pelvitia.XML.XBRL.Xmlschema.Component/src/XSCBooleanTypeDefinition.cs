/*
 * Holds the facet logic of built-in atomic types and their restrictions. A literal is handled in a
 * fixed order: white space is collapsed, patterns are checked from the base step down, the value
 * is parsed, and then bounds and enumerations are checked. XSCOrderedTypeDefinition keeps bounds
 * and enumerations over a value type through parse, compare and canonical hooks. A bound set on a
 * restriction is compared with the inherited bounds, and the facetInfo flags stop a step from
 * setting both bounds of one side. Boolean and duration inherit these classes. A restriction of
 * double instead keeps its facets in a nested helper that reuses the ordered logic and takes its
 * name, base chain, parsing and formatting from its owner.
 */
using System;
using System.Collections;
using System.Globalization;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// Pattern facets shared by the built-in types below: the patterns of one derivation step,
	/// checked after those of the base steps.
	/// </summary>
	internal abstract class XSCPatternedTypeDefinition : XSCAtomicSimpleTypeDefinition
	{
		/// <summary>
		/// Static, so every instance collapses white space; the whiteSpace facet setters only check
		/// a facet against it and never change it.
		/// </summary>
		protected internal static readonly int m_whiteSpace = WHITESPACE_COLLAPSE;
		/// <summary>
		/// Starts fixed, so a whiteSpace facet must also be fixed, or setWhiteSpaceFacet throws
		/// 5970.
		/// </summary>
		protected internal bool m_whiteSpaceFixed = true;
		protected internal XSCAnnotation m_whiteSpaceAnnotation;
		/// <summary>
		/// m_pattern keeps the pattern strings as written, m_repPattern their converted forms used
		/// for matching, and m_patternAnnotation the annotation at the same index.
		/// </summary>
		protected internal ArrayList m_pattern;
		protected internal ArrayList m_repPattern;
		protected internal ArrayList m_patternAnnotation;
		protected internal bool m_facetset;

		protected XSCPatternedTypeDefinition(NamespaceNameList namespaceNames) : base(namespaceNames)
		{
		}

		/// <summary>
		/// Replaces this step's patterns. A pattern that fails conversion is dropped, the others
		/// are stored, and the first failure is thrown afterwards; for example, one good and one
		/// bad pattern store the good one and throw the bad one's exception.
		/// </summary>
		internal override void setPatternFacet(ArrayList facetValue, ArrayList annotation)
		{
			XMLSchemaException first = null;
			ArrayList patterns = new ArrayList(facetValue.Count);
			ArrayList repPatterns = new ArrayList(facetValue.Count);
			ArrayList annotations = new ArrayList(facetValue.Count);
			for (int i = 0; i < facetValue.Count; i++)
			{
				try
				{
					// Conversion runs first, so a failing pattern adds to none of the three lists
					// and they stay aligned by index.
					repPatterns.Add(XSRegex.toJavaRegex((string) facetValue[i]));
					patterns.Add(facetValue[i]);
					annotations.Add(annotation == null ? null : annotation[i]);
				}
				catch (XMLSchemaException e)
				{
					if (first == null)
					{
						first = e;
					}
				}
			}
			m_pattern = patterns;
			m_repPattern = repPatterns;
			m_patternAnnotation = annotations;
			m_facetset = true;
			if (first != null)
			{
				// Thrown only after the fields are assigned, so the valid patterns take effect
				// even when this throws.
				throw first;
			}
		}

		internal override void setWhiteSpaceFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setWhiteSpaceFacet(facetValue, fixed_Renamed);
			m_whiteSpaceAnnotation = annotation;
		}

		/// <summary>Only "collapse" is accepted, and it stays fixed.</summary>
		internal override void setWhiteSpaceFacet(string facetValue, bool fixed_Renamed)
		{
			// A null value passes this check and only the fixed rule applies; Trim lets " collapse
			// " pass.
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

		/// <summary>The value must match the patterns of every derivation step.</summary>
		internal void checkValidationString(string str)
		{
			// When m_regexSupport is false, no pattern of any step is checked.
			if (!m_regexSupport)
			{
				return;
			}
			// Recursing first checks the base steps' patterns before this step's; the baseType !=
			// this test stops the recursion for a type that is its own base.
			XSCPatternedTypeDefinition baseType = getBaseTypeDefinition() as XSCPatternedTypeDefinition;
			if (baseType != null && baseType != this)
			{
				baseType.checkValidationString(str);
			}
			validationPattern(str, m_repPattern);
		}

		/// <summary>The whiteSpace facet followed by the pattern facets.</summary>
		public override FacetCollection getFacets()
		{
			// Pattern facets are added before the whiteSpace facet.
			FacetCollection facets = new FacetCollection();
			if (m_pattern != null)
			{
				for (int i = 0; i < m_pattern.Count; i++)
				{
					XSCPattern pattern = new XSCPattern();
					pattern.setValue((string) m_pattern[i]);
					pattern.setAnnotation((XSCAnnotation) m_patternAnnotation[i]);
					facets.Add(pattern);
				}
			}
			XSCWhiteSpace whiteSpace = new XSCWhiteSpace();
			// The reported whiteSpace is always collapse; only its fixed flag and annotation vary.
			whiteSpace.setValue(m_whiteSpace);
			whiteSpace.setFixed(m_whiteSpaceFixed);
			whiteSpace.setAnnotation(m_whiteSpaceAnnotation);
			facets.Add(whiteSpace);
			return facets;
		}

		internal void Clone(XSCPatternedTypeDefinition sc)
		{
			// Copies only the whiteSpace state here; the pattern lists are not copied by this
			// method.
			m_whiteSpaceFixed = sc.m_whiteSpaceFixed;
			m_whiteSpaceAnnotation = sc.m_whiteSpaceAnnotation;
			base.Clone(sc);
		}

		/// <summary>"6187" naming this type and the facet the value breaks.</summary>
		protected internal XMLSchemaException facetError(string facet)
		{
			// A type with no name is reported as ANONYMOUS_TYPE_NAME.
			return new XMLSchemaException(6187, new string[] { getName() == null ? ANONYMOUS_TYPE_NAME : getName(), facet });
		}
	}

	/// <summary>The built-in boolean type: true, false, 1 or 0.</summary>
	internal class XSCBooleanTypeDefinition : XSCPatternedTypeDefinition
	{
		internal XSCBooleanTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			setName("boolean");
			setTargetNamespace(XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI);
			// As a built-in type, its base and its primitive type are both anySimpleType.
			m_basetype = namespaceNames.anySimpleTypeInstance;
			m_primitiveTypeDefinition = namespaceNames.anySimpleTypeInstance;
			m_root = root;
		}

		internal XSCBooleanTypeDefinition(NamespaceNameList namespaceNames) : this(null, namespaceNames)
		{
		}

		/// <summary>
		/// Expects collapsed input and exact, case-sensitive literals: "True" throws 5933, while "
		/// 1 " becomes "1" after collapsing and reads as true.
		/// </summary>
		private bool toBooleanNoValid(string str)
		{
			if ("true".Equals(str) || "1".Equals(str))
			{
				return true;
			}
			if ("false".Equals(str) || "0".Equals(str))
			{
				return false;
			}
			throw new XMLSchemaException(5933);
		}

		public override bool toBoolean(string str)
		{
			string value = applyWhiteSpaceFacet(str, m_whiteSpace);
			// Patterns are checked on the collapsed text before the literal is read, so a pattern
			// failure is reported ahead of a lexical one.
			checkValidationString(value);
			return toBooleanNoValid(value);
		}

		public override string toCanonicalRepresentation(bool b)
		{
			return b ? "true" : "false";
		}

		public override string toString(string str)
		{
			// Turns any accepted literal into canonical form: "1" gives "true", "0" gives "false".
			return toCanonicalRepresentation(toBoolean(str));
		}

		public override XSQName validateSimpleTypeXMLRepresentation(string str, NamespacePrefixMap nspm)
		{
			// With no patterns on this step, the canonical form is returned ("1" gives "true");
			// otherwise the full check runs and the collapsed literal is returned as given ("1").
			if (m_pattern == null)
			{
				return XSQName.valueOf(toCanonicalRepresentation(toBooleanNoValid(applyWhiteSpaceFacet(str, m_whiteSpace))), nspm);
			}
			toBoolean(str);
			return XSQName.valueOf(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
		}

		internal override BaseTypeDependValue evaluateString(XSQName str)
		{
			XSCEnumeration enumeration = new XSCEnumeration();
			// Enumeration literals are stored as parsed booleans, so "1" and "true" become the
			// same value.
			enumeration.setValue(toBoolean(str.QualifiedName));
			enumeration.setValueType(VALUETYPE_BOOLEAN);
			return enumeration;
		}

		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			// A new step copies this step's state, takes this type as its base, and is marked
			// user-derived with boolean as its primitive.
			XSCBooleanTypeDefinition derived = new XSCBooleanTypeDefinition(namespaceNameList);
			derived.Clone(this);
			derived.m_basetype = this;
			derived.m_primitiveTypeDefinition = namespaceNameList.booleanTypeInstance;
			derived.m_derivedByUser = true;
			return derived;
		}

		public override int getBuiltInType()
		{
			// A derived type walks up its base chain until it reaches the built-in type.
			return isBuiltIn() ? XSCBuiltInSimpleTypeDefinition.BOOLEAN_TYPE : getBaseTypeDefinition().getBuiltInType();
		}

		public override int getBasePrimitiveType()
		{
			return XSCBuiltInSimpleTypeDefinition.BOOLEAN_TYPE;
		}

		public override int getCardinality()
		{
			return CARDINALITY_FINITE;
		}

		internal override int getEnumerationType()
		{
			return VALUETYPE_BOOLEAN;
		}
	}

	/// <summary>
	/// Bound and enumeration facets over values of type T, kept per derivation step; a bound set
	/// on a restriction may only narrow the inherited one.
	/// </summary>
	internal abstract class XSCOrderedTypeDefinition<T> : XSCPatternedTypeDefinition
	{
		/// <summary>
		/// Each bound has a value, a specified flag, a fixed flag and an annotation; the value
		/// counts only while its specified flag is true.
		/// </summary>
		protected internal T m_maxInclusive, m_maxExclusive, m_minInclusive, m_minExclusive;
		protected internal bool m_maxInclusiveSpecified, m_maxExclusiveSpecified, m_minInclusiveSpecified, m_minExclusiveSpecified;
		protected internal bool m_maxInclusiveFixed, m_maxExclusiveFixed, m_minInclusiveFixed, m_minExclusiveFixed;
		protected internal XSCAnnotation m_maxInclusiveAnnotation, m_maxExclusiveAnnotation, m_minInclusiveAnnotation, m_minExclusiveAnnotation;
		/// <summary>
		/// Null means no enumeration facet is in force; otherwise it holds the parsed values.
		/// </summary>
		protected internal T[] m_enumeration;
		protected internal ArrayList m_enumerationAnnotation;

		protected XSCOrderedTypeDefinition(NamespaceNameList namespaceNames) : base(namespaceNames)
		{
		}

		/// <summary>Reads a value literal (white space already collapsed) without checking facets.</summary>
		protected internal abstract T parse(string str);

		/// <summary>Negative, zero or positive as a is before, equal to or after b.</summary>
		/// <exception cref="OrderRelationException">the values have no order</exception>
		protected internal abstract int compare(T a, T b);

		protected internal abstract string canonical(T value);

		/// <summary>Reads and checks a value of this type.</summary>
		protected internal T toValue(string str)
		{
			// Same order as boolean: collapse, patterns, parse, then bound and enumeration facets.
			string value = applyWhiteSpaceFacet(str, m_whiteSpace);
			checkValidationString(value);
			T result = parse(value);
			checkValidationValue(result);
			return result;
		}

		/// <summary>Checks a value against the bound and enumeration facets.</summary>
		protected internal void checkValidationValue(T value)
		{
			// Each test reads the result of compare(value, bound); with maxInclusive 10, the value
			// 10 passes and 11 fails.
			if (m_maxInclusiveSpecified && !holds(value, m_maxInclusive, c => c <= 0))
			{
				throw facetError("maxInclusive");
			}
			if (m_maxExclusiveSpecified && !holds(value, m_maxExclusive, c => c < 0))
			{
				throw facetError("maxExclusive");
			}
			if (m_minInclusiveSpecified && !holds(value, m_minInclusive, c => c >= 0))
			{
				throw facetError("minInclusive");
			}
			if (m_minExclusiveSpecified && !holds(value, m_minExclusive, c => c > 0))
			{
				throw facetError("minExclusive");
			}
			// The value must equal at least one listed value; a list with no equal value throws,
			// and the first equal value ends the check.
			if (m_enumeration != null)
			{
				foreach (T item in m_enumeration)
				{
					if (holds(value, item, c => c == 0))
					{
						return;
					}
				}
				throw facetError("enumeration");
			}
		}

		/// <summary>
		/// Values that compare throws on (no order) count as breaking the facet, never as meeting
		/// it.
		/// </summary>
		private bool holds(T value, T bound, Func<int, bool> test)
		{
			try
			{
				return test(compare(value, bound));
			}
			catch (OrderRelationException)
			{
				return false;
			}
		}

		private T bound(string facetValue)
		{
			// Facet literals are collapsed and parsed but not checked against patterns or other
			// facets.
			return parse(applyWhiteSpaceFacet(facetValue, m_whiteSpace));
		}

		internal override void setMaxInclusiveFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			T value = bound(facetValue);
			checkFixed(m_maxInclusiveFixed, m_maxInclusiveSpecified, m_maxInclusive, value, fixed_Renamed, "maxInclusive");
			// maxExclusive already set on this step (m_maxfacetInfo false) means both upper bounds
			// would be given in one step, which throws 6060.
			if (m_maxExclusiveSpecified && !m_maxfacetInfo)
			{
				throw new XMLSchemaException(6060);
			}
			// The new bound may only narrow the inherited one: with an inherited maxInclusive of
			// 10, 12 throws 6037 and 8 is accepted; it must also be below an inherited
			// maxExclusive.
			if ((m_maxInclusiveSpecified && compare(value, m_maxInclusive) > 0) || (m_maxExclusiveSpecified && compare(value, m_maxExclusive) >= 0))
			{
				throw new XMLSchemaException(6037, new string[] { "maxInclusive", m_maxInclusiveSpecified ? "maxInclusive" : "maxExclusive" });
			}
			m_maxInclusive = value;
			m_maxInclusiveSpecified = true;
			// Clears maxExclusive, so one upper bound is in force at a time.
			m_maxExclusiveSpecified = false;
			m_maxInclusiveFixed = fixed_Renamed;
			m_maxInclusiveAnnotation = annotation;
			// Marks this step as having set its own upper bound.
			m_maxfacetInfo = false;
			m_facetset = true;
		}

		internal override void setMaxExclusiveFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			T value = bound(facetValue);
			checkFixed(m_maxExclusiveFixed, m_maxExclusiveSpecified, m_maxExclusive, value, fixed_Renamed, "maxExclusive");
			if (m_maxInclusiveSpecified && !m_maxfacetInfo)
			{
				throw new XMLSchemaException(6060);
			}
			// Equal values are allowed here: with an inherited maxInclusive of 10, a maxExclusive
			// of 10 is accepted, and 11 throws 6037.
			if ((m_maxExclusiveSpecified && compare(value, m_maxExclusive) > 0) || (m_maxInclusiveSpecified && compare(value, m_maxInclusive) > 0))
			{
				throw new XMLSchemaException(6037, new string[] { "maxExclusive", m_maxExclusiveSpecified ? "maxExclusive" : "maxInclusive" });
			}
			m_maxExclusive = value;
			m_maxExclusiveSpecified = true;
			m_maxInclusiveSpecified = false;
			m_maxExclusiveFixed = fixed_Renamed;
			m_maxExclusiveAnnotation = annotation;
			m_maxfacetInfo = false;
			m_facetset = true;
		}

		internal override void setMinInclusiveFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			T value = bound(facetValue);
			checkFixed(m_minInclusiveFixed, m_minInclusiveSpecified, m_minInclusive, value, fixed_Renamed, "minInclusive");
			if (m_minExclusiveSpecified && !m_minfacetInfo)
			{
				throw new XMLSchemaException(6080);
			}
			// A lower bound may only rise: minInclusive must be at least the inherited
			// minInclusive and above the inherited minExclusive.
			if ((m_minInclusiveSpecified && compare(value, m_minInclusive) < 0) || (m_minExclusiveSpecified && compare(value, m_minExclusive) <= 0))
			{
				throw new XMLSchemaException(6040, new string[] { "minInclusive", m_minInclusiveSpecified ? "minInclusive" : "minExclusive" });
			}
			// It must also lie within the upper bound: with maxExclusive 5, a minInclusive of 5
			// throws 6078; with maxInclusive 5, a minInclusive of 6 throws 6079.
			if ((m_maxInclusiveSpecified && compare(value, m_maxInclusive) > 0) || (m_maxExclusiveSpecified && compare(value, m_maxExclusive) >= 0))
			{
				throw new XMLSchemaException(m_maxInclusiveSpecified ? (short) 6079 : (short) 6078);
			}
			m_minInclusive = value;
			m_minInclusiveSpecified = true;
			m_minExclusiveSpecified = false;
			m_minInclusiveFixed = fixed_Renamed;
			m_minInclusiveAnnotation = annotation;
			m_minfacetInfo = false;
			m_facetset = true;
		}

		internal override void setMinExclusiveFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			T value = bound(facetValue);
			checkFixed(m_minExclusiveFixed, m_minExclusiveSpecified, m_minExclusive, value, fixed_Renamed, "minExclusive");
			if (m_minInclusiveSpecified && !m_minfacetInfo)
			{
				throw new XMLSchemaException(6080);
			}
			if ((m_minExclusiveSpecified && compare(value, m_minExclusive) < 0) || (m_minInclusiveSpecified && compare(value, m_minInclusive) < 0))
			{
				throw new XMLSchemaException(6040, new string[] { "minExclusive", m_minExclusiveSpecified ? "minExclusive" : "minInclusive" });
			}
			// With maxInclusive 5, a minExclusive of 5 throws 6076; with maxExclusive 5, a
			// minExclusive of 6 throws 6077.
			if ((m_maxInclusiveSpecified && compare(value, m_maxInclusive) >= 0) || (m_maxExclusiveSpecified && compare(value, m_maxExclusive) > 0))
			{
				throw new XMLSchemaException(m_maxInclusiveSpecified ? (short) 6076 : (short) 6077);
			}
			m_minExclusive = value;
			m_minExclusiveSpecified = true;
			m_minInclusiveSpecified = false;
			m_minExclusiveFixed = fixed_Renamed;
			m_minExclusiveAnnotation = annotation;
			m_minfacetInfo = false;
			m_facetset = true;
		}

		/// <summary>A bound fixed in the base can only be repeated, and stays fixed.</summary>
		private void checkFixed(bool isFixed, bool isSpecified, T current, T value, bool fixed_Renamed, string facet)
		{
			// With an inherited fixed maxInclusive of 10, restating 10 as fixed passes, 9 throws
			// 6034, and 10 without fixed throws 5970.
			if (isFixed && isSpecified && compare(current, value) != 0)
			{
				throw new XMLSchemaException(6034, new string[] { facet });
			}
			if (isFixed && !fixed_Renamed)
			{
				throw new XMLSchemaException(5970);
			}
		}

		internal override void setEnumerationFacet(ArrayList facetValue, ArrayList annotation)
		{
			// A null or empty list leaves any inherited enumeration in place.
			if (facetValue == null || facetValue.Count == 0)
			{
				return;
			}
			T[] values = new T[facetValue.Count];
			for (int i = 0; i < values.Length; i++)
			{
				// m_enumeration is still the inherited list while this loop runs, so each new
				// value must also be one of the inherited values and meet the bounds and patterns.
				values[i] = toValue(((XSQName) facetValue[i]).QualifiedName);
			}
			m_enumeration = values;
			m_enumerationAnnotation = annotation;
			m_facetset = true;
		}

		public override string toString(string str)
		{
			return canonical(toValue(str));
		}

		public override XSQName validateSimpleTypeXMLRepresentation(string str, NamespacePrefixMap nspm)
		{
			if (m_pattern == null)
			{
				// With no patterns on this step, the bounds and enumeration are checked and the
				// canonical form is returned; otherwise the full check runs and the collapsed
				// literal is returned.
				T value = parse(applyWhiteSpaceFacet(str, m_whiteSpace));
				checkValidationValue(value);
				return XSQName.valueOf(canonical(value), nspm);
			}
			toValue(str);
			return XSQName.valueOf(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
		}

		/// <summary>
		/// True while the bound facets come from the base step; cleared once this step sets
		/// one, so that the other bound of the same kind then clashes.
		/// </summary>
		protected internal bool m_maxfacetInfo;
		/// <summary>
		/// The lower-bound counterpart of m_maxfacetInfo, used by the two min setters.
		/// </summary>
		protected internal bool m_minfacetInfo;

		internal void Clone(XSCOrderedTypeDefinition<T> sc)
		{
			m_maxInclusive = sc.m_maxInclusive;
			m_maxExclusive = sc.m_maxExclusive;
			m_minInclusive = sc.m_minInclusive;
			m_minExclusive = sc.m_minExclusive;
			m_maxInclusiveSpecified = sc.m_maxInclusiveSpecified;
			m_maxExclusiveSpecified = sc.m_maxExclusiveSpecified;
			m_minInclusiveSpecified = sc.m_minInclusiveSpecified;
			m_minExclusiveSpecified = sc.m_minExclusiveSpecified;
			m_maxInclusiveFixed = sc.m_maxInclusiveFixed;
			m_maxExclusiveFixed = sc.m_maxExclusiveFixed;
			m_minInclusiveFixed = sc.m_minInclusiveFixed;
			m_minExclusiveFixed = sc.m_minExclusiveFixed;
			m_maxInclusiveAnnotation = sc.m_maxInclusiveAnnotation;
			m_maxExclusiveAnnotation = sc.m_maxExclusiveAnnotation;
			m_minInclusiveAnnotation = sc.m_minInclusiveAnnotation;
			m_minExclusiveAnnotation = sc.m_minExclusiveAnnotation;
			// The enumeration array is shared, not copied; setEnumerationFacet assigns a new array
			// instead of changing this one.
			m_enumeration = sc.m_enumeration;
			m_enumerationAnnotation = sc.m_enumerationAnnotation;
			base.Clone(sc);
		}

		/// <summary>Adds the enumeration facets, with values of the given value type.</summary>
		protected internal void addEnumerationFacets(FacetCollection facets, int valueType)
		{
			if (m_enumeration == null)
			{
				return;
			}
			for (int i = 0; i < m_enumeration.Length; i++)
			{
				XSCEnumeration enumeration = new XSCEnumeration();
				enumeration.setValue(m_enumeration[i]);
				enumeration.setValueType(valueType);
				// Without an enumeration annotation list, each facet gets a null annotation.
				enumeration.setAnnotation(m_enumerationAnnotation == null ? null : (XSCAnnotation) m_enumerationAnnotation[i]);
				facets.Add(enumeration);
			}
		}
	}

	/// <summary>The built-in duration type (see XSDuration).</summary>
	internal class XSCDurationTypeDefinition : XSCOrderedTypeDefinition<XSDuration>
	{
		internal XSCDurationTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			setName("duration");
			setTargetNamespace(XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI);
			m_basetype = namespaceNames.anySimpleTypeInstance;
			m_primitiveTypeDefinition = namespaceNames.anySimpleTypeInstance;
			m_root = root;
		}

		internal XSCDurationTypeDefinition(NamespaceNameList namespaceNames) : this(null, namespaceNames)
		{
		}

		protected internal override XSDuration parse(string str)
		{
			return new XSDuration(str);
		}

		protected internal override int compare(XSDuration a, XSDuration b)
		{
			return a.compareTo(b);
		}

		protected internal override string canonical(XSDuration value)
		{
			return value.ToString();
		}

		public override XSDuration toTimeDuration(string str)
		{
			return toValue(str);
		}

		public override string toCanonicalRepresentation(XSDuration d)
		{
			// A value outside this type's bounds or enumeration throws before any text is
			// produced.
			checkValidationValue(d);
			return canonical(d);
		}

		internal override BaseTypeDependValue evaluateString(XSQName str)
		{
			XSCEnumeration enumeration = new XSCEnumeration();
			enumeration.setValue(toValue(str.QualifiedName));
			enumeration.setValueType(VALUETYPE_TIMEDURATION);
			return enumeration;
		}

		public override FacetCollection getFacets()
		{
			FacetCollection facets = base.getFacets();
			addEnumerationFacets(facets, VALUETYPE_TIMEDURATION);
			return facets;
		}

		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCDurationTypeDefinition derived = new XSCDurationTypeDefinition(namespaceNameList);
			derived.Clone(this);
			derived.m_basetype = this;
			derived.m_primitiveTypeDefinition = namespaceNameList.durationTypeInstance;
			derived.m_derivedByUser = true;
			// Both flags start true, so this step's first upper or lower bound replaces the
			// inherited one of the other kind without 6060 or 6080.
			derived.m_maxfacetInfo = true;
			derived.m_minfacetInfo = true;
			return derived;
		}

		public override int getBuiltInType()
		{
			return isBuiltIn() ? XSCBuiltInSimpleTypeDefinition.DURATION_TYPE : getBaseTypeDefinition().getBuiltInType();
		}

		public override int getBasePrimitiveType()
		{
			return XSCBuiltInSimpleTypeDefinition.DURATION_TYPE;
		}

		public override int getOrdered()
		{
			// Durations are only partially ordered, so compare can throw, which holds treats as a
			// failed facet.
			return ORDERED_PARTIAL;
		}

		internal override int getEnumerationType()
		{
			return VALUETYPE_TIMEDURATION;
		}
	}

	/// <summary>A restriction of double: the bound, enumeration and pattern facets over doubles.</summary>
	internal class XSCDoubleDerivedTypeDefinition : XSCDoubleTypeDefinition
	{
		/// <summary>
		/// Keeps this step's pattern, bound and enumeration facets, while the double base class
		/// keeps handling the lexical form.
		/// </summary>
		private readonly DoubleFacets m_facets;

		internal XSCDoubleDerivedTypeDefinition(NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			m_facets = new DoubleFacets(this);
		}

		internal override void setPatternFacet(ArrayList facetValue, ArrayList annotation)
		{
			m_facets.setPatternFacet(facetValue, annotation);
		}

		internal override void setEnumerationFacet(ArrayList facetValue, ArrayList annotation)
		{
			m_facets.setEnumerationFacet(facetValue, annotation);
		}

		internal override void setMaxInclusiveFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			// The owner's flag is passed into the helper before each setter, so the helper sees
			// whether this step has already set a bound; both copies are then cleared.
			m_facets.m_maxfacetInfo = m_maxfacetInfo;
			m_facets.setMaxInclusiveFacet(facetValue, fixed_Renamed, annotation);
			m_maxfacetInfo = false;
		}

		internal override void setMaxExclusiveFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			m_facets.m_maxfacetInfo = m_maxfacetInfo;
			m_facets.setMaxExclusiveFacet(facetValue, fixed_Renamed, annotation);
			m_maxfacetInfo = false;
		}

		internal override void setMinInclusiveFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			m_facets.m_minfacetInfo = m_minfacetInfo;
			m_facets.setMinInclusiveFacet(facetValue, fixed_Renamed, annotation);
			m_minfacetInfo = false;
		}

		internal override void setMinExclusiveFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			m_facets.m_minfacetInfo = m_minfacetInfo;
			m_facets.setMinExclusiveFacet(facetValue, fixed_Renamed, annotation);
			m_minfacetInfo = false;
		}

		public override double toDouble(string str)
		{
			// Collapses the text, checks the patterns of this step and of derived base steps,
			// parses it with the built-in double, then checks the bounds and enumeration.
			return m_facets.toValue(str);
		}

		public override string toCanonicalRepresentation(double doubleValue)
		{
			m_facets.checkValidationValue(doubleValue);
			return base.toCanonicalRepresentation(doubleValue);
		}

		public override XSQName validateSimpleTypeXMLRepresentation(string str, NamespacePrefixMap nspm)
		{
			if (m_facets.m_pattern == null)
			{
				// With no patterns on this step, the base class reads the number, the helper
				// checks the facets, and the base class's result is returned; otherwise the
				// collapsed literal is returned.
				m_facets.checkValidationValue(base.toDouble(str));
				return base.validateSimpleTypeXMLRepresentation(str, nspm);
			}
			toDouble(str);
			return XSQName.valueOf(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
		}

		public override string toString(string str)
		{
			return toCanonicalRepresentation(toDouble(str));
		}

		public override FacetCollection getFacets()
		{
			// The helper supplies the pattern and whiteSpace facets; the numeric bounds and then
			// the enumerations follow.
			FacetCollection facets = m_facets.getFacets();
			if (m_facets.m_maxInclusiveSpecified)
			{
				XSCNumericMaxInclusive facet = new XSCNumericMaxInclusive();
				facet.setValue(m_facets.m_maxInclusive);
				facet.setFixed(m_facets.m_maxInclusiveFixed);
				facet.setAnnotation(m_facets.m_maxInclusiveAnnotation);
				facets.Add(facet);
			}
			if (m_facets.m_maxExclusiveSpecified)
			{
				XSCNumericMaxExclusive facet = new XSCNumericMaxExclusive();
				facet.setValue(m_facets.m_maxExclusive);
				facet.setFixed(m_facets.m_maxExclusiveFixed);
				facet.setAnnotation(m_facets.m_maxExclusiveAnnotation);
				facets.Add(facet);
			}
			if (m_facets.m_minInclusiveSpecified)
			{
				XSCNumericMinInclusive facet = new XSCNumericMinInclusive();
				facet.setValue(m_facets.m_minInclusive);
				facet.setFixed(m_facets.m_minInclusiveFixed);
				facet.setAnnotation(m_facets.m_minInclusiveAnnotation);
				facets.Add(facet);
			}
			if (m_facets.m_minExclusiveSpecified)
			{
				XSCNumericMinExclusive facet = new XSCNumericMinExclusive();
				facet.setValue(m_facets.m_minExclusive);
				facet.setFixed(m_facets.m_minExclusiveFixed);
				facet.setAnnotation(m_facets.m_minExclusiveAnnotation);
				facets.Add(facet);
			}
			m_facets.addEnumerationFacets(facets, VALUETYPE_DOUBLE);
			return facets;
		}

		internal override void Clone(XSCDoubleTypeDefinition sc)
		{
			// Facets are copied only from another derived step; when cloning from the built-in
			// double, the helper keeps no facets.
			XSCDoubleDerivedTypeDefinition derived = sc as XSCDoubleDerivedTypeDefinition;
			if (derived != null)
			{
				m_facets.Clone(derived.m_facets);
			}
			base.Clone(sc);
		}

		/// <summary>The facets of one double restriction step, with the base step's patterns before them.</summary>
		private sealed class DoubleFacets : XSCOrderedTypeDefinition<double>
		{
			private readonly XSCDoubleDerivedTypeDefinition m_owner;

			internal DoubleFacets(XSCDoubleDerivedTypeDefinition owner) : base(owner.namespaceNameList)
			{
				m_owner = owner;
			}

			public override string getName()
			{
				return m_owner.getName();
			}

			public override XSCSimpleTypeDefinition getBaseTypeDefinition()
			{
				// The helpers form a chain that matches the owners' chain and ends at null where
				// the owner's base is not a derived double, so pattern checks stop there.
				XSCDoubleDerivedTypeDefinition baseType = m_owner.getBaseTypeDefinition() as XSCDoubleDerivedTypeDefinition;
				return baseType == null ? null : baseType.m_facets;
			}

			protected internal override double parse(string str)
			{
				// Parsing and formatting go through the built-in double, so facet literals follow
				// the same lexical rules as values.
				return m_owner.namespaceNameList.doubleTypeInstance.toDouble(str);
			}

			protected internal override int compare(double a, double b)
			{
				// double.CompareTo orders NaN below every other value and equal to itself, so it
				// never throws here.
				return a.CompareTo(b);
			}

			protected internal override string canonical(double value)
			{
				return m_owner.namespaceNameList.doubleTypeInstance.toCanonicalRepresentation(value);
			}
		}
	}
}
