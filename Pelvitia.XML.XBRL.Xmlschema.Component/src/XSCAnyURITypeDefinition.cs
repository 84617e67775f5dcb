/*
 * Models the built-in anyURI simple type on top of the string facet handling it inherits. The
 * constructor names the type in the XML Schema namespace, sets its base and primitive type to
 * anySimpleType and starts whitespace handling at collapse. A whiteSpace facet other than collapse
 * is rejected, while the length, pattern and enumeration facets and the value checks come from the
 * parent class. deriveByRestriction creates user-derived copies whose base is this type, and
 * getBuiltInType follows that base chain back to the built-in instance.
 */
using System;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    using Pelvitia.XML.XBRL.Xmlschema.Util;
	
	/// <summary> AnyURI型(<code>anyURI</code>)に対応する型です。
	/// </summary>
	internal class XSCAnyURITypeDefinition:XSCStringDerivedTypeDefinition
	{
		/// <summary>
		/// This field is separate from the inherited protected field of the same name, so this
		/// class and its base each keep their own cached facet list.
		/// </summary>
		private FacetCollection m_facetlist;
		
		/// <summary>指定された属性を使用して <code>XSCAnyURITypeDefinition</code> クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="namespaceNames">インスタンスの名前空間のリストです。
		/// </param>
		internal XSCAnyURITypeDefinition(NamespaceNameList namespaceNames):this((XSCSchema) null, namespaceNames)
		{
		}
		
		/// <summary>指定された属性を使用して <code>XSCAnyURITypeDefinition</code> クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="root">インスタンスが属するスキーマ。
		/// </param>
		/// <param name="namespaceNames">インスタンスの名前空間のリストです。
		/// </param>
		internal XSCAnyURITypeDefinition(XSCSchema root, NamespaceNameList namespaceNames):base(namespaceNames)
		{
			setName("anyURI");
			setTargetNamespace("http://www.w3.org/2001/XMLSchema");
			// Replaces the string base and primitive types that the base constructor has just
			// assigned.
			this.m_basetype = namespaceNameList.anySimpleTypeInstance;
			this.m_primitiveTypeDefinition = namespaceNameList.anySimpleTypeInstance;
			// Collapse is the only value setWhiteSpaceFacet accepts, so the type starts in the one
			// whitespace state it can hold.
			this.m_whiteSpace = WHITESPACE_COLLAPSE;
            this.m_root = root;

        }
		
		
		/// <summary>facetの一覧を取得します。
		/// </summary>
		/// <returns> facetの一覧
		/// </returns>
		public override FacetCollection getFacets()
		{
            // The list is rebuilt when nothing is cached yet or when a facet setter has set
            // m_facetset since the last build; base.getFacets appends the length, pattern and
            // enumeration facets.
            if ((this.m_facetlist == null) || this.m_facetset)
            {
                this.m_facetlist = base.getFacets();
                this.m_facetset = false;
            }
			return m_facetlist;
		}
		
		/// <summary>「whiteSpace」ファセットを定義します。
		/// </summary>
		/// <param name="facetValue">「whiteSpace」ファセットに定義されている値
		/// </param>
		/// <param name="fixed_Renamed">値を固定するかどうか。
		/// </param>
		/// <param name="annotation">「whiteSpace」ファセットのアノテーション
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
			// A null value passes. Any value that is not "collapse" after trimming throws 6175.
			// m_whiteSpace is never changed here.
			if (facetValue != null && !facetValue.Trim().Equals("collapse"))
			{
				throw new XMLSchemaException(6175);
			}
			// A facet that is already fixed cannot be redeclared as not fixed.
			if (m_whiteSpaceFixed && !fixed_Renamed)
			{
				throw new XMLSchemaException(5970);
			}
			this.m_whiteSpaceFixed = fixed_Renamed;
			m_facetset = true;
		}

		public override System.String toString(System.String str)
		{
			return base.toString(str);
		}

		public override XSQName validateSimpleTypeXMLRepresentation(System.String str, NamespacePrefixMap nspm)
		{
			// With no patterns, the value is whitespace-normalized and then checked for length and
			// enumeration. With patterns, toString runs every check, including the regex ones, and
			// its result is discarded because only its exceptions matter.
			if (m_pattern == null)
			{
				return toCanonicalRepresentation(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
			else
			{
				toString(str);
				return XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
		}
		
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			// The copy takes all facets from this instance, then points its base at this type and
			// its primitive at the shared anyURI instance.
			XSCAnyURITypeDefinition restrictedType = new XSCAnyURITypeDefinition(namespaceNameList);
			restrictedType.Clone(this);
			restrictedType.m_basetype = this;
			restrictedType.m_primitiveTypeDefinition = namespaceNameList.anyUriTypeInstance;
			restrictedType.m_derivedByUser = true;
			return restrictedType;
		}
		
		/// <summary>型を取得します。
		/// </summary>
		/// <returns>型
		/// </returns>
		public override int getBuiltInType()
		{
			// A built-in instance returns its fixed code directly. A restriction asks its base, so
			// a type restricted twice from anyURI gets the code through two delegations.
			if (isBuiltIn())
			{
				return 18;
			}
			else
			{
				XSCSimpleTypeDefinition baseType = getBaseTypeDefinition();
				return baseType.getBuiltInType();
			}
		}
		

        internal virtual void Clone(XSCAnyURITypeDefinition sc)
        {
            base.Clone(sc);
        }
	}
}
