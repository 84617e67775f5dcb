namespace Pelvitia.XML.XBRL.XWand.Helper
{
	/// <summary>
	/// Marks the classes that use the words of XBRLWords_Fields.
	/// </summary>
	public interface XBRLWords
	{
	}
}
