namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// A tuple of an instance.
	/// </summary>
	public interface Tuple : UserElement
	{
		bool hasAllRequiredChildren();
		void insertChild(InstanceElement child, InstanceElement ref_Renamed);
		bool removeChild(InstanceElement child);
	}
}
