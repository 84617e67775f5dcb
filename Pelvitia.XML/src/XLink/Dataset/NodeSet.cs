using System.Xml;

namespace Pelvitia.XML.XLink.Dataset
{
	/// <summary>
	/// The nodes a locator or resource stands for.
	/// </summary>
	public interface NodeSet
	{
		int Length { get; }
		XmlNode item(int index);
	}
}
