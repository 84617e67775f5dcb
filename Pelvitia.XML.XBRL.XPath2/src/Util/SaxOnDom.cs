/*
 * Replays XML as SAX-style events to an XmlSaxContentHandler, taken from a whole DOM document,
 * from a single DOM element, or from a data-model element node whose content comes from a DOM
 * fragment. Each public entry point wraps its walk in startDocument and endDocument, and
 * _traverseElem recurses through elements, reporting namespace declarations found among attributes
 * as prefix mappings before startElement. Declarations are folded into a prefix map that is handed
 * down to child elements, and an element whose own namespace is not yet bound gets a synthesized
 * xmlns attribute. Only element, text, CDATA and whitespace nodes produce events. One
 * XmlSaxAttributes object is cleared and refilled for every element of a walk, so a handler must
 * copy attribute data before startElement returns.
 */
#pragma warning disable 108


using System;
using System.Collections;
using System.Text;
using System.Xml;
using Pelvitia.XML.XBRL.XPath2.Sax;
using HashSetSupport = Pelvitia.XML.XBRL.Support.HashSetSupport;

namespace Pelvitia.XML.XBRL.XPath2.Util
{
    /// <summary> Sendig SAX events from a subtree on a DOM
    /// 
    /// 
    /// </summary>
    public class SaxOnDom
    {
        /// <summary>
        /// Namespace URI of xmlns attributes; an attribute with this URI is handled as a namespace
        /// declaration, and the declarations this class synthesizes are given this URI too.
        /// </summary>
        private const string XMLNS_URI = "http://www.w3.org/2000/xmlns/";

        /// <summary>
        /// May be null; every event call is then skipped, but the tree is still walked.
        /// </summary>
        private XmlSaxContentHandler m_handler; //ContentHandler
        /// <summary>
        /// Supplies the empty prefix map that each traversal starts from.
        /// </summary>
        private readonly SaxOnDomNameTableImpl m_saxOnDomNameTableImpl; //NameTableImpl

        /// <summary>
        /// Write-only, so the handler can be swapped between traversals; assigning null silences
        /// all events.
        /// </summary>
        public virtual XmlSaxContentHandler ContentHandler
        {
            set
            {
                m_handler = value;
            }

        }

        /// <summary>
		/// Creates a new instance of SaxOnDom
		/// </summary>
		public SaxOnDom() : this((XmlSaxContentHandler) null)
        {
        }

        /// <summary>
		/// Creates a new instance of SaxOnDom
		/// </summary>
		/// <param name="handler">an instance of the SAX ContentHandler</param>
		public SaxOnDom(XmlSaxContentHandler handler)
        {
            m_handler = handler;

            /// <summary>
            /// Allocates a new SaxOnDom name and prefixmap
            /// </summary>
            m_saxOnDomNameTableImpl = new SaxOnDomNameTableImpl();
        }

