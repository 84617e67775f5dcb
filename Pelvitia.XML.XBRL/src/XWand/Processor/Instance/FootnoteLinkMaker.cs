/*
 * Fills in ResourceLinkMaker's writing of an instance's footnote link with what is specific to
 * footnotes. The from end of an arc is always written as a locator to a fact and the to end as a
 * footnote resource. A locator that no arc uses is placed by the object it maps to in
 * anchorOrResourceSet. Before writing, every anchored fact is checked for an id. A footnote's
 * resource element gets its content either as markup copied from the footnote's fragment or as
 * plain text.
 */
using System;
using System.Collections;
using System.Xml;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Processor.Common;

namespace Pelvitia.XML.XBRL.XWand.Processor.Instance
{
	using XBRLInstance = Pelvitia.XML.XBRL.XWand.Instance.Instance;

	/// <summary>
	/// Writes the footnote links of an instance: locators to the facts and link:footnote
	/// resources holding the footnote text.
	/// </summary>
	public sealed class FootnoteLinkMaker : ResourceLinkMaker
	{
		protected internal override LinkType LinkType
		{
			get { return LinkType.LINK_TYPE_FOOTNOTE; }
		}

		protected internal override bool LanguageRequired
		{
			get { return true; }
		}

		protected internal override bool LanguageProhibited
		{
			get { return false; }
		}

		protected internal override bool OverrideProhibited
		{
			get { return false; }
		}

		public FootnoteLinkMaker(DocumentBuilder parser, Transformer transformer, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver)
			: base(parser, transformer, errHandler, entResolver)
		{
		}

		/// <summary>
		/// The from end of a footnote arc is a fact, so it is always written as a locator;
		/// refLocToResLocSet is not needed for that and is not passed on.
		/// </summary>
		protected internal override void embedFrom(XmlElement xlDeclElem, Locator fromLoc, String sysId, IDictionary anchorOrResourceSet, IDictionary refLocToResLocSet, SetSupport roleURIs, HashSetSupport outputChecker, IDictionary orgUriToEscapedUriMap)
		{
			embedLocator(xlDeclElem, fromLoc, sysId, anchorOrResourceSet, roleURIs, outputChecker, orgUriToEscapedUriMap);
		}

		/// <summary>
		/// The to end is the footnote itself, so it is always written as a resource element, and
		/// refLocToResLocSet is passed on for that.
		/// </summary>
		protected internal override void embedTo(XmlElement xlDeclElem, Locator toLoc, String sysId, IDictionary anchorOrResourceSet, IDictionary refLocToResLocSet, SetSupport roleURIs, HashSetSupport outputChecker, IDictionary orgUriToEscapedUriMap)
		{
			embedResource(xlDeclElem, toLoc, sysId, anchorOrResourceSet, refLocToResLocSet, roleURIs, outputChecker, orgUriToEscapedUriMap);
		}

		/// <summary>Facts are written as locators, everything else as a resource.</summary>
		protected internal override void embedIsolated(XmlElement xlDeclElem, Locator isoLoc, String sysId, IDictionary anchorOrResourceSet, IDictionary refLocToResLocSet, SetSupport roleURIs, HashSetSupport outputChecker, IDictionary orgUriToEscapedUriMap)
		{
			// A locator that no arc uses is placed by what anchorOrResourceSet maps it to. A fact
			// becomes a locator. A resource anchor, a resource, or a locator held in
			// refLocToResLocSet becomes a resource. Anything else, including an unmapped locator
			// that is also absent from refLocToResLocSet, is not written at all.
			Object resObj = anchorOrResourceSet[isoLoc];
			if (resObj is UserElement)
			{
				embedLocator(xlDeclElem, isoLoc, sysId, anchorOrResourceSet, roleURIs, outputChecker, orgUriToEscapedUriMap);
			}
			else if (resObj is ResourceAnchor || resObj is Resource || refLocToResLocSet.Contains(isoLoc))
			{
				embedResource(xlDeclElem, isoLoc, sysId, anchorOrResourceSet, refLocToResLocSet, roleURIs, outputChecker, orgUriToEscapedUriMap);
			}
		}

