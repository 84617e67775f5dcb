namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal
{
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Impl;

	/// <summary>
	/// Operations on a usedOn element that only the data model uses.
	/// </summary>
	public interface UsedOnInt : UsedOn
	{
		AbstractRoleTypeImpl AbstractRoleType {set;}
		string ExpandedName {get;}
	}
}
