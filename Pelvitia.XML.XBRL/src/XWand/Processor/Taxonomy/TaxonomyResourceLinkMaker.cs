using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using System;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{

	/// <summary>Is the abstract class of resource link maker for schema.</summary>

	public abstract class TaxonomyResourceLinkMaker:ResourceLinkMaker, XBRLNamespaceURIs, XBRLWords
	{
		/// <summary>{@inheritDoc}</summary>
		protected internal abstract ResourceLink getResourceLink(TaxonomySet taxonomySet);
		
		/// <summary>
		/// Constructs a <code>TaxonomyResourceLinkMaker</code> object.
		/// </summary>
		/// <param name="parser">an document builder used to generate a DOM representation</param>
		/// <param name="transformer">an transformer used to generate a XML string of a resource link.</param>
		/// <param name="errHandler">an XBRL error handler</param>
		/// <param name="entResolver">an XBRL entity resolver</param>
		public TaxonomyResourceLinkMaker(DocumentBuilder parser, Transformer transformer, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver):base(parser, transformer, errHandler, entResolver)
		{
		}
		
		
		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		protected internal override void  embedFrom(XmlElement xlDeclElem, Locator fromLoc, System.String sysId, System.Collections.IDictionary anchorOrResourceSet, System.Collections.IDictionary refLocToResLocSet, SetSupport roleURIs, HashSetSupport outputChecker, System.Collections.IDictionary orgUriToEscapedUriMap)
		{
			// The from side of an arc is always written as a locator pointing at the anchor.
			embedLocator(xlDeclElem, fromLoc, sysId, anchorOrResourceSet, roleURIs, outputChecker, orgUriToEscapedUriMap);
		}
		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		protected internal override void  embedTo(XmlElement xlDeclElem, Locator toLoc, System.String sysId, System.Collections.IDictionary anchorOrResourceSet, System.Collections.IDictionary refLocToResLocSet, SetSupport roleURIs, HashSetSupport outputChecker, System.Collections.IDictionary orgUriToEscapedUriMap)
		{
			// The to side of an arc is always written as a resource.
			embedResource(xlDeclElem, toLoc, sysId, anchorOrResourceSet, refLocToResLocSet, roleURIs, outputChecker, orgUriToEscapedUriMap);
		}
		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		protected internal override void  embedIsolated(XmlElement xlDeclElem, Locator isoLoc, System.String sysId, System.Collections.IDictionary anchorOrResourceSet, System.Collections.IDictionary refLocToResLocSet, SetSupport roleURIs, HashSetSupport outputChecker, System.Collections.IDictionary orgUriToEscapedUriMap)
		{
			// If the resource is an element declaration, it is embedded as a locator.
			// For others, it is embedded as a resource.
			System.Object resObj = anchorOrResourceSet[isoLoc];
			// The tests run in this order and the first match decides. Element declarations and
			// user elements become locators, and everything else is written as a resource.
			if (resObj is ElementDecl || resObj is UserElement)
			{
				embedLocator(xlDeclElem, isoLoc, sysId, anchorOrResourceSet, roleURIs, outputChecker, orgUriToEscapedUriMap);
			}
			else if (resObj is ResourceAnchor)
			{
				embedResource(xlDeclElem, isoLoc, sysId, anchorOrResourceSet, refLocToResLocSet, roleURIs, outputChecker, orgUriToEscapedUriMap);
			}
			else if (resObj is Resource)
			{
				// embed the resource for the case the LinkMaker was source-instance-aware
				embedResource(xlDeclElem, isoLoc, sysId, anchorOrResourceSet, refLocToResLocSet, roleURIs, outputChecker, orgUriToEscapedUriMap);
			}
			else
			{
				
				// An object of none of the listed types is written only when it appears in
				// refLocToResLocSet. Otherwise nothing is emitted for this locator.
				if (refLocToResLocSet.Contains(isoLoc))
				{
					// embed the resource for the case the LinkMaker was reference-link-aware
					embedResource(xlDeclElem, isoLoc, sysId, anchorOrResourceSet, refLocToResLocSet, roleURIs, outputChecker, orgUriToEscapedUriMap);
				}
			}
		}
		
		/// <summary>{@inheritDoc}</summary>
		protected internal override void  checkAnchors(ResourceLink resLink)
		{
			AnchorList anchorList = resLink.Anchors;
			for (int index = 0, size = anchorList.size(); index < size; index++)
			{
				// Every anchor is assumed to be an ElementDecl. Any other type throws
				// InvalidCastException here.
				ElementDecl anchor = (ElementDecl) anchorList.get_Renamed(index);
				// Null and empty ids are treated alike. The loop does not stop at the first one,
				// so every anchor without an id is reported.
				if (anchor.Id == null || anchor.Id.Length == 0)
				{
					reportError_ERROR_ID_OF_ELEMENT_DECL_NOT_SPECIFIED(anchor);
				}
			}
		}
		
		/// <summary>{@inheritDoc}</summary>
		protected internal override void  checkLinkedAnchors(XBRLDocument xbrlDoc, System.Object anchorOrResource, System.Object destAnchorOrResource, Locator fromLoc, Locator toLoc, Arc arc)
		{
			// no checks for schema taxonomy files .....
		}
		protected internal override System.String getId(Anchor anchor)
		{
			// The same ElementDecl cast as in checkAnchors applies to all the anchor accessors
			// below.
			ElementDecl resAnc = (ElementDecl) anchor;
			return resAnc.Id;
		}
		protected internal override System.String getNamespace(Anchor anchor)
		{
			ElementDecl resAnc = (ElementDecl) anchor;
			return resAnc.Namespace;
		}
		protected internal override System.String getName(Anchor anchor)
		{
			ElementDecl resAnc = (ElementDecl) anchor;
			return resAnc.Name;
		}

		protected internal override System.String getSystemId(Anchor anchor)
		{
			ElementDecl resAnc = (ElementDecl) anchor;
			// The system id comes from the schema that owns the declaration, not from the anchor
			// itself.
			return resAnc.OwnerXMLSchema.SystemId;
		}
		protected internal override XBRLDocument getOwnerDocument(Anchor anchor)
		{
			ElementDecl resAnc = (ElementDecl) anchor;
			return resAnc.OwnerXMLSchema;
		}
		/// <summary>{@inheritDoc}</summary>
		protected internal override ResourceLink getResourceLink(XBRLDocument xbrlDoc)
		{
			// The document's taxonomy set is resolved first, and the subclass then picks which
			// link of that set it serves.
			TaxonomySet taxonomySet = XBRLUtils.getRelatedTaxonomySet(xbrlDoc);
			return getResourceLink(taxonomySet);
		}

	}
}
