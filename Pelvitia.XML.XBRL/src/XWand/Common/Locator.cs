/*
 * Describes an XLink locator: Id, Title, Role and Label strings, the XLinkDecl and document that
 * own it, and its target, offered both as an Anchor and as a Resource getter.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("4288FDAC-70DA-466e-9948-B792D5F1F2AC")]
    public interface Locator : TitleHolder
    {
        Locator clone(XLinkDecl xlDecl);
        /// <summary>
        /// addTitle, insertTitle, removeTitle and Titles repeat TitleHolder's members without new,
        /// so they hide them; hasTitles is not repeated and is reached through the base.
        /// </summary>
        void addTitle(Title title);
        void insertTitle(Title title, Title ref_Renamed);
        bool removeTitle(Title title);
        XLinkDecl OwnerXLinkDecl { get; }
        /// <summary>
        /// Id, Title, Role and Label have setters, while LocatorType and both targets are read-only
        /// here.
        /// </summary>
        string Id { get; set; }
        string Title { get; set; }
        string Role { get; set; }
        string Label { get; set; }
        LinkType LocatorType { get; }
        Anchor ReferencedAnchor { get; }
        Resource ReferencedResource { get; }
        XBRLDocument OwnerDocument { get; }
        TitleList Titles { get; }
    }
}
