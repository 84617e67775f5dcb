/*
 * Classifies XBRL linkbase XML nodes by link type and XLink role, and answers queries over the
 * link graph of a taxonomy set or instance: which links, locators, anchors, resources and
 * reference parts refer to a given element. Lookups go through the TaxonomySet that owns the
 * element's schema, and through the XLinkDecl entries of each document, which are scanned linearly
 * as link-information and isolated-link-information lists. Several editing helpers sit on the same
 * lookups, such as insertChild, addResource and changeLinkInformation. The static name tables and
 * sets are built once in the static constructor and are only read afterwards; every other method
 * is stateless.
 */
namespace Pelvitia.XML.XBRL.XWand.Helper
{
    /// <summary>
    /// Utility class for processing XBRL linkbase.
    /// </summary>
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;
    using Pelvitia.XML.XBRL.XWand.Common;
    using Pelvitia.XML.XBRL.XWand.Common.Impl;
    using Pelvitia.XML.XBRL.XWand.Processor;
    using Pelvitia.XML.XBRL.XWand.Taxonomy;
    using Pelvitia.XML.XBRL.XWand.User;
    using Pelvitia.XML.XBRL.XWand.User.Impl;
    using Pelvitia.XML.XBRL.Support;
    using Hashtable = System.Collections.Hashtable;
    using XmlElement = System.Xml.XmlElement;
    using XmlNode = System.Xml.XmlNode;
    using XmlNodeType = System.Xml.XmlNodeType;
    using XLinkDeclaration = Pelvitia.XML.XLink.Dataset.XLinkDeclaration;
    using XLinkDeclInt = Pelvitia.XML.XBRL.XWand.Common.Internal.XLinkDeclInt;
    using OrderedHashMap = Pelvitia.XML.XBRL.XWand.Util.OrderedHashMap;
    using ArrayList = System.Collections.ArrayList;

    /// <summary>
    /// Static helper holder; the static name tables are shared by all callers and never modified
    /// after the static constructor runs.
    /// </summary>
    public abstract class LinkbaseUtils : XBRLNamespaceURIs, XBRLWords {
        /// <summary>
        /// Local name that isXBRLFragmentIdentifier expects before every '(' in a fragment
        /// identifier.
        /// </summary>
        private const string W_ELEMENT = "element";

        /// <summary>
        /// Extended-link local names indexed by (int)LinkType, following the slot order given by
        /// the trailing comments; isXLinkDecl reads this table through xlinkNameSets.
        /// </summary>
        private static readonly string[] XLINK_NAME = new string[] {
            XBRLWords_Fields.W_EMPTY,  // The label corresponding to LinkType.UNSPECIFIED.
            XBRLWords_Fields.W_PRESENTATIONLINK,  // LINK_TYPE_PRESENTATION
            XBRLWords_Fields.W_CALCULATIONLINK,  // LINK_TYPE_CALCULATION
            XBRLWords_Fields.W_DEFINITIONLINK,  // LINK_TYPE_DEFINITION
            XBRLWords_Fields.W_LABELLINK,  // LINK_TYPE_LABEL
            XBRLWords_Fields.W_REFERENCELINK,  //  LINK_TYPE_REFERENCE
            XBRLWords_Fields.W_FOOTNOTELINK,  //  LINK_TYPE_FOOTNOTE
        };
        /// <summary>
        /// Resource local names per link type; the three relation link types and the unspecified
        /// slot hold W_EMPTY, and only label, reference and footnote slots carry a real resource
        /// name.
        /// </summary>
        private static readonly string[] RESOURCE_NAME = new string[] {
            XBRLWords_Fields.W_EMPTY,  // The label corresponding to LinkType.UNSPECIFIED.
            XBRLWords_Fields.W_EMPTY,  // LINK_TYPE_PRESENTATION
            XBRLWords_Fields.W_EMPTY,  // LINK_TYPE_CALCULATION
            XBRLWords_Fields.W_EMPTY,  // LINK_TYPE_DEFINITION
            XBRLWords_Fields.W_LABEL,  // LINK_TYPE_LABEL
            XBRLWords_Fields.W_REFERENCE,  // LINK_TYPE_REFERENCE
            XBRLWords_Fields.W_FOOTNOTE,  //  LINK_TYPE_FOOTNOTE
        };
        /// <summary>
        /// Arc local names per link type, in the same slot order as XLINK_NAME; its Length also
        /// sizes every name-set array below.
        /// </summary>
        private static readonly string[] ARC_NAME = new string[] {
            XBRLWords_Fields.W_EMPTY,  // The label corresponding to LinkType.UNSPECIFIED.
            XBRLWords_Fields.W_PRESENTATIONARC,  // LINK_TYPE_PRESENTATION
            XBRLWords_Fields.W_CALCULATIONARC,  // LINK_TYPE_CALCULATION
            XBRLWords_Fields.W_DEFINITIONARC,  // LINK_TYPE_DEFINITION
            XBRLWords_Fields.W_LABELARC,  // LINK_TYPE_LABEL
            XBRLWords_Fields.W_REFERENCEARC,  // LINK_TYPE_REFERENCE
            XBRLWords_Fields.W_FOOTNOTEARC,  //  LINK_TYPE_FOOTNOTE
        };
        /// <summary>
        /// Locator local name per link type; every real link type uses the same W_LOC name.
        /// </summary>
        private static readonly string[] LOCATOR_NAME = new string[] {
            XBRLWords_Fields.W_EMPTY,  // The label corresponding to LinkType.UNSPECIFIED.
            XBRLWords_Fields.W_LOC,  // LINK_TYPE_PRESENTATION
            XBRLWords_Fields.W_LOC,  // LINK_TYPE_CALCULATION
            XBRLWords_Fields.W_LOC,  // LINK_TYPE_DEFINITION
            XBRLWords_Fields.W_LOC,  // LINK_TYPE_LABEL
            XBRLWords_Fields.W_LOC,  // LINK_TYPE_REFERENCE
            XBRLWords_Fields.W_LOC,  // LINK_TYPE_FOOTNOTE
        };
        private static readonly string[] LOCATOR_NAME_OLD = new string[] {
            XBRLWords_Fields.W_EMPTY,  // The label corresponding to LinkType.UNSPECIFIED.
            XBRLWords_Fields.W_LOC,  // LINK_TYPE_PRESENTATION
            XBRLWords_Fields.W_LOC,  // LINK_TYPE_CALCULATION
            XBRLWords_Fields.W_LOC,  // LINK_TYPE_DEFINITION
            XBRLWords_Fields.W_LOC,  // LINK_TYPE_LABEL
            XBRLWords_Fields.W_LOC,  // LINK_TYPE_REFERENCE
            XBRLWords_Fields.W_LOC,  // LINK_TYPE_FOOTNOTE
        };
        /// <summary>
        /// One single-entry set per link-type slot, filled in the static constructor; all five name
        /// arrays have seven entries, so sizing by ARC_NAME.Length fits each of them.
        /// </summary>
        private static readonly SetSupport[] xlinkNameSets =
            new SetSupport[ARC_NAME.Length];
        private static readonly SetSupport[] resNameSets =
            new SetSupport[ARC_NAME.Length];
        private static readonly SetSupport[] arcNameSets =
            new SetSupport[ARC_NAME.Length];
        private static readonly SetSupport[] locNameSets =
            new SetSupport[ARC_NAME.Length];
        private static readonly SetSupport[] locNameSetsOld =
            new SetSupport[ARC_NAME.Length];
        /// <summary>
        /// Set holding only W_LINKBASE, used by isLinkbase to match the root element name.
        /// </summary>
        private static readonly SetSupport linkbaseSet =
            new HashSetSupport();

        /// <summary>
        /// Shared empty result returned by the get*LinkModels methods when no link exists for the
        /// element, so callers get an empty list rather than null.
        /// </summary>
        private static readonly LinkModelList EMPTY_LINK_MODEL_LIST = new EmptyLinkModelListImpl();

        /// <summary>
        /// Wraps every table entry in its own HashSetSupport so the is* predicates can test a local
        /// name with a set Contains call indexed by link type.
        /// </summary>
        static LinkbaseUtils()
        {
            for (int i = 0; i < XLINK_NAME.Length; i++) {
                xlinkNameSets[i] = new HashSetSupport();
                xlinkNameSets[i].Add(XLINK_NAME[i]);
            }

            for (int i = 0; i < RESOURCE_NAME.Length; i++) {
                resNameSets[i] = new HashSetSupport();
                resNameSets[i].Add(RESOURCE_NAME[i]);
            }

            for (int i = 0; i < ARC_NAME.Length; i++) {
                arcNameSets[i] = new HashSetSupport();
                arcNameSets[i].Add(ARC_NAME[i]);
            }

            for (int i = 0; i < LOCATOR_NAME.Length; i++) {
                locNameSets[i] = new HashSetSupport();
                locNameSets[i].Add(LOCATOR_NAME[i]);
            }

            for (int i = 0; i < LOCATOR_NAME_OLD.Length; i++) {
                locNameSetsOld[i] = new HashSetSupport();
                locNameSetsOld[i].Add(LOCATOR_NAME_OLD[i]);
            }

            // Only the linkbase root name is registered; isLinkbase checks nothing else.
            linkbaseSet.Add(XBRLWords_Fields.W_LINKBASE);
        }

