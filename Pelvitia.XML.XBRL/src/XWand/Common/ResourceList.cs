namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    /// <summary>
    /// Read-only view; valid indexes run from zero to size() minus one.
    /// </summary>
    [Guid("51C6329E-33BB-4c04-BC47-31519CDD5092")]
    public interface ResourceList
    {
        Resource get(int index);
        int size();
        bool contains(Resource ld);
        /// <summary>The element at the index, as get gives it.</summary>
        Resource get_Renamed(int index) => get(index);
        Resource this[int index] { get { return get(index); } }
    }
}
