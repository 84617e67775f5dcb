/*
 * Calculation-link arc: a RelationArc that also carries a Weight. The XBRLArc members are
 * redeclared with new so they appear directly on this interface with their own getters and
 * setters. OwnerXLinkDecl and ArcType stay read-only.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Runtime.InteropServices;
    using com.pelvitia.xml.xbrl.math;
    
    [Guid("D8CF6A3D-56B5-3408-A9CB-CBD9A5B6EB8D")]
    public interface CalculationArc : RelationArc, com.pelvitia.xml.xbrl.datamodel.common.XBRLArc
    {
        /// <summary>
        /// In a calculation arc the weight is the factor applied to the child's value. BigDecimal
        /// holds it instead of double.
        /// </summary>
        BigDecimal Weight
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
