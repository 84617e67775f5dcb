using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using System.Xml.Schema;

using log4net;

using ValvoVel.Dradatix.Xbrl.Logging.Impl;

namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Utils
{
    //This is a call back for validation event handling, which will be called whenever there is either an error or a warning.
    //This listener will get the file name that is being validated. It will also get the complete list of error Exception.
    internal class ValidationErrorHandler
    {
        //Logger and class name for logging purpose
        private static readonly string CLASS_NAME = typeof(ValidationErrorHandler).ToString();
        private static readonly ILog logger = LogManager.GetLogger(typeof(ValidationErrorHandler));

        private FileInfo xmlFile;
        private XmlPropertiesReader_Type readerType;
        private IList<Exception> validationErrors = new List<Exception>();

        public ValidationErrorHandler(XmlPropertiesReader_Type readerType, FileInfo xmlFile)
        {
            this.xmlFile = xmlFile;
            this.readerType = readerType;
        }

        public IList<Exception> GetErrors() {
            return validationErrors;
        }

        //This is the validation event handling call back method
        public void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            // Only Error severity goes into the list. Everything else counts as a warning.
            if (args.Severity == XmlSeverityType.Error)
            {
                validationErrors.Add(args.Exception);
                if (readerType == XmlPropertiesReader_Type.REPORT_PROPERTIES)
                {
                    // The message key follows the reader type, so the log shows which kind of file
                    // was wrong.
                    ResourceHandler.LogFatal(logger, "ERROR_PROPERTIES_FILE_PARSE", new Object[] { xmlFile.FullName, args.Exception.Message });
                }
                else
                {
                    ResourceHandler.LogFatal(logger, "ERROR_CONFIGURATION_PROPERTIES_FILE_PARSE", new Object[] { xmlFile.FullName, args.Exception.Message });
                }
            }
            else
            {
                {
                    if (readerType == XmlPropertiesReader_Type.REPORT_PROPERTIES)
                    {
                        ResourceHandler.LogWarning(logger, "WARNING_PROPERTIES_FILE_PARSE", new Object[] { xmlFile.FullName, args.Exception.Message });
                    }
                    else
                    {
                        ResourceHandler.LogWarning(logger, "WARNING_CONFIGURATION_PROPERTIES_FILE_PARSE", new Object[] { xmlFile.FullName, args.Exception.Message });
                    }
                }
            }
        }
    }
}
