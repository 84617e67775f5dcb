/*
 * Represents a footnote resource whose content is an XML document fragment, stored in a
 * DocumentFragmentHolderImpl bound to the owning instance and reached through delegating members.
 * Setting content through FootnoteElements, or through FootnoteElementsAsXmlText, which first
 * parses text into a fragment, requires every element to be in the XHTML namespace and may run
 * validation of the footnote. Elements, ElementsAsString and FootnoteElementsAsString write to the
 * holder directly without these checks.
 */
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Util;
using System;
using System.Xml;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{

	[Serializable]
	public sealed class FootnoteImpl : ResourceImpl, Footnote, DocumentFragmentHolder
	{

		private DocumentFragmentHolder m_docFragHolder;
		private Instance m_instance;


		public FootnoteImpl(InstanceImpl instance, XBRLValidator validator, XBRLDataProperties xdProps) : base(validator, xdProps)
		{

			this.m_instance = instance;
			this.m_docFragHolder = new DocumentFragmentHolderImpl(instance);
		}


		public XmlDocumentFragment FootnoteElements
		{
			get
			{
				return Elements;
			}
			set
			{
				if (value != null)
				{
					checkNamespace(value);
					checkChildren(value);
				}
				Elements = value;
			}
		}

		public String FootnoteElementsAsString
		{
			get
			{
				return ElementsAsString;
			}
			set
			{
				ElementsAsString = value;
			}
		}

		public override ResourceEnumType ResourceType
		{
			get
			{
				return ResourceEnumType.RESOURCE_TYPE_FOOTNOTE;
			}
		}

		/// <summary>
		/// Walks the node and all its descendants depth-first. Only element nodes are tested, so
		/// text nodes and the fragment node itself pass. The first non-XHTML element throws 4192,
		/// carrying its namespace and name, the expected footnote name, and the node itself.
		/// </summary>
		private void checkNamespace(XmlNode node)
		{
			if (node.NodeType == XmlNodeType.Element)
			{
				String ns = node.NamespaceURI;
				String name = node.LocalName;
				if (ns == null || !XBRLStringManager.isXhtmlNsURI(ns))
				{
					String[] args = new String[]{ns, name, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI, XBRLWords_Fields.W_FOOTNOTE};
					Object[] detail = new Object[]{node};
					throw new XBRLDataException(4192, args, detail);
				}
			}
			XmlNode child = node.FirstChild;
			while (child != null)
			{
				checkNamespace(child);
				child = child.NextSibling;
			}
		}
		/// <summary>
		/// Validation runs only when a validator is set and the instance's taxonomy set is an
		/// unmodified TaxonomySetImpl; otherwise the content is accepted without it.
		/// </summary>
		internal void checkChildren(XmlDocumentFragment node)
		{
			TaxonomySetImpl tax = m_instance.TaxonomySet is TaxonomySetImpl ? (TaxonomySetImpl)m_instance.TaxonomySet : null;
			if (m_validator != null && tax != null && !tax.isModified())
			{
				ValidationUtils.validateFootnote(m_instance, node, m_validator);
			}
		}

		public XmlDocumentFragment Elements
		{
			get
			{
				return m_docFragHolder.Elements;
			}
			set
			{
				m_docFragHolder.Elements = value;
			}
		}

		public String ElementsAsString
		{
			get
			{
				return m_docFragHolder.ElementsAsString;
			}
			set
			{
				m_docFragHolder.ElementsAsString = value;
			}
		}

		public bool hasElements()
		{
			return m_docFragHolder.hasElements();
		}

		public bool hasString()
		{
			return m_docFragHolder.hasString();
		}

		/// <summary>
		/// Reads back as the fragment's OuterXml, or null when there is no content, and setting
		/// null clears the content.
		/// </summary>
		public String FootnoteElementsAsXmlText
		{
			get
			{
				if (FootnoteElements == null)
				{
					return null;
				}
				return FootnoteElements.OuterXml;
			}
			set
			{
				if (value == null)
				{
					this.FootnoteElements = null;
					return;
				}
				FootnoteElements = XMLUtils.getDocumentFragment(value);
			}
		}
	}
}
