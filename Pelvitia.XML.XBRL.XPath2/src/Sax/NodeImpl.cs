using System;

using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xsc;
using NamespacePrefixMap = Pelvitia.XML.XBRL.XPath2.DM.NamespacePrefixMap;

namespace Pelvitia.XML.XBRL.XPath2.Sax
{
	internal abstract class NodeImpl : DM.Node
	{
		protected internal Node nodeRef;
		internal ContainerNodeImpl m_parent;
		internal RootNodeImpl root;
		internal int index;
		internal NodeImpl nextSibling;
		protected internal readonly int m_schemaNode;
		protected internal readonly int m_schemaTypeNode;
		internal ItemSequence typedValues;

		/// <summary>
		/// The constructor.
		/// </summary>
		/// <param name="index">
		/// Current document order position. 
		/// </param>
		internal NodeImpl(int index)
			: this(index, -1, -1, null)
		{}

		/// <summary>
		/// The constructor.
		/// </summary>
		/// <param name="index">
		/// Current document order position. 
		/// </param>
		/// <param name="schemaNode">
		/// Schema node index. 
		/// </param>
		/// <param name="schemaTypeNode">
		/// Node index related to type definition. 
		/// </param>
		/// <param name="parent">
		/// Container node. 
		/// </param>
		internal NodeImpl(
			int index,
			int schemaNode,
			int schemaTypeNode,
			ContainerNodeImpl parent)
		{
			// The index is the document-order position; GeneratedId and attribute equality depend
			// on it.
			this.index = index;
			m_parent = parent;
			nextSibling = null;
			// Parentless nodes get no root here; subclasses such as attributes must set root
			// themselves.
			if (parent != null)
			{
				root = parent.root;
				// Construction links the node into the parent's child list, so nodes must be
				// created in document order.
				parent.appendChild(this);
			}
			m_schemaNode = schemaNode;
			m_schemaTypeNode = schemaTypeNode;
			typedValues = null;
			nodeRef = null;
		}

		/// <summary>
		/// Returns an iterator over this single node.
		/// </summary>
		public SafeItemIterator toItemIterator()
		{
			return
				new AnonymousClassSafeItemIterator(this);
		}

		private class AnonymousClassSafeItemIterator : SafeItemIterator
		{
			private NodeImpl enclosingInstance;

			public AnonymousClassSafeItemIterator(NodeImpl enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}

			private void InitBlock(NodeImpl enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			public NodeImpl Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
			}

			internal bool retrieved;

			public virtual Item next()
			{
				// A single-use iterator that yields this node once and null after that.
				if (!retrieved)
				{
					retrieved = true;
					return Enclosing_Instance;
				}
				return null;
			}
		}

		// ********************************************************************

		/// <summary>
		/// Returns the node kind: nodekind('node') = true. 
		/// </summary>
		/// <returns>true. </returns>
		virtual public bool IsNode()
		{
			return true;
		}

		// ********************************************************************

		/// <returns>Custom type. </returns>
		abstract public byte Type
		{
			get;
		}

		/// <summary>
		/// Returns the public identifier. 
		/// </summary>
		/// <returns>Always null. </returns>
		virtual public string PublicId
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the system identifier of the root node. 
		/// </summary>
		/// <returns>
		/// The system identifier of the document containing this node.
		/// </returns>
		virtual public string SystemId
		{
			get
			{
				return Root.SystemId;
			}
		}

		/// <summary>
		/// Returns the line number of the parent node.
		/// </summary>
		/// <returns>the line number. </returns>
		virtual public int LineNumber
		{
			get
			{
				// Reports the parent's line, so a node without a parent throws here.
				return Parent.LineNumber;
			}
		}

		/// <summary>
		/// In sax specification, not implemented.
		/// Always return -1.
		/// </summary>
		/// <returns>Always -1. </returns>
		virtual public int ColumnNumber
		{
			get
			{
				return -1;
			}
		}

		// ********************************************************************

		abstract public string StringValue
		{
			get;
		}

		abstract public SafeItemIterator Children
		{
			get;
		}

		virtual public SafeItemIterator TypedValue
		{
			get
			{
				ItemSequence typedValues = this.typedValues;
				if (typedValues == null)
				{
					return NullItemIterator.Instance;
				}

				return typedValues.iterator();
			}
		}

		/// <summary>
		/// The parent node of the current node.
		/// </summary>
		/// <seealso cref="DM.Node.Parent">
		/// </seealso>
		virtual public Node Parent
		{
			get
			{
				// When the parent has a replacement reference set through NodeRef, that reference
				// is returned instead of the parent itself.
				if (m_parent != null && m_parent.nodeRef != null)
				{
					return m_parent.nodeRef;
				}
				return m_parent;
			}
		}

