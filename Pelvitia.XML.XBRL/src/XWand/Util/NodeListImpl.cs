using System;
using System.Collections;
using System.Xml;

namespace Pelvitia.XML.XBRL.XWand.Util
{
	/// <summary>A node list filled with add; it is not live.</summary>
	public class NodeListImpl : XmlNodeList
	{
		private ArrayList m_nodes;

		public NodeListImpl()
		{
			m_nodes = new ArrayList();
		}

		public NodeListImpl(int capacity)
		{
			m_nodes = new ArrayList(capacity);
		}

		public void add(XmlNode node)
		{
			m_nodes.Add(node);
		}

		public override int Count
		{
			get { return m_nodes.Count; }
		}

		/// <summary>The node at the index, null out of range as with any XmlNodeList.</summary>
		public override XmlNode Item(int index)
		{
			return (index >= 0 && index < m_nodes.Count) ? (XmlNode)m_nodes[index] : null;
		}

		public override IEnumerator GetEnumerator()
		{
			return m_nodes.GetEnumerator();
		}
	}

	/// <summary>Enumerates the first enumerator, then the second.</summary>
	public class UnionEnumerator : IEnumerator
	{
		private IEnumerator m_a;
		private IEnumerator m_b;
		private bool m_inB;

		public UnionEnumerator(IEnumerator a, IEnumerator b)
		{
			m_a = a;
			m_b = b;
		}

		public bool MoveNext()
		{
			if (!m_inB)
			{
				if (m_a.MoveNext())
				{
					return true;
				}
				m_inB = true;
			}
			return m_b.MoveNext();
		}

		public object Current
		{
			get { return m_inB ? m_b.Current : m_a.Current; }
		}

		public void Reset()
		{
			m_a.Reset();
			m_b.Reset();
			m_inB = false;
		}
	}

	/// <summary>Sorting that keeps equal items in their order.</summary>
	public sealed class Sorter
	{
		private Sorter() {}

		/// <summary>Sorts the list in place by the comparer; equal items keep their order.</summary>
		public static void sort(IList list, IComparer comparer)
		{
			object[] items = new object[list.Count];
			list.CopyTo(items, 0);
			object[] tmp = new object[items.Length];
			mergeSort(items, tmp, 0, items.Length, comparer);
			for (int i = 0; i < items.Length; i++)
			{
				list[i] = items[i];
			}
		}

		private static void mergeSort(object[] a, object[] tmp, int from, int to, IComparer c)
		{
			if (to - from < 2)
			{
				return;
			}
			int mid = (from + to) / 2;
			mergeSort(a, tmp, from, mid, c);
			mergeSort(a, tmp, mid, to, c);
			int i = from, j = mid, k = from;
			while (i < mid && j < to)
			{
				tmp[k++] = (c.Compare(a[j], a[i]) < 0) ? a[j++] : a[i++];
			}
			while (i < mid) tmp[k++] = a[i++];
			while (j < to) tmp[k++] = a[j++];
			Array.Copy(tmp, from, a, from, to - from);
		}
	}

	/// <summary>
	/// Where a node sits in its document: the child indexes from the document down to it, and
	/// for an attribute also its name. The same node is found again in a copy of the document.
	/// </summary>
	[Serializable]
	public sealed class NodeLocator
	{
		private int[] m_path;
		private string m_attrNamespaceURI;
		private string m_attrLocalName;

		public NodeLocator(XmlDocument doc, XmlNode node)
		{
			if (node.NodeType == XmlNodeType.Attribute)
			{
				XmlAttribute attr = (XmlAttribute)node;
				m_attrNamespaceURI = attr.NamespaceURI;
				m_attrLocalName = attr.LocalName;
				node = attr.OwnerElement;
			}
			ArrayList path = new ArrayList();
			for (XmlNode n = node; n != null && n != doc; n = n.ParentNode)
			{
				int index = 0;
				for (XmlNode s = n.PreviousSibling; s != null; s = s.PreviousSibling)
				{
					index++;
				}
				path.Insert(0, index);
			}
			m_path = (int[])path.ToArray(typeof(int));
		}

		/// <summary>The node at the recorded place in the document, or null when there is none.</summary>
		public XmlNode getNode(XmlDocument doc)
		{
			XmlNode n = doc;
			for (int i = 0; i < m_path.Length && n != null; i++)
			{
				n = n.ChildNodes.Item(m_path[i]);
			}
			if (n != null && m_attrLocalName != null)
			{
				return n.Attributes != null ? n.Attributes.GetNamedItem(m_attrLocalName, m_attrNamespaceURI) : null;
			}
			return n;
		}
	}

	/// <summary>Message texts of the XML utilities ("UtilMessages.xml").</summary>
	internal sealed class UtilMessages : Pelvitia.XML.XBRL.Support.MessageResolver
	{
		internal UtilMessages() : base(null)
		{
		}

		protected override string FileName
		{
			get { return "UtilMessages.xml"; }
		}
	}
}
