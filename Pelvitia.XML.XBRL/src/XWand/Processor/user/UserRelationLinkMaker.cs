/*
 * Fills in the hooks of RelationLinkMaker so that user-defined relation links, whose locators,
 * resources, arcs and link declarations are user objects, can be written out as XLink markup. The
 * base class drives the work and calls back here to place each locator or resource, to copy
 * resource content, to check anchors and to read names, namespaces, ids and system ids.
 * Anchor-based getters branch on the anchor's kind: element declarations and user elements carry
 * name and namespace, while user nodes, resource anchors and unresolved anchors give at most an
 * id, a system id or an owner document. Language checks, arcrole types and linked-anchor checks
 * are all switched off for this link kind.
 */
namespace Pelvitia.XML.XBRL.XWand.Processor.user
{
    using XmlDocument = System.Xml.XmlDocument;
    using XmlDocumentFragment = System.Xml.XmlDocumentFragment;
    using XmlElement = System.Xml.XmlElement;
    using XmlNode = System.Xml.XmlNode;
    using XmlNodeType = System.Xml.XmlNodeType;
    using DocumentBuilder = Pelvitia.XML.XBRL.Jaxp.Parsers.DocumentBuilder;
    using Transformer = Pelvitia.XML.XBRL.Jaxp.Transform.Transformer;
    using ResourceAnchor = Pelvitia.XML.XBRL.XWand.Common.ResourceAnchor;
    using Arc = Pelvitia.XML.XBRL.XWand.Common.Arc;
    using Locator = Pelvitia.XML.XBRL.XWand.Common.Locator;
    using Resource = Pelvitia.XML.XBRL.XWand.Common.Resource;
    using XBRLDocument = Pelvitia.XML.XBRL.XWand.Common.XBRLDocument;
    using XLinkDecl = Pelvitia.XML.XBRL.XWand.Common.XLinkDecl;
    using RelationLinkMaker = Pelvitia.XML.XBRL.XWand.Processor.Common.RelationLinkMaker;
    using ArcroleType = Pelvitia.XML.XBRL.XWand.Taxonomy.Role.ArcroleType;
    using TaxonomySet = Pelvitia.XML.XBRL.XWand.Taxonomy.TaxonomySet;
    using ElementDecl = Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl;
    using UserElement = Pelvitia.XML.XBRL.XWand.Instance.UserElement;
    using XBRLUtils = Pelvitia.XML.XBRL.XWand.Helper.XBRLUtils;
    using XBRLWords_Fields = Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields;
    using SetSupport = Pelvitia.XML.XBRL.Support.SetSupport;
    using HashSetSupport = Pelvitia.XML.XBRL.Support.HashSetSupport;
    using UnresolvedAnchor = Pelvitia.XML.XBRL.XWand.User.UnresolvedAnchor;
    using UserArc = Pelvitia.XML.XBRL.XWand.User.UserArc;
    using UserLocator = Pelvitia.XML.XBRL.XWand.User.UserLocator;
    using UserNode = Pelvitia.XML.XBRL.XWand.User.UserNode;
    using UserResource = Pelvitia.XML.XBRL.XWand.User.UserResource;
    using UserXLinkDecl = Pelvitia.XML.XBRL.XWand.User.UserXLinkDecl;
    using Anchor = Pelvitia.XML.XBRL.XWand.Common.Anchor;
    using AnchorType = Pelvitia.XML.XBRL.XWand.Common.AnchorType;
    using LinkList = Pelvitia.XML.XBRL.XWand.Common.LinkList;
    using LinkType = Pelvitia.XML.XBRL.XWand.Common.LinkType;
    using RelationLink = Pelvitia.XML.XBRL.XWand.Common.RelationLink;
    using XMLUtils = Pelvitia.XML.XBRL.XWand.Util.XMLUtils;

    /// <summary>
    /// Link maker for user relation links; every name getter casts to the matching User type, so
    /// passing any other locator, resource, arc or declaration type raises InvalidCastException.
    /// </summary>
    public class UserRelationLinkMaker : RelationLinkMaker
    {
        /// <summary>
        /// Returning false here and in LanguageRequired means user resources are neither forced to
        /// carry a language nor barred from one.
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

        /// <summary>
        /// User links have no fixed standard link type, so the unspecified value is reported.
        /// </summary>
        protected internal override LinkType LinkType
        {
            get
            {
                return LinkType.LINK_TYPE_UNSPECIFIED;
            }
        }

