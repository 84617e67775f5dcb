using System;

namespace ValvoVel.Dradatix.Xbrl.Logging.Impl
{
    /// <summary>
    /// Dradatix Xbrl Api Logging Message ID Constrtants.
    /// </summary>
    internal sealed class MessageIDs
    {
        #region Error Message ID Constants

        /// <summary>
        /// Error Message ID - Method illegal argument specifcation.
        /// </summary>
        public const String ERROR_ILLEGAL_ARGUMENT = "ERROR_ILLEGAL_ARGUMENT";

        
        /// <summary>
        /// Error Message ID - Method illegal state specified
        /// </summary>
        public const String ERROR_ILLEGAL_STATE = "ERROR_ILLEGAL_STATE";

        /// <summary>
        /// Error Message ID - Taxonomy loading error
        /// </summary>
        public const String ERROR_TAXONOMY_LOAD = "ERROR_TAXONOMY_LOAD";

        /// <summary>
        /// Error Message ID - Taxonomy serialization error
        /// </summary>
        public const String ERROR_TAXONOMY_SERIALISE = "ERROR_TAXONOMY_SERIALISE";
 
        /// <summary>
        /// Error Message ID - Taxonomy deserialization error
        /// </summary>
        public const String ERROR_TAXONOMY_DESERIALISE = "ERROR_TAXONOMY_DESERIALISE";

        /// <summary>
        /// Error Message ID - Saving timing data to a text file failure.
        /// </summary>
        public const String ERROR_TIMING_DATA_DUMP_TO_FILE = "ERROR_TIMING_DATA_DUMP_TO_FILE";


        /// <summary>
        /// Error Message ID - Trace file open error
        /// </summary>
        public const String ERROR_TRACE_FILE_OPEN = "ERROR_TRACE_FILE_OPEN";

        /// <summary>
        /// Error Message ID - XBRL processor setup error
        /// </summary>
        public const String ERROR_XBRL_PROCESSOR_SETUP = "ERROR_XBRL_PROCESSOR_SETUP";

        /// <summary>
        /// Error Message ID - XBRL processor transformer setup error
        /// </summary>
        public const String ERROR_XBRL_PROCESSOR_TRANSFORMER_SETUP = "ERROR_XBRL_PROCESSOR_TRANSFORMER_SETUP";

        /// <summary>
        /// Error Message ID - Configuration properties file loading error
        /// </summary>
        public const String ERROR_CONFIGURATION_PROPERTIES_FILE_LOAD = "ERROR_CONFIGURATION_PROPERTIES_FILE_LOAD";

        /// <summary>
        /// Error Message ID - Configuration properties file parsing error
        /// </summary>
        public const String ERROR_CONFIGURATION_PROPERTIES_FILE_PARSE = "ERROR_CONFIGURATION_PROPERTIES_FILE_PARSE";

        /// <summary>
        /// Error Message ID - Properties file load error
        /// </summary>
        public const String ERROR_PROPERTIES_FILE_LOAD = "ERROR_PROPERTIES_FILE_LOAD";

        /// <summary>
        /// Error Message ID - Properties file save error
        /// </summary>
        public const String ERROR_PROPERTIES_FILE_SAVE = "ERROR_PROPERTIES_FILE_SAVE";

        /// <summary>
        /// Error Message ID - Properties file parsing error
        /// </summary>
        public const String ERROR_PROPERTIES_FILE_PARSE = "ERROR_PROPERTIES_FILE_PARSE";

        /// <summary>
        /// Error Message ID - Report was not defined in the properties data
        /// </summary>
        public const String ERROR_REPORT_NOT_DEFINED = "ERROR_REPORT_NOT_DEFINED";

        /// <summary>
        /// Error Message ID - Create XML Document error
        /// </summary>
        public const String ERROR_DOCUMENT_CREATE = "ERROR_DOCUMENT_CREATE";


