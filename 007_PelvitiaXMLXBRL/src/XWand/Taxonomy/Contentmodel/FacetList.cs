namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// Read-only list of facets.
	/// </summary>
	public interface FacetList
	{
		Facet get(int index);
		int size();
	}
}
