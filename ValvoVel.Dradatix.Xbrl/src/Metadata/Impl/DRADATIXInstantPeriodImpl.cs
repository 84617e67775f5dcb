using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Instance;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using log4net;

using System;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl
{
    /// <summary>
    /// Wraps a single XWand Instant; every read delegates to that object, so changes made to it
    /// through GetPeriod show up here.
    /// </summary>
    internal class DRADATIXInstantPeriodImpl : DRADATIXPeriodImpl, DRADATIXInstantPeriod
    {
        /// <summary>Class Name used for logging purposes</summary>
        private static readonly String CLASS_NAME = typeof(DRADATIXInstantPeriodImpl).ToString();

        /// <summary>Define and initialise the logger to handle logging requests.</summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(DRADATIXInstantPeriodImpl));

        #region Variable Definitions

        /// <summary>
        /// Period.
        /// </summary>
        private Instant instant;

        #endregion Variable Definitions

        #region Constructors
        /// <summary>
        /// Constructs a DRADATIXInstantPeriodImpl with the specified instant.
        /// </summary>
        /// <param name="instant">Instant value.</param>
        internal DRADATIXInstantPeriodImpl(Instant instant)
        {
            const String methodName = "DRADATIXInstantPeriodImpl";

            // The entry and exit logging is guarded so that building the message strings costs
            // nothing when debug logging is off.
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
                    "instant = " + instant);
            }

            // The given Instant is stored as it is, with no null check, so a null argument fails
            // later on the first property read.
            this.instant = instant;

            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

        /// <summary>
        /// Constructs an instance of DRADATIXInstantPeriodImpl.
        /// </summary>
        /// <param name="instance">XWand Instance to be used to construct the Instance.</param>
        /// <param name="datetime">Instance date-time.</param>
        public DRADATIXInstantPeriodImpl(Instance instance, String datetime)
        {
            const String methodName = "DRADATIXInstantPeriodImpl";

            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
                    "instance = " + instance,
                    "datetime = " + datetime);
            }

            // A null datetime is reported as an illegal argument before XWand is asked to parse
            // it.
            if (datetime == null)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName,
                    MessageIDs.ERROR_ILLEGAL_ARGUMENT, methodName, "datetime", null);
            }

            // XWand's parse failure is rethrown with the invalid-instant message ID and the
            // offending text, keeping the original exception as the cause.
            try
            {
                instant = instance.createInstant(datetime);
            }
            catch (XBRLDataException e)
            {                
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, 
                    MessageIDs.ERROR_INVALID_INSTANT_PERIOD_DATETIME, new Object[] { datetime }, e);
            }

            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

        /// <summary>
        /// Construct an Instant from its XWand Instance peer.
        /// </summary>
        /// <param name="instance">XWand Instance to be used to construct the Instance.</param>
        /// <param name="date">the instant date, which cannot be null.</param>
        public DRADATIXInstantPeriodImpl(Instance instance, System.DateTime date)
        {
            const String methodName = "DRADATIXInstantPeriodImpl";

            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
                    "instance = " + instance, "date = " + date.ToString());
            }

            // A blank Instant is created first and its date set afterwards; a DateTime cannot be
            // null, so no argument check is made here.
            instant = instance.createInstant();
            instant.DateAsDateObject = date;

            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }
        #endregion Constructors

        #region Access Methods
        /// <summary>
        /// Gets the instant date of the associated Instant object.
        /// </summary>
        /// <returns>Instant value.</returns>
        public String Instant
        {
            get
            {
                const String methodName = "Instant(get)";

                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
                }

                // Returns XWand's string form of the date, which is the same value ToString gives.
                String value = instant.Date;

                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, value);
                }

                return value;
            }
        }


        /// <summary>
        /// Gets the instant date of the instant as a <c>System.DateTime</c>object.
        /// </summary>
        /// <returns>Instant value as a dateTime object.</returns>
        public DateTime InstantAsDateObject
        {
            get
            {
                const String methodName = "InstantAsDateObject(get)";

                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
                }

                DateTime value = instant.DateAsDateObject;

                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, value.ToString());
                }

                return value;
            }
        }


        /// <summary>
        /// Gets the type of this context period, either INSTANT or DURATION.
        /// </summary> 
        /// <returns>INSTANT, representing an instant context period type.</returns>
        public DRADATIXPeriod_PeriodType PeriodType
        {
            get
            {
                const String methodName = "PeriodType(get)";

                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
                }

                // The type is fixed, because this class only ever wraps an instant.
                if (logger.IsDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName,
                        DRADATIXPeriod_PeriodType.INSTANT);
                }

                return DRADATIXPeriod_PeriodType.INSTANT;
            }
        }
        #endregion Access Methods

        #region Other Methods
        /// <summary>
        /// Returns the associated Pelvitia Period XWand Instance of the object that implements the DRADATIXPeriodImpl interface.
        /// </summary>
        /// <returns>Associated Pelvitia Period XWand Instance object.</returns>
        public override Period GetPeriod()
        {
            const String methodName = "GetPeriod";

            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }

            if (logger.IsDebugEnabled)
            {
                // The same Instant object held by this wrapper is returned, not a copy, so changes
                // to it affect this wrapper as well.
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, instant);
            }

            return instant;
        }
        
        /// <summary>
        /// Returns a string representation of the instant.
        /// </summary>
        /// <returns>A string representation of the instant.</returns>
        public override String ToString()
        {
            const String methodName = "ToString";

            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }

            // Returns the date string alone, so logging and display show only the date and nothing
            // else.
            String value = instant.Date;

            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, value);
            }

            return value;
        }
        #endregion Other Methods
    }
}
