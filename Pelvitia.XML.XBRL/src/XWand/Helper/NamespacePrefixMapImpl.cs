/*
 * Answers prefix-to-namespace lookups by scanning the wrapped document's namespace URIs on every
 * call and asking the document for each URI's prefix. Nothing is cached, so results follow the
 * document's current declarations.
 */
namespace Pelvitia.XML.XBRL.XWand.Helper;

using System.Collections;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XWand.Common;
using NamespacePrefixMap = Pelvitia.XML.XBRL.Xsc.NamespacePrefixMap;

public sealed class NamespacePrefixMapImpl : NamespacePrefixMap {
    private XBRLDocument m_xbrlDoc;
    public string DefaultNamespace {
        get {
            // Yields the URI whose prefix matches W_EMPTY, or null when no URI has that prefix.
            return getNamespace(XBRLWords_Fields.W_EMPTY);
        }
    }
    /// <summary>The prefixes the document declares.</summary>
    [System.Obsolete]
    public ICollection PrefixSet {
        get {
            // Copies the Prefixes enumeration into a fresh list on each access.
            ArrayList list = new ArrayList();
            IEnumerator iter = Prefixes;
            while (iter.MoveNext()) {
                list.Add(iter.Current);
            }
            return list;
        }
    }
    public IEnumerator Prefixes {
        get {
            // Prefixes follow the document's URI order, with no duplicates removed.
            ArrayList list = new ArrayList();
            IEnumerator iter = m_xbrlDoc.NamespaceURIs;
            while (iter.MoveNext()) {
                list.Add(m_xbrlDoc.getNamespacePrefix((string) iter.Current));
            }
            return list.GetEnumerator();
        }
    }
    public NamespacePrefixMapImpl(XBRLDocument xbrlDoc) {
        m_xbrlDoc = xbrlDoc;
    }
    public string getNamespace(string targetPrefix) {
        IEnumerator iter = m_xbrlDoc.NamespaceURIs;
        while (iter.MoveNext()) {
            string ns_uri = (string) iter.Current;
            string prefix = m_xbrlDoc.getNamespacePrefix(ns_uri);
            // The first URI in enumeration order with a matching prefix wins.
            if (prefix.Equals(targetPrefix)) {
                return ns_uri;
            }
        }
        return null;
    }
}
