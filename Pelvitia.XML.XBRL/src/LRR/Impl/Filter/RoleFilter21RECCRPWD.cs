/*
 * Accepts a registered role only when its XBRL version is exactly "2.1" and its status is one of
 * LRR_STATUS_REC, LRR_STATUS_CR or LRR_STATUS_PWD. Every other status is rejected.
 */
using System;

namespace Pelvitia.XML.XBRL.LRR.Impl.Filter {
    public class RoleFilter21RECCRPWD : RegisteredRoleFilter {
        virtual public bool accept(RegisteredRole regRole) {
            if (("2.1".Equals(regRole.VersionOfXBRL)) &&
                ((RegisteredData_Fields.LRR_STATUS_REC == regRole.Status) ||
                 (RegisteredData_Fields.LRR_STATUS_CR == regRole.Status) ||
                 (RegisteredData_Fields.LRR_STATUS_PWD == regRole.Status))) {
                return true;
            } else {
                return false;
            }
        }
    }
}
