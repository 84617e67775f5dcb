/*
 * Models an XML Schema list simple type. It holds the length, minLength, maxLength, pattern,
 * enumeration and whiteSpace facets, and checks each facet as it is set. It validates and
 * canonicalizes list values by handing every item to the item type definition. Each facet setter
 * records its state in fields and raises the m_facetset flag, and getFacets rebuilds its facet
 * collection from those fields while that flag is up. Parsing collapses whitespace, checks
 * patterns on the whole text, converts each token with the item type, and then checks the item
 * count and enumeration membership. Enumeration values are parsed by these same list methods, so
 * setItemTypeDefinition has to run before setEnumerationFacet.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	public class XSCListSimpleTypeDefinition : XSCSimpleTypeDefinition
	{
		/// <summary>
		/// Builds the facet collection lazily. It is rebuilt when none exists yet or a setter has
		/// raised m_facetset since the last build; otherwise the cached one is returned. Facets
		/// come out in a fixed order: length, minLength, maxLength, patterns, enumerations,
		/// whiteSpace. A length facet is left out while its field holds -1, so with only maxLength
		/// 3 set the result holds one XSCMaxLength of 3 plus the whiteSpace facet.
		/// </summary>
		public override FacetCollection getFacets()
		{
			if (this.m_facetlist == null || this.m_facetset)
			{
				this.m_facetlist = new FacetCollection();
				
				XSCConstraintFacet facet;
				
				// length
				if (this.m_length != -1)
				{
					facet = new XSCLength();
					((XSCLength) facet).setValue(this.m_length);
					((XSCLength) facet).setFixed(this.m_lengthFixed);
					((XSCLength) facet).setAnnotation(this.m_lengthAnnotation);
					this.m_facetlist.Add(facet);
				}
				
				// minLength
				if (this.m_minLength != -1)
				{
					facet = new XSCMinLength();
					((XSCMinLength) facet).setValue(this.m_minLength);
					((XSCMinLength) facet).setFixed(this.m_minLengthFixed);
					((XSCMinLength) facet).setAnnotation(this.m_minLengthAnnotation);
					this.m_facetlist.Add(facet);
				}
				
				// maxLength
				if (this.m_maxLength != -1)
				{
					facet = new XSCMaxLength();
					((XSCMaxLength) facet).setValue(this.m_maxLength);
					((XSCMaxLength) facet).setFixed(this.m_maxLengthFixed);
					((XSCMaxLength) facet).setAnnotation(this.m_maxLengthAnnotation);
					this.m_facetlist.Add(facet);
				}
				
				
				// pattern
				if (this.m_pattern != null)
				{
					// Creates one XSCPattern per stored pattern string. The annotation list, when
					// present, is read at the same index, so it must hold at least as many entries
					// as m_pattern.
					for (int i = this.m_pattern.Count, j = 0; j < i; j++)
					{
						facet = new XSCPattern();
						((XSCPattern) facet).setValue((System.String) this.m_pattern[j]);
						((XSCPattern) facet).setAnnotation(this.m_patternAnnotation == null ? null : (XSCAnnotation) this.m_patternAnnotation[j]);
						this.m_facetlist.Add(facet);
					}
				}
				
				// enumeration
				if (this.m_enumeration != null)
				{
					// m_enumeration is a jagged array whose element type depends on the item type,
					// but every inner array is itself an object, so the whole can be viewed as
					// object[]. Each inner array is one complete enumerated list value and becomes
					// one XSCEnumeration.
					for (int i = ((System.Object[]) this.m_enumeration).Length, j = 0; j < i; j++)
					{
						facet = new XSCEnumeration();
						((XSCEnumeration) facet).setValue(((System.Object[]) this.m_enumeration)[j]);
						// For a union item type, each value takes its own per-item type codes from
						// m_enumType_union. Otherwise the single code taken from the atomic item
						// type applies to every value.
						if (this.m_enumType_union == null)
						{
							((XSCEnumeration) facet).setValueType(this.m_enumeration_type);
						}
						else
						{
							((XSCEnumeration) facet).setListUnionValueType(this.m_enumType_union[j]);
						}
						((XSCEnumeration) facet).setAnnotation((this.m_enumerationAnnotation != null && j < this.m_enumerationAnnotation.Count) ? (XSCAnnotation) this.m_enumerationAnnotation[j] : null);
						this.m_facetlist.Add(facet);
					}
				}
				
				
				// whiteSpace
				facet = new XSCWhiteSpace();
				((XSCWhiteSpace) facet).setValue(XSCListSimpleTypeDefinition.m_whiteSpace);
				((XSCWhiteSpace) facet).setFixed(this.m_whiteSpaceFixed);
				((XSCWhiteSpace) facet).setAnnotation(this.m_whiteSpaceAnnotation);
				// The whiteSpace facet is added unconditionally and always carries the collapse
				// value from the static field; only its fixed flag and annotation vary.
				this.m_facetlist.Add(facet);
				
				// Clearing the flag makes later calls return the cached collection until another
				// setter runs.
				this.m_facetset = false;
			}
			return this.m_facetlist;
		}
		
		/// <summary>
		/// Type of each list item. Nearly every conversion, canonicalization and enumeration parse
		/// below delegates to it, so it must be set before values or enumerations are processed.
		/// </summary>
		protected internal XSCSimpleTypeDefinition m_itemTypeDefinition;
		
		/// <summary>
		/// Required item count. The value -1, set by the constructor, means the facet is absent,
		/// and every length check in this class tests for it.
		/// </summary>
		protected internal int m_length;
		protected internal bool m_lengthFixed;
		protected internal XSCAnnotation m_lengthAnnotation;
		
		/// <summary>
		/// Minimum item count, -1 when absent. A later setMinLengthFacet call may keep this value
		/// or raise it, but not lower it.
		/// </summary>
		protected internal int m_minLength;
		protected internal bool m_minLengthFixed;
		protected internal XSCAnnotation m_minLengthAnnotation;
		
		/// <summary>
		/// Maximum item count, -1 when absent. A later setMaxLengthFacet call may keep this value
		/// or lower it, but not raise it.
		/// </summary>
		protected internal int m_maxLength;
		protected internal bool m_maxLengthFixed;
		protected internal XSCAnnotation m_maxLengthAnnotation;
		
		
		/// <summary>
		/// Pattern strings as given. In regex mode only the patterns that converted are kept here,
		/// index-aligned with m_patternAnnotation.
		/// </summary>
		protected internal System.Collections.ArrayList m_pattern;
		/// <summary>
		/// checkValidationString matches values against this converted list, not against m_pattern.
		/// </summary>
		protected internal System.Collections.ArrayList m_repPattern; // java format of m_pattern
		protected internal System.Collections.ArrayList m_patternAnnotation;
		
		/// <summary>
		/// Static and readonly, so every list type uses the collapse setting. setWhiteSpaceFacet
		/// only checks a declared value against it and never changes it.
		/// </summary>
		protected internal static readonly int m_whiteSpace = WHITESPACE_COLLAPSE;
		
		/// <summary>
		/// Null means no enumeration, and every isInEnumeration overload then accepts any value.
		/// Otherwise it holds a jagged array, such as int[][] for an int item type, in which each
		/// inner array is one permitted list.
		/// </summary>
		protected internal System.Object m_enumeration; // Type is different by variety.
		protected internal System.Collections.ArrayList m_enumerationAnnotation;
		/// <summary>
		/// Value-type code of the atomic item type. It is captured when enumerations are set and
		/// copied into each enumeration facet.
		/// </summary>
		private int m_enumeration_type = 0;
		/// <summary>
		/// Per-value, per-item type codes, filled only when the item type is a union. Entry [i][j]
		/// is the code for item j of enumeration value i.
		/// </summary>
		private int[][] m_enumType_union = null;
		
		
		protected internal bool m_whiteSpaceFixed;
		protected internal XSCAnnotation m_whiteSpaceAnnotation;
		
		
		/// <summary>
		/// Cached result of getFacets. Clone does not copy it, so a derived type builds its own
		/// collection.
		/// </summary>
		private FacetCollection m_facetlist;
		/// <summary>
		/// Dirty flag raised by each facet setter and cleared by getFacets after it rebuilds.
		/// </summary>
		protected internal bool m_facetset;
		
		/// <summary>
		/// Creates a list type with no schema root by chaining to the two-argument constructor.
		/// </summary>
		internal XSCListSimpleTypeDefinition(NamespaceNameList namespaceNames):this(null, namespaceNames)
		{

		}
		
		/// <summary>
		/// The three length fields start at -1, the marker for an unset facet. All other facets
		/// start null or false.
		/// </summary>
		internal XSCListSimpleTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames):base(namespaceNames)
		{
			m_length = - 1;
			m_minLength = - 1;
			m_maxLength = - 1;
			
			m_root = root;
		}
		
		public override int getVariety()
		{
			return VARIETY_LIST;
		}
		
		/// <summary>
		/// schema component of item type
		/// </summary>
		public override XSCSimpleTypeDefinition getItemTypeDefinition()
		{
			return m_itemTypeDefinition;
		}

		internal override void setItemTypeDefinition(XSCSimpleTypeDefinition itemType)
		{
			m_itemTypeDefinition = itemType;
		}

		/// <summary>
		/// Returns the item type's built-in type when the item type is built in. Otherwise it goes
		/// exactly one level up, to the item type's base type, and returns that type's built-in
		/// type without walking further.
		/// </summary>
		public override int getBuiltInType()
		{
			if (m_itemTypeDefinition.isBuiltIn())
			{
				return m_itemTypeDefinition.getBuiltInType();
			}
			else
			{
				XSCSimpleTypeDefinition baseType = m_itemTypeDefinition.getBaseTypeDefinition();
				return baseType.getBuiltInType();
			}
		}

		/// <summary>
		/// The annotation is stored only after the value passes every check, because an exception
		/// from the two-argument overload skips this assignment.
		/// </summary>
		internal override void setLengthFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setLengthFacet(facetValue, fixed_Renamed);
			m_lengthAnnotation = annotation;
		}
		
		/// <summary>
		/// Parses the value as nonNegativeInteger and enforces the length rules. A fixed length
		/// cannot change (SCH0009), length cannot coexist with minLength or maxLength (SCH0031),
		/// and a second length must equal the first (SCH0032). With length 4 already set, '5'
		/// throws SCH0032 while '4' is accepted again.
		/// </summary>
		internal override void setLengthFacet(System.String facetValue, bool fixed_Renamed)
		{
			int ll;
			try
			{
				ll = namespaceNameList.nonNegativeIntegerTypeInstance.toInt(facetValue);
			}
			catch (XMLSchemaException e)
			{
				// Any parse failure is rethrown as SCH0021, naming the facet and the expected
				// type; the original exception is not passed on.
				System.String[] strs = new System.String[]{"length", "nonNegativeInteger"};
				throw new XMLSchemaException(XMLSchemaException.SCH0021, strs);
			}
			
			if (m_lengthFixed && ll != m_length)
			{
				System.String[] strs = new System.String[]{"length"};
				throw new XMLSchemaException(XMLSchemaException.SCH0009, strs);
			}
			
			
			if (m_minLength != -1 || m_maxLength != -1)
			{
				throw new XMLSchemaException(XMLSchemaException.SCH0031);
			}
			if (m_length != - 1 && ll != m_length)
			{
				throw new XMLSchemaException(XMLSchemaException.SCH0032);
			}
			
			// When m_lengthFixed is true, reaching this point means ll already equals m_length.
			// This write therefore cannot alter a fixed value, even if the next check throws.
			m_length = ll;
			// A fixed facet cannot be redeclared as not fixed; SCH0003 rejects that change.
			if (!fixed_Renamed && m_lengthFixed)
			{
				throw new XMLSchemaException(XMLSchemaException.SCH0003);
			}
			m_lengthFixed = fixed_Renamed;
			m_facetset = true;
		}
		
		/// <summary>
		/// As with length, the annotation is recorded only once the value has been accepted.
		/// </summary>
		internal override void setMinLengthFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setMinLengthFacet(facetValue, fixed_Renamed);
			m_minLengthAnnotation = annotation;
		}
		
		/// <summary>
		/// Uses the same parse and fixed-value rules as setLengthFacet, plus ordering rules.
		/// minLength cannot coexist with length (SCH0031), cannot exceed a set maxLength (SCH0038),
		/// and cannot drop below an earlier minLength (SCH0039). With maxLength 5, '7' throws
		/// SCH0038; with minLength 3 already set, '2' throws SCH0039 and '4' is accepted.
		/// </summary>
		internal override void setMinLengthFacet(System.String facetValue, bool fixed_Renamed)
		{
			int ll;
			try
			{
				ll = namespaceNameList.nonNegativeIntegerTypeInstance.toInt(facetValue);
			}
			catch (XMLSchemaException e)
			{
				System.String[] strs = new System.String[]{"minLength", "nonNegativeInteger"};
				throw new XMLSchemaException(XMLSchemaException.SCH0021, strs);
			}

			if (m_minLengthFixed && ll != m_minLength)
			{
				System.String[] strs = new System.String[]{"minLength"};
				throw new XMLSchemaException(XMLSchemaException.SCH0009, strs);
			}
			
			
			if (m_length != -1)
			{
				throw new XMLSchemaException(XMLSchemaException.SCH0031);
			}
			if (m_maxLength != -1 && ll > m_maxLength)
			{
				throw new XMLSchemaException(XMLSchemaException.SCH0038);
			}
			if (m_minLength != -1 && ll < m_minLength)
			{
				throw new XMLSchemaException(XMLSchemaException.SCH0039);
			}
			
			// The value is stored before the fixed-downgrade check. When the old minLength was
			// fixed, ll already equals it here, so nothing changes.
			m_minLength = ll;
			if (!fixed_Renamed && m_minLengthFixed)
			{
				throw new XMLSchemaException(XMLSchemaException.SCH0003);
			}
			m_minLengthFixed = fixed_Renamed;
			m_facetset = true;
		}
		
		/// <summary>
		/// The annotation is set only after the maxLength value has passed its checks.
		/// </summary>
		internal override void setMaxLengthFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setMaxLengthFacet(facetValue, fixed_Renamed);
			m_maxLengthAnnotation = annotation;
		}
		
		/// <summary>
		/// Mirrors setMinLengthFacet. It rejects a length facet, a value below an existing
		/// minLength (SCH0038), and a value above an earlier maxLength, so repeated maxLength
		/// declarations can only keep or lower the limit. With minLength 2, '1' is rejected; with
		/// maxLength 6, '8' is rejected and '4' is accepted.
		/// </summary>
		internal override void setMaxLengthFacet(System.String facetValue, bool fixed_Renamed)
		{
			int ll;
			try
			{
				ll = namespaceNameList.nonNegativeIntegerTypeInstance.toInt(facetValue);
			}
			catch (XMLSchemaException e)
			{
				System.String[] strs = new System.String[]{"maxLength", "nonNegativeInteger"};
				throw new XMLSchemaException(XMLSchemaException.SCH0021, strs);
			}

			if (m_maxLengthFixed && ll != m_maxLength)
			{
				System.String[] strs = new System.String[]{"maxLength"};
				throw new XMLSchemaException(XMLSchemaException.SCH0009, strs);
			}
			
			
			if (m_length != -1)
			{
				throw new XMLSchemaException(XMLSchemaException.SCH0031);
			}
			if (m_minLength != -1 && m_minLength > ll)
			{
				throw new XMLSchemaException(XMLSchemaException.SCH0038);
			}
			if (m_maxLength != -1 && ll > m_maxLength)
			{
				throw new XMLSchemaException(6061);
			}
			
			// When the old maxLength was fixed, ll equals it by this point, so this write leaves a
			// fixed limit unchanged.
			m_maxLength = ll;
			if (!fixed_Renamed && m_maxLengthFixed)
			{
				//SCH0003
				throw new XMLSchemaException(XMLSchemaException.SCH0003);
			}
			m_maxLengthFixed = fixed_Renamed;
			m_facetset = true;
		}

		/// <summary>
		/// Without regex support, the lists are stored as given and no pattern is converted. With
		/// regex support, each pattern is converted into m_repPattern, and only the converted ones,
		/// with their annotations, go into the new lists. A pattern that fails is skipped, and only
		/// the first failure is kept for rethrowing.
		/// </summary>
		internal override void setPatternFacet(System.Collections.ArrayList facetValue, System.Collections.ArrayList annotation)
		{
			XMLSchemaException pe = null;
			
			if (!m_regexSupport)
			{
				// simple
				m_pattern = facetValue;
				m_patternAnnotation = annotation;
			}
			else
			{
				int len = facetValue.Count;
				if (len != 0)
				{
                    // A new converted list is started for each non-empty call, so patterns from
                    // earlier calls are replaced rather than appended.
                    m_repPattern = new System.Collections.ArrayList(10); // 10 as default parameter
				}        
				System.Collections.ArrayList pat = new System.Collections.ArrayList(10);
				System.Collections.ArrayList ann = new System.Collections.ArrayList(10);
				for (int i = 0; i < len; i++)
				{
					try
					{
						System.String p = (System.String) facetValue[i];
						// Conversion runs before the two Add calls, so a pattern that throws adds
						// nothing to pat or ann and the three lists stay index-aligned.
						m_repPattern.Add(Pelvitia.XML.XBRL.Xmlschema.Util.XSRegex.toJavaRegex(p));
                        pat.Add(p);
						// Annotations are read by position, so a non-null annotation list needs an
						// entry for every pattern.
						ann.Add(annotation == null ? null : annotation[i]);
					}
					catch (XMLSchemaException e)
					{
						if (pe == null)
						{
							pe = e;
						}
					}
				}
				m_pattern = pat;
				m_patternAnnotation = ann;
			}
			// The flag and the surviving patterns are stored before the first conversion error is
			// rethrown. A call with ['a+', bad, 'b+'] therefore keeps 'a+' and 'b+' and still
			// throws for the bad one.
			m_facetset = true;
			
			if (pe != null)
			{
				throw pe;
			}
		}
		
		internal override void setPatternFacet(System.Collections.ArrayList facetValue)
		{
			setPatternFacet(facetValue, null);
		}

		/// <summary>
		/// The annotation list is stored only when parsing the enumeration succeeds, because any
		/// exception from the one-argument overload skips this assignment.
		/// </summary>
		internal override void setEnumerationFacet(System.Collections.ArrayList facetValue, System.Collections.ArrayList annotation)
		{
			setEnumerationFacet(facetValue);
			m_enumerationAnnotation = annotation;
		}
		
		/// <summary>
		/// A null list is treated as empty, which checktype_setenum ignores. The stored enumeration
		/// therefore survives, while the facet collection is still marked for rebuild.
		/// </summary>
		internal override void setEnumerationFacet(System.Collections.ArrayList facetValue)
		{
			
			if (facetValue == null)
			{
				facetValue = new System.Collections.ArrayList(10);
			}
			
			checktype_setenum(facetValue);
			
			m_facetset = true;
		}

		/// <summary>
		/// Passes the QName's qualified-name text through toString and wraps the result in an
		/// XSCEnumeration typed as string.
		/// </summary>
		internal override BaseTypeDependValue evaluateString(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName str)
		{
			XSCEnumeration enu = new XSCEnumeration();
			enu.setValue(toString(str.QualifiedName));
			enu.setValueType(VALUETYPE_STRING);
			return enu;
		}
		
		
		internal override void setWhiteSpaceFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setWhiteSpaceFacet(facetValue, fixed_Renamed);
			m_whiteSpaceAnnotation = annotation;
		}
		
		/// <summary>
		/// Accepts only null or 'collapse', ignoring surrounding whitespace, so 'preserve' throws
		/// SCH0002. The value itself is never stored: only the fixed flag changes, and a fixed flag
		/// cannot be cleared (SCH0003).
		/// </summary>
		internal override void setWhiteSpaceFacet(System.String facetValue, bool fixed_Renamed)
		{
			if (facetValue != null && (!facetValue.Trim().Equals("collapse")))
			{
				throw new XMLSchemaException(XMLSchemaException.SCH0002);
			}
			if (m_whiteSpaceFixed && !fixed_Renamed)
			{
				throw new XMLSchemaException(XMLSchemaException.SCH0003);
			}
			m_whiteSpaceFixed = fixed_Renamed;
			m_facetset = true;
		}

		/// <summary>
		/// Checks the item count against the length facets, and the whole array against the
		/// enumeration, before converting any item. It then canonicalizes each string through the
		/// item type and returns one QName per item instead of a joined string.
		/// </summary>
		public override Pelvitia.XML.XBRL.Xmlschema.Util.XSQName[] toCanonicalRepresentation(System.String[] str, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap nspm)
		{
			int len = str.Length;
			checkValidationValue(len);
			if (!isInEnumeration(str))
			{ 
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				// A type without a name reports the anonymous placeholder in its error message;
				// every check in this class does the same.
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			for (int i = 0; i < len; i++)
			{
				Pelvitia.XML.XBRL.Xmlschema.Util.XSQName temp = m_itemTypeDefinition.toCanonicalRepresentation(str[i], nspm);
				list.Add(temp);
			}
			Pelvitia.XML.XBRL.Xmlschema.Util.XSQName[] result = new Pelvitia.XML.XBRL.Xmlschema.Util.XSQName[list.Count];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = (Pelvitia.XML.XBRL.Xmlschema.Util.XSQName) list[i];
			}
			return result;
		}
		
		/// <summary>
		/// Uses the same check order as the string overload, then joins each item's canonical form
		/// with single spaces. The break before the separator prevents a trailing space, so two
		/// items give 'first second'. An empty array that passes the checks yields an empty string.
		/// </summary>
		public override System.String toCanonicalRepresentation(bool[] b)
		{
			int len = b.Length;
			checkValidationValue(len);
			if (!isInEnumeration(b))
			{ 
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			for (int i = 0; i < len; )
			{
				System.String temp = m_itemTypeDefinition.toCanonicalRepresentation(b[i]);
				buf.Append(temp);
				i++;
				if (i == len)
				{
					break;
				}
				buf.Append(" ");
			}
			return buf.ToString();
		}
		
		/// <summary>
		/// Float version of the boolean overload: it checks length and enumeration, then
		/// space-joins the canonical item forms.
		/// </summary>
		public override System.String toCanonicalRepresentation(float[] f)
		{
			int len = f.Length;
			checkValidationValue(len);
			if (!isInEnumeration(f))
			{
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			for (int i = 0; i < len; )
			{
				System.String temp = m_itemTypeDefinition.toCanonicalRepresentation(f[i]);
				buf.Append(temp);
				i++;
				if (i == len)
				{
					break;
				}
				buf.Append(" ");
			}
			return buf.ToString();
		}
		
		/// <summary>
		/// Double version of the same check-then-join sequence; each item is canonicalized by the
		/// item type's double overload.
		/// </summary>
		public override System.String toCanonicalRepresentation(double[] d)
		{
			int len = d.Length;
			checkValidationValue(len);
			if (!isInEnumeration(d))
			{
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			for (int i = 0; i < len; )
			{
				System.String temp = m_itemTypeDefinition.toCanonicalRepresentation(d[i]);
				buf.Append(temp);
				i++;
				if (i == len)
				{
					break;
				}
				buf.Append(" ");
			}
			return buf.ToString();
		}
		
		/// <summary>
		/// Int version. The array parameter is named i, so the loop counter is j; the joining logic
		/// is unchanged.
		/// </summary>
		public override System.String toCanonicalRepresentation(int[] i)
		{
			int len = i.Length;
			checkValidationValue(len);
			if (!isInEnumeration(i))
			{
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			for (int j = 0; j < len; )
			{
				System.String temp = m_itemTypeDefinition.toCanonicalRepresentation(i[j]);
				buf.Append(temp);
				j++;
				if (j == len)
				{
					break;
				}
				buf.Append(" ");
			}
			return buf.ToString();
		}
		
		/// <summary>
		/// Date-time version. Enumeration membership here uses compareTo, so two instants that
		/// compare as equal count as the same item.
		/// </summary>
		public override System.String toCanonicalRepresentation(Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime[] t)
		{
			int len = t.Length;
			checkValidationValue(len);
			if (!isInEnumeration(t))
			{
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			for (int i = 0; i < len; )
			{
				System.String temp = m_itemTypeDefinition.toCanonicalRepresentation(t[i]);
				buf.Append(temp);
				i++;
				if (i == len)
				{
					break;
				}
				buf.Append(" ");
			}
			return buf.ToString();
		}
		
		/// <summary>
		/// Binary version, in which each sbyte[] is one item. The loop tests i + 1 instead of
		/// incrementing early, which has the same effect of leaving no trailing separator.
		/// </summary>
		public override System.String toCanonicalRepresentation(sbyte[][] b)
		{
			int len = b.Length;
			checkValidationValue(len);
			if (!isInEnumeration(b))
			{
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			for (int i = 0; i < len; i++)
			{
				System.String temp = m_itemTypeDefinition.toCanonicalRepresentation(b[i]);
				buf.Append(temp);
				if ((i + 1) == len)
				{
					break;
				}
				buf.Append(" ");
			}
			return buf.ToString();
		}

		/// <summary>
		/// Decimal version of the check-then-join sequence.
		/// </summary>
		public override System.String toCanonicalRepresentation(decimal[] d)
		{
			int len = d.Length;
			checkValidationValue(len);
			if (!isInEnumeration(d))
			{
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			for (int i = 0; i < len; )
			{
				System.String temp = m_itemTypeDefinition.toCanonicalRepresentation(d[i]);
				buf.Append(temp);
				i++;
				if (i == len)
				{
					break;
				}
				buf.Append(" ");
			}
			return buf.ToString();
		}
		
		/// <summary>
		/// Long version of the check-then-join sequence.
		/// </summary>
		public override System.String toCanonicalRepresentation(long[] l)
		{
			int len = l.Length;
			checkValidationValue(len);
			if (!isInEnumeration(l))
			{
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			for (int i = 0; i < len; )
			{
				System.String temp = m_itemTypeDefinition.toCanonicalRepresentation(l[i]);
				buf.Append(temp);
				i++;
				if (i == len)
				{
					break;
				}
				buf.Append(" ");
			}
			return buf.ToString();
		}
		
		/// <summary>
		/// Duration version. Enumeration membership relies on the duration type's Equals.
		/// </summary>
		public override System.String toCanonicalRepresentation(Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration[] d)
		{
			int len = d.Length;
			checkValidationValue(len);
			if (!isInEnumeration(d))
			{
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			for (int i = 0; i < len; )
			{
				System.String temp = m_itemTypeDefinition.toCanonicalRepresentation(d[i]);
				buf.Append(temp);
				i++;
				if (i == len)
				{
					break;
				}
				buf.Append(" ");
			}
			return buf.ToString();
		}

		/// <summary>
		/// Counterpart for union item types. After the length and enumeration checks, each element
		/// is dispatched on its runtime type. Strings go straight to the item type's QName
		/// canonicalization; other values are canonicalized to a string and wrapped with
		/// XSQName.valueOf. An element of a type not listed here adds nothing, so the result can be
		/// shorter than the input.
		/// </summary>
		internal virtual Pelvitia.XML.XBRL.Xmlschema.Util.XSQName[] toCanonicalRepresentation(System.Object[] obj, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap nspm)
		{
			int len = obj.Length;
			checkValidationValue(len);
			if (!isInEnumeration(obj))
			{
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			for (int i = 0; i < len; i++)
			{
				// The type tests follow the order of the boxed values that toObjectListNoValid can
				// produce.
				if (obj[i] is System.String)
				{
					al.Add(m_itemTypeDefinition.toCanonicalRepresentation((System.String) obj[i], nspm));
				}
				else if (obj[i] is System.Single)
				{
					al.Add(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(m_itemTypeDefinition.toCanonicalRepresentation((System.Single) obj[i]), nspm));
				}
				else if (obj[i] is System.Double)
				{
					al.Add(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(m_itemTypeDefinition.toCanonicalRepresentation((System.Double) obj[i]), nspm));
				}
				else if (obj[i] is System.Boolean)
				{
					al.Add(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(m_itemTypeDefinition.toCanonicalRepresentation((System.Boolean) obj[i]), nspm));
				}
				else if (obj[i] is System.Int32)
				{
					al.Add(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(m_itemTypeDefinition.toCanonicalRepresentation((System.Int32) obj[i]), nspm));
				}
				else if (obj[i] is System.Int64)
				{
					al.Add(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(m_itemTypeDefinition.toCanonicalRepresentation((System.Int64) obj[i]), nspm));
				}
				else if (obj[i] is System.Decimal)
				{
					al.Add(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(m_itemTypeDefinition.toCanonicalRepresentation((System.Decimal) obj[i]), nspm));
				}
				else if (obj[i] is Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime)
				{
					al.Add(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(m_itemTypeDefinition.toCanonicalRepresentation((Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime) obj[i]), nspm));
				}
				else if (obj[i] is Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration)
				{
					al.Add(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(m_itemTypeDefinition.toCanonicalRepresentation((Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration) obj[i]), nspm));
				}
				else if (obj[i] is sbyte[]) {
					al.Add(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(m_itemTypeDefinition.toCanonicalRepresentation((sbyte[]) obj[i]), nspm));
				}
			}
			Pelvitia.XML.XBRL.Xmlschema.Util.XSQName[] result = new Pelvitia.XML.XBRL.Xmlschema.Util.XSQName[al.Count];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = (Pelvitia.XML.XBRL.Xmlschema.Util.XSQName) al[i];
			}
			return result;
		}

		/// <summary>
		/// Validation sequence shared by every typed list parser: collapse whitespace, check
		/// patterns against the whole collapsed string, split and convert the items, then check the
		/// item count and enumeration. Patterns therefore see the full list text, while the length
		/// facets count items. With maxLength 2, a value that yields three items throws SCH0019
		/// naming maxLength.
		/// </summary>
		public override System.String[] toStringList(System.String str)
		{
			System.String strAfterWhiteSpaceFacet = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace);
			if (m_regexSupport)
			{
				checkValidationString(strAfterWhiteSpaceFacet);
			}
			System.String[] strings = toStringListNoValid(strAfterWhiteSpaceFacet);
			checkValidationValue(strings.Length);
			if (!isInEnumeration(strings))
			{ 
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			return strings;
		}
		
		/// <summary>
		/// Creates a tokenizer over the already-collapsed text, sizes the result from its token
		/// count, and converts each token through the item type's toString. No facet of this list
		/// is checked here, so callers must apply those checks themselves.
		/// </summary>
		private System.String[] toStringListNoValid(System.String str)
		{
			Pelvitia.XML.XBRL.Support.Tokenizer tokenizer = new Pelvitia.XML.XBRL.Support.Tokenizer(str);
			int itemNumber = tokenizer.Count;
			System.String[] result = new System.String[itemNumber];
			for (int i = 0; i < itemNumber; i++)
			{
				result[i] = m_itemTypeDefinition.toString(tokenizer.NextToken());
			}
			return result;
		}

		/// <summary>
		/// Boolean form of the validating sequence.
		/// </summary>
		public override bool[] toBooleanList(System.String str)
		{
			System.String strAfterWhiteSpaceFacet = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace);
			if (m_regexSupport)
			{
				checkValidationString(strAfterWhiteSpaceFacet);
			}
			bool[] strings = toBooleanListNoValid(strAfterWhiteSpaceFacet);
			checkValidationValue(strings.Length);
			if (!isInEnumeration(strings))
			{ 
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			return strings;
		}
		
		/// <summary>
		/// Converts each token with the item type's toBoolean; an exception from that conversion
		/// propagates unchanged.
		/// </summary>
		private bool[] toBooleanListNoValid(System.String str)
		{
			Pelvitia.XML.XBRL.Support.Tokenizer tokenizer = new Pelvitia.XML.XBRL.Support.Tokenizer(str);
			int itemNumber = tokenizer.Count;
			bool[] result = new bool[itemNumber];
			for (int i = 0; i < itemNumber; i++)
			{
				result[i] = m_itemTypeDefinition.toBoolean(tokenizer.NextToken());
			}
			return result;
		}

		/// <summary>
		/// Float form of the validating sequence.
		/// </summary>
		public override float[] toFloatList(System.String str)
		{
			System.String strAfterWhiteSpaceFacet = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace);
			if (m_regexSupport)
			{
				checkValidationString(strAfterWhiteSpaceFacet);
			}
			float[] strings = toFloatListNoValid(strAfterWhiteSpaceFacet);
			checkValidationValue(strings.Length);
			if (!isInEnumeration(strings))
			{ 
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			return strings;
		}
		
		/// <summary>
		/// Converts each token with the item type's toFloat; no length, pattern or enumeration
		/// check is made.
		/// </summary>
		private float[] toFloatListNoValid(System.String str)
		{
			Pelvitia.XML.XBRL.Support.Tokenizer tokenizer = new Pelvitia.XML.XBRL.Support.Tokenizer(str);
			int itemNumber = tokenizer.Count;
			float[] result = new float[itemNumber];
			for (int i = 0; i < itemNumber; i++)
			{
				result[i] = m_itemTypeDefinition.toFloat(tokenizer.NextToken());
			}
			return result;
		}
		
		/// <summary>
		/// Double form of the validating sequence.
		/// </summary>
		public override double[] toDoubleList(System.String str)
		{
			System.String strAfterWhiteSpaceFacet = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace);
			if (m_regexSupport)
			{
				checkValidationString(strAfterWhiteSpaceFacet);
			}
			double[] strings = toDoubleListNoValid(strAfterWhiteSpaceFacet);
			checkValidationValue(strings.Length);
			if (!isInEnumeration(strings))
			{ 
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			return strings;
		}
		
		private double[] toDoubleListNoValid(System.String str)
		{
			Pelvitia.XML.XBRL.Support.Tokenizer tokenizer = new Pelvitia.XML.XBRL.Support.Tokenizer(str);
			int itemNumber = tokenizer.Count;
			double[] result = new double[itemNumber];
			for (int i = 0; i < itemNumber; i++)
			{
				result[i] = m_itemTypeDefinition.toDouble(tokenizer.NextToken());
			}
			return result;
		}
		
		/// <summary>
		/// Int form of the validating sequence.
		/// </summary>
		public override int[] toIntList(System.String str)
		{
			System.String strAfterWhiteSpaceFacet = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace);
			if (m_regexSupport)
			{
				checkValidationString(strAfterWhiteSpaceFacet);
			}
			int[] strings = toIntListNoValid(strAfterWhiteSpaceFacet);
			checkValidationValue(strings.Length);
			if (!isInEnumeration(strings))
			{ 
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			return strings;
		}
		
		private int[] toIntListNoValid(System.String str)
		{
			Pelvitia.XML.XBRL.Support.Tokenizer tokenizer = new Pelvitia.XML.XBRL.Support.Tokenizer(str);
			int itemNumber = tokenizer.Count;
			int[] result = new int[itemNumber];
			for (int i = 0; i < itemNumber; i++)
			{
				result[i] = m_itemTypeDefinition.toInt(tokenizer.NextToken());
			}
			return result;
		}
		
		/// <summary>
		/// Date-time form of the validating sequence.
		/// </summary>
		public override Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime[] toDateTimeList(System.String str)
		{
			System.String strAfterWhiteSpaceFacet = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace);
			if (m_regexSupport)
			{
				checkValidationString(strAfterWhiteSpaceFacet);
			}
			Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime[] strings = toDateTimeListNoValid(strAfterWhiteSpaceFacet);
			checkValidationValue(strings.Length);
			if (!isInEnumeration(strings))
			{ 
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			return strings;
		}
		
		private Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime[] toDateTimeListNoValid(System.String str)
		{
			Pelvitia.XML.XBRL.Support.Tokenizer tokenizer = new Pelvitia.XML.XBRL.Support.Tokenizer(str);
			int itemNumber = tokenizer.Count;
			Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime[] result = new Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime[itemNumber];
			for (int i = 0; i < itemNumber; i++)
			{
				result[i] = m_itemTypeDefinition.toDateTime(tokenizer.NextToken());
			}
			return result;
		}
		
		/// <summary>
		/// Duration form of the validating sequence.
		/// </summary>
		public override Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration[] toTimeDurationList(System.String str)
		{
			System.String strAfterWhiteSpaceFacet = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace);
			if (m_regexSupport)
			{
				checkValidationString(strAfterWhiteSpaceFacet);
			}
			Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration[] strings = toTimeDurationListNoValid(strAfterWhiteSpaceFacet);
			checkValidationValue(strings.Length);
			if (!isInEnumeration(strings))
			{ 
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			return strings;
		}
		
		private Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration[] toTimeDurationListNoValid(System.String str)
		{
			Pelvitia.XML.XBRL.Support.Tokenizer tokenizer = new Pelvitia.XML.XBRL.Support.Tokenizer(str);
			int itemNumber = tokenizer.Count;
			Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration[] result = new Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration[itemNumber];
			for (int i = 0; i < itemNumber; i++)
			{
				result[i] = m_itemTypeDefinition.toTimeDuration(tokenizer.NextToken());
			}
			return result;
		}

		/// <summary>
		/// Binary form of the validating sequence, returning one byte array per item.
		/// </summary>
		public override sbyte[][] toBinaryList(System.String str)
		{
			System.String strAfterWhiteSpaceFacet = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace);
			if (m_regexSupport)
			{
				checkValidationString(strAfterWhiteSpaceFacet);
			}
			sbyte[][] strings = toBinaryListNoValid(strAfterWhiteSpaceFacet);
			checkValidationValue(strings.Length);
			if (!isInEnumeration(strings))
			{ 
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			return strings;
		}
		
		/// <summary>
		/// Each token becomes its own byte array through the item type's toBinary.
		/// </summary>
		private sbyte[][] toBinaryListNoValid(System.String str)
		{
			Pelvitia.XML.XBRL.Support.Tokenizer tokenizer = new Pelvitia.XML.XBRL.Support.Tokenizer(str);
			int itemNumber = tokenizer.Count;
			sbyte[][] result = new sbyte[itemNumber][];
			for (int i = 0; i < itemNumber; i++)
			{
				result[i] = m_itemTypeDefinition.toBinary(tokenizer.NextToken());
			}
			return result;
		}
		
		/// <summary>
		/// Decimal form of the validating sequence.
		/// </summary>
		public override decimal[] toDecimalList(System.String str)
		{
			System.String strAfterWhiteSpaceFacet = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace);
			if (m_regexSupport)
			{
				checkValidationString(strAfterWhiteSpaceFacet);
			}
			decimal[] strings = toDecimalListNoValid(strAfterWhiteSpaceFacet);
			checkValidationValue(strings.Length);
			if (!isInEnumeration(strings))
			{ 
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			return strings;
		}
		
		private decimal[] toDecimalListNoValid(System.String str)
		{
			Pelvitia.XML.XBRL.Support.Tokenizer tokenizer = new Pelvitia.XML.XBRL.Support.Tokenizer(str);
			int itemNumber = tokenizer.Count;
			decimal[] result = new decimal[itemNumber];
			for (int i = 0; i < itemNumber; i++)
			{
				result[i] = m_itemTypeDefinition.toDecimal(tokenizer.NextToken());
			}
			return result;
		}
		
		/// <summary>
		/// Long form of the validating sequence.
		/// </summary>
		public override long[] toLongList(System.String str)
		{
			System.String strAfterWhiteSpaceFacet = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace);
			if (m_regexSupport)
			{
				checkValidationString(strAfterWhiteSpaceFacet);
			}
			long[] strings = toLongListNoValid(strAfterWhiteSpaceFacet);
			checkValidationValue(strings.Length);
			if (!isInEnumeration(strings))
			{ 
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			return strings;
		}
		
		private long[] toLongListNoValid(System.String str)
		{
			Pelvitia.XML.XBRL.Support.Tokenizer tokenizer = new Pelvitia.XML.XBRL.Support.Tokenizer(str);
			int itemNumber = tokenizer.Count;
			long[] result = new long[itemNumber];
			for (int i = 0; i < itemNumber; i++)
			{
				result[i] = m_itemTypeDefinition.toLong(tokenizer.NextToken());
			}
			return result;
		}

		/// <summary>
		/// Union-item form of the validating sequence. It returns boxed values whose runtime types
		/// depend on which member type parsed each item.
		/// </summary>
		public virtual System.Object[] toObjectList(System.String str)
		{
			System.String strAfterWhiteSpaceFacet = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace);
			if (m_regexSupport)
			{
				checkValidationString(strAfterWhiteSpaceFacet);
			}
			System.Object[] strings = toObjectListNoValid(strAfterWhiteSpaceFacet);
			checkValidationValue(strings.Length);
			if (!isInEnumeration(strings))
			{ 
				System.String[] strs = new System.String[]{getName(), "enumeration"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			return strings;
		}
		
		/// <summary>
		/// Requires the item type to be a union, because it is cast to
		/// XSCUnionSimpleTypeDefinition. Each token is tried against the member types in
		/// declaration order, and the first conversion that does not throw wins.
		/// </summary>
		private System.Object[] toObjectListNoValid(System.String str)
		{
			Pelvitia.XML.XBRL.Support.Tokenizer tokenizer = new Pelvitia.XML.XBRL.Support.Tokenizer(str);
			int itemNumber = tokenizer.Count;
			System.Object[] result = new System.Object[itemNumber];
			// An empty member array skips the inner loop, which leaves that result slot null.
			XSCSimpleTypeDefinition[] unionTypeDefs = ((XSCUnionSimpleTypeDefinition) m_itemTypeDefinition).getMemberTypeDefinitions();
			int unionTypeDefsLength = unionTypeDefs.Length;
			for (int i = 0; i < itemNumber; i++)
			{
				str = tokenizer.NextToken();
				for (int j = 0; j < unionTypeDefsLength; j++)
				{
					bool complete = false;
					// The member's enumeration type selects which conversion is tried. Most
					// conversions run through the union definition itself, while date-time parsing
					// goes to the member.
					switch (unionTypeDefs[j].getEnumerationType())
					{
						
						case VALUETYPE_STRING: 
							try
							{
								result[i] = ((XSCUnionSimpleTypeDefinition) m_itemTypeDefinition).toString(str);
								complete = true;
							}
							catch (XMLSchemaException e)
							{
							}
							break;
						
						case VALUETYPE_FLOAT: 
							try
							{
								result[i] = ((XSCUnionSimpleTypeDefinition) m_itemTypeDefinition).toFloat(str);
								complete = true;
							}
							catch (XMLSchemaException e)
							{
							}
							break;
						
						case VALUETYPE_DOUBLE: 
							try
							{
								result[i] = ((XSCUnionSimpleTypeDefinition) m_itemTypeDefinition).toDouble(str);
								complete = true;
							}
							catch (XMLSchemaException e)
							{
							}
							break;
						
						case VALUETYPE_INT: 
							try
							{
								result[i] = ((XSCUnionSimpleTypeDefinition) m_itemTypeDefinition).toInt(str);
								complete = true;
							}
							catch (XMLSchemaException e)
							{
							}
							break;
						
						case VALUETYPE_TIMEINSTANT: 
							try
							{
								// A successful conversion sets complete, and the check after the
								// switch stops trying further members.
								result[i] = unionTypeDefs[j].toDateTime(str);
								complete = true;
							}
							catch (XMLSchemaException e)
							{
							}
							break;
						
						case VALUETYPE_TIMEDURATION: 
							try
							{
								result[i] = ((XSCUnionSimpleTypeDefinition) m_itemTypeDefinition).toTimeDuration(str);
								complete = true;
							}
							catch (XMLSchemaException e)
							{
							}
							break;
						
						case VALUETYPE_BINARY: 
							try
							{
								result[i] = ((XSCUnionSimpleTypeDefinition) m_itemTypeDefinition).toBinary(str);
								complete = true;
							}
							catch (XMLSchemaException e)
							{
							}
							break;
						
						case VALUETYPE_DECIMAL: 
							try
							{
								result[i] = ((XSCUnionSimpleTypeDefinition) m_itemTypeDefinition).toDecimal(str);
								complete = true;
							}
							catch (XMLSchemaException e)
							{
							}
							break;
						
						case VALUETYPE_LONG: 
							try
							{
								result[i] = ((XSCUnionSimpleTypeDefinition) m_itemTypeDefinition).toLong(str);
								complete = true;
							}
							catch (XMLSchemaException e)
							{
							}
							break;
						
						case VALUETYPE_BOOLEAN: 
							try
							{
								result[i] = ((XSCUnionSimpleTypeDefinition) m_itemTypeDefinition).toBoolean(str);
								complete = true;
							}
							catch (XMLSchemaException e)
							{
							}
							break;
						
					}
					if (complete)
					{
						break;
					}
					// SCH0015, naming the item type, is thrown only when the last member also
					// fails. With two members, a token that fails the first but converts with the
					// second is stored from the second; one that fails both throws.
					if (j == (unionTypeDefsLength - 1))
					{
						System.String[] strs = new System.String[]{m_itemTypeDefinition.getName()};
						if (strs[0] == null)
						{
							strs[0] = ANONYMOUS_TYPE_NAME;
						}
						throw new XMLSchemaException(XMLSchemaException.SCH0015, strs);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Follows one of two paths. Without patterns, it parses items without the pattern check
		/// and returns the canonical, space-joined form. With patterns, it runs full validation and
		/// returns the collapsed input text unchanged. Union item types are handled first, and an
		/// item enumeration type outside the listed codes throws INTERNAL.
		/// </summary>
		public override Pelvitia.XML.XBRL.Xmlschema.Util.XSQName validateSimpleTypeXMLRepresentation(System.String str, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap nspm)
		{
            if (m_itemTypeDefinition.getVariety() == VARIETY_UNION) // Support only for XBRL.
            {
                // toCanonicalRepresentation still applies the length and enumeration checks, so
                // taking the unvalidated parse here skips only the pattern step, which has nothing
                // to check.
                if (m_pattern == null)
                {
                    return flatten(toCanonicalRepresentation(toObjectListNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace)), nspm), nspm);
                }
                // The parsed values are discarded; the call matters only for the exceptions it may
                // throw.
                toObjectList(str);
                return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
            }
			
			if (m_pattern == null)
			{
				// The item type's enumeration type picks the typed parser. Its result goes to the
				// matching toCanonicalRepresentation overload, which performs the length and
				// enumeration checks.
				int ivalue = m_itemTypeDefinition.getEnumerationType();
				switch (ivalue)
				{
					
					case VALUETYPE_STRING: 
						// String items give one QName per item, so flatten rejoins them with
						// single spaces into a single QName.
						return flatten(toCanonicalRepresentation(toStringListNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace)), nspm), nspm);
					
					case VALUETYPE_FLOAT: 
						// Other atomic types get one joined canonical string from the typed
						// overload, which is then wrapped as a QName.
						return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(toCanonicalRepresentation(toFloatListNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace))), nspm);
					
					case VALUETYPE_DOUBLE: 
						return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(toCanonicalRepresentation(toDoubleListNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace))), nspm);
					
					case VALUETYPE_INT: 
						return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(toCanonicalRepresentation(toIntListNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace))), nspm);
					
					case VALUETYPE_TIMEINSTANT: 
						return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(toCanonicalRepresentation(toDateTimeListNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace))), nspm);
					
					case VALUETYPE_BINARY: 
						return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(toCanonicalRepresentation(toBinaryListNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace))), nspm);
					
					case VALUETYPE_TIMEDURATION: 
						return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(toCanonicalRepresentation(toTimeDurationListNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace))), nspm);
					
					case VALUETYPE_DECIMAL: 
						return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(toCanonicalRepresentation(toDecimalListNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace))), nspm);
					
					case VALUETYPE_LONG: 
						return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(toCanonicalRepresentation(toLongListNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace))), nspm);
					
					case VALUETYPE_BOOLEAN:
						return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(toCanonicalRepresentation(toBooleanListNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace))), nspm);
					
					default: 
						throw new XMLSchemaException(XMLSchemaException.INTERNAL);
					
				}
			}
			// With patterns present, the typed list method validates everything, including
			// patterns, and its result is dropped. The returned QName is built from the collapsed
			// lexical text, not from the canonical form.
			switch (m_itemTypeDefinition.getEnumerationType())
			{
				
				case VALUETYPE_STRING: 
					toStringList(str);
					// Each case repeats this step: whitespace is reapplied to the original
					// argument so that the returned text matches what was validated.
					return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
				
				case VALUETYPE_FLOAT: 
					toFloatList(str);
					return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
				
				case VALUETYPE_DOUBLE: 
					toDoubleList(str);
					return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
				
				case VALUETYPE_INT: 
					toIntList(str);
					return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
				
				case VALUETYPE_TIMEINSTANT: 
					toDateTimeList(str);
					return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
				
				case VALUETYPE_BINARY: 
					toBinaryList(str);
					return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
				
				case VALUETYPE_TIMEDURATION: 
					toTimeDurationList(str);
					return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
				
				case VALUETYPE_DECIMAL: 
					toDecimalList(str);
					return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
				
				case VALUETYPE_LONG: 
					toLongList(str);
					return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
				
				case VALUETYPE_BOOLEAN:
					toBooleanList(str);
					return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
				
				default: 
					throw new XMLSchemaException(XMLSchemaException.INTERNAL);
				
			}
		}

		public override int getOrdered()
		{
			return ORDERED_FALSE;
		}
		
		/// <summary>
		/// The type is bounded when an exact length is set or when both minLength and maxLength are
		/// set; minLength 1 alone leaves it unbounded.
		/// </summary>
		public override bool isBounded()
		{
			if ((m_length != - 1) || (m_minLength != - 1 && m_maxLength != - 1))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Uses the same test as isBounded, so the cardinality is finite exactly when the type is
		/// bounded.
		/// </summary>
		public override int getCardinality()
		{
			if ((m_length != - 1) || (m_minLength != - 1 && m_maxLength != - 1))
			{
				return CARDINALITY_FINITE;
			}
			return CARDINALITY_COUNTABLY_INFINITE;
		}
		
		public override bool isNumeric()
		{
			return false;
		}
		
		
		
		/// <summary>
		/// Accepts any value when no enumeration is set. Otherwise it looks for an enumerated list
		/// with the same item count whose items all match in order. A match is reported only at the
		/// last index, so an enumerated empty list never matches. With enumeration values 'a b' and
		/// 'c', it accepts ['c'] and ['a','b'] but not ['b','a']. The cast requires the enumeration
		/// to have been built for string items.
		/// </summary>
		protected internal virtual bool isInEnumeration(System.String[] str)
		{
			if (m_enumeration == null)
			{
				return true;
			}
			System.String[][] enu = (System.String[][]) m_enumeration;
			for (int i = enu.Length, j = 0; j < i; j++)
			{
				int len = enu[j].Length;
				if (str.Length == len)
				{
					for (int k = 0; k < len; k++)
					{
						// not check encoding scheme
						if (!str[k].Equals(enu[j][k]) )
						{
							break;
						}
						if (k == len - 1)
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Same matching rule, comparing boolean items by value; the stored enumeration must be
		/// bool[][].
		/// </summary>
		protected internal virtual bool isInEnumeration(bool[] b)
		{
			if (m_enumeration == null)
			{
				return true;
			}
			bool[][] enu = (bool[][]) m_enumeration;
			for (int i = enu.Length, j = 0; j < i; j++)
			{
				int len = enu[j].Length;
				if (b.Length == len)
				{
					for (int k = 0; k < len; k++)
					{
						if (b[k] != enu[j][k])
						{
							break;
						}
						if (k == len - 1)
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Float items are compared with !=, so under the language's rules a NaN item never
		/// matches, even a stored NaN.
		/// </summary>
		protected internal virtual bool isInEnumeration(float[] f)
		{
			if (m_enumeration == null)
			{
				return true;
			}
			float[][] enu = (float[][]) m_enumeration;
			for (int i = enu.Length, j = 0; j < i; j++)
			{
				int len = enu[j].Length;
				if (f.Length == len)
				{
					for (int k = 0; k < len; k++)
					{
						if (f[k] != enu[j][k])
						{
							break;
						}
						if (k == len - 1)
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		
		protected internal virtual bool isInEnumeration(double[] d)
		{
			if (m_enumeration == null)
			{
				return true;
			}
			double[][] enu = (double[][]) m_enumeration;
			for (int i = enu.Length, j = 0; j < i; j++)
			{
				int len = enu[j].Length;
				if (d.Length == len)
				{
					for (int k = 0; k < len; k++)
					{
						if (d[k] != enu[j][k])
						{
							break;
						}
						if (k == len - 1)
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		
		protected internal virtual bool isInEnumeration(int[] ivalue)
		{
			if (m_enumeration == null)
			{
				return true;
			}
			int[][] enu = (int[][]) m_enumeration;
			for (int i = enu.Length, j = 0; j < i; j++)
			{
				int len = enu[j].Length;
				if (ivalue.Length == len)
				{
					for (int k = 0; k < len; k++)
					{
						if (ivalue[k] != enu[j][k])
						{
							break;
						}
						if (k == len - 1)
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Date-time items match when compareTo returns zero. An OrderRelationException for an
		/// incomparable pair is swallowed and treated as a mismatch for that entry.
		/// </summary>
		protected internal virtual bool isInEnumeration(Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime[] t)
		{
			if (m_enumeration == null)
			{
				return true;
			}
			Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime[][] enu = (Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime[][]) m_enumeration;
			for (int i = enu.Length, j = 0; j < i; j++)
			{
				int len = enu[j].Length;
				if (t.Length == len)
				{
					for (int k = 0; k < len; k++)
					{
						try
						{
							if (t[k].compareTo(enu[j][k]) == 0)
							{
								if (k == len - 1)
								{
									return true;
								}
								// continue moves to the next item after a match; every other
								// outcome reaches the break below and abandons this entry.
								continue;
							}
						}
						catch (OrderRelationException oe)
						{
						}
						break;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Binary items must match in byte length and in every byte. isBreak carries a byte
		/// mismatch out of the inner loop so that the whole entry is abandoned, not just the
		/// current item.
		/// </summary>
		protected internal virtual bool isInEnumeration(sbyte[][] b)
		{
			if (m_enumeration == null)
			{
				return true;
			}
			sbyte[][][] enu = (sbyte[][][]) m_enumeration;
			for (int i = enu.Length, j = 0; j < i; j++)
			{
				int len = enu[j].Length;
				if (b.Length == len)
				{
					// Reset for each candidate entry, so a mismatch found in one entry does not
					// affect the next.
					bool isBreak = false;
					for (int k = 0; k < len; k++)
					{
						int x = b[k].Length;
						int y = enu[j][k].Length;
						if (x != y)
						{
							break;
						}
						for (int z = 0; z < x; z++)
						{
							if (b[k][z] == enu[j][k][z])
							{
								if (k == (len - 1) && z == (x - 1))
								{
									return true;
								}
							}
							else
							{
								isBreak = true;
								break;
							}
						}
						if (isBreak)
						{
							break;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Uses decimal.Equals, which compares numeric value, so 1.0 and 1.00 are treated as equal.
		/// </summary>
		protected internal virtual bool isInEnumeration(decimal[] d)
		{
			if (m_enumeration == null)
			{
				return true;
			}
			decimal[][] enu = (decimal[][]) m_enumeration;
			for (int i = enu.Length, j = 0; j < i; j++)
			{
				int len = enu[j].Length;
				if (d.Length == len)
				{
					for (int k = 0; k < len; k++)
					{
						if (!decimal.Equals(d[k], enu[j][k]))
						{
							break;
						}
						if (k == len - 1)
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		
		protected internal virtual bool isInEnumeration(long[] l)
		{
			if (m_enumeration == null)
			{
				return true;
			}
			long[][] enu = (long[][]) m_enumeration;
			for (int i = enu.Length, j = 0; j < i; j++)
			{
				int len = enu[j].Length;
				if (l.Length == len)
				{
					for (int k = 0; k < len; k++)
					{
						if (l[k] != enu[j][k])
						{
							break;
						}
						if (k == len - 1)
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Durations are compared with their own Equals override.
		/// </summary>
		protected internal virtual bool isInEnumeration(Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration[] d)
		{
			if (m_enumeration == null)
			{
				return true;
			}
			Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration[][] enu = (Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration[][]) m_enumeration;
			for (int i = enu.Length, j = 0; j < i; j++)
			{
				int len = enu[j].Length;
				if (d.Length == len)
				{
					for (int k = 0; k < len; k++)
					{
						if (!d[k].Equals(enu[j][k]))
						{
							break;
						}
						if (k == len - 1)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Matches mixed-type items for union item types. Each pair must share a runtime type and
		/// be equal, and a type mismatch ends the entry. isEqual holds the result for the last
		/// compared pair, so it is true after the loop only when every item matched. Unlike the
		/// typed date-time overload, an incomparable date-time pair throws SCH0012 instead of
		/// counting as a mismatch.
		/// </summary>
		protected internal virtual bool isInEnumeration(System.Object[] obj)
		{
			if (m_enumeration == null)
			{
				return true;
			}
			int objLength = obj.Length;
			System.Object[][] enu = (System.Object[][]) m_enumeration;
			for (int i = enu.Length, j = 0; j < i; j++)
			{
				bool isEqual = false;
				if (objLength == enu[j].Length)
				{
					for (int k = 0; k < objLength; k++)
					{
						// Reset for each item, so a break always leaves isEqual false for this
						// entry.
						isEqual = false;
						if (obj[k] is System.String && enu[j][k] is System.String)
						{
							if (!((System.String) obj[k]).Equals((System.String) enu[j][k]))
							{
								break;
							}
							isEqual = true;
						}
						else if (obj[k] is System.Single && enu[j][k] is System.Single)
						{
							// Single.CompareTo treats two NaN values as equal, so here, unlike in
							// the float[] overload, a stored NaN item can match.
							if (((System.Single) obj[k]).CompareTo((System.Single) enu[j][k]) != 0)
							{
								break;
							}
							isEqual = true;
						}
						else if (obj[k] is System.Double && enu[j][k] is System.Double)
						{
							if (((System.Double) obj[k]).CompareTo((System.Double) enu[j][k]) != 0)
							{
								break;
							}
							isEqual = true;
						}
						else if (obj[k] is System.Decimal && enu[j][k] is System.Decimal)
						{
							if (!decimal.Equals((System.Decimal) obj[k], (System.Decimal) enu[j][k]))
							{
								break;
							}
							isEqual = true;
						}
						else if (obj[k] is System.Int32 && enu[j][k] is System.Int32)
						{
							if (((System.Int32) obj[k]).CompareTo((System.Int32) enu[j][k]) != 0)
							{
								break;
							}
							isEqual = true;
						}
						else if (obj[k] is System.Int64 && enu[j][k] is System.Int64)
						{
							if (((System.Int64) obj[k]).CompareTo((System.Int64) enu[j][k]) != 0)
							{
								break;
							}
							isEqual = true;
						}
						else if (obj[k] is Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime && enu[j][k] is Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime)
						{
							try
							{
								if (((Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime) obj[k]).compareTo((Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime) enu[j][k]) == 0)
								{
									isEqual = true;
									continue;
								}
							}
							catch (OrderRelationException e)
							{
								throw new XMLSchemaException(XMLSchemaException.SCH0012);
							}
							break;
						}
						else if (obj[k] is Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration && enu[j][k] is Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration)
						{
							if (!((Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration) obj[k]).Equals((Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration) enu[j][k]))
							{
								break;
							}
							isEqual = true;
						}
						else if (obj[k] is sbyte[] && enu[j][k] is sbyte[])
						{
							// Byte arrays must match in length. isEqual is set only when the last
							// byte matches, so an earlier differing byte leaves it false and the
							// following break ends the entry.
							int binaryLength = ((sbyte[]) obj[k]).Length;
							if (binaryLength != ((sbyte[]) enu[j][k]).Length)
							{
								break;
							}
							for (int l = 0; l < binaryLength; l++)
							{
								if (((sbyte[]) obj[k])[l] != ((sbyte[]) enu[j][k])[l])
								{
									break;
								}
								if (l == (binaryLength - 1))
								{
									isEqual = true;
								}
							}
							if (!isEqual)
							{
								break;
							}
						}
						else if (obj[k] is System.Boolean && enu[j][k] is System.Boolean)
						{
							if (!((System.Boolean) obj[k]).Equals((System.Boolean) enu[j][k]))
							{
								break;
							}
							isEqual = true;
						}
						else
						{
							break;
						}
					}
					if (isEqual)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The base primitive type of a list is reported as string, whatever the item type.
		/// </summary>
		public override int getBasePrimitiveType()
		{
			return VALUETYPE_STRING;
		}

		/// <summary>
		/// Creates the restricted type as a copy of this one through the one-argument constructor,
		/// so its schema root is null, and links it back as its base type. Facets set on the copy
		/// later are checked against the copied values; a copied minLength of 2 rejects a new
		/// minLength of 1.
		/// </summary>
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCListSimpleTypeDefinition ls = new XSCListSimpleTypeDefinition(namespaceNameList);
			ls.Clone(this);
			ls.m_basetype = this;
			ls.m_derivedByUser = true;
			return ls;
		}
		
		/// <summary>
		/// Copies field references, not contents. The derived type therefore shares pattern lists,
		/// annotation lists and the enumeration array with this one until a setter assigns new
		/// ones. m_facetlist and m_facetset are not copied, so the copy's first getFacets call
		/// builds a fresh collection.
		/// </summary>
		internal virtual void Clone(XSCListSimpleTypeDefinition sc)
		{
			this.m_itemTypeDefinition = sc.m_itemTypeDefinition;

			this.m_length = sc.m_length;
			this.m_minLength = sc.m_minLength;
			this.m_maxLength = sc.m_maxLength;

			this.m_pattern = sc.m_pattern;
			this.m_repPattern = sc.m_repPattern;
			this.m_enumeration = sc.m_enumeration;

			this.m_lengthFixed = sc.m_lengthFixed;
			this.m_minLengthFixed = sc.m_minLengthFixed;
			this.m_maxLengthFixed = sc.m_maxLengthFixed;
			this.m_whiteSpaceFixed = sc.m_whiteSpaceFixed;

			this.m_lengthAnnotation = sc.m_lengthAnnotation;
			this.m_minLengthAnnotation = sc.m_minLengthAnnotation;
			this.m_maxLengthAnnotation = sc.m_maxLengthAnnotation;
			this.m_patternAnnotation = sc.m_patternAnnotation;
			this.m_enumerationAnnotation = sc.m_enumerationAnnotation;
			this.m_whiteSpaceAnnotation = sc.m_whiteSpaceAnnotation;
			this.m_enumeration_type = sc.m_enumeration_type;
			this.m_enumType_union = sc.m_enumType_union;
			
			base.Clone(sc);
		}
		
		internal virtual void Clone(XSCSimpleTypeDefinition sc)
		{
		}
		
		
		/// <summary>
		/// Checks an item count against length, then minLength, then maxLength, and throws SCH0019
		/// with the type name and facet name on the first failure. With minLength 2 and maxLength
		/// 4, counts 2 to 4 pass, while 5 fails on maxLength.
		/// </summary>
		private void  checkValidationValue(int len)
		{
			if (this.m_length != - 1 && (len != this.m_length))
			{ 
				System.String[] strs = new System.String[]{getName(), "length"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			
			if (this.m_minLength != - 1 && len < this.m_minLength)
			{ 
				System.String[] strs = new System.String[]{getName(), "minLength"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
			
			if (this.m_maxLength != - 1 && len > this.m_maxLength)
			{ 
				System.String[] strs = new System.String[]{getName(), "maxLength"};
				if (strs[0] == null)
				{
					strs[0] = ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(XMLSchemaException.SCH0019, strs);
			}
		}

		/// <summary>
		/// When the base type is also a list with patterns, the base patterns are checked first by
		/// recursion. A value must therefore satisfy every pattern level down the derivation chain
		/// before this type's converted patterns are applied.
		/// </summary>
		private void  checkValidationString(System.String str)
		{
			if (!m_regexSupport)
			{
				return ;
			}
			// Only the immediate base type is inspected here; deeper levels are reached through
			// the recursive call.
			XSCSimpleTypeDefinition pointType = getBaseTypeDefinition();
			if (pointType is XSCListSimpleTypeDefinition && ((XSCListSimpleTypeDefinition) pointType).m_pattern != null)
			{
				((XSCListSimpleTypeDefinition) pointType).checkValidationString(str);
			}
			validationPattern(str, m_repPattern);
		}
		
		/// <summary>
		/// Parses each enumeration string with the full validating list parser. Values must
		/// therefore satisfy the current patterns, the length facets and any enumeration already
		/// stored, such as one copied from a base type. An empty list returns before the item type
		/// is read.
		/// </summary>
		internal virtual void  checktype_setenum(System.Collections.ArrayList facetValue)
		{
			int len = facetValue.Count;
			if (len <= 0)
			{
				return ;
			}
			int variety = m_itemTypeDefinition.getVariety();
			
			if (variety == VARIETY_UNION)
			{
				// The new array replaces m_enumeration only after every value has parsed, so each
				// value is still checked against the previous enumeration.
				System.Object[][] enutemps = new System.Object[len][];
				m_enumType_union = new int[len][];
				
				for (int i = 0; i < len; i++)
				{
					// toObjectList validates the value, including membership in the enumeration
					// still stored at this point. Type codes are then taken from each item's
					// runtime type; an unlisted type keeps the default code 0.
					enutemps[i] = toObjectList((System.String) facetValue[i]);
					int objlen = enutemps[i].Length;
					m_enumType_union[i] = new int[objlen];
					
					for (int j = 0; j < objlen; j++)
					{
						if (enutemps[i][j] is System.String)
						{
							m_enumType_union[i][j] = VALUETYPE_STRING;
						}
						else if (enutemps[i][j] is System.Single)
						{
							m_enumType_union[i][j] = VALUETYPE_FLOAT;
						}
						else if (enutemps[i][j] is System.Double)
						{
							m_enumType_union[i][j] = VALUETYPE_DOUBLE;
						}
						else if (enutemps[i][j] is System.Int32)
						{
							m_enumType_union[i][j] = VALUETYPE_INT;
						}
						else if (enutemps[i][j] is Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime)
						{
							m_enumType_union[i][j] = VALUETYPE_TIMEINSTANT;
						}
						else if (enutemps[i][j] is Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration)
						{
							m_enumType_union[i][j] = VALUETYPE_TIMEDURATION;
						}
						else if (enutemps[i][j] is sbyte[])
						{
							m_enumType_union[i][j] = VALUETYPE_BINARY;
						}
						else if (enutemps[i][j] is System.Decimal)
						{
							m_enumType_union[i][j] = VALUETYPE_DECIMAL;
						}
						else if (enutemps[i][j] is System.Int64)
						{
							m_enumType_union[i][j] = VALUETYPE_LONG;
						}
						else if (enutemps[i][j] is System.Boolean)
						{
							m_enumType_union[i][j] = VALUETYPE_BOOLEAN;
						}
					}          
				}
				m_enumeration = enutemps;
				return ;
			}
			
			if (variety == VARIETY_ATOMIC)
			{		
			// For an atomic item type, its enumeration type selects the array element type and the
			// matching parser, and a code outside the cases throws INTERNAL. Item varieties other
			// than atomic or union store nothing.
			m_enumeration_type = m_itemTypeDefinition.getEnumerationType();
			switch (m_enumeration_type)
			{
				
				case VALUETYPE_STRING: 
					System.String[][] enutemps = new System.String[len][];
					for (int i = 0; i < len; i++)
					{
						// Each enumeration string is parsed as a full list, so 'a b' becomes one
						// two-item permitted value.
						enutemps[i] = toStringList((System.String) facetValue[i]);
					}
					m_enumeration = enutemps;
					break;
				
				case VALUETYPE_FLOAT: 
					float[][] enutempf = new float[len][];
					for (int i = 0; i < len; i++)
					{
						enutempf[i] = toFloatList((System.String) facetValue[i]);
					}
					m_enumeration = enutempf;
					break;
				
				case VALUETYPE_DOUBLE: 
					double[][] enutempd = new double[len][];
					for (int i = 0; i < len; i++)
					{
						enutempd[i] = toDoubleList((System.String) facetValue[i]);
					}
					m_enumeration = enutempd;
					break;
				
				case VALUETYPE_INT: 
					int[][] enutempi = new int[len][];
					for (int i = 0; i < len; i++)
					{
						enutempi[i] = toIntList((System.String) facetValue[i]);
					}
					m_enumeration = enutempi;
					break;
				
				case VALUETYPE_TIMEINSTANT: 
					Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime[][] enutemptd = new Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime[len][];
					for (int i = 0; i < len; i++)
					{
						enutemptd[i] = toDateTimeList((System.String) facetValue[i]);
					}
					m_enumeration = enutemptd;
					break;
				
				case VALUETYPE_TIMEDURATION: 
					Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration[][] enutempt = new Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration[len][];
					for (int i = 0; i < len; i++)
					{
						enutempt[i] = toTimeDurationList((System.String) facetValue[i]);
					}
					m_enumeration = enutempt;
					break;
				
				case VALUETYPE_BINARY: 
					sbyte[][][] enutemph = new sbyte[len][][];
					for (int i = 0; i < len; i++)
					{
						enutemph[i] = toBinaryList((System.String) facetValue[i]);
					}
					m_enumeration = enutemph;
					break;
				
				case VALUETYPE_DECIMAL: 
					decimal[][] enutempdb = new decimal[len][];
					for (int i = 0; i < len; i++)
					{
						enutempdb[i] = toDecimalList((System.String) facetValue[i]);
					}
					m_enumeration = enutempdb;
					break;
				
				case VALUETYPE_LONG: 
					long[][] enutempln = new long[len][];
					for (int i = 0; i < len; i++)
					{
						enutempln[i] = toLongList((System.String) facetValue[i]);
					}
					m_enumeration = enutempln;
					break;
				
				case VALUETYPE_BOOLEAN: 
					bool[][] enutempb = new bool[len][];
					for (int i = 0; i < len; i++)
					{
						enutempb[i] = toBooleanList((System.String) facetValue[i]);
					}
					m_enumeration = enutempb;
					break;
				
				default: 
					throw new XMLSchemaException(XMLSchemaException.INTERNAL);

			}
			}
		}

        /// <summary>
        /// Joins the qualified names with single spaces, with no trailing separator, and parses the
        /// result as one QName using the same prefix map; ['a:x', 'b'] becomes 'a:x b'.
        /// </summary>
        private Pelvitia.XML.XBRL.Xmlschema.Util.XSQName flatten(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName[] qnames, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap nspm)
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            for (int i = 0; i < qnames.Length; i++)
            {
                buf.Append(qnames[i].QualifiedName);
                if (i != qnames.Length - 1)
                {
                    buf.Append(" ");
                }
            }
            return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(buf.ToString(), nspm);
        }
    }
}
