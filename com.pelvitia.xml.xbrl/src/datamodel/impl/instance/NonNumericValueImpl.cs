/*
 * Non-numeric value that adds an optional language to ValueImpl's validated Specified text and
 * reports VALUE_TYPE_NON_NUMERIC.
 */
namespace com.pelvitia.xml.xbrl.datamodel.impl.instance {
    using com.pelvitia.xml.xbrl.datamodel.instance;
    using com.pelvitia.xml.xbrl.processor.validator;

    using System;

    [Serializable] public sealed class NonNumericValueImpl : ValueImpl, NonNumericValue {

        private String lang;

        public String Language {
            set {
                // Same validator call as FootnoteImpl.Language; the field changes only after it
                // returns.
                XMLSchemaValidator.validateTypeDefinition(21, value, false);
                lang = value;
            }
            get {
                return lang;
            }
        }

        public override XBRLValueType ValueType {
            get {
                return XBRLValueType.VALUE_TYPE_NON_NUMERIC;
            }
        }

        public NonNumericValueImpl() :base() {
            lang = null;
        }

    }

}
