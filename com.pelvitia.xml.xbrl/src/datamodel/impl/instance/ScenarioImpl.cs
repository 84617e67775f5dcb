/*
 * Holds a scenario's content as a list of System.Xml nodes and converts it to and from xmllib DOM
 * node lists. getNodes copies the stored nodes into a fresh xmllib document and returns them;
 * setNodes copies the other way into a fresh XmlDocument and stores the result through Nodes.
 * getValue and getValues run XPath against the element set through ParentElement, resolving
 * prefixes registered with addNamespace, so both must be set before querying. Only text, CDATA and
 * element nodes are copied in either direction.
 */
using System;

using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.util;
using xmllib;

namespace com.pelvitia.xml.xbrl.datamodel.impl.instance
{
	/// <summary>
	/// Implementation class for Scenario
	/// </summary>
	[Serializable]
	public sealed class ScenarioImpl : Scenario, System.Runtime.Serialization.ISerializable
	{
		public String Name { get { return name;} set { name=value;}}
		private String name;

		/// <summary>
		/// Returns the node group of the Scenario.
		/// </summary>
		public System.Xml.XmlNodeList Nodes 
		{
			set
			{
				// A null list becomes an empty one, so Nodes is never null and getNodes can always
				// enumerate it.
				nodes=(value==null) ? new NodeListImpl() : value;
			}
			get
			{
				return nodes;
			}
		}


		[NonSerialized]
		private System.Xml.XmlNodeList nodes;

		/// <summary>
		/// Set the parent Element of the scenario.
		/// </summary>
		public System.Xml.XmlElement ParentElement
		{
			set
			{
				parentElement=value;
			}
		}
		[NonSerialized]
		private System.Xml.XmlElement parentElement;

		/// <summary>
		/// コンストラクタ
		/// シリアライズされた場合に生じる表現以外の初期化処理を行います。
		/// 
		/// 
		/// Constructor.
		/// Initializes the representations.
		/// </summary>
		public ScenarioImpl()
		{
			nodes=new NodeListImpl();
			this.name=null;
		}

		/// <summary>
		/// A new manager is created for every instance, so prefixes added with addNamespace do not
		/// survive serialization.
		/// </summary>
		System.Xml.XmlNamespaceManager namespaceManager=new System.Xml.XmlNamespaceManager(new System.Xml.NameTable());
		
		/// <summary>
		/// Constructor
		/// This method performs the initialization of the representation.
		/// </summary>
		public ScenarioImpl(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// GetObjectData writes nothing, so a deserialized instance gets only an empty node
			// list; name and parent element stay unset.
			nodes=new NodeListImpl();
		}

		/// <summary>
		/// Populates the serialization data. No data is written.
		/// </summary>
		public void  GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}
		
		public void addNamespace(String nspace, String uri)
		{
			namespaceManager.AddNamespace(nspace, uri);
		}
		
		/// <summary>
		/// Evaluates the XPath relative to the parent element and returns the Value of the first
		/// match, or null if nothing matches; System.Xml also gives null for an element match, so
		/// attribute or text() paths are needed to get content.
		/// </summary>
		public String getValue(String xpath)
		{
			System.Xml.XmlNode node=parentElement.SelectSingleNode(xpath, namespaceManager);
			if(node!=null)
			{
				return node.Value;
			}
			return null;
		}
		
		/// <summary>
		/// Returns an enumerator over the Value of each match in document order; it is empty when
		/// nothing matches.
		/// </summary>
		public System.Collections.IEnumerator getValues(String xpath)
		{
			System.Xml.XmlNodeList nodelist=parentElement.SelectNodes(xpath, namespaceManager);
			System.Collections.ArrayList list=new System.Collections.ArrayList();
            System.Collections.IEnumerator enumerator = nodelist.GetEnumerator();
			while(enumerator.MoveNext())
			{
				System.Xml.XmlNode node=(System.Xml.XmlNode) enumerator.Current;
				list.Add(node.Value);
			}
			return list.GetEnumerator();
		}
		
		/// <summary>
		/// Target document for getNode; each getNodes call replaces it before copying.
		/// </summary>
		private xmllib.IXMLDOMDocument doc;
		
