/*
 * Holds the settings of one report: name, taxonomy set, extended link role, pool size,
 * serialisation flag, properties file path and a map of per-linkbase flags. The constructor and
 * setters share the same rules. Report name and taxonomy set must not be null, and the pool size
 * must lie between 0 and the maximum from DRADATIXPropertiesAccess. The linkbase map must not set
 * presentation or definition to false or footnote to true. That map is copied both on the way in
 * and on the way out, so no caller shares the internal instance.
 */
using System;
using System.Collections.Generic;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Session;
using ValvoVel.Dradatix.Xbrl.Metadata.Impl;
using log4net;

namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Utils
{

    class DRADATIXReportPropertiesImpl : DRADATIXReportProperties
    {
        /// <summary>
        /// Full type name, passed to every ResourceHandler call as the class label for logging and
        /// errors.
        /// </summary>
        private static readonly String CLASS_NAME = typeof(DRADATIXReportPropertiesImpl).ToString();
        private static readonly ILog logger = LogManager.GetLogger(typeof(DRADATIXReportPropertiesImpl));

        private String reportName;
        private String taxonomySet;
        private String extendedLinkRole;
        private int poolSize;
        private bool isSerialisationRequired;
        private String propertiesFilePath;
        /// <summary>
        /// Internal linkbase flags; the constructor and setter copy entries into it and the getter
        /// copies them out, so only this class holds the reference.
        /// </summary>
        private IDictionary<Linkbase, bool> linkbaseInfo = new LinkedDictionary<Linkbase, bool>();

        /// <summary>
        /// Checks poolSize against the inclusive range 0 to the maximum pool size. With a maximum
        /// of 10, the values 0 and 10 pass, while -1 and 11 raise ERROR_INVALID_POOL_SIZE, whose
        /// message also carries the report name and file path. The method is static and takes those
        /// values as arguments, so the constructor can call it before the fields are set.
        /// </summary>
        private static void ValidatePoolSize(int poolSize, String reportName, String propertiesFilePath)
        {
            String methodName = "ValidatePoolSize";
            // Read once so that the entry and exit logging in this call follow the same setting;
            // every member below uses this pattern.
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "poolSize = " + poolSize, "reportName = " + reportName, "propertiesFilePath = " + propertiesFilePath);
            }

            // The maximum is read on every call, so a later check from the PoolSize setter
            // compares against the value current at that time.
            int sessionManagerMaxPoolSize = DRADATIXPropertiesAccess.getMaxPoolSize();
            if (poolSize < 0 || poolSize > sessionManagerMaxPoolSize)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_INVALID_POOL_SIZE", poolSize, sessionManagerMaxPoolSize, reportName, propertiesFilePath);
            }

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

        /// <summary>
        /// Validates and stores all settings. Null checks on reportName and taxonomySet come before
        /// any field is written, and the pool size is checked before it is stored. A null
        /// linkbaseInfo gives the six defaults below; a non-null one is checked, then copied
        /// exactly as given.
        /// </summary>
        internal DRADATIXReportPropertiesImpl(String reportName, String taxonomySet, String extendedLinkRole, int poolSize, bool isSerialisationRequired, IDictionary<Linkbase, bool> linkbaseInfo, String propertiesFilePath)
        {
            String methodName = "DRADATIXReportPropertiesImpl";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "reportName = " + reportName, "taxonomySet = " + taxonomySet, "extendedLinkRole = " + extendedLinkRole, "poolSize = " + poolSize, "isSerialisationRequired = " + isSerialisationRequired, "linkbaseInfo = " + linkbaseInfo, "propertiesFilePath = " + propertiesFilePath);
            }

            if (reportName == null)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT", methodName, "reportName", null);
            }

            if (taxonomySet == null)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT", methodName, "taxonomySet", null);
            }

            this.reportName = reportName;
            this.taxonomySet = taxonomySet;
            this.extendedLinkRole = extendedLinkRole;

            // Passes the parameter propertiesFilePath rather than the field, which is only
            // assigned at the end of the constructor.
            ValidatePoolSize(poolSize, reportName, propertiesFilePath);
            this.poolSize = poolSize;

            this.isSerialisationRequired = isSerialisationRequired;

            // Validate the Linkbase info: Presentation, Definition and Footnote must be
            // true, true and false
            if (linkbaseInfo != null)
            {
                bool hasPresentation;
                // Only an entry that is present and false is rejected, so a map without
                // PRESENTATION passes. For example, {PRESENTATION: false} is refused, while
                // {LABEL: false} is accepted because LABEL is never checked.
                if ((linkbaseInfo.TryGetValue(Linkbase.PRESENTATION, out hasPresentation)) && (!hasPresentation))
                {
                    ResourceHandler.ThrowError(
                        logger, CLASS_NAME, methodName,
                        "ERROR_ILLEGAL_ARGUMENT", methodName,
                        "linkbaseInfo[Linkbase.PRESENTATION]", "false");
                }
                bool hasDefinition;
                if ((linkbaseInfo.TryGetValue(Linkbase.DEFINITION, out hasDefinition)) && (!hasDefinition))
                {
                    ResourceHandler.ThrowError(
                        logger, CLASS_NAME, methodName,
                        "ERROR_ILLEGAL_ARGUMENT", methodName,
                        "linkbaseInfo[Linkbase.DEFINITION]", "false");
                }
                bool hasFootnote;
                // Footnote works the other way round: an entry that is present and true is
                // rejected, while an absent or false entry passes.
                if ((linkbaseInfo.TryGetValue(Linkbase.FOOTNOTE, out hasFootnote)))
                {
                    if (hasFootnote)
                    {

                        ResourceHandler.ThrowError(
                            logger, CLASS_NAME, methodName,
                            "ERROR_ILLEGAL_ARGUMENT", methodName,
                            "linkbaseInfo[Linkbase.FOOTNOTE]", "true");
                    }
                }

                // Copies the entries rather than keeping the caller's dictionary, so later changes
                // to it do not reach this object. Only the supplied keys are stored and no
                // defaults are merged in, so an input of {LABEL: false} leaves a map with that
                // single entry.
                foreach (KeyValuePair<Linkbase, bool> pair in linkbaseInfo)
                {
                    this.linkbaseInfo[pair.Key] = pair.Value;
                }
            }
            else
            {
                // Initialise to default values
                this.linkbaseInfo[Linkbase.PRESENTATION] = true;
                // These defaults pass the same checks applied to a supplied map; label,
                // calculation and reference are also set to true.
                this.linkbaseInfo[Linkbase.DEFINITION] = true;
                this.linkbaseInfo[Linkbase.FOOTNOTE] = false;
                this.linkbaseInfo[Linkbase.LABEL] = true;
                this.linkbaseInfo[Linkbase.CALCULATION] = true;
                this.linkbaseInfo[Linkbase.REFERENCE] = true;
            }

            // Stored last and with no null check, so a null path is accepted.
            this.propertiesFilePath = propertiesFilePath;

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

        /// <summary>
        /// The getter returns the stored name; the setter rejects null with the same error key and
        /// argument name the constructor uses.
        /// </summary>
        public String ReportName
        {
            get
            {
                String methodName = "ReportName(get)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
                }

                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, reportName);
                }
                return reportName;
            }
            set
            {
                String methodName = "ReportName(set)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "reportName = " + value);
                }

                if (value == null)
                {
                    ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT", methodName, "reportName", null);
                }
                this.reportName = value;

                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
                }
            }
        }

        public String TaxonomySet
        {
            get
            {
                String methodName = "TaxonomySet(get)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
                }

                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, taxonomySet);
                }
                return taxonomySet;
            }
            set
            {
                String methodName = "TaxonomySet(set)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "taxonomySet = " + value);
                }

                if (value == null)
                {
                    ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT", methodName, "taxonomySet", null);
                }
                this.taxonomySet = value;

                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
                }
            }
        }

        /// <summary>
        /// Unlike the report name and taxonomy set, the extended link role has no null check,
        /// either here or in the constructor.
        /// </summary>
        public String ExtendedLinkRole
        {
            get
            {
                String methodName = "ExtendedLinkRole(get)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
                }

                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, extendedLinkRole);
                }
                return extendedLinkRole;
            }
            set
            {
                String methodName = "ExtendedLinkRole(set)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "extendedLinkRole = " + value);
                }
                this.extendedLinkRole = value;

                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
                }
            }
        }

        /// <summary>
        /// Reading and writing both copy entries. To change one flag, change the returned copy and
        /// assign it back, which runs the checks again.
        /// </summary>
        public IDictionary<Linkbase, bool> LinkbaseInfo
        {
            get
            {
                String methodName = "LinkbaseInfo(get)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
                }

                // Entries are copied one by one into a new LinkedDictionary, so each call returns
                // a separate instance and changing it has no effect on this object.
                IDictionary<Linkbase, bool> copy = new LinkedDictionary<Linkbase, bool>();
                foreach (KeyValuePair<Linkbase, bool> pair in linkbaseInfo)
                {
                    copy[pair.Key] = pair.Value;
                }
                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, copy);
                }
                return copy;
            }
            set
            {
                String methodName = "LinkbaseInfo(set)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "linkbaseInfo = " + value);
                }
                // Validate the Linkbase info: Presentation, Definition and Footnote must be true, true and false
                if (value == null)
                {
                    // A null map is refused here, unlike the constructor, where null selects the
                    // defaults.
                    ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT", methodName, "linkbaseInfo", null);
                }
                bool hasPresentation;
                if ((value.TryGetValue(Linkbase.PRESENTATION, out hasPresentation)) && (!hasPresentation))
                {
                    ResourceHandler.ThrowError(
                        logger, CLASS_NAME, methodName,
                        "ERROR_ILLEGAL_ARGUMENT", methodName,
                        "LinkbaseInfo[Linkbase.PRESENTATION]", "false");
                }
                bool hasDefinition;
                if ((value.TryGetValue(Linkbase.DEFINITION, out hasDefinition)) && (!hasDefinition))
                {
                    ResourceHandler.ThrowError(
                        logger, CLASS_NAME, methodName,
                        "ERROR_ILLEGAL_ARGUMENT", methodName,
                        "LinkbaseInfo[Linkbase.DEFINITION]", "false");
                }
                bool hasFootnote;
                if ((value.TryGetValue(Linkbase.FOOTNOTE, out hasFootnote)))
                {
                    if (hasFootnote)
                    {

                        ResourceHandler.ThrowError(
                            logger, CLASS_NAME, methodName,
                            "ERROR_ILLEGAL_ARGUMENT", methodName,
                            "LinkbaseInfo[Linkbase.FOOTNOTE]", "true");
                    }
                }

                // All checks above run before Clear, so a rejected value is detected before the
                // current entries are discarded. The map is then replaced as a whole: keys absent
                // from value are dropped, not kept. Setting {PRESENTATION: true} after the
                // defaults leaves only that one entry.
                linkbaseInfo.Clear();
                foreach (KeyValuePair<Linkbase, bool> pair in value)
                {
                    linkbaseInfo[pair.Key] = pair.Value;
                }
                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
                }
            }
        }

        /// <summary>
        /// Read-only property; the path changes only through SetPropertiesFilePath.
        /// </summary>
        public String PropertiesFilePath
        {
            get
            {
                String methodName = "PropertiesFilePath(get)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
                }

                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, propertiesFilePath);
                }
                return propertiesFilePath;
            }
        }

        /// <summary>
        /// Replaces the stored path without any check, so null is accepted.
        /// </summary>
        public void SetPropertiesFilePath(String propertiesFilePath)
        {
            String methodName = "SetPropertiesFilePath";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "propertiesFilePath = " + propertiesFilePath);
            }

            this.propertiesFilePath = propertiesFilePath;

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

        /// <summary>
        /// The getter returns the stored size; the setter applies the same range check as the
        /// constructor before storing the value.
        /// </summary>
        public int PoolSize
        {
            get
            {
                String methodName = "PoolSize(get)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
                }

                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, poolSize);
                }
                return poolSize;
            }
            set
            {
                String methodName = "PoolSize(set)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "poolSize = " + value);
                }

                // Fills the error message from the current reportName and propertiesFilePath
                // fields if the value is out of range.
                ValidatePoolSize(value, reportName, propertiesFilePath);
                this.poolSize = value;

                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
                }
            }
        }

        /// <summary>
        /// Plain flag with no validation in either accessor.
        /// </summary>
        public bool IsSerialisationRequired
        {
            get
            {
                String methodName = "IsSerialisationRequired(get)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
                }

                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, isSerialisationRequired);
                }
                return isSerialisationRequired;
            }

            set
            {
                String methodName = "IsSerialisationRequired(set)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "isSerialisationRequired = " + value);
                }

                this.isSerialisationRequired = value;

                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
                }
            }
        }

        /// <summary>
        /// Builds a bracketed summary of every field, formatting the linkbase map through
        /// Util.DictionaryToString, and logs that string on exit when debug logging is on.
        /// </summary>
        public override String ToString()
        {
            String methodName = "ToString";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }

            String formatedString = string.Format("[ReportName={0}, TaxonomySet={1}, ExtendedLinkRole={2}, PoolSize={3}, IsSerialisationRequired={4}, PropertiesFilePath={5}, LinkbaseInfo={6}]", reportName, taxonomySet, extendedLinkRole, poolSize, isSerialisationRequired, propertiesFilePath, Util.DictionaryToString(linkbaseInfo));

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, formatedString);
            }
            return formatedString;
        }
    }
}
