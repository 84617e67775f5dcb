/*
 * Provides the common base for simple type definitions: it holds the shared state (base type,
 * primitive type, user-derived flag, owning schema, name, interned target namespace, final bits)
 * and gives every member a default. The defaults refuse what does not apply: unsupported
 * conversions throw exception 6174 built by notApplicable, constraining facet setters throw 6035
 * built by facetNotApplicable, and the list and union accessors throw their own codes. A concrete
 * kind overrides only the members that fit its value space. The derivation methods build list and
 * union definitions over anySimpleType and mark them user-derived. Static helpers apply whiteSpace
 * handling, check patterns and split list values. The file also declares the empty atomic base, a
 * marker interface, and anySimpleType, which is its own base and passes strings through unchanged.
 */
using System;
using System.Collections;
using System.Text;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// A simple type definition. The built-in types and the types derived from them override the
	/// conversions that apply to their values; every other conversion, facet and derivation fails
	/// here with an XMLSchemaException.
	/// </summary>
	public abstract class XSCSimpleTypeDefinition : XSCDataTypeDefinition, SimpleTypeValidator
	{
		/// <summary>Name used in messages for a type that has none.</summary>
		public const string ANONYMOUS_TYPE_NAME = "(anonymous)";

		// varieties
		public const int VARIETY_ABSENT = Variety.ABSENT;
		public const int VARIETY_ATOMIC = Variety.ATOMIC;
		public const int VARIETY_LIST = Variety.LIST;
		public const int VARIETY_UNION = Variety.UNION;

		// value types of enumerations (BaseTypeDependValue_Fields)
		public const int VALUETYPE_STRING = BaseTypeDependValue_Fields.STRING_TYPE;
		public const int VALUETYPE_FLOAT = BaseTypeDependValue_Fields.FLOAT_TYPE;
		public const int VALUETYPE_DOUBLE = BaseTypeDependValue_Fields.DOUBLE_TYPE;
		public const int VALUETYPE_DECIMAL = BaseTypeDependValue_Fields.DECIMAL_TYPE;
		public const int VALUETYPE_INT = BaseTypeDependValue_Fields.INT_TYPE;
		public const int VALUETYPE_LONG = BaseTypeDependValue_Fields.LONG_TYPE;
		public const int VALUETYPE_TIMEINSTANT = BaseTypeDependValue_Fields.DATETIME_TYPE;
		public const int VALUETYPE_TIMEDURATION = BaseTypeDependValue_Fields.DURATION_TYPE;
		public const int VALUETYPE_BINARY = BaseTypeDependValue_Fields.BYTE_TYPE;
		public const int VALUETYPE_BOOLEAN = BaseTypeDependValue_Fields.BOOLEAN_TYPE;
		/// <summary>
		/// LIST_TYPE_NMTOKENS has the same value as VALUETYPE_STRING, so a value type compared
		/// against either constant matches both.
		/// </summary>
		public const int LIST_TYPE_NMTOKENS = VALUETYPE_STRING;

		// whiteSpace facet values
		public const int WHITESPACE_PRESERVE = XSCWhiteSpace.PRESERVE;
		public const int WHITESPACE_REPLACE = XSCWhiteSpace.REPLACE;
		public const int WHITESPACE_COLLAPSE = XSCWhiteSpace.COLLAPSE;

		// fundamental facets
		public const int ORDERED_TOTAL = XSCOrdered.TOTAL;
		public const int ORDERED_PARTIAL = XSCOrdered.PARTIAL;
		public const int ORDERED_FALSE = XSCOrdered.FALSE_Renamed;
		public const int CARDINALITY_COUNTABLY_INFINITE = XSCCardinality.COUNTABLY_INFINITE;
		public const int CARDINALITY_FINITE = XSCCardinality.FINITE;
		/// <summary>
		/// FINITE is a second name with the same value as CARDINALITY_FINITE.
		/// </summary>
		public const int FINITE = XSCCardinality.FINITE;

		// built-in type codes named by the callers
		public const int BTYPE_NOTATION = XSCBuiltInSimpleTypeDefinition.NOTATION_TYPE;
		/// <summary>
		/// XP_NOTATION and BTYPE_NOTATION both hold NOTATION_TYPE, so either name matches the same
		/// built-in code.
		/// </summary>
		public const int XP_NOTATION = XSCBuiltInSimpleTypeDefinition.NOTATION_TYPE;
		public const int TYPE_NMTOKEN = XSCBuiltInSimpleTypeDefinition.NMTOKEN_TYPE;
		public const int TYPE_NMTOKENS = XSCBuiltInSimpleTypeDefinition.NMTOKENS_TYPE;
		public const int TYPE_NONPOSITIVEINTEGER = XSCBuiltInSimpleTypeDefinition.NONPOSITIVEINTEGER_TYPE;
		public const int TYPE_NEGATIVEINTEGER = XSCBuiltInSimpleTypeDefinition.NEGATIVEINTEGER_TYPE;
		public const int BUILTIN_TYPE_UNSIGNEDLONG = XSCBuiltInSimpleTypeDefinition.UNSIGNEDLONG_TYPE;
		public const int BUILTIN_TYPE_UNSIGNEDINT = XSCBuiltInSimpleTypeDefinition.UNSIGNEDINT_TYPE;
		public const int BUILTIN_TYPE_UNSIGNEDSHORT = XSCBuiltInSimpleTypeDefinition.UNSIGNEDSHORT_TYPE;
		public const int BUILTIN_TYPE_UNSIGNEDBYTE = XSCBuiltInSimpleTypeDefinition.UNSIGNEDBYTE_TYPE;

		/// <summary>Display code of the integer type definition class.</summary>
		internal const short XSDIntegerTypeDefinition = XSCBuiltInSimpleTypeDefinition.INTEGER_TYPE;

		/// <summary>Identifies the type definition class; 0 when it has no own code.</summary>
		internal virtual short XSDisplay
		{
			// The base getter returns 0; a subclass overrides it to report its own code.
			get { return 0; }
		}

		/// <summary>Whether pattern facets are compiled and checked.</summary>
		protected internal static bool m_regexSupport = true;

		/// <summary>The base type definition; the built-in anySimpleType is its own base.</summary>
		protected internal XSCSimpleTypeDefinition m_basetype;
		/// <summary>The built-in type this type was derived from.</summary>
		protected internal XSCSimpleTypeDefinition m_primitiveTypeDefinition;
		/// <summary>False for the shared built-in definitions, true for types made by derivation.</summary>
		protected internal bool m_derivedByUser;
		/// <summary>The schema the type belongs to; null for the built-in definitions.</summary>
		protected internal XSCSchema m_root;

		/// <summary>
		/// The name may stay null for an anonymous type; every error message built here then uses
		/// ANONYMOUS_TYPE_NAME instead.
		/// </summary>
		private string m_name;
		/// <summary>
		/// Holds the index returned by namespaceNameList.intern, not the URI text;
		/// getTargetNamespace turns it back into a string by indexing the same list.
		/// </summary>
		private int m_namespaceURI;
		private XSCAnnotation m_annotation;
		/// <summary>
		/// Only stored here, returned by getFinal and copied by Clone.
		/// </summary>
		private int m_final;
		/// <summary>
		/// Set and read through setBuildPosition and getBuildPosition, and copied by Clone.
		/// </summary>
		private int m_buildPosition;

		/// <summary>
		/// The list goes to the base. This class reads namespaceNameList to intern target
		/// namespaces and to fetch the anySimpleType instance that becomes the base of lists and
		/// unions.
		/// </summary>
		protected XSCSimpleTypeDefinition(NamespaceNameList namespaceNames) : base(namespaceNames)
		{
		}

		// ---------- properties ----------

		public override string getName()
		{
			return m_name;
		}

		internal virtual void setName(string name)
		{
			m_name = name;
		}

		public override string getTargetNamespace()
		{
			return namespaceNameList[m_namespaceURI];
		}

		internal virtual void setTargetNamespace(string namespaceURI)
		{
			m_namespaceURI = namespaceNameList.intern(namespaceURI);
		}

		public virtual XSCAnnotation getAnnotation()
		{
			return m_annotation;
		}

		internal virtual void setAnnotation(XSCAnnotation annotation)
		{
			m_annotation = annotation;
		}

		/// <summary>Bits of XMLSchemaConstants.FINAL_* that forbid derivations from this type.</summary>
		public virtual int getFinal()
		{
			return m_final;
		}

		internal virtual void setFinal(int final)
		{
			m_final = final;
		}

		internal virtual int getBuildPosition()
		{
			return m_buildPosition;
		}

		internal virtual void setBuildPosition(int buildPosition)
		{
			m_buildPosition = buildPosition;
		}

		/// <summary>True for the built-in definitions, false for types made by derivation.</summary>
		public virtual bool isBuiltIn()
		{
			// Every deriveBy method here sets m_derivedByUser, so a definition counts as built in
			// only if it was made by a constructor alone. Clone copies the flag, so a fresh copy
			// of a built-in definition still reads as built in until the flag is set afterwards.
			return !m_derivedByUser;
		}

		public virtual XSCSimpleTypeDefinition getBaseTypeDefinition()
		{
			return m_basetype;
		}

		internal virtual void setBaseTypeDefinition(XSCSimpleTypeDefinition baseType)
		{
			m_basetype = baseType;
		}

		public virtual XSCSimpleTypeDefinition getPrimitiveTypeDefinition()
		{
			// A subclass whose getVariety reports anything other than atomic gets exception 5892
			// here instead of the stored primitive type.
			if (getVariety() != VARIETY_ATOMIC)
			{
				throw new XMLSchemaException(5892);
			}
			return m_primitiveTypeDefinition;
		}

		public virtual int getVariety()
		{
			return VARIETY_ATOMIC;
		}

		public virtual XSCSimpleTypeDefinition getItemTypeDefinition()
		{
			// The list and union accessors all throw by default (5890, 6183, 5891, 6184); only a
			// subclass of the matching variety overrides them.
			throw new XMLSchemaException(5890);
		}

		internal virtual void setItemTypeDefinition(XSCSimpleTypeDefinition itemType)
		{
			throw new XMLSchemaException(6183);
		}

		public virtual XSCSimpleTypeDefinition[] getMemberTypeDefinitions()
		{
			throw new XMLSchemaException(5891);
		}

		internal virtual void setMemberTypeDefinitions(XSCSimpleTypeDefinition[] memberTypes)
		{
			throw new XMLSchemaException(6184);
		}

		/// <summary>Appends one member type (unions only).</summary>
		internal virtual void addMemberTypeDefinition(XSCSimpleTypeDefinition memberType)
		{
			// Depends on getMemberTypeDefinitions and setMemberTypeDefinitions being overridden.
			// On a definition that keeps the base versions, this throws 5891 before anything is
			// changed.
			XSCSimpleTypeDefinition[] members = getMemberTypeDefinitions();
			int count = members == null ? 0 : members.Length;
			// The array is rebuilt one slot larger on each call. For example, two members give a
			// new array of three with the new type at index 2. A null array counts as zero
			// members, and adding the same type twice stores it twice.
			XSCSimpleTypeDefinition[] newMembers = new XSCSimpleTypeDefinition[count + 1];
			if (count > 0)
			{
				Array.Copy(members, newMembers, count);
			}
			newMembers[count] = memberType;
			setMemberTypeDefinitions(newMembers);
		}

		/// <summary>The XSCBuiltInSimpleTypeDefinition code of the built-in type this type comes from.</summary>
		public virtual int getBuiltInType()
		{
			// anySimpleType is the default code. An override such as the QName one returns its own
			// code when built in and defers to its base type otherwise.
			return XSCBuiltInSimpleTypeDefinition.ANYSIMPLETYPE_TYPE;
		}

		/// <summary>The built-in code of the primitive type this type comes from.</summary>
		public virtual int getBasePrimitiveType()
		{
			return XSCBuiltInSimpleTypeDefinition.ANYSIMPLETYPE_TYPE;
		}

		/// <summary>The value type (BaseTypeDependValue_Fields) enumeration values of this type have.</summary>
		internal virtual int getEnumerationType()
		{
			// The default value type; XSCAnySimpleType overrides it to report VALUETYPE_STRING.
			return BaseTypeDependValue_Fields.ANYSIMPLETYPE;
		}

		public virtual FacetCollection getFacets()
		{
			// Each call returns a new empty collection, so changes made to the result are lost. A
			// subclass that carries facets builds and caches its own list.
			return new FacetCollection();
		}

		// ---------- fundamental facets ----------

		public virtual int getOrdered()
		{
			// The fundamental facet defaults are unordered, unbounded, countably infinite and not
			// numeric. A subclass overrides each one on which it differs.
			return ORDERED_FALSE;
		}

		public virtual bool isBounded()
		{
			return false;
		}

		public virtual int getCardinality()
		{
			return CARDINALITY_COUNTABLY_INFINITE;
		}

		public virtual bool isNumeric()
		{
			return false;
		}

		// ---------- constraining facets: not applicable unless overridden ----------

		private XMLSchemaException facetNotApplicable(string facet)
		{
			// The exception is returned rather than thrown, so each caller throws it itself. Its
			// arguments are the type name, or ANONYMOUS_TYPE_NAME when the type is unnamed, and
			// the facet name, for example "length".
			return new XMLSchemaException(6035, new string[] { getName() == null ? ANONYMOUS_TYPE_NAME : getName(), facet });
		}

		internal virtual void setLengthFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			// Every constraining facet is refused by default; a subclass overrides the setters for
			// the facets its kind allows.
			throw facetNotApplicable("length");
		}

		internal virtual void setLengthFacet(string facetValue, bool fixed_Renamed)
		{
			// The two-argument overloads forward with a null annotation, so a subclass that
			// overrides only the three-argument form also handles these calls.
			setLengthFacet(facetValue, fixed_Renamed, null);
		}

		internal virtual void setMinLengthFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			throw facetNotApplicable("minLength");
		}

		internal virtual void setMinLengthFacet(string facetValue, bool fixed_Renamed)
		{
			setMinLengthFacet(facetValue, fixed_Renamed, null);
		}

		internal virtual void setMaxLengthFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			throw facetNotApplicable("maxLength");
		}

		internal virtual void setMaxLengthFacet(string facetValue, bool fixed_Renamed)
		{
			setMaxLengthFacet(facetValue, fixed_Renamed, null);
		}

		internal virtual void setPatternFacet(ArrayList facetValue, ArrayList annotation)
		{
			throw facetNotApplicable("pattern");
		}

		internal virtual void setPatternFacet(ArrayList facetValue)
		{
			setPatternFacet(facetValue, null);
		}

		internal virtual void setEnumerationFacet(ArrayList facetValue, ArrayList annotation)
		{
			throw facetNotApplicable("enumeration");
		}

		internal virtual void setEnumerationFacet(ArrayList facetValue)
		{
			setEnumerationFacet(facetValue, null);
		}

		internal virtual void setWhiteSpaceFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			throw facetNotApplicable("whiteSpace");
		}

		internal virtual void setWhiteSpaceFacet(string facetValue, bool fixed_Renamed)
		{
			setWhiteSpaceFacet(facetValue, fixed_Renamed, null);
		}

		internal virtual void setMaxInclusiveFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			throw facetNotApplicable("maxInclusive");
		}

		internal virtual void setMaxInclusiveFacet(string facetValue, bool fixed_Renamed)
		{
			setMaxInclusiveFacet(facetValue, fixed_Renamed, null);
		}

		internal virtual void setMaxExclusiveFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			throw facetNotApplicable("maxExclusive");
		}

		internal virtual void setMaxExclusiveFacet(string facetValue, bool fixed_Renamed)
		{
			setMaxExclusiveFacet(facetValue, fixed_Renamed, null);
		}

		internal virtual void setMinInclusiveFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			throw facetNotApplicable("minInclusive");
		}

		internal virtual void setMinInclusiveFacet(string facetValue, bool fixed_Renamed)
		{
			setMinInclusiveFacet(facetValue, fixed_Renamed, null);
		}

		internal virtual void setMinExclusiveFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			throw facetNotApplicable("minExclusive");
		}

		internal virtual void setMinExclusiveFacet(string facetValue, bool fixed_Renamed)
		{
			setMinExclusiveFacet(facetValue, fixed_Renamed, null);
		}

		internal virtual void setTotalDigitsFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			throw facetNotApplicable("totalDigits");
		}

		internal virtual void setTotalDigitsFacet(string facetValue, bool fixed_Renamed)
		{
			setTotalDigitsFacet(facetValue, fixed_Renamed, null);
		}

		internal virtual void setFractionDigitsFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			throw facetNotApplicable("fractionDigits");
		}

		internal virtual void setFractionDigitsFacet(string facetValue, bool fixed_Renamed)
		{
			setFractionDigitsFacet(facetValue, fixed_Renamed, null);
		}

		/// <summary>
		/// Reads a value constraint or enumeration value as a value of this type; the result
		/// reports its value type through getValueType.
		/// </summary>
		internal virtual BaseTypeDependValue evaluateString(XSQName str)
		{
			XSCEnumeration enumeration = new XSCEnumeration();
			// The qualified name goes through toString, so whitespace handling and lexical checks
			// come from the subclass. On a definition without a toString override this throws
			// 6174.
			enumeration.setValue(toString(str.QualifiedName));
			enumeration.setValueType(VALUETYPE_STRING);
			return enumeration;
		}

		// ---------- derivations ----------

		/// <summary>A new type that restricts this one; its facets are set afterwards.</summary>
		protected internal virtual XSCSimpleTypeDefinition deriveByRestriction()
		{
			// Returns null here; a kind that can be restricted overrides this to return a new
			// definition that points back to this one as its base.
			return null;
		}

		/// <summary>A list type whose items are of this type; null when this type can't be listed.</summary>
		protected internal virtual XSCSimpleTypeDefinition deriveByListing()
		{
			// A definition whose variety is already list gets null, so no list of lists is built
			// here.
			if (getVariety() == VARIETY_LIST)
			{
				return null;
			}
			XSCListSimpleTypeDefinition list = new XSCListSimpleTypeDefinition(namespaceNameList);
			// The new list takes anySimpleType as its base and this definition as its item type.
			// It is marked user-derived, so isBuiltIn returns false for it.
			list.m_basetype = namespaceNameList.anySimpleTypeInstance;
			list.m_itemTypeDefinition = this;
			list.m_derivedByUser = true;
			return list;
		}

		/// <summary>A union type of the given member types.</summary>
		protected internal virtual XSCSimpleTypeDefinition deriveByUnioning(XSCSimpleTypeDefinition[] memberTypes)
		{
			XSCUnionSimpleTypeDefinition union = new XSCUnionSimpleTypeDefinition(namespaceNameList);
			union.m_basetype = namespaceNameList.anySimpleTypeInstance;
			union.m_derivedByUser = true;
			// A null member array becomes an empty one, so the union is never given null.
			union.setMemberTypeDefinitions(memberTypes == null ? new XSCSimpleTypeDefinition[0] : memberTypes);
			return union;
		}

		/// <summary>Copies the properties of another definition of the same kind into this one.</summary>
		internal virtual void Clone(XSCSimpleTypeDefinition sc)
		{
			// Copies every base field plus the id and the non-schema attributes. Fields declared
			// in a subclass are left to that subclass's override, which copies its own and then
			// calls this one.
			m_basetype = sc.m_basetype;
			m_primitiveTypeDefinition = sc.m_primitiveTypeDefinition;
			m_derivedByUser = sc.m_derivedByUser;
			m_root = sc.m_root;
			m_name = sc.m_name;
			// The namespace is copied as an index and read back against this object's own
			// namespaceNameList.
			m_namespaceURI = sc.m_namespaceURI;
			m_annotation = sc.m_annotation;
			m_final = sc.m_final;
			m_buildPosition = sc.m_buildPosition;
			setId(sc.getId());
			setNonSchemaNsAttributes(sc.getNonSchemaNsAttributes());
		}

		// ---------- helpers for the subclasses ----------

		/// <summary>
		/// Applies a whiteSpace facet value to a string: 2 (preserve) leaves it, 3 (replace) turns
		/// tab, line feed and carriage return into spaces, 4 (collapse) also trims it and joins
		/// runs of spaces.
		/// </summary>
		public static string applyWhiteSpaceFacet(string str, int whiteSpace)
		{
			// A null string comes back as null for every facet value, and preserve returns the
			// input string itself.
			if (str == null || whiteSpace == WHITESPACE_PRESERVE)
			{
				return str;
			}
			StringBuilder sb = new StringBuilder(str.Length);
			bool pendingSpace = false;
			// Example with collapse on "  a \t b  ": the leading blanks leave pendingSpace false,
			// 'a' is written, the run between a and b sets it, 'b' writes one space first, and the
			// trailing blanks set it but nothing follows, so the result is "a b".
			for (int i = 0; i < str.Length; i++)
			{
				char c = str[i];
				// Only space, tab, line feed and carriage return count as white space; any other
				// character is kept as it is.
				bool space = c == ' ' || c == '\t' || c == '\n' || c == '\r';
				// Any whiteSpace value other than preserve and replace takes the collapse path
				// below.
				if (whiteSpace == WHITESPACE_REPLACE)
				{
					// Replace maps each blank to exactly one space, so the result keeps the
					// input's length.
					sb.Append(space ? ' ' : c);
				}
				else if (space)
				{
					// The flag is set only once some text has been written, which drops leading
					// white space. A run of blanks sets it repeatedly but yields a single space.
					pendingSpace = sb.Length > 0;
				}
				else
				{
					if (pendingSpace)
					{
						sb.Append(' ');
						pendingSpace = false;
					}
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Checks a value against the patterns of one derivation step: it must match one of them.
		/// </summary>
		/// <exception cref="XMLSchemaException">no pattern matches (6187)</exception>
		internal virtual void validationPattern(string str, ArrayList repPatterns)
		{
			// A null or empty pattern list accepts every value.
			if (repPatterns == null || repPatterns.Count == 0)
			{
				return;
			}
			// Patterns are tried in order and the first match ends the check, so they act as
			// alternatives. Each entry is cast to string before matching.
			for (int i = 0; i < repPatterns.Count; i++)
			{
				if (XSRegex.matches((string) repPatterns[i], str))
				{
					return;
				}
			}
			// Reached only when no pattern matched; the arguments are the type name, or
			// ANONYMOUS_TYPE_NAME, and "pattern".
			throw new XMLSchemaException(6187, new string[] { getName() == null ? ANONYMOUS_TYPE_NAME : getName(), "pattern" });
		}

		/// <summary>Splits a list value at white space.</summary>
		protected internal static string[] splitList(string str)
		{
			// Collapsing first leaves single inner spaces and no blanks at either end, so the
			// split below yields no empty items. For example, "  x\ty  " becomes "x y", then {"x",
			// "y"}.
			string collapsed = applyWhiteSpaceFacet(str, WHITESPACE_COLLAPSE);
			if (collapsed == null || collapsed.Length == 0)
			{
				// A null or all-blank value gives an empty array, never null.
				return new string[0];
			}
			return collapsed.Split(' ');
		}

		// ---------- conversions: not applicable unless overridden ----------

		/// <summary>The error raised by a conversion that does not apply to this type.</summary>
		protected internal XMLSchemaException notApplicable()
		{
			// Built and returned, not thrown; each unsupported conversion below throws it with the
			// type name, or ANONYMOUS_TYPE_NAME, as its only argument.
			return new XMLSchemaException(6174, new string[] { getName() == null ? ANONYMOUS_TYPE_NAME : getName() });
		}

		/// <summary>
		/// Every scalar conversion in this block throws by default. A subclass overrides the ones
		/// that fit its value space, as the QName type does for this overload and toString.
		/// </summary>
		public virtual XSQName toCanonicalRepresentation(string str, NamespacePrefixMap nspm)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(bool b)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(float f)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(double d)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(decimal d)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(long l)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(int i)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(XSDateTime t)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(XSDuration d)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(sbyte[] b)
		{
			throw notApplicable();
		}

		public virtual XSQName validateSimpleTypeXMLRepresentation(string str, NamespacePrefixMap nspm)
		{
			throw notApplicable();
		}

		public virtual string toString(string str)
		{
			throw notApplicable();
		}

		public virtual bool toBoolean(string str)
		{
			throw notApplicable();
		}

		public virtual float toFloat(string str)
		{
			throw notApplicable();
		}

		public virtual double toDouble(string str)
		{
			throw notApplicable();
		}

		public virtual decimal toDecimal(string str)
		{
			throw notApplicable();
		}

		public virtual long toLong(string str)
		{
			throw notApplicable();
		}

		public virtual int toInt(string str)
		{
			throw notApplicable();
		}

		public virtual XSDateTime toDateTime(string str)
		{
			throw notApplicable();
		}

		public virtual XSDuration toTimeDuration(string str)
		{
			throw notApplicable();
		}

		public virtual sbyte[] toBinary(string str)
		{
			throw notApplicable();
		}

		/// <summary>
		/// The array and list conversions follow the same rule: each throws 6174 unless a subclass
		/// overrides it.
		/// </summary>
		public virtual XSQName[] toCanonicalRepresentation(string[] str, NamespacePrefixMap nspm)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(bool[] b)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(float[] f)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(double[] d)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(decimal[] d)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(long[] l)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(int[] i)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(XSDateTime[] t)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(XSDuration[] d)
		{
			throw notApplicable();
		}

		public virtual string toCanonicalRepresentation(sbyte[][] b)
		{
			throw notApplicable();
		}

		public virtual string[] toStringList(string str)
		{
			throw notApplicable();
		}

		public virtual bool[] toBooleanList(string str)
		{
			throw notApplicable();
		}

		public virtual float[] toFloatList(string str)
		{
			throw notApplicable();
		}

		public virtual double[] toDoubleList(string str)
		{
			throw notApplicable();
		}

		public virtual decimal[] toDecimalList(string str)
		{
			throw notApplicable();
		}

		public virtual long[] toLongList(string str)
		{
			throw notApplicable();
		}

		public virtual int[] toIntList(string str)
		{
			throw notApplicable();
		}

		public virtual XSDateTime[] toDateTimeList(string str)
		{
			throw notApplicable();
		}

		public virtual XSDuration[] toTimeDurationList(string str)
		{
			throw notApplicable();
		}

		public virtual sbyte[][] toBinaryList(string str)
		{
			throw notApplicable();
		}
	}

	/// <summary>A simple type of the atomic variety.</summary>
	public abstract class XSCAtomicSimpleTypeDefinition : XSCSimpleTypeDefinition
	{
		/// <summary>
		/// Adds no members; the atomic variety comes from the default of getVariety.
		/// </summary>
		protected XSCAtomicSimpleTypeDefinition(NamespaceNameList namespaceNames) : base(namespaceNames)
		{
		}
	}

	/// <summary>Marks the ur-type definitions: anyType and anySimpleType.</summary>
	public interface XSCUrTypeDefinition
	{
	}

	/// <summary>
	/// The built-in anySimpleType: the base of every simple type. Its values are any string,
	/// kept as written.
	/// </summary>
	public class XSCAnySimpleType : XSCAtomicSimpleTypeDefinition, XSCUrTypeDefinition
	{
		/// <summary>
		/// The constructor never sets m_derivedByUser, so this definition reports itself as built
		/// in.
		/// </summary>
		internal XSCAnySimpleType(NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			setName("anySimpleType");
			setTargetNamespace(XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI);
			// Base and primitive type both point to this instance, so walking up
			// getBaseTypeDefinition returns the same object again from here.
			m_basetype = this;
			m_primitiveTypeDefinition = this;
		}

		public override string toString(string str)
		{
			// Returns the string untouched, with no whiteSpace handling and no lexical check.
			return str;
		}

		public override XSQName toCanonicalRepresentation(string str, NamespacePrefixMap nspm)
		{
			// XSQName.valueOf gets the raw string with no syntax check, unlike the QName type,
			// which collapses and checks the text first.
			return XSQName.valueOf(str, nspm);
		}

		public override XSQName validateSimpleTypeXMLRepresentation(string str, NamespacePrefixMap nspm)
		{
			return XSQName.valueOf(str, nspm);
		}

		public override string[] toStringList(string str)
		{
			// Splits at white space through splitList, so an empty or blank value gives an empty
			// array.
			return splitList(str);
		}

		internal override int getEnumerationType()
		{
			// Reports string values, where the base default is
			// BaseTypeDependValue_Fields.ANYSIMPLETYPE.
			return VALUETYPE_STRING;
		}
	}
}
