namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// Selects instance elements.
	/// </summary>
	public interface InstanceElementFilter
	{
		bool accept(InstanceElement insElem);
	}
}
