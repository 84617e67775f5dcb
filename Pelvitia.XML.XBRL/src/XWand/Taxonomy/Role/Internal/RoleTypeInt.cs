using Pelvitia.XML.XBRL.LRR;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal
{
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;

	/// <summary>
	/// Operations on a role type that only the processor and the data model use.
	/// </summary>
	public interface RoleTypeInt : RoleType, AbstractRoleTypeInt
	{
		RoleTypeInt addReferenceCount();
		RoleTypeInt reduceReferenceCount();
		RegisteredRole RegisteredRole {get;set;}
		string RoleURI {set;get;}
	}
}
