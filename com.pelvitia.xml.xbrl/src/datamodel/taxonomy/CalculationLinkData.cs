/*
 * Relation tree for calculation links, which adds calculate entry points to the shared
 * RelationLinkData shape of children, parents and per-child LinkInformation. The calculate family
 * has eight overloads. There are four plain forms: no arguments, a RoundingMode, and
 * by-default-round and by-specified-round variants. Each plain form has a twin that takes a bool
 * force. Every inherited tree member is redeclared with new, so callers holding a
 * CalculationLinkData reach these declarations directly.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Runtime.InteropServices;
    using com.pelvitia.xml.xbrl.datamodel.common;
    using com.pelvitia.xml.xbrl.datamodel.core;
    using com.pelvitia.xml.xbrl.math;
    using System.Collections;
    
    [Guid("E1E195C0-031B-3585-97F7-C3E65AB049B2")]
    public interface CalculationLinkData : RelationLinkData, LinkData
    {
        /// <summary>
        /// This form takes no rounding argument. calculateByDefaultRound is its by-name
        /// counterpart.
        /// </summary>
        void calculate();
        
        /// <summary>
        /// Same as the no-argument form except that the caller supplies the RoundingMode.
        /// calculateBySpecifiedRound mirrors it by name.
        /// </summary>
        void calculate(RoundingMode roundingMode);
        
        void calculateByDefaultRound();
        
        void calculateBySpecifiedRound(RoundingMode roundingMode);
        
        /// <summary>
        /// This new declaration hides both RelationLinkData.OwnerDocument and
        /// LinkData.OwnerDocument. Code using the base types binds to their own declarations.
        /// </summary>
        new XBRLDocument OwnerDocument
        {
            get;
        }
        
        // LinkDataType *CalculationLinkData
        new XBRLLinkDataType LinkDataType
        {
            get;
        }
        
        // createLinkInformation *CalculationLinkData
        new LinkInformation createLinkInformation(XBRLArc arc, XBRLArc cArc, XBRLLocator srcLoc, XBRLLocator destLoc);
        
        // Element *CalculationLinkData
        new XBRLElement Element
        {
            // Element is the taxonomy element that this node of the tree stands for. It is
            // settable, so a node can be rebound.
            get;
            set;
        }
        
        // ChildCount *CalculationLinkData
        new int ChildCount
        {
            get;
        }
        
        // ResolvedChildren *CalculationLinkData
        new IEnumerator ResolvedChildren
        {
            // MarshalAs(UnmanagedType.Interface) hands the enumerator to COM callers as an
            // interface pointer. The same attribute marks every enumerator getter here.
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        // ParentCount *CalculationLinkData
        new int ParentCount
        {
            // ParentCount pairs with getParent(int) for walking up the tree by index, just as
            // ChildCount pairs with getChild.
            get;
        }
        
        // ResolvedParents *CalculationLinkData
        new IEnumerator ResolvedParents
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        // getChild *CalculationLinkData
        new RelationLinkData getChild(int index);
        
        // addChild *CalculationLinkData
        new void addChild(RelationLinkData child);
        
        // insertChild *CalculationLinkData
        new void insertChild(RelationLinkData child, RelationLinkData childRef);
        
        // removeChild *CalculationLinkData
        new bool removeChild(RelationLinkData child);
        
        // containsChild *CalculationLinkData
        new bool containsChild(RelationLinkData child);
        
        // getParent *CalculationLinkData
        new RelationLinkData getParent(int index);
        
        // containsParent *CalculationLinkData
        new bool containsParent(RelationLinkData parent);
        
        // getLinkInformation *CalculationLinkData
        [return: MarshalAs(UnmanagedType.Interface)]
        new IEnumerator getLinkInformation(RelationLinkData child);
        
        // getResolvedLinkInformation *CalculationLinkData
        new LinkInformation getResolvedLinkInformation(RelationLinkData child);
        
        // addLinkInformation *CalculationLinkData
        new bool addLinkInformation(RelationLinkData child, LinkInformation linkInfo);
        
        // removeLinkInformation *CalculationLinkData
        new bool removeLinkInformation(RelationLinkData child, LinkInformation linkInfo);
        
        // getRelationLinkDataByElement *CalculationLinkData
        new RelationLinkData getRelationLinkDataByElement(XBRLElement elem);
        
        // getResolvedRelationLinkDataByElement *CalculationLinkData
        new RelationLinkData getResolvedRelationLinkDataByElement(XBRLElement elem);
        
        // calculateForce
        void calculate(bool force);
        
        // calculateForce
        void calculate(RoundingMode roundingMode, bool force);
        
        // calculateForceByDefaultRound
        void calculateForceByDefaultRound(bool force);
        
        // calculateForceBySpecifiedRound
        void calculateForceBySpecifiedRound(RoundingMode roundingMode, bool force);
    }
}
