/*
 * A read-only list of Locator, with get, size and contains only.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("A0D108DB-44BF-49cd-B7FD-3CF4B4E4465D")]
    public interface LocatorList
    {
        Locator get(int index);
        int size();
        bool contains(Locator ld);
    }
}
