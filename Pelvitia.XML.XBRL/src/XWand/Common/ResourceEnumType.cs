/*
 * Lists resource kinds whose numbers match LinkType: LABEL 4, REFERENCE 5 and FOOTNOTE 6 in both,
 * so (LinkType)RESOURCE_TYPE_LABEL equals LINK_TYPE_LABEL.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("982E6B4F-3318-48e4-9123-C91536D93AF5")]
    public enum ResourceEnumType
    {
        RESOURCE_TYPE_FOOTNOTE = 0x6,
        RESOURCE_TYPE_LABEL = 0x4,
        RESOURCE_TYPE_REFERENCE = 0x5,
        /// <summary>
        /// No member has the values 1 to 3. Casting LINK_TYPE_PRESENTATION (1) to this type gives
        /// an unnamed value that Enum.IsDefined rejects.
        /// </summary>
        RESOURCE_TYPE_UNSPECIFIED = 0x0,
    }
}
