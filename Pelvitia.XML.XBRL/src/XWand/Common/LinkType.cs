namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    /// <summary>
    /// Values are fixed numbers for COM and line up with ResourceEnumType for the label, reference
    /// and footnote types, 4 to 6.
    /// </summary>
    [Guid("AF2D6F04-7BF9-4396-A7A9-693347AA3574")]
    public enum LinkType
    {
        LINK_TYPE_CALCULATION = 0x2,
        LINK_TYPE_DEFINITION = 0x3,
        LINK_TYPE_FOOTNOTE = 0x6,
        LINK_TYPE_LABEL = 0x4,
        LINK_TYPE_PRESENTATION = 0x1,
        LINK_TYPE_REFERENCE = 0x5,
        /// <summary>
        /// Zero is the unspecified value, so an uninitialised field reads as unspecified.
        /// </summary>
        LINK_TYPE_UNSPECIFIED = 0x0,
        /// <summary>
        /// The last type a linkbase can be referred to as (the documents keep their linkbases in
        /// lists by type, unspecified through reference); loops over those lists stop here.
        /// </summary>
        LINK_TYPE_MAX = LINK_TYPE_REFERENCE,
        LINK_TYPE_SCHEMA = LINK_TYPE_MAX,
        LINK_TYPE_GENERIC = LINK_TYPE_MAX,
        LINK_TYPE_USER_DEFINED = LINK_TYPE_MAX,
        LABEL = LINK_TYPE_LABEL,
        /// <summary>No processor has this type, so the element name checks always run.</summary>
        UNALLOWED = -1,
        /// <summary>A link that is none of the standard types.</summary>
        LINK_TYPE_UNKNOWN = 0x7,
    }
}
