/*
 * Base for the read-only content-type wrappers, delegating to a ContentType object given at
 * construction. Attribute declarations and attribute group references are copied once into new
 * lists, each entry wrapped against the inherited m_wrpSchema, and cached. AnyAttr, Extension and
 * the content type are passed straight through. Every setter and add, insert or remove method
 * throws NotSupportedException. Lazy building locks on the instance, the same monitor subclasses
 * use for their own caches.
 */
using System;

using TAXIF = Pelvitia.XML.XBRL.XWand.Taxonomy; 

using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper;
using Pelvitia.XML.XBRL.XWand;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Wrapper
{
	//--------------------------------------------------------------------
	//
	//	[Class Name]: 
	//		ContentTypeWrapper
	//
	//  [Summary]:
	//		Base class for content type wrappers.
	//
	//--------------------------------------------------------------------
	[Serializable]
	public abstract class ContentTypeWrapper : DerivedTypeWrapper, ContentType
	{
		//--------------------------------------------------------
		// private member
		//--------------------------------------------------------
		// Base member 
		private ContentType m_orgConType = null;

		// Local member
		private AttrDeclListImpl m_wrpAttrDeclList = null;
		/// <summary>
		/// Both caches are filled once and never cleared, so later changes to the wrapped object's
		/// lists are not seen afterwards.
		/// </summary>
		private AttrGroupRefListImpl m_wrpAttrGroupRefList = null;

		//-----------------------------------------------
		// Accessor
		//-----------------------------------------------
		#region Get/set methods for each member

		public virtual AttrDeclList AttrDecls
		{
			get
			{
				//-----------------------------------------------
				// AttrDecls attr
				//-----------------------------------------------
				if (null != this.m_wrpAttrDeclList)
				{
					// Already built: returned without taking the lock.
					return this.m_wrpAttrDeclList;
				}
				
				AttrDeclList orgList = null;
				// The null check is repeated under the lock so concurrent first callers build the
				// list only once.
				System.Threading.Monitor.Enter(this);
				try
				{
					if (null == m_wrpAttrDeclList)
					{
						// Must not be null here, since size() is called on it directly.
						orgList = this.m_orgConType.AttrDecls;
						// Sized to the source count; for example, 3 source declarations give a
						// 3-slot list with 3 wrappers in the same order.
						AttrDeclListImpl wrpList = new AttrDeclListImpl(orgList.size());
						
						// An empty source list yields an empty, but non-null, cached list.
						for (int i=0, num=orgList.size(); i < num; i++)
						{
							AttrDecl orgAttrDecl = orgList.get(i);
							AttrDecl wrpAttrDecl = new AttrDeclWrapper(m_wrpSchema, orgAttrDecl);
							wrpList.add(wrpAttrDecl);
						}
						// Assigned only after the list is fully populated, so fast-path readers
						// never see a partly filled list.
						this.m_wrpAttrDeclList = wrpList;
					}
					return this.m_wrpAttrDeclList;
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}

		public virtual AttrGroupRefList AttrGroupRefs
		{
			get
			{
				//-----------------------------------------------
				// AttrGroupRefs attr
				//-----------------------------------------------
				if (null != this.m_wrpAttrGroupRefList)
				{
					return this.m_wrpAttrGroupRefList;
				}

        AttrGroupRefList orgList = null;
				System.Threading.Monitor.Enter(this);
				try
				{
					if (null == this.m_wrpAttrGroupRefList)
					{
						// Same precondition as AttrDecls: the wrapped object must return a
						// non-null list.
						orgList = this.m_orgConType.AttrGroupRefs;
						AttrGroupRefListImpl wrpList = new AttrGroupRefListImpl(orgList.size());
						
						for (int i=0,num=orgList.size(); i < num; i++)
						{
							AttrGroupRef orgAttrGroupRef = orgList.get(i);
							AttrGroupRef wrpAttrGroupRef = new AttrGroupRefWrapper(m_wrpSchema, orgAttrGroupRef);
							wrpList.add(wrpAttrGroupRef);
						}
						this.m_wrpAttrGroupRefList = wrpList;
					}
					return this.m_wrpAttrGroupRefList;
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}

		public virtual AnyAttr AnyAttr
		{
			get
			{
				// Returned unwrapped, unlike the two attribute lists.
				return (this.m_orgConType.AnyAttr);
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}
	
		public virtual bool Extension
		{
			get
			{
				return this.m_orgConType.Extension;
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
		public ContentTypeWrapper(TAXIF.Wrapper.XMLSchemaWrapper wrpSchema,
			ContentType orgConType)
			:base(wrpSchema, orgConType)
		{
			this.m_orgConType = orgConType;
			return;
		}

		//-----------------------------------------------
		// Methods
		//-----------------------------------------------
		#region "Methods"

		// AttrDecl
		public void addAttrDecl(AttrDecl attrDecl)
		{
			// All six mutators throw, keeping the wrapper read-only.
			throw new System.NotSupportedException();
		}
		public void insertAttrDecl(AttrDecl attrDecl, AttrDecl @ref)
		{
			throw new System.NotSupportedException();
		}
		public bool removeAttrDecl(AttrDecl attrDecl)
		{
			throw new System.NotSupportedException();
		}

		// AttrGroupRef
		public void addAttrGroupRef(AttrGroupRef attrGroupRef)
		{
			throw new System.NotSupportedException();
		}
		public void insertAttrGroupRef(AttrGroupRef attrGroupRef, AttrGroupRef @ref)
		{
			throw new System.NotSupportedException();
		}
		public bool removeAttrGroupRef(AttrGroupRef attrGroupRef)
		{
			throw new System.NotSupportedException();
		}

		// getContentType
		public ContentTypeType getContentType()
		{
			// Delegates on every call; nothing is cached.
			return (this.m_orgConType.getContentType());
		}

		#endregion
	}
}
