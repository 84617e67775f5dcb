using System;
using System.Xml;

using log4net;

using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Session.Impl;

using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Common;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl
{
    /**
 * This {@link DRADATIXContext} represents a DTS context element.
 * <p>
 * For example, is used to store the context data extracted from the mapping
 * database metadata of the DTS.
 * @version	DRADATIX SDK, 2011.7.1, June 30, 2011
 */
    internal class DRADATIXContextImpl : DRADATIXContext
    {
        private static readonly string CLASS_NAME = typeof(DRADATIXContextImpl).ToString();
        private static readonly ILog logger = LogManager.GetLogger(typeof(DRADATIXContextImpl));

        private DRADATIXPeriod period = null;

        private Context context;

        private string id;

        private string entityIdentifier;

        private String entityScheme;

        private Scenario contextScenario;

        private DRADATIXContextSegment segment;

        /**
     * Creates a context from a DOM <code>context</code> element
     * @param context a DOM <code>context</code> element
     * @throws InternalErrorException if an error related to the internal data
     *         structures of this SDK api occurs
     */
        internal DRADATIXContextImpl(Context context)
        {
            // BEGIN TRACE
            string METHOD_NAME = "DRADATIXContextImpl";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "context = " + context);
            }
            // END TRACE

            // Set the context id
            this.id = context.Id;

            Identifier identifier = context.Entity.Identifier;

            // Set the context entity identifier
            this.entityIdentifier = identifier.Value;

            // Set the context entity scheme
            this.entityScheme = identifier.Scheme;

            // Set the context scenario
            this.contextScenario = context.Scenario;

            // Set the context period
            Period period = context.Period;
            // If the period type is none of the three handled kinds, dradatixPeriod stays null and the
            // Period property returns null.
            DRADATIXPeriod dradatixPeriod = null;
            if (period.PeriodType == PeriodType.PERIOD_TYPE_INSTANT)
            {
                dradatixPeriod = new DRADATIXInstantPeriodImpl((Pelvitia.XML.XBRL.XWand.Instance.Instant)period);

            }
            else if (period.PeriodType == PeriodType.PERIOD_TYPE_DURATION)
            {
                dradatixPeriod = new DRADATIXDurationPeriodImpl((Pelvitia.XML.XBRL.XWand.Instance.Duration)period);

            }
            else if (period.PeriodType == PeriodType.PERIOD_TYPE_FOREVER)
            {
                dradatixPeriod = new DRADATIXForeverPeriodImpl((Pelvitia.XML.XBRL.XWand.Instance.Forever)period);

            }

            this.period = dradatixPeriod;

            // The wrapped element is kept so that the Segment and Scenario setters can write their
            // changes back to it.
            this.context = context;

            // Set the context segment
            Segment segment = context.Entity.Segment;
            // A context with no segment leaves the segment field null, and the Segment getter then
            // returns null.
            if (segment != null)
            {
                // The segment wrapper records the owner instance, which the Segment setter later
                // compares against this context's instance.
                this.segment = new DRADATIXContextSegmentImpl(context.OwnerInstance,
                                                         segment);
            }

            // BEGIN TRACE
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
            // END TRACE
        }

        /**
     * Creates a new context in the given instance.
     * @throws InternalErrorException if an error related to the internal data
     *         structures of this SDK api occurs
     */
        internal DRADATIXContextImpl(Instance instance,
                                string id,
                                string entityIdentifier,
                                string entityScheme,
                                DRADATIXPeriod period)
        {
            // BEGIN TRACE
            string METHOD_NAME = "DRADATIXContextImpl";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME,
                        "instance = " + instance,
                        "id = " + id,
                        "entityIdentifier = " + entityIdentifier,
                        "entityScheme = " + entityScheme,
                        "period = " + period);
            }
            // END TRACE

            // Create the context DOM element
            context = instance.createContext();

            // Set ID
            try
            {
                // Each value is assigned inside its own try so that the error raised names the
                // exact argument that was rejected.
                context.Id = id;
            }
            catch (XBRLDataException xbrlde)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                        "ERROR_INVALID_CONTEXT_ID",
                        new object[] { id }, xbrlde);
            }
            // Set Entity
            ContextEntity contextEntity = instance.createContextEntity();
            Identifier identifier = instance.createIdentifier();

            try
            {
                identifier.Value = entityIdentifier;
            }
            catch (XBRLDataException xbrlde)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                        "ERROR_INVALID_CONTEXT_ENTITY_IDENTIFIER",
                        new object[] { entityIdentifier }, xbrlde);
            }
            try
            {
                identifier.Scheme = entityScheme;
            }
            catch (XBRLDataException xbrlde)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                        "ERROR_INVALID_CONTEXT_ENTITY_SCHEME",
                        new object[] { entityScheme }, xbrlde);
            }
            // The entity is filled in completely before it is attached to the context, and no
            // segment is created at this point.
            contextEntity.Identifier = identifier;
            // Segment is not created in a new context

            context.Entity = contextEntity;

            // Set Period
            context.Period = ((DRADATIXPeriodImpl)period).GetPeriod();

            // The context is added to the instance only after its id, entity and period are set. A
            // failure here is reported as an id that is already in use.
            try
            {
                instance.addContext(context);
            }
            catch (XBRLDataException xbrlde)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                        "ERROR_CONTEXT_ID_ALREADY_IN_USE",
                        new object[] { id }, xbrlde);
            }

            // The fields are copied only after addContext succeeds, because every earlier failure
            // throws from ThrowError before this point.
            this.id = id;
            this.entityIdentifier = entityIdentifier;
            this.entityScheme = entityScheme;
            this.period = period;

            // BEGIN TRACE
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
            // END TRACE
        }

        public string EntityIdentifier
        {
            get
            {
                // BEGIN TRACE
                string METHOD_NAME = "EntityIdentifier(get)";
                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
                }
                // END TRACE

                // BEGIN TRACE
                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, entityIdentifier);
                }
                // END TRACE

                return entityIdentifier;
            }
        }

        public string EntityScheme
        {
            get
            {
                // BEGIN TRACE
                string METHOD_NAME = "EntityScheme(get)";
                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
                }
                // END TRACE

                // BEGIN TRACE
                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, entityScheme);
                }
                // END TRACE

                return entityScheme;
            }
        }

        public DRADATIXContextSegment Segment
        {
            get
            {
                // BEGIN TRACE
                string METHOD_NAME = "Segment(get)";
                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
                }
                // END TRACE

                // BEGIN TRACE
                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, segment);
                }
                // END TRACE

                return segment;
            }
            set
            {
                // BEGIN TRACE
                string METHOD_NAME = "Segment(set)";
                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "contextSegment = " + value);
                }
                // END TRACE

                Segment contextSegment;

                if (value != null)
                {
                    // The cast assumes the value is an DRADATIXContextSegmentImpl. Any other
                    // implementation causes an InvalidCastException.
                    DRADATIXContextSegmentImpl impl = (DRADATIXContextSegmentImpl)value;

                    // If this context does not belong to the same instance as the segment,
                    // do not set the segment
                    if (this.context.OwnerInstance != impl.GetOwnerInstance())
                    {
                        // A segment that belongs to a different instance is rejected before
                        // anything changes, so the current segment stays as it was.
                        ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                                "ERROR_ILLEGAL_CONTEXT_SEGMENT",
                                new object[] { id });
                    }

                    contextSegment = impl.GetContextSegment();

                    this.segment = value;
                }
                else
                {
                    contextSegment = null;
                    this.segment = null;
                }

                // set the segment
                context.Entity.Segment = contextSegment;

                // BEGIN TRACE
                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
                }
                // END TRACE
            }
        }

        public String Id
        {
            get
            {
                // BEGIN TRACE
                string METHOD_NAME = "Id(get)";
                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
                }
                // END TRACE

                // BEGIN TRACE
                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, id);
                }
                // END TRACE

                return id;
            }
        }

        public XmlDocumentFragment Scenario
        {
            get
            {
                // BEGIN TRACE
                string METHOD_NAME = "Scenario(get)";
                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
                }
                // END TRACE

                XmlDocumentFragment scenario = contextScenario == null ? null : contextScenario.ScenarioElements;

                // BEGIN TRACE
                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, scenario);
                }
                // END TRACE

                return scenario;
            }
            set
            {
                // BEGIN TRACE
                string METHOD_NAME = "Scenario(set)";
                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "scenario = " + value);
                }
                // END TRACE

                if (value == null)
                {
                    // Reset the context scenario
                    context.Scenario = null;
                    // The cached Scenario object is kept but emptied, so a later non-null set
                    // reuses it instead of creating a new one.
                    if (contextScenario != null)
                    {
                        contextScenario.ScenarioElements = null;
                    }
                }
                else
                {
                    if (contextScenario == null)
                    {
                        // The scenario is created lazily from the owner instance, and only the
                        // first time a non-null value is set.
                        contextScenario = context.OwnerInstance.createScenario();
                    }

                    try
                    {
                        // If this assignment throws, ThrowError raises the error before
                        // context.Scenario is attached. A scenario created just above then stays
                        // cached but unattached.
                        contextScenario.ScenarioElements = value;
                    }
                    catch (XBRLDataException xbrlde)
                    {
                        ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                                "ERROR_INVALID_CONTEXT_SCENARIO",
                                new object[] { value }, xbrlde);
                    }

                    // Set the context scenario
                    context.Scenario = contextScenario;
                }

                // BEGIN TRACE
                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
                }
                // END TRACE
            }
        }

        public DRADATIXPeriod Period
        {
            get
            {
                // BEGIN TRACE
                string METHOD_NAME = "Period(get)";
                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
                }
                // END TRACE

                // BEGIN TRACE
                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, period);
                }
                // END TRACE

                return period;
            }
        }

        /**
     * Gets the XBRL context DOM element
     * @return the XBRL context DOM element
     */
        public Context GetContext()
        {
            // BEGIN TRACE
            string METHOD_NAME = "GetContext";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
            }
            // END TRACE

            // BEGIN TRACE
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, context);
            }
            // END TRACE

            return context;
        }

        public override String ToString()
        {
            // BEGIN TRACE
            string METHOD_NAME = "ToString";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
            }
            // END TRACE

            String scenario = contextScenario == null ? null : (contextScenario.ScenarioElements == null ? null : contextScenario.ScenarioElements.ToString());

            string buffer = String.Format("[Id={0}, Period={1}, EntityIdentifier={2}, EntityScheme={3}, Segment={4}, Scenario={5}]", new object[] { id, period, entityIdentifier, entityScheme, segment, scenario });

            // BEGIN TRACE
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, buffer);
            }
            // END TRACE

            return buffer;
        }
    }
}
