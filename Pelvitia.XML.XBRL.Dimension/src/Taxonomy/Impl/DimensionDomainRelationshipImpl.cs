/*
 * Holds two kinds of arc from an explicit dimension. A dimension-domain arc leads to a
 * DomainMember and carries its usable flag; a dimension-default arc leads to the default member's
 * declaration. Every value is set once in the constructor. Each class's Arcrole is a fixed XBRL
 * Dimensions arcrole URI, whatever attributes the arc has.
 */
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{
	public class DimensionDomainRelationshipImpl : DimensionDomainRelationship
	{
		private ExplicitDimensionItem dimensionItem;
		private DomainMember domainMember;
		private bool usable;
		private UserAttrList attrs;

		public DimensionDomainRelationshipImpl(ExplicitDimensionItem dimensionItem, DomainMember domainMember, bool usable, UserAttrList attrs)
		{
			this.dimensionItem = dimensionItem;
			this.domainMember = domainMember;
			this.usable = usable;
			this.attrs = attrs;
		}

		public virtual ExplicitDimensionItem DimensionItem
		{
			get { return dimensionItem; }
		}

		public virtual DomainMember DomainMember
		{
			get { return domainMember; }
		}

		/// <summary>
		/// This is only the arc's own flag. The validator also checks the reached member's Usable,
		/// and both must allow use.
		/// </summary>
		public virtual bool Usable
		{
			get { return usable; }
		}

		public virtual string TargetRole
		{
			// Read from the attributes on each call. It is null when no attribute list was given
			// or when the list has no xbrldt:targetRole.
			get { return (attrs == null) ? null : attrs.getValue("http://xbrl.org/2005/xbrldt", "targetRole"); }
		}

		public virtual UserAttrList UserAttrList
		{
			get { return attrs; }
		}

		public virtual string Arcrole
		{
			get { return "http://xbrl.org/int/dim/arcrole/dimension-domain"; }
		}
	}

	public class DimensionDefaultRelationshipImpl : DimensionDefaultRelationship
	{
		private ExplicitDimensionItem dimensionItem;
		private ElementDecl defaultDomainMemberDecl;
		private UserAttrList attrs;

		public DimensionDefaultRelationshipImpl(ExplicitDimensionItem dimensionItem, ElementDecl defaultDomainMemberDecl, UserAttrList attrs)
		{
			this.dimensionItem = dimensionItem;
			this.defaultDomainMemberDecl = defaultDomainMemberDecl;
			this.attrs = attrs;
		}

		public virtual ExplicitDimensionItem DimensionItem
		{
			get { return dimensionItem; }
		}

		public virtual ElementDecl DefaultDomainMemberDecl
		{
			get { return defaultDomainMemberDecl; }
		}

		public virtual UserAttrList UserAttrList
		{
			get { return attrs; }
		}

		public virtual string Arcrole
		{
			get { return "http://xbrl.org/int/dim/arcrole/dimension-default"; }
		}
	}
}
