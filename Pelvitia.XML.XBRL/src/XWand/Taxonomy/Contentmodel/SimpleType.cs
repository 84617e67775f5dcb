namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// A simple type definition.
	/// </summary>
	public interface SimpleType : DerivedType
	{
		void addFacet(Facet facet);
		SimpleType ChildSimpleType {get;set;}
		FacetList Facets {get;}
	}
}