        // Accepts both XLinkDecl and Link objects.
        public static LinkType getLinkType(XLinkDeclaration xlDecl) {
            // Classifies the declaration by its underlying XML element, so the result depends only
            // on that node's namespace and local name.
            XmlNode xlDeclNode = xlDecl.Definition;
            return getLinkType(xlDeclNode);
        }

        // node must belongs to a linkbase and must not be a root node.
        public static LinkType getLinkType(XmlNode xlDeclNode) {
            // A node outside the XBRL linkbase namespace, or one with a null namespace or local
            // name, falls through to LINK_TYPE_UNKNOWN rather than LINK_TYPE_UNSPECIFIED.
            String nsURI = xlDeclNode.NamespaceURI;
            String lname = xlDeclNode.LocalName;
            if (null != nsURI && null != lname && XBRLStringManager.isXbrlLinkbaseNsURI(nsURI)) {
                // The local name is tested against the six standard extended-link names in a fixed
                // order, and the first match decides the type.
                if (XBRLStringManager.isLocalNamePresentationLink(lname)) {
                    return LinkType.LINK_TYPE_PRESENTATION;
                }
                if (XBRLStringManager.isLocalNameCalculationLink(lname)) {
                    return LinkType.LINK_TYPE_CALCULATION;
                }
                if (XBRLStringManager.isLocalNameDefinitionLink(lname)) {
                    return LinkType.LINK_TYPE_DEFINITION;
                }
                if (XBRLStringManager.isLocalNameLabelLink(lname)) {
                    return LinkType.LINK_TYPE_LABEL;
                }
                if (XBRLStringManager.isLocalNameReferenceLink(lname)) {
                    return LinkType.LINK_TYPE_REFERENCE;
                }
                if (XBRLStringManager.isLocalNameFootnoteLink(lname)) {
                    return LinkType.LINK_TYPE_FOOTNOTE;
                }
            }
            // UNKNOWN marks a node that is not a recognized standard link, which is different from
            // the UNSPECIFIED value returned by the role-based overload.
            return LinkType.LINK_TYPE_UNKNOWN;
        }

        /// <summary>
        /// Maps a linkbaseRef role string to a link type; only the presentation, calculation,
        /// definition, label and reference roles are recognized here.
        /// </summary>
        public static LinkType getLinkType(String role) {
            // A null or empty role skips all tests and yields LINK_TYPE_UNSPECIFIED, as does any
            // role that none of the five tests recognize.
            if (null != role && role.Length > 0) {
                if (XBRLStringManager.isLinkbaseRefPresentationLink(role)) {
                    return LinkType.LINK_TYPE_PRESENTATION;
                }
                if (XBRLStringManager.isLinkbaseRefCalculationLink(role)) {
                    return LinkType.LINK_TYPE_CALCULATION;
                }
                if (XBRLStringManager.isLinkbaseRefDefinitionLink(role)) {
                    return LinkType.LINK_TYPE_DEFINITION;
                }
                if (XBRLStringManager.isLinkbaseRefLabelLink(role)) {
                    return LinkType.LINK_TYPE_LABEL;
                }
                if (XBRLStringManager.isLinkbaseRefReferenceLink(role)) {
                    return LinkType.LINK_TYPE_REFERENCE;
                }
            
            }
            return LinkType.LINK_TYPE_UNSPECIFIED;
        }
        
        /// <summary>
        /// Returns the arcs of the locator's parent extended link that are stored under the
        /// locator's label, that is, the arcs whose starting side is this locator.
        /// </summary>
        public static Pelvitia.XML.XLink.Dataset.ArcList getArcsByStartingResourceLocator(Pelvitia.XML.XLink.Dataset.Locator srLocator) {
            XLinkDeclaration xlDecl = srLocator.Parent;
            Pelvitia.XML.XLink.Dataset.ArcHashtable arcHt = xlDecl.Arcs;
            // The arc table of the declaration is keyed by label, so locators in the same extended
            // link that share this label get the same list.
            return arcHt.get(srLocator.Label);
        }

        // node must belongs to a linkbase and must not be a root node.
        // linkType==LinkType.UNSPECIFIED means not to check linkbase type.
        // Returns true when node is a Locator node
        public static bool isLocator(XmlNode node, LinkType linkType) {
            // With UNSPECIFIED the test reads the xlink:type attribute (XLink namespace) and
            // ignores the element name, so custom link elements are accepted too; a non-element
            // node is never a locator.
            if (linkType == LinkType.LINK_TYPE_UNSPECIFIED) {
                if (node.NodeType == XmlNodeType.Element) {
                    XmlElement elem = (XmlElement)node;
                    // The attribute is looked up by local name plus the XLink namespace URI, so an
                    // unprefixed "type" attribute does not count.
                    String xlinkType = elem.GetAttribute(XBRLWords_Fields.W_TYPE,
                                                         XBRLNamespaceURIs_Fields.XLINK_NS_URI);
                    if (XBRLWords_Fields.W_LOCATOR.Equals(xlinkType)) {
                        return true;
                    }
                }
                return false;
            }
            else {
                // With a concrete link type, the node must be in the XBRL linkbase namespace and
                // its local name must equal the locator name registered for that type's slot.
                String nsURI = node.NamespaceURI;
                String lname = node.LocalName;
                return null != nsURI && null != lname
                        && XBRLStringManager.isXbrlLinkbaseNsURI(nsURI)
                        && locNameSets[(int)linkType].Contains(lname);
            }
        }

        // node must belongs to a linkbase and must not be a root node.
        // linkType==LinkType.UNSPECIFIED means not to check linkbase type.
        // Returns true when node is a XLinkDecl node
        public static bool isXLinkDecl(XmlNode node, LinkType linkType) {
            // Same two-mode test as isLocator, but it matches xlink:type "extended" or the
            // extended-link name for the given type.
            if (linkType == LinkType.LINK_TYPE_UNSPECIFIED) {
                if (node.NodeType == XmlNodeType.Element) {
                    XmlElement elem = (XmlElement)node;
                    String xlinkType = elem.GetAttribute(XBRLWords_Fields.W_TYPE,
                                                         XBRLNamespaceURIs_Fields.XLINK_NS_URI);
                    if (XBRLWords_Fields.W_EXTENDED.Equals(xlinkType)) {
                        return true;
                    }
                }
                return false;
            }
            else {
                String nsURI = node.NamespaceURI;
                String lname = node.LocalName;
                return null != nsURI && null != lname
                        && XBRLStringManager.isXbrlLinkbaseNsURI(nsURI)
                        && xlinkNameSets[(int)linkType].Contains(lname);
            }
        }

        // node must belongs to a linkbase and must not be a root node.
        // linkType==LinkType.UNSPECIFIED means not to check linkbase type.
        // Returns true when node is an Arc node
        public static bool isArc(XmlNode node, LinkType linkType) {
            // Same two-mode test as isLocator, but it matches xlink:type "arc" or the arc name for
            // the given type, for example the presentation arc name for LINK_TYPE_PRESENTATION.
            if (linkType == LinkType.LINK_TYPE_UNSPECIFIED) {
                if (node.NodeType == XmlNodeType.Element) {
                    XmlElement elem = (XmlElement)node;
                    String xlinkType = elem.GetAttribute(XBRLWords_Fields.W_TYPE,
                                                         XBRLNamespaceURIs_Fields.XLINK_NS_URI);
                    if (XBRLWords_Fields.W_ARC.Equals(xlinkType)) {
                        return true;
                    }
                }
                return false;
            }
            else {
                String nsURI = node.NamespaceURI;
                String lname = node.LocalName;
                return null != nsURI && null != lname
                        && XBRLStringManager.isXbrlLinkbaseNsURI(nsURI)
                        && arcNameSets[(int)linkType].Contains(lname);
            }
        }

        // node must belongs to a linkbase and must not be a root node.
        // linkType==LinkType.UNSPECIFIED means not to check linkbase type.
        // Returns true when node is a resource node
        public static bool isResource(XmlNode node, LinkType linkType) {
            // Same two-mode test as isLocator, but it matches xlink:type "resource" or the
            // resource name of the given type's slot.
            if (linkType == LinkType.LINK_TYPE_UNSPECIFIED) {
                if (node.NodeType == XmlNodeType.Element) {
                    XmlElement elem = (XmlElement)node;
                    String xlinkType = elem.GetAttribute(XBRLWords_Fields.W_TYPE,
                                                         XBRLNamespaceURIs_Fields.XLINK_NS_URI);
                    if (XBRLWords_Fields.W_RESOURCE.Equals(xlinkType)) {
                        return true;
                    }
                }
                return false;
            }
            else {
                String nsURI = node.NamespaceURI;
                String lname = node.LocalName;
                return null != nsURI && null != lname
                        && XBRLStringManager.isXbrlLinkbaseNsURI(nsURI)
                        && resNameSets[(int)linkType].Contains(lname);
            }
        }

        // node must belongs to a linkbase and must not be a root node.
        public static bool isLinkbase(XmlNode node) {
            // True only for an element in the XBRL linkbase namespace whose local name is the
            // linkbase root name.
            String nsURI = node.NamespaceURI;
            String lname = node.LocalName;
            return null != nsURI && null != lname
                    && XBRLStringManager.isXbrlLinkbaseNsURI(nsURI)
                    && linkbaseSet.Contains(lname);
        }

