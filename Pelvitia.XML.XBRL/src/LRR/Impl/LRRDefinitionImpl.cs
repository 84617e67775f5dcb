/*
 * Wraps an XML document fragment together with its language. The constructor classifies the
 * fragment as complex if it holds any direct child other than text, whitespace, CDATA, comments or
 * processing instructions. The fragment is flattened to plain text on demand by recursing into
 * elements. LRRDefinitionImpl adds only the LRRDefinition type on top of this behaviour.
 */
using System;
using Pelvitia.XML.XBRL.LRR;
using System.Xml;

namespace Pelvitia.XML.XBRL.LRR.Impl
{
    public class LRRDocumentationTypeDataImpl : LRRDocumentationTypeData
    {
        virtual public string DataAsString
        {
            get
            {
                // Recomputed on every read from the current fragment, so changes made to the
                // fragment after construction show up here. XHTMLData does not pick up such
                // changes.
                XmlNodeList childNodes = data.ChildNodes;
                return getDataAsStringSub(childNodes);
            }
        }
        virtual public XmlDocumentFragment Data
        {
            get
            {
                // Returns the same fragment object the constructor received.
                return data;
            }
        }
        virtual public bool XHTMLData
        {
            get
            {
                return isComplex;
            }
        }
        virtual public string Language
        {
            get
            {
                return lang;
            }
        }

        private XmlDocumentFragment data = null;
        private bool isComplex = false;
        private string lang = null;

        public LRRDocumentationTypeDataImpl(XmlDocumentFragment data, string lang)
        {
            this.data = data;
            this.lang = lang;

            XmlNodeList nl = data.ChildNodes;
            // Only direct children are inspected. A single element child such as <b> sets
            // isComplex, while an empty fragment or one holding only text and comments leaves it
            // false.
            for (int i = 0; i < nl.Count; i++)
            {
                XmlNode node = nl.Item(i);

                if (node.NodeType != XmlNodeType.CDATA && node.NodeType != XmlNodeType.Text && node.NodeType != XmlNodeType.Whitespace && node.NodeType != XmlNodeType.SignificantWhitespace && node.NodeType != XmlNodeType.Comment && node.NodeType != XmlNodeType.ProcessingInstruction)
                {
                    isComplex = true;
                }
            }
        }

        /// <summary>
        /// Recursive flattening: text-like nodes are appended and elements are descended into.
        /// Comments and processing instructions are dropped, so a fragment
        /// "a&lt;b&gt;b&lt;!--x--&gt;&lt;/b&gt;c" yields "abc".
        /// </summary>
        private string getDataAsStringSub(XmlNodeList nl)
        {
            string data = "";
            for (int i = 0; i < nl.Count; i++)
            {
                XmlNode node = nl.Item(i);

                switch (node.NodeType)
                {
                    case XmlNodeType.Text:
                    case XmlNodeType.CDATA:
                    case XmlNodeType.Whitespace:
                    case XmlNodeType.SignificantWhitespace:
                        data += node.Value;
                        break;
                    case XmlNodeType.Element:
                        XmlNodeList childNl = node.ChildNodes;
                        data += getDataAsStringSub(childNl);
                        break;
                    case XmlNodeType.Attribute:
                        break;
                }
            }

            return data;
        }
    }
    public class LRRDefinitionImpl : LRRDocumentationTypeDataImpl, LRRDefinition
    {

        public LRRDefinitionImpl(XmlDocumentFragment data, string lang) : base(data, lang)
        {
        }
    }
}