        /// <summary>
        /// Error Message ID - XBRL instance document production error
        /// </summary>
        public const String ERROR_XBRL_INSTANCE_DOCUMENT_PRODUCE = "ERROR_XBRL_INSTANCE_DOCUMENT_PRODUCE";

        /// <summary>
        /// Error Message ID - XBRL instance document loading error
        /// </summary>
        public const String ERROR_XBRL_INSTANCE_DOCUMENT_LOAD = "ERROR_XBRL_INSTANCE_DOCUMENT_LOAD";

        /// <summary>
        /// Error Message ID - XBRL instance document validation error
        /// </summary>
        public const String ERROR_XBRL_INSTANCE_DOCUMENT_VALIDATE = "ERROR_XBRL_INSTANCE_DOCUMENT_VALIDATE";

        /// <summary>
        /// Error Message ID - XBRL instance document file creation error
        /// </summary>
        public const String ERROR_XBRL_INSTANCE_DOCUMENT_FILE_CREATE = "ERROR_XBRL_INSTANCE_DOCUMENT_FILE_CREATE";

        /// <summary>
        /// Error Message ID - Required configuration property not defined
        /// </summary>
        public const String ERROR_REQUIRED_CONFIGURATION_PROPERTY_NOT_DEFINED = "ERROR_REQUIRED_CONFIGURATION_PROPERTY_NOT_DEFINED";

        /// <summary>
        /// Error Message ID - Invalid context identifier specification
        /// </summary>
        public const String ERROR_INVALID_CONTEXT_ID = "ERROR_INVALID_CONTEXT_ID";

        /// <summary>
        /// Error Message ID - Context identifier already in use
        /// </summary>
        public const String ERROR_CONTEXT_ID_ALREADY_IN_USE = "ERROR_CONTEXT_ID_ALREADY_IN_USE";

        /// <summary>
        /// Error Message ID - Invalid context entity identifier specification
        /// </summary>
        public const String ERROR_INVALID_CONTEXT_ENTITY_IDENTIFIER = "ERROR_INVALID_CONTEXT_ENTITY_IDENTIFIER";

        /// <summary>
        /// Error Message ID - Invalid context entity scheme specification
        /// </summary>
        public const String ERROR_INVALID_CONTEXT_ENTITY_SCHEME = "ERROR_INVALID_CONTEXT_ENTITY_SCHEME";

        /// <summary>
        /// Error Message ID - Invalid context entity segment specification
        /// </summary>
        public const String ERROR_INVALID_CONTEXT_SEGMENT = "ERROR_INVALID_CONTEXT_SEGMENT";

        /// <summary>
        /// Error Message ID - Invalid context scenario specification
        /// </summary>
        public const String ERROR_INVALID_CONTEXT_SCENARIO = "ERROR_INVALID_CONTEXT_SCENARIO";

        /// <summary>
        /// Error Message ID - Invalid measure specification
        /// </summary>
        public const String ERROR_INVALID_MEASURE = "ERROR_INVALID_MEASURE";

        /// <summary>
        /// Error Message ID - Invalid namespace prefix setting
        /// </summary>
        public const String ERROR_INVALID_NAMESPACE_PREFIX_SETTING = "ERROR_INVALID_NAMESPACE_PREFIX_SETTING";

        /// <summary>
        /// Error Message ID - Invalid unit identifier
        /// </summary>
        public const String ERROR_INVALID_UNIT_ID = "ERROR_INVALID_UNIT_ID";

        /// <summary>
        /// Error Message ID - Unit identifier already in use
        /// </summary>
        public const String ERROR_UNIT_ID_ALREADY_IN_USE = "ERROR_UNIT_ID_ALREADY_IN_USE";

        /// <summary>
        /// Error Message ID - Invalid duration period specification
        /// </summary>
        public const String ERROR_INVALID_DURATION_PERIOD = "ERROR_INVALID_DURATION_PERIOD";

