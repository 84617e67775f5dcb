namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// A linkbase document of a taxonomy set.
	/// </summary>
	public interface Linkbase : XBRLDocument, DocumentationHolder
	{
	}
}
