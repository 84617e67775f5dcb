/*
 * A read-only list of Documentation. Implementers supply get, size and contains; get_Renamed and
 * the indexer are built on get.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("89B25D41-4AEC-4b44-A267-10D0FBE19740")]
    public interface DocumentationList
    {
        Documentation get(int index);
        int size();
        bool contains(Documentation ld);
        /// <summary>The element at the index, as get gives it.</summary>
        Documentation get_Renamed(int index) => get(index);
        /// <summary>
        /// This is a default interface member, so it is reachable only through a DocumentationList
        /// reference. It acts exactly as get does for any index passed.
        /// </summary>
        Documentation this[int index] { get { return get(index); } }
    }
}