        /// <summary>
        /// Error Message ID - Invalid duration period start date-time specification
        /// </summary>
        public const String ERROR_INVALID_DURATION_PERIOD_START_DATETIME = "ERROR_INVALID_DURATION_PERIOD_START_DATETIME";

        /// <summary>
        /// Error Message ID - Invalid duration period end date-time specification
        /// </summary>
        public const String ERROR_INVALID_DURATION_PERIOD_END_DATETIME = "ERROR_INVALID_DURATION_PERIOD_END_DATETIME";

        /// <summary>
        /// Error Message ID - Invalid duration period end date object specification
        /// </summary>
        public const String ERROR_INVALID_DURATION_PERIOD_END_DATE_OBJECT = "ERROR_INVALID_DURATION_PERIOD_END_DATE_OBJECT";

        /// <summary>
        /// Error Message ID - Invalid instant period date-time specification
        /// </summary>
        public const String ERROR_INVALID_INSTANT_PERIOD_DATETIME = "ERROR_INVALID_INSTANT_PERIOD_DATETIME";

        /// <summary>
        /// Error Message ID - Invalid pool size specification
        /// </summary>
        public const String ERROR_INVALID_POOL_SIZE = "ERROR_INVALID_POOL_SIZE";

        /// <summary>
        /// Error Message ID - Pool specified item does not exist in the pool
        /// </summary>
        public const String ERROR_POOL_ITEM_DOES_NOT_EXIST = "ERROR_POOL_ITEM_DOES_NOT_EXIST";

        /// <summary>
        /// Error Message ID - Mulitple property settings for the same report specified
        /// </summary>
        public const String ERROR_MULTIPLE_PROPERTY_SETTINGS_FOR_SAME_REPORT = "ERROR_MULTIPLE_PROPERTY_SETTINGS_FOR_SAME_REPORT";

        /// <summary>
        /// Error Message ID - Report proeprty settings already exist for report.
        /// </summary>
        public const String ERROR_REPORT_PROPERTY_SETTINGS_ALREADY_EXIST = "ERROR_REPORT_PROPERTY_SETTINGS_ALREADY_EXIST";

        /// <summary>
        /// Error Message ID - Report proeprty settings do not exist for report.
        /// </summary>
        public const String ERROR_REPORT_PROPERTIES_DO_NOT_EXIST = "ERROR_REPORT_PROPERTIES_DO_NOT_EXIST";

        /// <summary>
        /// Error Message ID - Item period type does not match the context period type.
        /// </summary>
        public const String ERROR_UNMATCHED_ITEM_AND_CONTEXT_PERIOD_TYPE = "ERROR_UNMATCHED_ITEM_AND_CONTEXT_PERIOD_TYPE";

        /// <summary>
        /// Error Message ID - Invalid operation on tuple (content) method specification.
        /// </summary>
        public const String ERROR_INVALID_OPERATION_ON_TUPLE = "ERROR_INVALID_OPERATION_ON_TUPLE";

        /// <summary>
        /// Error Message ID - Invalid operation on non-numeric item method specification.
        /// </summary>
        public const String ERROR_NUMERIC_ITEM_ONLY_OPERATION = "ERROR_NUMERIC_ITEM_ONLY_OPERATION";

        /// <summary>
        /// Error Message ID - Invalid operation on numeric item method specification.
        /// </summary>
        public const String ERROR_NON_NUMERIC_ITEM_ONLY_OPERATION = "ERROR_NON_NUMERIC_ITEM_ONLY_OPERATION";

        /// <summary>
        /// Error Message ID - Invalid operation on non-fraction type item method specification.
        /// </summary>
        public const String ERROR_FRACTION_TYPE_ITEM_ONLY_OPERATION = "ERROR_FRACTION_TYPE_ITEM_ONLY_OPERATION";