        /* Fragment Identifiers for XPointer */
        public static bool isXBRLFragmentIdentifier(String fid) {
            // Accepts an identifier only if every '(' in it comes right after the text "element";
            // an identifier without any '(' passes unchanged.
            int prev = -1;   // Behind '('
            // Each search starts one position after the previous '(', so every parenthesis is
            // visited once, left to right.
            while (-1 != (prev = fid.IndexOf('(', prev+1))) {  // Handle all '('.
                // Example: for "element(/1/2)" the '(' is at index 7, so start is 0 and the
                // substring checked is "element", which passes.
                int start = prev - W_ELEMENT.Length;   // The starting index of the preceding "element".
                int end   = prev;
                // Handle 'element' followed by '('.
                if (0 > start) {
                    return false;
                }
                // Example: for "xpointer(x)" the '(' is at index 8, so the checked text is
                // "pointer" and the identifier is rejected.
                String element = fid.Substring(start, end - start);
                if (!element.Equals(W_ELEMENT)) {
                    return false;
                }
            }
            // Reached when no '(' failed the check, which covers both bare names and chains such
            // as "element(a)element(b)".
            return true;
        }

        /// <summary>
        /// Gathers every link that mentions the element: relation links from the four root lists,
        /// then the label link, then the reference link, in that order.
        /// </summary>
        public static Link[] getReferringLinks(ElementDecl elemDecl) {
            XMLSchema schema = elemDecl.OwnerXMLSchema;
            TaxonomySet taxonomySet = schema.OwnerTaxonomySet;
            ArrayList referringLinkList = new ArrayList();

            LinkList preLinkList = taxonomySet.RootPresentationLinks;
            LinkList calLinkList = taxonomySet.RootCalculationLinks;
            LinkList defLinkList = taxonomySet.RootDefinitionLinks;
            LinkList cdrLinkList = taxonomySet.RootUserRelationLinks;
            ResourceLink labelLink = taxonomySet.LabelLink;
            ResourceLink refLink = taxonomySet.ReferenceLink;

            // Duplicates are removed inside each list, but AddRange does not check across the four
            // lists.
            referringLinkList.AddRange(getReferringRelationLinks(preLinkList, elemDecl));
            referringLinkList.AddRange(getReferringRelationLinks(calLinkList, elemDecl));
            referringLinkList.AddRange(getReferringRelationLinks(defLinkList, elemDecl));
            referringLinkList.AddRange(getReferringRelationLinks(cdrLinkList, elemDecl));
            // The label link is included only if it holds at least one resource for this element.
            if (labelLink.hasResources(elemDecl) &&
                    !referringLinkList.Contains(labelLink))
            {
                referringLinkList.Add(labelLink);
            }
            // The reference link is included either when it has resources anchored on the element
            // or, failing that, when some reference part names the element.
            if (refLink.hasResources(elemDecl) &&
                    !referringLinkList.Contains(refLink))
            {
                referringLinkList.Add(refLink);
            }
            else if (getReferringParts(elemDecl).Length > 0 &&
                     !referringLinkList.Contains(refLink))
            {
                referringLinkList.Add(refLink);
            }

            // The ArrayList is copied into a typed array, so callers receive an independent array
            // of Link.
            Link[] result = new Link[referringLinkList.Count];
            referringLinkList.CopyTo(result);
            return result;
        }

        /// <summary>
        /// For each root relation link, asks for the relation link anchored on the element inside
        /// that tree and keeps each one found, skipping repeats.
        /// </summary>
        private static IList getReferringRelationLinks(LinkList relLinkList,
                                                         ElementDecl elemDecl) {
            ArrayList referringLinkList =
                new ArrayList(relLinkList.size());
            for (int i = 0, im = relLinkList.size(); i < im; i++) {
                RelationLink tmpRelLink = (RelationLink)relLinkList.get(i);
                RelationLink refLink =
                    tmpRelLink.getRelationLinkByAnchor(elemDecl);
                // A root tree that does not contain the element returns null and contributes
                // nothing.
                if (null != refLink &&
                    !referringLinkList.Contains(refLink)) {
                    referringLinkList.Add(refLink);
                }
            }
            return referringLinkList;
        }

        /// <summary>
        /// Finds every reference part whose qualified name equals the element: the namespace of the
        /// including schema plus the element's declared name.
        /// </summary>
        public static Part[] getReferringParts(ElementDecl elemDecl) {
            XMLSchema schema = elemDecl.OwnerXMLSchema;
            TaxonomySet taxonomySet = schema.OwnerTaxonomySet;
            ReferenceLink refLink = taxonomySet.ReferenceLink;
            // The namespace comes from the including schema, so an element in an included schema
            // is matched under its includer's target namespace.
            String targetNsURI =
                schema.getTargetNamespaceOfIncludingSchema();
            String localName = elemDecl.Name;
            // Each set holds exactly one value, so the Contains tests below are plain equality
            // checks against the namespace and the local name.
            SetSupport nsSet = new HashSetSupport();
            SetSupport lnSet = new HashSetSupport();
            nsSet.Add(targetNsURI);
            lnSet.Add(localName);

            ArrayList referringPartList = new ArrayList();
            AnchorList anchorList = refLink.Anchors;
            // Walks anchor, then each resource of that anchor, then each part, across the whole
            // reference link; every resource is cast to Reference.
            for (int i = 0, im = anchorList.size(); i < im; i++) {
                Anchor anchor = anchorList.get(i);
                ResourceList resList = refLink.getResources(anchor);
                for (int j = 0, jm = resList.size(); j < jm; j++) {
                    Reference refer = (Reference)resList.get(j);
                    PartList partList = refer.Parts;
                    for (int k = 0, km = partList.size(); k < km; k++) {
                        Part part = partList.get(k);
                        // A part object reached through more than one anchor or resource is added
                        // only once.
                        if (nsSet.Contains(part.NamespaceURI) &&
                            lnSet.Contains(part.LocalName) &&
                            !referringPartList.Contains(part)) {
                            referringPartList.Add(part);
                        }
                    }
                }
            }
            Part[] result = new Part[referringPartList.Count];
            referringPartList.CopyTo(result);
            return result;
        }

        /// <summary>
        /// Collects the relation links that involve a resource; only the user relation roots are
        /// searched, and only when linkType is UNSPECIFIED.
        /// </summary>
        public static LinkList getRelationLinksByResource(TaxonomySet taxonomySet,
                                                     Resource resource,
                                                     LinkType linkType) {
            LinkListImpl linkList = new LinkListImpl();
            // Any other link type skips the search and returns the empty list created above.
            if (linkType == LinkType.LINK_TYPE_UNSPECIFIED) {
                LinkList cdrLinkList = taxonomySet.RootUserRelationLinks;
                for (int i = 0, im = cdrLinkList.size(); i < im; i++) {
                    UserRelationLink cdrLink =
                        (UserRelationLink)cdrLinkList.get(i);
                    LinkList copyList =
                        cdrLink.getRelationLinksByResource(resource);
                    // Links found under several user relation roots are added once each, keeping
                    // first-seen order.
                    for (int j = 0, jm = copyList.size(); j < jm; j++) {
                        if (!linkList.contains(copyList.get(j))) {
                            linkList.add(copyList.get(j));
                        }
                    }
                }
            }
            return linkList;
        }

