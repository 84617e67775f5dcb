/*
 * Has the same shape as Scenario: a named set of XML nodes that is queried by XPath through
 * getValue or getValues. addNamespace supplies the prefixes those paths use.
 */
namespace com.pelvitia.xml.xbrl.datamodel.instance
{
    using System;
    using System.Xml;
    using System.Collections;
    using xmllib;
    using System.Runtime.InteropServices;

    [Guid("702E20C1-18B8-3D35-AC3B-23159CC12874")]
        public interface Segment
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
    
        /// <summary>
        /// ParentElement is write-only, so this interface gives no way to read it back.
        /// </summary>
        System.Xml.XmlElement ParentElement
        {
            set;
        }

        void addNamespace(string nspace, string uri);
        string getValue(string xpath);

        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumerator getValues(string xpath); 
        IXMLDOMNodeList getNodes();
        void setNodes(IXMLDOMNodeList list); 
        }
}