        /// <summary>
        /// All collaborators go straight to the base class; this subclass keeps no state of its
        /// own.
        /// </summary>
        public UserRelationLinkMaker(DocumentBuilder parser, Transformer transformer, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver) : base(parser, transformer, errHandler, entResolver)
        {
        }

        /// <summary>
        /// Direction makes no difference for user links: a from-locator gets the same handling as
        /// an isolated one.
        /// </summary>
        protected internal override void embedFrom(XmlElement xlDeclElem, Locator fromLoc, string sysId, System.Collections.IDictionary anchorOrResourceSet, System.Collections.IDictionary refLocToResLocSet, SetSupport roleURIs, HashSetSupport outputChecker, System.Collections.IDictionary orgUriToEscapedUriMap)
        {
            embedIsolated(xlDeclElem, fromLoc, sysId, anchorOrResourceSet, refLocToResLocSet, roleURIs, outputChecker, orgUriToEscapedUriMap);
        }

        /// <summary>
        /// Same as embedFrom: the to-side of an arc is embedded exactly like an isolated locator.
        /// </summary>
        protected internal override void embedTo(XmlElement xlDeclElem, Locator toLoc, string sysId, System.Collections.IDictionary anchorOrResourceSet, System.Collections.IDictionary refLocToResLocSet, SetSupport roleURIs, HashSetSupport outputChecker, System.Collections.IDictionary orgUriToEscapedUriMap)
        {
            embedIsolated(xlDeclElem, toLoc, sysId, anchorOrResourceSet, refLocToResLocSet, roleURIs, outputChecker, orgUriToEscapedUriMap);
        }

        /// <summary>
        /// Chooses how to write one locator by what it resolves to in anchorOrResourceSet: element
        /// declarations, user elements, user nodes and unresolved anchors are written as locators
        /// pointing elsewhere, while resource anchors and resources are written as resources.
        /// </summary>
        protected internal override void embedIsolated(XmlElement xlDeclElem, Locator isoLoc, string sysId, System.Collections.IDictionary anchorOrResourceSet, System.Collections.IDictionary refLocToResLocSet, SetSupport roleURIs, HashSetSupport outputChecker, System.Collections.IDictionary orgUriToEscapedUriMap)
        {
            object anchorOrRes = anchorOrResourceSet[isoLoc];
            if (anchorOrRes is ElementDecl || anchorOrRes is UserElement || anchorOrRes is UserNode || anchorOrRes is UnresolvedAnchor)
            {
                embedLocator(xlDeclElem, isoLoc, sysId, anchorOrResourceSet, roleURIs, outputChecker, orgUriToEscapedUriMap);
            }
            else if (anchorOrRes is ResourceAnchor)
            {
                embedResource(xlDeclElem, isoLoc, sysId, anchorOrResourceSet, refLocToResLocSet, roleURIs, outputChecker, orgUriToEscapedUriMap);
            }
            else if (anchorOrRes is Resource || refLocToResLocSet.Contains(isoLoc))
            {
                embedResource(xlDeclElem, isoLoc, sysId, anchorOrResourceSet, refLocToResLocSet, roleURIs, outputChecker, orgUriToEscapedUriMap);
            }
        }

