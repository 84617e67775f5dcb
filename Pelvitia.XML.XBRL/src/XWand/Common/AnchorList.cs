namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    /// <summary>
    /// Read-only view: it has no add or remove, so changes go through the owning link.
    /// </summary>
    [Guid("6044DBB1-88FB-4c8c-963B-90A8A8F4F2CE")]
    public interface AnchorList
    {
        Anchor get(int index);
        /// <summary>
        /// Valid indexes for get run from zero to size() minus one.
        /// </summary>
        int size();
        bool contains(Anchor ld);
        /// <summary>The element at the index, as get gives it.</summary>
        Anchor get_Renamed(int index) => get(index);
        Anchor this[int index] { get { return get(index); } }
    }
}
