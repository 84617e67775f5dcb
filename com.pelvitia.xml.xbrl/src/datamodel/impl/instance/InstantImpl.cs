/*
 * Period for a single point in time, holding one date string validated before storage and
 * reporting PERIOD_TYPE_INSTANT.
 */
namespace com.pelvitia.xml.xbrl.datamodel.impl.instance {

    using com.pelvitia.xml.xbrl.datamodel.instance;
    using com.pelvitia.xml.xbrl.processor.validator;

    using System;

    [Serializable] public sealed class InstantImpl : PeriodImpl, Instant {

        private String date;

        public String Date {
            get {
                return date;
            }
            set {
                // Same validator code as DEPeriodImpl.EndDate; if validation throws, the previous
                // date is kept.
                XMLSchemaValidator.validateTypeDefinition(100, value);
                date = value;
            }
        }

        public override XBRLPeriodType PeriodType {
            get {
                return XBRLPeriodType.PERIOD_TYPE_INSTANT;
            }
        }

        public InstantImpl() : base() {
            date = null;
        }

    }

}
