/*
 * Period variant for an unbounded period: it stores nothing and only reports PERIOD_TYPE_FOREVER
 * for createPeriod and callers.
 */
namespace com.pelvitia.xml.xbrl.datamodel.impl.instance {

    using com.pelvitia.xml.xbrl.datamodel.instance;
    using com.pelvitia.xml.xbrl.processor.validator;

    using System;

    [Serializable] public sealed class ForeverImpl : PeriodImpl, Forever {

        public override XBRLPeriodType PeriodType {
            get {
                return XBRLPeriodType.PERIOD_TYPE_FOREVER;
            }
        }

        public ForeverImpl() : base() {
        }

    }

}
