using System.Xml;

namespace Pelvitia.XML.XPointer.Location
{
	/// <summary>
	/// A point: a container node and an index into it.
	/// </summary>
	public interface Point : Location
	{
		XmlNode Container { get; }
		int Index { get; }
		bool equals(Point src);
		bool isCharacterPoint();
	}
}
