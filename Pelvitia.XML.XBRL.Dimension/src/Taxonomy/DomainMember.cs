using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy
{
	/// <summary>
	/// A member of a domain-member network, reached in the extended link role XLinkRole.
	/// </summary>
	public interface DomainMember
	{
		ElementDecl ElementDecl { get; }

		DomainMemberList Children { get; }

		DomainMember Parent { get; }

		string XLinkRole { get; }

		/// <summary>xbrldt:targetRole of the arc that leads to this member, or null.</summary>
		string TargetRole { get; }

		/// <summary>The attributes of the arc that leads to this member; null for a root.</summary>
		UserAttrList UserAttrList { get; }

		RelationLink RelationLink { get; }

		/// <summary>xbrldt:usable of the arc that leads to this member (true by default).</summary>
		bool Usable { get; }
	}

	public interface DomainMemberList
	{
		int size();
		DomainMember get(int index);
		bool contains(DomainMember dm);
		int indexOf(DomainMember dm);
	}

	/// <summary>
	/// A domain member that is the source of has-hypercube relationships, or lies below one.
	/// </summary>
	public interface PrimaryItem : DomainMember
	{
		/// <summary>The item's own has-hypercube relationships.</summary>
		HasHypercubeRelationshipList HasHypercubeRelationships { get; }

		/// <summary>The relationships that apply to the item: its ancestors' and its own.</summary>
		HasHypercubeRelationshipList InheritedHasHypercubeRelationships { get; }

		PrimaryItemList ChildPrimaryItems { get; }

		PrimaryItem ParentPrimaryItem { get; }
	}

	public interface PrimaryItemList
	{
		int size();
		PrimaryItem get(int index);
		bool contains(PrimaryItem primaryItem);
		int indexOf(PrimaryItem primaryItem);
	}

	/// <summary>
	/// The roots of the domain-member networks of every extended link role.
	/// </summary>
	public interface RootDomainMemberSet
	{
		/// <summary>The roots in the role; an empty list for an unknown role.</summary>
		DomainMemberList getRootDomainMembers(string xlinkRole);

		/// <summary>
		/// The member of the element in the networks rooted in the role, a root first, or null.
		/// </summary>
		DomainMember getDomainMember(string xlinkRole, ElementDecl elementDecl);
	}
}
