/*
 * Label-link arc: it extends XBRLArc directly, not RelationArc, so it is not part of the
 * relation-arc family. It redeclares each arc member with new. LabelArc_Fields holds the two
 * direction roles it can take.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("51843BB4-AEDA-3DAE-83D3-F8D9480601BD")]
    public interface LabelArc : com.pelvitia.xml.xbrl.datamodel.common.XBRLArc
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
