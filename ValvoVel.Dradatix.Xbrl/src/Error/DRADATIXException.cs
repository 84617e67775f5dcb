/*
 * Defines the library's error exception, which carries a code string, a detailed description that
 * also becomes the Exception message, a parameter list, a severity code and a list of location
 * paths. The public ERROR_ fields are the values passed in as errorCode, as the unit classes do
 * through ResourceHandler.ThrowError. The two shorter constructors set the severity to
 * SEVERITY_CODE_ERROR and leave the location list empty, while the longest one takes both from the
 * caller. Parameters are kept as the caller's own list, whereas location paths given to the
 * constructor or the setter are copied into a list the exception owns.
 */
using System;
using System.Collections.Generic;
namespace ValvoVel.Dradatix.Xbrl.Error {

	[Serializable]
    public class DRADATIXException : Exception {

        /// <summary>
        /// Each code's value is the exact text of its field name, so a code that is logged or
        /// compared as a string reads the same as in source. These fields are static readonly
        /// rather than const, so they are not compile-time constants and cannot be switch case
        /// labels; compare them with Equals instead.
        /// </summary>
        public static readonly string ERROR_ILLEGAL_ARGUMENT = "ERROR_ILLEGAL_ARGUMENT";

        public static readonly string ERROR_ILLEGAL_STATE = "ERROR_ILLEGAL_STATE";

        public static readonly string ERROR_TAXONOMY_LOAD = "ERROR_TAXONOMY_LOAD";

        public static readonly string ERROR_TAXONOMY_SERIALISE = "ERROR_TAXONOMY_SERIALISE";

        public static readonly string ERROR_TAXONOMY_DESERIALISE = "ERROR_TAXONOMY_DESERIALISE";

        public static readonly string ERROR_TIMING_DATA_DUMP_TO_FILE = "ERROR_TIMING_DATA_DUMP_TO_FILE";

        public static readonly string ERROR_TRACE_FILE_OPEN = "ERROR_TRACE_FILE_OPEN";

        public static readonly string ERROR_XBRL_PROCESSOR_SETUP = "ERROR_XBRL_PROCESSOR_SETUP";

        public static readonly string ERROR_XBRL_PROCESSOR_TRANSFORMER_SETUP = "ERROR_XBRL_PROCESSOR_TRANSFORMER_SETUP";

        public static readonly string ERROR_CONFIGURATION_PROPERTIES_FILE_LOAD = "ERROR_CONFIGURATION_PROPERTIES_FILE_LOAD";

        public static readonly string ERROR_CONFIGURATION_PROPERTIES_FILE_PARSE = "ERROR_CONFIGURATION_PROPERTIES_FILE_PARSE";

        public static readonly string ERROR_PROPERTIES_FILE_LOAD = "ERROR_PROPERTIES_FILE_LOAD";

        public static readonly string ERROR_PROPERTIES_FILE_SAVE = "ERROR_PROPERTIES_FILE_SAVE";

        public static readonly string ERROR_PROPERTIES_FILE_PARSE = "ERROR_PROPERTIES_FILE_PARSE";

        public static readonly string ERROR_REPORT_NOT_DEFINED = "ERROR_REPORT_NOT_DEFINED";

        public static readonly string ERROR_DOCUMENT_CREATE = "ERROR_DOCUMENT_CREATE";

        public static readonly string ERROR_XBRL_INSTANCE_DOCUMENT_PRODUCE = "ERROR_XBRL_INSTANCE_DOCUMENT_PRODUCE";

        public static readonly string ERROR_XBRL_INSTANCE_DOCUMENT_LOAD = "ERROR_XBRL_INSTANCE_DOCUMENT_LOAD";

        public static readonly string ERROR_XBRL_INSTANCE_DOCUMENT_VALIDATE = "ERROR_XBRL_INSTANCE_DOCUMENT_VALIDATE";

        public static readonly string ERROR_XBRL_INSTANCE_DOCUMENT_FILE_CREATE = "ERROR_XBRL_INSTANCE_DOCUMENT_FILE_CREATE";

        public static readonly string ERROR_REQUIRED_CONFIGURATION_PROPERTY_NOT_DEFINED = "ERROR_REQUIRED_CONFIGURATION_PROPERTY_NOT_DEFINED";

        public static readonly string ERROR_INVALID_CONTEXT_ID = "ERROR_INVALID_CONTEXT_ID";

        public static readonly string ERROR_CONTEXT_ID_ALREADY_IN_USE = "ERROR_CONTEXT_ID_ALREADY_IN_USE";

        public static readonly string ERROR_INVALID_CONTEXT_ENTITY_IDENTIFIER = "ERROR_INVALID_CONTEXT_ENTITY_IDENTIFIER";

