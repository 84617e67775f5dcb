/*
 * Holds the arc-role URIs for relation arcs as three reversible pairs. One pair is parent and
 * child, one is element and dimension, and one is stock and flow. Each constant is the reverse
 * direction of its pair partner.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("580C1891-5977-3A3D-867B-84F8AB0C7683")]
    public struct RelationArc_Fields
    {
        public const string ARC_ROLE_PARENT_CHILD = "http://www.xbrl.org/linkprops/arc/parent-child";
        public const string ARC_ROLE_CHILD_PARENT = "http://www.xbrl.org/linkprops/arc/child-parent";
        public const string ARC_ROLE_ELEMENT_DIMENSION = "http://www.xbrl.org/linkprops/arc/element-dimension";
        public const string ARC_ROLE_DIMENSION_ELEMENT = "http://www.xbrl.org/linkprops/arc/dimension-element";
        public const string ARC_ROLE_STOCK_FLOW = "http://www.xbrl.org/linkprops/arc/stock-flow";
        public const string ARC_ROLE_FLOW_STOCK = "http://www.xbrl.org/linkprops/arc/flow-stock";
    }
}
