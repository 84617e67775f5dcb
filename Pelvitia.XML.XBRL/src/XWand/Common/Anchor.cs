/*
 * The smallest anchor contract, exposing only its AnchorType; ResourceAnchor builds on it.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("866F89B0-671F-4917-AEAD-B7E968B8956B")]
    public interface Anchor
    {
        AnchorType AnchorType { get; }
    }
}
