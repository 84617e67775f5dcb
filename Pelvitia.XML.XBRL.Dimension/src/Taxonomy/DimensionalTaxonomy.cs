using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy
{
	/// <summary>
	/// The dimensional (XBRL Dimensions 1.0) view of a taxonomy set: its hypercubes, dimensions,
	/// domain members and primary items.
	/// </summary>
	public interface DimensionalTaxonomy
	{
		TaxonomySet TaxonomySet { get; }

		HypercubeSet HypercubeSet { get; }

		DimensionItemSet DimensionItemSet { get; }

		RootDomainMemberSet RootDomainMemberSet { get; }

		/// <summary>
		/// The primary items that head a has-hypercube tree; the others are reached through
		/// PrimaryItem.ChildPrimaryItems.
		/// </summary>
		PrimaryItemList RootPrimaryItems { get; }
	}
}
