namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role
{
	/// <summary>
	/// Read-only list of arcrole types.
	/// </summary>
	public interface ArcroleTypeList
	{
		bool contains(ArcroleType ld);
		ArcroleType get(int index);
		int size();
		/// <summary>The element at the index, as get gives it.</summary>
		ArcroleType get_Renamed(int index) => get(index);
		ArcroleType this[int index] { get { return get(index); } }
	}
}
