namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// A type definition that holds facets.
	/// </summary>
	public interface FacetHolder
	{
	}
}
