namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// A tuple of an instance.
	/// </summary>
	public interface Tuple : UserElement
	{
		bool hasAllRequiredChildren();
	}
}
