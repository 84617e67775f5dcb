/*
 * Definition-link arc: a RelationArc with no fields of its own. It redeclares each XBRLArc member
 * with new so that ArcRole, Title, Use and Priority can be read and set here, while OwnerXLinkDecl
 * and ArcType are only read.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Runtime.InteropServices; 
    
    [Guid("F214296E-FA5C-331A-A263-D9EAABE83EA6")]
    public interface DefinitionArc : RelationArc, com.pelvitia.xml.xbrl.datamodel.common.XBRLArc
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
