namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    /// <summary>
    /// Read-only view; valid indexes run from zero to size() minus one.
    /// </summary>
    [Guid("E838A2F3-065F-4b1f-9EA5-7226D438207C")]
    public interface LinkList
    {
        Link get(int index);
        int size();
        bool contains(Link ld);
        /// <summary>The element at the index, as get gives it.</summary>
        Link get_Renamed(int index) => get(index);
        Link this[int index] { get { return get(index); } }
    }
}
