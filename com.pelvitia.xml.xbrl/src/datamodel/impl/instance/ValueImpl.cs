/*
 * Base for fact values that stores the specified text and runs a list of pluggable validators on
 * every assignment to it.
 */
namespace com.pelvitia.xml.xbrl.datamodel.impl.instance {

    using com.pelvitia.xml.xbrl.datamodel.instance;
    using com.pelvitia.xml.xbrl.processor.validator;

    using System;
    using System.Collections;

    [Serializable] public abstract class ValueImpl : Value {

        private String specified;
        private ArrayList validators;

        public abstract XBRLValueType ValueType {
            get;
        }

        public virtual String Specified {
            get {
                return specified;
            }
            set {
                // Validators run in the order added; the field is written only after all return,
                // so a throwing validator leaves the old text.
                for (int i = 0; i < validators.Count; i++) {
                    ValueValidator validator = (ValueValidator)validators[i];
                    validator.validateValue(value);
                }
                specified = value;
            }
        }

        public ValueImpl() : base (){
            validators = new ArrayList();
            specified = null;
        }

        public virtual void addValidator(ValueValidator validator) {
            // Adding the same validator twice is ignored, so each runs once per assignment;
            // validators added later are not applied to text already set.
            if (! validators.Contains(validator)) {
                validators.Add(validator);
            }
        }

        public virtual void removeValidator(ValueValidator validator) {
            validators.Remove(validator);
        }

    }

}
