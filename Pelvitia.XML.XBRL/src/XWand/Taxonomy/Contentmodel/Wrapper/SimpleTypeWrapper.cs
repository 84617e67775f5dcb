/*
 * Presents a simple type read-only by delegating to a SimpleType object given at construction.
 * Facets are passed straight through. A nested child simple type is wrapped in another
 * SimpleTypeWrapper on first access and cached, so a chain of nested types is wrapped one level
 * per access rather than all at once. Setters and facet mutators all throw NotSupportedException.
 */
using System;

using TAXIF = Pelvitia.XML.XBRL.XWand.Taxonomy;

using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper;
using Pelvitia.XML.XBRL.XWand;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Wrapper
{
	//--------------------------------------------------------------------
	//
	//	[Class Name]: 
	//		SimpleTypeWrapper
	//
	//  [Summary]:
	//		ラッパークラス
	//
	//  [Sample]:
	//		<xs:simpleType name="otontest41_limit_arb_number_text_type">
	//			<xs:restriction base="xs:string">
	//				<xs:enumeration value="3"/>
	//				<xs:enumeration value="4"/>
	//			</xs:restriction>
	//		</xs:simpleType>
	//	
	//--------------------------------------------------------------------
	[Serializable]
	public sealed class SimpleTypeWrapper : DerivedTypeWrapper, SimpleType
	{
		//--------------------------------------------------------
		// private member
		//--------------------------------------------------------
		// Base member
		private SimpleType m_orgSimpleType = null;
		
		// Local member
		private SimpleType m_wrpSimpleType = null;

		//-----------------------------------------------
		// Accessor
		//-----------------------------------------------
		#region Get/set methods for each member

		// Facets
		public FacetList Facets
		{
			get
			{
				// Returned as the wrapped type gives it; facet entries are not wrapped.
				return (this.m_orgSimpleType.Facets);
			}
		}
		public string[] Enumerations
		{
			set
			{
				throw new System.NotSupportedException();
			}
		}

		// SimpleType
		public SimpleType ChildSimpleType
		{
			get
			{
				//---------------------------------
				// lazy
				//---------------------------------
				if (null != this.m_wrpSimpleType || null == this.m_orgSimpleType.ChildSimpleType)
				{
					// Fast path: the cached wrapper, or null when the wrapped type has no nested
					// child type.
					return this.m_wrpSimpleType;
				}

				System.Threading.Monitor.Enter(this);
				try
				{
					// Re-checked under the lock on this instance so concurrent first callers
					// create one wrapper.
					if (null == this.m_wrpSimpleType && null != this.m_orgSimpleType.ChildSimpleType)
					{
						SimpleType orgSimpleType = this.m_orgSimpleType.ChildSimpleType;
						// Recursive wrapping: the new wrapper builds its own child wrapper only
						// when its ChildSimpleType is read.
						this.m_wrpSimpleType = new SimpleTypeWrapper(this.m_wrpSchema, orgSimpleType);
					}
					return this.m_wrpSimpleType;
				}
				finally 
				{
					System.Threading.Monitor.Exit(this);
				}
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}

		#endregion

		//-----------------------------------------------
		// Constructor
		//-----------------------------------------------
		public SimpleTypeWrapper(TAXIF.Wrapper.XMLSchemaWrapper wrpSchema,
			SimpleType orgSimpleType)
			:base(wrpSchema, orgSimpleType)
		{
			this.m_orgSimpleType = orgSimpleType;
			return;
		}

		//-----------------------------------------------
		// Methods
		//-----------------------------------------------
		#region "Methods"

		// Facet
		public void addFacet(Facet facet)
		{
			// All facet mutators throw, keeping the wrapped type read-only.
			throw new System.NotSupportedException();
		}
		public void insertFacet(Facet facet, Facet @ref)
		{
			throw new System.NotSupportedException();
		}
		public bool removeFacet(Facet facet)
		{
			throw new System.NotSupportedException();
		}
		#endregion
	}
}
