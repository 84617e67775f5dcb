namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// Read-only list of facets.
	/// </summary>
	public interface FacetList
	{
		Facet get(int index);
		int size();
		bool contains(Facet facet);
		/// <summary>The element at the index, as get gives it.</summary>
		Facet get_Renamed(int index) => get(index);
		Facet this[int index] { get { return get(index); } }
	}
}
