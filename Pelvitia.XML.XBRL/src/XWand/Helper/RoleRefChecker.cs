/*
 * Finds the roleRef or arcroleRef elements that declare a given URI in the linkbase or xbrl
 * instance element enclosing a node. The first lookup for such an element builds a map from URI to
 * the matching reference elements. That map is cached in one of two dictionaries, keyed by the
 * element, and later lookups reuse it. The caches are only emptied by clear, so clear must be
 * called after the DOM changes for new or removed references to be seen.
 */
using Pelvitia.XML.XBRL.XWand.Util;
using System;
using System.Collections;
using System.Xml;

namespace Pelvitia.XML.XBRL.XWand.Helper {

/**
  * @since 5.0.0
  */
public sealed class RoleRefChecker {

	/// <summary>
	/// Returned whenever no enclosing element or no matching URI is found, so callers get a list
	/// rather than null.
	/// </summary>
	private static readonly XmlNodeList EMPTY_NODE_LIST =
		XMLUtils.createEmptyNodeList();

    /// <summary>
    /// Maps the enclosing linkbase or xbrl element to its roleURI map, filled on first use by
    /// getRoleRefElements.
    /// </summary>
    private IDictionary m_docToRoleURIToNodeListMap = new Hashtable();
    private IDictionary m_docToArcroleURIToNodeListMap = new Hashtable();

    /**
     * Sole constructor
     */
    public RoleRefChecker() {
    }

    /// <summary>
    /// The returned list is a view over the cached list, not a copy.
    /// </summary>
    public XmlNodeList getRoleRefElements(XmlNode node, String roleURI) {
        XmlElement linkb = getLinkbaseElement(node);
        if (linkb == null) return EMPTY_NODE_LIST;
        IDictionary cache = (IDictionary)m_docToRoleURIToNodeListMap[linkb];
        if (cache == null) {
            cache = getRoleURIToNodeListMap(linkb);
            m_docToRoleURIToNodeListMap[linkb] = cache;
        }
        IList matchedNodeList = (IList)cache[roleURI];
        if (matchedNodeList == null) return EMPTY_NODE_LIST;
        return new AnonymousClassNodeList(matchedNodeList, this);
    }

    public XmlNodeList getArcroleRefElements(XmlNode node, String arcroleURI) {
        XmlElement linkb = getLinkbaseElement(node);
        if (linkb == null) return EMPTY_NODE_LIST;
        IDictionary cache = (IDictionary)m_docToArcroleURIToNodeListMap[linkb];
        if (cache == null) {
            cache = getArcroleURIToNodeListMap(linkb);
            m_docToArcroleURIToNodeListMap[linkb] = cache;
        }
        IList matchedNodeList = (IList)cache[arcroleURI];
        if (matchedNodeList == null) return EMPTY_NODE_LIST;
        return new AnonymousClassNodeList1(matchedNodeList, this);
    }

    public void clear() {
        m_docToRoleURIToNodeListMap.Clear();
        m_docToArcroleURIToNodeListMap.Clear();
    }

    private XmlElement getLinkbaseElement(XmlNode node) {
        // Starts at node only when it is an element, so a text or attribute node yields null. It
        // then climbs while the parent is an element, which stops at the document node.
        for (XmlElement e = node.NodeType == XmlNodeType.Element ? (XmlElement)node:null; e != null; e = e.ParentNode == null || e.ParentNode.NodeType != XmlNodeType.Element ? null : (XmlElement)e.ParentNode) {
            // Accepts either a linkbase element in an XBRL linkbase namespace or an xbrl element
            // in an instance namespace, whichever is nearest.
            if ((XBRLStringManager.isXbrlLinkbaseNsURI(e.NamespaceURI) && XBRLWords_Fields.W_LINKBASE.Equals(e.LocalName))
                ||(XBRLStringManager.isXbrlInsNsURI(e.NamespaceURI)  && XBRLWords_Fields.W_XBRL.Equals(e.LocalName))) {
                return e;
            }
        }
        return null;
    }

    private IDictionary getRoleURIToNodeListMap(XmlElement elem) {
        
        IDictionary roleURIToNodeListMap = new Hashtable();
        // Only the elements returned for the linkbase namespace and the roleRef name under this
        // element are indexed.
        XmlNodeList roleRefElemList = XMLUtils.getChildElementsByTagNameNS(elem, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI, XBRLWords_Fields.W_ROLEREF);
        embedRoleURIToNodeListMap(roleRefElemList, roleURIToNodeListMap);
        return roleURIToNodeListMap;
    }

