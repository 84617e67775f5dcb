namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// A locator of a label link.
	/// </summary>
	public interface LabelLocator : Locator
	{
	}
}