        /// <summary>
        /// Emits one element built from the data-model node nd, using its name, its attributes and
        /// its in-scope namespace bindings, with the children of frag as its content. If nd is null
        /// or is not an element, only startDocument and endDocument are sent.
        /// </summary>
        public virtual void traverseDocumentFragment(Pelvitia.XML.XBRL.XPath2.DM.Node nd, XmlDocumentFragment frag)
        {
            // Rebound below as declarations are found; the resulting map is what the fragment's
            // child elements inherit.
            var emptyMap = m_saxOnDomNameTableImpl.EmptyNamespacePrefixMap;
            if (m_handler != null)
            {
                m_handler.startDocument();
            }
            if (nd != null && nd.Type == Pelvitia.XML.XBRL.XPath2.DM.Node_Fields.ELEMENT)
            {
                XmlSaxAttributes atts = new XmlSaxAttributes();
                string prefix;
                Pelvitia.XML.XBRL.XPath2.DM.Name tagName = nd.Name;
                // round turns a null local part, prefix or namespace into an empty string, so an
                // unprefixed name gives the qName 'a' while the prefix 'x' gives 'x:a', never
                // ':a'.
                string localName = round(tagName.LocalPart);
                prefix = round(tagName.Prefix);
                string qName = prefix.Length > 0 ? prefix + ":" + localName : localName;
                string uri = round(tagName.Namespace);
                Hashtable prefixMapping = new Hashtable();
                if (m_handler != null)
                {
                    // Fills atts with nd's attributes plus xmlns entries synthesized from its
                    // in-scope prefix map, so the loop below sees those bindings as declarations.
                    getAttributes(nd, atts);
                    int ii = 0, attsLength = atts.GetLength();

                    for (; ii < attsLength; ++ii)
                    {
                        if (XMLNS_URI.Equals(atts.GetURI(ii)))
                        {
                            /* This is a namespace declaration */
                            string fullname = atts.GetFullName(ii);
                            // The prefix is the text after the first colon: 'xmlns:x' has its
                            // colon at 5 and yields 'x', while 'xmlns' has no colon (-1) and
                            // yields the empty prefix.
                            int colon = fullname.IndexOf(':');
                            int prefixIndex = colon;
                            prefix = colon > 0 ? fullname.Substring(prefixIndex + 1) : "";
                            string prefixedNamespace = atts.GetValue(ii);
                            m_handler.startPrefixMapping(prefix, prefixedNamespace);
                            prefixMapping[prefix] = prefixedNamespace;
                            // An empty prefix declares the default element namespace instead of
                            // binding a prefix.
                            if (prefix.Length != 0)
                            {
                                emptyMap = emptyMap._bind(prefix, prefixedNamespace);

                            }
                            else
                            {
                                emptyMap = emptyMap._bindElementDefault(prefixedNamespace);
                            }
                        }
                    }
                    // For an element in a namespace, a declaration attribute is added when the map
                    // has no binding for its prefix, or no default at all when it is unprefixed.
                    if (uri.Length != 0)
                    {

                        // The raw prefix is read here, not the rounded one, because this test uses
                        // null to mark an unprefixed name.
                        prefix = tagName.Prefix;
                        if ((prefix == null) && (emptyMap.DefaultNamespace == null))
                        {
                            emptyMap = emptyMap._bindElementDefault(uri);
                            atts.Add(XMLNS_URI, "xmlns", "xmlns", "CDATA", uri);
                        }
                        else if ((prefix != null) && emptyMap.getNamespace(prefix) == null)
                        {
                            emptyMap = emptyMap._bind(prefix, uri);
                            atts.Add(XMLNS_URI, prefix, "xmlns:" + prefix, "CDATA", uri);
                        }
                        // The element's own mapping is reported whether or not a declaration was
                        // added above; round keeps a null prefix from reaching the handler.
                        prefix = round(prefix);
                        m_handler.startPrefixMapping(prefix, uri);
                        prefixMapping[prefix] = uri;
                    }
                    // atts now also carries any declaration added for the element's own namespace.
                    m_handler.startElement(uri, localName, qName, atts);
                }

                // The element's content comes from frag; nd's own children are not visited.
                XmlNodeList children = frag.ChildNodes;
                int i = 0, sz = children.Count;
                for (; i < sz; ++i)
                {
                    XmlNode child = children.Item(i);

                    // The cases are XmlNodeType values given as numbers; any kind not listed, such
                    // as comments, processing instructions or significant whitespace, produces no
                    // event.
                    switch (Convert.ToInt16(child.NodeType))
                    {

                        //XmlNodeType.Attribute
                        case 2:
                            break;

                        //XmlNodeType.Element
                        case 1:
                            // Nested elements are walked normally and inherit the bindings
                            // gathered for the synthesized element.
                            _traverseElem((XmlElement) child, null, atts, emptyMap);
                            break;
                        //XmlNodeType.Text
                        case 3:
                        //XmlNodeType.CDATA
                        case 4:
                        //XmlNodeType.Whitespace
                        case 13:
                            // Text, CDATA and whitespace nodes all derive from XmlCharacterData,
                            // and each is delivered whole in a single characters call.
                            string data = ((XmlCharacterData) child).Data;
                            if (m_handler != null)
                            {
                                m_handler.characters(data.ToCharArray(), 0, data.Length);
                            }
                            break;
                    }
                }

                if (m_handler != null)
                {
                    m_handler.endElement(uri, localName, qName);
                }
            }
            if (m_handler != null)
            {
                m_handler.endDocument();
            }
        }
        /// <summary>
        /// Walks every top-level child of doc; a null doc sends no events at all, not even
        /// startDocument.
        /// </summary>
        public virtual void traverseDocument(XmlDocument doc)
        {
            if (doc != null)
            {
                var emptyMap = m_saxOnDomNameTableImpl.EmptyNamespacePrefixMap;
                // This attributes object is reused for every element in the walk.
                XmlSaxAttributes atts = new XmlSaxAttributes();

                if (m_handler != null)
                {
                    m_handler.startDocument();
                }
                XmlNodeList children = doc.ChildNodes;
                for (int i = 0, sz = children.Count; i < sz; ++i)
                {
                    XmlNode child = children.Item(i);
                    switch (Convert.ToInt16(child.NodeType))
                    {

                        //XmlNodeType.Attribute
                        case 2:
                            break;

                        //XmlNodeType.Element
                        case 1:
                            _traverseElem((XmlElement) child, null, atts, emptyMap);
                            break;

                        //XmlNodeType.Text
                        case 3:
                        //XmlNodeType.CDATA
                        case 4:
                        //XmlNodeType.Whitespace
                        case 13:
                            string data = ((XmlCharacterData) child).Data;
                            if (m_handler != null)
                            {
                                m_handler.characters(data.ToCharArray(), 0, data.Length);
                            }
                            break;
                    }
                }

                if (m_handler != null)
                {
                    m_handler.endDocument();
                }
            }
        }

