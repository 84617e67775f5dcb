using System.Xml;

namespace Pelvitia.XML.XLink.Datamodel
{
	/// <summary>
	/// Receives the links XLinkNodeFinder finds.
	/// </summary>
	public interface XLinkNodeFinderHandler
	{
		void foundExtendedLink(XmlElement elm);
		void foundSimpleLink(XmlElement elm);
	}
}
