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
		/// <summary>The element at the index, as get gives it.</summary>
		RoleType get_Renamed(int index) => get(index);
		RoleType this[int index] { get { return get(index); } }
	}
}
