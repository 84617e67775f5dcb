/*
 * Link data for a single end: one Locator, its Anchor, the owner document and XLinkDecl, and the
 * LinkType. Unlike LinkInformation, it has no Arc and no second locator.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("100CFA1A-B673-4d78-B3C3-36125519CD34")]
    public interface IsolatedLinkInformation
    {
        Locator Locator { get; }
        XBRLDocument OwnerDocument { get; }
        XLinkDecl OwnerXLinkDecl { get; }
        Anchor Anchor { get; }
        LinkType LinkType { get; }
    }
}
