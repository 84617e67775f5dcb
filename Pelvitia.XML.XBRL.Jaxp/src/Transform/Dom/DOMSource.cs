using System;
using System.Xml;

namespace Pelvitia.XML.XBRL.Jaxp.Transform.Dom
{
	/// <summary>
	/// A DOM node as transformation input (port of javax.xml.transform.dom.DOMSource).
	/// </summary>
	public class DOMSource : Source
	{
		public DOMSource(XmlNode node)
		{
			Node = node;
		}

		public DOMSource(XmlNode node, string systemId)
		{
			Node = node;
			SystemId = systemId;
		}

		public virtual XmlNode Node { get; set; }

		public virtual string SystemId { get; set; }
	}

	/// <summary>
	/// A DOM document that receives a transformation's result (port of
	/// javax.xml.transform.dom.DOMResult). The result nodes are appended to Document; without
	/// one, a new document is made and set as Document.
	/// </summary>
	public class DOMResult : Result
	{
		public DOMResult(XmlDocument document, string systemId)
		{
			Document = document;
			SystemId = systemId;
		}

		public virtual XmlDocument Document { get; set; }

		public virtual string SystemId { get; set; }
	}
}
