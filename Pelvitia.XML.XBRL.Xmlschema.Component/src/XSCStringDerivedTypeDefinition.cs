/*
 * Holds the length, minLength, maxLength, pattern and enumeration facets for string-based simple
 * types, checks each facet declaration as it is set, and validates lexical values against the
 * stored facets. The setters parse and cross-check values, store them in fields where -1 means
 * "not set", and raise m_facetset so that getFacets rebuilds its cached list as the base facets
 * plus one facet object per stored value. toString validates in a fixed order: whitespace
 * normalization, then pattern checks down the base-type chain when regex support is on, then
 * length bounds counted in Unicode code points, then enumeration membership. Clone copies the
 * facet fields by reference, so a restricted type starts from its parent's facets.
 */
using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    using Pelvitia.XML.XBRL.Xmlschema.Util;
	
	/// <summary> String型(<code>string</code>)から派生した型です。
	/// <p>この型は、その目的上、単純型を実装する項目間で共有される機能を提供するのに使用しています。
	/// つまり、XMLSchemaプロセッサは、必ず <code>string</code>型または派生型の実体を作成します。
	/// </p>
	/// </summary>
	internal class XSCStringDerivedTypeDefinition:XSCStringTypeDefinition
	{
		/// <summary>「length」ファセットの値
		/// </summary>
		protected internal int m_length;
		/// <summary>「length」ファセットの固定性
		/// </summary>
		protected internal bool m_lengthFixed;

		/// <summary>「length」ファセットのアノテーション
		/// </summary>
		protected internal XSCAnnotation m_lengthAnnotation;

		/// <summary>「minLength」ファセットの値
		/// </summary>
		protected internal int m_minLength;
		
		/// <summary>「minLength」ファセットの固定性
		/// </summary>
		protected internal bool m_minLengthFixed;
		
		/// <summary>「minLength」ファセットのアノテーション
		/// </summary>
		protected internal XSCAnnotation m_minLengthAnnotation;
		
		/// <summary>「maxLength」ファセットの値
		/// </summary>
		protected internal int m_maxLength;
		
		/// <summary>「maxLength」ファセットの固定性
		/// </summary>
		protected internal bool m_maxLengthFixed;
		
		/// <summary>「maxLength」ファセットのアノテーション
		/// </summary>
		protected internal XSCAnnotation m_maxLengthAnnotation;
		
		/// <summary>「pattern」ファセットの値
		/// </summary>
		protected internal ArrayList m_pattern;
		
		/// <summary>「pattern」ファセットの値
		/// </summary>
		protected internal ArrayList m_repPattern;

		/// <summary>「pattern」ファセットのアノテーション
		/// </summary>
		protected internal ArrayList m_patternAnnotation;
		
		/// <summary>「enumeration」ファセットの値
		/// </summary>
		protected internal System.String[] m_enumeration;
		
		/// <summary>「enumeration」ファセットのアノテーション
		/// </summary>
		protected internal ArrayList m_enumerationAnnotation;
		
		/// <summary>ファセット管理
		/// </summary>
		protected internal FacetCollection m_facetlist;
		
		/// <summary>フィールドを初期化します。
		/// </summary>
		private void  InitBlock()
		{
			// -1 marks each length facet as unset, and every check tests for -1, so 0 is a real
			// bound; for example, length 0 admits only the empty string.
			m_length = - 1;
			m_minLength = - 1;
			m_maxLength = - 1;
		}
		
		// ********** Construction **********
		
		/// <summary>指定された属性を使用して <code>XSCStringDerivedTypeDefinition</code> クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="root">インスタンスが属するスキーマ。
		/// </param>
		/// <param name="namespaceNames">インスタンスの名前空間のリストです。
		/// </param>
		internal XSCStringDerivedTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames):base(namespaceNames)
		{
			// Must run before any facet setter, because the setters treat -1 as "no earlier
			// declaration".
			InitBlock();
			// Subclasses may overwrite these after this constructor returns.
			m_basetype = namespaceNames.stringTypeInstance;
			m_primitiveTypeDefinition = namespaceNames.stringTypeInstance;
			m_root = root;
		}
		
		/// <summary>指定された属性を使用して <code>XSCStringDerivedTypeDefinition</code> クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="namespaceNames">インスタンスの名前空間のリストです。
		/// </param>
		public XSCStringDerivedTypeDefinition(NamespaceNameList namespaceNames):this((XSCSchema) null, namespaceNames)
		{
		}
		
		// ********** Method **********
		
		/// <summary>facetの一覧を取得します。
		/// </summary>
		/// <returns> facetの一覧
		/// </returns>
		public override FacetCollection getFacets()
		{
            // The list is rebuilt only when nothing is cached or a setter has run since the last
            // build; otherwise the same collection object is returned on every call.
            if ((this.m_facetlist == null) || this.m_facetset)
            {
                this.m_facetlist = base.getFacets();
                
                XSCConstraintFacet facet;
                // A length facet object is emitted only when its value is not -1.
                if(m_length != -1)
                {
                    facet = new XSCLength();
                    ((XSCLength)facet).setValue(m_length);
                    ((XSCLength)facet).setFixed(m_lengthFixed);
                    ((XSCLength)facet).setAnnotation(m_lengthAnnotation);
                    m_facetlist.Add(facet);
                }
                if(m_minLength != -1)
                {
                    facet = new XSCMinLength();
                    ((XSCMinLength)facet).setValue(m_minLength);
                    ((XSCMinLength)facet).setFixed(m_minLengthFixed);
                    ((XSCMinLength)facet).setAnnotation(m_minLengthAnnotation);
                    m_facetlist.Add(facet);
                }
                if(m_maxLength != -1)
                {
                    facet = new XSCMaxLength();
                    ((XSCMaxLength)facet).setValue(m_maxLength);
                    ((XSCMaxLength)facet).setFixed(m_maxLengthFixed);
                    ((XSCMaxLength)facet).setAnnotation(m_maxLengthAnnotation);
                    m_facetlist.Add(facet);
                }
                // Creates one XSCPattern per stored string; annotation i belongs to pattern i, and
                // setPatternFacet keeps the two lists aligned by index.
                if (this.m_pattern != null)
                {
                    int length = this.m_pattern.Count;
                    for (int i = 0; i < length; i++)
                    {
                        facet = new XSCPattern();
                        ((XSCPattern) facet).setValue((System.String) this.m_pattern[i]);
                        ((XSCPattern) facet).setAnnotation(m_patternAnnotation == null ? null : (XSCAnnotation) m_patternAnnotation[i]);
                        this.m_facetlist.Add(facet);
                    }
                }
                // The enumeration strings are already whitespace-normalized and validated by
                // _evaluateString when they were set.
                if (this.m_enumeration != null)
                {
                    int iLength = this.m_enumeration.Length;
                    for (int i = 0; i < iLength; i++)
                    {
                        facet = new XSCEnumeration();
                        ((XSCEnumeration) facet).setValue(this.m_enumeration[i]);
                        ((XSCEnumeration) facet).setValueType(1);
                        ((XSCEnumeration) facet).setAnnotation(m_enumerationAnnotation == null ? null : (XSCAnnotation) m_enumerationAnnotation[i]);
                        this.m_facetlist.Add(facet);
                    }
                }
                // Clearing the flag makes later calls return the cache until another setter runs.
                this.m_facetset = false;
            }
			return m_facetlist;
		}
		
		/// <summary>「length」ファセットを定義します。
		/// </summary>
		/// <param name="facetValue">「length」ファセットに定義されている値
		/// </param>
		/// <param name="fixed_Renamed">値を固定するかどうか。
		/// </param>
		/// <param name="annotation">「length」ファセットのアノテーション
		/// </param>
		internal override void  setLengthFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
			
		{
			// The annotation is saved only if the two-argument setter does not throw.
			setLengthFacet(facetValue, fixed_Renamed);
			m_lengthAnnotation = annotation;
		}
		
		/// <summary>「length」ファセットを定義します。
		/// </summary>
		/// <param name="facetValue">「length」ファセットに定義されている値
		/// </param>
		/// <param name="fixed_Renamed">値を固定するかどうか。
		/// </param>
		internal override void  setLengthFacet(System.String facetValue, bool fixed_Renamed)
			
		{
			int length;
			
			try
			{
				// A value that fails to parse as nonNegativeInteger is reported as 6172, with the
				// facet name and the expected type as message arguments.
				length = this.namespaceNameList.nonNegativeIntegerTypeInstance.toInt(facetValue);
			}
			catch (XMLSchemaException)
			{
                System.String[] messages = new System.String[2];
                messages[0] = "length";
                messages[1] = "nonNegativeInteger";
				throw new XMLSchemaException(6172, messages);
			}
			// A fixed length may be redeclared only with the same value.
			if (this.m_lengthFixed && length != this.m_length)
			{
                System.String[] messages = new System.String[1];
                messages[0] = "length";
				throw new XMLSchemaException(6034, messages);
			}
			// length cannot be combined with minLength or maxLength, whichever is declared first.
			if (this.m_minLength != -1 || this.m_maxLength != -1)
			{
				throw new XMLSchemaException(6058);
			}
			// A second length must repeat the first: 5 then 5 is accepted, while 5 then 6 throws
			// 6059.
			if (this.m_length != -1 && this.m_length != length)
			{
				throw new XMLSchemaException(6059);
			}
			// The value is stored before the fixed check, so it stays updated even when the next
			// check throws 5970.
			this.m_length = length;
			// Once a length is fixed, a later declaration cannot make it not fixed.
			if (!fixed_Renamed && this.m_lengthFixed)
			{
				throw new XMLSchemaException(5970);
			}
			this.m_lengthFixed = fixed_Renamed;
			m_facetset = true;
		}
		
		/// <summary>「minLength」ファセットを定義します。
		/// </summary>
		/// <param name="facetValue">「minLength」ファセットに定義されている値
		/// </param>
		/// <param name="fixed_Renamed">値を固定するかどうか。
		/// </param>
		/// <param name="annotation">「minLength」ファセットのアノテーション
		/// </param>
		internal override void  setMinLengthFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
			
		{
			setMinLengthFacet(facetValue, fixed_Renamed);
			m_minLengthAnnotation = annotation;
		}
		
		/// <summary>「minLength」ファセットを定義します。
		/// </summary>
		/// <param name="facetValue">「minLength」ファセットに定義されている値
		/// </param>
		/// <param name="fixed_Renamed">値を固定するかどうか。
		/// </param>
		internal override void  setMinLengthFacet(System.String facetValue, bool fixed_Renamed)
			
		{
			int minLength;
			
			try
			{
				minLength = this.namespaceNameList.nonNegativeIntegerTypeInstance.toInt(facetValue);
			}
			catch (XMLSchemaException)
			{
                System.String[] messages = new System.String[2];
                messages[0] = "minLength";
                messages[1] = "nonNegativeInteger";
				throw new XMLSchemaException(6172, messages);
			}
			if (this.m_minLengthFixed && minLength != this.m_minLength)
			{
                System.String[] messages = new System.String[1];
                messages[0] = "minLength";
				throw new XMLSchemaException(6034, messages);
			}
			// minLength conflicts with an existing length facet.
			if (this.m_length != -1)
			{
				throw new XMLSchemaException(6058);
			}
			// For example, maxLength 3 followed by minLength 4 throws 6081.
			if (this.m_maxLength != -1 && minLength > this.m_maxLength)
			{
				throw new XMLSchemaException(6081);
			}
			// A redeclared minLength may only rise: with an existing value of 2, a new 1 throws
			// 6082 and a new 3 is accepted.
			if (this.m_minLength != -1 && this.m_minLength > minLength)
			{
				throw new XMLSchemaException(6082);
			}
			this.m_minLength = minLength;
			if (!fixed_Renamed && this.m_minLengthFixed)
			{
				throw new XMLSchemaException(5970);
			}
			this.m_minLengthFixed = fixed_Renamed;
			m_facetset = true;
		}
		
		/// <summary>「maxLength」ファセットを定義します。
		/// </summary>
		/// <param name="facetValue">「maxLength」ファセットに定義されている値
		/// </param>
		/// <param name="fixed_Renamed">値を固定するかどうか。
		/// </param>
		/// <param name="annotation">「maxLength」ファセットのアノテーション
		/// </param>
		internal override void  setMaxLengthFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
			
		{
			setMaxLengthFacet(facetValue, fixed_Renamed);
			m_maxLengthAnnotation = annotation;
		}
		
		/// <summary>「maxLength」ファセットを定義します。
		/// </summary>
		/// <param name="facetValue">「maxLength」ファセットに定義されている値
		/// </param>
		/// <param name="fixed_Renamed">値を固定するかどうか。
		/// </param>
		internal override void  setMaxLengthFacet(System.String facetValue, bool fixed_Renamed)
			
		{
			int maxLength;
			
			try
			{
				maxLength = this.namespaceNameList.nonNegativeIntegerTypeInstance.toInt(facetValue);
			}
			catch (XMLSchemaException)
			{
                System.String[] messages = new System.String[2];
                messages[0] = "maxLength";
                messages[1] = "nonNegativeInteger";
				throw new XMLSchemaException(6172, messages);
			}
			if (this.m_maxLengthFixed && maxLength != this.m_maxLength)
			{
                System.String[] messages = new System.String[1];
                messages[0] = "maxLength";
				throw new XMLSchemaException(6034, messages);
			}
			if (this.m_length != -1)
			{
				throw new XMLSchemaException(6058);
			}
			// For example, minLength 4 followed by maxLength 3 throws 6081.
			if (this.m_minLength != -1 && this.m_minLength > maxLength)
			{
				throw new XMLSchemaException(6081);
			}
			// A redeclared maxLength may only fall: with an existing value of 10, a new 12 throws
			// 6061 and a new 8 is accepted.
			if (this.m_maxLength != -1 && maxLength > this.m_maxLength)
			{
				throw new XMLSchemaException(6061);
			}
			this.m_maxLength = maxLength;
			if (!fixed_Renamed && this.m_maxLengthFixed)
			{
				throw new XMLSchemaException(5970);
			}
			this.m_maxLengthFixed = fixed_Renamed;
			m_facetset = true;
		}
		
		/// <summary>「pattern」ファセットを定義します。
		/// </summary>
		/// <param name="facetValue">「pattern」ファセットに定義されている値
		/// </param>
		/// <param name="annotation">「pattern」ファセットのアノテーション
		/// </param>
		internal override void  setPatternFacet(ArrayList facetValue, ArrayList annotation)
			
		{
			// Only the first regex conversion error is kept and rethrown; the remaining patterns
			// are still processed.
			XMLSchemaException re = null;
			
			// Without regex support the strings and annotations are stored as given, and
			// m_repPattern is left untouched.
			if (XSCSimpleTypeDefinition.m_regexSupport == false)
			{
				this.m_pattern = facetValue;
				this.m_patternAnnotation = annotation;
			}
			else
			{
				// In this branch facetValue must not be null.
				int valueLen = facetValue.Count;
				if (valueLen != 0)
				{
					// The compiled list is replaced only when at least one pattern is supplied; an
					// empty list keeps the previously compiled patterns.
					this.m_repPattern = new ArrayList(10);
				}
				ArrayList stringList = new ArrayList(10);
				ArrayList anotationList = new ArrayList(10);
				
				for (int i = 0; i < valueLen; i++)
				{
					try
					{
						System.String str = (System.String) facetValue[i];
                        // Conversion runs first. If it throws, neither the string nor its
                        // annotation is added, so the three lists hold only accepted patterns at
                        // matching indexes.
                        this.m_repPattern.Add(XSRegex.toJavaRegex(str));
						stringList.Add(str);
						// A null annotation list gives each pattern a null annotation.
						anotationList.Add(annotation == null ? null : annotation[i]);
					}
					catch (XMLSchemaException e)
					{
						if (re == null)
						{
							re = e;
						}
					}
				}
				
				// Rejected patterns are left out of m_pattern.
				this.m_pattern = stringList;
				this.m_patternAnnotation = anotationList;
			}
			m_facetset = true;
			// The error is thrown only after the accepted patterns are stored and m_facetset is
			// raised.
			if (re != null)
			{
				throw re;
			}
		}
		
		/// <summary>「pattern」ファセットを定義します。
		/// </summary>
		/// <param name="facetValue">「pattern」ファセットに定義されている値
		/// </param>
		internal override void  setPatternFacet(ArrayList facetValue)
			
		{
			setPatternFacet(facetValue, null);
		}
		
		/// <summary>「enumeration」ファセットを定義します。
		/// </summary>
		/// <param name="facetValue">「enumeration」ファセットに定義されている値
		/// </param>
		/// <param name="annotation">「enumeration」ファセットのアノテーション
		/// </param>
		internal override void  setEnumerationFacet(ArrayList facetValue, ArrayList annotation)
			
		{
			// The annotations are stored even when facetValue is null or empty. They are not
			// stored if a value fails validation.
			setEnumerationFacet(facetValue);
			m_enumerationAnnotation = annotation;
		}
		
		/// <summary>「enumeration」ファセットを定義します。
		/// </summary>
		/// <param name="facetValue">「enumeration」ファセットに定義されている値
		/// </param>
		internal override void  setEnumerationFacet(ArrayList facetValue)
		{
			// A null or empty list leaves any earlier enumeration in place.
			if (facetValue == null)
			{
				return ;
			}
			int valueLen = facetValue.Count;
			if (valueLen == 0)
			{
				return ;
			}
			System.String[] enumeration = new System.String[valueLen];
			for (int i = 0; i < valueLen; i++)
			{
                // Each entry must be an XSQName. It is normalized and validated through toString
                // against the facets already set, including any earlier enumeration. A failing
                // entry throws before m_enumeration is replaced.
                enumeration[i] = this._evaluateString((XSQName)facetValue[i]);
			}
			this.m_enumeration = enumeration;
			m_facetset = true;
		}
		
		/// <summary>修飾名の文字列をこの型の値として評価します。
		/// </summary>
		/// <param name="qname">評価する値です。
		/// </param>
		/// <returns> この型の値として評価された文字列です。
		/// </returns>
		private System.String _evaluateString(XSQName qname)
		{
			// The qualified-name text is used as the lexical value.
			return toString(qname.QualifiedName);
		}
		
		/// <summary>
		/// Returns the normalized string wrapped in an XSCEnumeration.
		/// XSCAttributeDeclaration.getValueConstraintValue catches this method's exception and
		/// falls back to the raw qualified name.
		/// </summary>
		internal override BaseTypeDependValue evaluateString(XSQName str)
		{
			XSCEnumeration enumeration = new XSCEnumeration();
			enumeration.setValue(_evaluateString(str));
			enumeration.setValueType(1);
			return enumeration;
		}
		
		/// <summary>「whiteSpace」ファセットを定義します。
		/// </summary>
		/// <param name="facetValue">「whiteSpace」ファセットに定義されている値
		/// </param>
		/// <param name="fixed_Renamed">値を固定するかどうか。
		/// </param>
		/// <param name="annotation">アノテーション
		/// </param>
		internal override void  setWhiteSpaceFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
			
		{
			setWhiteSpaceFacet(facetValue, fixed_Renamed);
			m_whiteSpaceAnnotation = annotation;
		}
		
		/// <summary>「whiteSpace」ファセットを定義します。
		/// </summary>
		/// <param name="facetValue">「whiteSpace」ファセットに定義されている値
		/// </param>
		/// <param name="fixed_Renamed">値を固定するかどうか。
		/// </param>
		internal override void  setWhiteSpaceFacet(System.String facetValue, bool fixed_Renamed)
			
		{
			// facetValue must not be null here.
			System.String value_Renamed = facetValue.Trim();
			int whiteSpace;
			if (value_Renamed.Equals("preserve"))
			{
				whiteSpace = WHITESPACE_PRESERVE;
			}
			else if (value_Renamed.Equals("replace"))
			{
				whiteSpace = WHITESPACE_REPLACE;
			}
			else if (value_Renamed.Equals("collapse"))
			{
				whiteSpace = WHITESPACE_COLLAPSE;
			}
			else
			{
				throw new XMLSchemaException(6178);
			}
			
			// A fixed whiteSpace may be redeclared only with the same value.
			if (m_whiteSpaceFixed && whiteSpace != m_whiteSpace)
			{
				System.String[] messages = new System.String[1];
				messages[0] = "whiteSpace";
				throw new XMLSchemaException(6034, messages);
			}
			// Once a whiteSpace value has been set, later values may only tighten it in the order
			// preserve, replace, collapse. For example, collapse followed by replace throws 6176,
			// and replace followed by preserve throws 6177.
			if (m_whiteSpaceInfo)
			{
				if (m_whiteSpace == WHITESPACE_COLLAPSE)
				{
                    if (whiteSpace == WHITESPACE_PRESERVE || whiteSpace == WHITESPACE_REPLACE)
					{
						throw new XMLSchemaException(6176);
					}
				}
				else if (m_whiteSpace == WHITESPACE_REPLACE)
				{
					if (whiteSpace == WHITESPACE_PRESERVE)
					{
						throw new XMLSchemaException(6177);
					}
				}
			}
			// The value is stored before the fixed check, so it stays updated even if 5970 is
			// thrown.
			m_whiteSpace = whiteSpace;
			if (!fixed_Renamed && m_whiteSpaceFixed)
			{
				throw new XMLSchemaException(5970);
			}
			this.m_whiteSpaceFixed = fixed_Renamed;
			m_facetset = true;
			// Marks the first successful declaration, which lets the order check above take effect
			// on later calls.
			m_whiteSpaceInfo = true;
		}
		
		/// <summary>
		/// Assumes str is already whitespace-normalized. Runs the length and enumeration checks but
		/// no pattern checks.
		/// </summary>
		public override XSQName toCanonicalRepresentation(System.String str, NamespacePrefixMap nspm)
		{
			checkValidationValue(str);

			if (!isInEnumeration(str))
			{
                System.String[] messages = new System.String[2];
                messages[0] = getName();
                messages[1] = "enumeration";
                if (messages[0] == null)
                {
                    messages[0] = ANONYMOUS_TYPE_NAME;
                }
                throw new XMLSchemaException(6187, messages);
			}
			return XSQName.valueOf(str, nspm);
		}
		
		public override System.String toString(System.String str)
		{
			// Whitespace handling comes first so that the length and enumeration checks see the
			// normalized form; under collapse, " a  b " becomes "a b", which has length 3.
			System.String retvalue = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, this.m_whiteSpace);
			
			if (XSCSimpleTypeDefinition.m_regexSupport)
			{
				checkValidationString(retvalue);
			}
			checkValidationValue(retvalue);

			// Membership is an exact string comparison against the normalized enumeration values.
			if (!isInEnumeration(retvalue))
			{
                System.String[] messages = new System.String[2];
                messages[0] = getName();
                messages[1] = "enumeration";
                if (messages[0] == null)
                {
                    messages[0] = ANONYMOUS_TYPE_NAME;
                }
                throw new XMLSchemaException(6187, messages);
			}

			return retvalue;
		}
		
		public override XSQName validateSimpleTypeXMLRepresentation(System.String str, NamespacePrefixMap nspm)
		{
			if (m_pattern == null)
			{
				// Normalizes first, because toCanonicalRepresentation does not apply the
				// whitespace facet itself.
				return toCanonicalRepresentation(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
			else
			{
				// Runs all checks and throws on failure; the returned string is discarded.
				toString(str);
				return XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
		}
		
		/// <summary>状態が無限であるかどうかを確認します。
		/// </summary>
		public override bool isBounded()
		{
			return false;
		}
		
		/// <summary>この型の多様性を取得します。
		/// </summary>
		public override int getCardinality()
		{
			// Returns 2 when a length or maxLength bound is set and 1 otherwise; minLength alone
			// does not change the result.
			if (this.m_length != - 1 || this.m_maxLength != - 1)
			{
				return 2;
			}
			return 1;
		}

        /// <summary>
        /// Unicodeにおける文字列の文字数を返却する。
        /// なお、NULLの場合は"-1"を返却する。
        /// </summary>
        /// <param name="str">チェック対象の文字列</param>
        /// <returns>文字列の文字数</returns>
        private static int getLengthOfUTF16String(String str)  {
            if (str != null)  {
                int i = 0;
                int length = 0;
                int strLength = str.Length;
                while (i < strLength) {
                    char c = str[i];
                    if ((c >= 0xd800) && (c <= 0xdbff)) {
                        i++;
                        if (i < strLength) {
                            c = str[i];
                            if ((c >= 0xdc00) && (c <= 0xdfff)) {
                                i++;
                                length++;
                            }
                        }
                    } else {
                        i++;
                        length++;
                    }
                }
                return length;
            }
            // A null string returns -1.
            return -1;
        }
		
		protected internal virtual void  checkValidationValue(System.String str)
		{
			// 大きさに関する制約を最初に調べる
            int strLength = getLengthOfUTF16String(str);
			
			// A null string counts as -1, so it fails whenever length or minLength is set. Each
			// failure throws 6187 with the type name, or ANONYMOUS_TYPE_NAME for an unnamed type,
			// and the facet name.
			if (m_length != - 1 && strLength != m_length)
			{
                System.String[] messages = new System.String[2];
                messages[0] = getName();
                messages[1] = "length";
                if (messages[0] == null)
                {
                    messages[0] = ANONYMOUS_TYPE_NAME;
                }
                throw new XMLSchemaException(6187, messages);
			}
			if (m_minLength != - 1 && strLength < m_minLength)
			{
                System.String[] messages = new System.String[2];
                messages[0] = getName();
                messages[1] = "minLength";
                if (messages[0] == null)
                {
                    messages[0] = ANONYMOUS_TYPE_NAME;
                }
                throw new XMLSchemaException(6187, messages);
			}
			if (m_maxLength != - 1 && strLength > m_maxLength)
			{
                System.String[] messages = new System.String[2];
                messages[0] = getName();
                messages[1] = "maxLength";
                if (messages[0] == null)
                {
                    messages[0] = ANONYMOUS_TYPE_NAME;
                }
                throw new XMLSchemaException(6187, messages);
			}
		}
		
		protected internal virtual bool isInEnumeration(System.String str)
		{
			// With no enumeration, every value passes.
			if (m_enumeration == null)
				return true;
			
			for (int i = 0, limit = m_enumeration.Length; i < limit; i++)
			{
				if (str.Equals(m_enumeration[i])) 
					return true;
			}
			
			return false;
		}
		
		internal virtual void  checkValidationString(System.String str)
		{
			if (XSCSimpleTypeDefinition.m_regexSupport == false)
			{
				return ;
			}
			// Recurses through string-derived base types before checking this type's own compiled
			// patterns, so a value must match the patterns at every level of the chain.
			XSCSimpleTypeDefinition basePrimitiveTypeDef = this.getBaseTypeDefinition();
            if (basePrimitiveTypeDef is XSCStringDerivedTypeDefinition)
            {
                Object tempAux0 = basePrimitiveTypeDef;
                ((XSCStringDerivedTypeDefinition)tempAux0).checkValidationString(str);
            }
            validationPattern(str, m_repPattern);
        }

        /// <summary>
        /// Copies references, so lists and arrays are shared with the source. The facet setters in
        /// this class assign new lists and arrays instead of adding to the existing ones.
        /// m_facetlist is not copied, so the copy builds its own list on its first getFacets call.
        /// </summary>
        internal virtual void Clone(XSCStringDerivedTypeDefinition sc)
        {
            m_length = sc.m_length;
            m_minLength = sc.m_minLength;
            m_maxLength = sc.m_maxLength;
            m_pattern = sc.m_pattern;
            m_repPattern = sc.m_repPattern;
            m_enumeration = sc.m_enumeration;
            m_lengthFixed = sc.m_lengthFixed;
            m_minLengthFixed = sc.m_minLengthFixed;
            m_maxLengthFixed = sc.m_maxLengthFixed;
            m_lengthAnnotation = sc.m_lengthAnnotation;
            m_minLengthAnnotation = sc.m_minLengthAnnotation;
            m_maxLengthAnnotation = sc.m_maxLengthAnnotation;
            m_patternAnnotation = sc.m_patternAnnotation;
            m_enumerationAnnotation = sc.m_enumerationAnnotation;
            m_whiteSpaceInfo = sc.m_whiteSpaceInfo;
            // Copies the fields declared in the parent type last.
            base.Clone(sc);
        }

        internal override void Clone(XSCStringTypeDefinition sc)
        {
            // Copies this class's facet fields only when the source is string-derived; otherwise
            // only the base fields are copied.
            if (sc is XSCStringDerivedTypeDefinition)
            {
                XSCStringDerivedTypeDefinition tempsc = (XSCStringDerivedTypeDefinition)sc;

                m_length = tempsc.m_length;
                m_minLength = tempsc.m_minLength;
                m_maxLength = tempsc.m_maxLength;
                m_pattern = tempsc.m_pattern;
                m_repPattern = tempsc.m_repPattern;
                m_enumeration = tempsc.m_enumeration;
                m_lengthFixed = tempsc.m_lengthFixed;
                m_minLengthFixed = tempsc.m_minLengthFixed;
                m_maxLengthFixed = tempsc.m_maxLengthFixed;
                m_lengthAnnotation = tempsc.m_lengthAnnotation;
                m_minLengthAnnotation = tempsc.m_minLengthAnnotation;
                m_maxLengthAnnotation = tempsc.m_maxLengthAnnotation;
                m_patternAnnotation = tempsc.m_patternAnnotation;
                m_enumerationAnnotation = tempsc.m_enumerationAnnotation;
                m_whiteSpaceInfo = tempsc.m_whiteSpaceInfo;
            }
            base.Clone(sc);

        }
    }
}
