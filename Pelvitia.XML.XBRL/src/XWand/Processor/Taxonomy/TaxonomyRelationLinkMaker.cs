using System;
using System.Collections;
using System.Xml;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
	using Locator = Pelvitia.XML.XBRL.XWand.Common.Locator;
	/**
	 * <P>The functionality to create relation links to Taxonomy.</P>
	 */
	public abstract class TaxonomyRelationLinkMaker
		: RelationLinkMaker, XBRLNamespaceURIs, XBRLWords
	{
		/// <summary>
		/// Taxonomy relation links neither forbid nor require a language attribute.
		/// </summary>
		protected internal override bool LanguageProhibited
		{
			get
			{
				return false;
			}
		}

		protected internal override bool LanguageRequired
		{
			get
			{
				return false;
			}
		}

		/*========================================================
		 * Constructors
		 *========================================================*/

		/**
		 * <P>Create an instance of TaxonomyRelationLinkMaker.</P>
		 */
		public TaxonomyRelationLinkMaker(
			DocumentBuilder parser, Transformer transformer,
			XBRLErrorHandler errHandler, XBRLEntityResolver entResolver)
			: base(parser, transformer, errHandler, entResolver)
		{
		}

		/*========================================================
		 * Protected and internal methods(inherited from RelationLinkMaker)
		 *========================================================*/

		/**
		 * <P>Embed the "from" Locator.</P>
		 */
		protected internal override void embedFrom(
			XmlElement xlDeclElem, Locator fromLoc,
			String sysId, IDictionary anchorOrResourceSet,
			IDictionary refLocToResLocSet, SetSupport roleURIs,
			HashSetSupport outputChecker, IDictionary orgUriToEscapedUriMap)
		{
			// From, to and isolated locators are embedded the same way. Only the locator passed in
			// differs.
			embedLocator(xlDeclElem, fromLoc, sysId, anchorOrResourceSet,
				roleURIs, outputChecker, orgUriToEscapedUriMap);
		}

		/**
		 * <P>Embed the "to" Locator.</P>
		 */
		protected internal override void embedTo(
			XmlElement xlDeclElem, Locator toLoc, String sysId,
			IDictionary anchorOrResourceSet, IDictionary refLocToResLocSet,
			SetSupport roleURIs, HashSetSupport outputChecker, IDictionary orgUriToEscapedUriMap)
		{
			embedLocator(xlDeclElem, toLoc, sysId, anchorOrResourceSet,
				roleURIs, outputChecker, orgUriToEscapedUriMap);
		}

		/**
		 * <P>Embed the isolated Locator.</P>
		 */
		protected internal override void embedIsolated(
			XmlElement xlDeclElem, Locator toLoc, String sysId,
			IDictionary anchorOrResourceSet, IDictionary refLocToResLocSet,
			SetSupport roleURIs, HashSetSupport outputChecker, IDictionary orgUriToEscapedUriMap)
		{
			embedLocator(xlDeclElem, toLoc, sysId, anchorOrResourceSet,
				roleURIs, outputChecker, orgUriToEscapedUriMap);
		}

		/**
		 * <P>Check whether all of the anchors (<CODE>Element</CODE>s
		 * declared in the Taxonomy) specified to &lt;<CODE>link:*Link</CODE>&gt;s
		 * are specified or not.</P>
		 */
		protected internal override void checkAnchors(
			RelationLink relLink, HashSetSupport path)
		{
			// The path set holds every link already visited. It stops recursion on cyclic child
			// structures, and each link is checked only once per set.
			if (path.Contains(relLink))
			{
				return;
			}

			path.Add(relLink);

			// Every anchor in a taxonomy link is assumed to be an ElementDecl; any other type
			// makes this cast throw.
			var anchor = (ElementDecl)relLink.Anchor;

			if (anchor == null)
			{
				reportError_ERROR_ANCHOR_NOT_SPECIFIED_TO_RELATION_LINK(relLink);
			}

			else if (anchor.Id == null || anchor.Id.Length == 0)
			{
				reportError_ERROR_ID_OF_ELEMENT_DECL_NOT_SPECIFIED(anchor);
			}

			LinkList children = relLink.Children;
			int n, N;

			// Recurses through all children depth-first, sharing the same visited set.
			for (n = 0, N = children.size(); n < N; n++)
			{
				RelationLink rls = (RelationLink)children.get(n);

				checkAnchors(rls, path);
			}
		}

		/**
		 * <P>Get the root &lt;<CODE>*link:*Link</CODE>&gt; elements
		 * under &lt;<CODE>xbrll:xbrl</CODE>&gt;.</P>
		 */
		protected internal override LinkList getRootRelationLinks(XBRLDocument xbrlDoc)
		{
			TaxonomySet taxonomySet = XBRLUtils.getRelatedTaxonomySet(xbrlDoc);

			return getRootRelationLinks(taxonomySet);
		}

		/**
		 * <P>Get the <CODE>ArcroleType</CODE>s corresponding to this schema.</P>
		 */
		protected internal override ArcroleType[] getArcroleTypes(XBRLDocument xbrlDoc)
		{
			TaxonomySetImpl taxonomySet = XBRLUtils.getRelatedTaxonomySet(xbrlDoc);

			return getArcroleTypes(taxonomySet);
		}

		/**
		 * <P>Check whether the QName of the anchors are linked properly provided that
		 * <CODE>anchorOrResource</CODE> is the source of link and 
		 * <CODE>destAnchorOrResource</CODE> is the destination of link.</P>
		 */
		protected internal override void checkLinkedAnchors(
			XBRLDocument xbrlDoc, Object anchorOrResource, Object destAnchorOrResource,
			Locator fromLoc, Locator toLoc, Arc arc)
		{
			checkLinkedElements(
				xbrlDoc, (ElementDecl)anchorOrResource, (ElementDecl)destAnchorOrResource,
				fromLoc, toLoc, arc);
		}

		/**
		 * <P>Return <CODE>id</CODE> attribute value of the specified anchor.</P>
		 */
		protected internal override String getId(Anchor anchor)
		{
			var elemDecl = (ElementDecl)anchor;

			return elemDecl.Id;
		}

		/**
		 * <P>Return <CODE>namespace</CODE> of the specified anchor.</P>
		 */
		protected internal override String getNamespace(Anchor anchor)
		{
			var elemDecl = (ElementDecl)anchor;

			return elemDecl.Namespace;
		}

		/**
		 * <P>Return <CODE>name</CODE> of the specified anchor.</P>
		 */
		protected internal override String getName(Anchor anchor)
		{
			var elemDecl = (ElementDecl)anchor;

			return elemDecl.Name;
		}

		/**
		 * <P>Return system ID of specified anchor.</P>
		 */
		protected internal override String getSystemId(Anchor anchor)
		{
			var elemDecl = (ElementDecl)anchor;

			// An anchor's system ID is that of the schema that declares the element.
			return elemDecl.OwnerXMLSchema.SystemId;
		}

		/**
		 * <P>Return owner <CODE>XBRLDocument</CODE> object(taxonomy) of the
		 * specified anchor.</P>
		 */
		protected internal override XBRLDocument getOwnerDocument(Anchor anchor)
		{
			var elemDecl = (ElementDecl)anchor;

			return elemDecl.OwnerXMLSchema;
		}

		/**
		 * <P>This method does nothing.</P>
		 */
		protected internal override void addInfoToResource(Locator loc, Resource resource, XmlElement resElem)
		{
		}

		/**
		 * <P>Return element name of the <CODE>Resource</CODE>.
		 * Always returns null.</P>
		 */
		protected internal override String getResourceName(Resource resource)
		{
			// Taxonomy links carry no named resources, so null is always returned.
			return null;
		}

		/*========================================================
		 * Protected and internal methods
		 *========================================================*/

		/**
		 * <P>Return root &lt;<CODE>*link:*Link</CODE>&gt; elements
		 * under taxonomy.</P>
		 */
		protected internal abstract LinkList getRootRelationLinks(TaxonomySet taxonomySet);

		/**
		 * <P>Return <CODE>ArcroleType</CODE>s corresponding to this schema.</P>
		 */
		protected internal abstract ArcroleType[] getArcroleTypes(TaxonomySetImpl taxonomySet);

		/**
		 * <P>Check whether the QName of the anchors are linked properly provided that
		 * <CODE>elemDecl1</CODE> is the source of link and 
		 * <CODE>elemDecl2</CODE> is the destination of link.</P>
		 */
		protected internal abstract void checkLinkedElements(
			XBRLDocument xbrlDoc, ElementDecl elemDecl1, ElementDecl elemDecl2,
			Locator fromLoc, Locator toLoc, Arc arc);
	}
}
