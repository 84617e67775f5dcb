/*
 * Accepts a registered role only when its XBRL version is exactly "2.1" and its status is
 * LRR_STATUS_REC or LRR_STATUS_CR. Every other status is rejected.
 */
using System;

namespace Pelvitia.XML.XBRL.LRR.Impl.Filter {
    public class RoleFilter21RECCR : RegisteredRoleFilter {
        virtual public bool accept(RegisteredRole regRole) {
            if (("2.1".Equals(regRole.VersionOfXBRL)) &&
                ((RegisteredData_Fields.LRR_STATUS_REC == regRole.Status) ||
                 (RegisteredData_Fields.LRR_STATUS_CR == regRole.Status))) {
                return true;
            } else {
                return false;
            }
        }
    }
}