        /// <summary>
        /// Position of linkInfo in the list compared by reference, or -1 if it is absent; an equal
        /// but distinct object does not match.
        /// </summary>
        public static int indexOf(LinkInformationList linkInfoList, LinkInformation linkInfo) {
            for (int i = 0, im = linkInfoList.size(); i < im; i++) {
                // Reference equality is what callers rely on when they test for index 0 to find
                // the first entry for an anchor and resource pair.
                if (linkInfoList.get(i) == linkInfo) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Tests whether any arc from parent to child carries the requested role and arcrole; a
        /// null argument matches any value.
        /// </summary>
        public static bool hasLinkInformation(RelationLink parent, RelationLink child, String role, String arcrole) {
            LinkInformationList linkInfoList = parent.getLinkInformationList(child);
            return hasLinkInformation(linkInfoList, role, arcrole);
        }

        /// <summary>
        /// Same test over the arcs linking an anchor to one resource in a resource link.
        /// </summary>
        public static bool hasLinkInformation(ResourceLink resLink, Anchor anchor, Resource resource, String role, String arcrole) {
            LinkInformationList linkInfoList = resLink.getLinkInformationList(anchor, resource);
            return hasLinkInformation(linkInfoList, role, arcrole);
        }

        /// <summary>
        /// Scans the entries and stops at the first match; an empty list yields false.
        /// </summary>
        private static bool hasLinkInformation(LinkInformationList linkInfoList, String role, String arcrole) {
            for (int i = 0, im = linkInfoList.size(); i < im; i++) {
                LinkInformation linkInfo = linkInfoList.get(i);
                Arc arcimpl = linkInfo.Arc;
                XLinkDecl xlDeclImpl = arcimpl.OwnerXLinkDecl;
                // The role is compared with the owning extended link's role, while the arcrole is
                // compared with the arc itself.
                if ((null == role || XBRLUtils.equals(role, xlDeclImpl.Role))
                 && (null == arcrole || XBRLUtils.equals(arcrole, arcimpl.Arcrole))) {
                    return true;
                }
            }
            return false;
        }
        
        // Due to the performance overhead, we provides this method separately from insertChild() method.
        public static void checkPreferredLabel(TaxonomySet taxonomySet,
                                               SetSupport tgtDocSet,
                                               XBRLErrorHandler errHandler) {
            // Walks every root presentation tree and checks each arc's preferredLabel; the visited
            // set is shared across all roots so a subtree reached from several roots is checked
            // only once.
            SetSupport checkedLinkSet = new HashSetSupport();
            LinkList preLinkList = taxonomySet.RootPresentationLinks;
            for (int i = 0, im = preLinkList.size(); i < im; i++) {
                PresentationLink preLink = (PresentationLink)preLinkList.get(i);
                checkPreferredLabel(preLink, tgtDocSet, checkedLinkSet, errHandler);
            }
        }

        private static void checkPreferredLabel(PresentationLink presLink,
                                                SetSupport tgtDocSet,
                                                SetSupport checkedLinkSet,
                                                XBRLErrorHandler errHandler) {
            // The visited check also stops recursion on cycles in the presentation graph.
            if (checkedLinkSet.Contains(presLink)) {
                return;
            }
            checkedLinkSet.Add(presLink);

            LinkList chldLinkList = presLink.Children;
            for (int i = 0, im = chldLinkList.size(); i < im; i++) {
                PresentationLink child = (PresentationLink)chldLinkList.get(i);
                LinkInformationList infoList = presLink.getLinkInformationList(child);
                for (int j = 0, jm = infoList.size(); j < jm; j++) {
                    LinkInformation linkInfo = infoList.get(j);
                    PresentationArc presArc =
                        (PresentationArc)linkInfo.Arc;
                    // Only arcs that set a preferredLabel are checked, and when tgtDocSet is not
                    // null only arcs whose extended link lives in one of those documents.
                    if (presArc.PreferredLabel != null &&
                        (tgtDocSet == null ||
                         tgtDocSet.Contains(presArc.OwnerXLinkDecl.OwnerDocument))) {
                        // The child's anchor is cast to ElementDecl, so the preferred label is
                        // looked up on the element the arc points to.
                        checkPreferredLabel((ElementDecl)child.Anchor,
                                            presArc, errHandler);
                    }
                }

                // Recursion happens after this child's arcs are checked, giving a depth-first walk
                // over the tree.
                checkPreferredLabel(child, tgtDocSet, checkedLinkSet, errHandler);
            }
        }

        private static void checkPreferredLabel(ElementDecl elemDecl,
                                                PresentationArc arc,
                                                XBRLErrorHandler errHandler) {
            // Succeeds as soon as any label link entry for the element has a destination locator
            // whose role equals the arc's preferredLabel.
            LabelLink labelLink = elemDecl.OwnerXMLSchema.OwnerTaxonomySet.LabelLink;
            ResourceList list = labelLink.getResources(elemDecl);
            for (int i = 0, im = list.size(); i < im; i++) {
                Resource res = list.get(i);
                LinkInformationList infoList =
                    labelLink.getLinkInformationList(elemDecl, res);
                for (int j = 0, jm = infoList.size(); j < jm; j++) {
                    LinkInformation linkInfo = infoList.get(j);
                    Locator resLoc = linkInfo.DestLocator;
                    // The match is on the destination locator's role, not on the label resource's
                    // own attributes.
                    if (arc.PreferredLabel.Equals(resLoc.Role)) {
                        return;
                    }
                }
            }

            // No matching label was found, so error 12430 is reported through the handler with the
            // element's namespace, name and the missing role as message arguments.
            String uri = elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
            String nm = elemDecl.Name;
            string[] argMsg = {uri, nm, arc.PreferredLabel};
            object[] argObj = {elemDecl, arc};
            XBRLErrorHandlerUtil.error(errHandler,
                                       new XBRLProcessorException(
                                           12430,
                                           argMsg, argObj));
        }
        /// <summary>
        /// Throws XBRLIllegalArgumentException 4144 when linkType lies outside the inclusive range,
        /// comparing enum values by their numeric order.
        /// </summary>
        public static void checkLinkType(LinkType linkType, LinkType minLinkType, LinkType maxLinkType) {
            if(linkType<minLinkType || linkType>maxLinkType) {
                string[] argMsg = {linkType.ToString()};
                throw new XBRLIllegalArgumentException(4144, argMsg);
            }
        }
        /// <summary>
        /// True if any extended link in the document has link information of the given type; for
        /// each list only the first entry decides.
        /// </summary>
        public static bool containsLinks(XBRLDocument xbrlDoc, LinkType linkType) {
            XLinkDeclList xlDeclList = xbrlDoc.XLinkDecls;
            for(int i=0,im=xlDeclList.size();i<im;i++) {
                XLinkDecl xlDecl = xlDeclList.get(i);
                LinkInformationList infoList = xlDecl.LinkInformationList;
                // An empty list is skipped, and the isolated list is then checked on its own.
                if(infoList.size() > 0) {
                    LinkInformation info = infoList.get(0);
                    if(info.LinkType == linkType) {
                        return true;
                    }
                }
                IsolatedLinkInformationList isoInfoList = xlDecl.IsolatedLinkInformationList;
                if(isoInfoList.size() > 0) {
                    IsolatedLinkInformation isoInfo = isoInfoList.get(0);
                    if(isoInfo.LinkType == linkType) {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Collects the locators that point at the anchor: locators of the anchor's relation arcs
        /// or resource arcs, plus locators of isolated entries of the same type in every document
        /// of xbrlObj.
        /// </summary>
        public static LocatorList getReferencingLocators(object xbrlObj, Anchor anchor, LinkType linkType) {
            // The range check accepts UNSPECIFIED through FOOTNOTE; the branches below rely on the
            // enum order UNSPECIFIED, PRESENTATION, CALCULATION, DEFINITION, LABEL, REFERENCE,
            // FOOTNOTE.
            checkLinkType(linkType, LinkType.LINK_TYPE_UNSPECIFIED, LinkType.LINK_TYPE_FOOTNOTE);
            LocatorListImpl locList = new LocatorListImpl();
            // Relation link types: the anchor is the source of arcs to its children and the
            // destination of arcs from its parents.
            if( (LinkType.LINK_TYPE_UNSPECIFIED <= linkType) && (linkType <= LinkType.LINK_TYPE_DEFINITION) ) {
                RelationLink link = getRelationLinkByAnchor(xbrlObj, anchor, linkType);
                if(link != null) {
                    LinkList chldList = link.Children;
                    for(int i=0,im=chldList.size(); i<im; i++) {
                        RelationLink child = (RelationLink)chldList.get(i);
                        LinkInformationList infoList = link.getLinkInformationList(child);
                        for(int j=0,jm=infoList.size(); j<jm; j++) {
                            LinkInformation info = infoList.get(j);
                            // On arcs to children the anchor sits on the source side, so the
                            // source locator is the one that points at it.
                            Locator srcLoc = info.SrcLocator;
                            if(!locList.contains(srcLoc)) {
                                locList.add(srcLoc);
                            }
                        }
                    }
                    // On arcs from parents the anchor is the destination, so those destination
                    // locators are collected.
                    LinkList prntList = link.Parents;
                    for(int i=0,im=prntList.size(); i<im; i++) {
                        RelationLink parent = (RelationLink)prntList.get(i);
                        LinkInformationList infoList = parent.getLinkInformationList(link);
                        for(int j=0,jm=infoList.size(); j<jm; j++) {
                            LinkInformation info = infoList.get(j);
                            Locator dstLoc = info.DestLocator;
                            if(!locList.contains(dstLoc)) {
                                locList.add(dstLoc);
                            }
                        }
                    }
                }
            }
            // Resource link types: the anchor is always the source of arcs to its resources.
            if( (LinkType.LINK_TYPE_LABEL <= linkType) && (linkType <= LinkType.LINK_TYPE_FOOTNOTE) ) {
                ResourceLink link = getResourceLinkByAnchor(xbrlObj, anchor, linkType);
                if(link != null) {
                    ResourceList resList = link.getResources(anchor);
                    for(int i=0,im=resList.size(); i<im; i++) {
                        Resource res = resList.get(i);
                        LinkInformationList infoList = link.getLinkInformationList(anchor, res);
                        for(int j=0,jm=infoList.size(); j<jm; j++) {
                            LinkInformation info = infoList.get(j);
                            Locator srcLoc = info.SrcLocator;
                            if(!locList.contains(srcLoc)) {
                                locList.add(srcLoc);
                            }
                        }
                    }
                }
            }
            // Isolated entries are locators that take part in no arc; they are matched by anchor
            // identity and by the declaration's own link type.
            XBRLDocumentList xbrlDocs = XBRLUtils.getAllDocuments(xbrlObj);
            for(int i=0,im=xbrlDocs.size(); i<im; i++) {
                XBRLDocument xbrlDoc = xbrlDocs.get(i);
                XLinkDeclList xlDeclList = xbrlDoc.XLinkDecls;
                for(int j=0,jm=xlDeclList.size(); j<jm; j++) {
                    XLinkDeclInt xlDecl = (XLinkDeclInt)xlDeclList.get(j);
                    // This uses the internal XLinkDeclInt view to read the declaration's link
                    // type; the cast assumes every declaration in the list implements it.
                    if(xlDecl.LinkType == linkType) {
                        IsolatedLinkInformationList infoList = xlDecl.IsolatedLinkInformationList;
                        for(int k=0,km=infoList.size(); k<km; k++) {
                            IsolatedLinkInformation info = infoList.get(k);
                            Anchor anchor1 = info.Anchor;
                            if(anchor1 == anchor) {
                                Locator loc = info.Locator;
                                if(!locList.contains(loc)) {
                                    locList.add(loc);
                                }
                            }
                        }
                    }
                }
            }
            // Locators are deduplicated by contains, keeping first-seen order across the three
            // passes.
            return locList;
        }
        /// <summary>
        /// Looks up the relation link anchored on the anchor within xbrlObj; a TaxonomySet answers
        /// through its own lookup.
        /// </summary>
        private static RelationLink getRelationLinkByAnchor(object xbrlObj, Anchor anchor, LinkType linkType) {
            TaxonomySet taxonomySet = (xbrlObj is TaxonomySet ? (TaxonomySet)xbrlObj : null);
            Instance.Instance instance = (xbrlObj is Instance.Instance ? (Instance.Instance)xbrlObj : null);
            if(taxonomySet != null) {
                return taxonomySet.getRelationLinkByAnchor(linkType,anchor);
            } else if(instance != null) {
        // There is no room for implementation with the time of this writing.
            }
            // Any object other than a TaxonomySet ends here with null.
            return null;
        }
        /// <summary>
        /// Returns the single resource link of the type held by the taxonomy set or instance; the
        /// anchor is not needed for that lookup.
        /// </summary>
        private static ResourceLink getResourceLinkByAnchor(object xbrlObj, Anchor anchor, LinkType linkType) {
            TaxonomySet taxonomySet = (xbrlObj is TaxonomySet ? (TaxonomySet)xbrlObj : null);
            Instance.Instance instance = (xbrlObj is Instance.Instance ? (Instance.Instance)xbrlObj : null);
            if(taxonomySet != null) {
                return taxonomySet.getResourceLink(linkType);
            } else if(instance != null) {
                return instance.getResourceLink(linkType);
            }
            return null;
        }
        /// <summary>
        /// Finds which anchor the locator points at by finding the entry that uses it, checking
        /// link entries first and isolated entries second.
        /// </summary>
        public static Anchor getReferencedAnchor(Locator loc) {
            XLinkDecl xlDecl = loc.OwnerXLinkDecl;
            LinkInformationList infoList = xlDecl.LinkInformationList;
            for(int i=0,im=infoList.size(); i<im; i++) {
                LinkInformation info = infoList.get(i);
                Locator srcLoc = info.SrcLocator;
                Locator dstLoc = info.DestLocator;
                // As a source locator, the anchor is the parent in a relation model or the model's
                // anchor in a resource model.
                if(srcLoc == loc) {
                    LinkModel lm = info.OwnerLinkModel;
                    if(lm is RelationLinkModel) {
                        return ((RelationLinkModel)lm).ParentRelationLink.Anchor;
                    } else if(lm is ResourceLinkModel) {
                        return ((ResourceLinkModel)lm).Anchor;
                    }
                } else if(dstLoc == loc) {
                    LinkModel lm = info.OwnerLinkModel;
                    if(lm is RelationLinkModel) {
                        return ((RelationLinkModel)lm).ChildRelationLink.Anchor;
                    }
                }
            }
            IsolatedLinkInformationList isoInfoList = xlDecl.IsolatedLinkInformationList;
            for(int i=0,im=isoInfoList.size(); i<im; i++) {
                IsolatedLinkInformation isoInfo = isoInfoList.get(i);
                Locator isoLoc = isoInfo.Locator;
                if(isoLoc == loc) {
                    return isoInfo.Anchor;
                }
            }
            // Null when the locator is used by no entry of its own extended link.
            return null;
        }
        /// <summary>
        /// Like getReferencedAnchor, but returns a Resource: either the resource behind a
        /// ResourceAnchor or the destination resource of a resource model.
        /// </summary>
        public static Resource getReferencedResource(Locator loc) {
            XLinkDecl xlDecl = loc.OwnerXLinkDecl;
            LinkInformationList infoList = xlDecl.LinkInformationList;
            for(int i=0,im=infoList.size(); i<im; i++) {
                LinkInformation info = infoList.get(i);
                Locator srcLoc = info.SrcLocator;
                Locator dstLoc = info.DestLocator;
                // A source locator gives a resource only if the parent relation link is anchored
                // on a ResourceAnchor; a resource model's source side is an element, so it is
                // skipped.
                if(srcLoc == loc) {
                    LinkModel lm = info.OwnerLinkModel;
                    if(lm is RelationLinkModel) {
                        Anchor anchor = ((RelationLinkModel)lm).ParentRelationLink.Anchor;
                        if(anchor is ResourceAnchor) {
                            return ((ResourceAnchor)anchor).Resource;
                        }
                    }
                } else if(dstLoc == loc) {
                    LinkModel lm = info.OwnerLinkModel;
                    if(lm is RelationLinkModel) {
                        Anchor anchor = ((RelationLinkModel)lm).ChildRelationLink.Anchor;
                        if(anchor is ResourceAnchor) {
                            return ((ResourceAnchor)anchor).Resource;
                        }
                    } else if(lm is ResourceLinkModel) {
                        return ((ResourceLinkModel)lm).Resource;
                    }
                }
            }
            IsolatedLinkInformationList isoInfoList = xlDecl.IsolatedLinkInformationList;
            for(int i=0,im=isoInfoList.size(); i<im; i++) {
                IsolatedLinkInformation isoInfo = isoInfoList.get(i);
                Locator isoLoc = isoInfo.Locator;
                if(isoLoc == loc) {
                    Anchor anchor = isoInfo.Anchor;
                    // An isolated locator yields a resource only when its anchor is a
                    // ResourceAnchor.
                    if(anchor is ResourceAnchor) {
                        return ((ResourceAnchor)anchor).Resource;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Rebinds a link entry so its source refers to srcAnchor, reusing a locator already
        /// pointing there or renaming locators so labels and ids stay unique; it returns either the
        /// unchanged entry or a new one built on the same arc.
        /// </summary>
        public static LinkInformation changeLinkInformation(LinkInformation linkInfo, Anchor srcAnchor) {
            XLinkDecl xlDecl = linkInfo.OwnerXLinkDecl;
            String srcLabel = linkInfo.SrcLocator.Label;
            String destLabel = linkInfo.DestLocator.Label;
            String destId = linkInfo.DestLocator.Id;
            LinkType linkType = linkInfo.LinkType;
            Link link = linkInfo.OwnerLink;
            object xbrlObj;
            // The owner object decides where referencing locators are searched: the link's owner,
            // otherwise the instance document or the taxonomy set related to the document.
            if(link != null) {
                xbrlObj = XBRLUtils.getOwnerXBRLObject(link);
            } else {
                XBRLDocument xbrlDoc = linkInfo.OwnerDocument;
                if(xbrlDoc.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_INSTANCE) {
                    xbrlObj = xbrlDoc;
                } else {
                    xbrlObj = XBRLUtils.getRelatedTaxonomySet(xbrlDoc);
                }
            }
            // Footnote links are not searched in a taxonomy set, and an instance is searched only
            // for unspecified or footnote types; in those cases xbrlObj becomes null and no search
            // is made.
            if( (xbrlObj is TaxonomySet) && (linkType == LinkType.LINK_TYPE_FOOTNOTE)) {
                xbrlObj = null;
            } else if( (xbrlObj is Instance.Instance) && (linkType != LinkType.LINK_TYPE_UNSPECIFIED) && (linkType != LinkType.LINK_TYPE_FOOTNOTE)) {
                xbrlObj = null;
            }
            Locator tgtLocator = null;
            LocatorList locList = (xbrlObj != null ? getReferencingLocators(xbrlObj, srcAnchor, linkType) : null);
            if(locList != null) {
                for(int j=0,jm=locList.size(); j<jm; j++) {
                    // Only a locator in the same extended link can be reused, since locators are
                    // bound to the declaration that owns them.
                    if(locList.get(j).OwnerXLinkDecl == xlDecl) {
                        tgtLocator = locList.get(j);
                        break;
                    }
                }
            }
            // Without a reusable locator, the source label is made unique by appending _2, _3 and
            // so on to the original label until no locator in the declaration uses it.
            if(srcLabel != null && tgtLocator == null) {
                string origLabel = srcLabel;
                // Example: if "A" and "A_2" are taken and "A_3" is free, the label becomes "A_3";
                // suffixes are always added to the original label, never chained.
                for(int n=2; xlDecl.getLocatorByLabel(srcLabel) != null; n++) {
                    srcLabel = origLabel + "_" + n;
                }
                if(!srcLabel.Equals(origLabel)) {
                    // The existing source locator object is renamed in place rather than copied.
                    tgtLocator = linkInfo.SrcLocator;
                    tgtLocator.Label = srcLabel;
                }
            }
            Locator dstLocator=null;
            if(destLabel != null) {
                string origLabel = destLabel;
                // The destination label gets the same suffixing; because the current label is
                // normally already present in the declaration, a rename usually happens here.
                for(int n=2; xlDecl.getLocatorByLabel(destLabel) != null; n++) {
                    destLabel = origLabel + "_" + n;
                }
                if(!destLabel.Equals(origLabel)) {
                    dstLocator = linkInfo.DestLocator;
                    dstLocator.Label = destLabel;
                }
            }
            if(destId != null) {
                string origId = destId;
                // Ids are checked against the whole owning document, not just this extended link,
                // since an id must be unique per document.
                for(int n=2; xlDecl.OwnerDocument.isIdUsed(destId); n++) {
                    destId = origId + "_" + n;
                }
                if(!destId.Equals(origId)) {
                    dstLocator = linkInfo.DestLocator;
                    dstLocator.Id = destId;
                }
            }
            // A new entry is created only when a locator was reused or renamed; otherwise the
            // original linkInfo is returned as is.
            if(tgtLocator != null || dstLocator != null) {
                if(tgtLocator == null) tgtLocator = linkInfo.SrcLocator;
                if(dstLocator == null) dstLocator = linkInfo.DestLocator;
                Arc arc = linkInfo.Arc;
                linkInfo = xlDecl.createLinkInformation(tgtLocator, dstLocator, arc);
            }
            return linkInfo;
        }
        /// <summary>
        /// Builds a map from each anchor to the relation link that represents it, visiting every
        /// root tree of the given type in list order.
        /// </summary>
        public static OrderedHashMap createAnchorToRelationLinkMap(TaxonomySet taxonomySet, LinkType linkType) {
            OrderedHashMap anchorToRelLinkMap = new OrderedHashMap();
            LinkList rootRelLinkList = taxonomySet.getRootRelationLinks(linkType);
            // One path set is shared across all roots, so a link reachable from several roots is
            // recorded only on its first visit.
            SetSupport path = new HashSetSupport();
            for(int i=0,im=rootRelLinkList.size(); i<im; i++) {
                RelationLink rootRelLink = (RelationLink)rootRelLinkList.get(i);
                embedAnchorToRelationLinkMap(anchorToRelLinkMap, rootRelLink, path);
            }
            return anchorToRelLinkMap;
        }
        private static void embedAnchorToRelationLinkMap(OrderedHashMap anchorToRelLinkMap, RelationLink relLink, SetSupport path) {
            // The visited check also ends recursion on cyclic relation graphs.
            if(path.Contains(relLink)) {
                return;
            }
            path.Add(relLink);
            // The node is recorded before its children, giving a depth-first, pre-order walk.
            anchorToRelLinkMap.put(relLink.Anchor, relLink);
            LinkList chldList = relLink.Children;
            for(int i=0,im=chldList.size(); i<im; i++) {
                RelationLink child = (RelationLink)chldList.get(i);
                embedAnchorToRelationLinkMap(anchorToRelLinkMap, child, path);
            }
        }
        /// <summary>
        /// Returns the first locator in the declaration carrying the label, searching link entries
        /// (source before destination) and then isolated entries.
        /// </summary>
        public static Locator getLocatorByLabel(XLinkDecl xlDecl, string label) {
            if(label==null) {
                // A null label is rejected up front with NullReferenceException instead of failing
                // inside Equals.
                throw new NullReferenceException();
            }
            LinkInformationList infoList = xlDecl.LinkInformationList;
            for(int i=0,im=infoList.size(); i<im; i++) {
                LinkInformation info = infoList.get(i);
                Locator srcLoc = info.SrcLocator;
                Locator dstLoc = info.DestLocator;
                if(label.Equals(srcLoc.Label)) {
                    return srcLoc;
                }
                if(label.Equals(dstLoc.Label)) {
                    return dstLoc;
                }
            }
            IsolatedLinkInformationList isoInfoList = xlDecl.IsolatedLinkInformationList;
            for(int i=0,im=isoInfoList.size(); i<im; i++) {
                IsolatedLinkInformation isoInfo = isoInfoList.get(i);
                Locator loc = isoInfo.Locator;
                if(label.Equals(loc.Label)) {
                    return loc;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns every locator with the label in scan order; no deduplication is done, so a
        /// locator used by several entries appears once per entry.
        /// </summary>
        public static LocatorList getLocatorsByLabel(XLinkDecl xlDecl, string label) {
            if(label==null) {
                throw new NullReferenceException();
            }
            LocatorListImpl locList = new LocatorListImpl();
            LinkInformationList infoList = xlDecl.LinkInformationList;
            for(int i=0,im=infoList.size(); i<im; i++) {
                LinkInformation info = infoList.get(i);
                Locator srcLoc = info.SrcLocator;
                Locator dstLoc = info.DestLocator;
                // If both ends of one entry carry the label, only the source locator is added for
                // that entry.
                if(label.Equals(srcLoc.Label)) {
                    locList.add(srcLoc);
                } else if(label.Equals(dstLoc.Label)) {
                    locList.add(dstLoc);
                }
            }
            IsolatedLinkInformationList isoInfoList = xlDecl.IsolatedLinkInformationList;
            for(int i=0,im=isoInfoList.size(); i<im; i++) {
                IsolatedLinkInformation isoInfo = isoInfoList.get(i);
                Locator loc = isoInfo.Locator;
                if(label.Equals(loc.Label)) {
                    locList.add(loc);
                }
            }
            return locList;
        }
        /// <summary>
        /// Finds the link for the element: for relation types, the first root tree containing it;
        /// for label and reference, the resource link that has the element among its anchors.
        /// </summary>
        public static Link getLink(ElementDecl elemDecl, LinkType linkType) {
            checkLinkType(linkType, LinkType.LINK_TYPE_UNSPECIFIED, LinkType.LINK_TYPE_REFERENCE);
            TaxonomySet taxonomySet =
                elemDecl.OwnerXMLSchema.OwnerTaxonomySet;
            switch (linkType) {
                case LinkType.LINK_TYPE_UNSPECIFIED:
                case LinkType.LINK_TYPE_PRESENTATION:
                case LinkType.LINK_TYPE_CALCULATION:
                case LinkType.LINK_TYPE_DEFINITION: {
                  // for RelationLinkModel
                    LinkList rootRelLinkList =
                        taxonomySet.getRootRelationLinks(linkType);
                    // Root trees are tried in list order, so an element under several roots yields
                    // the relation link from the earliest root.
                    for(int i=0,im=rootRelLinkList.size(); i<im; i++) {
                        RelationLink rootRelLink = (RelationLink)rootRelLinkList.get(i);
                        RelationLink relLink =
                            rootRelLink.getRelationLinkByAnchor(elemDecl);
                        if(null != relLink) {
                            return relLink;
                        }
                    }
                    return null;
                }
                case LinkType.LINK_TYPE_LABEL:
                case LinkType.LINK_TYPE_REFERENCE: {
                  // for ResourceLinkModel
                    ResourceLink resLink =
                        taxonomySet.getResourceLink(linkType);
                    // The shared resource link is returned only if the element is one of its
                    // anchors; otherwise the result is null.
                    if(resLink.Anchors.contains(elemDecl)) {
                        return resLink;
                    } else {
                        return null;
                    }
                }
                default:
                    return null;
            }
        }

        // Both "role" and "arcrole" can be null.

        public static LinkModelList getChildRelationLinkModels(ElementDecl elemDecl, LinkType linkType, RelationLinkFilter filter, String role, String arcrole) {
            // Only relation types are allowed, so getLink returns a RelationLink or null, which
            // makes the cast valid; a missing link gives the shared empty list.
            checkLinkType(linkType, LinkType.LINK_TYPE_UNSPECIFIED, LinkType.LINK_TYPE_DEFINITION);
            RelationLink link = (RelationLink)getLink(elemDecl, linkType);
            return (null != link ? link.getChildModels(filter, role, arcrole) : EMPTY_LINK_MODEL_LIST);
        }

        public static LinkModelList getParentRelationLinkModels(ElementDecl elemDecl, LinkType linkType, RelationLinkFilter filter, String role, String arcrole) {
            // Mirror of getChildRelationLinkModels that asks the element's relation link for its
            // parent models.
            checkLinkType(linkType, LinkType.LINK_TYPE_UNSPECIFIED, LinkType.LINK_TYPE_DEFINITION);
            RelationLink link = (RelationLink)getLink(elemDecl, linkType);
            return (null != link ? link.getParentModels(filter, role, arcrole) : EMPTY_LINK_MODEL_LIST);
        }

        // Both "role" and "arcrole" can be null.
        public static LinkModelList getResourceLinkModels(ElementDecl elemDecl, LinkType linkType, ResourceLinkFilter filter, String role, String arcrole) {
            // Only label and reference types are allowed, so getLink returns a ResourceLink or
            // null.
            checkLinkType(linkType, LinkType.LINK_TYPE_LABEL, LinkType.LINK_TYPE_REFERENCE);
            ResourceLink link = (ResourceLink)getLink(elemDecl, linkType);
            return (null != link ? link.getResourceModels(elemDecl, filter, role, arcrole) : EMPTY_LINK_MODEL_LIST);
        }
        
        public static LinkModelList getResourceLinkModels(ElementDecl elemDecl, LinkType linkType, ResourceLinkFilter filter, String role, String arcrole, String resRole, String lang) {
            // Same as the five-argument overload, and also passes a resource role and language to
            // narrow the models.
            checkLinkType(linkType, LinkType.LINK_TYPE_LABEL, LinkType.LINK_TYPE_REFERENCE);
            ResourceLink link = (ResourceLink)getLink(elemDecl, linkType);
            return (null != link ? link.getResourceModels(elemDecl, filter, role, arcrole, resRole, lang) : EMPTY_LINK_MODEL_LIST);
        }

        // Return a standard label regardless of its role.
        public static Label getStandardLabel(ElementDecl elemDecl, String lang) {
            // Delegates to the taxonomy set's label link for the element's standard label in the
            // given language.
            LabelLink labelLink = elemDecl.OwnerXMLSchema.OwnerTaxonomySet.LabelLink;
            return labelLink.getStandardLabel(elemDecl, lang);
        }

        // Return a label with the role specified by label resource arc role (role).
        // When you need a standard label, specify LabelResRole.STANDARD_LABEL ("http://www.xbrl.org/2003/role/label") as resRole.
        public static Label getLabel(ElementDecl elemDecl, String resRole, String lang) {
            // Delegates to the label link, selecting the label by resource role and language.
            LabelLink labelLink = elemDecl.OwnerXMLSchema.OwnerTaxonomySet.LabelLink;
            return labelLink.getLabel(elemDecl, resRole, lang);
        }

        // Return a label with the role specified by labelLink role (role1), arcrole (role2) and resource arc role (role3).
        // When you need a standard label, specify LabelResRole.STANDARD_LABEL ("http://www.xbrl.org/2003/role/label") as resRole.
        public static Label getLabel(ElementDecl elemDecl, String role, String arcrole, String resRole, String lang) {
            // Delegates to the label link, additionally filtering by extended-link role and
            // arcrole.
            LabelLink labelLink = elemDecl.OwnerXMLSchema.OwnerTaxonomySet.LabelLink;
            return labelLink.getLabel(elemDecl, role, arcrole, resRole, lang);
        }

        public static RelationLinkModel addChild(ElementDecl elemDecl, LinkType linkType, Anchor childAnchor, XLinkDecl xlDecl, String arcrole) {
            // Calls insertChild with a null reference anchor and leaves the placement to
            // RelationLink.insertChild.
            return insertChild(elemDecl, linkType, childAnchor, null, xlDecl, arcrole);
        }

        public static RelationLinkModel insertChild(ElementDecl elemDecl, LinkType linkType, Anchor childAnchor, Anchor refAnchor, XLinkDecl xlDecl, String arcrole) {
            // All three required arguments are checked before any state changes; refAnchor may be
            // null.
            if(elemDecl == null || childAnchor == null || xlDecl == null) {
                throw new NullReferenceException();
            }
            // User-defined declarations also accept UNSPECIFIED, while standard declarations must
            // name presentation, calculation or definition.
            if(xlDecl is UserXLinkDecl) {
                checkLinkType(linkType, LinkType.LINK_TYPE_UNSPECIFIED, LinkType.LINK_TYPE_DEFINITION);
            } else {
                checkLinkType(linkType, LinkType.LINK_TYPE_PRESENTATION, LinkType.LINK_TYPE_DEFINITION);
            }
            TaxonomySet taxonomySet = elemDecl.OwnerXMLSchema.OwnerTaxonomySet;
            RelationLink link = (RelationLink)getLink(elemDecl, linkType);
            // If the element has no relation link of this type yet, a new one is created and
            // registered as a root before the child is inserted, so it is reachable from the root
            // list afterwards.
            if(link == null) {
                link = taxonomySet.createRelationLink(linkType, elemDecl);
                taxonomySet.addRootRelationLink(linkType,link);
            }
            return link.insertChild(childAnchor, refAnchor, xlDecl, arcrole);
        }

        /// <summary>
        /// Attaches a resource to the element through the taxonomy set's resource link of the type;
        /// unlike insertChild it never creates the link.
        /// </summary>
        public static ResourceLinkModel addResource(ElementDecl elemDecl, LinkType linkType, Resource resource, XLinkDecl xlDecl, String arcrole, String destResRole) {
            if(elemDecl == null || resource == null || xlDecl == null) {
                throw new NullReferenceException();
            }
            checkLinkType(linkType, LinkType.LINK_TYPE_LABEL, LinkType.LINK_TYPE_REFERENCE);
            TaxonomySet taxonomySet = elemDecl.OwnerXMLSchema.OwnerTaxonomySet;
            ResourceLink link = taxonomySet.getResourceLink(linkType);
            return link.addResource(elemDecl, resource, xlDecl, arcrole, destResRole);
        }

        public static ResourceLinkModel addLabel(ElementDecl elemDecl, String labelValue, String lang, XLinkDecl xlDecl, String destResRole) {
            // Only the element and declaration are checked for null; the label value and language
            // are passed to the label link unchecked.
            if(elemDecl == null || xlDecl == null) {
                throw new NullReferenceException();
            }
            LabelLink labelLink = elemDecl.OwnerXMLSchema.OwnerTaxonomySet.LabelLink;
            return labelLink.addLabel(elemDecl, labelValue, lang, xlDecl, destResRole);
        }
        
        // Return a ResourceAnchor which has been a destination of a link in the
        // specified linkbase, or return null if it doesn't exist.
        public static ResourceAnchor getResourceAnchorById(XBRLDocument linkbase, string resId) {
            // Narrows getAnchorById to a ResourceAnchor; any other anchor kind yields null.
            Anchor anchor = getAnchorById(linkbase, resId);
            return (anchor is ResourceAnchor ? (ResourceAnchor)anchor : null);
        }

        // Return a UserNode which has been a destination of a link in the
        // specified linkbase, or return null if it doesn't exist.
        public static UserNode getUserNodeById(XBRLDocument linkbase, string resId) {
            // Narrows getAnchorById to a UserNode; any other anchor kind yields null.
            Anchor anchor = getAnchorById(linkbase, resId);
            return (anchor is UserNode ? (UserNode)anchor : null);
        }

        // Return an UnresolvedAnchor which has been a destination of a link in the
        // specified linkbase, or return null if it doesn't exist.
        public static UnresolvedAnchor getUnresolvedAnchorById(XBRLDocument linkbase, string resId) {
            // Narrows getAnchorById to an UnresolvedAnchor; any other anchor kind yields null.
            Anchor anchor = getAnchorById(linkbase, resId);
            return (anchor is UnresolvedAnchor ? (UnresolvedAnchor)anchor : null);
        }

        /// <summary>
        /// Finds the anchor behind a locator with the given id, scanning each extended link's
        /// entries and then its isolated entries; resId must not be null.
        /// </summary>
        private static Anchor getAnchorById(XBRLDocument linkbase, string resId) {
            XLinkDeclList xlDeclList = linkbase.XLinkDecls;
            for(int i=0,im=xlDeclList.size(); i<im; i++) {
                XLinkDecl xlDecl = xlDeclList.get(i);
                LinkInformationList infoList = xlDecl.LinkInformationList;
                for(int j=0,jm=infoList.size(); j<jm; j++) {
                    LinkInformation info = infoList.get(j);
                    Locator srcLoc = info.SrcLocator;
                    Locator dstLoc = info.DestLocator;
                    // A source-side match counts only in a relation model, where it gives the
                    // parent anchor; a resource model's source match falls through and the scan
                    // continues.
                    if(resId.Equals(srcLoc.Id)) {
                        LinkModel lm = info.OwnerLinkModel;
                        if(lm is RelationLinkModel) {
                            return ((RelationLinkModel)lm).ParentRelationLink.Anchor;
                        }
                    } else if(resId.Equals(dstLoc.Id)) {
                        LinkModel lm = info.OwnerLinkModel;
                        if(lm is RelationLinkModel) {
                            return ((RelationLinkModel)lm).ChildRelationLink.Anchor;
                        } else if(lm is ResourceLinkModel) {
                            ResourceLinkModel resLm = (ResourceLinkModel)lm;
                            ResourceLink resLink = resLm.ResourceLink;
                            Anchor anchor = resLm.Anchor;
                            Resource res = resLm.Resource;
                            LinkInformationList linkInfoByAnchorResList =
                                resLink.getLinkInformationList(anchor,res);
                            // For a resource destination, only the first entry for that anchor and
                            // resource pair produces a result, and it builds a new ResourceAnchor
                            // from the locator on every call.
                            if(0==LinkbaseUtils.indexOf(linkInfoByAnchorResList, info)) {
                                ResourceAnchor resAnchor = linkbase.createResourceAnchor(dstLoc);
                                resAnchor.Resource = res;
                                return resAnchor;
                            }
                        }
                    }
                }
                IsolatedLinkInformationList isoInfoList = xlDecl.IsolatedLinkInformationList;
                for(int j=0,jm=isoInfoList.size(); j<jm; j++) {
                    IsolatedLinkInformation isoInfo = isoInfoList.get(j);
                    Locator isoLoc = isoInfo.Locator;
                    if(resId.Equals(isoLoc.Id)) {
                        return isoInfo.Anchor;
                    }
                }
            }
            return null;
        }

        // If taxonomySet contains a resource,
        // this method returns ResourceAnchor which was created to represent the resource.
        // If taxonomySet does not contain a resource, it returns null.
        public static ResourceAnchor getResourceAnchorByResource(TaxonomySet taxonomySet, Resource resource) {
            // User resources keep their own list of owning anchors, so the matching one is picked
            // by comparing each anchor's related taxonomy set with this one by reference.
            if(resource is UserResourceImpl) {
                AnchorList anchorList = ((UserResourceImpl)resource).OwnerResourceAnchors;
                for(int i=0,im=anchorList.size(); i<im; i++) {
                    ResourceAnchor anchor = (ResourceAnchor)anchorList.get(i);
                    if(XBRLUtils.getRelatedTaxonomySet(anchor.OwnerDocument)==taxonomySet) {
                        return anchor;
                    }
                }
                return null;
            } else {
                // For other resources, schemas are searched first, then linkbases of the
                // resource's own type, then linkbases registered without a type.
                XBRLDocumentList schemaList = taxonomySet.AllSchemas;
                for(int i=0,im=schemaList.size(); i<im; i++) {
                    ResourceAnchor anchor =
                        getResourceAnchorByResource(schemaList.get(i),resource);
                    if(anchor != null) {
                        return anchor;
                    }
                }

                // The resource type is cast directly to LinkType, so the two enums are expected to
                // share values.
                LinkType linkType = (LinkType)(resource.ResourceType);
                XBRLDocumentList lbList = taxonomySet.getAllLinkbases(linkType);
                for(int i=0,im=lbList.size(); i<im; i++) {
                    ResourceAnchor anchor = getResourceAnchorByResource(lbList.get(i),resource);
                    if(anchor != null) {
                        return anchor;
                    }
                }
                // The fallback to unspecified linkbases is skipped when that list was already
                // searched as the resource's own type.
                if(linkType != LinkType.LINK_TYPE_UNSPECIFIED) {
                    lbList = taxonomySet.getAllLinkbases(LinkType.LINK_TYPE_UNSPECIFIED);
                    for(int i=0,im=lbList.size(); i<im; i++) {
                        ResourceAnchor anchor = getResourceAnchorByResource(lbList.get(i),resource);
                        if(anchor != null) {
                            return anchor;
                        }
                    }
                }
                return null;
            }
        }

        // If the specified linkbase contains a resource,
        // this method returns ResourceAnchor which was created to represent the resource.
        // If the specified linkbase does not contains a resource, it returns null.
        public static ResourceAnchor getResourceAnchorByResource(XBRLDocument linkbase, Resource resource) {
            // Per-document version; for user resources, an owning anchor counts when its document
            // and this linkbase relate to the same taxonomy set.
            if(resource is UserResourceImpl) {
                AnchorList anchorList = ((UserResourceImpl)resource).OwnerResourceAnchors;
                for(int i=0,im=anchorList.size(); i<im; i++) {
                    ResourceAnchor anchor = (ResourceAnchor)anchorList.get(i);
                    if(XBRLUtils.getRelatedTaxonomySet(anchor.OwnerDocument)==
                        XBRLUtils.getRelatedTaxonomySet(linkbase)) {
                        return anchor;
                    }
                }
                return null;
            } else {
                // Isolated entries are checked in every extended link before any linked entry, so
                // an existing isolated ResourceAnchor is preferred.
                XLinkDeclList xlDeclList = linkbase.XLinkDecls;
                for(int i=0,im=xlDeclList.size(); i<im; i++) {
                    XLinkDecl xlDecl = xlDeclList.get(i);
                    IsolatedLinkInformationList infoList = xlDecl.IsolatedLinkInformationList;
                    for(int j=0,jm=infoList.size(); j<jm; j++) {
                        IsolatedLinkInformation info = infoList.get(j);
                        Anchor anchor = info.Anchor;
                        if(anchor is ResourceAnchor) {
                            ResourceAnchor resAnchor = (ResourceAnchor)anchor;
                            if(resAnchor.Resource == resource) {
                                return resAnchor;
                            }
                        }
                    }
                }
                for(int i=0,im=xlDeclList.size(); i<im; i++) {
                    XLinkDecl xlDecl = xlDeclList.get(i);
                    LinkInformationList infoList = xlDecl.LinkInformationList;
                    for(int j=0,jm=infoList.size(); j<jm; j++) {
                        LinkInformation info = infoList.get(j);
                        LinkModel lm = info.OwnerLinkModel;
                        // In relation models the resource may sit on either the parent or the
                        // child side; both are checked, parent first.
                        if(lm is RelationLinkModel) {
                            Anchor parAnchor =  ((RelationLinkModel)lm).ParentRelationLink.Anchor;
                            if(parAnchor is ResourceAnchor) {
                                ResourceAnchor resAnchor = (ResourceAnchor)parAnchor;
                                if(resAnchor.Resource == resource) {
                                    return resAnchor;
                                }
                            }
                            Anchor chldAnchor = ((RelationLinkModel)lm).ChildRelationLink.Anchor;
                            if(chldAnchor is ResourceAnchor) {
                                ResourceAnchor resAnchor = (ResourceAnchor)chldAnchor;
                                if(resAnchor.Resource == resource) {
                                    return resAnchor;
                                }
                            }
                        } else if(lm is ResourceLinkModel) {
                            ResourceLinkModel resLm = (ResourceLinkModel)lm;
                            Locator loc = info.DestLocator;
                            // A resource destination is used only if its locator has an id, and
                            // only through the first entry for that anchor and resource, in which
                            // case a new ResourceAnchor is created from that locator.
                            if(resLm.Resource == resource && loc.Id != null) {
                                ResourceLink resLink = resLm.ResourceLink;
                                Anchor anchor = resLm.Anchor;
                                LinkInformationList infoList1 = resLink.getLinkInformationList(anchor, resource);
                                if(0==LinkbaseUtils.indexOf(infoList1, info)) {
                                    ResourceAnchor resAnchor = linkbase.createResourceAnchor(loc);
                                    resAnchor.Resource = resource;
                                    return resAnchor;
                                }
                            }
                        }
                    }
                }
                return null;
            }
        }

        // Returns true when xlDecl is in a GNL.
        public static bool isGNL(XLinkDecl xlDecl) {
            // A declaration counts as generic only if it is a UserXLinkDecl with its Generic flag
            // set; standard declarations always return false.
            return (xlDecl is UserXLinkDecl) && ((UserXLinkDecl)xlDecl).Generic;
        }

        // Checks whether rootRelLink is a descendant in another rootRelLink with the same link type.
        public static bool isDescendantOfAnotherRootRelationLink(LinkList rootRelLinkList, RelationLink rootRelLink)
        {
            // A root without an anchor returns false; otherwise every other root of the same link
            // type is searched for a link anchored on the same anchor.
            Anchor anchor = rootRelLink.Anchor;
            if(anchor!=null) {
                for(int i = 0, im=rootRelLinkList.size(); i<im; i++) {
                    RelationLink tmpRootRelLink = (RelationLink)rootRelLinkList.get(i);
                    if(tmpRootRelLink != rootRelLink &&
                      tmpRootRelLink.LinkType == rootRelLink.LinkType &&
                      tmpRootRelLink.getRelationLinkByAnchor(anchor)!=null) {
                            return true;
                    }
                }
            }
            return false;
        }

        // RelationLinkModel is lighter than UserRelationLink to enumerate all the ascendants, descendants and siblings of a specified RelationLinkModel.
        public static IDictionary getAnchorToRootRelationLinkListMap(LinkList rootRelLinkList) {
            // Maps each anchor to the roots whose trees contain it, for example an anchor
            // reachable from roots R1 and R2 maps to the list [R1, R2].
            Hashtable ancToRootRelLinkListMap = new Hashtable();
            for(int i=0, im=rootRelLinkList.size(); i<im; i++) {
                RelationLink rootRelLink = (RelationLink)rootRelLinkList.get(i);
                // A fresh path set per root lets a link shared by two roots be registered under
                // both.
                regist(rootRelLink, rootRelLink, ancToRootRelLinkListMap, new HashSetSupport());
            }
            return ancToRootRelLinkListMap;
        }

        private static void regist(RelationLink relLink, RelationLink rootRelLink2,
            Hashtable ancToRootRelLinkListMap, SetSupport path) {

            // Within one root the path set stops revisits and cycles.
            if(path.Contains(relLink)) {
                return;
            }
            path.Add(relLink);
            Anchor anchor = relLink.Anchor;
            if(anchor!=null) {
                // Each anchor's list is created on first use; a root is added once per visited
                // link, so two links in one tree with the same anchor add that root twice.
                ArrayList rootRelLinkList = (ArrayList)ancToRootRelLinkListMap[anchor];
                if(rootRelLinkList == null) {
                    rootRelLinkList = new ArrayList();
                    ancToRootRelLinkListMap[anchor] = rootRelLinkList;
                }
                rootRelLinkList.Add(rootRelLink2);
            }
            // Children inherit the same root, so every descendant is attributed to the tree it was
            // reached from.
            LinkList chldLinkList = relLink.Children;
            for(int i = 0, im=chldLinkList.size(); i<im; i++) {
                RelationLink chldLink = (RelationLink)chldLinkList.get(i);
                regist(chldLink, rootRelLink2, ancToRootRelLinkListMap, path);
            }
        }
}
}
