using System;
using System.Collections;
using System.Collections.Generic;

using Pelvitia.XML.XBRL.XWand.Processor;

using log4net;

using ValvoVel.Dradatix.Xbrl.Logging.Impl;

namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Utils
{
    /// <summary>
    /// DRADATIX implementation of the XBRLErrorHandler interface.
    /// </summary>
    internal class SBRXBRLErrorHandler : XBRLErrorHandler
    {
        private static readonly string CLASS_NAME = typeof(SBRXBRLErrorHandler).ToString();

        /// <summary> Log. </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(SBRXBRLErrorHandler));

        /// <summary> Default flag for whether to allow recoverable errors during parsing. </summary>
        private const bool DEFAULT_ALLOW_RECOVERABLE_ERRORS = true;

        /// <summary> Allow recoverable errors. </summary>
        private bool allowRecoverableErrors = DEFAULT_ALLOW_RECOVERABLE_ERRORS;

        /// <summary> Errors. </summary>
        private IList<XBRLProcessorException> errors = new List<XBRLProcessorException>();

        /// <summary>
        /// Constructor.
        /// </summary>
        internal SBRXBRLErrorHandler()
        {

        }

        /// <summary>
        /// Receive notification of an error in XBRL processing.
        /// </summary>
        /// 
        /// <param name="ex">
        /// The error information encapsulated in an XBRL processor exception.
        /// </param>
        /// 
        /// <param name="throwFlag">
        /// Flag whether to throw the exception.
        /// </param>
        /// 
        /// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.XBRLDataException"/>
        public void error(XBRLProcessorException ex, ref bool throwFlag)
        {
            String methodName = "error";
            bool debugEnabled = logger.IsDebugEnabled;

            if (debugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "ex = " + ex, "throwFlag = " + throwFlag);

            // Store error
            if (allowRecoverableErrors)
            {
                errors.Add(ex);

                // Log a warning
                ResourceHandler.LogWarning(logger,
                                           "WARNING_XBRL_PARSE_ERROR",
                                           ex.Message);
            }
            // Throw error
            else
            {
                // Setting throwFlag asks the XWand processor to throw the exception, which stops
                // parsing.
                throwFlag = true;
            }
    
            if (debugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, methodName); 
        }

        /// <summary>
        /// Receive notification of a fatal error in XBRL processing.
        /// </summary>
        /// 
        /// <param name="ex">
        /// The error information encapsulated in an XBRL processor exception.
        /// </param>
        /// 
        /// <param name="throwFlag">
        /// Flag whether to throw the exception.
        /// </param>
        /// 
        /// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.XBRLDataException"/>
        public void fatalError(XBRLProcessorException ex, ref bool throwFlag)
        {
            // Fatal errors are neither stored nor logged and throwFlag is left unchanged, so
            // whether parsing stops depends on the value XWand passed in.
            String methodName = "fatalError";
            bool debugEnabled = logger.IsDebugEnabled;

            if (debugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "ex = " + ex, "throwFlag = " + throwFlag);
    
            if (debugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, methodName); 
        }

        /// <summary>
        /// Receive notification of an informational message in XBRL processing.
        /// </summary>
        /// 
        /// <param name="ex">
        /// The message information encapsulated in an XBRL processor exception.
        /// </param>
        /// 
        /// <param name="throwFlag">
        /// Flag whether to throw the exception.
        /// </param>
        /// 
        /// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.XBRLDataException"/>
        public void message(XBRLProcessorException ex, ref bool throwFlag)
        {
            String methodName = "message";
            bool debugEnabled = logger.IsDebugEnabled;

            // Informational messages are only logged; they are not collected and do not affect
            // throwFlag.
            if (debugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "ex = " + ex, "throwFlag = " + throwFlag);
    
            // Log the message
            ResourceHandler.LogInfo(logger,
                                    "INFO_XBRL_PARSE",
                                    ex.Message);
    
            if (debugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, methodName); 
        }

        /// <summary>
        /// Receive notification of a warning in XBRL processing.
        /// </summary>
        /// 
        /// <param name="ex">
        /// The warning information encapsulated in an XBRL processor exception.
        /// </param>
        /// 
        /// <param name="throwFlag">
        /// Flag whether to throw the exception.
        /// </param>
        /// 
        /// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.XBRLDataException"/>
        public void warning(XBRLProcessorException ex, ref bool throwFlag)
        {
            String methodName = "warning";
            bool debugEnabled = logger.IsDebugEnabled;

            // Warnings are logged only; unlike errors, they never go into the errors list.
            if (debugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "ex = " + ex, "throwFlag = " + throwFlag);
    
            // Log the warning
            ResourceHandler.LogWarning(logger,
                                       "WARNING_XBRL_PARSE",
                                       ex.Message);
    
            if (debugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, methodName); 
        }

        /// <summary> Retrieve the errors. </summary>
        /// <returns>Returns the errors. </returns>
        public IList <XBRLProcessorException> GetErrors() {
            String methodName = "GetErrors";
            bool debugEnabled = logger.IsDebugEnabled;

            if (debugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);

            // Return errors
            if (debugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, errors);
            // The live list is returned, not a copy, so a later Reset also empties what the caller
            // holds.
            return errors;
        }



        /// <summary> Set the flag if recoverable errors are allowed.</summary>
        /// <param name="allowRecoverableErrors">Flag if recoverable errors are allowed. </param>
        public void SetAllowRecoverableErrors(bool allowRecoverableErrors) {
            String methodName = "SetAllowRecoverableErrors";
            bool debugEnabled = logger.IsDebugEnabled;

            if (debugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "allowRecoverableErrors = " + allowRecoverableErrors);

            // Set flag
            this.allowRecoverableErrors = allowRecoverableErrors;

            if (debugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
        }

        /// <summary> Reset the state of this handler so that it can be reused.</summary>
        public void Reset() {
            String methodName = "Reset";
            bool debugEnabled = logger.IsDebugEnabled;

            if (debugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);

            // Reset state
            allowRecoverableErrors = DEFAULT_ALLOW_RECOVERABLE_ERRORS;
            errors.Clear();

            if (debugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
        }

    }

}
