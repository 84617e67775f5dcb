namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// The calculation extended link of a linkbase.
	/// </summary>
	public interface CalculationLink : RelationLink
	{
		ElementDecl ElementDecl {get;set;}
		TaxonomySet OwnerTaxonomySet {get;}
	}
}