		public IXMLDOMNodeList getNodes()
		{
			doc=new xmllib.DOMDocument30Class();
			xmllib.IXMLDOMElement element=doc.createElement("scenario");
            System.Collections.IEnumerator enumerator = nodes.GetEnumerator();
			while(enumerator.MoveNext())
			{
				System.Xml.XmlNode node=(System.Xml.XmlNode) enumerator.Current;
				getNode(node, element);
			}
			// Only the wrapper's children are returned, so the wrapper element itself is not part
			// of the result.
			return element.childNodes;
		}
		
		private System.Xml.XmlDocument xmlDoc;
		
		public void  setNodes(IXMLDOMNodeList list)
		{
			xmlDoc=new System.Xml.XmlDocument();
			System.Xml.XmlElement rootElement=xmlDoc.CreateElement("scenario");
			foreach (xmllib.IXMLDOMNode node in list)
			{
				setNode(node, rootElement);
			}
			// The copied nodes stay owned by this temporary document through the stored child
			// list.
			Nodes=rootElement.ChildNodes;
			// xmlDoc is needed only while setNode runs.
			xmlDoc=null;
		}
		/// <summary>
		/// Recursively copies one System.Xml node under domNode in doc; any other node type, such
		/// as a comment or processing instruction, is skipped together with its subtree.
		/// </summary>
		private void  getNode(System.Xml.XmlNode node, xmllib.IXMLDOMNode domNode)
		{
			if (node.NodeType == System.Xml.XmlNodeType.Text)
			{
				domNode.appendChild(doc.createTextNode(node.Value));
			}
			else if (node.NodeType == System.Xml.XmlNodeType.CDATA)
			{
				domNode.appendChild(doc.createCDATASection(node.Value));
			}
			else if (node.NodeType == System.Xml.XmlNodeType.Element)
			{
				xmllib.IXMLDOMElement element=((xmllib.IXMLDOMElement) doc.createNode(xmllib.DOMNodeType.NODE_ELEMENT, node.Name, node.NamespaceURI));
				System.Xml.XmlAttributeCollection attributes=node.Attributes;
                System.Collections.IEnumerator enumerator = attributes.GetEnumerator();
				while(enumerator.MoveNext())
				{
				    System.Xml.XmlAttribute attribute=(System.Xml.XmlAttribute)
					  enumerator.Current;
					// Attributes are copied by qualified name and value; only the element itself
					// is created with its namespace URI.
					element.setAttribute(attribute.Name, attribute.Value);
				}
				domNode.appendChild(element);
				if(node.HasChildNodes)
				{
					for(int i=0; i<node.ChildNodes.Count; i++)
					{
						getNode(node.ChildNodes[i], element);
					}
				}
			}
		}
		/// <summary>
		/// The reverse of getNode: copies an xmllib node into xmlDoc under node, recursing by index
		/// over its children and dropping unsupported node types.
		/// </summary>
		private void  setNode(xmllib.IXMLDOMNode domNode, System.Xml.XmlNode node)
		{
			if (domNode.nodeType == xmllib.DOMNodeType.NODE_TEXT)
			{
				node.AppendChild(xmlDoc.CreateTextNode(((System.String) domNode.nodeValue)));
			}
			else if (domNode.nodeType == xmllib.DOMNodeType.NODE_CDATA_SECTION)
			{
				node.AppendChild(xmlDoc.CreateCDataSection(((System.String) domNode.nodeValue)));
			}
			else if (domNode.nodeType == xmllib.DOMNodeType.NODE_ELEMENT)
			{
				System.Xml.XmlElement element=(System.Xml.XmlElement) xmlDoc.CreateNode(System.Xml.XmlNodeType.Element, domNode.nodeName, domNode.namespaceURI);
				xmllib.IXMLDOMNamedNodeMap attributes=domNode.attributes;
				for(int i=0; i<attributes.length; i++)
				{
					xmllib.IXMLDOMAttribute attribute=(xmllib.IXMLDOMAttribute) attributes.get_item(i);
					element.SetAttribute(attribute.nodeName, ((System.String) attribute.nodeValue));
				}
				node.AppendChild(element);
				if(domNode.hasChildNodes())
				{
					for(int i=0; i<domNode.childNodes.length; i++)
					{
						setNode(domNode.childNodes.get_item(i), element);
					}
				}
			}
		}
	}
}