        /// <summary>
        /// Emits elem as a whole document. With a non-null frag, elem's child elements are replaced
        /// by frag's children while elem's own text is kept; see _traverseElem.
        /// </summary>
        public virtual void traverseElement(XmlElement elem, XmlDocumentFragment frag)
        {
            var emptyMap = m_saxOnDomNameTableImpl.EmptyNamespacePrefixMap;
            XmlSaxAttributes atts = new XmlSaxAttributes();

            if (m_handler != null)
            {
                m_handler.startDocument();
            }
            _traverseElem(elem, frag, atts, emptyMap);
            if (m_handler != null)
            {
                m_handler.endDocument();
            }
        }
        /// <summary>
        /// Emits one DOM element and its content, recursing into child elements. nspm holds the
        /// bindings in scope from ancestors, and the map reassigned here is what this element's
        /// children receive; attributes is the shared buffer refilled for each element.
        /// </summary>
        private void _traverseElem(XmlElement elem, XmlDocumentFragment frag, XmlSaxAttributes attributes, NamespacePrefixMapImpl nspm)
        {
            if (elem != null)
            {
                string prefix;
                string localName = round(elem.LocalName);
                string qName = round(elem.Name);
                string uri = round(elem.NamespaceURI);
                // Records each prefix reported for this element so it can be ended after
                // endElement, and keying by prefix means a prefix reported twice is ended once.
                // Example: for <x:a xmlns:x='u'>, the declaration reports x; because x is then
                // already bound, no attribute is added, but x is reported again, so one entry
                // remains and one endPrefixMapping follows.
                Hashtable prefixMapping = new Hashtable();
                if (m_handler != null)
                {
                    // DOM keeps xmlns attributes in the attribute collection under XMLNS_URI, so
                    // declarations arrive through this same list.
                    getAttributes(elem, attributes);
                    int ii = 0, attsLength = attributes.GetLength();

                    for (; ii < attsLength; ++ii)
                    {
                        if (XMLNS_URI.Equals(attributes.GetURI(ii)))
                        {
                            /* This is a namespace declaration */
                            string fullname = attributes.GetFullName(ii);
                            // Same prefix extraction as for the data-model element: 'xmlns:x'
                            // yields 'x' and 'xmlns' yields ''.
                            int colon = fullname.IndexOf(':');
                            int prefixIndex = colon;
                            prefix = colon > 0 ? fullname.Substring(prefixIndex + 1) : "";
                            string prefixedNamespace = attributes.GetValue(ii);
                            m_handler.startPrefixMapping(prefix, prefixedNamespace);
                            prefixMapping[prefix] = prefixedNamespace;
                            if (prefix.Length != 0)
                            {
                                nspm = nspm._bind(prefix, prefixedNamespace);

                            }
                            else
                            {
                                nspm = nspm._bindElementDefault(prefixedNamespace);
                            }
                        }
                    }
                    if (uri.Length != 0)
                    {

                        // DOM gives an unprefixed element an empty Prefix rather than null, so
                        // these tests check Length.
                        prefix = elem.Prefix;
                        // A default declaration is added only when no default namespace is in
                        // scope at all.
                        if (prefix.Length == 0 && nspm.DefaultNamespace == null)
                        {
                            nspm = nspm._bindElementDefault(uri);
                            attributes.Add(XMLNS_URI, "xmlns", "xmlns", "CDATA", uri);
                        }
                        else if ((prefix.Length != 0) && nspm.getNamespace(prefix) == null)
                        {
                            nspm = nspm._bind(prefix, uri);
                            attributes.Add(XMLNS_URI, prefix, "xmlns:" + prefix, "CDATA", uri);
                        }
                        prefix = round(prefix);
                        m_handler.startPrefixMapping(prefix, uri);
                        prefixMapping[prefix] = uri;
                    }
                    m_handler.startElement(uri, localName, qName, attributes);
                }

                XmlNodeList children = elem.ChildNodes;
                int i = 0, sz = children.Count;
                for (; i < sz; ++i)
                {
                    XmlNode child = children.Item(i);
                    switch (Convert.ToInt16(child.NodeType))
                    {

                        //XmlNodeType.Attribute
                        case 2:
                            break;

                        //XmlNodeType.Element
                        case 1:
                            // With a fragment, this element's child elements are dropped here, and
                            // frag's children are emitted after its text instead.
                            if (frag != null) break;
                            _traverseElem((XmlElement) child, null, attributes, nspm);
                            break;

                        //XmlNodeType.Text
                        case 3:
                        //XmlNodeType.CDATA
                        case 4:
                        //XmlNodeType.Whitespace
                        case 13:
                            string data = ((XmlCharacterData) child).Data;
                            if (m_handler != null)
                            {
                                m_handler.characters(data.ToCharArray(), 0, data.Length);
                            }
                            break;
                    }
                }

                // Example: for elem <a>t<b/></a> and a frag holding <c/>, the events are start a,
                // characters 't', start c, end c, end a. Deeper levels get a null frag, so they
                // walk their own children.
                if (frag != null)
                {
                    children = frag.ChildNodes;
                    for (i = 0, sz = children.Count; i < sz; ++i)
                    {
                        XmlNode child = children.Item(i);
                        switch (Convert.ToInt16(child.NodeType))
                        {

                            //XmlNodeType.Attribute
                            case 2:
                                break;

                            //XmlNodeType.Element
                            case 1:
                                _traverseElem((XmlElement) child, null, attributes, nspm);
                                break;

                            //XmlNodeType.Text
                            case 3:
                            //XmlNodeType.CDATA
                            case 4:
                            //XmlNodeType.Whitespace
                            case 13:
                                string data = ((XmlCharacterData) child).Data;
                                if (m_handler != null)
                                {
                                    m_handler.characters(data.ToCharArray(), 0, data.Length);
                                }
                                break;
                        }
                    }
                }
                
                if (m_handler != null)
                {
                    m_handler.endElement(uri, localName, qName);
                }
                
                // prefixMapping is filled only when a handler is set, so this unguarded
                // endPrefixMapping call runs only when there is one.
                IEnumerator en = (new HashSetSupport(prefixMapping)).GetEnumerator();
                for (; en.MoveNext(); )
                {
                    var ent = (DictionaryEntry) en.Current;
                    prefix = (string) ent.Key;
                    m_handler.endPrefixMapping(prefix);
                }
            }
        }
        /// <summary>
        /// Clears attrs and refills it with every DOM attribute of elem, xmlns ones included, each
        /// typed CDATA with its value passed through normalizeAttrValue; returns the same instance.
        /// </summary>
        private static XmlSaxAttributes getAttributes(XmlElement elem, XmlSaxAttributes attrs)
        {

            attrs.Clear();

            XmlNamedNodeMap atts = elem.Attributes;
            for (int i = 0, sz = atts.Count; i < sz; ++i)
            {
                var att = (XmlAttribute) atts.Item(i);
                string localName = round(att.LocalName);
                string qname = round(att.Name);
                string uri = round(att.NamespaceURI);
                attrs.Add(uri, localName, qname, "CDATA", normalizeAttrValue(att.Value));
            }

            return attrs;
        }
        /// <summary>
        /// Clears attrs and refills it from a data-model node: first its attributes, with values
        /// taken unnormalized from StringValue, then one xmlns entry per in-scope prefix binding,
        /// and one more for a non-null default namespace. Example: a map binding x to u adds the
        /// local name 'x', the qualified name 'xmlns:x' and the value u.
        /// </summary>
        private static XmlSaxAttributes getAttributes(Pelvitia.XML.XBRL.XPath2.DM.Node node, XmlSaxAttributes attrs)
        {

            attrs.Clear();

            Pelvitia.XML.XBRL.XPath2.DM.SafeItemIterator att_it = node.Attributes;
            Pelvitia.XML.XBRL.XPath2.DM.Node att;

            // The iterator signals its end by returning null, and each item is cast to Node.
            while ((att = (Pelvitia.XML.XBRL.XPath2.DM.Node)att_it.next()) != null)
            {
                Pelvitia.XML.XBRL.XPath2.DM.Name qn = att.Name;
                string uri = round(qn.Namespace);
                string localName = round(qn.LocalPart);
                string prefix = round(qn.Prefix);
                string qname = prefix.Length > 0 ? prefix + ":" + localName : localName;
                attrs.Add(uri, localName, qname, "CDATA", att.StringValue);
            }
            Pelvitia.XML.XBRL.XPath2.DM.NamespacePrefixMap nspfm = node.NamespacePrefixMap;

            // getPrefix(i) and getNamespace(i) are read as a pair for each index below Size.
            for (int i = 0, sz = nspfm.Size; i < sz; ++i)
            {
                string prefix = nspfm.getPrefix(i);
                string uri = nspfm.getNamespace(i);
                attrs.Add(XMLNS_URI, prefix, "xmlns:" + prefix, "CDATA", uri);
            }
            if (nspfm.DefaultNamespace != null)
                attrs.Add(XMLNS_URI, "xmlns", "xmlns", "CDATA", nspfm.DefaultNamespace);

            return attrs;
        }
        /// <summary>
        /// Maps null to an empty string and returns anything else unchanged, so missing and empty
        /// names are treated alike.
        /// </summary>
        private static string round(string str)
        {
            if (str == null)
            {
                return "";
            }
            else
            {
                return str;
            }
        }
        /// <summary>
        /// Replaces each tab, newline, space and lone carriage return with a space, and turns a CR
        /// LF pair into one space; runs are not collapsed and nothing is trimmed. Example: a CR LF
        /// b TAB c becomes 'a b c', while 'a  b' keeps both spaces.
        /// </summary>
        private static string normalizeAttrValue(string text)
        {
            int i = 0;
            int count = text.Length;
            // Fast path: when no character passes Char.IsWhiteSpace, the input is returned as it
            // is.
            for (; i < count; ++i)
            {
                if (Char.IsWhiteSpace(text[i]))
                {
                    break;
                }
            }

            if (i == count)
            {
                return text;
            }

            // The output is never longer than the input, so count is enough initial capacity.
            var sb = new StringBuilder(count);

            for (i = 0; i < count; ++i)
            {
                char c;
                switch (c = text[i])
                {

                    // A CR followed by LF is skipped, leaving the LF to produce the single space.
                    case '\r':

                        if (i < count - 1 && text[i + 1] == '\n')
                        {
                            continue;
                        }

                        sb.Append(' ');
                        break;

                    case '\t':
                    case '\n':
                    case ' ':
                        sb.Append(' ');
                        break;

                    // Other characters that Char.IsWhiteSpace accepts, such as a no-break space,
                    // are copied unchanged.
                    default:
                        sb.Append(c);
                        break;

                }
            }

            return sb.ToString();
        }
    }

