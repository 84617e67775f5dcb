namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>
	/// An xs:documentation annotation.
	/// </summary>
	public interface XSDocumentation : Annotation
	{
	}
}
