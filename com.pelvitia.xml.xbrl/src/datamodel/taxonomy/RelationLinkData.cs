/*
 * Contract for one node in a relation tree. Element binds the node to a taxonomy element. Children
 * and parents are reached by index within ChildCount and ParentCount, or through the Resolved
 * enumerators. Each child link carries LinkInformation, listed by getLinkInformation, returned
 * singly by getResolvedLinkInformation, and edited through add and remove methods that return
 * bool. Nodes are found by element with getRelationLinkDataByElement or its resolved variant. The
 * calculation, definition and presentation link types all redeclare this set with new.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Runtime.InteropServices; 
    using System.Collections;
    using com.pelvitia.xml.xbrl.datamodel.common;
    using com.pelvitia.xml.xbrl.datamodel.core;
    
    [Guid("50FD39FB-9651-331D-A23A-A1708979821F")]
    public interface RelationLinkData : LinkData
    {
        XBRLElement Element
        {
            get;
            set;
        }
        
        int ChildCount
        {
            get;
        }
        
        IEnumerator ResolvedChildren
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        int ParentCount
        {
            get;
        }
    
        IEnumerator ResolvedParents
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        RelationLinkData getChild(int index);
        
        void addChild(RelationLinkData child);
        
        /// <summary>
        /// childRef names an existing child that positions the new one, unlike addChild, which
        /// takes no position.
        /// </summary>
        void insertChild(RelationLinkData child, RelationLinkData childRef);
        
        bool removeChild(RelationLinkData child);
        
        bool containsChild(RelationLinkData child);
        
        RelationLinkData getParent(int index);
        
        bool containsParent(RelationLinkData parent);

        /// <summary>
        /// The link information for a child comes back as an enumerator, so one child may have
        /// several entries. getResolvedLinkInformation returns a single one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumerator getLinkInformation(RelationLinkData child);
        
        LinkInformation getResolvedLinkInformation(RelationLinkData child);
        
        bool addLinkInformation(RelationLinkData child, LinkInformation linkInfo);
        
        bool removeLinkInformation(RelationLinkData child, LinkInformation linkInfo);
        
        RelationLinkData getRelationLinkDataByElement(XBRLElement elem);
        
        RelationLinkData getResolvedRelationLinkDataByElement(XBRLElement elem);
        
        XBRLDocument OwnerDocument
        {
            get;
        }
        
        // LinkDataType *RelationLinkData
        XBRLLinkDataType LinkDataType
        {
            get;
        }
        
        // createLinkInformation *RelationLinkData
        LinkInformation createLinkInformation(XBRLArc arc, XBRLArc cArc, XBRLLocator srcLoc, XBRLLocator destLoc);
    }
}
