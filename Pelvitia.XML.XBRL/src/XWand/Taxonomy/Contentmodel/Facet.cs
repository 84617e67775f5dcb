namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// A constraining facet of a simple type.
	/// </summary>
	public interface Facet
	{
		FacetType FacetType {get;}
		bool Fixed {get;set;}
		bool FixedSpecified {get;set;}
		string Value {get;set;}
	}
}
