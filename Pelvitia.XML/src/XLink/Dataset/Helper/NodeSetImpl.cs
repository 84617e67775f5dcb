/*
 * Collects XML nodes in the order added and skips any already held, so merged node sets stay free
 * of duplicates.
 */
using System.Collections;
using System.Xml;

namespace Pelvitia.XML.XLink.Dataset.Helper
{
	/// <summary>
	/// A list of nodes without duplicates, in the order added.
	/// </summary>
	public sealed class NodeSetImpl : NodeSet
	{
		private ArrayList impl = new ArrayList();

		internal NodeSetImpl()
		{
		}

		public int Length
		{
			get { return impl.Count; }
		}

		public XmlNode item(int index)
		{
			return (XmlNode)impl[index];
		}

		internal void add(XmlNode node)
		{
			// Contains uses Equals, which for XmlNode is reference identity, so only the same node
			// object counts as a duplicate.
			if (!impl.Contains(node))
			{
				impl.Add(node);
			}
		}

		internal void add(NodeSet nodes)
		{
			for (int i = 0; i < nodes.Length; i++)
			{
				add(nodes.item(i));
			}
		}
	}
}
