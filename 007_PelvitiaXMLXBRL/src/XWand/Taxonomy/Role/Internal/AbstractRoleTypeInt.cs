namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal
{
	/// <summary>
	/// Operations shared by role and arcrole types that only the data model uses.
	/// </summary>
	public interface AbstractRoleTypeInt
	{
		RoleTypeInt addReferenceCount();
		RoleTypeInt reduceReferenceCount();
	}
}
