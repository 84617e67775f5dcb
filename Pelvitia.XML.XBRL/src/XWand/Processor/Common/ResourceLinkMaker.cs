/*
 * Checks resource links, where each anchor has resources and each anchor/resource pair holds link
 * information items (source locator, destination locator, arc), and records them for later use.
 * Subclasses supply the resource link of a document, the anchor checks, resource names and the
 * OverrideProhibited flag. embedLinkInformation is the main path: it walks every anchor and
 * resource, uses the caller's anchorOrResourceSet to catch a locator that points at two targets,
 * maps extra destination locators to one shared locator in refLocToResLocSet, and groups items by
 * declaration in linkInfoSet. The two hasSame helpers compare the locator sets reached from two
 * starting points.
 */
namespace Pelvitia.XML.XBRL.XWand.Processor.Common {
	using System;
	using System.Collections;

	using Pelvitia.XML.XBRL.Support;
	using Pelvitia.XML.XBRL.Jaxp.Parsers;
	using Pelvitia.XML.XBRL.Jaxp.Transform;
	using Pelvitia.XML.XBRL.XWand.Instance;
	using Pelvitia.XML.XBRL.XWand.Common;
	using Pelvitia.XML.XBRL.XWand.Taxonomy;
	using Pelvitia.XML.XBRL.XWand.Helper;

