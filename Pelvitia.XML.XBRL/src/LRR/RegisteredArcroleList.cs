/*
 * Gives read-only access to RegisteredArcrole values, looked up by position or by arcrole URI,
 * with two membership checks.
 */
namespace Pelvitia.XML.XBRL.LRR
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("CD6B198A-18C2-40be-B660-7DEAA77DA605")]
    public interface RegisteredArcroleList
    {
        RegisteredArcrole get(int index);
        /// <summary>
        /// Looking up by URI yields another list rather than one arcrole, so a caller checks size()
        /// before calling get(0).
        /// </summary>
        RegisteredArcroleList get(string arcroleURI);
        bool contains(RegisteredArcrole ra);
        int size();
        bool contains(string arcrole);
    }
}