        /// <summary>
        /// Copies the user resource's child content into the output element resElem, reporting
        /// errors against the document that owns the locator's link declaration.
        /// </summary>
        protected internal override void addInfoToResource(Locator loc, Resource resource, XmlElement resElem)
        {
            XBRLDocument parentDoc = loc.OwnerXLinkDecl.OwnerDocument;
            UserResource userResource = (UserResource) resource;
            XmlDocument resElemOwnerDoc = resElem.OwnerDocument;
            XmlDocumentFragment childNodes = userResource.ChildNodes;
            // The ChildNodes setter runs inside this try so that a SystemException it throws is
            // reported through dataModelCreationError and the copy below still goes ahead.
            try
            {
                userResource.ChildNodes = childNodes;
            }
            catch (System.SystemException e)
            {
                dataModelCreationError(e, childNodes);
            }
            if (childNodes != null)
            {
                // Walks the fragment's top-level children in order; ImportNode with deep set to
                // true brings each subtree into resElem's document before it is appended, since
                // nodes from another document cannot be appended directly.
                for (XmlNode curNode = childNodes.FirstChild; curNode != null; curNode = curNode.NextSibling)
                {
                    XmlNode importedNode = resElemOwnerDoc.ImportNode(curNode, true);
                    resElem.AppendChild(importedNode);
                    // Namespace optimisation runs on the node after it is appended; a non-null
                    // result is a node it found invalid, which is reported while the loop goes on
                    // to the next child.
                    XmlElement invalidNode = XMLUtils.optimizeNamespace(importedNode, m_nodeTypeResolver);
                    if (invalidNode != null)
                    {
                        reportError_ERROR_INVALID_NODE(parentDoc, invalidNode);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the relation link tree depth first, checking each link's anchor; path is never
        /// cleared, so it serves as a visited set shared by the whole walk and each link is checked
        /// at most once, which also stops the walk on cycles.
        /// </summary>
        protected internal override void checkAnchors(RelationLink relLink, HashSetSupport path)
        {
            if (path.Contains(relLink))
            {
                return;
            }
            path.Add(relLink);
            Anchor fromAnchor = relLink.Anchor;
            // A missing anchor is reported but does not stop the walk; the element-declaration
            // check below is skipped because fromElemDecl stays null.
            if (fromAnchor == null)
            {
                reportError_ERROR_ANCHOR_NOT_SPECIFIED_TO_RELATION_LINK(relLink);
            }
            ElementDecl fromElemDecl = fromAnchor != null && fromAnchor.AnchorType == AnchorType.ANCHOR_TYPE_ELEMENT_DECL ? (ElementDecl) fromAnchor : null;
            if (fromElemDecl != null)
            {
                // Element declarations used as anchors need a non-empty id, as null and "" are
                // both reported.
                if (fromElemDecl.Id == null || fromElemDecl.Id.Length == 0)
                {
                    reportError_ERROR_ID_OF_ELEMENT_DECL_NOT_SPECIFIED(fromElemDecl);
                }
            }
            LinkList children = relLink.Children;
            for (int i = 0, n = children.size(); i < n; ++i)
            {
                RelationLink childRelLink = (RelationLink) children.get(i);
                checkAnchors(childRelLink, path);
            }
        }

        /// <summary>
        /// Root user relation links come from the taxonomy set related to the document, not from
        /// the document itself.
        /// </summary>
        protected internal override LinkList getRootRelationLinks(XBRLDocument xbrlDoc)
        {
            TaxonomySet taxonomySet = XBRLUtils.getRelatedTaxonomySet(xbrlDoc);
            return taxonomySet.RootUserRelationLinks;
        }

        /// <summary>
        /// User links define no arcrole types, so an empty array is returned rather than null.
        /// </summary>
        protected internal override ArcroleType[] getArcroleTypes(XBRLDocument xbrlDoc)
        {
            return new ArcroleType[0];
        }

        /// <summary>
        /// No consistency check between the two ends of a user arc is made.
        /// </summary>
        protected internal override void checkLinkedAnchors(XBRLDocument xbrlDoc, object anchorOrResource, object destAnchorOrResource, Locator fromLoc, Locator toLoc, Arc arc)
        {
        }

        /// <summary>
        /// Returns the id used to point at the anchor, chosen by its kind; resource anchors and
        /// unknown kinds give null.
        /// </summary>
        protected internal override string getId(Anchor anchor)
        {
            if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_ELEMENT_DECL)
            {
                ElementDecl ed = (ElementDecl) anchor;
                return ed.Id;
            }
            else if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_USER_ELEMENT)
            {
                UserElement ui = (UserElement) anchor;
                return ui.Id;
            }
            else if (anchor is UserNode)
            {
                UserNode un = (UserNode) anchor;
                // For a user node the fragment identifier wins; only when it is null is the id
                // attribute read, and only if the node is an element. For example, a node with no
                // fragment identifier wrapping an element with id="a1" gives "a1", while a text
                // node gives null.
                string id = un.FragmentIdentifier;
                if (id == null)
                {
                    XmlNode node = un.Node;
                    if (node != null && node.NodeType == XmlNodeType.Element)
                    {
                        id = XMLUtils.getAttribute((XmlElement) node, XBRLWords_Fields.W_ID);
                    }
                }
                return id;
            }
            else if (anchor is UnresolvedAnchor)
            {
                UnresolvedAnchor ua = (UnresolvedAnchor) anchor;
                return ua.FragmentIdentifier;
            }
            return null;
        }

        /// <summary>
        /// Only element declarations and user elements have a namespace here; every other anchor
        /// kind yields null.
        /// </summary>
        protected internal override string getNamespace(Anchor anchor)
        {
            if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_ELEMENT_DECL)
            {
                ElementDecl ed = (ElementDecl) anchor;
                return ed.Namespace;
            }
            else if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_USER_ELEMENT)
            {
                UserElement ui = (UserElement) anchor;
                return ui.Namespace;
            }
            return null;
        }

