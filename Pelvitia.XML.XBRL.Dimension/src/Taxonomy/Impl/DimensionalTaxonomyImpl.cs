/*
 * Holds the parts of one dimensional taxonomy. The TaxonomySet comes with the constructor; the
 * primary items, hypercube set, dimension item set and root domain member set arrive later through
 * their set methods. Each getter returns null until its setter has run, and a later call replaces
 * the earlier value.
 */
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{
	/// <summary>
	/// The dimensional taxonomy that XBRLDimensionProcessor builds; its parts are set once the
	/// processor has built them.
	/// </summary>
	public class DimensionalTaxonomyImpl : DimensionalTaxonomy
	{
		private TaxonomySet taxonomySet;
		private PrimaryItemList primaryItems;
		private HypercubeSet hypercubeSet;
		private DimensionItemSet dimensionItemSet;
		private RootDomainMemberSet rootDomainMemberSet;

		public DimensionalTaxonomyImpl(TaxonomySet taxonomySet)
		{
			this.taxonomySet = taxonomySet;
		}

		public virtual TaxonomySet TaxonomySet
		{
			get { return taxonomySet; }
		}

		public virtual HypercubeSet HypercubeSet
		{
			get { return hypercubeSet; }
		}

		public virtual DimensionItemSet DimensionItemSet
		{
			get { return dimensionItemSet; }
		}

		public virtual RootDomainMemberSet RootDomainMemberSet
		{
			get { return rootDomainMemberSet; }
		}

		/// <summary>
		/// Returns the list passed to setPrimaryItems unchanged; no filtering for roots happens
		/// here.
		/// </summary>
		public virtual PrimaryItemList RootPrimaryItems
		{
			get { return primaryItems; }
		}

		public virtual void setPrimaryItems(PrimaryItemList primaryItems)
		{
			this.primaryItems = primaryItems;
		}

		public virtual void setHypercubeSet(HypercubeSet hypercubeSet)
		{
			this.hypercubeSet = hypercubeSet;
		}

		public virtual void setDimensionItemSet(DimensionItemSet dimensionItemSet)
		{
			this.dimensionItemSet = dimensionItemSet;
		}

		public virtual void setRootDomainMemberSet(RootDomainMemberSet rootDomainMemberSet)
		{
			this.rootDomainMemberSet = rootDomainMemberSet;
		}
	}
}
