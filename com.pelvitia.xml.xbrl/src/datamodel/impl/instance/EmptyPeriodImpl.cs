/*
 * Period variant with no data of its own; its only behaviour is reporting PERIOD_TYPE_EMPTY, which
 * createPeriod uses to pick this class.
 */
namespace com.pelvitia.xml.xbrl.datamodel.impl.instance {

    using com.pelvitia.xml.xbrl.datamodel.instance;
    using com.pelvitia.xml.xbrl.processor.validator;

    using System;

    [Serializable] public sealed class EmptyPeriodImpl : PeriodImpl, EmptyPeriod {

        public override XBRLPeriodType PeriodType {
            get {
                return XBRLPeriodType.PERIOD_TYPE_EMPTY;
            }
        }

        public EmptyPeriodImpl() : base() {
        }

    }

}
