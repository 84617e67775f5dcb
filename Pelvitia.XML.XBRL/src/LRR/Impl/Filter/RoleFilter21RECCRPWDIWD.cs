/*
 * Accepts a registered role when its XBRL version is exactly "2.1" and its status is anything
 * except LRR_STATUS_NIE, including statuses not named in this check.
 */
using System;

namespace Pelvitia.XML.XBRL.LRR.Impl.Filter {
    public class RoleFilter21RECCRPWDIWD : RegisteredRoleFilter {
        virtual public bool accept(RegisteredRole regRole) {
            if (("2.1".Equals(regRole.VersionOfXBRL)) &&
                (RegisteredData_Fields.LRR_STATUS_NIE != regRole.Status)) {
                return true;
            } else {
                return false;
            }
        }
    }
}
