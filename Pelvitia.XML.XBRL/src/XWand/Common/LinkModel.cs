/*
 * Pairs a Link with one LinkInformation and related lists. overrideLink and prohibitLink each take
 * an XLinkDecl and return a LinkModel.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("868A3CE6-5A99-4408-8D29-D4A8402C4CDA")]
    public interface LinkModel
    {
        LinkModel overrideLink(XLinkDecl xlDecl);
        LinkModel prohibitLink(XLinkDecl xlDecl);
        Link Link { get; }
        LinkInformation LinkInformation { get; }
        /// <summary>
        /// This property returns a whole list, while LinkInformation and
        /// HighestPriorityLinkInformation each return a single entry.
        /// </summary>
        LinkInformationList EquivalentAndSelfLinkInformationList { get; }
        LinkInformation HighestPriorityLinkInformation { get; }
    }
}
