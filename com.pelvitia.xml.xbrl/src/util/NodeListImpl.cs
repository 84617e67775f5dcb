using System;
using System.Collections;
using System.Xml;

namespace com.pelvitia.xml.xbrl.util
{
	/// <summary>
	/// A node list that is filled by addNode, for node groups that are not the children of one
	/// node (segment and scenario contents, footnote nodes, created elements).
	/// </summary>
	public class NodeListImpl : XmlNodeList
	{
		private ArrayList nodes = new ArrayList();

		public void addNode(XmlNode node)
		{
			nodes.Add(node);
		}

		public override int Count
		{
			get { return nodes.Count; }
		}

		public override XmlNode Item(int index)
		{
			return (index >= 0 && index < nodes.Count) ? (XmlNode) nodes[index] : null;
		}

		public override IEnumerator GetEnumerator()
		{
			return nodes.GetEnumerator();
		}
	}
}
