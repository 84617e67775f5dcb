namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role
{
	/// <summary>
	/// Read-only list of usedOn elements.
	/// </summary>
	public interface UsedOnList
	{
		UsedOn get(int index);
		int size();
	}
}
