using System.Xml;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// A label resource of a label link.
	/// </summary>
	public interface Label : Resource
	{
		XmlDocumentFragment LabelElements {get;set;}
		string LabelElementsAsString {get;set;}
	}
}
