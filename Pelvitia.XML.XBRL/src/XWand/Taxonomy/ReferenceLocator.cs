namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// A locator of a reference link.
	/// </summary>
	public interface ReferenceLocator : Locator
	{
	}
}
