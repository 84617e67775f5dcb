namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// The reference extended link of a linkbase.
	/// </summary>
	public interface ReferenceLink : ResourceLink
	{
		void addReference(Anchor anchor, Reference reference);
		TaxonomySet OwnerTaxonomySet {get;}
	}
}
