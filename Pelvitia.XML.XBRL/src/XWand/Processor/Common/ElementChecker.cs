using System;
using System.Collections;
using System.Xml;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Helper;
using XBRLErrorHandlerUtil =
    Pelvitia.XML.XBRL.XWand.Helper.XBRLErrorHandlerUtil;
using XBRLStringManager = Pelvitia.XML.XBRL.XWand.Helper.XBRLStringManager;

namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
    /// <summary>
    /// Abstract class that checks XML elements and attributes for specific format.
    /// </summary>

    public abstract class ElementChecker : XBRLNamespaceURIs, XBRLWords
    {
        // M: ELEMENT/CHILD ELEMENT MAP.
        // M: ELEMENT/ATTRIBUTE MAP.
        private static readonly IDictionary m_elemMap = new Hashtable();
        private static readonly IDictionary m_attrMap = new Hashtable();

        // Sets parent element, child element and error handler and 
        // checks if the child element is contained in the parent element to perform subsequent processing.
        // If an error occurs during processing, contents are reported using a message document according to the error handler settings. 
        // Otherwise, no processing is performed and the element checker processing ends. 
        // If multiple child elements exist, the processing must be performed for each child element individually.
        /// <summary>
        /// Checks the child element with the parent element specified as XML element and performs its processing.
        /// </summary>
        /// <param name="pElem">XML element:parent element.
        /// </param>
        /// <param name="cElem">XML element:child element.
        /// </param>
        /// <param name="sysId">System Identifier.
        /// </param>
        /// <param name="errHandler">XBRL Error Handler class.
        /// </param>

        public static void checkChildElement(XmlElement pElem, XmlElement cElem, string sysId, XBRLErrorHandler errHandler)
        {
            // root/pelem
            string pname = getQName(pElem);
            // if corresponding parent element is not found in the definition,
            // no error is returned and this method exists after processing..
            // maybe manipulated parent element will show invalid behaviour..
            SetSupport childElements = (SetSupport)m_elemMap[pname];
            // Elements with no entry are not checked at all, so only the elements listed in the
            // static constructor can ever raise this error.
            if (childElements != null)
            {
                string cname = getQName(cElem);
                // if the child element is not included in the set of child elements,
                // the children of the XML element are returned and invalid patterns revealed.
                if (!childElements.Contains(cname))
                {
                    string[] cnames = new[]
                                    {
                                        pname, cname
                                    };
                    object[] args = new object[]
                                    {
                                        pElem, cElem
                                    };

                    // 32768 is the error code for a disallowed child; the line and column are
                    // unknown, so -1 is passed.
                    XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(32768, cnames, args, null, sysId, -1, -1));
                }
            }
        }


        // Sets parent element, child element and error handler and 
        // checks if the child element is contained in the attribute of the parent element to perform subsequent processing.
        // If an error occurs during processing, contents are reported using a message document according to the error handler settings. Otherwise,
        // no processing is performed and the element checker processing ends. If multiple child elements exist, the processing must be performed for each child element.
        /// <summary>
        /// Checks attributions with parent element specified as XML element and performs processing.
        /// </summary>
        /// <param name="elem">XML element:parent element.
        /// </param>
        /// <param name="attr">XML element:child element.
        /// </param>
        /// <param name="sysId">System Identifier.
        /// </param>
        /// <param name="errHandler">XBRL Error Handler class.
        /// </param>

        public static void checkAttribute(XmlElement elem, XmlAttribute attr, string sysId, XBRLErrorHandler errHandler)
        {
            // Namespace declarations are never checked against the allowed set.
            if (Pelvitia.XML.XBRL.XWand.Helper.XBRLStringManager.isXmlnsNsURI(attr.NamespaceURI))
            {
                return; // ignored e.g. xmlns:annotation namespace.
            }
            // root :
            string name = getQName(elem);
            SetSupport attrs = (SetSupport)m_attrMap[name];
            if (attrs != null)
            {
                // The attribute key uses the same brace form, so unqualified attributes are
                // matched by their bare local name.
                string nsuri = getQName(attr);
                if (!attrs.Contains(nsuri))
                {
                    string[] cnames = new[]
                                    {
                                        name, nsuri
                                    };
                    object[] args = new object[]
                                    {
                                        elem, attr
                                    };

                    // 32769 is the error code for a disallowed attribute.
                    XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(32769, cnames, args, null, sysId, -1, -1));
                }
            }
        }


        /// <summary>
        /// Set the XML element to be parent, the child (either element or attribute), 
        /// and error handler, and check whether the child is included in its parent, 
        /// and then do its processing. If errors occur in the processing, 
        /// according to its error handler setting, 
        /// its contents are reported with message book; 
        /// otherwise, the element checker process exits without any other processing taking place. 
        /// In case there exist multiple child elements, do the processing of each.
        /// </summary>
        /// <param name="elem">The XML element used as the parent.
        /// </param>
        /// <param name="child">The XML node used as the child.
        /// </param>
        /// <param name="sysId">System Identifier.
        /// </param>
        /// <param name="errHandler">XBRL Error Handler class.
        /// </param>

        public static void checkChild(XmlElement elem, XmlNode child, string sysId, XBRLErrorHandler errHandler)
        {
            // Text, comment and other node types are skipped without any check.
            if (child.NodeType == XmlNodeType.Element)
            {
                checkChildElement(elem, (XmlElement)child, sysId, errHandler);
            }
            else if (child.NodeType == XmlNodeType.Attribute)
            {
                checkAttribute(elem, (XmlAttribute)child, sysId, errHandler);
            }
        }


        /// <summary>
        /// Set the XML element to be parent, error handler and then do its processing; 
        /// if errors occur, according to its error handler setting, its contents
        /// are reported with message book; 
        /// otherwise, the element checker process exits without any other processing taking place. 
        /// In case there are multiple child elements, do processing each of them.
        /// </summary>
        /// <param name="elem">The XML element used as the parent.
        /// </param>
        /// <param name="sysId">System Identifier.
        /// </param>
        /// <param name="errHandler">XBRL Error Handler class.
        /// </param>

        public static void check(XmlElement elem, string sysId, XBRLErrorHandler errHandler)
        {
            XmlNode child = elem.FirstChild;
            while (child != null)
            {
                checkChild(elem, child, sysId, errHandler);
                child = child.NextSibling;
            }
            XmlNamedNodeMap attrs = elem.Attributes;
            // The count is read once; the checks only report errors and do not change the
            // attribute collection.
            for (int i = 0, length = attrs.Count; i < length; i++)
            {
                XmlNode attr = attrs.Item(i);
                checkChild(elem, attr, sysId, errHandler);
            }
        }


        private static string getQName(XmlNode node)
        {
            string nsuri = normalize(node.NamespaceURI);
            string name = normalize(node.LocalName);
            // The namespace part is added only when it is non-empty, giving "{uri}local" or just
            // "local".
            string qname = XBRLWords_Fields.W_EMPTY;
            if (nsuri != null)
            {
                qname = qname + '{' + nsuri + '}';
            }
            if (name != null)
            {
                qname += name;
            }
            // If both parts are empty, the node's full Name is used so that the key is never
            // empty.
            return (qname.Length > 0) ? qname : node.Name;
        }

        private static string normalize(string str)
        {
            return (str != null && str.Length > 0) ? str : null;
        }

        // initilization:
        static ElementChecker()
        {
            // "role" element.
            SetSupport ce = new HashSetSupport();
            // Only roleType is registered; its allowed children are definition and usedOn, and its
            // allowed attributes are roleURI and id.
            ce.Add(XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_TAG + XBRLWords_Fields.W_DEFINITION);
            ce.Add(XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_TAG + XBRLWords_Fields.W_USED_ON);
            m_elemMap[XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_TAG + XBRLWords_Fields.W_ROLE_TYPE] = ce;
            // "role" attribute.
            SetSupport attr = new HashSetSupport();
            attr.Add(XBRLWords_Fields.W_ROLEURI);
            attr.Add(XBRLWords_Fields.W_ID);
            m_attrMap[XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_TAG + XBRLWords_Fields.W_ROLE_TYPE] = attr;
        }
    }
}
