/*
 * Shared base for processors that attach resource links to an XBRL instance. The object-typed
 * overrides from the base processor cast xbrlObj to Instance or InstanceImpl and forward to the
 * typed createResource and getResourceLink that subclasses implement. Validators, user resources
 * and unresolved anchors all come from the instance's taxonomy set. The container check for XLink
 * declarations and document reloading are both switched off. Each locator is checked after the
 * base checks: if it resolves to no resource, it is reported as pointing to an external document
 * when it has an href, or as a malformed locator when it has none.
 */
using System;
using System.Xml;

using Pelvitia.XML.XLink.Dataset;

using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.User;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Instance.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Processor.Common;

using Locator = Pelvitia.XML.XLink.Dataset.Locator;



namespace Pelvitia.XML.XBRL.XWand.Processor.Instance
{
	using Instance = Pelvitia.XML.XBRL.XWand.Instance.Instance;
	/**
	 * This abtract class determines common methods which are to be performed 
	 * by processors for footnote and user resource links.
	 */
	public abstract class InstanceResourceLinkProcessor : ResourceLinkProcessorBase
	{
		/***************************************************
		 *
		 *    Abstract Methods
		 *
		 **************************************************/
		protected internal abstract Resource createResource
						(Pelvitia.XML.XBRL.XWand.Instance.Instance instance, XmlNode resNode, XBRLDocument xbrlDoc,
						 RoleRefChecker roleRefChecker, SetSupport dupPrefixSet);
		/// <summary>
		/// Typed hooks. Subclasses receive an instance that the object-typed overrides below have
		/// already cast.
		/// </summary>
		protected internal abstract ResourceLink getResourceLink(Pelvitia.XML.XBRL.XWand.Instance.Instance instance);

		/***************************************************
		 *
		 *    Constructor
		 *
		 **************************************************/
		public InstanceResourceLinkProcessor(
				DocumentBuilder		parser,
				Transformer			transformer,
				XBRLErrorHandler	errHandler,
				XBRLEntityResolver	entResolver,
				QNameResolver		qNameResolver
				) : base(
						parser, 
						transformer,
						errHandler,
						entResolver,
						qNameResolver
						)
		{
		}


		protected internal override bool XLinkDeclContainerCheckEnabled
		{
			get	{ return false; }
		}

		protected internal override bool DocumentReloadEnabled
		{
			get	{ return false; }
		}

		protected internal override void checkLocator(XBRLDocument xbrlDoc, Locator loc)
		{
			// The base checks run first; only after them is the locator's resource set examined
			// here.
			base.checkLocator(xbrlDoc, loc);

			NodeSet res = loc.Resources;
			Address href = loc.Href;
			// A locator that resolves to at least one resource raises no further error here. For
			// an empty set, the href decides which of the two errors is reported.
			if (res.Length == 0) {
				if (href != null) {	
					reportError_ERROR_EXTERNAL_DOCUMENT_POINTED_BY_FOOTNOTE_LINK(xbrlDoc, loc);
				}
				else {
					reportError_ERROR_INVALID_LOCATOR_FORMAT(xbrlDoc, loc);
				}
			}
		}

		protected internal override Anchor[] getAnchors(object xbrlObj, Locator loc, ProcessInformation procInfo)
		{
			Anchor[] userElemList = getUserElements(loc);

			// Fallback: when getUserElements finds nothing, getUserElement is tried with
			// procInfo.sysIdToInstanceMap. The result is always an array of zero or one anchor,
			// never null.
			if (userElemList.Length == 0) {
				// For footnotes, only 1 user element may be applied for the locator.
				Anchor userElem = getUserElement(loc, procInfo.sysIdToInstanceMap);
				userElemList = (userElem == null) ? (new Anchor[0]) : (new Anchor[] { userElem });
			}

			return userElemList;
		}

		protected internal override Resource createResource(
					object xbrlObj, XmlNode resNode, XBRLDocument xbrlDoc, 
					RoleRefChecker roleRefChecker, SetSupport dupPrefixSet
					)
		{
			// The cast throws InvalidCastException for any xbrlObj that is not an Instance, before
			// the subclass hook is reached.
			return createResource(
						(Pelvitia.XML.XBRL.XWand.Instance.Instance)xbrlObj, resNode, xbrlDoc, roleRefChecker, dupPrefixSet
						);
		}

		protected internal override ResourceLink getResourceLink(object xbrlObj)
		{
			return getResourceLink((Pelvitia.XML.XBRL.XWand.Instance.Instance)xbrlObj);
		}

		protected internal override XBRLValidator getValidator(object xbrlObj)
		{
			// The validator is taken from the instance's taxonomy set, which must be a
			// TaxonomySetImpl for this cast to succeed.
			Pelvitia.XML.XBRL.XWand.Instance.Instance instance = (Pelvitia.XML.XBRL.XWand.Instance.Instance)xbrlObj;
			TaxonomySetImpl taxonomySet = (TaxonomySetImpl)instance.TaxonomySet;
			return taxonomySet.Validator;
		}

		/// <summary>
		/// Called by the base processor when a locator yields no anchors. It is reported as a
		/// locator pointing at something other than a user element.
		/// </summary>
		protected internal override void noAnchorsFound(XBRLDocument xbrlDoc, Locator loc, XmlNode node)
		{
			// No user element specified
			reportError_ERROR_NON_USER_ELEMENT_POINTED_BY_LOCATOR(xbrlDoc, loc, node);
		}

		/// <summary>
		/// Called when a locator's targets contain no resource with the expected element name.
		/// </summary>
		protected internal override void noResourcesFound(
									XBRLDocument xbrlDoc, Pelvitia.XML.XBRL.XWand.Common.Locator locInfo, 
									Locator loc, XmlNode node
									)
		{
			// No resource which has the expected element name
			reportError_ERROR_UNEXPECTED_RESOURCE_POINTED_BY_LOCATOR(
					xbrlDoc, locInfo, loc, node);
		}

		protected internal override UserResource createUserResource(object xbrlObj)
		{
			// This cast and the one in createUnresolvedAnchor require the InstanceImpl class, not
			// just the Instance type used by the other overrides.
			InstanceImpl instance = (InstanceImpl)xbrlObj;
			return instance.TaxonomySet.createUserResource();
		}

		protected internal override UnresolvedAnchor createUnresolvedAnchor(object xbrlObj)
		{
			InstanceImpl instance = (InstanceImpl)xbrlObj;
			return instance.TaxonomySet.createUnresolvedAnchor();
		}


		/// <summary>
		/// Raises error 12565 with one message parameter, the locator's absolute href in unescaped
		/// form, and the locator node as the extra object; line and column are passed as -1.
		/// checkLocator calls it only after confirming the href is not null, so the dereference
		/// here depends on that check.
		/// </summary>
		private void reportError_ERROR_EXTERNAL_DOCUMENT_POINTED_BY_FOOTNOTE_LINK(XBRLDocument xbrlDoc, Locator loc)
		{
			XmlNode locNode = loc.Definition;
			Address locNodeHref = loc.Href;

			String sysId = xbrlDoc.SystemId;
			String[] errParams = new String[] { Pelvitia.XML.XBRL.XWand.Util.Utils.toUnescapedURIString(locNodeHref.EncodedAbsoluteURI) };
			Object[] extraObjs = new Object[] { locNode };

			Pelvitia.XML.XBRL.XWand.Helper.XBRLErrorHandlerUtil.error(errHandler,
					new XBRLProcessorException(12565,
												errParams, extraObjs, null, sysId, -1, -1));	
		}

	}
}
