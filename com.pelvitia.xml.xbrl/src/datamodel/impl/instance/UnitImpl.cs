/*
 * Abstract base for the unit variants; subclasses only supply their XBRLUnitType.
 */
namespace com.pelvitia.xml.xbrl.datamodel.impl.instance {

    using com.pelvitia.xml.xbrl.datamodel.instance;
    using com.pelvitia.xml.xbrl.processor.validator;

    using System;

    [Serializable] public abstract class UnitImpl : Unit {

        public abstract XBRLUnitType UnitType {
            get;
        }

    }

}
