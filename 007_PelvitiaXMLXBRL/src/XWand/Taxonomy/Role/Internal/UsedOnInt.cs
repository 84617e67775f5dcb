namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal
{
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;

	/// <summary>
	/// Operations on a usedOn element that only the data model uses.
	/// </summary>
	public interface UsedOnInt : UsedOn
	{
		AbstractRoleTypeImpl AbstractRoleType {set;}
		string ExpandedName {get;}
	}
}
