namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>
	/// Read-only list of reference parts.
	/// </summary>
	public interface PartList
	{
		Part get(int index);
		int size();
		/// <summary>The element at the index, as get gives it.</summary>
		Part get_Renamed(int index) => get(index);
		Part this[int index] { get { return get(index); } }
	}
}