    /// <summary>
    /// A name table whose prefix maps are NamespacePrefixMapImpl2 instances; it creates its empty
    /// map once and registers it in the inherited prefixMaps table, keyed by the map itself.
    /// </summary>
    internal class SaxOnDomNameTableImpl : NameTableImpl
    {
        /// <summary>
        /// One empty map per table, and so one per SaxOnDom, shared as the starting point of every
        /// traversal.
        /// </summary>
        private readonly NamespacePrefixMapImpl2 emptyMap; //NamespacePrefixMapImpl2

        public virtual NamespacePrefixMapImpl EmptyNamespacePrefixMap
        {
            get
            {
                return emptyMap;
            }

        }

        public SaxOnDomNameTableImpl()
        {
            emptyMap = new NamespacePrefixMapImpl2(this);
            prefixMaps[emptyMap] = emptyMap;
        }
        /// <summary>
        /// Overrides the base factories so that every map created through them is a
        /// NamespacePrefixMapImpl2.
        /// </summary>
        protected override internal NamespacePrefixMapImpl createNamespacePrefixMap()
        {
            return new NamespacePrefixMapImpl2(this);
        }
        protected override internal NamespacePrefixMapImpl createNamespacePrefixMap(string[] bindings, string elementDefaultNS, string functionDefaultNS)
        {
            return new NamespacePrefixMapImpl2(this, bindings, elementDefaultNS, functionDefaultNS);
        }

        /// <summary>
        /// Adds no members; both constructors only forward to NamespacePrefixMapImpl.
        /// </summary>
        private sealed class NamespacePrefixMapImpl2 : NamespacePrefixMapImpl
        {
            internal NamespacePrefixMapImpl2(NameTableImpl nameTable) : base(nameTable)
            {
            }

            internal NamespacePrefixMapImpl2(NameTableImpl nameTable, string[] bindings, string elementDefaultNS,
                string functionDefaultNS) : base(nameTable, bindings, elementDefaultNS, functionDefaultNS)
            {
            }
        }
    }
}
