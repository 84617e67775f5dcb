/*
 * Base arc for the tree-forming link kinds, namely calculation, definition and presentation. It
 * redeclares each XBRLArc member with new. OwnerXLinkDecl and ArcType remain read-only.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("65F24DDB-9E34-3882-8E35-FEBC3C48322F")]
    public interface RelationArc : com.pelvitia.xml.xbrl.datamodel.common.XBRLArc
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
