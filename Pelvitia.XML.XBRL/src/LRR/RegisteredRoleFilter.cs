/*
 * A predicate over RegisteredRole, shaped like RegisteredArcroleFilter: accept gives one bool per
 * role.
 */
namespace Pelvitia.XML.XBRL.LRR
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("2B025D9B-B85B-4109-9B30-27BE131F1A4E")]
    public interface RegisteredRoleFilter
    {
        bool accept(RegisteredRole regRole);
    }
}
