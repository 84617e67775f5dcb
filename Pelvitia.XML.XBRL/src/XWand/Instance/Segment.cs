using System.Xml;
namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// The segment of a context entity.
	/// </summary>
	public interface Segment
	{
		XmlDocumentFragment SegmentElements {get;set;}
		bool s_equals(Segment segment);
	}
}
