/*
 * Abstract base for nodes in an XBRL instance tree: each node keeps its owning instance and its
 * parent, and gets its child list lazily from a factory that subclasses supply. insertChild checks
 * ownership, the current parent, subclass rules and the reference position, and registers user
 * elements with the instance when the tree is rooted at it. removeChild refuses to detach a
 * subtree that has resources in the footnote link. The getDescendantsAndSelf overloads either use
 * the instance's index by element declaration or walk the subtree depth-first with a filter.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
	[System.Serializable] public abstract class InstanceElementImpl : InstanceElementInt, InstanceElement
	{
		public abstract InstanceElementType ElementType {get;}

		private Instance instance;
		private InstanceElement parent;

		/// <summary>
		/// Shared empty result, returned when a namespace and name match no element declaration.
		/// </summary>
		protected internal static readonly InstanceElementList EMPTY_INSTANCE_ELEMENT_LIST = 
			new EmptyInstanceElementListImpl();
		
		/// <summary>
		/// Stays null until Children is read or a child is inserted; hasChildren treats null as
		/// having no children.
		/// </summary>
		private InstanceElementList m_children;

		protected internal abstract void  checkChild(InstanceElement child);

		protected internal abstract InstanceElementList createInstanceElementList();

		public virtual InstanceElementList Children
		{
			get
			{
				if(m_children != null)
				{
					return m_children;
				}
				// Double-checked creation, so concurrent readers of Children get the same list
				// object.
				lock (this)
				{
					if(m_children == null)
					{
						m_children = createInstanceElementList();
					}
					return m_children;
				}
			}
		}

		public virtual Instance OwnerInstance
		{
			get
			{
				return instance;
			}
			
		}

		/// <summary>
		/// Parent links, ownership checks and user-element registration use this element, so a
		/// subclass that overrides it redirects all of them.
		/// </summary>
		protected internal virtual InstanceElement RealElement
		{
			get
			{
				return this;
			}
			
		}

		public InstanceElementImpl(Instance instance)
		{
			// Because the constructor rejects null, OwnerInstance is never null for a constructed
			// element.
			if(instance == null)
				throw new NullReferenceException();
			this.instance = instance;
		}

		public InstanceElement Parent
		{
			set
			{
				parent = value;
			}
			get
			{
				return parent;
			}
		}

		public bool hasChildren()
		{
			// Reads the field instead of Children, so asking does not allocate a list.
			if(m_children == null) return false;
			return (m_children.size() > 0);
		}

		public void addChild(InstanceElement child)
		{
			insertChild(child, null);
		}

		/// <summary>
		/// A null ref appends the child; otherwise the child goes before ref. The checks run in
		/// order: same owner (4195), no other parent (4116), subclass rules, ref belongs to this
		/// element (4099), then the instance's user-element rules when this tree is rooted at the
		/// instance.
		/// </summary>
		public void  insertChild(InstanceElement child, InstanceElement ref_Renamed)
		{

            if (child == null)
                throw new NullReferenceException();

			if(m_children == null)
			{
				m_children = createInstanceElementList();
			}
			
			if(child.OwnerInstance != RealElement.OwnerInstance)
                throw new XBRLDataException(4195, null, null);
				
			if(child.Parent != null && child.Parent != RealElement)
                throw new XBRLDataException(4116, null, null);
				
			checkChild(child);

            if (ref_Renamed != null && ref_Renamed.Parent != RealElement)
                throw new XBRLDataException(4099, null, null); 
				
			if(InstanceUtils.getRootElement(RealElement) == instance)
			{
				InstanceImpl ins = (InstanceImpl) instance;
				ins.checkUserElements(child);
			}
			
			// A child already under this element is moved: it is removed first, so its new index
			// is computed in the shortened list. Inserting a child before itself is a no-op.
			if(child.Parent == RealElement)
			{
				if(child == ref_Renamed)
				{
					return ;
				}
				removeChild(child);
			}
			
			// Example: children [A,B,C], insert C before A: C is removed giving [A,B], index of A
			// is 0, result [C,A,B].
			int newIndex = (ref_Renamed == null)?m_children.size():((InstanceElementListImpl) m_children).indexOf(ref_Renamed);
			
			// After a move, removeChild has cleared Parent and unregistered the child, so it is
			// registered again here.
			if(child.Parent == null && InstanceUtils.getRootElement(RealElement) == instance)
			{
				InstanceImpl ins = (InstanceImpl) instance;
				ins.addUserElements(child);
			}
			
			((InstanceElementListImpl) m_children).add(newIndex, child);
			((InstanceElementImpl) child).Parent = RealElement;
		}

		/// <summary>
		/// Returns false for a null child or when no list exists. Throws 4119, with the namespace
		/// and name when the child is a UserElement (otherwise nulls), if the child or any
		/// descendant has footnote-link resources.
		/// </summary>
		public bool removeChild(InstanceElement child)
		{
			if(child == null)
				return false;
			if(m_children == null)
				return false;
			
			Instance ins = RealElement.OwnerInstance;
			ResourceLink resLink = ins.FootnoteLink;


            if (contains(resLink, child))
            {
                string ns = null;
                string n = null;

                if (child is UserElement)
                {
                    ns = ((UserElement)child).Namespace;
                    n = ((UserElement)child).Name;
                }

                string[] @params = { ns, n };
                object[] argsHolder_HI = { resLink };

                throw new XBRLDataException(4119, @params, argsHolder_HI);
            }   
			
			// Unregistering and clearing Parent happen only when the list actually held the child.
			bool r = ((InstanceElementListImpl) m_children).remove(child);
			if(r)
			{
				if(InstanceUtils.getRootElement(RealElement) == ins)
				{
					InstanceImpl insImpl = (InstanceImpl) ins;
					insImpl.removeUserElements(child);
				}
				
				((InstanceElementImpl) child).Parent = null;
			}

			return r;
		}

		/// <summary>
		/// Recursive search; InstanceElementImpl nodes without children are skipped so that reading
		/// Children does not allocate lists for them.
		/// </summary>
		private bool contains(ResourceLink resLink, InstanceElement insElem)
		{
			if(insElem is UserElement)
			{
				UserElement ue = (UserElement) insElem;
				if(resLink.hasResources(ue))
				{
					return true;
				}
			}
			if((!(insElem is InstanceElementImpl)) || ((InstanceElementImpl) insElem).hasChildren())
			{
				InstanceElementList children = insElem.Children;
				
				for(int i = 0, size = children.size(); i < size; i++)
				{
					InstanceElement child = children.get(i);
					if(contains(resLink, child))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Pre-order walk including this element itself; a null filter accepts every element.
		/// </summary>
		public InstanceElementList getDescendantsAndSelf(InstanceElementFilter filter)
		{
			InstanceElementListImpl r = new InstanceElementListImpl();
			embedInstanceElements(r, RealElement, filter);
			return r;
		}

		private void embedInstanceElements(InstanceElementListImpl insElemList, InstanceElement insElem, InstanceElementFilter filter)
		{
			if(filter == null || filter.accept(insElem))
			{
				insElemList.add(insElem);
			}
			if(((InstanceElementInt) insElem).hasChildren())
			{
				InstanceElementList children = insElem.Children;
				
				for(int i = 0, size = children.size(); i < size; i++)
				{
					InstanceElement child = children.get(i);
					embedInstanceElements(insElemList, child, filter);
				}
			}
		}

		/// <summary>
		/// When rooted at the instance, takes the instance's index for the declaration and keeps
		/// the entries inside this subtree, in index order; otherwise walks the tree with an
		/// ElementDeclFilter.
		/// </summary>
		public InstanceElementList getDescendantsAndSelf(Taxonomy.ElementDecl elemDecl)
		{
			if(elemDecl == null) throw new NullReferenceException();
			
			if(InstanceUtils.getRootElement(RealElement) == OwnerInstance)
			{
				InstanceElementListImpl r = new InstanceElementListImpl();
				InstanceElementList ieList = OwnerInstance.getUserElementsByElementDecl(elemDecl);
				for(int i = 0, size = ieList.size(); i < size; i++)
				{
					InstanceElement descendant = ieList.get(i);
					if(isDescendantOfSelf(RealElement, descendant))
					{
						r.add(descendant);
					}
				}
				return r;
			}
			else
			{
				InstanceElementFilter filter = new ElementDeclFilter(elemDecl);
				return getDescendantsAndSelf(filter);
			}
		}

		/// <summary>
		/// Climbs the parent chain from the candidate; true when it reaches insElem, including when
		/// the candidate is insElem.
		/// </summary>
		protected bool isDescendantOfSelf(InstanceElement insElem, InstanceElement desCand)
		{
			if(insElem == desCand)
			{
				return true;
			}
			InstanceElement ancestor = desCand.Parent;
			return ancestor != null ? isDescendantOfSelf(insElem, ancestor) : false;
		}

		public InstanceElementList getDescendantsAndSelf(string namespace_Renamed, string name)
		{
			TaxonomySet taxoSet = OwnerInstance.TaxonomySet;
			ElementDecl elemDecl = taxoSet.getElementDecl(namespace_Renamed, name);
			return elemDecl != null ? getDescendantsAndSelf(elemDecl) : EMPTY_INSTANCE_ELEMENT_LIST;
		}

		public InstanceElementList getDescendantsAndSelf(InstanceElementType elemType)
		{
			// Relies on the enum order from ROOT to FRACTION; any value outside that range throws
			// 4155.
			if((elemType < InstanceElementType.ROOT) || (elemType > InstanceElementType.FRACTION))
			{
				String[] @params = {elemType.ToString()};
				throw new XBRLIllegalArgumentException(4155, @params);
			}
			InstanceElementFilter filter = new ElementTypeFilter(elemType);
			return getDescendantsAndSelf(filter);
		}
	}
}
