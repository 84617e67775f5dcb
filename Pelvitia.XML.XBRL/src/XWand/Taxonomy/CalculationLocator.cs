namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// A locator of a calculation link.
	/// </summary>
	public interface CalculationLocator : Locator
	{
	}
}
