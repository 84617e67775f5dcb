/*
 * Has the same shape as RegisteredArcroleList, for roles: lookup by index, lookup by URI that
 * returns a sub-list, size, and two contains overloads.
 */
namespace Pelvitia.XML.XBRL.LRR
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("6F38FC8A-6A94-412e-B776-95C55152ED10")]
    public interface RegisteredRoleList
    {
        RegisteredRoleList get(string roleURI);
        int size();
        RegisteredRole get(int index);
        bool contains(string role);
        bool contains(RegisteredRole rr);
    }
}
