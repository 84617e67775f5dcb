/*
 * Wraps a Forever period object from the XBRL library so the rest of the program can treat it as a
 * DRADATIXPeriod whose type is always FOREVER. The object is either handed in ready-made or
 * created from an Instance, and no member reassigns it after construction. GetPeriod returns that
 * same object to code that needs the library type. PeriodType and ToString return fixed values
 * that do not depend on it.
 */
using System;

using log4net;

using Pelvitia.XML.XBRL.XWand.Common;

using Pelvitia.XML.XBRL.XWand.Instance;

using ValvoVel.Dradatix.Xbrl.Logging.Impl;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl
{
    internal class DRADATIXForeverPeriodImpl : DRADATIXPeriodImpl, DRADATIXForeverPeriod, DRADATIXPeriod
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(DRADATIXForeverPeriodImpl));

        /// <summary>
        /// ToString returns this whatever the wrapped object holds, so every forever period prints
        /// as the same text.
        /// </summary>
        private const String FOREVER_TOSTRING = "Forever";

        private static readonly String CLASS_NAME = typeof(DRADATIXForeverPeriodImpl).ToString();

        /// <summary>
        /// Set once by a constructor. The first constructor stores whatever it is given, including
        /// null, without checking it.
        /// </summary>
        private Forever forever;

        internal DRADATIXForeverPeriodImpl(Forever forever)
        {
            const string METHOD_NAME = "DRADATIXForeverPeriodImpl";
            // The debug flag is read once per call, so the entry and exit log lines are written
            // together or not at all, even if the log level changes during the call.
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "forever = " + forever);
            }
            this.forever = forever;
            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
        }

        /// <summary>
        /// Builds the period through the instance's createForever instead of taking one from the
        /// caller.
        /// </summary>
        internal DRADATIXForeverPeriodImpl(Instance instance)
        {
            const string METHOD_NAME = "DRADATIXForeverPeriodImpl";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "instance = " + instance);
            }

            forever = instance.createForever();

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
        }

        /// <summary>
        /// A constant FOREVER lets callers switch on the period type instead of type-testing the
        /// wrapped object.
        /// </summary>
        public DRADATIXPeriod_PeriodType PeriodType
        {
            get
            {
                String METHOD_NAME = "PeriodType(get)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
                }
                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, DRADATIXPeriod_PeriodType.FOREVER);
                }

                return DRADATIXPeriod_PeriodType.FOREVER;
            }
        }

        public override Period GetPeriod()
        {
            const String METHOD_NAME = "getPeriod";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
            }
            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, forever);
            }
            return forever;
        }

        public override String ToString()
        {
            const String METHOD_NAME = "ToString";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
            }
            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, FOREVER_TOSTRING);
            }
            return FOREVER_TOSTRING;
        }
    }
}
