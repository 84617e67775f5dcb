namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// The presentation extended link of a linkbase.
	/// </summary>
	public interface PresentationLink : RelationLink
	{
		ElementDecl ElementDecl {get;set;}
		TaxonomySet OwnerTaxonomySet {get;}
	}
}
