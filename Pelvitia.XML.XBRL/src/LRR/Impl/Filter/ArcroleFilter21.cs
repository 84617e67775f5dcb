/*
 * Accepts a registered arcrole only when its XBRL version string is exactly "2.1".
 */
using System;

namespace Pelvitia.XML.XBRL.LRR.Impl.Filter {
    public class ArcroleFilter21 : RegisteredArcroleFilter {
        virtual public bool accept(RegisteredArcrole regArcrole) {
            return "2.1".Equals(regArcrole.VersionOfXBRL);
        }
    }
}
