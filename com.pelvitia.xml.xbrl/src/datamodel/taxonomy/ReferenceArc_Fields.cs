/*
 * Holds the arc-role URIs for reference arcs as two reversible pairs. One pair runs between an
 * element and a reference in either direction. The other pair runs between an element and an
 * actual in either direction.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("F6D39EC5-3CFB-3025-B0D2-833317D62E75")]
    public struct ReferenceArc_Fields
    {
        public const string ARC_ROLE_ELEMENT_REFERENCE = "http://www.xbrl.org/linkprops/arc/element-reference";
        public const string ARC_ROLE_REFERENCE_ELEMENT = "http://www.xbrl.org/linkprops/arc/reference-element";
        public const string ARC_ROLE_ELEMENT_ACTUAL = "http://www.xbrl.org/linkprops/arc/element-actual";
        public const string ARC_ROLE_ACTUAL_ELEMENT = "http://www.xbrl.org/linkprops/arc/actual-element";
    }
}
