/*
 * Models the hexBinary atomic simple type: it holds the length, minLength, maxLength, pattern,
 * enumeration and whiteSpace facets, checks each new facet against those already set, and
 * validates values. A value's text is collapsed, optionally matched against patterns, decoded from
 * hex digit pairs into signed bytes, then checked against the byte-length bounds and the
 * enumeration. Every facet setter sets m_facetset, and getFacets rebuilds its cached collection
 * only while that flag is set or nothing has been built yet. deriveByRestriction copies this
 * type's facets into a new type whose base is this one, so pattern checks also walk up the chain
 * of hexBinary bases.
 */
using System;
using System.Collections;
using System.Text;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{

	internal class XSCHexBinaryTypeDefinition:XSCAtomicSimpleTypeDefinition
	{
		/// <summary>
		/// The value -1 marks a length facet as unset; every use of these fields compares against
		/// -1 before applying a bound.
		/// </summary>
		private void  InitBlock()
		{
			m_length = - 1;
			m_minLength = - 1;
			m_maxLength = - 1;
		}
		/// <summary>
		/// The base and primitive type start as anySimpleType; deriveByRestriction gives derived
		/// types this type as base and hexBinary as primitive.
		/// </summary>
		internal XSCHexBinaryTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames):base(namespaceNames)
		{
			InitBlock();
			setName("hexBinary");
			setTargetNamespace("http://www.w3.org/2001/XMLSchema");
			
			m_basetype = namespaceNameList.anySimpleTypeInstance;
			m_primitiveTypeDefinition = namespaceNameList.anySimpleTypeInstance;
			
			m_root = root;
		}
		/// <summary>
		/// Creates the type with a null root.
		/// </summary>
		public XSCHexBinaryTypeDefinition(NamespaceNameList namespaceNames):this(null, namespaceNames)
		{
		}
		
		//Constraining facets
		protected internal int m_length;
		/// <summary>
		/// Once this is true, a later length setting with a different value throws, and so does one
		/// that is not fixed.
		/// </summary>
		protected internal bool m_lengthFixed;
		protected internal XSCAnnotation m_lengthAnnotation;
		//    integer
		protected internal int m_minLength;
		protected internal bool m_minLengthFixed;
		protected internal XSCAnnotation m_minLengthAnnotation;
		//    integer
		protected internal int m_maxLength;
		protected internal bool m_maxLengthFixed;
		protected internal XSCAnnotation m_maxLengthAnnotation;
		//    ArrayList of String
		protected internal ArrayList m_pattern;
		protected internal ArrayList m_patternAnnotation;
		
		// used for only regular expression checker
		protected internal ArrayList m_repPattern;
		
		/// <summary>
		/// Each entry is the decoded bytes of one enumeration value; isInEnumeration compares
		/// values against them byte by byte.
		/// </summary>
		protected internal sbyte[][] m_enumeration;
		protected internal ArrayList m_enumerationAnnotation;
		/// <summary>
		/// Shared by all instances and never changed: setWhiteSpaceFacet accepts only "collapse"
		/// and does not store it.
		/// </summary>
		protected internal static readonly int m_whiteSpace = WHITESPACE_COLLAPSE;
		protected internal bool m_whiteSpaceFixed;
		protected internal XSCAnnotation m_whiteSpaceAnnotation;
		// fasset
		private FacetCollection m_facetlist;
		/// <summary>
		/// Set by every facet setter and cleared by getFacets after a rebuild, so the cached
		/// collection reflects the latest facets.
		/// </summary>
		protected internal bool m_facetset;
		protected internal bool m_lengthInfo;
		
		public override FacetCollection getFacets()
		{
			// The same cached collection is returned until a setter marks it stale.
			if (m_facetlist == null || m_facetset)
			{
				m_facetlist = new FacetCollection();
				XSCConstraintFacet c;
				// length
				if (m_length != - 1)
				{
					c = new XSCLength();
					((XSCLength) c).setValue(m_length);
					((XSCLength) c).setFixed(m_lengthFixed);
					((XSCLength) c).setAnnotation(m_lengthAnnotation);
					m_facetlist.Add(c);
				}
				// minLength
				if (m_minLength != - 1)
				{
					c = new XSCMinLength();
					((XSCMinLength) c).setValue(m_minLength);
					((XSCMinLength) c).setFixed(m_minLengthFixed);
					((XSCMinLength) c).setAnnotation(m_minLengthAnnotation);
					m_facetlist.Add(c);
				}
				// maxLength              
				if (m_maxLength != - 1)
				{
					c = new XSCMaxLength();
					((XSCMaxLength) c).setValue(m_maxLength);
					((XSCMaxLength) c).setFixed(m_maxLengthFixed);
					((XSCMaxLength) c).setAnnotation(m_maxLengthAnnotation);
					m_facetlist.Add(c);
				}
				// pattern
				if (m_pattern != null)
				{
					// Patterns and their annotations line up by index, so m_patternAnnotation
					// needs at least as many entries as m_pattern.
					for (int j = 0, len = m_pattern.Count; j < len; j++)
					{
						c = new XSCPattern();
						((XSCPattern) c).setValue((String) m_pattern[j]);
						((XSCPattern) c).setAnnotation((XSCAnnotation) m_patternAnnotation[j]);
						m_facetlist.Add(c);
					}
				}
				// enumeration         
				if (m_enumeration != null)
				{
					// Enumeration entries line up by index with m_enumerationAnnotation, which
					// setEnumerationFacet fills with one null per value.
					for (int j = 0, len = m_enumeration.Length; j < len; j++)
					{
						c = new XSCEnumeration();
						((XSCEnumeration) c).setValue(m_enumeration[j]);
						((XSCEnumeration) c).setValueType(10);
						((XSCEnumeration) c).setAnnotation((XSCAnnotation) m_enumerationAnnotation[j]);
						m_facetlist.Add(c);
					}
				}
				//whiteSpace
				c = new XSCWhiteSpace();
				((XSCWhiteSpace) c).setValue(m_whiteSpace);
				((XSCWhiteSpace) c).setFixed(m_whiteSpaceFixed);
				((XSCWhiteSpace) c).setAnnotation(m_whiteSpaceAnnotation);
				// The whiteSpace facet is added every time, so the collection always holds at
				// least one facet.
				m_facetlist.Add(c);
				m_facetset = false;
			}
			return m_facetlist;
		}
		
		/// <summary>
		/// The annotation is stored only after the two-argument overload returns; if it throws, the
		/// previous annotation is kept.
		/// </summary>
		internal override void  setLengthFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setLengthFacet(facetValue, fixed_Renamed);
			m_lengthAnnotation = annotation;
		}
		
		internal override void  setLengthFacet(System.String facetValue, bool fixed_Renamed)
		{
			int length;
			try
			{
				// Any parse failure is replaced by an exception that names the facet and the
				// expected type nonNegativeInteger.
				length = namespaceNameList.nonNegativeIntegerTypeInstance.toInt(facetValue);
			}
			catch (XMLSchemaException)
			{
				System.String[] subst = new System.String[]{"length", "nonNegativeInteger"};
				throw new XMLSchemaException(6172, subst);
			}
			
			// A fixed length can be stated again only with the same value.
			if (m_lengthFixed && length != m_length)
			{
				System.String[] subst = new System.String[]{"length"};
				throw new XMLSchemaException(6034, subst);
			}
			
			// length cannot be combined with minLength or maxLength, including values copied from
			// a base type.
			if (m_minLength != - 1 || m_maxLength != - 1)
			{
				throw new XMLSchemaException(6058);
			}
			
			// A restriction may repeat an existing length but not change it: with a base length of
			// 4, another 4 passes and 5 throws.
			if (m_length != - 1 && length != m_length)
			{
				throw new XMLSchemaException(6059);
			}
			
			m_length = length;
			
			// When the old length was fixed, the earlier check already forced both values to
			// match, so storing first changes nothing; this test only rejects dropping the fixed
			// flag.
			if (!fixed_Renamed && m_lengthFixed)
			{
				throw new XMLSchemaException(5970);
			}
			
			m_lengthFixed = fixed_Renamed;
			m_facetset = true;
		}
		
		//--------------------------------------------
		// work for minLengthFacet
		//--------------------------------------------
		internal override void  setMinLengthFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setMinLengthFacet(facetValue, fixed_Renamed);
			m_minLengthAnnotation = annotation;
		}
		
		internal override void  setMinLengthFacet(System.String facetValue, bool fixed_Renamed)
		{
			int minLength;
			try
			{
				minLength = namespaceNameList.nonNegativeIntegerTypeInstance.toInt(facetValue);
			}
			catch (XMLSchemaException)
			{
				System.String[] subst = new System.String[]{"minLength", "nonNegativeInteger"};
				throw new XMLSchemaException(6172, subst);
			}
			
			if (m_minLengthFixed && minLength != m_minLength)
			{
				System.String[] subst = new System.String[]{"minLength"};
				throw new XMLSchemaException(6034, subst);
			}
			
			// minLength cannot be combined with length.
			if (m_length != - 1)
			{
				throw new XMLSchemaException(6058);
			}
			// finish Check minLength value
			
			if (m_maxLength != - 1 && minLength > m_maxLength)
			{
				throw new XMLSchemaException(6081);
			}
			
			// A restriction can only raise minLength: over a minLength of 2, a value of 1 throws
			// and 3 is accepted.
			if (m_minLength != - 1 && minLength < m_minLength)
			{
				throw new XMLSchemaException(6082);
			}
			
			m_minLength = minLength;
			
			if (!fixed_Renamed && m_minLengthFixed)
			{
				throw new XMLSchemaException(5970);
			}
			
			m_minLengthFixed = fixed_Renamed;
			m_facetset = true;
		}
		
		//---------------------------------------------
		// work for maxLengthFacet
		//---------------------------------------------
		internal override void  setMaxLengthFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setMaxLengthFacet(facetValue, fixed_Renamed);
			m_maxLengthAnnotation = annotation;
		}
		
		internal override void  setMaxLengthFacet(System.String facetValue, bool fixed_Renamed)
		{
			int maxLength;
			try
			{
				maxLength = namespaceNameList.nonNegativeIntegerTypeInstance.toInt(facetValue);
			}
			catch (XMLSchemaException)
			{
				System.String[] subst = new System.String[]{"maxLength", "nonNegativeInteger"};
				throw new XMLSchemaException(6172, subst);
			}
			
			if (m_maxLengthFixed && maxLength != m_maxLength)
			{
				System.String[] subst = new System.String[]{"maxLength"};
				throw new XMLSchemaException(6034, subst);
			}
			
			// maxLength cannot be combined with length.
			if (m_length != - 1)
			{
				throw new XMLSchemaException(6058);
			}
			
			
			// is valueValdityCheck maxLength value
			
			if (m_minLength != - 1 && m_minLength > maxLength)
			{
				throw new XMLSchemaException(6081);
			}
			
			// A restriction can only lower maxLength: over a maxLength of 8, a value of 10 throws.
			if (m_maxLength != - 1 && maxLength > m_maxLength)
			{
				throw new XMLSchemaException(6061);
			}
			
			m_maxLength = maxLength;
			
			if (!fixed_Renamed && m_maxLengthFixed)
			{
				throw new XMLSchemaException(5970);
			}
			
			m_maxLengthFixed = fixed_Renamed;
			m_facetset = true;
		}
		
		//--------------------------------------------
		// work for patternFacet
		//--------------------------------------------
		internal override void  setPatternFacet(ArrayList facetValue, ArrayList annotation)
		{
			XMLSchemaException xex = null;
			// Without regex support, the patterns and annotations are kept as given and
			// m_repPattern is left unchanged.
			if (!XSCSimpleTypeDefinition.m_regexSupport)
			{
				m_pattern = facetValue;
				m_patternAnnotation = annotation;
			}
			else
			{
				int cnt = facetValue.Count;
				if (cnt != 0)
				{
					// m_repPattern is replaced rather than extended, so it holds only this type's
					// patterns; checkValidationString reaches the patterns of base types through
					// the base chain.
					m_repPattern = new System.Collections.ArrayList(10);
				}
				
				ArrayList pats = new ArrayList(10);
				ArrayList anns = new ArrayList(10);
				
				for (int i = 0; i < cnt; i++)
				{
					try
					{
						String fs = (String) facetValue[i];
						// Translate Unicode-style regular expressions into Java-style regular expressions.
						m_repPattern.Add(XSRegex.toJavaRegex(fs));
						pats.Add(fs);
						// This indexes annotation, so the list must not be null; the one-argument
						// overload passes a list of nulls.
						anns.Add(annotation[i]);
					}
					catch (XMLSchemaException xsex)
					{
						// A pattern that fails to translate is dropped while the others are still
						// kept; only the first failure is thrown, after the lists are stored and
						// m_facetset is set.
						if (xex == null)
							xex = xsex;
					}
				}
				
				m_pattern = pats;
				m_patternAnnotation = anns;
			}
			
			m_facetset = true;
			if (xex != null)
				throw xex;
		}
		internal override void  setPatternFacet(ArrayList facetValue)
		{
			// Builds one null annotation per pattern, or passes null when the pattern list is
			// null.
			setPatternFacet(facetValue, (facetValue == null) ? null : new ArrayList(new object[facetValue.Count]));
		}
		
		//----------------------------------------------------------
		// work for enumerationFacet
		//----------------------------------------------------------
		internal override void  setEnumerationFacet(ArrayList facetValue, ArrayList annotation)
		{
			// The one-argument overload sets null annotations first; the given list then replaces
			// them, even when the facet list was null or empty.
			setEnumerationFacet(facetValue);
			m_enumerationAnnotation = annotation;
		}
		internal override void  setEnumerationFacet(ArrayList facetValue)
		{
			// A null or empty list leaves any existing enumeration in place, including one copied
			// from a base type.
			if (facetValue == null)
				return ;
			int enumItemNum = facetValue.Count;
			if (enumItemNum == 0)
				return ;
			
			// Each value is decoded through toBinary against the facets already set, including any
			// enumeration copied from the base, and m_enumeration is replaced only after every
			// value decodes.
			sbyte[][] tmpEnumeration = new sbyte[enumItemNum][];
			for (int i = 0; i < enumItemNum; i++)
			{
				// this routine needs to check special enumeration facets
				tmpEnumeration[i] = _evaluateString((XSQName) facetValue[i]);
			}
			m_enumeration = tmpEnumeration;
			m_enumerationAnnotation = new ArrayList(new object[enumItemNum]);
			m_facetset = true;
		}
		
		private sbyte[] _evaluateString(XSQName qname)
		{
			return toBinary(qname.QualifiedName);
		}
		/// <summary>
		/// Wraps the decoded bytes in an enumeration facet, using the same value type 10 as
		/// getFacets and getEnumerationType.
		/// </summary>
		internal override BaseTypeDependValue evaluateString(XSQName str)
		{
			XSCEnumeration bs = new XSCEnumeration();
			bs.setValue(_evaluateString(str));
			bs.setValueType(10);
			return bs;
		}
		//----------------------------------------------------------
		internal override void  setWhiteSpaceFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setWhiteSpaceFacet(facetValue, fixed_Renamed);
			m_whiteSpaceAnnotation = annotation;
		}
		internal override void  setWhiteSpaceFacet(System.String facetValue, bool fixed_Renamed)
		{
			// A null value is accepted; any other value must read "collapse" after trimming.
			if (facetValue != null && (!facetValue.Trim().Equals("collapse")))
			{
				throw new XMLSchemaException(6175);
			}
			
			// A fixed whiteSpace facet cannot be restated as not fixed.
			if (m_whiteSpaceFixed && (!fixed_Renamed))
			{
				throw new XMLSchemaException(5970);
			}
			
			m_whiteSpaceFixed = fixed_Renamed;
			m_facetset = true;
		}
		
		public override int getBasePrimitiveType()
		{
			return 16;
		}
		/// <summary>
		/// Only the length facets and the enumeration are checked here; patterns apply to the
		/// lexical text in toBinary.
		/// </summary>
		public override System.String toCanonicalRepresentation(sbyte[] b)
		{
			checkValidationValue(b);
			if (!isInEnumeration(b))
			{
				System.String[] subst = new System.String[]{(getName() == null)?XSCSimpleTypeDefinition.ANONYMOUS_TYPE_NAME:getName(), "enumeration"};
				throw new XMLSchemaException(6187, subst);
			}
			
			System.String[] canonicalTable = new System.String[]{"0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F"};
			System.Text.StringBuilder sbuf = new System.Text.StringBuilder();
			for (int i = 0, len = b.Length; i < len; i++)
			{
				int ch = b[i];
				// ch << 24 puts the byte's high nibble in the top four bits and ch << 28 puts its
				// low nibble there; shifting each right by 28 picks that nibble as the table
				// index, so 0xAB (-85 as sbyte) gives "A" then "B".
				sbuf.Append(canonicalTable[Pelvitia.XML.XBRL.Xmlschema.Util.XSUtility.URShift(ch << 24, 28)]);
				sbuf.Append(canonicalTable[Pelvitia.XML.XBRL.Xmlschema.Util.XSUtility.URShift(ch << 28, 28)]);
			}
			return sbuf.ToString();
		}
		/// <summary>
		/// Order of steps: collapse whitespace, check patterns on the text (only with regex
		/// support), decode the hex, check the byte length, then check the enumeration.
		/// </summary>
		public override sbyte[] toBinary(System.String str)
		{
			System.String tg = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace);
			if (XSCSimpleTypeDefinition.m_regexSupport)
			{
				checkValidationString(tg);
			}
			
			sbyte[] b = toBinaryNoValid(tg);
			
			checkValidationValue(b);
			
			if (!isInEnumeration(b))
			{
				System.String[] subst = new System.String[]{(getName() == null)?XSCSimpleTypeDefinition.ANONYMOUS_TYPE_NAME:getName(), "enumeration"};
				throw new XMLSchemaException(6187, subst);
			}
			return b;
		}
		public override XSQName validateSimpleTypeXMLRepresentation(System.String str, NamespacePrefixMap nspm)
		{
			// With no pattern list, the returned name holds the uppercase canonical form; whenever
			// m_pattern is non-null, even if empty, it holds the collapsed original text after
			// full validation.
			if (m_pattern == null)
			{
				return XSQName.valueOf(toCanonicalRepresentation(toBinaryNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace))), nspm);
			}
			else
			{
				toBinary(str);
				return XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
		}
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCHexBinaryTypeDefinition stb = new XSCHexBinaryTypeDefinition(namespaceNameList);
			// The facet lists and arrays are shared by reference with this type; m_facetlist is
			// not copied, so the derived type builds its own collection on first use.
			stb.Clone(this);
			
			// With this type as base, getBuiltInType and checkValidationString reach this type
			// through the derived one.
			stb.m_basetype = this;
			stb.m_primitiveTypeDefinition = namespaceNameList.hexBinaryTypeInstance;
			
			stb.m_derivedByUser = true;
			stb.m_lengthInfo = true;
			m_lengthInfo = false;
			
			return stb;
		}
		/// <summary>
		/// A derived type asks its base, and the chain ends at the built-in type.
		/// </summary>
		public override int getBuiltInType()
		{
			if (isBuiltIn())
			{
				return 16;
			}
			XSCSimpleTypeDefinition baseType = getBaseTypeDefinition();
			return baseType.getBuiltInType();
		}
		public override int getOrdered()
		{
			return 3;
		}
		public override bool isBounded()
		{
			return false;
		}
		/// <summary>
		/// Returns 2 when length or maxLength puts an upper bound on the byte count, otherwise 1.
		/// </summary>
		public override int getCardinality()
		{
			if (m_length != - 1 || m_maxLength != - 1)
			{
				return 2;
			}
			return 1;
		}
		public override bool isNumeric()
		{
			return false;
		}
		
		
		//-------------------------------------------------------------
		// ValidationMethodClass(private)
		//-------------------------------------------------------------
		private void  checkValidationValue(sbyte[] b)
		{
			// The lengths count decoded bytes, not hex characters: "0A1B" has length 2.
			if (m_length != - 1 && b.Length != m_length)
			{
				System.String[] subst = new System.String[]{(getName() == null)?XSCSimpleTypeDefinition.ANONYMOUS_TYPE_NAME:getName(), "length"};
				throw new XMLSchemaException(6187, subst);
			}
			if (m_minLength != - 1 && b.Length < m_minLength)
			{
				System.String[] subst = new System.String[]{(getName() == null)?XSCSimpleTypeDefinition.ANONYMOUS_TYPE_NAME:getName(), "minLength"};
				throw new XMLSchemaException(6187, subst);
			}
			if (m_maxLength != - 1 && b.Length > m_maxLength)
			{
				System.String[] subst = new System.String[]{(getName() == null)?XSCSimpleTypeDefinition.ANONYMOUS_TYPE_NAME:getName(), "maxLength"};
				throw new XMLSchemaException(6187, subst);
			}
		}
		private bool isInEnumeration(sbyte[] b)
		{
			// With no enumeration facet every value is accepted.
			if (m_enumeration == null)
				return true;
			
			// Get enumeration collection
			int enumerationLength = m_enumeration.Length;
			int length = 0;
			
			for (int i = 0; i < enumerationLength; i++)
			{
				length = m_enumeration[i].Length;
				// Only entries of the same length are compared, so an empty value matches only an
				// empty entry.
				if (length == b.Length)
				{
					bool match = true;
					for (int i2 = 0; i2 < b.Length; i2++)
					{
						if (m_enumeration[i][i2] != b[i2])
						{
							match = false;
							break;
						}
					}
					if (match)
						return true;
				}
			}
			return false;
		}
		
		internal virtual void  checkValidationString(System.String str)
		{
			if (!XSCSimpleTypeDefinition.m_regexSupport)
				return ;
			
			// The base type's patterns are checked first, so a value must satisfy the patterns of
			// every hexBinary ancestor as well as its own.
			XSCSimpleTypeDefinition baseType = getBaseTypeDefinition();
			if (baseType is XSCHexBinaryTypeDefinition)
				((XSCHexBinaryTypeDefinition) baseType).checkValidationString(str);
			validationPattern(str, m_repPattern);
		}
		protected internal virtual sbyte[] toBinaryNoValid(System.String str)
		{
			sbyte[] ba;
			int len = str.Length;
			// The length is rounded up, so for an odd count the last digit has no partner and
			// throws: "abc" has length 3, and at i = 1 index 3 is not below 3.
			int bslen = (len + 1) / 2;
			ba = new sbyte[bslen];
			
			// Lowercasing lets "A" to "F" pass the 'a' to 'f' range tests.
			str = str.ToLower();
			for (int i = 0; i < bslen; i++)
			{
				sbyte b = 0;
				char ch = str[i * 2];
				if (ch >= '0' && ch <= '9')
				{
					// The high nibble is shifted left by 4 and cast to sbyte, so values from 128
					// up wrap negative: for "ff" the high part is 240, which becomes -16, and
					// adding 15 gives -1, the byte 0xFF.
					b = (sbyte) ((ch - '0') << 4);
				}
				else if (ch >= 'a' && ch <= 'f')
				{
					b = (sbyte) (((ch - 'a') + (10)) << 4);
				}
				else
				{
					throw new XMLSchemaException(6190);
				}
				
				if (i * 2 + 1 < len)
				{
					ch = str[i * 2 + 1];
					if (ch >= '0' && ch <= '9')
					{
						b = (sbyte) (b + (ch - '0'));
					}
					else if (ch >= 'a' && ch <= 'f')
					{
						b = (sbyte) (b + ((ch - 'a') + (10)));
					}
					else
					{
						throw new XMLSchemaException(6190);
					}
				}
				else
				{
					throw new XMLSchemaException(6190);
				}
				ba[i] = b;
			}
			return ba;
		}
		internal override int getEnumerationType()
		{
			return 10;
		}
		/// <summary>
		/// Lists and arrays are shared with sc by reference; the setters here assign new lists and
		/// arrays instead of editing them in place.
		/// </summary>
		internal virtual void  Clone(XSCHexBinaryTypeDefinition sc)
		{
			// Constraining facets
			m_length = sc.m_length;
			m_minLength = sc.m_minLength;
			m_maxLength = sc.m_maxLength;
			m_pattern = sc.m_pattern;
			m_repPattern = sc.m_repPattern;
			m_enumeration = sc.m_enumeration;
			
			m_lengthFixed = sc.m_lengthFixed;
			m_minLengthFixed = sc.m_minLengthFixed;
			m_maxLengthFixed = sc.m_maxLengthFixed;
			m_whiteSpaceFixed = sc.m_whiteSpaceFixed;
			// annotations
			m_lengthAnnotation = sc.m_lengthAnnotation;
			m_minLengthAnnotation = sc.m_minLengthAnnotation;
			m_maxLengthAnnotation = sc.m_maxLengthAnnotation;
			m_patternAnnotation = sc.m_patternAnnotation;
			m_enumerationAnnotation = sc.m_enumerationAnnotation;
			m_whiteSpaceAnnotation = sc.m_whiteSpaceAnnotation;
			
			base.Clone(sc);
		}
	}
}
