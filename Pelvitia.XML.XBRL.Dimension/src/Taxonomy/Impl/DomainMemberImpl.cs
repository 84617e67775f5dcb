/*
 * Represents one node of a domain-member tree built from relationship links. The node's element
 * comes from the link's anchor. Children are attached through addChildInternal or
 * insertChildInternal, and both also point the child's Parent back at this node. The usable flag
 * and the arc attributes are fixed at construction. The child list is created only when the first
 * child arrives; until then Children hands out one shared empty list, so callers never receive
 * null. Subclasses can choose the concrete child list type by overriding createDomainMemberList.
 */
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.Dimension;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{
    /// <summary>
    /// Domain member of a dimensional taxonomy.
    /// </summary>
    public class DomainMemberImpl : DomainMember, XLinkRoleHolder, ArcroleHolder
    {
        /// <summary>
        /// One instance serves every member because it holds no state; it is what Children returns
        /// while no child exists.
        /// </summary>
        private static readonly DomainMemberList EMPTY_LIST = new AnonymousClassDomainMemberList();
        protected internal DimensionalTaxonomy taxonomy;
        protected internal RelationLink relationLink;
        private string xlinkRole;
        private DomainMember parent;
        /// <summary>
        /// Stays null until the first child is added.
        /// </summary>
        private DomainMemberListImpl children;
        private bool usable;
        private UserAttrList attrs;

        public virtual ElementDecl ElementDecl
		{
			get
			{
				// The cast assumes the link's anchor is an ElementDecl; an anchor of any other
				// type throws InvalidCastException.
				return (ElementDecl) relationLink.Anchor;
			}
			
		}
        
        public virtual DomainMemberList Children
		{
			get
			{
				if (children == null)
				{
					return EMPTY_LIST;
				}
				return children;
			}
			
		}

        public virtual string Arcrole
		{
			get
			{
				return "http://xbrl.org/int/dim/arcrole/domain-member";
			}
		}

        public virtual string XLinkRole
		{
			get
			{
				return xlinkRole;
			}			
		}
        
        
        public virtual string TargetRole
		{
			get
			{
				// Members built with the three-argument constructor have no attributes, so they
				// report no target role.
				if (attrs == null)
				{ 
					return null;
				}
				// Looks up the targetRole attribute in the XBRL Dimensions namespace among the
				// arc's attributes.
				return attrs.getValue("http://xbrl.org/2005/xbrldt", "targetRole");
			}
		}

        public virtual UserAttrList UserAttrList
		{
			get
			{
				return attrs;
			}
			
		}
        

        public DomainMemberImpl(DimensionalTaxonomy taxonomy, RelationLink link, string xlinkRole)
        {
            this.taxonomy = taxonomy;
            this.relationLink = link;
            this.xlinkRole = xlinkRole;
            // This constructor always marks the member usable and leaves attrs null.
            this.usable = true;
        }

        public DomainMemberImpl(DimensionalTaxonomy taxonomy, RelationLink link, string xlinkRole, bool usable, UserAttrList attrs)
        {
            this.taxonomy = taxonomy;
            this.relationLink = link;
            this.xlinkRole = xlinkRole;
            this.usable = usable;
            this.attrs = attrs;
        }

        public virtual RelationLink RelationLink
		{
			get
			{
				return relationLink;
			}
			
		}
        
        public virtual DomainMember Parent
		{
			get
			{
				return parent;
			}
			
		}

        public virtual void  addChildInternal(DomainMemberImpl dm)
        {
            // Passes the current child count, for example 2 when two children already exist.
            insertChildInternal(Children.size(), dm);
        }
        
        public virtual void  insertChildInternal(int index, DomainMemberImpl dm)
        {
            // The list is created lazily through the overridable factory, so a subclass override
            // decides the concrete list type.
            if (children == null)
            {
                children = createDomainMemberList();
            }
            children.add(dm);
            // Setting the back-pointer is what makes Parent report this member; adding the same
            // child to a second member moves its Parent to the latest one, while the child stays
            // in both lists.
            dm.setParent(this);
        }

        protected internal virtual void  setParent(DomainMemberImpl dm)
        {
            this.parent = dm;
        }

        public virtual bool Usable
		{
			get
			{
				return usable;
			}
		}

        /// <summary>visible in subclasses </summary>
        protected internal virtual DomainMemberListImpl createDomainMemberList()
        {
            return new DomainMemberListImpl();
        }

        public class AnonymousClassDomainMemberList : DomainMemberList
        {
            public virtual int size()
            {
                return 0;
            }
            public virtual DomainMember get(int index)
            {
                // Returns null for every index instead of throwing, unlike
                // DomainMemberListImpl.get.
                return null;
            }
            public virtual bool contains(DomainMember rel)
            {
                return false;
            }
            public virtual int indexOf(DomainMember dm)
            {
                return -1;
            }
        }
    }
}
