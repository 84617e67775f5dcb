/*
 * Accepts a registered arcrole only when its XBRL version is exactly "2.1" and its status is
 * LRR_STATUS_REC or LRR_STATUS_CR. Every other status is rejected.
 */
using System;

namespace Pelvitia.XML.XBRL.LRR.Impl.Filter {
    public class ArcroleFilter21RECCR : RegisteredArcroleFilter {
        virtual public bool accept(RegisteredArcrole regArcrole) {
            if (("2.1".Equals(regArcrole.VersionOfXBRL)) &&
                ((RegisteredData_Fields.LRR_STATUS_REC == regArcrole.Status) ||
                 (RegisteredData_Fields.LRR_STATUS_CR == regArcrole.Status))) {
                return true;
            } else {
                return false;
            }
        }
    }
}
