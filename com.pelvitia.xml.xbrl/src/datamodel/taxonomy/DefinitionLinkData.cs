/*
 * Relation tree for definition links, which adds nothing to RelationLinkData beyond redeclaring
 * its members with new. A node binds one XBRLElement and links to child and parent nodes. For each
 * child it holds LinkInformation entries, listed by getLinkInformation or returned singly by
 * getResolvedLinkInformation. The add, remove and contains methods report through bool results.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Collections; 
    using System.Runtime.InteropServices; 
    using com.pelvitia.xml.xbrl.datamodel.common;
    using com.pelvitia.xml.xbrl.datamodel.core;
    
    [Guid("B9F3562C-3BB2-3C5C-B660-662BFD00EFD2")]
    public interface DefinitionLinkData : RelationLinkData, LinkData
    {
        /// <summary>
        /// This new declaration hides the OwnerDocument getters of both base interfaces. A call
        /// through a base-typed reference binds to that base's declaration.
        /// </summary>
        new XBRLDocument OwnerDocument
        {
            get;
        }
        
        // LinkDataType *DefinitionLinkData
        new XBRLLinkDataType LinkDataType
        {
            get;
        }
        
        // createLinkInformation *DefinitionLinkData
        new LinkInformation createLinkInformation(XBRLArc arc, XBRLArc cArc, XBRLLocator srcLoc, XBRLLocator destLoc);
        
        // Element *DefinitionLinkData
        new XBRLElement Element
        {
            // Element ties this node to one taxonomy element. getRelationLinkDataByElement
            // searches by the same element type.
            get;
            set;
        }
        
        // ChildCount *DefinitionLinkData
        new int ChildCount
        {
            // ChildCount bounds index-based walks through getChild.
            get;
        }
        
        // ResolvedChildren *DefinitionLinkData
        new IEnumerator ResolvedChildren
        {
            // This enumerator is marshalled to COM as an interface pointer, as are the other
            // enumerator getters here.
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        // ParentCount *DefinitionLinkData
        new int ParentCount
        {
            // ParentCount pairs with getParent(int) for index-based walks up the tree.
            get;
        }
        
        // ResolvedParents *DefinitionLinkData
        new IEnumerator ResolvedParents
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        // getChild *DefinitionLinkData
        new RelationLinkData getChild(int index);
        
        // addChild *DefinitionLinkData
        new void addChild(RelationLinkData child);
        
        // insertChild *DefinitionLinkData
        new void insertChild(RelationLinkData child, RelationLinkData childRef);
        
        // removeChild *DefinitionLinkData
        new bool removeChild(RelationLinkData child);
        
        // containsChild *DefinitionLinkData
        new bool containsChild(RelationLinkData child);
        
        // getParent *DefinitionLinkData
        new RelationLinkData getParent(int index);
        
        // containsParent *DefinitionLinkData
        new bool containsParent(RelationLinkData parent);
        
        // getLinkInformation *DefinitionLinkData
        [return: MarshalAs(UnmanagedType.Interface)]
        new IEnumerator getLinkInformation(RelationLinkData child);
        
        // getResolvedLinkInformation *DefinitionLinkData
        new LinkInformation getResolvedLinkInformation(RelationLinkData child);
        
        // addLinkInformation *DefinitionLinkData
        new bool addLinkInformation(RelationLinkData child, LinkInformation linkInfo);
        
        // removeLinkInformation *DefinitionLinkData
        new bool removeLinkInformation(RelationLinkData child, LinkInformation linkInfo);
        
        // getRelationLinkDataByElement *DefinitionLinkData
        new RelationLinkData getRelationLinkDataByElement(XBRLElement elem);
        
        // getResolvedRelationLinkDataByElement *DefinitionLinkData
        new RelationLinkData getResolvedRelationLinkDataByElement(XBRLElement elem);
    }
}