        public static readonly string ERROR_INVALID_CONTEXT_ENTITY_SCHEME = "ERROR_INVALID_CONTEXT_ENTITY_SCHEME";

        public static readonly string ERROR_INVALID_CONTEXT_SEGMENT = "ERROR_INVALID_CONTEXT_SEGMENT";

        public static readonly string ERROR_INVALID_CONTEXT_SCENARIO = "ERROR_INVALID_CONTEXT_SCENARIO";

        public static readonly string ERROR_INVALID_MEASURE = "ERROR_INVALID_MEASURE";

        public static readonly string ERROR_INVALID_NAMESPACE_PREFIX_SETTING = "ERROR_INVALID_NAMESPACE_PREFIX_SETTING";

        public static readonly string ERROR_INVALID_UNIT_ID = "ERROR_INVALID_UNIT_ID";

        public static readonly string ERROR_UNIT_ID_ALREADY_IN_USE = "ERROR_UNIT_ID_ALREADY_IN_USE";

        public static readonly string ERROR_INVALID_DURATION_PERIOD = "ERROR_INVALID_DURATION_PERIOD";

        public static readonly string ERROR_INVALID_DURATION_PERIOD_START_DATETIME = "ERROR_INVALID_DURATION_PERIOD_START_DATETIME";

        public static readonly string ERROR_INVALID_DURATION_PERIOD_END_DATETIME = "ERROR_INVALID_DURATION_PERIOD_END_DATETIME";

        public static readonly string ERROR_INVALID_DURATION_PERIOD_END_DATE_OBJECT = "ERROR_INVALID_DURATION_PERIOD_END_DATE_OBJECT";

        public static readonly string ERROR_INVALID_INSTANT_PERIOD_DATETIME = "ERROR_INVALID_INSTANT_PERIOD_DATETIME";

        public static readonly string ERROR_INVALID_POOL_SIZE = "ERROR_INVALID_POOL_SIZE";

        public static readonly string ERROR_POOL_ITEM_DOES_NOT_EXIST = "ERROR_POOL_ITEM_DOES_NOT_EXIST";

        public static readonly string ERROR_MULTIPLE_PROPERTY_SETTINGS_FOR_SAME_REPORT = "ERROR_MULTIPLE_PROPERTY_SETTINGS_FOR_SAME_REPORT";

        public static readonly string ERROR_REPORT_PROPERTY_SETTINGS_ALREADY_EXIST = "ERROR_REPORT_PROPERTY_SETTINGS_ALREADY_EXIST";

        public static readonly string ERROR_REPORT_PROPERTIES_DO_NOT_EXIST = "ERROR_REPORT_PROPERTIES_DO_NOT_EXIST";

        public static readonly string ERROR_UNMATCHED_ITEM_AND_CONTEXT_PERIOD_TYPE = "ERROR_UNMATCHED_ITEM_AND_CONTEXT_PERIOD_TYPE";

        public static readonly string ERROR_INVALID_OPERATION_ON_TUPLE = "ERROR_INVALID_OPERATION_ON_TUPLE";

        public static readonly string ERROR_NUMERIC_ITEM_ONLY_OPERATION = "ERROR_NUMERIC_ITEM_ONLY_OPERATION";

        public static readonly string ERROR_NON_NUMERIC_ITEM_ONLY_OPERATION = "ERROR_NON_NUMERIC_ITEM_ONLY_OPERATION";

        public static readonly string ERROR_FRACTION_TYPE_ITEM_ONLY_OPERATION = "ERROR_FRACTION_TYPE_ITEM_ONLY_OPERATION";

        public static readonly string ERROR_TUPLE_ONLY_OPERATION = "ERROR_TUPLE_ONLY_OPERATION";

        public static readonly string ERROR_PRECISION_ATTRIBUTE_NOT_ALLOWED = "ERROR_PRECISION_ATTRIBUTE_NOT_ALLOWED";

        public static readonly string ERROR_DECIMALS_ATTRIBUTE_NOT_ALLOWED = "ERROR_DECIMALS_ATTRIBUTE_NOT_ALLOWED";

        public static readonly string ERROR_ILLEGAL_CONTEXT = "ERROR_ILLEGAL_CONTEXT";

        public static readonly string ERROR_ILLEGAL_CONTEXT_SEGMENT = "ERROR_ILLEGAL_CONTEXT_SEGMENT";

        public static readonly string ERROR_ILLEGAL_UNIT = "ERROR_ILLEGAL_UNIT";

        public static readonly string ERROR_ILLEGAL_DEFAULT_MONETARY_UNIT = "ERROR_ILLEGAL_DEFAULT_MONETARY_UNIT";