        /// <summary>
        /// Error Message ID - Invalid operation on non-tuple (parent/content) item method specification.
        /// </summary>
        public const String ERROR_TUPLE_ONLY_OPERATION = "ERROR_TUPLE_ONLY_OPERATION";

        /// <summary>
        /// Error Message ID - Coded for processing of numeric items with precision not supported by the
        /// processor.
        /// </summary> 
        public const String ERROR_PRECISION_ATTRIBUTE_NOT_ALLOWED = "ERROR_PRECISION_ATTRIBUTE_NOT_ALLOWED";

        /// <summary>
        /// Error Message ID - Invalid decimals attribute setting on monetary numeric item.
        /// </summary> 
        public const String ERROR_DECIMALS_ATTRIBUTE_NOT_ALLOWED = "ERROR_DECIMALS_ATTRIBUTE_NOT_ALLOWED";

        /// <summary>
        /// Error Message ID - Context specification error
        /// </summary>
        public const String ERROR_ILLEGAL_CONTEXT = "ERROR_ILLEGAL_CONTEXT";

        /// <summary>
        /// Error Message ID - Context segment specification error
        /// </summary>
        public const String ERROR_ILLEGAL_CONTEXT_SEGMENT = "ERROR_ILLEGAL_CONTEXT_SEGMENT";


        /// <summary>
        /// Error Message ID - Unit specification error
        /// </summary>
        public const String ERROR_ILLEGAL_UNIT = "ERROR_ILLEGAL_UNIT";

        /// <summary>
        /// Error Message ID - Illegal default monetary unit specification error
        /// </summary>
        public const String ERROR_ILLEGAL_DEFAULT_MONETARY_UNIT = "ERROR_ILLEGAL_DEFAULT_MONETARY_UNIT";

        /// <summary>
        /// Error Message ID - Invalid default monetary unit type specification error
        /// </summary>
        public const String ERROR_INVALID_DEFAULT_MONETARY_UNIT_TYPE = "ERROR_INVALID_DEFAULT_MONETARY_UNIT_TYPE";

        /// <summary>
        /// Error Message ID - Invalid item value specification error
        /// </summary>
        public const String ERROR_INVALID_ITEM_VALUE = "ERROR_INVALID_ITEM_VALUE";

        /// <summary>
        /// Error Message ID - Invalid attribute setting error
        /// </summary>
        public const String ERROR_INVALID_ATTRIBUTE_SETTING = "ERROR_INVALID_ATTRIBUTE_SETTING";
        
        /// <summary>
        /// Error Message ID - Invalid default numeric decimals value error
        /// </summary>
        public const String ERROR_INVALID_DEFAULT_NUMERIC_DECIMALS_VALUE = "ERROR_INVALID_DEFAULT_NUMERIC_DECIMALS_VALUE";

        /// <summary>
        /// Error Message ID - Invalid default numeric precision value error
        /// </summary>
        public const String ERROR_INVALID_DEFAULT_NUMERIC_PRECISION_VALUE = "ERROR_INVALID_DEFAULT_NUMERIC_PRECISION_VALUE";

        /// <summary>
        /// Error Message ID - First element ocurrence only operation error
        /// </summary>
        public const String ERROR_FIRST_ELEMENT_OCCURRENCE_ONLY_OPERATION = "ERROR_FIRST_ELEMENT_OCCURRENCE_ONLY_OPERATION";

        /// <summary>
        /// Error Message ID - Element maximum occurence exceeded error
        /// </summary>
        public const String ERROR_ELEMENT_MAX_OCCURS_EXCEEDED = "ERROR_ELEMENT_MAX_OCCURS_EXCEEDED";

        /// <summary>
        /// Error Message ID - Error preparing model
        /// </summary>
        public const String ERROR_DIMENSIONAL_TAXONOMY_PARSE_AND_VALIDATE = "ERROR_DIMENSIONAL_TAXONOMY_PARSE_AND_VALIDATE";

