/*
 * Builds and configures one XBRL processor for a report. InitProcessor creates the processor,
 * gives it a transformer set up to write indented XML, turns off relative output paths and
 * installs the supplied error handler. It then calls SetLinkbaseProperties, which turns each
 * boolean linkbase flag from the report properties into the processor's yes/no constant through
 * GetXbrlYesNoProperty, and finally sets the entity resolver if one was given. Any exception
 * raised while configuring is passed to ResourceHandler.ThrowError under a single setup error key.
 */
using System;
using System.Collections.Generic;

using log4net;

using ValvoVel.Dradatix.Xbrl.Logging.Impl;

namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Utils
{
    // Pelvitia XBRL Processor Object//
    internal class SBRXBRLProcessor
    {
        /// <summary>
        /// The full type name, passed to every ResourceHandler logging and error call to identify
        /// this class as the source.
        /// </summary>
        private static readonly string CLASS_NAME = typeof(SBRXBRLProcessor).ToString();
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(SBRXBRLProcessor));


        // Processor Constructor with Property and Entity Resolver Object//
        public static Pelvitia.XML.XBRL.XWand.Processor.XBRLProcessor InitProcessor(DRADATIXReportProperties reportProperties, URIMapEntityResolver entityResolver, SBRXBRLErrorHandler errorHandler)
        {
            // Method name used in the entry, exit and error messages below.
            string methodName = "InitProcessor";
            // The debug check comes first, so the argument strings are only concatenated when
            // debug logging is on.
            if (logger.IsDebugEnabled)
            {
                // Log Message of Entering the Method//
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "reportProperties=" + reportProperties, "entityResolver=" + entityResolver, "errorHandler=" + errorHandler);
            }

            // Create instance of Processor//
            Pelvitia.XML.XBRL.XWand.Processor.XBRLProcessor xbrlProc = new Pelvitia.XML.XBRL.XWand.Processor.XBRLProcessor();

            // Only configuration is inside the try; an exception from constructing the processor
            // above is not routed to the setup error key.
            try
            {
                // Generate the Transformer to enable acquisition of the 
                // XML data after analysis and specification of the output method//
                Pelvitia.XML.XBRL.Jaxp.Transform.Transformer tf = new Pelvitia.XML.XBRL.Jaxp.Transform.Transformer();
                // Output settings are collected here and applied to the transformer in a single
                // call further down.
                Pelvitia.XML.XBRL.Jaxp.Transform.OutputKeys okeys = new Pelvitia.XML.XBRL.Jaxp.Transform.OutputKeys();

                okeys.setProperty("media-type", "text/xml");
                // XML Output
                okeys.setProperty("method", "xml");
                okeys.setProperty("INDENT", "yes");
                okeys.setProperty("Indent-amount", "2");

                tf.setOutputProperty(okeys);

                // Hands the configured transformer to the processor under its TRANSFORMER
                // property.
                xbrlProc.setProperty(Pelvitia.XML.XBRL.XWand.Processor.XBRLProperties_Fields.TRANSFORMER, tf);
                // OUTPUT_RELATIVE_PATH is always set to the library's NO constant, whatever the
                // report properties say.
                xbrlProc.setProperty(Pelvitia.XML.XBRL.XWand.Processor.XBRLProperties_Fields.OUTPUT_RELATIVE_PATH, Pelvitia.XML.XBRL.XWand.Processor.XBRLProperties_Fields.NO);

                // The error handler is assigned as given, with no null check, unlike the entity
                // resolver below.
                xbrlProc.ErrorHandler = errorHandler;
                
                // Every one of the six linkbase flags is read from this dictionary. Any exception
                // thrown while reading it still lands in the catch below.
                IDictionary<Linkbase, bool> linkbaseInfo = reportProperties.LinkbaseInfo;
                SetLinkbaseProperties(linkbaseInfo, xbrlProc);
                // The resolver is optional; when it is null the EntityResolver property is not set
                // at all.
                if (entityResolver != null)
                {
                    xbrlProc.EntityResolver = entityResolver;
                }
            }
            catch (Exception e)
            {
                // Any exception from the steps above, including SetLinkbaseProperties, is reported
                // with this key, no message arguments and the original exception attached.
                ResourceHandler.ThrowError(logger, ValvoVel.Dradatix.Xbrl.Session.Impl.Utils.SBRXBRLProcessor.CLASS_NAME, methodName, "ERROR_XBRL_PROCESSOR_TRANSFORMER_SETUP", null, e);
            }

            // The exit log records the configured processor as the result.
            if (logger.IsDebugEnabled)
            {
                // Log Message of Exit the Method//
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, xbrlProc);
            }

            // Each call builds and returns a new processor; nothing is cached between calls.
            return xbrlProc;
        }


        // Convert User-Defined YesNo into Xbrl Property YesNo//
        private static string GetXbrlYesNoProperty(bool val)
        {
            // false maps to the NO constant and true maps to YES.
            if (!val)
            {
                return Pelvitia.XML.XBRL.XWand.Processor.XBRLProperties_Fields.NO;
            }
            else
            {
                return Pelvitia.XML.XBRL.XWand.Processor.XBRLProperties_Fields.YES;
            }
        }


        /// <summary>
        /// Example: LABEL true and FOOTNOTE false in linkbaseInfo set PROCESS_LABEL_LINK to YES and
        /// PROCESS_FOOTNOTE_LINK to NO.
        /// </summary>
        private static void SetLinkbaseProperties(IDictionary<Linkbase, bool> linkbaseInfo, Pelvitia.XML.XBRL.XWand.Processor.XBRLProcessor xbrlProc)
        {
            string methodName = "SetLinkbaseProperties";
            if (logger.IsDebugEnabled)
            {
                // Log Message of Entering the Method//
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "linkbaseInfo = " + linkbaseInfo, "xbrlProc = " + xbrlProc);
            }

            // All six flags are read before any property is set. A lookup that fails here
            // therefore stops the method before it changes the processor.
            string presentationProperty = GetXbrlYesNoProperty(linkbaseInfo[Linkbase.PRESENTATION]);
            string labelProperty = GetXbrlYesNoProperty(linkbaseInfo[Linkbase.LABEL]);
            string calculationProperty = GetXbrlYesNoProperty(linkbaseInfo[Linkbase.CALCULATION]);
            string definitionProperty = GetXbrlYesNoProperty(linkbaseInfo[Linkbase.DEFINITION]);
            string referenceProperty = GetXbrlYesNoProperty(linkbaseInfo[Linkbase.REFERENCE]);
            string footnoteProperty = GetXbrlYesNoProperty(linkbaseInfo[Linkbase.FOOTNOTE]);

            // Each linkbase has its own processor property, so the six calls are independent and
            // their order does not matter.
            xbrlProc.setProperty(Pelvitia.XML.XBRL.XWand.Processor.XBRLProperties_Fields.PROCESS_PRESENTATION_LINK, presentationProperty);
            xbrlProc.setProperty(Pelvitia.XML.XBRL.XWand.Processor.XBRLProperties_Fields.PROCESS_LABEL_LINK, labelProperty);
            xbrlProc.setProperty(Pelvitia.XML.XBRL.XWand.Processor.XBRLProperties_Fields.PROCESS_CALCULATION_LINK, calculationProperty);
            xbrlProc.setProperty(Pelvitia.XML.XBRL.XWand.Processor.XBRLProperties_Fields.PROCESS_DEFINITION_LINK, definitionProperty);
            xbrlProc.setProperty(Pelvitia.XML.XBRL.XWand.Processor.XBRLProperties_Fields.PROCESS_REFERENCE_LINK, referenceProperty);
            xbrlProc.setProperty(Pelvitia.XML.XBRL.XWand.Processor.XBRLProperties_Fields.PROCESS_FOOTNOTE_LINK, footnoteProperty);

            if (logger.IsDebugEnabled)
            {
                // The same message key is reused for each linkbase, with the linkbase name and the
                // chosen YES/NO value as arguments.
                ResourceHandler.LogDebug(logger, CLASS_NAME, methodName, "DEBUG_PROCESS_LINKBASE_XXXX","PRESENTATION", presentationProperty);
                ResourceHandler.LogDebug(logger, CLASS_NAME, methodName, "DEBUG_PROCESS_LINKBASE_XXXX", "LABEL", labelProperty);
                ResourceHandler.LogDebug(logger, CLASS_NAME, methodName, "DEBUG_PROCESS_LINKBASE_XXXX", "CALCULATION", calculationProperty);
                ResourceHandler.LogDebug(logger, CLASS_NAME, methodName, "DEBUG_PROCESS_LINKBASE_XXXX", "DEFINITION", definitionProperty);
                ResourceHandler.LogDebug(logger, CLASS_NAME, methodName, "DEBUG_PROCESS_LINKBASE_XXXX", "REFERENCE", referenceProperty);
                ResourceHandler.LogDebug(logger, CLASS_NAME, methodName, "DEBUG_PROCESS_LINKBASE_XXXX", "FOOTNOTE", footnoteProperty);
            }

            if (logger.IsDebugEnabled)
            {
                // Log Message of Exit the Method//
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

    }
}
