namespace Pelvitia.XML.XBRL.XWand.Processor.Common {
	using System;
	using System.Collections;

	using Pelvitia.XML.XBRL.Support;
	using Pelvitia.XML.XBRL.Jaxp.Parsers;
	using Pelvitia.XML.XBRL.Jaxp.Transform;
	using Pelvitia.XML.XBRL.XWand.Common;
	using Pelvitia.XML.XBRL.XWand.Common.Impl;
	using Pelvitia.XML.XBRL.XWand.Common.Internal;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
	using Pelvitia.XML.XBRL.XWand.Helper;

	/// <summary>
	/// Writes relation links (presentation, calculation, definition and user links): the link
	/// information of every parent-child pair reachable from the root links, grouped by the
	/// extended link that holds the source locator. Before that the anchors are checked and,
	/// when asked, the arc networks are checked for cycles their arcroles do not allow.
	/// </summary>
	public abstract class RelationLinkMaker
		: LinkMakerBase, XBRLNamespaceURIs, XBRLWords
	{
		private bool m_checkCycles = true;

		protected internal abstract void checkAnchors(RelationLink relLink, HashSetSupport path);
		protected internal abstract LinkList getRootRelationLinks(XBRLDocument xbrlDoc);
		protected internal abstract ArcroleType[] getArcroleTypes(XBRLDocument xbrlDoc);

		public RelationLinkMaker(DocumentBuilder parser,
			Transformer transformer, XBRLErrorHandler errHandler,
			XBRLEntityResolver entResolver) : base(parser, transformer, errHandler, entResolver) {}

		/// <summary>Whether the arc networks are checked for cycles before writing.</summary>
		public virtual bool CheckCycles {
			get { return m_checkCycles; }
			set { m_checkCycles = value; }
		}

		protected internal override void checkLinks(XBRLDocument xbrlDoc) {
			LinkList roots = getRootRelationLinks(xbrlDoc);
			if (roots == null) {
				return;
			}
			HashSetSupport path = new HashSetSupport();
			for (int i = 0, n = roots.size(); i < n; i++) {
				checkAnchors((RelationLink)roots.get(i), path);
			}
			if (m_checkCycles) {
				ArcNetworkSet arcNets = new ArcNetworkSet(getArcroleTypes(xbrlDoc));
				HashSetSupport visited = new HashSetSupport();
				for (int i = 0, n = roots.size(); i < n; i++) {
					try {
						((RelationLinkInt)roots.get(i)).checkArcLoop(visited, arcNets);
					} catch (XBRLDataException e) {
						dataModelCreationError(e, null);
					}
				}
			}
		}

		protected internal override void embedLinkInformation(XBRLDocument xbrlDoc,
			IDictionary linkInfoSet,
			IDictionary anchorOrResourceSet,
			IDictionary refLocToResLocSet,
			SetSupport roleURIs, SetSupport arcroleURIs)
		{
			LinkList roots = getRootRelationLinks(xbrlDoc);
			if (roots == null) {
				return;
			}
			HashSetSupport visited = new HashSetSupport();
			for (int i = 0, n = roots.size(); i < n; i++) {
				embedLinkInformation(xbrlDoc, (RelationLink)roots.get(i), linkInfoSet,
					anchorOrResourceSet, refLocToResLocSet, visited);
			}
		}

		/// <summary>
		/// The link information from the link to each child, then the same for the children;
		/// only relationships whose source locator is declared in this document are taken.
		/// </summary>
		private void embedLinkInformation(XBRLDocument xbrlDoc, RelationLink relLink,
			IDictionary linkInfoSet, IDictionary anchorOrResourceSet, IDictionary refLocToResLocSet,
			HashSetSupport visited)
		{
			if (visited.Contains(relLink)) {
				return;
			}
			visited.Add(relLink);
			Anchor anchor = relLink.Anchor;
			LinkList children = relLink.Children;
			for (int i = 0, n = children.size(); i < n; i++) {
				RelationLink child = (RelationLink)children.get(i);
				Anchor childAnchor = child.Anchor;
				LinkInformationList linfos = relLink.getLinkInformationList(child);
				for (int k = 0, l = linfos.size(); k < l; k++) {
					LinkInformation li = linfos.get(k);
					Locator srcLoc = li.SrcLocator;
					Locator destLoc = li.DestLocator;
					XLinkDecl decl = srcLoc.OwnerXLinkDecl;
					if (decl.OwnerDocument != xbrlDoc) continue;
					if (anchorOrResourceSet.Contains(srcLoc) && anchorOrResourceSet[srcLoc] != anchor) {
						reportError_ERROR_SAME_LOCATOR_IS_USED_TO_POINT_DIFFERENT_RESOURCES(xbrlDoc, srcLoc);
					}
					if (anchorOrResourceSet.Contains(destLoc) && anchorOrResourceSet[destLoc] != childAnchor) {
						reportError_ERROR_SAME_LOCATOR_IS_USED_TO_POINT_DIFFERENT_RESOURCES(xbrlDoc, destLoc);
					}
					anchorOrResourceSet[srcLoc] = anchor;
					anchorOrResourceSet[destLoc] = childAnchor;
					// XLink 1.1 support, no xlink:type attribute
					if (LinkType == LinkType.LINK_TYPE_UNSPECIFIED) {
						embedResourceLocator(anchor, srcLoc, refLocToResLocSet);
						embedResourceLocator(childAnchor, destLoc, refLocToResLocSet);
					}
					LinkInformationListImpl infos = (LinkInformationListImpl)linkInfoSet[decl];
					if (infos == null) {
						infos = new LinkInformationListImpl();
						linkInfoSet[decl] = infos;
					}
					infos.add(li);
				}
				embedLinkInformation(xbrlDoc, child, linkInfoSet, anchorOrResourceSet, refLocToResLocSet, visited);
			}
		}
	}
}