        /// <summary>
        /// Error Message ID - Invalid dimension value error
        /// </summary>
        public const String ERROR_INVALID_DIMENSION = "ERROR_INVALID_DIMENSION";

        /// <summary>
        /// Error Message ID - Invalid dimension domain value error
        /// </summary>
        public const String ERROR_INVALID_DIMENSION_DOMAIN = "ERROR_INVALID_DIMENSION_DOMAIN";

        /// <summary>
        /// Error Message ID - Dimension domain already specified error
        /// </summary>
        public const String ERROR_DIMENSION_DOMAIN_ALREADY_SPECIFIED = "ERROR_DIMENSION_DOMAIN_ALREADY_SPECIFIED";

        /// <summary>
        /// Error Message ID - Invalid dimension domains combination error
        /// </summary>
        public const String ERROR_INVALID_DIMENSION_DOMAINS_COMBINATION = "ERROR_INVALID_DIMENSION_DOMAINS_COMBINATION";

        /// <summary>
        /// Error Message ID - Context segment error
        /// </summary>
        public const String ERROR_CONTEXT_SEGMENT_CREATE = "ERROR_CONTEXT_SEGMENT_CREATE";

        /// <summary>
        /// Error Message ID - Typed hypercube dimensions not supported error
        /// </summary>
        public const String ERROR_TYPED_HYPERCUBE_DIMENSIONS_NOT_SUPPORTED = "ERROR_TYPED_HYPERCUBE_DIMENSIONS_NOT_SUPPORTED";

        /// <summary>
        /// Error Message ID - Attempt to specify non-existent report element report error.
        /// </summary>
        public const String ERROR_NO_SUCH_ELEMENT = "ERROR_NO_SUCH_ELEMENT";

        /// <summary>
        /// Error Message ID - Unique ID parse report error.
        /// </summary>
        public const String ERROR_UNIQUEID_PARSE = "ERROR_UNIQUEID_PARSE";

        /// <summary>
        /// Error Message ID - Error relating instance document content to taxonomies.
        /// </summary>
        public const String ERROR_INSTANCE_DOCUMENT_AND_TAXONOMY_MISMATCH = "ERROR_INSTANCE_DOCUMENT_AND_TAXONOMY_MISMATCH";

        /// <summary>
        /// Error Message ID - Directory path specified by configuration parameter not absolute.
        /// </summary>
        public const String ERROR_DIRECTORY_PATH_SPECIFIED_BY_CONFIGURATION_PROPERTY_IS_NOT_ABSOLUTE = "ERROR_DIRECTORY_PATH_SPECIFIED_BY_CONFIGURATION_PROPERTY_IS_NOT_ABSOLUTE";

        /// <summary>
        /// Error Message ID - Directory specified by configuration parameter does not exist.
        /// </summary>
        public const String ERROR_DIRECTORY_SPECIFIED_BY_CONFIGURATION_PROPERTY_DOES_NOT_EXIST = "ERROR_DIRECTORY_SPECIFIED_BY_CONFIGURATION_PROPERTY_DOES_NOT_EXIST";

        /// <summary>
        /// Error Message ID - Unsupported tuple complex contenet model error.
        /// </summary>
        public const String ERROR_UNSUPPORTED_TUPLE_COMPLEX_CONTENT = "ERROR_UNSUPPORTED_TUPLE_COMPLEX_CONTENT";

        /// <summary>
        /// Error Message ID - Extended link role does not exist error.
        /// </summary>
        public const String ERROR_EXTENDED_LINK_ROLE_DOES_NOT_EXIST = "ERROR_EXTENDED_LINK_ROLE_DOES_NOT_EXIST";

        /// <summary>
        /// Error Message ID - Multiple contexts specified within tuple error.
        /// </summary>
        public const String ERROR_MULTIPLE_CONTEXTS_SET_WITHIN_TUPLE = "ERROR_MULTIPLE_CONTEXTS_SET_WITHIN_TUPLE";

