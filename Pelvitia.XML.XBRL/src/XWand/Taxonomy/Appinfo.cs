namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>
	/// An xs:appinfo annotation.
	/// </summary>
	public interface Appinfo : Annotation
	{
	}
}