		/// <summary>
		/// Return an iterator that walks the immediately following Siblings of
		/// the current node, in document order.
		/// </summary>
		/// <returns>
		/// An iterator guaranteed to
		/// return its items in document order.
		/// </returns>
		virtual public SafeItemIterator FollowingSiblings
		{
			get
			{
				return new NodeIteratorImpl(nextSibling);
			}
		}

		/// <summary>
		/// Returns the base URI of the parent.
		/// </summary>
		/// <returns>
		/// The base URI of the document containing the node.
		/// </returns>
		virtual public System.Uri URI
		{
			get
			{
				// URI and prefix map come from the parent; calling them on a parentless node
				// throws NullReferenceException.
				return m_parent.URI;
			}
		}

		/// <summary>
		/// Returns the document URI of this node.
		/// If this node is not a Document Node the method returns null.
		/// </summary>
		/// <returns>
		/// always null insted of the parent document.
		/// </returns>
		virtual public System.Uri DocumentURI
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Return a map of in-scope prefix mappings for the current node.
		/// The map obtained from the object itself with the parent node.
		/// </summary>
		/// <returns>
		/// The in-scope namespaces, represented as an object that implements
		/// NamespacePrefixMap.
		/// </returns>
		virtual public NamespacePrefixMap NamespacePrefixMap
		{
			get
			{
				return m_parent.m_namespacePrefixMap;
			}
		}

		/// <summary>Always return false.</summary>
		virtual public bool IsId()
		{
			return false;
		}

		/// <summary>Always return false.</summary>
		virtual public bool IsIdRefs()
		{
			return false;
		}

		/// <summary>
		/// Not implemented, always return empty list
		/// </summary>
		virtual public SafeItemIterator Attributes
		{
			get
			{
				return new NodeIteratorImpl(null);
			}
		}

		/// <summary>
		/// Returns a string which uniquely identifies this Node within this
		/// document.
		/// </summary>
		virtual public String GeneratedId
		{
			get
			{
				// Index 0 is left out of the id; for example, document 3 and index 17 give
				// "N3_17", while document 0 gives "N17".
				int docIndex = root.DocumentIndex;
				if (0 == docIndex)
					return "N" + Convert.ToString(index);
				else
					return "N" + Convert.ToString(docIndex) + "_"
						+ Convert.ToString(index);
			}
		}

		abstract public Name Name
		{
			get;
		}

		/// <summary>
		/// The root node of the current node.
		/// </summary>
		/// <seealso cref="DM.Node.Root">
		/// </seealso>
		virtual public RootNode Root
		{
			get
			{
				if (root != null && root.nodeRef != null)
				{
					return (RootNode)root.nodeRef;
				}
				return root;
			}
		}

		/// <summary>
		/// See Node.SchemaCorpus.
		/// </summary>
		/// <seealso cref="DM.Node.SchemaCorpus">
		/// </seealso>
		virtual public SchemaCorpus SchemaCorpus
		{
			get
			{
				return root.SchemaCorpus;
			}
		}

		/// <summary>
		/// See Node.SchemaNode.
		/// </summary>
		/// <seealso cref="DM.Node.SchemaNode">
		/// </seealso>
		virtual public int SchemaNode
		{
			get
			{
				return m_schemaNode;
			}
		}

		/// <summary>
		/// See Node.SchemaTypeNode.
		/// </summary>
		/// <seealso cref="DM.Node.SchemaTypeNode">
		/// </seealso>
		virtual public int SchemaTypeNode
		{
			get
			{
				// An explicit type wins; otherwise the type comes from the element or attribute
				// declaration; -1 means unknown.
				if (m_schemaTypeNode != -1)
				{
					return m_schemaTypeNode;
				}
				if (m_schemaNode != -1)
				{
					SchemaCorpus corpus = root.SchemaCorpus;
					int nodeType = corpus.getNodeType(m_schemaNode);
					switch (nodeType)
					{
						case 513: // element declaration
							return corpus.getTypeOfElem(m_schemaNode);

						case 514: // attribute declaration
							return corpus.getTypeOfAttr(m_schemaNode);

						default:
							break;
					}
				}
				return -1;
			}
		}

		protected internal virtual NameTable NameTable
		{
			get
			{
				return root.NameTable;
			}
		}