	public abstract class ResourceLinkMaker 
		: LinkMakerBase, XBRLNamespaceURIs, XBRLWords
	{
		/// <summary>
		/// When true, every link information item after the first for the same anchor/resource pair
		/// must have a prohibited arc use, or a fatal error is raised.
		/// </summary>
		protected internal abstract bool OverrideProhibited {get;}
		protected internal abstract void checkAnchors(ResourceLink resLink);
		protected internal abstract ResourceLink getResourceLink(XBRLDocument xbrlDoc);
		protected internal abstract string getName(Resource resource);

		public ResourceLinkMaker(DocumentBuilder parser,
			Transformer transformer, XBRLErrorHandler errHandler,
			XBRLEntityResolver entResolver) : base(parser, transformer, errHandler, entResolver) {}

		/// <summary>
		/// Subclass anchor checks run before the locator checks, and each call gets its own new
		/// anchorOrResourceSet.
		/// </summary>
		protected internal override void checkLinks(XBRLDocument xbrlDoc) {
			ResourceLink resLink = getResourceLink(xbrlDoc);
			IDictionary anchorOrResourceSet = new Hashtable();
			checkAnchors(resLink);
			checkLocators(xbrlDoc, resLink, anchorOrResourceSet);
		}

		protected internal void checkLocators(XBRLDocument xbrlDoc, ResourceLink resLink,
			IDictionary anchorOrResourceSet) 
		{
		}

		/// <summary>
		/// Gathers the destination locators reached from srcLoc1 over all resources of anchor1,
		/// then walks anchor2 from srcLoc2. It returns false at the first destination missing from
		/// the first set. Since every item added to the second set is already in the first, equal
		/// counts mean the sets are equal. Example: {A,B} against {A} gives 2 != 1, so false. Two
		/// empty sets give true. Locators are compared by reference.
		/// </summary>
		protected internal bool hasSameChildLocators(ResourceLink resLink, Anchor anchor1, Locator srcLoc1,
			Anchor anchor2, Locator srcLoc2) 
		{
			HashSetSupport locSet1 = new HashSetSupport();
			HashSetSupport locSet2 = new HashSetSupport();

			// An anchor without resources gets the empty list, so its set stays empty.
			ResourceList resources =
				(resLink.hasResources(anchor1)) ? resLink.getResources(anchor1) : EMPTY_RESOURCE_LIST;
			for (int i = 0, m = resources.size(); i < m; i++) {
				Resource resource = resources.get(i);
				LinkInformationList linfoList = resLink.getLinkInformationList(anchor1, resource);
				for (int j = 0, n = linfoList.size(); j < n; j++) {
					LinkInformation li = linfoList.get(j);
					// Null entries in the list are skipped, not treated as an error.
					if (li != null) {
						Locator srcLocator = li.SrcLocator;
						Locator destLocator = li.DestLocator;
						if (srcLocator == srcLoc1) {
							locSet1.Add(destLocator);
						}
					}
				}
			}

			resources = (resLink.hasResources(anchor2)) ?
				resLink.getResources(anchor2) : EMPTY_RESOURCE_LIST;
			for (int i = 0, m = resources.size(); i < m; i++) {
				Resource resource = resources.get(i);
				LinkInformationList linfoList = resLink.getLinkInformationList(anchor2, resource);
				for (int j = 0, n = linfoList.size(); j < n; j++) {
					LinkInformation li = linfoList.get(j);
					if (li != null) {
						Locator srcLocator = li.SrcLocator;
						Locator destLocator = li.DestLocator;
						if (srcLocator == srcLoc2) {
							if (! locSet1.Contains(destLocator))  {
								return false;
							}
							locSet2.Add(destLocator);
						}
					}
				}
			}
			return (locSet1.Count == locSet2.Count);
		}

		/// <summary>
		/// Mirrors hasSameChildLocators from the other side. It collects the source locators, from
		/// any anchor, whose item to resource1 ends at destLoc1. It then checks the same for
		/// resource2 and destLoc2.
		/// </summary>
		protected internal bool hasSameParentLocators(ResourceLink resLink,
			Resource resource1, Locator destLoc1,
			Resource resource2, Locator destLoc2) 
		{
			HashSetSupport locSet1 = new HashSetSupport();
			HashSetSupport locSet2 = new HashSetSupport();

			AnchorList anchors = resLink.Anchors;
			for (int i = 0, m = anchors.size(); i < m; i++) {
				Anchor anchor = anchors.get(i);
				LinkInformationList linfoList = resLink.getLinkInformationList(anchor, resource1);
				for (int j = 0, n = linfoList.size(); j < n; j++) {
					LinkInformation li = linfoList.get(j);
					if (li != null) {
						Locator srcLocator = li.SrcLocator;
						Locator destLocator = li.DestLocator;
						if (destLocator == destLoc1) {
							locSet1.Add(srcLocator);
						}
					}
				}
			}
			anchors = resLink.Anchors;
			for (int i = 0, m = anchors.size(); i < m; i++) {
				Anchor anchor = anchors.get(i);
				LinkInformationList linfoList = resLink.getLinkInformationList(anchor, resource2);
				for (int j = 0, n = linfoList.size(); j < n; j++) {
					LinkInformation li = linfoList.get(j);
					if (li != null) {
						Locator srcLocator = li.SrcLocator;
						Locator destLocator = li.DestLocator;
						if (destLocator == destLoc2) {
							if (! locSet1.Contains(srcLocator))  {
								return false;
							}
							locSet2.Add(srcLocator);
						}
					}
				}
			}
			return (locSet1.Count == locSet2.Count);
		}

		protected internal override void embedLinkInformation(XBRLDocument xbrlDoc,
			IDictionary linkInfoSet,
			IDictionary anchorOrResourceSet,
			IDictionary refLocToResLocSet,
			SetSupport roleURIs, SetSupport arcroleURIs)
		{
			ResourceLink resLink = getResourceLink(xbrlDoc);
			embedLinkInformation(xbrlDoc, resLink, linkInfoSet,
				anchorOrResourceSet, refLocToResLocSet, roleURIs, arcroleURIs);
		}

		private void embedLinkInformation(XBRLDocument linkBase, ResourceLink resLink,
			IDictionary linkInfoSet,
			IDictionary anchorOrResourceSet,
			IDictionary refLocToResLocSet,
			SetSupport roleURIs, SetSupport arcroleURIs)
		{
			// Maps each resource to its ResourceAnchor from every related document. The anchor's
			// DefinitionLocator, if present, becomes the shared locator for that resource.
			IDictionary resourceToResourceAnchorMap = getResourceToResourceAnchorMap(linkBase);

			AnchorList anchors = resLink.Anchors;
			for (int i = 0, m = anchors.size(); i < m; i++) {
				Anchor anchor = anchors.get(i);
				ResourceList resources =
					(resLink.hasResources(anchor)) ? resLink.getResources(anchor) : EMPTY_RESOURCE_LIST;
				
				for (int j = 0, n = resources.size(); j < n; j++) {
					Resource resource = resources.get(j);
					Locator resLoc = null;
					ResourceAnchor resAnchor = (ResourceAnchor)resourceToResourceAnchorMap[resource];
					if (resAnchor != null) {
							resLoc = resAnchor.DefinitionLocator;
					}
					LinkInformationList linfos = resLink.getLinkInformationList(anchor, resource);
					// The error is only reported. With an empty list the inner loop does nothing,
					// and processing continues.
					if (linfos.size() == 0) {
						reportError_ERROR_LINK_INFORMATION_NOT_SPECIFIED_TO_RESOURCE_LINK(linkBase,
							resLink, anchor, resource);
					}
					for (int k = 0, l = linfos.size(); k < l; k++) {
						LinkInformation li = linfos.get(k);
						
						Locator srcLoc = li.SrcLocator;
						Locator destLoc = li.DestLocator;
						Arc forwardArc = li.Arc;
						XLinkDecl decl = srcLoc.OwnerXLinkDecl;
		
						// Items whose source declaration is in another document are skipped, so
						// only this linkbase's declarations are recorded.
						if (decl.OwnerDocument != linkBase) continue;
						// anchorOrResourceSet is shared between calls. A locator already mapped to
						// a different anchor or resource is reported, then overwritten with the
						// current target.
						if (anchorOrResourceSet.Contains(srcLoc) &&
							anchorOrResourceSet[srcLoc] != anchor) {
								reportError_ERROR_SAME_LOCATOR_IS_USED_TO_POINT_DIFFERENT_RESOURCES(linkBase, srcLoc);
						}
						if (anchorOrResourceSet.Contains(destLoc) &&
							anchorOrResourceSet[destLoc] != resource) {
								reportError_ERROR_SAME_LOCATOR_IS_USED_TO_POINT_DIFFERENT_RESOURCES(linkBase, destLoc);
						}
						anchorOrResourceSet[srcLoc] = anchor;
						anchorOrResourceSet[destLoc] = resource;
			
						// XLink 1.1 support, no xlink:type attribute
						if (LinkType == LinkType.LINK_TYPE_UNSPECIFIED) {
							embedResourceLocator(anchor, srcLoc, refLocToResLocSet);
						}

						/* continuingarc and overridesArc must be prohibitingArc */
						if (k > 0) {
							if (OverrideProhibited &&
								! XBRLStringManager.isUseProhibited(forwardArc.Use)) {
								reportError_ERROR_OVERRIDING_MUST_BE_PROHIBITING_IN_RESOURCE_LINK(linkBase, srcLoc,
									destLoc, forwardArc);
							}
							if (resLoc == null) resLoc = linfos.get(0).DestLocator;
							if (resLoc != destLoc) refLocToResLocSet[destLoc] = resLoc;
						} else if ((resLoc != null) && (resLoc != destLoc)) {
							refLocToResLocSet[destLoc] = resLoc;
						}
						// The list for each declaration is created when first needed and then
						// appended to. Items are keyed by the source locator's declaration.
						XWand.Common.Impl.LinkInformationListImpl infos =
							(XWand.Common.Impl.LinkInformationListImpl)linkInfoSet[decl];
						if (infos == null) {
							infos = new XWand.Common.Impl.LinkInformationListImpl();
							linkInfoSet[decl] = infos;
						}
						infos.add(li);
					}
				}
			}
		}

		/// <summary>
		/// The root is the document itself if it is an Instance, otherwise its related taxonomy
		/// set. If neither exists, the map is returned empty.
		/// </summary>
		private IDictionary getResourceToResourceAnchorMap(XBRLDocument xbrlDoc) {
			IDictionary resToResAncMap = new Hashtable();
			Instance instance = xbrlDoc as Instance;
			TaxonomySet tSet = XBRLUtils.getRelatedTaxonomySet(xbrlDoc);
			object root = (object)instance != null ? instance : (object)tSet;
			if (root != null) {
				// Instance or TaxonomySet
				XBRLDocumentList linkBases = XBRLUtils.getAllDocuments(root);
				// Use all linkbases
				for (int i = 0, m = linkBases.size(); i < m; i++) {
					XBRLDocument document = linkBases.get(i);
					// Collect XLinkDecl element
					XLinkDeclList decls = document.XLinkDecls;
					for (int j = 0, n = decls.size(); j < n; j++) {
						XLinkDecl decl = decls.get(j);
						LinkType type = ((XWand.Common.Internal.XLinkDeclInt)decl).LinkType;
						// check xlink:type attribute
						if (type == LinkType.LINK_TYPE_UNSPECIFIED) {
							/* called before Arc adjust, so no xlink:type -> bad relationship */
							LinkInformationList infos = decl.LinkInformationList;
							for (int k = 0, l = infos.size(); k < l; k++) {
								LinkInformation li = infos.get(k);
								LinkModel model = li.OwnerLinkModel;
								// only relation model have 2 anchors
								if (model is RelationLinkModel) {
									Anchor parentAnchor =
										((RelationLinkModel)model).ParentRelationLink.Anchor;
									Anchor childAnchor =
										((RelationLinkModel)model).ChildRelationLink.Anchor;
									embedResourceToResourceAnchorMap(parentAnchor, resToResAncMap);
									embedResourceToResourceAnchorMap(childAnchor, resToResAncMap);
								}
							}
						}
						// Isolated link information is used only when the declaration's type
						// matches this maker's LinkType or is unspecified.
						if (type == LinkType || type == LinkType.LINK_TYPE_UNSPECIFIED) {
							IsolatedLinkInformationList isolatedLinfos = decl.IsolatedLinkInformationList;
							for (int k = 0, l = isolatedLinfos.size(); k < l; k++) {
								IsolatedLinkInformation li = isolatedLinfos.get(k);
								Anchor anchor = li.Anchor;
								embedResourceToResourceAnchorMap(anchor, resToResAncMap);
							}
						}
					}
				}
			}
			return resToResAncMap;
		}

		/// <summary>
		/// Only resource anchors with a non-null resource are recorded. A later anchor for the same
		/// resource replaces an earlier one.
		/// </summary>
		private void embedResourceToResourceAnchorMap(Anchor anchor, IDictionary resToResAncMap) {
			if (anchor is ResourceAnchor) {
				ResourceAnchor rAnchor = (ResourceAnchor)anchor;
				if (rAnchor.Resource != null) {
						resToResAncMap[rAnchor.Resource] = rAnchor;
				}
			}
		}

		/// <summary>
		/// Raised through fatalError, with both locator labels and the arc as details.
		/// </summary>
		private void reportError_ERROR_OVERRIDING_MUST_BE_PROHIBITING_IN_RESOURCE_LINK(
				XBRLDocument xbrlDoc, Locator fromLoc, Locator toLoc, Arc forwardArc) {
			String systemId = xbrlDoc.SystemId;
			String[] idec;
			Object[] r;
			idec = new String[]{fromLoc.Label, toLoc.Label};
			r=new Object[]{forwardArc};
			fatalError(new XBRLProcessorException(
				12566, idec, r, null, systemId, -1, -1)
			);
		}

		/// <summary>
		/// Reported through the error handler instead of fatalError, with the anchor's namespace
		/// and name and the resource name.
		/// </summary>
		private void reportError_ERROR_LINK_INFORMATION_NOT_SPECIFIED_TO_RESOURCE_LINK(
				XBRLDocument xbrlDoc, ResourceLink resLink, Anchor anchor, Resource resource) {
			String systemId = xbrlDoc.SystemId;
			String[] idec;
			Object[] r;
			idec = new String[]{getNamespace(anchor),getName(anchor),getName(resource)};
			r=new Object[]{resLink, anchor, resource};
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(
				12562, idec, r, null, systemId, -1, -1));
		}
	}
}
