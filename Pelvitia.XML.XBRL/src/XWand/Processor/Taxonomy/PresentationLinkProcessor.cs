/*
 * Specializes the shared relation-link processing for presentation linkbases. It recognizes
 * presentationLink elements in the XBRL linkbase namespace and decides which linkbase roles it
 * accepts. Link creation and root-link bookkeeping are routed to the taxonomy set's
 * presentation-specific members. While arcs are checked, a parent-child arc whose endpoint is
 * neither an item nor a tuple raises an error, and any abstract non-item endpoint raises a
 * warning. Neither report is made for an endpoint whose locator is contained in locChecker.
 */
using System.Xml;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XLink.Dataset;
using SetSupport = Pelvitia.XML.XBRL.Support.SetSupport;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy {
	using Arc = Pelvitia.XML.XBRL.XWand.Common.Arc;
	using Locator = Pelvitia.XML.XBRL.XWand.Common.Locator;
    /// <summary>The processor for elements that are under an presentationLink element.</summary>
    public sealed class PresentationLinkProcessor : TaxonomyRelationLinkProcessor {
        public override string Name => NAME_PRESENTATION;

        public override LinkType LinkType => LinkType.LINK_TYPE_PRESENTATION;

        public PresentationLinkProcessor(DocumentBuilder parser, Transformer transformer, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver, QNameResolver qNameResolver) :
            base(parser, transformer, errHandler, entResolver, qNameResolver) {
        }

        /// <summary>
        /// True only when both the namespace and the local name match, so a presentationLink in any
        /// other namespace is not a target.
        /// </summary>
        protected internal override bool isTargetXLinkDecl(XmlElement elem) {
            return XBRLStringManager.isXbrlLinkbaseNsURI(elem.NamespaceURI) && XBRLStringManager.isLocalNamePresentationLink(elem.LocalName);
        }

        /// <summary>
        /// The role decides acceptance, and href and mode play no part in it: an empty role or a
        /// role of presentation type is accepted. A role that LinkbaseUtils maps to
        /// LINK_TYPE_UNSPECIFIED is accepted only when ProcessUserLinkbaseEnabled is true, and any
        /// other role is rejected.
        /// </summary>
        public override bool canProcess(string role, string href, string mode) {
            bool processUserLinkbaseEnabled = ProcessUserLinkbaseEnabled;
            LinkType linkType = LinkbaseUtils.getLinkType(role);
            // The negated first clause reads as "role is null or empty, or its link type is
            // presentation".
            return !(!string.IsNullOrEmpty(role) && linkType != LinkType.LINK_TYPE_PRESENTATION) ||
                   processUserLinkbaseEnabled && linkType == LinkType.LINK_TYPE_UNSPECIFIED;
        }

        /// <summary>
        /// A null namespace or local name on the definition node returns false before the string
        /// checks run.
        /// </summary>
        public override bool canProcess(XLinkDeclaration xlDecl) {
            XmlNode def = xlDecl.Definition;
            string namespaceURI = def.NamespaceURI;
            string localName = def.LocalName;
            return namespaceURI != null && localName != null
                                        && XBRLStringManager.isLocalNamePresentationLink(localName)
                                        && XBRLStringManager.isXbrlLinkbaseNsURI(namespaceURI);
        }

        protected internal override RelationLink createRelationLink(TaxonomySet taxonomySet) {
            return taxonomySet.createPresentationLink();
        }

        protected internal override LinkList getRootRelationLinks(TaxonomySet taxonomySet) {
            return taxonomySet.RootPresentationLinks;
        }

        protected internal override void addRootRelationLink(TaxonomySet taxonomySet, RelationLink link) {
            // The cast expects the PresentationLink built by createRelationLink, and any other
            // RelationLink type throws InvalidCastException.
            taxonomySet.addRootPresentationLink((PresentationLink) link);
        }

        protected internal override void removeRootRelationLink(TaxonomySet taxonomySet, RelationLink rootRelLink) {
            taxonomySet.removeRootPresentationLink((PresentationLink) rootRelLink);
        }

        protected internal override ArcroleType[] getArcroleTypes(TaxonomySet taxonomySet) {
            // Picks the arcrole types declared usedOn presentationArc, and requires the taxonomy
            // set to be a TaxonomySetImpl.
            return ((TaxonomySetImpl) taxonomySet).getArcroleTypeByUsedOn(ArcroleType_Fields.USED_ON_PRESENTATION_ARC);
        }

        protected internal override void checkLinkedElements(XBRLDocument xbrlDoc, ElementDecl elemDecl1,
            ElementDecl elemDecl2, Locator locInfo1, Locator locInfo2, Arc arcInfo1, XmlNode node1, XmlNode node2,
            XmlNode arcNode1, SetSupport locChecker) {
            string arcArcrole = arcInfo1.Arcrole;
            // The item-or-tuple rule is applied only to parent-child arcs, and other arcroles skip
            // straight to the abstract checks.
            if (XBRLStringManager.isArcroleParentChild(arcArcrole)) {
                if (locChecker.Contains(locInfo1) == false && elemDecl1.ItemDecl == false &&
                        elemDecl1.TupleDecl == false) {
                    reportError_ERROR_NON_XBRL_ELEMENT_POINTED_BY_PRESENTATION_LINK(xbrlDoc, elemDecl1, node1);
                }
                if (locChecker.Contains(locInfo2) == false && elemDecl2.ItemDecl == false &&
                        elemDecl2.TupleDecl == false) {
                    reportError_ERROR_NON_XBRL_ELEMENT_POINTED_BY_PRESENTATION_LINK(xbrlDoc, elemDecl2, node2);
                }
            }
            // Unlike the check above, the abstract-element warning is applied to both endpoints
            // whatever the arc's arcrole.
            if (locChecker.Contains(locInfo1) == false && elemDecl1.Abstract && elemDecl1.ItemDecl == false) {
                reportWarning_WARNING_ABSTRACT_ELEMENT_SHOULD_BE_IN_SUB_GROUP_ITEM(xbrlDoc, elemDecl1, node1);
            }
            if (locChecker.Contains(locInfo2) == false && elemDecl2.Abstract && elemDecl2.ItemDecl == false) {
                reportWarning_WARNING_ABSTRACT_ELEMENT_SHOULD_BE_IN_SUB_GROUP_ITEM(xbrlDoc, elemDecl2, node2);
            }
        }

        private void reportError_ERROR_NON_XBRL_ELEMENT_POINTED_BY_PRESENTATION_LINK(XBRLDocument xbrlDoc,
            ElementDecl elemDecl1, XmlNode node1) {
            // The namespace of the including schema and the element name become the message
            // arguments. The declaration and its node travel along as extra resources, and the
            // position is given as -1, -1 because no line or column is known.
            string targetNameSpace = elemDecl1.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
            string name = elemDecl1.Name;
            string systemId = xbrlDoc.SystemId;
            string[] args = {targetNameSpace, name};
            object[] extResources = {elemDecl1, node1};
            XBRLErrorHandlerUtil.error(errHandler,
                new XBRLProcessorException(12421,
                    args, extResources, null, systemId, -1, -1));
        }

        /// <summary>
        /// Builds the same arguments as the error report above, but sends them through the warning
        /// channel under a different message code.
        /// </summary>
        private void reportWarning_WARNING_ABSTRACT_ELEMENT_SHOULD_BE_IN_SUB_GROUP_ITEM(XBRLDocument xbrlDoc,
            ElementDecl elemDecl1, XmlNode node1) {
            string targetNameSpace = elemDecl1.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
            string name = elemDecl1.Name;
            string systemId = xbrlDoc.SystemId;
            string[] args = {targetNameSpace, name};
            object[] extResources = {elemDecl1, node1};
            XBRLErrorHandlerUtil.warning(errHandler,
                new XBRLProcessorException(8228, args, extResources, null,
                    systemId, -1, -1));
        }
    }
}
