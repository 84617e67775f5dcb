namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>
	/// Read-only list of reference parts.
	/// </summary>
	public interface PartList
	{
	}
}
