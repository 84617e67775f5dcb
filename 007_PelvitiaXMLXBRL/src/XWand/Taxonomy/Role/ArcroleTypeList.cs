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
	}
}
