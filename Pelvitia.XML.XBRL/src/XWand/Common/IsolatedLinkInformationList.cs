/*
 * A read-only list of IsolatedLinkInformation. Implementers write get, size and contains; the two
 * other accessors reuse get.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("B03D8D75-7CFF-4da2-A11A-5869E7E1C0AA")]
    public interface IsolatedLinkInformationList
    {
        IsolatedLinkInformation get(int index);
        int size();
        bool contains(IsolatedLinkInformation ld);
        /// <summary>The element at the index, as get gives it.</summary>
        IsolatedLinkInformation get_Renamed(int index) => get(index);
        /// <summary>
        /// As a default interface member, the indexer is not part of an implementing class's own
        /// surface; cast to IsolatedLinkInformationList to use it.
        /// </summary>
        IsolatedLinkInformation this[int index] { get { return get(index); } }
    }
}
