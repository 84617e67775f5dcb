/*
 * Maps taxonomy elements to References in the same way LabelLinkData maps them to Labels. Elements
 * enumerates elements, and getReferences and getResolvedReferences enumerate one element's
 * references. addReference and removeReference report through a bool. Each element-reference pair
 * has a LinkInformation read with getLinkInformation and replaced with setLinkInformation.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using com.pelvitia.xml.xbrl.datamodel.common;
    using com.pelvitia.xml.xbrl.datamodel.core;
    
    [Guid("AFA0353D-53F0-3ADB-BD8B-2B8798D36857")]
    public interface ReferenceLinkData : LinkData
    {
        IEnumerator Elements
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumerator getReferences(XBRLElement elem);
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumerator getResolvedReferences(XBRLElement elem);
        
        bool addReference(XBRLElement elem, Reference reference);
        
        bool removeReference(XBRLElement elem, Reference reference);
        
        LinkInformation getLinkInformation(XBRLElement elem, Reference reference);
        
        void setLinkInformation(XBRLElement elem, Reference reference, LinkInformation linkInfo);
        
        /// <summary>
        /// createReference only returns a Reference. Attaching it is a separate addReference call.
        /// </summary>
        Reference createReference();
        
        XBRLDocument OwnerDocument
        {
            get;
        }
        
        // LinkDataType *ReferenceLinkData
        XBRLLinkDataType LinkDataType
        {
            get;
        }
        
        // createLinkInformation *ReferenceLinkData
        LinkInformation createLinkInformation(XBRLArc arc, XBRLArc cArc, XBRLLocator srcLoc, XBRLLocator destLoc);
    }
}
