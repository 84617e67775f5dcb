using System.Collections;
using System.Xml;
using System.Xml.Schema;
using Pelvitia.XML.XLink.Processor;

namespace Pelvitia.XML.XPointer.Util
{
	/// <summary>
	/// The elements of a document by ID, for shorthand pointers, element() and id(). In strict
	/// mode an attribute is an ID when the DTD or the schema (after validation) declares it so,
	/// or when it is xml:id; in loose mode any attribute named "id" without a namespace counts
	/// as well. The first element with an ID wins.
	/// </summary>
	internal class IdIndexHash
	{
		internal const string ID_MODE_PROPERTY = "http://www.pelvitia.com/xml/xlink/id-mode";

		private Hashtable impl = new Hashtable();
		private XmlDocument doc;

		internal IdIndexHash(XmlDocument doc, bool loose)
		{
			this.doc = doc;
			index(doc.DocumentElement, loose);
		}

		/// <summary>
		/// Whether the id-mode property is "loose"; without properties the mode is strict.
		/// </summary>
		internal static bool isLooseMode(XLinkProperties properties)
		{
			return properties != null && "loose".Equals(properties.get(ID_MODE_PROPERTY));
		}

		internal XmlDocument Document
		{
			get { return doc; }
		}

		/// <summary>
		/// The element with the ID, or null.
		/// </summary>
		internal XmlElement getElement(string id)
		{
			XmlElement elem = (XmlElement)impl[id];
			return (elem != null) ? elem : doc.GetElementById(id);
		}

		private void index(XmlElement elem, bool loose)
		{
			if (elem == null)
			{
				return;
			}
			foreach (XmlAttribute attr in elem.Attributes)
			{
				bool isId = ("id" == attr.LocalName && "http://www.w3.org/XML/1998/namespace" == attr.NamespaceURI)
					|| (loose && "id" == attr.LocalName && attr.NamespaceURI.Length == 0)
					|| (attr.SchemaInfo != null && attr.SchemaInfo.SchemaType != null && attr.SchemaInfo.SchemaType.TypeCode == XmlTypeCode.Id);
				if (isId && !impl.ContainsKey(attr.Value))
				{
					impl[attr.Value] = elem;
				}
			}
			for (XmlNode child = elem.FirstChild; child != null; child = child.NextSibling)
			{
				if (child is XmlElement)
				{
					index((XmlElement)child, loose);
				}
				else if (child is XmlEntityReference)
				{
					for (XmlNode n = child.FirstChild; n != null; n = n.NextSibling)
					{
						index(n as XmlElement, loose);
					}
				}
			}
		}
	}
}
