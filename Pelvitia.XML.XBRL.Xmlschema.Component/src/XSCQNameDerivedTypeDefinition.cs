/*
 * Models user types restricted from xsd:QName, adding length, minLength, maxLength, pattern and
 * enumeration facets to the base QName behavior. Each facet setter checks the new value against
 * the facets already stored, then sets m_facetset, which makes getFacets rebuild its collection on
 * the next call. toCanonicalRepresentation validates a value in a fixed order. First come the
 * patterns of this type and of every QName-derived ancestor, on the raw text. Then the base class
 * checks QName syntax and resolves the namespace. Finally the length facets are checked on the
 * qualified name, followed by the enumeration. Length facets use -1 for unset, a value the
 * nonNegativeInteger parser never returns because it rejects a leading minus.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	using System;
	using XSRegex          = Pelvitia.XML.XBRL.Xmlschema.Util.XSRegex;
	using XSQName          = Pelvitia.XML.XBRL.Xmlschema.Util.XSQName;
	using FiXmlStringType  = Pelvitia.XML.XBRL.Xmlschema.Util.FiXmlStringType;
	using XMLSchemaException = Pelvitia.XML.XBRL.Xmlschema.Util.XMLSchemaException;
	using NamespacePrefixMap = Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap;
	
	/// <summary> Defines SchemaComponent for QName type kind.
	/// 
	/// </summary>
	internal class XSCQNameDerivedTypeDefinition:XSCQNameTypeDefinition
	{
		// facet
		
		protected internal bool m_facetset;
		
		/// <summary>
		/// -1 means the facet is not set (see InitBlock); each length facet keeps its value,
		/// whether it is fixed, and its annotation.
		/// </summary>
		protected internal int m_length;
		protected internal bool m_lengthFixed;
		protected internal XSCAnnotation m_lengthAnnotation;
		
		protected internal int m_minLength;
		protected internal bool m_minLengthFixed;
		protected internal XSCAnnotation m_minLengthAnnotation;
		
		protected internal int m_maxLength;
		protected internal bool m_maxLengthFixed;
		protected internal XSCAnnotation m_maxLengthAnnotation;
		
		/// <summary>
		/// m_pattern holds the patterns as written and m_repPattern holds their converted forms for
		/// matching; m_patternAnnotation is kept index-aligned with m_pattern.
		/// </summary>
		protected internal System.Collections.ArrayList m_pattern;
		protected internal System.Collections.ArrayList m_patternAnnotation;
		protected internal System.Collections.ArrayList m_repPattern;
		/// <summary>
		/// Enumeration values are resolved QNames, compared with Equals in isInEnumeration.
		/// </summary>
		protected internal XSQName[] m_enumeration;
		protected internal System.Collections.ArrayList m_enumerationAnnotation;
		
		private void  InitBlock()
		{
			this.m_length    = -1;
			this.m_minLength = -1;
			this.m_maxLength = -1;
		}
		
		internal XSCQNameDerivedTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames):base(namespaceNames)
        {
            InitBlock();
            m_basetype = namespaceNameList.qnameTypeInstance;
            m_primitiveTypeDefinition = namespaceNameList.qnameTypeInstance;
            m_root = root;
        }
        public XSCQNameDerivedTypeDefinition(NamespaceNameList namespaceNames):this(null,namespaceNames)
        {
        }
		
		/// <seealso cref="XSCSimpleTypeDefinition.getFacets">
		/// </seealso>
		public override FacetCollection getFacets()
		{
			// The collection is rebuilt only when nothing is cached yet or a setter has changed a
			// facet since the last build. The base class's facets come first, and this type's set
			// facets are appended after them.
			if (this.m_facets == null || this.m_facetset)
			{
				m_facets = base.getFacets();
				if (this.m_length != -1)
				{
					XSCConstraintFacet lf = new XSCLength();
					((XSCLength) lf).setValue(this.m_length);
					((XSCLength) lf).setFixed(this.m_lengthFixed);
					((XSCLength) lf).setAnnotation(this.m_lengthAnnotation);
					m_facets.Add(lf);
				}
				if (this.m_minLength != - 1)
				{
					XSCConstraintFacet minLf = new XSCMinLength();
					((XSCMinLength) minLf).setValue(this.m_minLength);
					((XSCMinLength) minLf).setFixed(this.m_minLengthFixed);
					((XSCMinLength) minLf).setAnnotation(this.m_minLengthAnnotation);
					m_facets.Add(minLf);
				}
				if (this.m_maxLength != - 1)
				{
					XSCConstraintFacet max = new XSCMaxLength();
					((XSCMaxLength) max).setValue(this.m_maxLength);
					((XSCMaxLength) max).setFixed(this.m_maxLengthFixed);
					((XSCMaxLength) max).setAnnotation(this.m_maxLengthAnnotation);
					m_facets.Add(max);
				}
				if (this.m_pattern != null)
				{
					int patternlength = this.m_pattern.Count;
					for (int i = 0; i < patternlength; i++)
					{
						XSCConstraintFacet pt = new XSCPattern();
						((XSCPattern) pt).setValue((System.String) this.m_pattern[i]);
						((XSCPattern) pt).setAnnotation(m_patternAnnotation != null ? (XSCAnnotation) m_patternAnnotation[i] : null);
						m_facets.Add(pt);
					}
				}
				if (this.m_enumeration != null)
				{
					int enumLen = this.m_enumeration.Length;
					for (int i = 0; i < enumLen; i++)
					{
						// Each enumeration value becomes its own facet, with value type 12, as in
						// evaluateString.
						XSCConstraintFacet en = new XSCEnumeration();
						((XSCEnumeration) en).setValue(this.m_enumeration[i]);
						((XSCEnumeration) en).setValueType(12);
						((XSCEnumeration) en).setAnnotation(m_enumerationAnnotation != null ? (XSCAnnotation) m_enumerationAnnotation[i] : null);
						m_facets.Add(en);
					}
				}
				this.m_facetset = false;
			}
			return m_facets;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.setLengthFacet(string, bool, XSCAnnotation)">
		/// </seealso>
		internal override void setLengthFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			// The annotation is stored only if setLengthFacet did not throw.
			setLengthFacet(facetValue, fixed_Renamed);
			m_lengthAnnotation = annotation;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.setLengthFacet(string, bool)">
		/// </seealso>
		internal override void setLengthFacet(System.String facetValue, bool fixed_Renamed)
		{
			int new_length;
			try
			{
				// Parsed as a nonNegativeInteger; negative, malformed or larger-than-int text
				// fails and is rethrown as 6172.
				new_length = namespaceNameList.nonNegativeIntegerTypeInstance.toInt(facetValue);
			}
			catch (XMLSchemaException)
			{
				System.String[] args;
				args = new System.String[]{"length", "nonNegativeInteger"}; throw new XMLSchemaException(6172, args);
			}
			// A fixed length cannot change (6034), length cannot sit beside minLength or maxLength
			// (6058), and it cannot be set again to a different value (6059). Setting the same
			// value twice is allowed.
			if (this.m_lengthFixed && new_length != m_length)
			{
				System.String[] args;
				args = new System.String[]{"length"}; throw new XMLSchemaException(6034, args);
			}
			else if (this.m_minLength != - 1 || this.m_maxLength != - 1)
			{
				throw new XMLSchemaException(6058);
			}
			else if (this.m_length != - 1 && this.m_length != new_length)
			{
				throw new XMLSchemaException(6059);
			}
			this.m_length = new_length;
			// Restating a fixed facet as not fixed raises 5970.
			if (!fixed_Renamed && this.m_lengthFixed)
			{
				throw new XMLSchemaException(5970);
			}
			this.m_lengthFixed = fixed_Renamed;
			this.m_facetset = true;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.setMinLengthFacet(string, bool, XSCAnnotation)">
		/// </seealso>
		internal override void setMinLengthFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setMinLengthFacet(facetValue, fixed_Renamed);
			m_minLengthAnnotation = annotation;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.setMinLengthFacet(string, bool)">
		/// </seealso>
		internal override void setMinLengthFacet(System.String facetValue, bool fixed_Renamed)
		{
			int new_minLength;
			try
			{
				new_minLength = namespaceNameList.nonNegativeIntegerTypeInstance.toInt(facetValue);
			}
			catch (XMLSchemaException)
			{
				System.String[] args;
				args = new System.String[]{"minLength", "nonNegativeInteger"}; throw new XMLSchemaException(6172, args);
			}
			// A fixed minLength keeps its value (6034), minLength cannot be combined with length
			// (6058), and it must not exceed a set maxLength (6081). It can only rise from an
			// earlier minLength: 3 after 5 raises 6082, while 7 after 5 is accepted.
			if (this.m_minLengthFixed && new_minLength != m_minLength)
			{
				System.String[] args;
				args = new System.String[]{"minLength"}; throw new XMLSchemaException(6034, args);
			}
			else if (this.m_length != - 1)
			{
				throw new XMLSchemaException(6058);
			}
			else if (this.m_maxLength != - 1 && new_minLength > this.m_maxLength)
			{
				throw new XMLSchemaException(6081);
			}
			else if (this.m_minLength != - 1 && this.m_minLength > new_minLength)
			{
				throw new XMLSchemaException(6082);
			}
			this.m_minLength = new_minLength;
			if (!fixed_Renamed && this.m_minLengthFixed)
			{
				throw new XMLSchemaException(5970);
			}
			this.m_minLengthFixed = fixed_Renamed;
			this.m_facetset = true;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.setMaxLengthFacet(string, bool, XSCAnnotation)">
		/// </seealso>
		internal override void setMaxLengthFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setMaxLengthFacet(facetValue, fixed_Renamed);
			m_maxLengthAnnotation = annotation;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.setMaxLengthFacet(string, bool)">
		/// </seealso>
		internal override void setMaxLengthFacet(System.String facetValue, bool fixed_Renamed)
		{
			int new_maxLength;
			try
			{
				new_maxLength = namespaceNameList.nonNegativeIntegerTypeInstance.toInt(facetValue);
			}
			catch (XMLSchemaException)
			{
				System.String[] args;
				args = new System.String[]{"maxLength", "nonNegativeInteger"}; throw new XMLSchemaException(6172, args);
			}
			// maxLength mirrors minLength: a fixed value stays (6034), length excludes it (6058),
			// and it must not fall below minLength (6081). It can only shrink from an earlier
			// maxLength: 12 after 10 raises 6061, while 8 is accepted.
			if (this.m_maxLengthFixed && new_maxLength != m_maxLength)
			{
				System.String[] args;
				args = new System.String[]{"maxLength"}; throw new XMLSchemaException(6034, args);
			}
			else if (this.m_length != - 1)
			{
				throw new XMLSchemaException(6058);
			}
			else if (this.m_minLength != - 1 && new_maxLength < this.m_minLength)
			{
				throw new XMLSchemaException(6081);
			}
			else if (this.m_maxLength != - 1 && new_maxLength > this.m_maxLength)
			{
				throw new XMLSchemaException(6061);
			}
			this.m_maxLength = new_maxLength;
			if (!fixed_Renamed && this.m_maxLengthFixed)
			{
				throw new XMLSchemaException(5970);
			}
			this.m_maxLengthFixed = fixed_Renamed;
			this.m_facetset = true;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.setPatternFacet(System.Collections.ArrayList, System.Collections.ArrayList)">
		/// </seealso>
		internal override void setPatternFacet(System.Collections.ArrayList facetValue, System.Collections.ArrayList annotation)
		{
			XMLSchemaException excepFirst = null;

			// Without regex support the patterns are stored as given and never converted.
			if (!XSCSimpleTypeDefinition.m_regexSupport)
			{
				m_pattern = facetValue;
				m_patternAnnotation = annotation;
			}
			else
			{
				int patternNum = facetValue.Count;
				// m_repPattern is replaced only when at least one pattern is given.
				if (patternNum != 0)
				{
					m_repPattern = new System.Collections.ArrayList(10);
				}
				System.Collections.ArrayList pat = new System.Collections.ArrayList(10);
				System.Collections.ArrayList pat_ann = new System.Collections.ArrayList(10);
				for (int i = 0; i < patternNum; i++)
				{
					// Each pattern is converted with XSRegex.toJavaRegex. A pattern that fails is
					// left out of all three lists while the rest are kept, and the first failure
					// is rethrown after the lists are stored.
					try
					{
						System.String value_Renamed = (System.String) facetValue[i];
                        String s = XSRegex.toJavaRegex(value_Renamed);
                        m_repPattern.Add(s);

						pat.Add(value_Renamed);
						pat_ann.Add(annotation != null ? annotation[i] : null);
					}
					catch (XMLSchemaException ex)
					{
						if (excepFirst == null) 
						{
							excepFirst = ex;
						}
					}
				}
				this.m_pattern = pat;
				this.m_patternAnnotation = pat_ann;				
			}
			
			// m_facetset is set even when a conversion failed, so getFacets reflects the patterns
			// that were kept.
			this.m_facetset = true; 
			if(excepFirst != null) 
			{
				throw excepFirst;
			}
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.setPatternFacet(System.Collections.ArrayList)">
		/// </seealso>
		internal override void setPatternFacet(System.Collections.ArrayList facetValue)
		{
			setPatternFacet(facetValue, null);
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.setEnumerationFacet(System.Collections.ArrayList, System.Collections.ArrayList)">
		/// </seealso>
		internal override void setEnumerationFacet(System.Collections.ArrayList facetValue, System.Collections.ArrayList annotation)
		{
			setEnumerationFacet(facetValue);
			m_enumerationAnnotation = annotation;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.setEnumerationFacet(System.Collections.ArrayList)">
		/// </seealso>
		internal override void setEnumerationFacet(System.Collections.ArrayList facetValue)
		{
			// A null or empty list leaves any earlier enumeration unchanged; otherwise every item
			// must be an XSQName, and the whole set replaces the old one.
			if (facetValue != null)
			{
				int enumCount = facetValue.Count;
				if (enumCount == 0)
				{
					return ;
				}
				
				XSQName[] eVal = new XSQName[enumCount];
				for (int i = 0; i < enumCount; i++)
				{
					eVal[i] = (XSQName) facetValue[i];
				}
				this.m_enumeration = eVal;
				this.m_facetset = true;
			}
		}
		
		/// <summary>
		/// Wraps a QName as an enumeration facet value, the same way the QName base type does.
		/// </summary>
		internal override BaseTypeDependValue evaluateString(XSQName str)
		{
			XSCEnumeration enumeration = new XSCEnumeration();
			enumeration.setValue(str);
			enumeration.setValueType(12);
			return enumeration;
		}

		/// <seealso cref="XSCSimpleTypeDefinition.toCanonicalRepresentation">
		/// </seealso>
		public override XSQName toCanonicalRepresentation(System.String str, NamespacePrefixMap nspm)
		{
			// Patterns are checked on the text before whitespace collapsing and namespace
			// resolution; the length and enumeration facets then apply to the resolved QName.
			checkValidationString(str);
			XSQName qname = base.toCanonicalRepresentation(str, nspm);
			checkValidationValue(qname);
			if (!isInEnumeration(qname))
			{
				System.String[] args;
				args = new System.String[]{getName()!=null?getName():ANONYMOUS_TYPE_NAME, "enumeration"}; throw new XMLSchemaException(6187, args);
			}
			return qname;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.getCardinality">
		/// </seealso>
		public override int getCardinality()
		{
			// minLength alone does not change the result; only length or maxLength gives 2.
			if (m_length != - 1 || m_maxLength != - 1)
			{
				return 2;
			}
			else
			{
				return 1;
			}
		}
		
		/// <summary>
		/// Counts code points, not UTF-16 units: a high surrogate (D800–DBFF) followed by a low
		/// surrogate (DC00–DFFF) counts once, so "a" followed by a surrogate pair gives 2 for 3
		/// units. A high surrogate with no low surrogate after it adds nothing, and a null string
		/// gives -1.
		/// </summary>
		private static int getLengthOfUTF16String(System.String str)
		{
			if (str != null)
			{
				int cntlen = 0;
				int confirm = 0;
				int maxlen = str.Length;
				while (cntlen < maxlen)
				{
					char temp = str[cntlen];
					if (0xD7FF < temp && temp < 0xDC00)
					{
						if ((++cntlen) < maxlen)
						{
							char nextchar = str[cntlen];
							if (0xDBFF < nextchar && nextchar < 0xE000)
							{
								cntlen ++;
								confirm ++;
							}
						}
					}
					else
					{
						cntlen ++;
						confirm ++;
					}
				}
				return confirm;
			}
			return - 1;
		}
		
		/// <summary>
		/// The length facets are measured on the QName's QualifiedName text, counted in code points
		/// by getLengthOfUTF16String; each failure raises 6187 naming the facet.
		/// </summary>
		private void  checkValidationValue(XSQName qname)
		{
            String str = qname.QualifiedName;

			//
			// check all facet constraint
			//
			int strow = getLengthOfUTF16String(str);
			
			if (m_length != -1 && strow != m_length)
			{
			    System.String[] args;
			    args = new System.String[]{getName()!=null?getName():ANONYMOUS_TYPE_NAME, "length"}; throw new XMLSchemaException(6187, args);
			}
			
			if (m_minLength != -1 && strow < m_minLength)
			{
			    System.String[] args;
			    args = new System.String[]{getName()!=null?getName():ANONYMOUS_TYPE_NAME, "minLength"}; throw new XMLSchemaException(6187, args);
			}
			
			
			if (m_maxLength != -1 && strow > m_maxLength)
			{
			    System.String[] args;
			    args = new System.String[]{getName()!=null?getName():ANONYMOUS_TYPE_NAME, "maxLength"}; throw new XMLSchemaException(6187, args);
            }
		}
		
		private bool isInEnumeration(XSQName qname)
		{
			// Without an enumeration facet, every value is accepted.
			if (m_enumeration == null)
			{
				return true;
			}
			
			// for each of the enumeration
			int len = m_enumeration.Length;
			for (int i = 0; i < len; i++)
			{
				if (qname.Equals(m_enumeration[i]))
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.checkValidationString(string)">
		/// </seealso>
		private void  checkValidationString(System.String str)
		{
			// Pattern checks run only when regex support is enabled.
			if (XSCSimpleTypeDefinition.m_regexSupport == false)
			{
				return ;
			}
			XSCSimpleTypeDefinition basetypeObject = getBaseTypeDefinition();
			// A QName-derived base type checks its own patterns first, recursively, so the
			// patterns of each such ancestor are applied before this type's.
			if (basetypeObject is XSCQNameDerivedTypeDefinition)
			{
				((XSCQNameDerivedTypeDefinition) basetypeObject).checkValidationString(str);
			}
			validationPattern(str, this.m_repPattern);
		}
	    
        /// <summary>
        /// Performs copy of the content of the parameter.
        /// </summary>
        /// <param name="sc">copy source</param>
        internal virtual void  Clone(XSCQNameTypeDefinition sc)
        {
            // Delegates to the QName base copy; no facet field of this class is assigned here.
            base.Clone(sc);
        }
	}
}
