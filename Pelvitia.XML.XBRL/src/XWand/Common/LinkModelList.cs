/*
 * A read-only list of LinkModel, with only get, size and contains; it has no indexer or default
 * members.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("96A3A5C8-8158-4906-8D17-11C1AD0FBDC0")]
    public interface LinkModelList
    {
        LinkModel get(int index);
        int size();
        bool contains(LinkModel ld);
    }
}
