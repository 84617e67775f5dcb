/*
 * One relationship: source and destination locators, the Arc between them, and the link, document,
 * XLinkDecl and LinkModel that own it.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("B005603D-7A94-484d-ACB0-2F2F742B5AAF")]
    public interface LinkInformation
    {
        /// <summary>
        /// Compares this entry with another LinkInformation;
        /// LinkInformationList.getEquivalentLinkInformationList takes the same kind of argument and
        /// returns a list.
        /// </summary>
        bool isEquivalent(LinkInformation linkInfo);
        /// <summary>
        /// Takes an XLinkDecl as its only input and returns a LinkInformation, the same pattern as
        /// Arc.clone and Locator.clone.
        /// </summary>
        LinkInformation clone(XLinkDecl xlDecl);
        Locator SrcLocator { get; }
        Locator DestLocator { get; }
        Arc Arc { get; }
        Link OwnerLink { get; }
        XBRLDocument OwnerDocument { get; }
        XLinkDecl OwnerXLinkDecl { get; }
        LinkType LinkType { get; }
        LinkModel OwnerLinkModel { get; }
    }
}
