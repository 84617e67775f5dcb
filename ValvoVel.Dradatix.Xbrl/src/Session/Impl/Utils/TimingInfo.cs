/*
 * Records one timed span as a thread serial number, a component label, and start and end times
 * held as longs. The constructor takes all four values and each can be replaced through its
 * setter. None is validated, so the end may come before the start. Every getter and setter logs
 * entry and exit through ResourceHandler when debug logging is on, while ToString does not log and
 * reports the span as whole milliseconds.
 */
using System;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using log4net;

namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Utils
{
    /// <summary>
    /// Mutable holder: ToString reads the fields at call time, so it reflects the latest setter
    /// calls.
    /// </summary>
    class TimingInfo
    {
        private static readonly String CLASS_NAME = typeof(TimingInfo).ToString();
        private static readonly ILog logger = LogManager.GetLogger(typeof(TimingInfo));

        /// <summary>
        /// Start and end share one time unit; ToString divides their difference by 10000 and labels
        /// the result as milliseconds.
        /// </summary>
        private long startTime;
        private long endTime;
        /// <summary>
        /// Serial number of the thread the span belongs to; this class only stores and returns it.
        /// </summary>
        private long threadSerialNum;
        private String component;

        /// <summary>
        /// Stores the four values exactly as given, with no range or null checks.
        /// </summary>
        internal TimingInfo(long threadSerialNum, String component, long startTime, long endTime)
        {
            String methodName = "TimingInfo";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "threadSerialNum = " + threadSerialNum, "component = " + component, "startTime = " + startTime, "endTime = " + endTime);
            }

            this.threadSerialNum = threadSerialNum;
            this.component = component;
            this.startTime = startTime;
            this.endTime = endTime;

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

        public String GetComponent()
        {
            String methodName = "GetComponent";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, component);
            }

            return component;
        }

        /// <summary>
        /// Replaces the label printed by ToString; null is accepted.
        /// </summary>
        public void SetComponent(String component)
        {
            String methodName = "SetComponent";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "component = " + component);
            }

            this.component = component;

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

        public long GetStartTime()
        {
            String methodName = "GetStartTime";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, startTime);
            }
            return startTime;
        }

        public void SetStartTime(long startTime)
        {
            String methodName = "SetStartTime";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "startTime = " + startTime);
            }

            this.startTime = startTime;

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

        public long GetEndTime()
        {
            String methodName = "GetEndTime";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, endTime);
            }
            return endTime;
        }

        public void SetEndTime(long endTime)
        {
            String methodName = "SetEndTime";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "endTime = " + endTime);
            }

            this.endTime = endTime;

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

        public long GetThreadSerialNum()
        {
            String methodName = "GetThreadSerialNum";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, threadSerialNum);
            }
            return threadSerialNum;
        }

        /// <summary>
        /// Writes the same field that GetThreadSerialNum reads.
        /// </summary>
        public void SetThreadSerialNumber(long threadSerialNumber)
        {
            String methodName = "SetThreadSerialNumber";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "threadSerialNumber = " + threadSerialNumber);
            }

            this.threadSerialNum = threadSerialNumber;

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

        /// <summary>
        /// Subtracts start from end and divides by 10000 using integer division, which truncates
        /// toward zero. With component "load", start 1000000 and end 1254999, the difference of
        /// 254999 gives 25, so the result is "(load=25ms)". An end before the start yields a
        /// negative figure, and a null component prints as an empty string in the concatenation.
        /// </summary>
        public override String ToString()
        {
            return "(" + component + "=" + (endTime - startTime) / 10000 + "ms)";
        }
    }
}
