/*
 * Presentation-link arc: a RelationArc that also carries Order. It redeclares each XBRLArc member
 * with new so that they are declared directly here.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("7F1C26D8-3EDF-3078-B6AA-F92EE32A0F7A")]
    public interface PresentationArc : RelationArc, com.pelvitia.xml.xbrl.datamodel.common.XBRLArc
    {
        /// <summary>
        /// Order is a double, so it admits fractional positions: 1.5 sorts between 1 and 2 without
        /// renumbering either neighbour.
        /// </summary>
        double Order
        {
            get;
            set;
        }
        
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
