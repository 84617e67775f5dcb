namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role
{
	/// <summary>
	/// Read-only list of usedOn elements.
	/// </summary>
	public interface UsedOnList
	{
		UsedOn get(int index);
		int size();
		bool contains(UsedOn usedOn);
		/// <summary>The element at the index, as get gives it.</summary>
		UsedOn get_Renamed(int index) => get(index);
		UsedOn this[int index] { get { return get(index); } }
	}
}