		/// <summary>
		/// Compare document order of a Node to another Node.
		/// This method assumes this and node belong to the same document.
		/// Returns 0 with this and Node object pointing same.
		/// Returns -1 if this node precedes the Node given by the argument.
		/// Returns 1 if this node follows the Node.
		/// </summary>
		virtual public int compareTo(DM.Node node)
		{
			// Returns 0 for the same node, -1 if this node comes first and 1 if it comes later;
			// nodes in different documents are ordered by their roots.
			if (isSameAs(node))
			{
				return 0;
			}

			DM.Node rootThis = Root;
			DM.Node rootThat = node.Root;

			if (rootThis.isSameAs(rootThat))
			{
				DM.Node n;
				//
				// Calculate distances from the both self to the root node.
				//
				int distanceThis = 0;
				n = this;
				// Depth counts Parent steps to the root; this loop never ends if the Parent chain
				// does not reach the root.
				while (!n.isSameAs(rootThis))
				{
					n = n.Parent;
					distanceThis++;
				}
				int distanceNode = 0;
				n = node;
				while (!n.isSameAs(rootThat))
				{
					n = n.Parent;
					distanceNode++;
				}
				DM.Node thisCursor = this;
				DM.Node nodeCursor = node;
				//
				// Calculate the number of the offset to get to the same level  
				//
				int i;
				if (distanceThis > distanceNode)
				{
					for (i = 0; i < distanceThis - distanceNode; i++)
					{
						thisCursor = thisCursor.Parent;
					}
					// After lifting the deeper node to the same depth, reaching the other node
					// means that node is an ancestor, and ancestors come first.
					if (thisCursor.isSameAs(nodeCursor))
					{
						return 1;
					}
				}
				else if (distanceNode > distanceThis)
				{
					for (i = 0; i < distanceNode - distanceThis; i++)
					{
						nodeCursor = nodeCursor.Parent;
					}
					if (nodeCursor.isSameAs(thisCursor))
					{
						return -1;
					}
				}
				else
				{
					// Level is same.
				}
				DM.Node thisParent;
				DM.Node nodeParent;
				thisParent = thisCursor.Parent;
				nodeParent = nodeCursor.Parent;
				//
				// Go ahead in the same level until they have the same parent node.
				//
				while (!thisParent.isSameAs(nodeParent))
				{
					thisCursor = thisParent;
					nodeCursor = nodeParent;
					thisParent = thisParent.Parent;
					nodeParent = nodeParent.Parent;
				}
				//
				// Compare the positions in the level.
				//
				//
				// Go through the child nodes until one of the two is found.
				//
				int ii;
				SafeItemIterator cc = thisParent.Children;
				Node nn;
				ii = 0;
				// Whichever sibling shows up first among the children comes first in document
				// order.
				while (null != (nn = (Node)cc.next()))
				{
					if (thisCursor.isSameAs(nn))
					{
						return -1; // This is the first.
					}
					if (nodeCursor.isSameAs(nn))
					{
						return 1; // Node is the first.
					}
					ii++;
				}
			}
			// Also reached when the two cursors are not found among the children, for example
			// attributes, whose Children list does not hold them.
			return root.compareRootTo(node.Root);
		}

		// ********************************************************************

		/// <summary>Not implemented.</summary>
		virtual public bool matchesId(String name)
		{
			return false;
		}

		/// <summary>Not implemented.</summary>
		/// <returns>Always null. </returns>
		virtual public String getAttributeValue(Name name)
		{
			return null;
		}

		/// <summary>Not implemented.</summary>
		/// <returns>Always null. </returns>
		virtual public Node getAttribute(Name name)
		{
			return null;
		}

		/// <summary>
		/// Return unparsed entity uri from the root node.
		/// </summary>
		/// <param name="name">
		/// Entity name.
		/// </param>
		/// <returns>
		/// Unparsed entity uri.
		/// </returns>
		virtual public String getUnparsedEntityURI(String name)
		{
			return root.getUnparsedEntityURI(name);
		}

		/// <summary>Not implemented, always return null.</summary>
		/// <returns>Always null. </returns>
		virtual public AtomicBooleanValue isNilled()
		{
			return null;
		}

		virtual public bool isSameAs(DM.Node node)
		{
			return this == node;
		}

		// ********************************************************************

		virtual internal bool canStrip()
		{
			return false;
		}

		protected internal virtual int getTypeOfAttr(int attr)
		{
			if (attr == -1)
			{
				return -1;
			}
			return SchemaCorpus.getTypeOfAttr(attr);
		}

		internal virtual DM.Node NodeRef
		{
			set
			{
				nodeRef = value;
			}
		}
	}
}
