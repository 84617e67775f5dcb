namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal
{
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;

	/// <summary>
	/// Operations on an arcrole type that only the processor and the data model use.
	/// </summary>
	public interface ArcroleTypeInt : ArcroleType, AbstractRoleTypeInt
	{
	}
}
