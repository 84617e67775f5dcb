namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// Read-only list of instance elements.
	/// </summary>
	public interface InstanceElementList
	{
		InstanceElement get(int index);
		int size();
	}
}
