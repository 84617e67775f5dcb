/*
 * Maps taxonomy elements to labels rather than forming a tree. Elements enumerates elements, and
 * getLabels and getResolvedLabels enumerate one element's labels. addLabel and removeLabel edit
 * the mapping and report through a bool. Each element-label pair has a LinkInformation that is
 * read with getLinkInformation and replaced with setLinkInformation.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using com.pelvitia.xml.xbrl.datamodel.common;
    using com.pelvitia.xml.xbrl.datamodel.core;
    
    [Guid("BD2763D2-1838-31FB-80BE-C6F0B3BAC4D2")]
    public interface LabelLinkData : LinkData
    {
        IEnumerator Elements
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Returned as a COM interface enumerator, so callers step through it with MoveNext and
        /// Current.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumerator getLabels(XBRLElement elem);
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumerator getResolvedLabels(XBRLElement elem);
        
        bool addLabel(XBRLElement elem, Label label);
        
        bool removeLabel(XBRLElement elem, Label label);
        
        LinkInformation getLinkInformation(XBRLElement elem, Label label);
        
        void setLinkInformation(XBRLElement elem, Label label, LinkInformation linkInfo);
        
        /// <summary>
        /// createLabel only returns a Label. Attaching it to an element is a separate addLabel
        /// call.
        /// </summary>
        Label createLabel();
        
        XBRLDocument OwnerDocument
        {
            get;
        }
        
        // LinkDataType LabelLinkData
        XBRLLinkDataType LinkDataType
        {
            // These members are declared without new because LabelLinkData inherits only LinkData.
            get;
        }
        
        // createLinkInformation LabelLinkData
        LinkInformation createLinkInformation(XBRLArc arc, XBRLArc cArc, XBRLLocator srcLoc, XBRLLocator destLoc);
    }
}
