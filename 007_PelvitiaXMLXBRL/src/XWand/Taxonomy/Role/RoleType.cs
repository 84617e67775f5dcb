namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role
{
	/// <summary>
	/// A link:roleType definition.
	/// </summary>
	public interface RoleType
	{
		string RoleURI {set;get;}
	}
}
