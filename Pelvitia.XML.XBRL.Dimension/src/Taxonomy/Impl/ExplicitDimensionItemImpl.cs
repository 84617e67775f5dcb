using System;
using Pelvitia.XML.XBRL.Dimension;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{

    /// <summary>
    /// Implementation of an explicit dimension item.
    /// </summary>
    public class ExplicitDimensionItemImpl : AbstractDimensionItem, ExplicitDimensionItem
    {
        private DimensionalTaxonomy taxonomy;

        private DimensionDomainRelationshipListImpl domainMemberRefs;

        private ElementDecl defaultMemberDecl;

        /// <summary>
        /// Stays null until initialize or the full constructor supplies it, so a dimension without
        /// a default relationship keeps null.
        /// </summary>
        private DimensionDefaultRelationship defaultRel;

        private string xlinkRole;

        /// <summary>
        /// Accessor for DimensionDomainRelationships property.
        /// </summary>
        public virtual DimensionDomainRelationshipList DimensionDomainRelationships
        {
            get
            {
                return this.domainMemberRefs;
            }
        }

        /// <summary>
        /// Accessor for Type property.
        /// </summary>
        public override DimensionItemType Type
        {
            get 
            {
                return DimensionItemType.EXPLICIT;
            }
        }

        /// <summary>
        /// Accessor for DimensionDefaultRelationship property.
        /// </summary>
        public virtual DimensionDefaultRelationship DimensionDefaultRelationship
        {
            get
            {
                return this.defaultRel;
            }
        }

        /// <summary>
        /// Accessor XLinkRole property.
        /// </summary>
        public virtual string XLinkRole
        {
            get
            {
                return this.xlinkRole;
            }
        }

        /// <summary>
        /// Accessor DefaultDomainMemberDecl property.
        /// </summary> 
        public virtual ElementDecl DefaultDomainMemberDecl
        {
            get
            {
                return this.defaultMemberDecl;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="taxonomy"></param>
        /// <param name="dimensionItemDecl"></param>
        /// <param name="xlinkRole"></param>
        public ExplicitDimensionItemImpl(DimensionalTaxonomy taxonomy, ElementDecl dimensionItemDecl, string xlinkRole) : base(dimensionItemDecl)
        {
			this.taxonomy = taxonomy;
            this.xlinkRole = xlinkRole;
            // A new empty list, so DimensionDomainRelationships is never null after this
            // constructor.
            this.domainMemberRefs = new DimensionDomainRelationshipListImpl();
            this.defaultRel = null;
            this.defaultMemberDecl = null;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="taxonomy"></param>
        /// <param name="dimensionItemDecl"></param>
        /// <param name="xlinkRole"></param>
        /// <param name="members"></param>
        /// <param name="defaultMemberDecl"></param>
        /// <param name="defaultRel"></param>
        public ExplicitDimensionItemImpl(DimensionalTaxonomy taxonomy, ElementDecl dimensionItemDecl, string xlinkRole, DimensionDomainRelationshipListImpl members, ElementDecl defaultMemberDecl, DimensionDefaultRelationship defaultRel) : base(dimensionItemDecl)
        {
            this.taxonomy = taxonomy;
            if (members == null)
            {
                // Unlike the shorter constructor, a null member list is rejected here rather than
                // replaced by an empty one.
                throw new System.ArgumentException("DomainMemberRefList null");
            }
            this.xlinkRole = xlinkRole;
            this.domainMemberRefs = members;
            this.defaultMemberDecl = defaultMemberDecl;
            this.defaultRel = defaultRel;
        }

        /// <summary>
        /// Implementing method.
        /// Generate hash code.
        /// </summary>
        /// <returns>Hash code int.</returns>
        public override int GetHashCode()
        {
            // Uses the same fields as Equals and leaves out defaultMemberDecl, so equal items
            // always hash alike.
            return base.GetHashCode() 
				+ ((defaultRel != null) ? defaultRel.GetHashCode() : 0) 
				+ ((XLinkRole != null) ? XLinkRole.GetHashCode() : 0) 
				+ domainMemberRefs.GetHashCode();
        }

        /// <summary>
        /// Implementing method.
        /// Determines is other object is equal to current object.
        /// </summary>
        /// <param name="o">Other opject.</param>
        /// <returns>True if objects are equal.</returns>
        public override bool Equals(object o)
        {
			if (!(o is ExplicitDimensionItemImpl))
			{
				return false;
			}
			ExplicitDimensionItemImpl edi = (ExplicitDimensionItemImpl) o;
			
			// The base class decides equality of the fields it holds, such as the dimension
			// declaration.
			if (!base.Equals(edi))
			{
				return false;
			}
			// Two null default relationships compare equal; a null on only one side does not.
			if (defaultRel == null && edi.DimensionDefaultRelationship != null)
			{
				return false;
			}
			if (defaultRel != null && !defaultRel.Equals(edi.DimensionDefaultRelationship))
			{
				return false;
			}
			if (XLinkRole == null && edi.XLinkRole != null)
			{
				return false;
			}
			if (XLinkRole != null && !XLinkRole.Equals(edi.XLinkRole))
			{
				return false;
			}
			// Equality of the member lists depends on DimensionDomainRelationshipListImpl
			// overriding Equals; otherwise it is reference identity.
			if (!domainMemberRefs.Equals(edi.DimensionDomainRelationships))
			{
                return false;
            }
			//defaultMemberDecl check is not necessary
			return true;
        }

		/**
	 * Initialize this instance of <code>ExplicitDimensionItemImpl</code> with default domain member and 'defaultRel'. 
	 *
	 * @param relList the list of possible domain members.
	 * @param defaultMemberDecl the default domain member.
	 * @param rel the default relationship between the dimension item and the default member.
	 */
	public virtual void initialize(DimensionDomainRelationshipListImpl relList, ElementDecl defaultMemberDecl, DimensionDefaultRelationship rel) 
	{
		// Replaces the member list, default member and default relationship together, and accepts
		// a null list without a check.
		this.domainMemberRefs = relList;
		this.defaultMemberDecl = defaultMemberDecl;
		this.defaultRel = rel;
	}
	}
}
