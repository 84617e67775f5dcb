using System.Xml;

namespace Pelvitia.XML.XPointer.Location
{
	/// <summary>
	/// A node location.
	/// </summary>
	public interface XPNode : Location
	{
		XmlNode RawNode { get; }
	}
}
