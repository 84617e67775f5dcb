using System.Xml;

namespace Pelvitia.XML.XLink.Dataset
{
	/// <summary>
	/// An element of xlink:type="title".
	/// </summary>
	public interface Title
	{
		XmlNode Definition { get; }
	}
}
