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
    }
}
