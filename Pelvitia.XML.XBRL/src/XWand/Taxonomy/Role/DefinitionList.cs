namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role
{
	/// <summary>
	/// Read-only list of definitions.
	/// </summary>
	public interface DefinitionList
	{
		Definition get(int index);
		int size();
		bool contains(Definition definition);
		/// <summary>The element at the index, as get gives it.</summary>
		Definition get_Renamed(int index) => get(index);
	}
}
