/*
 * Abstract base for all period variants; each subclass only has to say which XBRLPeriodType it is.
 */
namespace com.pelvitia.xml.xbrl.datamodel.impl.instance {

    using com.pelvitia.xml.xbrl.datamodel.instance;
    using com.pelvitia.xml.xbrl.processor.validator;

    using System;

    [Serializable] public abstract class PeriodImpl : Period {

        public abstract XBRLPeriodType PeriodType {
            get;
        }

    }

}
