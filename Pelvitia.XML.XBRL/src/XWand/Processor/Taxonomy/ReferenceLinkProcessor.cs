/*
 * Builds reference resources from XBRL linkbase reference links and, after the base link
 * processing, registers the namespace prefixes used by their parts in each owning document.
 * createResource turns each element child of a resource node into a Part of a new Reference and
 * remembers the node in refToResNodeMap under that Reference. processLinks walks the set's
 * reference link by anchor, resource and link information, and uses the map to get back to the
 * source nodes. A reference's prefixes are only registered if createResource ran for it before
 * processLinks and no clear came in between.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy {
	using QNameResolver = Pelvitia.XML.XBRL.XWand.Common.QNameResolver;
	public sealed class ReferenceLinkProcessor : TaxonomyResourceLinkProcessor {
		protected internal override bool LanguageRequired {
			get { return false; }
		}
		protected internal override bool LanguageProhibited {
			get { return true; }
		}
		public override string Name {
			get { return NAME_REFERENCE; }
		}

		public override Pelvitia.XML.XBRL.XWand.Common.LinkType LinkType {
			get { return Pelvitia.XML.XBRL.XWand.Common.LinkType.LINK_TYPE_REFERENCE; }
		}

		/// <summary>
		/// Maps each Reference made by createResource to its source resource node; processLinks
		/// reads it and clear empties it.
		/// </summary>
		private IDictionary refToResNodeMap;

		public ReferenceLinkProcessor(
			Pelvitia.XML.XBRL.Jaxp.Parsers.DocumentBuilder parser,
			Pelvitia.XML.XBRL.Jaxp.Transform.Transformer transformer,
			XBRLErrorHandler errHandler,
			XBRLEntityResolver entResolver,
			QNameResolver qNameResolver) : base(parser, transformer, errHandler, entResolver, qNameResolver) {
			refToResNodeMap = new Hashtable();
		}

		public override void clear() {
			base.clear();
			refToResNodeMap.Clear();
		}

		protected internal override bool isTargetXLinkDecl(System.Xml.XmlElement elem) {
			return XBRLStringManager.isXbrlLinkbaseNsURI(elem.NamespaceURI) &&
				XBRLStringManager.isLocalNameReferenceLink(elem.LocalName);
		}

		/// <summary>
		/// Accepts a role that is null, empty or maps to the reference link type. When user
		/// linkbase processing is enabled, it also accepts a role whose link type is unspecified.
		/// For example, an empty role passes the first clause, while an unspecified role with that
		/// setting off is rejected.
		/// </summary>
		public override bool canProcess(String role, String href, String mode) {
			bool processUserLinkbase = ProcessUserLinkbaseEnabled;
			Pelvitia.XML.XBRL.XWand.Common.LinkType role2LinkType = LinkbaseUtils.getLinkType(role);
			return !(role != null && role.Length != 0 && role2LinkType != Pelvitia.XML.XBRL.XWand.Common.LinkType.LINK_TYPE_REFERENCE)
				|| (processUserLinkbase && role2LinkType == Pelvitia.XML.XBRL.XWand.Common.LinkType.LINK_TYPE_UNSPECIFIED);
		}

		/// <summary>
		/// Matches only when the definition element has both a namespace and a local name and is a
		/// referenceLink in the XBRL linkbase namespace.
		/// </summary>
		public override bool canProcess(Pelvitia.XML.XLink.Dataset.XLinkDeclaration xlDecl) {
			System.Xml.XmlNode xlDef = xlDecl.Definition;
			String ns2 = xlDef.NamespaceURI;
			String ln = xlDef.LocalName;
			return ns2 != null && ln != null
				&& XBRLStringManager.isLocalNameReferenceLink(ln)
				&& XBRLStringManager.isXbrlLinkbaseNsURI(ns2);
		}

		internal void processLinks(TaxonomySet taxonomySet, Pelvitia.XML.XBRL.XWand.Processor.Common.XLinkProcessor xlProc, Pelvitia.XML.XBRL.XWand.Processor.Common.ProcessInformation procInfo) {
			base.processLinks(taxonomySet, xlProc, procInfo);

			Pelvitia.XML.XBRL.XWand.Taxonomy.ReferenceLink rLink = taxonomySet.ReferenceLink;
			Pelvitia.XML.XBRL.XWand.Common.AnchorList list0 = rLink.Anchors;
			for (int i = 0, imax = list0.size(); i < imax; i++) {
				Pelvitia.XML.XBRL.XWand.Common.Anchor anchor = list0.get(i);
				Pelvitia.XML.XBRL.XWand.Common.ResourceList list2 = rLink.getResources(anchor);
				for (int k = 0, kmax = list2.size(); k < kmax; k++) {
					Pelvitia.XML.XBRL.XWand.Taxonomy.Reference refe = (Reference)list2.get(k);
					Pelvitia.XML.XBRL.XWand.Common.LinkInformationList lil = rLink.getLinkInformationList(anchor, refe);
					for (int n = 0, nn = lil.size(); n < nn; n++) {
						Pelvitia.XML.XBRL.XWand.Common.LinkInformation li = lil.get(n);
						Pelvitia.XML.XBRL.XWand.Common.XBRLDocument ownerDoc = li.OwnerDocument;
						System.Xml.XmlNode refNode = (System.Xml.XmlNode)refToResNodeMap[refe];

						// A reference with no recorded node has no children to scan, so it adds no
						// prefixes.
						if (refNode == null) continue;
						for (System.Xml.XmlNode child = refNode.FirstChild; child != null; child = child.NextSibling) {
							if (child.NodeType != System.Xml.XmlNodeType.Element) continue;

							String prefix = Pelvitia.XML.XBRL.XWand.Util.Utils.getNonNullString(child.Prefix);
							String namespace0 = Pelvitia.XML.XBRL.XWand.Util.Utils.getNonNullString(child.NamespaceURI);
							// A namespace is registered only if it is non-empty, has no prefix yet
							// in the owner document and the prefix is not a ph prefix. The first
							// prefix seen for a namespace wins, and failures are reported without
							// stopping the loop.
							if (namespace0.Length > 0
								&& ownerDoc.getNamespacePrefix(namespace0) == null
								&& !XBRLStringManager.isPhPrefix(prefix)) {
								try {
									ownerDoc.putNamespacePrefix(namespace0, prefix);
								} catch (System.SystemException se) {
									dataModelCreationError(se, child);
								}
							}
						}
					}
				}
			}
		}

		protected internal override Pelvitia.XML.XBRL.XWand.Common.Resource createResource(
			TaxonomySet taxonomySet,
			System.Xml.XmlNode resNode,
			Pelvitia.XML.XBRL.XWand.Common.XBRLDocument xbrlDoc,
			RoleRefChecker roleRefChecker,
			SetSupport dupPrefixSet) {
			Reference reference = taxonomySet.createReference();
			for (System.Xml.XmlNode child = resNode.FirstChild; child != null; child = child.NextSibling) {
				if (child.NodeType != System.Xml.XmlNodeType.Element) continue;

				String namespace0 = child.NamespaceURI;
				// An empty namespace is treated as null, so unqualified child elements get a null
				// namespace in their part name.
				if (namespace0 != null && namespace0.Length == 0) namespace0 = null;
				
				String localName = child.LocalName;
				String content = Pelvitia.XML.XBRL.XWand.Util.XMLUtils.getString(child);
				Pelvitia.XML.XBRL.XWand.Taxonomy.Part part = taxonomySet.createPart();
				// If naming the part fails, the part is dropped through continue. If only setting
				// the value fails, the part is still added, without a value.
				try {
					if (namespace0 != null) namespace0 = String.Intern(namespace0);
					if (localName != null) localName = String.Intern(localName);
					part.setName(namespace0, localName);
				} catch (System.SystemException se) {
					dataModelCreationError(se, child);
					continue;
				}
				try {
					part.Value = String.Intern(content);
				} catch (System.SystemException se) {
					dataModelCreationError(se, child);
				}
				reference.addPart(part);
			}
			// The node is kept so processLinks can later read the prefixes on this reference's
			// children.
			refToResNodeMap[reference] = resNode;
			return reference;
		}

		protected internal override Pelvitia.XML.XBRL.XWand.Common.ResourceLink getResourceLink(
			TaxonomySet taxonomySet) {
			// Resources go to the set's reference link, which is the same link processLinks
			// iterates.
			return taxonomySet.ReferenceLink;
		}
	}
}
