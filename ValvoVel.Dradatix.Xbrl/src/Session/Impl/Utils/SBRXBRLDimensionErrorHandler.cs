/*
 * Collects and logs the problems reported through the XBRLDimensionErrorHandler callbacks during
 * dimensional validation. A recoverable error is either stored in a list and logged as a warning
 * or, when recoverable errors are disallowed, rethrown wrapped in a DRADATIXException. Warnings
 * and messages are only logged. GetErrors returns the stored list, SetAllowRecoverableErrors
 * switches the mode, and Reset restores the default mode and empties the list, so one handler can
 * be reused across validation runs.
 */
using Pelvitia.XML.XBRL.Dimension;
using System;
using System.Collections.Generic;
using log4net;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Error;

namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Utils
{
    class SBRXBRLDimensionErrorHandler : XBRLDimensionErrorHandler
    {

        private static readonly string CLASS_NAME = typeof(SBRXBRLDimensionErrorHandler).ToString();

        private static readonly ILog logger = LogManager.GetLogger(typeof(SBRXBRLDimensionErrorHandler));

        /// <summary>
        /// By default, recoverable errors are collected rather than thrown, so the error callback
        /// returns normally and the caller can inspect GetErrors afterwards.
        /// </summary>
        private const bool DEFAULT_ALLOW_RECOVERABLE_ERRORS = true;

        private bool allowRecoverableErrors = DEFAULT_ALLOW_RECOVERABLE_ERRORS;
        /// <summary>
        /// The list is created once and is only ever cleared by Reset, never replaced, so a list
        /// obtained from GetErrors keeps receiving errors added later.
        /// </summary>
        private IList<XBRLDimensionException> errors = new List<XBRLDimensionException>();

        internal SBRXBRLDimensionErrorHandler()
        {

        }

        public void error(XBRLDimensionException ex)
        {
            String methodName = "error";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "ex = " + ex);
            }
            // When collecting, the exception is kept and logged under
            // WARNING_XBRL_DIMENSIONAL_VALIDATE_ERROR; otherwise it becomes the inner exception of
            // a DRADATIXException, is not added to the list, and the exit log is skipped.
            if (allowRecoverableErrors)
            {
                errors.Add(ex);
                ResourceHandler.LogWarning(logger, "WARNING_XBRL_DIMENSIONAL_VALIDATE_ERROR", ex.Message);
            }
            else
            {
                throw new DRADATIXException("", "", null, ex);
            }
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

        public void fatalError(XBRLDimensionException ex)
        {
            string methodName = "fatalError";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "ex = " + ex);
            }
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

        public void message(String message)
        {
            string methodName = "message";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "message = " + message);
            }
            ResourceHandler.LogInfo(logger, "INFO_XBRL_DIMENSIONAL_VALIDATE", message);
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }

        }

        /// <summary>
        /// Warnings are logged with their message text but never stored, so GetErrors does not
        /// include them.
        /// </summary>
        public void warning(XBRLDimensionException ex)
        {
            string methodName = "warning";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "ex = " + ex);
            }
            ResourceHandler.LogWarning(logger, "WARNING_XBRL_DIMENSIONAL_VALIDATE", ex.Message);
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }
        /**
        * 
        * @return validation errors
        */
        public IList<XBRLDimensionException> GetErrors()
        {
            String methodName = "GetErrors";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, errors);
            }
            // Returns the live list, not a copy, so a caller that holds on to it across a Reset
            // will see it emptied.
            return errors;
        }
        /**
         * 
         * @param allowRecoverableErrors flag
         */
        public void SetAllowRecoverableErrors(bool allowRecoverableErrors)
        {
            String methodName = "SetAllowRecoverableErrors";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "allowRecoverableErrors = " + allowRecoverableErrors);
            }
            // The new mode applies to the next call to error; errors that are already stored stay
            // in the list.
            this.allowRecoverableErrors = allowRecoverableErrors;
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }
        public void Reset()
        {
            String methodName = "Reset";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }
            // Both the mode and the list go back to their starting state, which leaves the handler
            // ready for another validation run.
            this.allowRecoverableErrors = DEFAULT_ALLOW_RECOVERABLE_ERRORS;
            errors.Clear();
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }
    }
}
