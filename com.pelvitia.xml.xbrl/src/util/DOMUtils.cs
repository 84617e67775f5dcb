using System;
using System.Text;
using System.Xml;

namespace com.pelvitia.xml.xbrl.util
{
	/// <summary>
	/// DOM helpers of the processor: child element lookup, text content, white-space
	/// normalisation, QName parts and namespace-aware attribute setting.
	/// </summary>
	public sealed class DOMUtils
	{
		private DOMUtils()
		{
		}

		/// <summary> Returns the child elements (not the deeper descendants) of elem that have the
		/// given namespace URI and local name, in document order.
		/// </summary>
		public static XmlNodeList getChildElementsByTagNameNS(XmlElement elem, string namespaceURI, string localName)
		{
			NodeListImpl list = new NodeListImpl();
			for (XmlNode n = elem.FirstChild; n != null; n = n.NextSibling)
			{
				if (n.NodeType == XmlNodeType.Element && n.LocalName == localName
					&& (n.NamespaceURI ?? "") == (namespaceURI ?? ""))
					list.addNode(n);
			}
			return list;
		}

		/// <summary> Returns the first node of the list, or null for an empty list.
		/// </summary>
		public static XmlNode getFirstNode(XmlNodeList list)
		{
			return (list == null || list.Count == 0) ? null : list[0];
		}

		/// <summary> Returns the text content of the node.
		/// </summary>
		public static string getString(XmlNode node)
		{
			return node == null ? "" : node.InnerText;
		}

		/// <summary> Replaces each run of white space by one blank and trims both ends; null gives
		/// the empty string.
		/// </summary>
		public static string normalizeSpace(string str)
		{
			if (str == null)
				return "";
			StringBuilder buf = new StringBuilder(str.Length);
			bool space = false;
			foreach (char c in str)
			{
				if (c == ' ' || c == '\t' || c == '\n' || c == '\r')
				{
					space = buf.Length > 0;
				}
				else
				{
					if (space)
						buf.Append(' ');
					space = false;
					buf.Append(c);
				}
			}
			return buf.ToString();
		}

		/// <summary> Returns the local part of a QName ("p:name" gives "name").
		/// </summary>
		public static string getLocalName(string qname)
		{
			int idx = qname.IndexOf(':');
			return idx < 0 ? qname : qname.Substring(idx + 1);
		}

		/// <summary> Returns the prefix of a QName, or the empty string when it has none.
		/// </summary>
		public static string getNamespacePrefix(string qname)
		{
			int idx = qname.IndexOf(':');
			return idx < 0 ? "" : qname.Substring(0, idx);
		}

		/// <summary> Returns the namespace URI that the prefix is bound to in the scope of elem, or
		/// null when a non-empty prefix is not declared.
		/// </summary>
		public static string getNamespaceURI(XmlElement elem, string prefix)
		{
			string uri = elem.GetNamespaceOfPrefix(prefix);
			if (uri.Length == 0 && prefix.Length > 0)
				return null;
			return uri;
		}

		/// <summary> Sets an attribute by qualified name and namespace URI on elem.
		/// </summary>
		public static void SetAttribute(XmlDocument doc, XmlElement elem, string qname, string namespaceURI, string value)
		{
			XmlAttribute attr = (namespaceURI == null || namespaceURI.Length == 0)
				? doc.CreateAttribute(qname)
				: doc.CreateAttribute(qname, namespaceURI);
			attr.Value = value;
			elem.SetAttributeNode(attr);
		}

		/// <summary> Sets an attribute by qualified name and namespace URI on elem.
		/// </summary>
		public static void SetAttribute(XmlElement elem, string qname, string namespaceURI, string value)
		{
			SetAttribute(elem.OwnerDocument, elem, qname, namespaceURI, value);
		}
	}
}
