/*
 * Holds an instance context's id, entity, period, unit and scenario, and creates the concrete
 * entity, period, unit and scenario objects that callers then assign through the matching setters.
 * Only the Id setter has logic: once the context is in its owning document, it refuses an id held
 * by another context and updates the document's id entries. The document is reached through the
 * InstanceInformation passed to the constructor, which must be non-null before Id is set.
 */
namespace com.pelvitia.xml.xbrl.datamodel.impl.instance {

    using com.pelvitia.xml.xbrl.datamodel.common;
    using com.pelvitia.xml.xbrl.datamodel.core;
    using com.pelvitia.xml.xbrl.datamodel.instance;
    using com.pelvitia.xml.xbrl.processor.validator;

    using System;

    [Serializable] public abstract class ContextImpl : Context {

        private String id;
        private XBRLEntity entity;
        private Period period;
        private Unit unit;
        private Scenario scenario;
        private InstanceInformation insInfo;

        public abstract XBRLContextType ContextType {
            get;
        }

        public virtual String Id {
            get {
                return id;
            }
            set {
                // Runs before any state changes, so if it throws the old id stays.
                XMLSchemaValidator.validateTypeDefinition(26, value, false);
                XBRLDocument xbrlDoc = insInfo.OwnerDocument;
                // A context not yet in the document only stores the id, with no duplicate check.
                if ( xbrlDoc.containsContext(this)) {
                    for ( int j = 0; j < xbrlDoc.ContextCount; j++ ) {
                        Context con = xbrlDoc.getContext( j );
                        // Skipping this context lets it be given its current id again; a null on
                        // either side never matches, since a null stored id is skipped and
                        // Equals(null) is false.
                        if ( con != this && con.Id != null &&  con.Id.Equals( value ) ) {
                            String[] strs0 = { value, this.insInfo.SystemId };
                            Object[] objs0 = new Object[] {this, value};
                            throw new XBRLDataException(20483, strs0, objs0);
                        }
                    }
                    // Assumes the owning document is XBRLDocumentImpl; any other type throws
                    // InvalidCastException here, before the id changes.
                    com.pelvitia.xml.xbrl.datamodel.impl.core.XBRLDocumentImpl xbrlDocImpl = (com.pelvitia.xml.xbrl.datamodel.impl.core.XBRLDocumentImpl)xbrlDoc;
                    // Removing while the old id is still stored and adding after the new one is
                    // set lets the document drop the old id entry and record the new one.
                    xbrlDocImpl.removeConId(this);
                    id = value;
                    xbrlDocImpl.addConId(this);
                } else {
                    id = value;
                }
            }
        }

        public virtual XBRLEntity Entity {
            get {
                return entity;
            }
            set {
                entity = value;
            }
        }

        public virtual Period Period {
            get {
                return period;
            }
            set {
                period = value;
            }
        }

        public virtual Unit Unit {
            get {
                return unit;
            }
            set {
                unit = value;
            }
        }

        public virtual Scenario Scenario {
            get {
                return scenario;
            }
            set {
                scenario = value;
            }
        }

        public virtual InstanceInformation OwnerInstanceInformation {
            get {
                return insInfo;
            }
        }

        public ContextImpl(InstanceInformation insInfo) : base() {
            this.insInfo = insInfo;
            id = null;
            entity = null;
            period = null;
            unit = null;
            scenario = null;
        }

        /// <summary>
        /// Returns an unattached entity; pass it to the Entity setter to use it.
        /// </summary>
        public virtual XBRLEntity createEntity() {
            return new XBRLEntityImpl();
        }

        /// <summary>
        /// Maps each period type to its class, e.g. PERIOD_TYPE_INSTANT gives an InstantImpl; the
        /// result is not stored in this context.
        /// </summary>
        public virtual Period createPeriod(XBRLPeriodType type) {
            PeriodImpl period;
            switch (type) {
            case XBRLPeriodType.PERIOD_TYPE_EMPTY:
                period = new EmptyPeriodImpl();
                break;
            case XBRLPeriodType.PERIOD_TYPE_DURATION_END:
                period = new DEPeriodImpl();
                break;
            case XBRLPeriodType.PERIOD_TYPE_FOREVER:
                period = new ForeverImpl();
                break;
            case XBRLPeriodType.PERIOD_TYPE_INSTANT:
                period = new InstantImpl();
                break;
            case XBRLPeriodType.PERIOD_TYPE_START_DURATION:
                period = new SDPeriodImpl();
                break;
            case XBRLPeriodType.PERIOD_TYPE_START_END:
                period = new SEPeriodImpl();
                break;
            // Values outside the six cases, such as a cast integer, reach the exception below with
            // the type's name.
            default:
                period = null;
                break;
            }
            if (period != null) {
                return period;
            }
            String[] strs0 = {type.ToString()};
            throw new XBRLDataException(16645, strs0, (Object[])null);
        }

        /// <summary>
        /// Same pattern as createPeriod for the two unit kinds, throwing error 16646 for anything
        /// else.
        /// </summary>
        public virtual Unit createUnit(XBRLUnitType type) {
            UnitImpl unit;
            switch (type) {
            case XBRLUnitType.UNIT_TYPE_MEASURE:
                unit = new MeasureImpl();
                break;
            case XBRLUnitType.UNIT_TYPE_OPERATOR:
                unit = new OperatorImpl();
                break;
            default:
                unit = null;
                break;
            }
            if (unit != null) {
                return unit;
            }
            String[] strs0 = {type.ToString()};
            throw new XBRLDataException(16646, strs0, (Object[])null);
        }

        public virtual Scenario createScenario() {
            return new ScenarioImpl();
        }

    }

}
