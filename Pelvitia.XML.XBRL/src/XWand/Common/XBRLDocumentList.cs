/*
 * A read-only list of XBRLDocument, as getLinkbases returns it. The index-based accessors all
 * reduce to get.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("C5404D1C-4383-4a29-8BDF-B0002BEF7D45")]
    public interface XBRLDocumentList
    {
        XBRLDocument get(int index);
        int size();
        bool contains(XBRLDocument ld);
        /// <summary>The element at the index, as get gives it.</summary>
        XBRLDocument get_Renamed(int index) => get(index);
        /// <summary>
        /// A default interface member, so an implementing class does not expose it unless the
        /// object is held as XBRLDocumentList.
        /// </summary>
        XBRLDocument this[int index] { get { return get(index); } }
    }
}
