// Stand-in for the MSXML 3.0 COM interop (namespace xmllib, DOMDocument30Class) that no package
// registry serves. It carries only the members that com.pelvitia.xml.xbrl calls (segment,
// scenario and footnote contents handed out as MSXML node lists) and works over System.Xml:
// each MSXML object wraps the System.Xml node it stands for.
using System;
using System.Collections;
using System.Xml;

namespace xmllib
{
	/// <summary> The DOM node types (the same numbers as System.Xml.XmlNodeType).</summary>
	public enum DOMNodeType
	{
		NODE_ELEMENT = 1,
		NODE_TEXT = 3,
		NODE_CDATA_SECTION = 4
	}

	public interface IXMLDOMNode
	{
		DOMNodeType nodeType { get; }
		string nodeName { get; }
		string namespaceURI { get; }
		object nodeValue { get; set; }
		IXMLDOMNamedNodeMap attributes { get; }
		IXMLDOMNodeList childNodes { get; }
		bool hasChildNodes();
		IXMLDOMNode appendChild(IXMLDOMNode newChild);
	}

	public interface IXMLDOMElement : IXMLDOMNode
	{
		void setAttribute(string name, object value);
	}

	public interface IXMLDOMAttribute : IXMLDOMNode
	{
	}

	public interface IXMLDOMNodeList : IEnumerable
	{
		int length { get; }
		IXMLDOMNode this[int index] { get; }
		IXMLDOMNode get_item(int index);
	}

	public interface IXMLDOMNamedNodeMap : IEnumerable
	{
		int length { get; }
		IXMLDOMNode this[int index] { get; }
		IXMLDOMNode get_item(int index);
	}

	public interface IXMLDOMDocument : IXMLDOMNode
	{
		IXMLDOMElement createElement(string tagName);
		IXMLDOMNode createTextNode(string data);
		IXMLDOMNode createCDATASection(string data);
		IXMLDOMNode createNode(object type, string name, string namespaceURI);
	}

	/// <summary> An MSXML 3.0 document: a System.Xml document underneath.</summary>
	public class DOMDocument30Class : XMLDOMNode, IXMLDOMDocument
	{
		public DOMDocument30Class() : base(new XmlDocument())
		{
		}

		private XmlDocument Doc
		{
			get { return (XmlDocument) node; }
		}

		public IXMLDOMElement createElement(string tagName)
		{
			return new XMLDOMNode(Doc.CreateElement(tagName));
		}

		public IXMLDOMNode createTextNode(string data)
		{
			return new XMLDOMNode(Doc.CreateTextNode(data));
		}

		public IXMLDOMNode createCDATASection(string data)
		{
			return new XMLDOMNode(Doc.CreateCDataSection(data));
		}

		public IXMLDOMNode createNode(object type, string name, string namespaceURI)
		{
			return new XMLDOMNode(Doc.CreateNode((XmlNodeType) Convert.ToInt32(type), name, namespaceURI));
		}
	}

	/// <summary> Any MSXML node, wrapping its System.Xml node.</summary>
	public class XMLDOMNode : IXMLDOMElement, IXMLDOMAttribute
	{
		internal readonly XmlNode node;

		internal XMLDOMNode(XmlNode node)
		{
			this.node = node;
		}

		public DOMNodeType nodeType
		{
			get { return (DOMNodeType) (int) node.NodeType; }
		}

		public string nodeName
		{
			get { return node.Name; }
		}

		public string namespaceURI
		{
			get { return node.NamespaceURI; }
		}

		public object nodeValue
		{
			get { return node.Value; }
			set { node.Value = (string) value; }
		}

		public IXMLDOMNamedNodeMap attributes
		{
			get { return node.Attributes == null ? null : new NodeList(node.Attributes); }
		}

		public IXMLDOMNodeList childNodes
		{
			get { return new NodeList(node.ChildNodes); }
		}

		public bool hasChildNodes()
		{
			return node.HasChildNodes;
		}

		public IXMLDOMNode appendChild(IXMLDOMNode newChild)
		{
			node.AppendChild(((XMLDOMNode) newChild).node);
			return newChild;
		}

		public void setAttribute(string name, object value)
		{
			((XmlElement) node).SetAttribute(name, Convert.ToString(value));
		}
	}

	/// <summary> A live node list or attribute map over System.Xml.</summary>
	internal sealed class NodeList : IXMLDOMNodeList, IXMLDOMNamedNodeMap
	{
		private readonly XmlNodeList list;
		private readonly XmlAttributeCollection attrs;

		internal NodeList(XmlNodeList list)
		{
			this.list = list;
		}

		internal NodeList(XmlAttributeCollection attrs)
		{
			this.attrs = attrs;
		}

		public int length
		{
			get { return list != null ? list.Count : attrs.Count; }
		}

		public IXMLDOMNode this[int index]
		{
			get { return get_item(index); }
		}

		public IXMLDOMNode get_item(int index)
		{
			XmlNode n = list != null ? list[index] : attrs[index];
			return n == null ? null : new XMLDOMNode(n);
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < length; i++)
				yield return get_item(i);
		}
	}
}
