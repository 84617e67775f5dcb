namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// A complex type with simple content.
	/// </summary>
	public interface SimpleContent : ContentType
	{
		void addFacet(Facet facet);
		SimpleType ChildSimpleType {get;set;}
		FacetList Facets {get;}
	}
}
