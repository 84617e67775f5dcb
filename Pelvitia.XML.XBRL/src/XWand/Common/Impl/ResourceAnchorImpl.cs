/*
 * Holds a resource together with the locator that defines it, and can render the pair as an XLink
 * resource element. Setting the resource checks a user resource against this anchor first, and
 * restores the previous one if that check throws. Only then does it move owner registration from
 * the old user resource to the new one. Once a locator is set, the locator setter accepts only a
 * replacement from the same document, and it rejects null. Rendering happens inside a lock on a
 * shared empty XmlDocument. It writes the xlink attributes, any user attributes and the titles,
 * then content chosen by resource type. Most failures to create an element or attribute are
 * swallowed, so the affected part is simply left out.
 */
using System;
using System.Xml;
using Pelvitia.XML.XBRL.XWand.Instance.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.User.Impl;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	[Serializable]
	public sealed class ResourceAnchorImpl:ResourceAnchor, Anchor, XBRLNamespaceURIs, XBRLWords
	{
		/// <summary>
		/// Supplies the owner document, the label, role, title and id attributes, and the titles of
		/// the rendered element. The parameterless constructor leaves it null.
		/// </summary>
		private Locator m_defLoc;
		/// <summary>
		/// Supplies the xml:lang value and the body content of the rendered element.
		/// </summary>
		private Resource m_resource;

		/* ========================================================================= */
		/* Implementations of Anchor, RelationLinkAnchor and ResourceAnchor interface*/
		public Resource Resource
		{
			get
			{
				return m_resource;
			}
			set
			{
				// The old value is kept so that a failed check can restore it and its owner
				// registration can be removed later.
				Resource _res = m_resource;
				m_resource = value;
				if (value is UserResourceImpl)
				{
					// The check runs before any owner list is touched, so a thrown SystemException
					// leaves both the field and the registrations as they were.
					try
					{
						((UserResourceImpl) value).checkChildren(this);
					}
					catch (SystemException e)
					{
						m_resource = _res;
						throw e;
					}
				}

				// The old registration is removed before the new one is added. Setting the same
				// user resource again therefore removes it and then adds it back.
				if (_res is UserResourceImpl)
				{
					((UserResourceImpl) _res).removeOwnerResourceAnchor(this);
				}

				if (value is UserResourceImpl)
				{
					((UserResourceImpl) value).addOwnerResourceAnchor(this);
				}
			}
		}

		public Locator DefinitionLocator
		{
			get
			{
				return m_defLoc;
			}
			set
			{
				if (value == null)
				{
					throw new NullReferenceException();
				}
				else
				{
					Locator loc = m_defLoc;
					// The same-document check is skipped while no locator is set yet, so the first
					// locator from any document is accepted.
					if (loc != null && value.OwnerDocument != loc.OwnerDocument)
					{
						// 'Locator' was not created in the same document
						throw new XBRLDataException(4195,null,null);
					}
					m_defLoc = value;
				}
			}
		}

		public bool DefinitionLocatorRegistered
		{
			get
			{
				// The cast expects the owner document to implement XBRLDocumentInt. Registered
				// means that document contains this exact locator.
				XWand.Common.Internal.XBRLDocumentInt doc = (XWand.Common.Internal.XBRLDocumentInt)OwnerDocument;
				return doc.containsLocator(m_defLoc);
			}
		}

		public XBRLDocument OwnerDocument
		{
			get
			{
				return m_defLoc.OwnerDocument;
			}
		}

		public XmlElement ResourceAsElement
		{
			get
			{
				// The property form always passes true, so it asks for the removal of namespace
				// declarations.
				return getResourceAsElement(true);
			}
		}

		/* ================================================================ */
		/* ResourceAnchor interface extension public methods                */

		public XmlElement getResourceAsElement(bool removeNsDecl)
		{
			// Both the locator and the resource are needed to render. If either is missing, the
			// result is null.
			if (m_defLoc != null && m_resource != null)
			{
				return createResource(m_defLoc, m_resource, removeNsDecl);
			}
			return null;
		}

		/* ============================================================ */
		/* Implementations of Anchor interface public methods           */
		public AnchorType AnchorType
		{
			get
			{
				return XWand.Common.AnchorType.ANCHOR_TYPE_UNSPECIFIED;
			}
		}
		/* ========================================================= */


		public ResourceAnchorImpl()
		{
		}

		public ResourceAnchorImpl(Locator defLoc)
		{
			if (defLoc == null)
			{
				throw new NullReferenceException();
			}
			m_defLoc = defLoc;
		}

		/* ******************************************************************* */
		/* (START) private methods in this class                               */
		/* *******************************************************************
		 * To build resource element                                           */
		private XmlElement createResource(Locator loc, Resource resource, bool removeNsDecl)
		{
			XBRLDocument xbrlDoc = loc.OwnerXLinkDecl.OwnerDocument;
			// An instance supplies its own empty document, and any other document uses its related
			// taxonomy set's empty document. Every element is built in that shared document, so
			// the lock serializes concurrent rendering.
			XmlDocument doc = xbrlDoc is InstanceImpl ? ((InstanceImpl) xbrlDoc).EmptyDocument : XBRLUtils.getRelatedTaxonomySet(xbrlDoc).EmptyDocument;
			lock (doc)
			{
				String role = loc.Role;
				String title = loc.Title;
				String label = loc.Label;
				String lang = resource.Language;
				String id = loc.Id;
				// The element's name and namespace come from this anchor. If the element can't be
				// created, null is returned before any attribute is written.
				XmlElement elem = createElementNS(xbrlDoc, doc, XBRLUtils.getNamespace(this), XBRLUtils.getName(this), removeNsDecl);
				if (elem == null)
				{
					return null;
				}

				/* type="resource" */
				setAttributeNS(xbrlDoc, elem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_TYPE, XBRLWords_Fields.W_RESOURCE, removeNsDecl);
				// Each optional attribute is written only when its value is non-null and
				// non-empty.
				if (label != null && label.Length > 0)
				{
					setAttributeNS(xbrlDoc, elem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_LABEL, label, removeNsDecl);
				}
				if (role != null && role.Length > 0)
				{
					setAttributeNS(xbrlDoc, elem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_ROLE, role, removeNsDecl);
				}
				if (title != null && title.Length > 0)
				{
					setAttributeNS(xbrlDoc, elem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_TITLE, title, removeNsDecl);
				}
				if (lang != null && lang.Length > 0)
				{
					// xml:lang is set straight through XMLUtils, so unlike the other attributes it
					// ignores removeNsDecl and its exceptions are not swallowed.
					XMLUtils.SetAttribute(elem, XBRLWords_Fields.W_XML_LANG, XBRLNamespaceURIs_Fields.XML_NS_URI, lang);
				}
				if (id != null && id.Length > 0)
				{
					// The id attribute passes W_EMPTY as its namespace argument rather than the
					// XLink namespace used above.
					setAttributeNS(xbrlDoc, elem, XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_ID, id, removeNsDecl);
				}
				if (loc is User.UserLocator)
				{
					// Extra attributes on a user locator are embedded with a type resolver only
					// when a validator exists. Any exception here is ignored, and the element is
					// still returned.
					UserAttrList ual = ((User.UserLocator) loc).UserAttrs;
					try
					{
						XBRLValidator validator = XBRLUtils.getValidator(xbrlDoc);
						XMLUtils.NodeTypeResolver ntr = validator != null ? (XMLUtils.NodeTypeResolver) new NodeTypeResolverImpl(validator) : null;
						XBRLUtils.embedAttributes(xbrlDoc, ual, elem, ntr, null, !removeNsDecl);
					}
					catch(Exception) {}
				}
				// Titles are appended before the resource content, so title children come first in
				// the element.
				embedTitles(loc.OwnerXLinkDecl.OwnerDocument, loc, elem, removeNsDecl);  /* to enable titles from 'ResourceAncnor' to be used */
				addInfoToResource(loc, resource, elem, removeNsDecl);
				return elem;
			}
		}

		private void embedTitles(XBRLDocument xbrlDoc, TitleHolder titleHolder, XmlElement elem, bool removeNsDecl)
		{
			// Titles are appended in list order. A holder that reports no titles adds nothing.
			if (titleHolder.hasTitles())
			{
				TitleList tl = titleHolder.Titles;
				int i = 0;
				int last = tl.size();
				while (i < last)
				{
					Title title = tl.get(i);
					embedTitle(xbrlDoc, title, elem, removeNsDecl);
					i++;
				}
			}
		}

		private void embedTitle(XBRLDocument xbrlDoc, Title title, XmlElement elem, bool removeNsDecl)
		{
			String nsURI = Utils.getNonNullString(title.NamespaceURI);
			String name = title.LocalName;
			String lang = title.Language;
			XmlDocument doc = elem.OwnerDocument;
			// A title without a local name is skipped entirely, and so is one whose element can't
			// be created.
			if (name == null || name.Length == 0)
			{
				// Neglegt
				return;
			}
			XmlElement tElem = createElementNS(xbrlDoc, doc, nsURI, name, removeNsDecl);
			if (tElem == null)
			{
				return;
			}
			elem.AppendChild(tElem);

			/* type="title" */
			setAttributeNS(xbrlDoc, tElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_TYPE, XBRLWords_Fields.W_TITLE, removeNsDecl);
			if (lang != null && lang.Length > 0)
			{
				XMLUtils.SetAttribute(tElem, XBRLWords_Fields.W_XML_LANG, XBRLNamespaceURIs_Fields.XML_NS_URI, lang);
			}

			// Element content takes precedence over string content. Each node is deep-imported
			// because the fragment may belong to another XmlDocument.
			if (((DocumentFragmentHolder) title).hasElements())
			{
				XmlDocumentFragment df = title.TitleElements;
				if (df != null)
				{
					for (XmlNode _node = df.FirstChild; _node != null; _node = _node.NextSibling)
					{
						XmlNode _srcTmp = doc.ImportNode(_node, true);
						tElem.AppendChild(_srcTmp);
					}
				}

			}
			else if (((DocumentFragmentHolder) title).hasString())
			{
				XmlText txtElem = doc.CreateTextNode(title.TitleElementsAsString);
				tElem.AppendChild(txtElem);
			}
		}

		private void addInfoToResource(Locator loc, Resource resource, XmlElement resElem, bool removeNsDecl)
		{
			// ResourceType is tested for label, reference and footnote, in that order. Only then
			// does a UserResource type test apply. Any other resource gets no body content.
			if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_LABEL)
			{
				addInfoToResource_label(loc, (Taxonomy.Label) resource, resElem);
			}
			else if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_REFERENCE)
			{
				addInfoToResource_reference(loc, (Taxonomy.Reference) resource, resElem, removeNsDecl);
			}
			else if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_FOOTNOTE)
			{
				addInfoToResource_footnote(loc, (Instance.Footnote) resource, resElem);
			}
			else if (resource is User.UserResource)
			{
				addInfoToResource_user(loc, (User.UserResource) resource, resElem);
			}
		}

		private void addInfoToResource_label(Locator loc, Taxonomy.Label label, XmlElement resElem)
		{
			XmlDocument doc = resElem.OwnerDocument;
			// This follows the same rule as titles: deep-imported element nodes if present,
			// otherwise a single text node, otherwise nothing.
			if (((DocumentFragmentHolder) label).hasElements())
			{
				XmlDocumentFragment df = label.LabelElements;
				if (df != null)
				{
					for (XmlNode _node = df.FirstChild; _node != null; _node = _node.NextSibling)
					{
						XmlNode _srcTmp = doc.ImportNode(_node, true);
						resElem.AppendChild(_srcTmp);
					}
				}
			}
			else if (((DocumentFragmentHolder) label).hasString())
			{
				XmlText txtElem = doc.CreateTextNode(label.LabelElementsAsString);
				resElem.AppendChild(txtElem);
			}
		}

		private void addInfoToResource_reference(Locator loc, Taxonomy.Reference reference, XmlElement resElem, bool removeNsDecl)
		{
			Taxonomy.PartList pl = reference.Parts;
			XmlDocument doc = resElem.OwnerDocument;
			XBRLDocument xbrlDoc = loc.OwnerXLinkDecl.OwnerDocument;
			int i = 0;
			int last = pl.size();
			// Each part becomes a child element, in list order. A part with a null or empty local
			// name is skipped. A null value gives an empty element, and an empty string adds an
			// empty text node.
			while (i < last)
			{
				Taxonomy.Part part = pl.get(i);
				String nsURI = Utils.getNonNullString(part.NamespaceURI);
				String name = part.LocalName;
				String val = part.Value;
				if (name == null || name.Length == 0)
				{
					// Negrect
				}
				else
				{
					XmlElement pElem = createElementNS(xbrlDoc, doc, nsURI, name, removeNsDecl);
					resElem.AppendChild(pElem);
					if (val != null)
					{
						XmlNode textNode = doc.CreateTextNode(val);
						pElem.AppendChild(textNode);
					}
				}
				i++;
			}
		}

		private void addInfoToResource_footnote(Locator loc, Instance.Footnote footnote, XmlElement resElem)
		{
			XmlDocument doc = resElem.OwnerDocument;
			if (((DocumentFragmentHolder) footnote).hasElements())
			{
				XmlDocumentFragment df = footnote.FootnoteElements;
				if (df != null)
				{
					for (XmlNode _node = df.FirstChild; _node != null; _node = _node.NextSibling)
					{
						XmlNode _srcTmp = doc.ImportNode(_node, true);
						resElem.AppendChild(_srcTmp);
					}
				}

			}
			else if (((DocumentFragmentHolder) footnote).hasString())
			{
				XmlText txtElem = doc.CreateTextNode(footnote.FootnoteElementsAsString);
				resElem.AppendChild(txtElem);
			}
		}

		private void addInfoToResource_user(Locator loc, User.UserResource userResource, XmlElement resElem)
		{
			XmlDocument doc = resElem.OwnerDocument;
			// Every child node of the user resource is deep-imported, whatever its node type.
			XmlDocumentFragment df = userResource.ChildNodes;
			if (df != null)
			{
				for (XmlNode _node = df.FirstChild; _node != null; _node = _node.NextSibling)
				{
					XmlNode _srcTmp = doc.ImportNode(_node, true);
					resElem.AppendChild(_srcTmp);
				}
			}
		}

		private XmlElement createElementNS(XBRLDocument xbrlDoc, XmlDocument doc, String namespaceURI, String localName, bool removeNsDecl)
		{
			// A null local name gives null. So does any exception from XBRLUtils, so callers learn
			// of failure only through a null result.
			if (localName == null)
			{
				return null;
			}
			try
			{
				// The last argument is the inverse of removeNsDecl.
				return XBRLUtils.createElementNS(xbrlDoc, doc, Utils.getNonNullString(namespaceURI), localName, null, !removeNsDecl);
			}
			catch (Exception)
			{
			}
			return null;
		}

		private void setAttributeNS(XBRLDocument xbrlDoc, XmlElement elem, String namespaceURI, String localName, String value, bool removeNsDecl)
		{
			if (localName == null)
			{
				return;
			}
			try
			{
				// The validator and resolver are looked up again for every attribute. Any failure
				// leaves the attribute unset and the element otherwise intact.
				XBRLValidator validator = XBRLUtils.getValidator(xbrlDoc);
				XMLUtils.NodeTypeResolver resolver = validator != null ? (XMLUtils.NodeTypeResolver) new NodeTypeResolverImpl(validator) : null;
				XBRLUtils.setAttributeNS(xbrlDoc, elem, Utils.getNonNullString(namespaceURI), localName, value, resolver, null, !removeNsDecl);
			}
			catch (Exception)
			{
			}
		}

		/* (END) private methods in this class                               */
		/* ***************************************************************** */

		public override String ToString()
		{
			String nsURI = Utils.getNonNullString(XBRLUtils.getNamespace(this));
			String name = Utils.getNonNullString(XBRLUtils.getName(this));
			// For namespace "ns" and name "label" this gives "{ns}label". An empty name falls back
			// to the base ToString.
			return (name.Length > 0) ? "{" + nsURI + "}" + name : base.ToString();
		}
	}
}