		/// <summary>Every fact a footnote link points at needs an id.</summary>
		protected internal override void checkAnchors(ResourceLink resLink)
		{
			AnchorList anchorList = resLink.Anchors;
			for (int index = 0, size = anchorList.size(); index < size; index++)
			{
				// The cast requires every anchor of a footnote link to be a fact; any other kind
				// of anchor throws InvalidCastException here.
				UserElement anchor = (UserElement)anchorList.get(index);
				// A null id and an empty id are treated alike, and each of them reports one error
				// per fact.
				if (anchor.Id == null || anchor.Id.Length == 0)
				{
					reportError_ERROR_ID_OF_USER_ELEMENT_NOT_SPECIFIED(anchor);
				}
			}
		}

		/// <summary>
		/// Nothing is checked between the two ends of a footnote arc.
		/// </summary>
		protected internal override void checkLinkedAnchors(XBRLDocument xbrlDoc, Object anchorOrResource, Object destAnchorOrResource, Locator fromLoc, Locator toLoc, Arc arc)
		{
		}

		/// <summary>Writes the footnote content: its markup, or else its text.</summary>
		protected internal override void addInfoToResource(Locator loc, Resource resource, XmlElement resElem)
		{
			Footnote footnote = (Footnote)resource;
			XmlDocument resElemDoc = resElem.OwnerDocument;
			XBRLDocument xDoc = loc.OwnerXLinkDecl.OwnerDocument;
			// Markup takes precedence over text: when the footnote holds elements, its string form
			// is not written, even if it has one.
			if (((DocumentFragmentHolder)footnote).hasElements())
			{
				XmlDocumentFragment frag = footnote.FootnoteElements;
				if (frag != null)
				{
					for (XmlNode child = frag.FirstChild; child != null; child = child.NextSibling)
					{
						// Each top-level node is deep-imported into the output document first,
						// because a node owned by another XmlDocument cannot be appended directly.
						// optimizeNamespace then runs on the appended copy, and an element it
						// returns is reported but left in place.
						XmlNode imported = resElemDoc.ImportNode(child, true);
						resElem.AppendChild(imported);
						XmlElement errElem = Util.XMLUtils.optimizeNamespace(imported, m_nodeTypeResolver);
						if (errElem != null)
						{
							reportError_ERROR_INVALID_NODE(xDoc, errElem);
						}
					}
				}
			}
			else if (((DocumentFragmentHolder)footnote).hasString())
			{
				resElem.AppendChild(resElemDoc.CreateTextNode(footnote.FootnoteElementsAsString));
			}
		}

		protected internal override String getId(Anchor anchor)
		{
			return ((UserElement)anchor).Id;
		}

		protected internal override String getNamespace(Anchor anchor)
		{
			return ((UserElement)anchor).Namespace;
		}

		protected internal override String getName(Anchor anchor)
		{
			return ((UserElement)anchor).Name;
		}

		protected internal override String getSystemId(Anchor anchor)
		{
			return ((UserElement)anchor).OwnerInstance.SystemId;
		}

		protected internal override XBRLDocument getOwnerDocument(Anchor anchor)
		{
			return ((UserElement)anchor).OwnerInstance;
		}

		protected internal override ResourceLink getResourceLink(XBRLDocument xbrlDoc)
		{
			return ((XBRLInstance)xbrlDoc).FootnoteLink;
		}

		/// <summary>
		/// A footnote resource's name is its whole content taken as a string.
		/// </summary>
		protected internal override String getName(Resource resource)
		{
			return ((Footnote)resource).FootnoteElementsAsString;
		}

		protected internal override String getLocatorName(Locator loc)
		{
			// This name and the three below are fixed footnote-link element names; the locator,
			// arc, resource or link passed in is not consulted.
			return XBRLWords_Fields.W_LOC;
		}

		protected internal override String getArcName(Arc arc)
		{
			return XBRLWords_Fields.W_FOOTNOTEARC;
		}

		protected internal override String getResourceName(Resource resource)
		{
			return XBRLWords_Fields.W_FOOTNOTE;
		}

		protected internal override String getXLinkDeclName(XLinkDecl xlDecl)
		{
			return XBRLWords_Fields.W_FOOTNOTELINK;
		}
	}
}