    private void embedRoleURIToNodeListMap(XmlNodeList roleRefElemList, IDictionary roleURIToNodeListMap) {
        for (int i=0,n=roleRefElemList.Count; i<n; i++) {
            XmlElement roleRefElem = (XmlElement)roleRefElemList.Item(i);
            String roleURI = XMLUtils.getAttribute(roleRefElem, XBRLWords_Fields.W_ROLEURI);
            // References without a roleURI, or with an empty one, are not indexed.
            if (roleURI == null || roleURI.Length == 0) continue;
            IList nodeList = (IList)roleURIToNodeListMap[roleURI];
            if (nodeList == null) {
                nodeList = new ArrayList();
                roleURIToNodeListMap[roleURI] = nodeList;
            }
            // Duplicates are kept in order; two roleRef elements with the same roleURI give a list
            // of two.
            nodeList.Add(roleRefElem);
        }
    }

    /// <summary>
    /// XmlNodeList over a cached ArrayList; Count, Item and enumeration all delegate to that list.
    /// </summary>
    private class AnonymousClassNodeList : XmlNodeList {
        public AnonymousClassNodeList(IList matchedNodeList, RoleRefChecker enclosingInstance) {
            InitBlock(matchedNodeList, enclosingInstance);
        }
        private void InitBlock(IList matchedNodeList, RoleRefChecker enclosingInstance) {
            this.matchedNodeList = matchedNodeList;
            this.enclosingInstance = enclosingInstance;
        }
        private IList matchedNodeList;
        private RoleRefChecker enclosingInstance;
        public RoleRefChecker Enclosing_Instance {
            get {
                return enclosingInstance;
            }
        }

        public override int Count {
            get { return matchedNodeList.Count; }
        }

        /// <summary>
        /// Casts each stored element back to XmlNode; the index is passed straight to the
        /// ArrayList.
        /// </summary>
        public override XmlNode Item(int index) { return (XmlNode)matchedNodeList[index]; }

        public override System.Collections.IEnumerator GetEnumerator() { return matchedNodeList.GetEnumerator(); }
    }

    private IDictionary getArcroleURIToNodeListMap(XmlElement elem) {
        IDictionary arcroleURIToNodeListMap = new Hashtable();
        XmlNodeList arcroleRefElemList = XMLUtils.getChildElementsByTagNameNS(elem, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI, XBRLWords_Fields.W_ARCROLEREF);
        embedArcroleURIToNodeListMap(arcroleRefElemList, arcroleURIToNodeListMap);
        return arcroleURIToNodeListMap;
    }

    private void embedArcroleURIToNodeListMap(XmlNodeList arcroleRefElemList, IDictionary arcroleURIToNodeListMap) {
        for (int i=0,n=arcroleRefElemList.Count; i<n; i++) {
            XmlElement arcroleRefElem = (XmlElement)arcroleRefElemList.Item(i);
            String arcroleURI = XMLUtils.getAttribute(arcroleRefElem, XBRLWords_Fields.W_ARCROLEURI);
            // Same rule as for roleURI: a missing or empty arcroleURI is skipped.
            if (arcroleURI == null || arcroleURI.Length == 0) continue;
            IList nodeList = (IList)arcroleURIToNodeListMap[arcroleURI];
            if (nodeList == null) {
                nodeList = new ArrayList();
                arcroleURIToNodeListMap[arcroleURI] = nodeList;
            }
            nodeList.Add(arcroleRefElem);
        }
    }

    /// <summary>
    /// Same view as AnonymousClassNodeList, used for arcroleRef matches.
    /// </summary>
    private class AnonymousClassNodeList1 : XmlNodeList {
        public AnonymousClassNodeList1(IList matchedNodeList, RoleRefChecker enclosingInstance) {
            InitBlock(matchedNodeList, enclosingInstance);
        }
        private void InitBlock(IList matchedNodeList, RoleRefChecker enclosingInstance) {
            this.matchedNodeList = matchedNodeList;
            this.enclosingInstance = enclosingInstance;
        }
        private IList matchedNodeList;
        private RoleRefChecker enclosingInstance;
        public RoleRefChecker Enclosing_Instance {
            get {
                return enclosingInstance;
            }
        }

        public override int Count {
            get { return matchedNodeList.Count; }
        }

        public override XmlNode Item(int index) { return (XmlNode)matchedNodeList[index]; }

        public override System.Collections.IEnumerator GetEnumerator() { return matchedNodeList.GetEnumerator(); }
    }
}
}
