namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// The definition extended link of a linkbase.
	/// </summary>
	public interface DefinitionLink : RelationLink
	{
		ElementDecl ElementDecl {get;set;}
		TaxonomySet OwnerTaxonomySet {get;}
	}
}
