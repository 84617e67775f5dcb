/*
 * Accepts a registered role only when its XBRL version string is exactly "2.1".
 */
using System;

namespace Pelvitia.XML.XBRL.LRR.Impl.Filter {
    public class RoleFilter21 : RegisteredRoleFilter {
        virtual public bool accept(RegisteredRole regRole) {
            return "2.1".Equals(regRole.VersionOfXBRL);
        }
    }
}
