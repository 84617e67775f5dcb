namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role
{
	/// <summary>
	/// Read-only list of role types.
	/// </summary>
	public interface RoleTypeList
	{
		bool contains(RoleType ld);
		RoleType get(int index);
		int size();
	}
}