        /// <summary>
        /// Names follow the same rule as getNamespace: only element declarations and user elements
        /// have one.
        /// </summary>
        protected internal override string getName(Anchor anchor)
        {
            if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_ELEMENT_DECL)
            {
                ElementDecl ed = (ElementDecl) anchor;
                return ed.Name;
            }
            else if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_USER_ELEMENT)
            {
                UserElement ui = (UserElement) anchor;
                return ui.Name;
            }
            return null;
        }

        /// <summary>
        /// The system id comes from the document holding the anchor: the schema for an element
        /// declaration, the instance for a user element, the owner document for resource anchors
        /// and user nodes, and the anchor's own stored value for an unresolved anchor.
        /// </summary>
        protected internal override string getSystemId(Anchor anchor)
        {
            if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_ELEMENT_DECL)
            {
                ElementDecl ed = (ElementDecl) anchor;
                return ed.OwnerXMLSchema.SystemId;
            }
            else if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_USER_ELEMENT)
            {
                UserElement ui = (UserElement) anchor;
                return ui.OwnerInstance.SystemId;
            }
            else if (anchor is ResourceAnchor)
            {
                ResourceAnchor ra = (ResourceAnchor) anchor;
                return ra.OwnerDocument.SystemId;
            }
            else if (anchor is UserNode)
            {
                UserNode un = (UserNode) anchor;
                return un.OwnerDocument.SystemId;
            }
            else if (anchor is UnresolvedAnchor)
            {
                UnresolvedAnchor ua = (UnresolvedAnchor) anchor;
                return ua.SystemId;
            }
            return null;
        }

        /// <summary>
        /// Mirrors getSystemId but returns the document object; an unresolved anchor has no loaded
        /// document, so it gives null like unknown kinds.
        /// </summary>
        protected internal override XBRLDocument getOwnerDocument(Anchor anchor)
        {
            if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_ELEMENT_DECL)
            {
                ElementDecl ed = (ElementDecl) anchor;
                return ed.OwnerXMLSchema;
            }
            else if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_USER_ELEMENT)
            {
                UserElement ui = (UserElement) anchor;
                return ui.OwnerInstance;
            }
            else if (anchor is ResourceAnchor)
            {
                ResourceAnchor ra = (ResourceAnchor) anchor;
                return ra.OwnerDocument;
            }
            else if (anchor is UserNode)
            {
                UserNode un = (UserNode) anchor;
                return un.OwnerDocument;
            }
            else if (anchor is UnresolvedAnchor)
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// The locator's element name and namespace are read from the user locator itself, so user
        /// links may use element names other than the standard ones.
        /// </summary>
        protected internal override string getLocatorName(Locator loc)
        {
            UserLocator userLoc = (UserLocator) loc;
            return userLoc.LocalName;
        }

        protected internal override string getLocatorNamespace(Locator loc)
        {
            UserLocator userLoc = (UserLocator) loc;
            return userLoc.NamespaceURI;
        }

        /// <summary>
        /// As with locators, the resource's own local name and namespace URI are used for the
        /// output element.
        /// </summary>
        protected internal override string getResourceName(Resource resource)
        {
            UserResource userRes = (UserResource) resource;
            return userRes.LocalName;
        }

        protected internal override string getResourceNamespace(Resource resource)
        {
            UserResource userRes = (UserResource) resource;
            return userRes.NamespaceURI;
        }

        /// <summary>
        /// Arc element names likewise come from the user arc.
        /// </summary>
        protected internal override string getArcName(Arc arc)
        {
            UserArc userArc = (UserArc) arc;
            return userArc.LocalName;
        }

        protected internal override string getArcNamespace(Arc arc)
        {
            UserArc userArc = (UserArc) arc;
            return userArc.NamespaceURI;
        }

        /// <summary>
        /// The enclosing link element's name and namespace are taken from the user declaration.
        /// </summary>
        protected internal override string getXLinkDeclName(XLinkDecl xlDecl)
        {
            UserXLinkDecl userXlDecl = (UserXLinkDecl) xlDecl;
            return userXlDecl.LocalName;
        }

        protected internal override string getXLinkDeclNamespace(XLinkDecl xlDecl)
        {
            UserXLinkDecl userXlDecl = (UserXLinkDecl) xlDecl;
            return userXlDecl.NamespaceURI;
        }
    }
}
