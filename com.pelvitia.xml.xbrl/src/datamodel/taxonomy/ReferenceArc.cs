/*
 * Reference-link arc: it extends XBRLArc directly, not RelationArc, and redeclares each arc member
 * with new. ReferenceArc_Fields lists the roles it can take.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("1D40BA12-8829-34AD-B0A1-B3E23D91C6AD")]
    public interface ReferenceArc : com.pelvitia.xml.xbrl.datamodel.common.XBRLArc
    {
        new string ArcRole
        {
            get; 
            set;
        }
        
        // Title *Arc
        new string Title
        {
            get;
            set;
        }
        
        // Use *Arc
        new string Use
        {
            get;
            set;
        }
        
        // Priority *Arc
        new int Priority
        {
            get;
            set;
        }
        
        // OwnerXLinkDecl *Arc
        new com.pelvitia.xml.xbrl.datamodel.common.XBRLXLinkDecl OwnerXLinkDecl
        {
            get;
        }
        
        // ArcType *Arc
        new com.pelvitia.xml.xbrl.datamodel.common.XBRLArcType ArcType
        {
            get;
        }
    }
}
