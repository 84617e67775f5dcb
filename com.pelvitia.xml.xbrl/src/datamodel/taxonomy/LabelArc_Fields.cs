/*
 * Holds the arc-role URIs for the two directions of a label arc, element to label and label to
 * element.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("0E596690-467C-39FF-8EB1-8DFDA08CB7BF")]
    public struct LabelArc_Fields
    {
        public const string ARC_ROLE_ELEMENT_LABEL = "http://www.xbrl.org/linkprops/arc/element-label";
        public const string ARC_ROLE_LABEL_ELEMENT = "http://www.xbrl.org/linkprops/arc/label-element";
    }
}
