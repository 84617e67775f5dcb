/*
 * Wraps a named set of XML nodes and lets callers query them by XPath, through getValue for one
 * string or getValues for an enumerator. addNamespace declares prefixes for use in those paths.
 */
namespace com.pelvitia.xml.xbrl.datamodel.instance
{
    using System;
    using System.Xml;
    using System.Collections;
    using xmllib;
    using System.Runtime.InteropServices;

    [Guid("4FC000AF-497F-3B1B-B454-D7B05AF6F33F")]
    public interface Scenario
    {
        string Name
        {
            get;
            set;
        }
    
        System.Xml.XmlNodeList Nodes
        {
            get;
            set;
        }
    
        System.Xml.XmlElement ParentElement
        {
            set;
        }

        void addNamespace(string nspace, string uri);
        string getValue(string xpath);

        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumerator getValues(string xpath);
        /// <summary>
        /// The same nodes are also exposed as an xmllib IXMLDOMNodeList, alongside the System.Xml
        /// Nodes property.
        /// </summary>
        IXMLDOMNodeList getNodes();
        void setNodes(IXMLDOMNodeList list);
    }
}
