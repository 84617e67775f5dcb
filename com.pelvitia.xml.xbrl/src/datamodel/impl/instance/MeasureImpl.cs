/*
 * Unit variant holding one measure string, validated before it is stored, and reporting
 * UNIT_TYPE_MEASURE.
 */
namespace com.pelvitia.xml.xbrl.datamodel.impl.instance {

    using com.pelvitia.xml.xbrl.datamodel.instance;
    using com.pelvitia.xml.xbrl.processor.validator;

    using System;

    [Serializable] public sealed class MeasureImpl : UnitImpl, Measure {

        private String value;

        public String Value {
            get {
                return value;
            }
            set {
                XMLSchemaValidator.validateTypeDefinition(30, value);
                // Inside the setter, value is the implicit parameter and hides the field, so the
                // field has to be written through this.
                this.value = value;
            }
        }

        public override XBRLUnitType UnitType {
            get {
                return XBRLUnitType.UNIT_TYPE_MEASURE;
            }
        }

        public MeasureImpl() : base() {
            value = null;
        }

    }

}
