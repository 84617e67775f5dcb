namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// A locator of a definition link.
	/// </summary>
	public interface DefinitionLocator : Locator
	{
	}
}
