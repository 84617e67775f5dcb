namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// A constraining facet of a simple type.
	/// </summary>
	public interface Facet
	{
		FacetType FacetType {get;}
	}
}
