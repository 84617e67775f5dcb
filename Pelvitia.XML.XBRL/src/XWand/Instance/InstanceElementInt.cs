namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// Operations on an instance element that only the data model uses.
	/// </summary>
	public interface InstanceElementInt : InstanceElement
	{
		bool hasChildren();
	}
}
