namespace Pelvitia.XML.XPointer.Location
{
	/// <summary>
	/// A range between two points in document order.
	/// </summary>
	public interface Range : Location
	{
		bool equals(Range src);
		bool isCollaspedRange();
	}
}
