using System.Xml;

namespace Pelvitia.XML.XLink.Datamodel
{
	/// <summary>
	/// Walks a document in document order and passes each element of xlink:type "extended" or
	/// "simple" to the handler.
	/// </summary>
	public class XLinkNodeFinder
	{
		private XLinkNodeFinderHandler handler;
		private DomIteratorForXLink iterator = new DomIteratorForXLink();

		public XLinkNodeFinder(XLinkNodeFinderHandler handler)
		{
			this.handler = handler;
		}

		public virtual void start(XmlNode node)
		{
			iterator.setInitialNode(node);
			for (XmlNode found = iterator.nextNode(); found != null; found = iterator.nextNode())
			{
				XmlElement elm = (XmlElement)found;
				string type = elm.GetAttribute("type", "http://www.w3.org/1999/xlink");
				if ("extended" == type)
				{
					handler.foundExtendedLink(elm);
				}
				else if ("simple" == type)
				{
					handler.foundSimpleLink(elm);
				}
			}
		}
	}
}
