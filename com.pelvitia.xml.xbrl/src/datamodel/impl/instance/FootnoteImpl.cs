/*
 * Keeps footnote content as a System.Xml node list plus an optional language, with conversion to
 * and from xmllib DOM node lists. getNodes and setNodes each copy recursively, keeping only text,
 * CDATA and element nodes with their attributes; every other node kind is dropped. Each conversion
 * builds its nodes in a new document held in a field that the private helpers read, so the helpers
 * only work inside those public calls.
 */
namespace com.pelvitia.xml.xbrl.datamodel.impl.instance {
    using com.pelvitia.xml.xbrl.datamodel.instance;
    using com.pelvitia.xml.xbrl.util;
    using com.pelvitia.xml.xbrl.processor.validator;

    using System;
    using System.Collections;
    using System.Xml;
    using System.Runtime.Serialization;
    using xmllib;

    [Serializable] public sealed class FootnoteImpl : Footnote, ISerializable {

        /// <summary>
        /// Not serialized; the serialization constructor starts it as an empty list, so a
        /// deserialized footnote carries no content.
        /// </summary>
        [NonSerialized] private XmlNodeList nodes;
        private String lang;

        private IXMLDOMDocument doc;
        private XmlDocument xmlDoc;

        public XmlNodeList Nodes {
            get {
                return nodes;
            }
            set {
                // Null is replaced by an empty list, so Nodes is never null after construction.
                nodes = value == null ? new NodeListImpl() : value;
            }
        }

        public String Language {
            get {
                return lang;
            }
            set {
                XMLSchemaValidator.validateTypeDefinition(21, value, false);
                lang = value;
            }
        }

        public FootnoteImpl() : base() {
            nodes = new NodeListImpl();
            lang = null;
        }

        /// <summary>
        /// Only restores an empty node list; lang stays at its default null.
        /// </summary>
        public FootnoteImpl(SerializationInfo info, StreamingContext context) : base() {
            nodes = new NodeListImpl();
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context) {
        }

        /// <summary>
        /// Collects the Value of each top-level node only; element nodes have a null Value in
        /// System.Xml, so they add null entries rather than their text.
        /// </summary>
        public IEnumerator getValues() {
            ArrayList list = new ArrayList();
            IEnumerator enm = nodes.GetEnumerator();
            while (enm.MoveNext()) {
                XmlNode nd = (XmlNode)enm.Current;
                list.Add(nd.Value);
            }
            return list.GetEnumerator();
        }

        public IXMLDOMNodeList getNodes() {
            // A fresh document per call; getNode writes into it, and the returned list belongs to
            // a wrapper element in that document.
            doc = new DOMDocument30Class();
            IXMLDOMElement footnote = doc.createElement("footnote");
            IEnumerator enm = nodes.GetEnumerator();
            while (enm.MoveNext()) {
                XmlNode nd = (XmlNode)enm.Current;
                getNode(nd, footnote);
            }
            return footnote.childNodes;
        }

        /// <summary>
        /// Depth-first copy: text and CDATA become leaf nodes, elements are recreated with the
        /// source name and namespace, given each attribute by qualified name and value, then filled
        /// with copies of their children in order.
        /// </summary>
        private void getNode(XmlNode node, IXMLDOMNode domNode) {
            if (node.NodeType == XmlNodeType.Text) {
                domNode.appendChild(doc.createTextNode(node.Value));
            } else if (node.NodeType == XmlNodeType.CDATA) {
                domNode.appendChild(doc.createCDATASection(node.Value));
            } else if (node.NodeType == XmlNodeType.Element) {
                IXMLDOMElement elem = (IXMLDOMElement)doc.createNode(DOMNodeType.NODE_ELEMENT, node.Name, node.NamespaceURI);
                System.Xml.XmlAttributeCollection attributes = node.Attributes;
                System.Collections.IEnumerator enm = attributes.GetEnumerator();
                while (enm.MoveNext()) {
                    XmlAttribute attr = (XmlAttribute)enm.Current;
                    elem.setAttribute(attr.Name, attr.Value);
                }
                domNode.appendChild(elem);
                if (node.HasChildNodes) {
                    for (int i = 0; i < node.ChildNodes.Count; i++) {
                        getNode(node.ChildNodes[i], elem);
                    }
                }
            }
        }

        public void setNodes(IXMLDOMNodeList list) {
            xmlDoc = new XmlDocument();
            // Temporary wrapper whose children become the new Nodes; its own name never appears in
            // the result.
            XmlElement footnote = xmlDoc.CreateElement("scenario");
            foreach (IXMLDOMNode node in list) {
                setNode(node, footnote);
            }
            Nodes = footnote.ChildNodes;
            // Released after the copy; setNode depends on it, which is why it is only called from
            // here.
            xmlDoc = null;
        }

        private void setNode(IXMLDOMNode domNode, XmlNode node) {
            if (domNode.nodeType == DOMNodeType.NODE_TEXT) {
                node.AppendChild(xmlDoc.CreateTextNode((String)domNode.nodeValue));
            } else if (domNode.nodeType == DOMNodeType.NODE_CDATA_SECTION) {
                node.AppendChild(xmlDoc.CreateCDataSection((String)domNode.nodeValue));
            } else if (domNode.nodeType == DOMNodeType.NODE_ELEMENT) {
                XmlElement elem = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, domNode.nodeName, domNode.namespaceURI);
                IXMLDOMNamedNodeMap attributes = domNode.attributes;
                for (int i = 0; i < attributes.length; i++) {
                    IXMLDOMAttribute attr = (IXMLDOMAttribute)attributes[i];
                    elem.SetAttribute(attr.nodeName, (String)attr.nodeValue);
                }
                node.AppendChild(elem);
                if (domNode.hasChildNodes()) {
                    for (int i = 0; i < domNode.childNodes.length; i++) {
                        setNode(domNode.childNodes[i], elem);
                    }
                }
            }
        }

    }

}
