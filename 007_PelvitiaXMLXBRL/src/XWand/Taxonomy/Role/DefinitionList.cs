namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role
{
	/// <summary>
	/// Read-only list of definitions.
	/// </summary>
	public interface DefinitionList
	{
	}
}
