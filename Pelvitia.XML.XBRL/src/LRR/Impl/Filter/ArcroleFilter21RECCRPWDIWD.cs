/*
 * Accepts a registered arcrole when its XBRL version is exactly "2.1" and its status is anything
 * except LRR_STATUS_NIE, including statuses not named in this check.
 */
using System;

namespace Pelvitia.XML.XBRL.LRR.Impl.Filter {
    public class ArcroleFilter21RECCRPWDIWD : RegisteredArcroleFilter {
        virtual public bool accept(RegisteredArcrole regArcrole) {
            if (("2.1".Equals(regArcrole.VersionOfXBRL)) &&
                (RegisteredData_Fields.LRR_STATUS_NIE != regArcrole.Status)) {
                return true;
            } else {
                return false;
            }
        }
    }
}