        /// <summary>
        /// Error Message ID - Error when copying XML document element (creating empty deep copy of document).
        /// </summary>
        public const String ERROR_DOCUMENT_COPY_ELEMENT_ERROR = "ERROR_DOCUMENT_COPY_ELEMENT_ERROR";

        /// <summary>
        /// Error Message ID - Error when copying XML document namespace prefix declaration to a document
        /// element (creating empty deep copy of document).
        /// </summary>
        public const String ERROR_DOCUMENT_COPY_NAMESPACE_PREFIX_ERROR = "ERROR_DOCUMENT_COPY_NAMESPACE_PREFIX_ERROR";

        /// <summary>
        /// Error Message ID - Error when copying XML document (creating empty deep copy of document). 
        /// </summary>
        public const String ERROR_DOCUMENT_COPY_ERROR = "ERROR_DOCUMENT_COPY_ERROR";

        /// <summary>
        /// Error Message ID - Taxonomy set path specification error.
        /// </summary>
        public const String ERROR_INVALID_TAXONOMY_SET_PATH = "ERROR_INVALID_TAXONOMY_SET_PATH";

        /// <summary>
        /// Error Message ID - Tuple context and contained items context mismatch.
        /// </summary>
        public const String ERROR_TUPLE_AND_ITEMS_CONTEXT_MISMATCH = "ERROR_TUPLE_AND_ITEMS_CONTEXT_MISMATCH";

        /// <summary>
        /// Error Message ID - Item context and containing tuple context mismatch.
        /// </summary>
        public const String ERROR_ITEM_AND_TUPLE_CONTEXT_MISMATCH = "ERROR_ITEM_AND_TUPLE_CONTEXT_MISMATCH";

        #endregion Error Message ID Constants
        
        #region Informational Message ID Constants
        
        /// <summary>
        /// Information Message ID - Maximum report resources pool size reached
        /// </summary>
        public const String INFO_MAX_REPORT_RESOURCES_POOL_SIZE = "INFO_MAX_REPORT_RESOURCES_POOL_SIZE";

        /// <summary>
        /// Information Message ID - Parse XBRL
        /// </summary>
        public const String INFO_XBRL_PARSE = "INFO_XBRL_PARSE";

        /// <summary>
        /// Information Message ID - Dimensional validate XBRL
        /// </summary>
        public const String INFO_XBRL_DIMENSIONAL_VALIDATE = "INFO_XBRL_DIMENSIONAL_VALIDATE";

        #endregion Informational Message ID Constants 
        
        #region Warning Message ID Constants
        
        /// <summary>
        /// Warning Message ID - XBRL parsing error.
        /// </summary>
        public const String WARNING_XBRL_PARSE_ERROR = "WARNING_XBRL_PARSE_ERROR";

        /// <summary>
        /// Warning Message ID - XBRL parsing has not been successfully completed.
        /// </summary>
        public const String WARNING_XBRL_PARSE = "WARNING_XBRL_PARSE";

        /// <summary>
        /// Warning Message ID - XBRL dimensional validation error.
        /// </summary>
        public const String WARNING_XBRL_DIMENSIONAL_VALIDATE_ERROR = "WARNING_XBRL_DIMENSIONAL_VALIDATE_ERROR";

        /// <summary>
        /// Warning Message ID - XBRL dimensional validation has not been successfully completed.
        /// </summary>
        public const String WARNING_XBRL_DIMENSIONAL_VALIDATE = "WARNING_XBRL_DIMENSIONAL_VALIDATE";
        
        /// <summary>
        /// Warning Message ID - Invalid maximum pool size configuration property value warning.
        /// </summary>
        public const String WARNING_INVALID_MAX_POOL_SIZE_CONFIGURATION_PROPERTY_VALUE = "WARNING_INVALID_MAX_POOL_SIZE_CONFIGURATION_PROPERTY_VALUE";
        
