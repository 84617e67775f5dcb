/*
 * Wraps a DOM node as a user node owned by an XBRL document, limiting which node kinds may be
 * stored. XmlNode is not serialized, so GetObjectData turns the node into a byte buffer tagged
 * with its kind. The deserialization constructor rebuilds the node from that buffer. Both clear
 * the buffer and tag afterwards, so they exist only during serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;

using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Instance.Impl;
using Pelvitia.XML.XBRL.XWand.Util;

using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.User.Impl
{
	[Serializable]
	public class UserNodeImpl : UserNode, Anchor, ISerializable
	{
		/// <summary>
		/// Tags written with m_buf that tell the reader which conversion to use; unknown means no
		/// node was stored.
		/// </summary>
		private const short NODE_TYPE_UNKNOWN = 0;
		private const short NODE_TYPE_DOCUMENT = 1;
		private const short NODE_TYPE_DOCUMENT_FRAGMENT = 2;
		private const short NODE_TYPE_OTHER_NODE = 3;
		private short m_nodeType = NODE_TYPE_UNKNOWN;

		private XBRLDocument m_xbrlDoc;
		[NonSerializedAttribute]
		private XmlNode m_node;
		private String m_fid;
		private sbyte[] m_buf;

		public virtual XmlNode Node
		{
			get
			{
				return m_node;
			}

			// Document, fragment, element, processing instruction, comment, text, CDATA,
			// whitespace and entity reference nodes are accepted. Attributes and other kinds throw
			// ArgumentException, and a null value fails when NodeType is read.
			set
			{
				if (value.NodeType == XmlNodeType.Document
					|| value.NodeType == XmlNodeType.DocumentFragment
					|| value.NodeType == XmlNodeType.Element
					|| value.NodeType == XmlNodeType.ProcessingInstruction
					|| value.NodeType == XmlNodeType.Comment
					|| value.NodeType == XmlNodeType.Text
					|| value.NodeType == XmlNodeType.CDATA
					|| value.NodeType == XmlNodeType.Whitespace
					|| value.NodeType == XmlNodeType.SignificantWhitespace
					|| value.NodeType == XmlNodeType.EntityReference)
				{
					m_node = value;
				}
				else
				{
					throw new ArgumentException();
				}
			}
		}

		public virtual String FragmentIdentifier
		{
			get
			{
				return m_fid;
			}
			set
			{
				m_fid = value;
			}
		}

		public virtual XBRLDocument OwnerDocument
		{
			get
			{
				return m_xbrlDoc;
			}
		}

		public virtual AnchorType AnchorType
		{
			get
			{
				return AnchorType.ANCHOR_TYPE_UNSPECIFIED;
			}
		}

		public UserNodeImpl(XBRLDocument xbrlDoc)
		{
			if (xbrlDoc == null)
			{
				throw new System.NullReferenceException();
			}

			m_xbrlDoc = xbrlDoc;
		}

		/// <summary>
		/// Fragments and other nodes are converted with a type resolver built from the owner
		/// document's validator, or with none when there is no validator. Whole documents need no
		/// resolver.
		/// </summary>
		public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo stream, StreamingContext context)
		{
			m_nodeType = NODE_TYPE_UNKNOWN;
			if (m_node != null)
			{
				if (m_node is XmlDocument)
				{
					m_nodeType = NODE_TYPE_DOCUMENT;
					m_buf = XMLUtils.convertDocumentToByteArray((XmlDocument)m_node);
				}
				else if (m_node is XmlDocumentFragment)
				{
					XMLUtils.NodeTypeResolver resolver = null;
					XBRLValidator validator = null;
					validator = XBRLUtils.getValidator(OwnerDocument);
					resolver = (validator != null) ? new NodeTypeResolverImpl(validator) : null;

					m_nodeType = NODE_TYPE_DOCUMENT_FRAGMENT;
					m_buf = XMLUtils.convertDocumentFragmentToByteArray((XmlDocumentFragment)m_node, resolver);
				}
				else
				{
					XMLUtils.NodeTypeResolver resolver = null;
					XBRLValidator validator = null;
					validator = XBRLUtils.getValidator(OwnerDocument);
					resolver = (validator != null) ? new NodeTypeResolverImpl(validator) : null;

					m_nodeType = NODE_TYPE_OTHER_NODE;
					m_buf = XMLUtils.convertNodeToByteArray(m_node, resolver);
				}
			}

			Support.Support.DefaultWriteObject(stream, context, this);

			m_nodeType = NODE_TYPE_UNKNOWN;
			m_buf = null;
		}

		protected UserNodeImpl(SerializationInfo stream, StreamingContext context)
		{
			Pelvitia.XML.XBRL.Support.Support.DefaultReadObject(stream, context, this);

			if (m_buf != null)
			{
				if (m_nodeType == NODE_TYPE_DOCUMENT)
				{
					m_node = XMLUtils.convertByteArrayToDocument(m_buf);
				}
				else if (m_nodeType == NODE_TYPE_DOCUMENT_FRAGMENT)
				{
					// A fragment needs an empty document to be rebuilt in: an instance owner
					// supplies its own, and any other owner supplies its related taxonomy set's.
					// With no owner the node stays null.
					XBRLDocument owner = OwnerDocument;
					if (owner != null)
					{
						XmlDocument emptyDoc = (owner is InstanceImpl)
							? (owner as InstanceImpl).EmptyDocument
							: XBRLUtils.getRelatedTaxonomySet(owner).EmptyDocument;
						m_node = XMLUtils.convertByteArrayToDocumentFragment(emptyDoc, m_buf);
					}
				}
				else if (m_nodeType == NODE_TYPE_OTHER_NODE)
				{
					m_node = XMLUtils.convertByteArrayToNode(m_buf);
				}
			}

			m_nodeType = NODE_TYPE_UNKNOWN;
			m_buf = null;
		}

		public override String ToString()
		{
			String uri = Utils.getNonNullString(XBRLUtils.getNamespace(this));
			String lname = Utils.getNonNullString(XBRLUtils.getName(this));

			// Shows {namespace}name when a name is found, with a null namespace giving {}name;
			// otherwise it returns the default object text.
			return (lname.Length > 0) ? ("{" + uri + "}" + lname) : base.ToString();
		}
	}
}
