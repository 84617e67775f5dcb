/*
 * Relation tree for presentation links. It adds OrderedChildren to the RelationLinkData shape of
 * an element node with children, parents and per-child LinkInformation. Every inherited member is
 * redeclared with new. The add, remove and contains methods return bool results.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using com.pelvitia.xml.xbrl.datamodel.common;
    using com.pelvitia.xml.xbrl.datamodel.core;
    
    [Guid("69DCC893-D565-3FA1-A336-3C98AC781F6A")]
    public interface PresentationLinkData : RelationLinkData, LinkData
    {
        /// <summary>
        /// OrderedChildren is a separate enumerator from ResolvedChildren, exposed to COM as an
        /// interface pointer.
        /// </summary>
        IEnumerator OrderedChildren
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// This new declaration hides the OwnerDocument getters of both base interfaces. A
        /// base-typed reference binds to the base declaration.
        /// </summary>
        new XBRLDocument OwnerDocument
        {
            get;
        }
        
        // LinkDataType *PresentationLinkData
        new XBRLLinkDataType LinkDataType
        {
            get;
        }
        
        // createLinkInformation *PresentationLinkData
        new LinkInformation createLinkInformation(XBRLArc arc, XBRLArc cArc, XBRLLocator srcLoc, XBRLLocator destLoc);
        
        // Element *PresentationLinkData
        new XBRLElement Element
        {
            // Element ties this node to one taxonomy element. getRelationLinkDataByElement and
            // getResolvedRelationLinkDataByElement look nodes up by the same type.
            get;
            set;
        }
        
        // ChildCount *PresentationLinkData
        new int ChildCount
        {
            // ChildCount bounds index-based walks through getChild.
            get;
        }
        
        // ResolvedChildren *PresentationLinkData
        new IEnumerator ResolvedChildren
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        // ParentCount *PresentationLinkData
        new int ParentCount
        {
            // ParentCount pairs with getParent(int) for walks up the tree.
            get;
        }
        
        // ResolvedParents *PresentationLinkData
        new IEnumerator ResolvedParents
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        // getChild *PresentationLinkData
        new RelationLinkData getChild(int index);
        
        // addChild *PresentationLinkData
        new void addChild(RelationLinkData child);
        
        // insertChild *PresentationLinkData
        new void insertChild(RelationLinkData child, RelationLinkData childRef);
        
        // removeChild *PresentationLinkData
        new bool removeChild(RelationLinkData child);
        
        // containsChild *PresentationLinkData
        new bool containsChild(RelationLinkData child);
        
        // getParent *PresentationLinkData
        new RelationLinkData getParent(int index);
        
        // containsParent *PresentationLinkData
        new bool containsParent(RelationLinkData parent);
        
        // getLinkInformation *PresentationLinkData
        [return: MarshalAs(UnmanagedType.Interface)]
        new IEnumerator getLinkInformation(RelationLinkData child);
        
        // getResolvedLinkInformation *PresentationLinkData
        new LinkInformation getResolvedLinkInformation(RelationLinkData child);
        
        // addLinkInformation *PresentationLinkData
        new bool addLinkInformation(RelationLinkData child, LinkInformation linkInfo);
        
        // removeLinkInformation *PresentationLinkData
        new bool removeLinkInformation(RelationLinkData child, LinkInformation linkInfo);
        
        // getRelationLinkDataByElement *PresentationLinkData
        new RelationLinkData getRelationLinkDataByElement(XBRLElement elem);
        
        // getResolvedRelationLinkDataByElement *PresentationLinkData
        new RelationLinkData getResolvedRelationLinkDataByElement(XBRLElement elem);
    }
}
