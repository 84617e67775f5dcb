namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    /// <summary>
    /// Read-only view; valid indexes run from zero to size() minus one.
    /// </summary>
    [Guid("399F1201-44C9-4003-9A5E-E639E0B04683")]
    public interface TitleList
    {
        Title get(int index);
        int size();
        bool contains(Title ld);
        /// <summary>The element at the index, as get gives it.</summary>
        Title get_Renamed(int index) => get(index);
        Title this[int index] { get { return get(index); } }
    }
}
