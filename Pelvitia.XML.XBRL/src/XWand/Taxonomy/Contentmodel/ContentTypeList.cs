namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// Read-only list of complex type definitions.
	/// </summary>
	public interface ContentTypeList
	{
		bool contains(ContentType ld);
		ContentType get(int index);
		int size();
		/// <summary>The element at the index, as get gives it.</summary>
		ContentType get_Renamed(int index) => get(index);
		ContentType this[int index] { get { return get(index); } }
	}
}
