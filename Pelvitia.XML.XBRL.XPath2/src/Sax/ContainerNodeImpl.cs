/*
 * Base class for nodes that hold children. Children form a singly linked chain through firstChild,
 * lastChild and each child's nextSibling. The chain is filled by appendChild, which the NodeImpl
 * constructor calls for every node created with this container as its parent, so the chain follows
 * creation order. StringValue joins the string values of some children, and child nodes report the
 * prefix map held here.
 */
using System;
using System.Text;

using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Sax
{
	internal abstract class ContainerNodeImpl : NodeImpl
	{
		protected internal NodeImpl firstChild;
		protected internal NodeImpl lastChild;

		override public SafeItemIterator Children
		{
			get
			{
				return new NodeIteratorImpl(firstChild);
			}
		}

		protected internal string systemId;

		protected internal DM.NamespacePrefixMap m_namespacePrefixMap;

		override public string StringValue
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				ItemIterator ii = Children;
				try
				{
					Node n;
					while (null != (n = (Node)ii.next()))
					{
						// Only element, root and text children contribute to the string; child
						// nodes of other kinds add nothing.
						switch (n.Type)
						{
							case Node_Fields.ELEMENT:
							case Node_Fields.ROOT:
							case Node_Fields.TEXT:
								sb.Append(n.StringValue);
								break;
						}
					}
				}
				catch (XPathException xx)
				{
					// An XPathException raised while reading the children is rethrown as
					// XPathRuntimeException carrying the same message.
					throw new XPathRuntimeException(xx.Message);
				}
				return sb.ToString();
			}
		}

		override public DM.NamespacePrefixMap NamespacePrefixMap
		{
			get
			{
				return m_namespacePrefixMap;
			}
		}

		/// <summary>
		/// The container node.
		/// </summary>
		/// <param name="index">
		/// Current document order position.
		/// </param>
		internal ContainerNodeImpl(int index, DM.NamespacePrefixMap nsMap)
			: base(index)
		{
			m_namespacePrefixMap = nsMap;
		}

		internal ContainerNodeImpl(
			int index,
			int schemaNode,
			int schemaTypeNode,
			ContainerNodeImpl parent,
			DM.NamespacePrefixMap nsMap) : base(index, schemaNode, schemaTypeNode, parent)
		{
			m_namespacePrefixMap = nsMap;
		}

		protected internal virtual void appendChild(NodeImpl child)
		{
			// The first child becomes both ends of the chain. Later children are linked after
			// lastChild, so each append takes constant time and keeps insertion order.
			if (lastChild == null)
			{
				firstChild = lastChild = child;
				return;
			}
			lastChild.nextSibling = child;
			lastChild = child;
		}
	}
}
