/*
 * Describes an XLink arc: string attributes that can be read and set, the numeric Priority and
 * Order each paired with a read-only Specified flag, navigation to its owners, and title handling
 * inherited from TitleHolder. Each member carries its own DispId for late-bound COM calls.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("54AC40E3-53D7-4a21-A6F0-526F87A6E96E")]
    public interface Arc : TitleHolder
    {
        /// <summary>
        /// The clone takes an XLinkDecl and returns a new Arc reference; the parameter is the only
        /// input besides the arc itself.
        /// </summary>
        [DispId(0x60020019)]
        Arc clone(XLinkDecl xlDecl);
        /// <summary>
        /// addTitle, insertTitle, removeTitle and Titles repeat TitleHolder's members without new,
        /// so they hide them. One public method on a class satisfies both, but explicit
        /// implementations of each interface could act differently.
        /// </summary>
        [DispId(0x60020001)]
        void addTitle(Title title);
        [DispId(0x60020002)]
        void insertTitle(Title title, Title ref_Renamed);
        [DispId(0x60020003)]
        bool removeTitle(Title title);
        [DispId(0x60020004)]
        string Arcrole { get; set; }
        [DispId(0x60020006)]
        string Actuate { get; set; }
        [DispId(0x60020008)]
        string Show { get; set; }
        [DispId(0x6002000a)]
        string Title { get; set; }
        [DispId(0x6002000c)]
        string Use { get; set; }
        /// <summary>
        /// UseSpecified, PrioritySpecified and OrderSpecified have getters only; nothing on this
        /// interface sets or clears them directly.
        /// </summary>
        [DispId(0x6002000e)]
        bool UseSpecified { get; }
        [DispId(0x6002000f)]
        int Priority { get; set; }
        [DispId(0x60020011)]
        bool PrioritySpecified { get; }
        /// <summary>
        /// Order is a double while Priority is an int, so orders such as 1.5 can fall between
        /// whole-number positions.
        /// </summary>
        [DispId(0x60020012)]
        double Order { get; set; }
        [DispId(0x60020014)]
        bool OrderSpecified { get; }
        [DispId(0x60020015)]
        XLinkDecl OwnerXLinkDecl { get; }
        [DispId(0x60020016)]
        LinkType ArcType { get; }
        [DispId(0x60020017)]
        UserAttrList UserAttrs { get; }
        [DispId(0x60020018)]
        XBRLDocument OwnerDocument { get; }
        [DispId(0x60020000)]
        TitleList Titles { get; }
    }
}
