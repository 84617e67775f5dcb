namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal
{
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;

	/// <summary>
	/// Operations on a facet that only the data model uses.
	/// </summary>
	public interface FacetInt : Facet
	{
		DerivedTypeInt DerivedType {get;set;}
		string FacetName {get;}
		object validate(DerivedTypeInt derivedType);
		string Value {get;set;}
	}
}