        /// <summary>
        /// Warning Message ID - Properties file parsing error
        /// </summary>
        public const String WARNING_CONFIGURATION_PROPERTIES_FILE_PARSE = "WARNING_CONFIGURATION_PROPERTIES_FILE_PARSE";

        /// <summary>
        /// Warning Message ID - Properties file parsing error
        /// </summary>
        public const String WARNING_PROPERTIES_FILE_PARSE = "WARNING_PROPERTIES_FILE_PARSE";

        /// <summary>
        /// Warning Message ID - Properties file reload
        /// </summary>
        public const String WARNING_PROPERTIES_FILE_RELOAD = "WARNING_PROPERTIES_FILE_RELOAD";

        /// <summary>
        /// Warning Message ID - Properties file does not exist for reload
        /// </summary>
        public const String WARNING_PROPERTIES_FILE_DOES_NOT_EXIST_FOR_RELOAD = "WARNING_PROPERTIES_FILE_DOES_NOT_EXIST_FOR_RELOAD";

        /// <summary>
        /// Warning Message ID - Force cache of report resources to be reloaded
        /// </summary>
        public const String WARNING_CACHED_REPORT_RESOURCES_RELOAD = "WARNING_CACHED_REPORT_RESOURCES_RELOAD";

        /// <summary>
        /// Warning Message ID - Unsupported tuple complex contenet model error.
        /// </summary>
        public const String WARNING_UNSUPPORTED_TUPLE_COMPLEX_CONTENT_MODEL = "WARNING_UNSUPPORTED_TUPLE_COMPLEX_CONTENT_MODEL";

        /// <summary>
        /// Warning Message ID - Unrecognised XML element within instance document.
        /// </summary>
        public const String WARNING_UNRECOGNISED_INSTANCE_DOCUMENT_ELEMENT = "WARNING_UNRECOGNISED_INSTANCE_DOCUMENT_ELEMENT";


        /// <summary>
        /// Warning Message ID - Error when copying XML document element (creating empty deep copy of document).
        /// </summary>
        public const String WARNING_DOCUMENT_COPY_ELEMENT_ERROR = "WARNING_DOCUMENT_COPY_ELEMENT_ERROR";

        /// <summary>
        /// Warning Message ID - Error when copying XML document namespace prefix declaration to a document
        /// element (creating empty deep copy of document).
        /// </summary>
        public const String WARNING_DOCUMENT_COPY_NAMESPACE_PREFIX_ERROR = "WARNING_DOCUMENT_COPY_NAMESPACE_PREFIX_ERROR";

        #endregion Warning Messge ID Constants
        
        #region Debug Message ID Constants
        
        /// <summary>
        /// Debug Message ID - Properties file document builder factory.
        /// </summary>
        public const String DEBUG_PROPERTIES_PARSER_DOCUMENT_BUILDER_FACTORY = "DEBUG_PROPERTIES_PARSER_DOCUMENT_BUILDER_FACTORY";

        /// <summary>
        /// Debug Message ID - Indicates extended link type element has been located and is being processed.
        /// </summary>
        public const String DEBUG_PROCESS_LINKBASE_XXXX = "DEBUG_PROCESS_LINKBASE_XXXX";

        #endregion Debug Message ID Constants


        #region Timing Message ID Constants

        /// <summary>
        /// Timing Data ID - Timing data output dump header.
        /// </summary>
        public const String TIMING_DATA_HEADER = "TIMING_DATA_HEADER";

        /// <summary>
        /// Timing Data ID - Timing data output.
        /// </summary>
        public const String TIMING_DATA_OUTPUT = "TIMING_DATA_OUTPUT";

        #endregion Timing Message ID Constants

        #region Constructor
        
        /// <summary>
        /// Dradatix Xbrl Api Logging Message ID Constructor.
        /// </summary>
        private MessageIDs() { }
        #endregion Constructor
    }
}
