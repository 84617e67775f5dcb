namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// A locator of a presentation link.
	/// </summary>
	public interface PresentationLocator : Locator
	{
	}
}
