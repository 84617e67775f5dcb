using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy
{
	/// <summary>
	/// A hypercube element with the dimensions it has in the role XLinkRole.
	/// </summary>
	public interface Hypercube
	{
		ElementDecl ElementDecl { get; }

		HypercubeDimensionRelationshipList HypercubeDimensionRelationships { get; }

		/// <summary>The role of its hypercube-dimension arcs; null when no arc refers to it.</summary>
		string XLinkRole { get; }
	}

	public interface HypercubeList
	{
		int size();
		Hypercube get(int index);
		bool contains(Hypercube hypercube);
		int indexOf(Hypercube hypercube);
	}

	public interface HypercubeSet
	{
		HypercubeList Hypercubes { get; }

		/// <summary>The hypercube of the element in the role (any role when null), or null.</summary>
		Hypercube getHypercube(string xlinkRole, ElementDecl elementDecl);

		HypercubeList getHypercubes(string xlinkRole);
	}

	/// <summary>The arcroles all and notAll.</summary>
	public enum HasHypercubeRelationshipType
	{
		ALL,
		NOT_ALL
	}

	/// <summary>xbrldt:contextElement of a has-hypercube arc.</summary>
	public enum ContextElementType
	{
		SEGMENT,
		SCENARIO
	}

	/// <summary>
	/// A has-hypercube (all or notAll) relationship from a primary item to a hypercube.
	/// </summary>
	public interface HasHypercubeRelationship : ArcroleHolder
	{
		PrimaryItem PrimaryItem { get; }

		Hypercube Hypercube { get; }

		HasHypercubeRelationshipType Type { get; }

		ContextElementType ContextElement { get; }

		/// <summary>xbrldt:closed: the context element may hold only the hypercube's dimensions.</summary>
		bool Closed { get; }

		string TargetRole { get; }

		UserAttrList UserAttrList { get; }
	}

	public interface HasHypercubeRelationshipList
	{
		int size();
		HasHypercubeRelationship get(int index);
		bool contains(HasHypercubeRelationship rel);
		int indexOf(HasHypercubeRelationship rel);
	}

	/// <summary>
	/// A hypercube-dimension relationship.
	/// </summary>
	public interface HypercubeDimensionRelationship : ArcroleHolder
	{
		Hypercube Hypercube { get; }

		DimensionItem DimensionItem { get; }

		string TargetRole { get; }

		UserAttrList UserAttrList { get; }
	}

	public interface HypercubeDimensionRelationshipList
	{
		int size();
		HypercubeDimensionRelationship get(int index);
		bool contains(HypercubeDimensionRelationship rel);
		int indexOf(HypercubeDimensionRelationship rel);
	}
}
