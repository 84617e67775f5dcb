namespace Pelvitia.XML.XBRL.XWand.Helper
{
	/// <summary>
	/// Marks the classes that use the URIs of XBRLNamespaceURIs_Fields.
	/// </summary>
	public interface XBRLNamespaceURIs
	{
	}
}
