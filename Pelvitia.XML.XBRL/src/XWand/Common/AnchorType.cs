/*
 * Lists the anchor kinds. UNSPECIFIED is 0, so default(AnchorType) and an unassigned field both
 * read as UNSPECIFIED.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("355364FF-F904-4a01-90FE-BBE9033D34D3")]
    public enum AnchorType
    {
        ANCHOR_TYPE_ELEMENT_DECL = 0x1,
        ANCHOR_TYPE_UNSPECIFIED = 0x0,
        ANCHOR_TYPE_USER_ELEMENT = 0x2,
    }
}
