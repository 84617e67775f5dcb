namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>
	/// A part (one child element) of a reference resource.
	/// </summary>
	public interface Part
	{
	}
}
