namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// Read-only list of simple type definitions.
	/// </summary>
	public interface SimpleTypeList
	{
		bool contains(SimpleType ld);
		SimpleType get(int index);
		int size();
		/// <summary>The element at the index, as get gives it.</summary>
		SimpleType get_Renamed(int index) => get(index);
		SimpleType this[int index] { get { return get(index); } }
	}
}
