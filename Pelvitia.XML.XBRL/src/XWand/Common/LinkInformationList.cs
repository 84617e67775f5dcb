/*
 * A read-only list of LinkInformation, with one extra query that gathers the entries equivalent to
 * a given one.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("482136F0-1699-4980-A1B6-4AB7896C4A57")]
    public interface LinkInformationList
    {
        LinkInformation get(int index);
        int size();
        /// <summary>
        /// Returns a list rather than a bool, so the result can hold several entries or none.
        /// </summary>
        LinkInformationList getEquivalentLinkInformationList(LinkInformation linkInfo);
        bool contains(LinkInformation ld);
        /// <summary>The element at the index, as get gives it.</summary>
        LinkInformation get_Renamed(int index) => get(index);
        /// <summary>
        /// A default member that forwards to get; implementers do not write it.
        /// </summary>
        LinkInformation this[int index] { get { return get(index); } }
    }
}
