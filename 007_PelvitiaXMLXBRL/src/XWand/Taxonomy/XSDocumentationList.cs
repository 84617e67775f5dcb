namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>
	/// Read-only list of xs:documentation annotations.
	/// </summary>
	public interface XSDocumentationList
	{
	}
}
