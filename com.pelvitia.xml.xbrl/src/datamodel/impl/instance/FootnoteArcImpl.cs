/*
 * Footnote arc that limits its arcrole to a fixed pair of values and always reports
 * ARC_TYPE_FOOTNOTE, relying on the base XBRLArcImpl for storage.
 */
namespace com.pelvitia.xml.xbrl.datamodel.impl.instance {

    using com.pelvitia.xml.xbrl.datamodel.common;
    using com.pelvitia.xml.xbrl.datamodel.impl.common;
    using com.pelvitia.xml.xbrl.datamodel.instance;

    using System;
    using System.Collections;

    [Serializable] public sealed class FootnoteArcImpl : XBRLArcImpl, FootnoteArc {

        /// <summary>
        /// Used as a set: each key maps to itself and only ContainsKey is consulted; filled once by
        /// the static constructor.
        /// </summary>
        private static Hashtable arcroleSet;
        static FootnoteArcImpl() {
            arcroleSet = new Hashtable();
            arcroleSet["http://www.xbrl.org/linkprops/arc/fact-footnote"] = "http://www.xbrl.org/linkprops/arc/fact-footnote";
            arcroleSet["http://www.xbrl.org/linkprops/arc/footnote-fact"] = "http://www.xbrl.org/linkprops/arc/footnote-fact";
        }

        public override String ArcRole {
            get {
                return base.ArcRole;
            }
            set {
                // Null passes through to the base to clear the arcrole; any other string not in
                // the set throws before the base value changes, with the offending value and this
                // arc as arguments.
                if (value != null && ! arcroleSet.ContainsKey(value)) {
                    String[] strs0 = {value};
                    Object[] objs0 = new Object[] {this, value};
                    throw new XBRLDataException(XBRLDataException.IN_ARG_IS_INVALID_VALUE, strs0, objs0);
                }
                base.ArcRole = value;
            }
        }

        public override XBRLArcType ArcType {
            get {
                return XBRLArcType.ARC_TYPE_FOOTNOTE;
            }
        }

        public FootnoteArcImpl(XBRLXLinkDecl xlDeclInfo) : base(xlDeclInfo) {
        }

    }

}
