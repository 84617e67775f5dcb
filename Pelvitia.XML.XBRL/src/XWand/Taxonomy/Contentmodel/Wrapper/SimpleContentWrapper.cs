/*
 * Presents a simple-content definition read-only by delegating to a SimpleContent object given at
 * construction. Facets are passed straight through. The child simple type is wrapped in a
 * SimpleTypeWrapper on first access and cached, using the same lock-on-instance pattern as the
 * base class's attribute lists. Setters and facet mutators all throw NotSupportedException.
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
	//		SimpleContentWrapper
	//
	//  [Summary]:
	//		Wrapper class for SimpleContentImpl.
	//
	//--------------------------------------------------------------------
	[Serializable]
	public sealed class SimpleContentWrapper : ContentTypeWrapper, SimpleContent
	{
		//--------------------------------------------------------
		// private member
		//--------------------------------------------------------
		// Base member
		private SimpleContent m_orgConType = null;
		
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
				// Returns whatever the wrapped object's Facets gives, without wrapping its
				// entries.
				return (this.m_orgConType.Facets);
			}
		}
		public string[] Enumerations
		{
			set
			{
				// Write-only here; assigning throws NotSupportedException.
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
				if (null != this.m_wrpSimpleType || null == this.m_orgConType.ChildSimpleType)
				{
					// Fast path: a cached wrapper, or null when the wrapped content has no child
					// simple type.
					return this.m_wrpSimpleType;
				}

				// Same monitor as the base class's lazy getters; the re-check prevents building
				// two wrappers.
				System.Threading.Monitor.Enter(this);
				try
				{
					if (null == this.m_wrpSimpleType && null != this.m_orgConType.ChildSimpleType)
					{
						SimpleType orgSimpleType = this.m_orgConType.ChildSimpleType;
						// No parent argument is given, unlike the ComplexContent model group and
						// group reference wrappers.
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
		public SimpleContentWrapper(TAXIF.Wrapper.XMLSchemaWrapper wrpSchema,
			SimpleContent orgConType)
			:base(wrpSchema, orgConType)
		{
			this.m_orgConType = orgConType;
			return;
		}

		//-----------------------------------------------
		// Methods
		//-----------------------------------------------
		#region "Methods"

		// Facet
		public void addFacet(Facet facet)
		{
			// Facet add, insert and remove all throw, so facets can only be read.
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
