namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role
{
	/// <summary>
	/// A link:arcroleType definition.
	/// </summary>
	public interface ArcroleType
	{
	}
}