        public static readonly string ERROR_INVALID_DEFAULT_MONETARY_UNIT_TYPE = "ERROR_INVALID_DEFAULT_MONETARY_UNIT_TYPE";

        public static readonly string ERROR_INVALID_ITEM_VALUE = "ERROR_INVALID_ITEM_VALUE";

        public static readonly string ERROR_INVALID_ATTRIBUTE_SETTING = "ERROR_INVALID_ATTRIBUTE_SETTING";

        public static readonly string ERROR_INVALID_DEFAULT_NUMERIC_DECIMALS_VALUE = "ERROR_INVALID_DEFAULT_NUMERIC_DECIMALS_VALUE";

        public static readonly string ERROR_INVALID_DEFAULT_NUMERIC_PRECISION_VALUE = "ERROR_INVALID_DEFAULT_NUMERIC_PRECISION_VALUE";

        public static readonly string ERROR_FIRST_ELEMENT_OCCURRENCE_ONLY_OPERATION = "ERROR_FIRST_ELEMENT_OCCURRENCE_ONLY_OPERATION";

        public static readonly string ERROR_ELEMENT_MAX_OCCURS_EXCEEDED = "ERROR_ELEMENT_MAX_OCCURS_EXCEEDED";

        public static readonly string ERROR_DIMENSIONAL_TAXONOMY_PARSE_AND_VALIDATE = "ERROR_DIMENSIONAL_TAXONOMY_PARSE_AND_VALIDATE";

        public static readonly string ERROR_INVALID_DIMENSION = "ERROR_INVALID_DIMENSION";

        public static readonly string ERROR_INVALID_DIMENSION_DOMAIN = "ERROR_INVALID_DIMENSION_DOMAIN";

        public static readonly string ERROR_DIMENSION_DOMAIN_ALREADY_SPECIFIED = "ERROR_DIMENSION_DOMAIN_ALREADY_SPECIFIED";

        public static readonly string ERROR_INVALID_DIMENSION_DOMAINS_COMBINATION = "ERROR_INVALID_DIMENSION_DOMAINS_COMBINATION";

        public static readonly string ERROR_CONTEXT_SEGMENT_CREATE = "ERROR_CONTEXT_SEGMENT_CREATE";

        public static readonly string ERROR_TYPED_HYPERCUBE_DIMENSIONS_NOT_SUPPORTED = "ERROR_TYPED_HYPERCUBE_DIMENSIONS_NOT_SUPPORTED";

        public static readonly string ERROR_NO_SUCH_ELEMENT = "ERROR_NO_SUCH_ELEMENT";

        public static readonly string ERROR_UNIQUEID_PARSE = "ERROR_UNIQUEID_PARSE";

        public static readonly string ERROR_INSTANCE_DOCUMENT_AND_TAXONOMY_MISMATCH = "ERROR_INSTANCE_DOCUMENT_AND_TAXONOMY_MISMATCH";

        public static readonly string ERROR_DIRECTORY_PATH_SPECIFIED_BY_CONFIGURATION_PROPERTY_IS_NOT_ABSOLUTE = "ERROR_DIRECTORY_PATH_SPECIFIED_BY_CONFIGURATION_PROPERTY_IS_NOT_ABSOLUTE";

        public static readonly string ERROR_DIRECTORY_SPECIFIED_BY_CONFIGURATION_PROPERTY_DOES_NOT_EXIST = "ERROR_DIRECTORY_SPECIFIED_BY_CONFIGURATION_PROPERTY_DOES_NOT_EXIST";

        public static readonly string ERROR_UNSUPPORTED_TUPLE_COMPLEX_CONTENT = "ERROR_UNSUPPORTED_TUPLE_COMPLEX_CONTENT";

        public static readonly string ERROR_EXTENDED_LINK_ROLE_DOES_NOT_EXIST = "ERROR_EXTENDED_LINK_ROLE_DOES_NOT_EXIST";

        public static readonly string ERROR_MULTIPLE_CONTEXTS_SET_WITHIN_TUPLE = "ERROR_MULTIPLE_CONTEXTS_SET_WITHIN_TUPLE";

        public static readonly string ERROR_DOCUMENT_COPY_ELEMENT_ERROR = "ERROR_DOCUMENT_COPY_ELEMENT_ERROR";

        public static readonly string ERROR_DOCUMENT_COPY_NAMESPACE_PREFIX_ERROR = "ERROR_DOCUMENT_COPY_NAMESPACE_PREFIX_ERROR";

        public static readonly string ERROR_DOCUMENT_COPY_ERROR = "ERROR_DOCUMENT_COPY_ERROR";

