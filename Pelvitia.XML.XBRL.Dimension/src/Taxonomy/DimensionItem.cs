using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy
{
	/// <summary>
	/// The kind of a dimension: explicit or typed. There is one object of each kind, so kinds
	/// compare by reference.
	/// </summary>
	public sealed class DimensionItemType
	{
		public static readonly DimensionItemType EXPLICIT = new DimensionItemType("explicit");
		public static readonly DimensionItemType TYPED = new DimensionItemType("typed");

		private string name;

		private DimensionItemType(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	/// <summary>
	/// A dimension element.
	/// </summary>
	public interface DimensionItem
	{
		ElementDecl ElementDecl { get; }

		DimensionItemType Type { get; }
	}

	/// <summary>
	/// A dimension whose members are the domain members of its dimension-domain relationships.
	/// </summary>
	public interface ExplicitDimensionItem : DimensionItem, XLinkRoleHolder
	{
		DimensionDomainRelationshipList DimensionDomainRelationships { get; }

		DimensionDefaultRelationship DimensionDefaultRelationship { get; }

		/// <summary>The default member, or null.</summary>
		ElementDecl DefaultDomainMemberDecl { get; }
	}

	/// <summary>
	/// A dimension whose values are the content of the element named by xbrldt:typedDomainRef.
	/// </summary>
	public interface TypedDimensionItem : DimensionItem
	{
		ElementDecl DomainElementDecl { get; }

		string TypedDomainRef { get; }
	}

	public interface DimensionItemList
	{
		int size();
		DimensionItem get(int index);
		bool contains(DimensionItem item);
		int indexOf(DimensionItem item);
	}

	/// <summary>
	/// All the dimensions of a dimensional taxonomy.
	/// </summary>
	public interface DimensionItemSet
	{
		DimensionItemList DimensionItems { get; }

		DimensionItemList ExplicitDimensionItems { get; }

		DimensionItemList TypedDimensionItems { get; }

		ExplicitDimensionItem getExplicitDimensionItem(string xlinkRole, ElementDecl elementDecl);

		DimensionItemList getExplicitDimensionItems(string xlinkRole);

		TypedDimensionItem getTypedDimensionItem(ElementDecl elementDecl);

		/// <summary>The default member of the dimension, or null.</summary>
		ElementDecl getDefaultDomainMemberDecl(ElementDecl elementDecl);
	}

	/// <summary>
	/// A dimension-domain relationship from an explicit dimension to the head of a domain.
	/// </summary>
	public interface DimensionDomainRelationship : ArcroleHolder
	{
		ExplicitDimensionItem DimensionItem { get; }

		DomainMember DomainMember { get; }

		/// <summary>xbrldt:usable of the arc (true by default).</summary>
		bool Usable { get; }

		string TargetRole { get; }

		UserAttrList UserAttrList { get; }
	}

	public interface DimensionDomainRelationshipList
	{
		int size();
		DimensionDomainRelationship get(int index);
		bool contains(DimensionDomainRelationship rel);
		int indexOf(DimensionDomainRelationship rel);
	}

	/// <summary>
	/// A dimension-default relationship from an explicit dimension to its default member.
	/// </summary>
	public interface DimensionDefaultRelationship : ArcroleHolder
	{
		ExplicitDimensionItem DimensionItem { get; }

		ElementDecl DefaultDomainMemberDecl { get; }

		UserAttrList UserAttrList { get; }
	}
}
