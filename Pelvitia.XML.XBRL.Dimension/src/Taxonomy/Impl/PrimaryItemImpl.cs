/*
 * Extends a domain member with hypercube relationships. Each item has its own relationship list,
 * supplied at construction or through the setter. It also has an inherited list that must be
 * assigned before it is read. Parent and child access reuse the domain-member tree, and children
 * are viewed through a wrapper that casts each one to PrimaryItem, so every child of a primary
 * item is expected to be a primary item.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.Dimension;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{

    /// <summary>
    /// PrimaryItemImpl
    /// Defines a primary item in the Taxonomy.
    /// </summary>
    public class PrimaryItemImpl : DomainMemberImpl, PrimaryItem
    {
        /// <summary>
        /// Returned for childless items, so no wrapper is allocated for them.
        /// </summary>
        private static readonly PrimaryItemList EMPTY_LIST = new AnonymousClassPrimaryItemList();
        private HasHypercubeRelationshipList hasHypercubeRelList;
        private HasHypercubeRelationshipList inheritedHypercubeRefs; 

        /// <summary>
		/// Accessor for HasHypercubeRelationship property.
        /// </summary>
        public virtual HasHypercubeRelationshipList HasHypercubeRelationships
		{
			get
			{
				return hasHypercubeRelList;
			}
			set
			{
				// Replaces the list outright; null is accepted and later returned as is.
				hasHypercubeRelList = value;
			}	
		}
        
        
        /// <summary>
        /// Accessor for InheritedHasHypercubeRelationships property.
        /// </summary>
        public virtual HasHypercubeRelationshipList InheritedHasHypercubeRelationships
		{
			get
			{
				// Reading before the setter has run throws InvalidOperationException, so the
				// inherited relationships must be assigned first.
				if (inheritedHypercubeRefs == null) 
				{
                     throw new System.InvalidOperationException("Inherited Hypercubes not set"); 
				}
				return inheritedHypercubeRefs;
			}
			set
			{
				inheritedHypercubeRefs=value ;
			}
		}
        
		/// <summary>
		/// Accessor for ChildPrimaryItems property.
		/// </summary>
		public virtual PrimaryItemList ChildPrimaryItems
		{
			get
			{
				DomainMemberList dmList = Children;

				if (dmList.size() == 0)
				{
					return EMPTY_LIST;
				}
				
				// The wrapper is a live view over the child list rather than a copy, so children
				// added later show up in it.
				return new PrimaryItemListWrapper(dmList);
			}
			
		}

        public virtual PrimaryItem ParentPrimaryItem
		{
			get
			{
				// Returns null for a root item; a parent that is not a PrimaryItem throws
				// InvalidCastException.
				return (PrimaryItem) Parent;
			}
			
		}
        
        /// <summary>
        /// Supplies a new empty relationship list, so HasHypercubeRelationships starts out
        /// non-null.
        /// </summary>
        public PrimaryItemImpl (DimensionalTaxonomy taxonomy, RelationLink link, string xlinkRole, bool usable,
			UserAttrList attrs)
			:	this(taxonomy, link, xlinkRole, usable, attrs, new HasHypercubeRelationshipListImpl())
    {
    }

        public PrimaryItemImpl(DimensionalTaxonomy taxonomy, RelationLink link, string xlinkRole, bool usable,
            UserAttrList attrs, HasHypercubeRelationshipListImpl hypercubeRefs)
            : base(taxonomy, link, xlinkRole, usable, attrs)
        {
            this.hasHypercubeRelList = hypercubeRefs;
        }

        /// <summary>
        /// Empty primary item list.
        /// </summary>
        public class AnonymousClassPrimaryItemList : PrimaryItemList
        {
            public virtual int size()
            {
                return 0;
            }
            public virtual PrimaryItem get(int index)
            {
                return null;
            }
            public virtual bool contains(PrimaryItem rel)
            {
                return false;
            }
            public virtual int indexOf(PrimaryItem primaryItem)
            {
                return -1;
            }
        }
        private class PrimaryItemListWrapper : PrimaryItemList
        {
            private DomainMemberList list;
            internal PrimaryItemListWrapper(DomainMemberList list)
            {
                this.list = list;
            }
            public virtual bool contains(PrimaryItem rel)
            {
                // Membership is decided by the underlying domain-member list.
                return list.contains(rel);
            }
            public virtual PrimaryItem get(int index)
            {
                // Throws InvalidCastException if a child is not a PrimaryItem; an out-of-range
                // index throws from the underlying list's get.
                return (PrimaryItem)list.get(index);
            }
            public virtual int size()
            {
                return list.size();
            }
            public virtual int indexOf(PrimaryItem primaryItem)
            {
                return list.indexOf(primaryItem);
            }
        }
    }
}