        public static readonly string ERROR_INVALID_TAXONOMY_SET_PATH = "ERROR_INVALID_TAXONOMY_SET_PATH";

        public static readonly string ERROR_TUPLE_AND_ITEMS_CONTEXT_MISMATCH = "ERROR_TUPLE_AND_ITEMS_CONTEXT_MISMATCH";

        public static readonly string ERROR_ITEM_AND_TUPLE_CONTEXT_MISMATCH = "ERROR_ITEM_AND_TUPLE_CONTEXT_MISMATCH";
        private const long serialVersionUID = -966047599477214970L;
        /// <summary>
        /// Unlike the codes above this is a const, so its value is compiled into callers; it is the
        /// default severity stored by the first two constructors and has the same value as
        /// DRADATIXValidationError.SEVERITY_CODE_ERROR.
        /// </summary>
        public const string SEVERITY_CODE_ERROR = "Error";

        /// <summary>
        /// Stored as given and may be null; both ErrorCode and ShortDescription read it.
        /// </summary>
        private string errorCode;

        /// <summary>
        /// Same text that is passed to the base Exception, so DetailedDescription and Message
        /// return equal strings.
        /// </summary>
        private string detailedDescription;

        /// <summary>
        /// Stored by reference, not copied, so later changes the caller makes to its list show
        /// through Parameters; null stays null.
        /// </summary>
        private IList<string> parameters;

        /// <summary>
        /// Set to SEVERITY_CODE_ERROR by the first two constructors; the longest constructor and
        /// the setter accept any string, null included.
        /// </summary>
        private string severityCode;

        /// <summary>
        /// Created with the object and never replaced, so LocationPaths is never null; the
        /// constructors and the setter only change its contents.
        /// </summary>
        private IList<string> locationPaths = new List<string>();

        /// <summary>
        /// Message-only form with no inner exception, severity Error and no location paths.
        /// </summary>
        public DRADATIXException(string errorCode, string detailedDescription, IList<string> parameters)
            : base(detailedDescription) {
            this.errorCode = errorCode;
            this.detailedDescription = detailedDescription;
            this.parameters = parameters;

            this.severityCode = SEVERITY_CODE_ERROR;
        }

        /// <summary>
        /// As above, but cause becomes InnerException, so the original failure and its stack trace
        /// stay reachable.
        /// </summary>
        public DRADATIXException(string errorCode, string detailedDescription, IList<string> parameters, Exception cause)
            : base(detailedDescription, cause) {
            this.errorCode = errorCode;
            this.detailedDescription = detailedDescription;
            this.parameters = parameters;

            this.severityCode = SEVERITY_CODE_ERROR;
        }

        /// <summary>
        /// Full form for callers that need a non-default severity or location paths. A null
        /// severityCode is stored as is; a null locationPaths leaves the list empty.
        /// </summary>
        public DRADATIXException(string errorCode, string detailedDescription, IList<string> parameters, string severityCode, IList<string> locationPaths, Exception cause)
            : base(detailedDescription, cause) {

            this.errorCode = errorCode;
            this.detailedDescription = detailedDescription;
            this.parameters = parameters;
            this.severityCode = severityCode;

            // Entries are copied one by one into the owned list, so the caller's list can change
            // afterwards without effect; e.g. passing a two-item list and then clearing it still
            // leaves two paths here.
            if (locationPaths != null) {
                foreach (string locationPath in locationPaths) {
                    this.locationPaths.Add(locationPath);
                }
            }
        }

        public string ErrorCode {
            get { return errorCode; }
        }

        /// <summary>
        /// Returns the code itself, not a shortened text; ShortDescription and ErrorCode always
        /// give the same value.
        /// </summary>
        public string ShortDescription {
            get { return errorCode; }
        }

        public string DetailedDescription {
            get { return detailedDescription; }
        }

        /// <summary>
        /// Hands back the very list passed to the constructor, which may be null.
        /// </summary>
        public IList<string> Parameters {
            get { return parameters; }
        }

        /// <summary>
        /// Unlike the other properties, this one can be changed after construction.
        /// </summary>
        public string SeverityCode {
            get { return severityCode; }
            set { severityCode = value; }
        }

        public IList<string> LocationPaths {
            get { return locationPaths; }
            // Replaces the contents of the owned list, not the reference: it clears first, then
            // copies value, and null leaves it empty. Because the clear comes first, assigning
            // back the list this getter returned leaves it empty.
            set {
                locationPaths.Clear();

                if (value != null) {
                    foreach (string locationPath in value) {
                        locationPaths.Add(locationPath);
                    }
                }
            }
        }
    }
}
