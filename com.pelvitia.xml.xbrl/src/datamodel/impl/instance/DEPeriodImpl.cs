/*
 * Period made of a duration and an end date, each string checked by the schema validator before it
 * is stored; PeriodType reports it as PERIOD_TYPE_DURATION_END.
 */
namespace com.pelvitia.xml.xbrl.datamodel.impl.instance {

    using com.pelvitia.xml.xbrl.datamodel.instance;
    using com.pelvitia.xml.xbrl.processor.validator;

    using System;

    [Serializable] public sealed class DEPeriodImpl : PeriodImpl, DEPeriod {

        private String duration;
        private String endDate;

        public String Duration {
            get {
                return duration;
            }
            set {
                // Validation runs before assignment, so if it throws the previous duration is
                // kept.
                XMLSchemaValidator.validateTypeDefinition(31, value);
                duration = value;
            }
        }

        public String EndDate {
            get {
                return endDate;
            }
            set {
                // Uses the same validator code as InstantImpl.Date.
                XMLSchemaValidator.validateTypeDefinition(100, value);
                endDate = value;
            }
        }

        public override XBRLPeriodType PeriodType {
            get {
                return XBRLPeriodType.PERIOD_TYPE_DURATION_END;
            }
        }

        public DEPeriodImpl() : base() {
            duration = null;
            endDate = null;
        }

    }

}
