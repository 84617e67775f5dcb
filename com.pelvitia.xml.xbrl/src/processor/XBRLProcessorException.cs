/*
 * Defines an exception type that identifies each reported condition either by a free-text message
 * or by an integer code, along with the full table of those codes. The string constructor keeps
 * the caller's text as the message. The numeric constructor stores a code, replacement strings and
 * supplement objects, and also adds the code to HResult. Message then branches on the code: the
 * user-defined code returns the base text, and any other code asks MessageCreator to build text
 * from the code and the replacement strings. Alias constants, the two nested classes and the PROP_
 * getters all expose these same numeric values under other names or through an instance.
 */
using System;
using System.Runtime.InteropServices;
using com.pelvitia.xml.xbrl.processor.mes;

namespace com.pelvitia.xml.xbrl.processor
{

    // ================================================== //
    //   Class: XBRLProcessorException                    //
    // ================================================== //

	/// <summary>
	/// Class <c>XBRLProcessorException</c>.
	/// </summary>

    [
     Guid("89520FFB-FE80-342E-975A-B5F266925E65")
    ]
    
    public class XBRLProcessorException: Exception, IXBRLProcessorException{
	
	//==========================================================
	
	public const int ERROR_UNKNOWN                                        =     0;
	/// <summary>
	/// Value 1 is the marker the Message getter tests for to return the base exception text instead
	/// of a generated one, and InitBlock starts every instance with it. Giving another condition
	/// this value, or changing it, changes how Message is produced for every exception built from a
	/// plain string.
	/// </summary>
	public const int ERROR_USER_DEFINED                                   =     1;

	/// <summary>
	/// Progress-message codes run from 4097 to 4117 with 4106 and 4107 unused. Each severity group
	/// below sits in its own numeric band, so the band a value falls in matches the prefix of its
	/// name.
	/// </summary>
	public const int MESSAGE_LOAD_TAXONOMY                                =  4097;
	public const int MESSAGE_LOAD_LINKBASE                                =  4098;
	public const int MESSAGE_LOAD_DOCUMENT                                =  4099;
	public const int MESSAGE_SAVE_XML_SCHEMA                              =  4100;
	public const int MESSAGE_SAVE_LINKBASE                                =  4101;
	public const int MESSAGE_SAVE_INSTANCE                                =  4102;
    	public const int MESSAGE_CREATE_XBRL_DATA                             =  4103;
	public const int MESSAGE_CREATE_LINK_DATA                             =  4104;
	public const int MESSAGE_CREATE_XBRL_DATA_FINISHED                    =  4105;
    	public const int MESSAGE_PROCESS_LINKS_SS                             =  4108;
	public const int MESSAGE_ANALYZE_LINKBASE_REFS                        =  4109;
	public const int MESSAGE_ANALYZE_LINKS_OF_TAXONOMY                    =  4110;
	public const int MESSAGE_ANALYZE_LINKS_OF_LINKBASE                    =  4111;
	public const int MESSAGE_ANALYZE_LINKS_OF_INSTANCE                    =  4112;
	public const int MESSAGE_APPEND_RESOURCE                              =  4113;
	public const int MESSAGE_EMBED_INSTANCE                               =  4114;
	public const int MESSAGE_SERIALIZE_XBRL_DOCUMENT                      =  4115;
	public const int MESSAGE_DESERIALIZE_XBRL_DOCUMENT                    =  4116;
	public const int MESSAGE_IMPORT_XBRL_DOCUMENT                         =  4117;
	
	/// <summary>
	/// Warning codes are 8193, 8195, 8197 and 8198; the gaps are simply values with no constant.
	/// </summary>
	public const int WARNING_IGNORE_ELEMENT                               =  8193;
	public const int WARNING_NO_COUNTER_ARC                               =  8195;
	public const int WARNING_ROOT_NOT_SPECIFIED                           =  8197;
	public const int WARNING_ROOT_SPECIFIED                               =  8198;

	/// <summary>
	/// Error codes run from 12289 to 12302 with 12292 unused.
	/// </summary>
	public const int ERROR_INVALID_VALUE_OF_PROPERTY                      = 12289;
	public const int ERROR_UNKNOWN_PROPERTY                               = 12290;
	public const int ERROR_WRONG_ROLE_ATTRIBUTE                           = 12291;
	public const int ERROR_INVALID_CALCULATION_ELEMENT                    = 12293;
	public const int ERROR_CONTEXT_TYPE_NOT_IDENTICAL                     = 12294;
	public const int ERROR_ITEM_NOT_DEFINED                               = 12295;
	public const int ERROR_CONTEXT_ID_NOT_FOUND                           = 12296;
	public const int ERROR_FOOTNOTE_NOT_LINKED                            = 12297;
	public const int ERROR_ORDER_ATTRIBUTE_NOT_FOUND                      = 12298;
	public const int ERROR_WEIGHT_ATTRIBUTE_NOT_FOUND                     = 12299;
	public const int ERROR_ID_REFERENCE_NOT_FOUND                         = 12300;
	public const int ERROR_PARSER_MUST_BE_NAMESPACE_AWARE                 = 12301;
	public const int ERROR_XLINK_ERROR                                    = 12302;

	/// <summary>
	/// Fatal codes are listed by topic, not by value, so neighbouring lines need not hold
	/// neighbouring numbers. A new code therefore has to be checked against the whole list, not
	/// just the lines around it. Message and HResult depend only on the number, so two names that
	/// share a value cannot be told apart once thrown.
	/// </summary>
	public const int FATAL_ERROR_NO_INSTANCE_INFORMATION                  = 16386;
	public const int FATAL_ERROR_NO_SYSTEM_ID_OF_TAXONOMY                 = 16387;
	public const int FATAL_ERROR_NO_SYSTEM_ID_OF_LINKBASE                 = 16388;
	public const int FATAL_ERROR_NO_SYSTEM_ID_OF_INSTANCE                 = 16389;
	public const int FATAL_ERROR_NO_TARGET_NAMESPACE_OF_TAXONOMY          = 16390;
	public const int FATAL_ERROR_NO_NAMESPACE_OR_SCHEMA_LOCATION_ATTRIBUTE= 16391;
	public const int FATAL_ERROR_NO_ENTITY_ELEMENT                        = 16393;
	public const int FATAL_ERROR_NO_IDENTIFIER_ELEMENT                    = 16394;
	public const int FATAL_ERROR_NO_PERIOD_ELEMENT                        = 16396;
	public const int FATAL_ERROR_NO_UNIT_ELEMENT                          = 16397;

	/// <summary>
	/// These four take 16412 to 16415, after the 16398 to 16411 block that is listed below them.
	/// </summary>
	public const int FATAL_ERROR_NO_ID_ATTRIBUTE_IN_NUMERIC_CONTEXT       = 16412;
	public const int FATAL_ERROR_NO_PRECISION_ATTRIBUTE_IN_NUMERIC_CONTEXT= 16413;
	public const int FATAL_ERROR_NO_CWA_ATTRIBUTE_IN_NUMERIC_CONTEXT      = 16414;
	public const int FATAL_ERROR_NO_ID_ATTRIBUTE_IN_NON_NUMERIC_CONTEXT   = 16415;

	public const int FATAL_ERROR_LABEL_OF_RESOURCE_IS_NULL                = 16398;
	public const int FATAL_ERROR_LABEL_OF_LOCATOR_IS_NULL                 = 16399;
	public const int FATAL_ERROR_ARCROLE_OF_ARC_IS_NULL                   = 16400;
	public const int FATAL_ERROR_TAXONOMY_ALREADY_IMPORTED                = 16401;
	public const int FATAL_ERROR_NO_TAXONOMY_INFORMATION                  = 16402;
    	/// <summary>
    	/// Its value is 16440, well above the 16402 and 16405 around it, so reading values off the
    	/// layout misleads.
    	/// </summary>
    	public const int FATAL_ERROR_NO_LINKBASE_INFORMATION                  = 16440;
	public const int FATAL_ERROR_CAN_NOT_GET_LINKBASE_INFORMATION         = 16405;
	public const int FATAL_ERROR_LOCATOR_HAS_NO_HREF_ATTRIBUTE            = 16406;
	public const int FATAL_ERROR_LOCATED_RESOURCE_NOT_FOUND               = 16407;
	public const int FATAL_ERROR_TAXONOMY_INFORMATION_NOT_FOUND           = 16409;
    	public const int FATAL_ERROR_LINKBASE_INFORMATION_NOT_FOUND           = 16410;
	
	public const int FATAL_ERROR_INVALID_SCHEMA_LOCATION_ATTRIBUTE        = 16411;
	public const int FATAL_ERROR_INVALID_PERIOD_FORMAT                    = 16419;
	public const int FATAL_ERROR_INVALID_UNIT_FORMAT                      = 16420;

	public const int FATAL_ERROR_ORDER_MUST_BE_NON_NEGATIVE_DECIMAL       = 16421;
	public const int FATAL_ERROR_WEIGHT_MUST_BE_DECIMAL                   = 16430;
	public const int FATAL_ERROR_PRIORITY_MUST_BE_INTEGER                 = 16431;
	public const int FATAL_ERROR_PRECISION_MUST_BE_POSITIVE_INTEGER       = 16432;

	public const int FATAL_ERROR_UNKNOWN_LINK_TYPE                        = 16422;
	public const int FATAL_ERROR_UNKNOWN_ARCROLE                          = 16425;

	public const int FATAL_ERROR_NO_ID_ATTRIBUTE_IN_ELEMENT               = 16427;
	public const int FATAL_ERROR_NO_NAME_ATTRIBUTE_IN_ELEMENT             = 16428;
	/// <summary>
	/// The pseudo-XPath and link-data codes form a separate run from 16640 to 16644, apart from the
	/// 16386 to 16455 fatal band.
	/// </summary>
	public const int FATAL_ERROR_INVALID_PSEUDO_XPATH                     = 16640;
	public const int FATAL_ERROR_INVALID_LOCATION_STEP                    = 16641;

	public const int FATAL_ERROR_ELEMENT_NOT_FOUND_IN_LINK_DATA           = 16642;
	public const int FATAL_ERROR_SAME_ELEMENT_IS_USED_IN_DIFFERENT_LINK_DATA= 16643;
	public const int FATAL_ERROR_NO_LINK_INFORMATION                      = 16644;

	public const int FATAL_ERROR_LOOP_OF_LINK                             = 16433;
	public const int FATAL_ERROR_NO_LOCAL_NAME_IN_PART_ELEMENT            = 16434;
	public const int FATAL_ERROR_UNKNOWN_USE                              = 16436;
	public const int FATAL_ERROR_UNKNOWN_OPERATOR_NAME                    = 16437;
	public const int FATAL_ERROR_UNKNOWN_BALANCE                          = 16438;
	public const int FATAL_ERROR_CONTENT_HANDLER_NOT_SET                  = 16439;

	public const int FATAL_ERROR_FROM_AND_TO_OF_ARC_ARE_SAME              = 16442;
    	public const int FATAL_ERROR_DOCUMENT_IS_NOT_TAXONOMY                 = 16443;
	public const int FATAL_ERROR_DOCUMENT_IS_NOT_LINKBASE                 = 16444;
    	public const int FATAL_ERROR_DOCUMENT_IS_NOT_INSTANCE                 = 16445;

    	public const int FATAL_ERROR_CWA_MUST_BE_TRUE_OR_FALSE                = 16446;
    	public const int FATAL_ERROR_DATAMODEL_CREATION_ERROR                 = 16448;
    	public const int FATAL_ERROR_SAME_LOCATOR_IS_USED                     = 16449;

    	public const int FATAL_ERROR_ARCS_HAVE_SAME_FROM_AND_TO               = 16450;
    	public const int FATAL_ERROR_SERIALIZED_DATA_IS_NOT_XBRL_DOCUMENT     = 16451;
    	public const int FATAL_ERROR_NO_SYSTEM_ID_OF_SOURCE                   = 16452;
    	public const int FATAL_ERROR_ARCROLE_DOES_NOT_CONFORM_TO_ARC_DIRECTION= 16453;
    	
    	public const int FATAL_ERROR_ABSTRACT_MUST_BE_TRUE_OR_FALSE           = 16454;
    	public const int FATAL_ERROR_NO_NAMESPACE_DEFINITION                  = 16455;

	/// <summary>
	/// The two codes with the OTHER_ERROR prefix use 20481 and 20482.
	/// </summary>
	public const int OTHER_ERROR_ELEMENT_NOT_FOUND                        = 20481;
    	public const int OTHER_ERROR_ROOT_MUST_BE_SINGLE                      = 20482;

    	/// <summary>
    	/// This value is outside every band used by the other constants, and it is listed before
    	/// ERROR_FRAMEWORK_IS_NOT_SUPPORTED even though its value is larger.
    	/// </summary>
    	public const int FATAL_ERROR_USING_TERM_OF_VALIDITY_EXPIRED           = 39321;
	
	/// <summary>
	/// Its value 28672 also lies between the other bands rather than in the 12289 to 12302 error
	/// band that its ERROR_ prefix would suggest.
	/// </summary>
	public const int ERROR_FRAMEWORK_IS_NOT_SUPPORTED                     = 28672;

	/// <summary>
	/// Names under which the instance document maker reports its fatal errors.
	/// </summary>
	public const int NULL_INSTANCE_INFORMATION       = FATAL_ERROR_NO_INSTANCE_INFORMATION;
	/// <summary>
	/// Each alias equals a primary constant, so an exception thrown with either name has the same
	/// Code, the same HResult offset and the same generated Message. For example, NULL_DOCUMENT_URI
	/// and FATAL_ERROR_NO_SYSTEM_ID_OF_INSTANCE are both 16389, and a handler that switches on Code
	/// reaches the same branch for both.
	/// </summary>
	public const int NULL_DOCUMENT_URI               = FATAL_ERROR_NO_SYSTEM_ID_OF_INSTANCE;
	public const int NULL_TAXONOMY_URI               = FATAL_ERROR_NO_SYSTEM_ID_OF_TAXONOMY;
	public const int NULL_LINKBASE_URI               = FATAL_ERROR_NO_SYSTEM_ID_OF_LINKBASE;
	public const int ILLEGAL_TARGET_TAXONOMY         = FATAL_ERROR_NO_TARGET_NAMESPACE_OF_TAXONOMY;
	public const int NULL_NUMERIC_CONTEXT_ID         = FATAL_ERROR_NO_ID_ATTRIBUTE_IN_NUMERIC_CONTEXT;
	public const int NULL_NON_NUMERIC_CONTEXT_ID     = FATAL_ERROR_NO_ID_ATTRIBUTE_IN_NON_NUMERIC_CONTEXT;
	public const int NULL_ELEMENT_NAME               = FATAL_ERROR_NO_NAME_ATTRIBUTE_IN_ELEMENT;
	public const int ILLEGAL_ITEM_XPATH              = FATAL_ERROR_INVALID_PSEUDO_XPATH;
	/// <summary>
	/// Two similar-looking aliases point at different codes and stay distinct. DUPLICATE_LABEL_PAIR
	/// is 16450, while ILLEGAL_ARC_DIRECTION below is 16442.
	/// </summary>
	public const int DUPLICATE_LABEL_PAIR            = FATAL_ERROR_ARCS_HAVE_SAME_FROM_AND_TO;
	public const int NULL_ARCS_EXPRESSION            = FATAL_ERROR_NO_LINK_INFORMATION;
	public const int NULL_LOCATOR_LABEL              = FATAL_ERROR_LABEL_OF_LOCATOR_IS_NULL;
	public const int NULL_RESOURCE_LABEL             = FATAL_ERROR_LABEL_OF_RESOURCE_IS_NULL;
	public const int NULL_ARC_ROLE                   = FATAL_ERROR_ARCROLE_OF_ARC_IS_NULL;
	public const int UNDEFINED_ARCROLE               = FATAL_ERROR_UNKNOWN_ARCROLE;
	public const int ILLEGAL_ARC_DIRECTION           = FATAL_ERROR_FROM_AND_TO_OF_ARC_ARE_SAME;
	public const int NULL_CONTEXT_ENTITY             = FATAL_ERROR_NO_ENTITY_ELEMENT;
	public const int NULL_CONTEXT_PERIOD             = FATAL_ERROR_NO_PERIOD_ELEMENT;
	/// <summary>
	/// A missing period value is reported with the invalid-period-format code 16419. A handler
	/// therefore cannot tell it apart from a badly formatted period.
	/// </summary>
	public const int NULL_CONTEXT_PERIOD_VALUE       = FATAL_ERROR_INVALID_PERIOD_FORMAT;
	public const int NULL_NUMERIC_CONTEXT_UNIT       = FATAL_ERROR_NO_UNIT_ELEMENT;
	public const int NULL_NUMERIC_CONTEXT_UNIT_VALUE = FATAL_ERROR_INVALID_UNIT_FORMAT;

	/// <summary>
	/// Names under which the taxonomy processor reports its progress messages.
	/// </summary>
	public sealed class InfoMessageId
	{
		/// <summary>
		/// The numeric suffixes do not follow value order. INFO_ID_XBRLTAXONOMYPROCESSOR_01 is
		/// 4103, while _03 is 4097, the lowest message code. These are const values, so they can be
		/// used as switch labels alongside the outer constants.
		/// </summary>
		public const int INFO_ID_XBRLTAXONOMYPROCESSOR_01 = MESSAGE_CREATE_XBRL_DATA;
		public const int INFO_ID_XBRLTAXONOMYPROCESSOR_02 = MESSAGE_CREATE_XBRL_DATA_FINISHED;
		public const int INFO_ID_XBRLTAXONOMYPROCESSOR_03 = MESSAGE_LOAD_TAXONOMY;
		public const int INFO_ID_XBRLTAXONOMYPROCESSOR_04 = MESSAGE_SAVE_LINKBASE;
		public const int INFO_ID_XBRLTAXONOMYPROCESSOR_05 = MESSAGE_SAVE_XML_SCHEMA;
		public const int INFO_ID_XBRLTAXONOMYPROCESSOR_06 = MESSAGE_LOAD_LINKBASE;
		public const int INFO_ID_XBRLTAXONOMYPROCESSOR_07 = MESSAGE_PROCESS_LINKS_SS;
		public const int INFO_ID_XBRLTAXONOMYPROCESSOR_08 = MESSAGE_ANALYZE_LINKBASE_REFS;
		public const int INFO_ID_XBRLTAXONOMYPROCESSOR_09 = MESSAGE_CREATE_LINK_DATA;
	}

	/// <summary>
	/// Names under which the taxonomy processor reports its warnings, errors and fatal errors.
	/// </summary>
	public sealed class WarnMessageId
	{
		/// <summary>
		/// The class name does not limit severity. Its entries span the warning band (8193), the
		/// error band (12302, 12291) and the fatal band (16387 to 16455). Code alone, not
		/// membership in this class, tells what kind of condition was raised.
		/// </summary>
		public const int MES12W01_ELEMENT_NAME_ATT_IS_NULL               = WARNING_IGNORE_ELEMENT;
		public const int MES12W10_TAXONOMY_LOADER_ERROR                  = ERROR_XLINK_ERROR;
		public const int MES12X00_INSTANCE_LOAD_FAILED                   = FATAL_ERROR_DATAMODEL_CREATION_ERROR;
		/// <summary>
		/// This is a third name for 16387, the same value as FATAL_ERROR_NO_SYSTEM_ID_OF_TAXONOMY
		/// and the NULL_TAXONOMY_URI alias.
		/// </summary>
		public const int MES12X03_XBRLDOCUMENT_HAS_NO_SCHEMAFILE         = FATAL_ERROR_NO_SYSTEM_ID_OF_TAXONOMY;
		public const int MES12X04_XBRLDOCUMENT_HAS_NO_LINKBASEFILE       = FATAL_ERROR_NO_SYSTEM_ID_OF_LINKBASE;
		public const int MES12X05_XBRLDOCUMENT_DOES_NOT_CONTAIN_SCHEMA   = FATAL_ERROR_TAXONOMY_INFORMATION_NOT_FOUND;
		public const int MES12X06_TARGETNAMESPACE_NAMESPACE_IS_NULL      = FATAL_ERROR_NO_TARGET_NAMESPACE_OF_TAXONOMY;
		public const int MES12X07_NAMESPACE_OR_SCHEMALOCATION_ATT_IS_NULL = FATAL_ERROR_NO_NAMESPACE_OR_SCHEMA_LOCATION_ATTRIBUTE;
		public const int MES12X0D_INVALID_VALUE_FOR_ABSTRACTATTRIBUTE    = FATAL_ERROR_ABSTRACT_MUST_BE_TRUE_OR_FALSE;
		public const int MES12X0E_INVALID_VALUE_FOR_BALANCEATTRIBUTE     = FATAL_ERROR_UNKNOWN_BALANCE;
		public const int MES12X0F_TAXONOMY_IS_NOT_SCHEMA                 = FATAL_ERROR_DOCUMENT_IS_NOT_TAXONOMY;
		public const int MES12X13_UNRECOGNIZED_LINKBASE_LINKROLE         = ERROR_WRONG_ROLE_ATTRIBUTE;
		public const int MES12X17_UNRECONIZED_NAMESPACE_PREFIX           = FATAL_ERROR_NO_NAMESPACE_DEFINITION;
		public const int MES12X18_XBRLDOCUMENT_DOES_NOT_CONTAIN_LINKBASE = FATAL_ERROR_NO_LINKBASE_INFORMATION;
	}
	
	//==========================================================
	
	private int code;
	/// <summary>
	/// The replacement strings are read only by Message, and only when the code is not
	/// ERROR_USER_DEFINED. No getter exposes them, so callers see them only through the generated
	/// text.
	/// </summary>
	private string[] repStrs;
	/// <summary>
	/// Extra objects passed in by the thrower and handed back unchanged by SupplementObjects.
	/// Nothing in this class reads them.
	/// </summary>
	private object[] supObjs;
    
    //----------------------------------------------------------
    
    private void InitBlock() {
    	// These defaults make a string-built exception report code 1 and fall through to the base
    	// message. The empty arrays mean neither the Message lookup nor SupplementObjects ever
    	// sees null, even when no arrays were supplied.
    	code       = XBRLProcessorException.ERROR_USER_DEFINED;
    	repStrs    = new string[0];
		supObjs    = new object[0];
    }
    
	/// <summary>
	/// This property is the error code.
	/// </summary>
    public virtual int Code {
    	// An exception made with the string constructor reports 1 here. One made with the numeric
    	// constructor reports exactly the value passed in, including 0 or values not defined
    	// above.
    	get { return code; }
    }
    
	/// <summary>
	/// This property is an array of objects with which error marker is decorated.
	/// </summary>
    public virtual object[] SupplementObjects {
    	// This returns the array reference stored by the constructor, not a copy. Changes a caller
    	// makes to the array it passed in, or to the returned array, are visible to every later
    	// reader of this exception.
    	get { return supObjs; }
    }
    
	//==========================================================
	
	/// <summary>
	/// This property is a detail message for this throwable.
	/// </summary>
    public override string Message {
    	// The text is rebuilt on every read and not cached. Each access to Message, and so each
    	// ToString call, runs the branch again.
    	get {
    		// Only the code decides the branch. If the numeric constructor is called with code 1,
    		// the base constructor got no message, so this returns the framework's default
    		// exception text and the replacement strings are ignored.
    		if (code == XBRLProcessorException.ERROR_USER_DEFINED) {
   		  		return base.Message;
   		  	} else {
   		  		// Every other code, including ERROR_UNKNOWN (0), takes this path. For example,
   		  		// code 16386 with no replacement strings calls createMessage(16386, new
   		  		// string[0]), because the constructor swapped the null array for an empty one.
   		  		return MessageCreator.createMessage(code, repStrs);
			}
  		}
 	}
    
	//==========================================================
	
	public int PROP_ERROR_UNKNOWN                                { get { return ERROR_UNKNOWN; } }
	/// <summary>
	/// Each getter in this block returns the constant named after its PROP_ prefix. Const fields
	/// are static and compiled into callers, so these instance properties are the only way to read
	/// the same values through an exception reference. The alias constants and nested-class values
	/// have no getters here.
	/// </summary>
	public int PROP_ERROR_USER_DEFINED                           { get { return ERROR_USER_DEFINED; } }

	public int PROP_MESSAGE_LOAD_TAXONOMY                        { get { return MESSAGE_LOAD_TAXONOMY; } }	
	public int PROP_MESSAGE_LOAD_LINKBASE                        { get { return MESSAGE_LOAD_LINKBASE; } }	
	public int PROP_MESSAGE_LOAD_DOCUMENT                        { get { return MESSAGE_LOAD_DOCUMENT; } }	
	public int PROP_MESSAGE_SAVE_XML_SCHEMA                      { get { return MESSAGE_SAVE_XML_SCHEMA; } }	
	public int PROP_MESSAGE_SAVE_LINKBASE                        { get { return MESSAGE_SAVE_LINKBASE; } }	
	public int PROP_MESSAGE_SAVE_INSTANCE                        { get { return MESSAGE_SAVE_INSTANCE; } }
	
	public int PROP_MESSAGE_CREATE_XBRL_DATA                     { get { return MESSAGE_CREATE_XBRL_DATA; } }	
    	public int PROP_MESSAGE_CREATE_LINK_DATA                     { get { return MESSAGE_CREATE_LINK_DATA; } }
	public int PROP_MESSAGE_CREATE_XBRL_DATA_FINISHED            { get { return MESSAGE_CREATE_XBRL_DATA_FINISHED; } }
	
    	public int PROP_MESSAGE_PROCESS_LINKS_SS                     { get { return MESSAGE_PROCESS_LINKS_SS; } }
    	
    	public int PROP_MESSAGE_ANALYZE_LINKBASE_REFS                { get { return MESSAGE_ANALYZE_LINKBASE_REFS; } }	
    	public int PROP_MESSAGE_ANALYZE_LINKS_OF_TAXONOMY            { get { return MESSAGE_ANALYZE_LINKS_OF_TAXONOMY; } }
	public int PROP_MESSAGE_ANALYZE_LINKS_OF_LINKBASE            { get { return MESSAGE_ANALYZE_LINKS_OF_LINKBASE; } }
	public int PROP_MESSAGE_ANALYZE_LINKS_OF_INSTANCE            { get { return MESSAGE_ANALYZE_LINKS_OF_INSTANCE; } }
	public int PROP_MESSAGE_APPEND_RESOURCE                      { get { return MESSAGE_APPEND_RESOURCE; } }
	public int PROP_MESSAGE_EMBED_INSTANCE                       { get { return MESSAGE_EMBED_INSTANCE; } }
    	public int PROP_MESSAGE_SERIALIZE_XBRL_DOCUMENT              { get { return MESSAGE_SERIALIZE_XBRL_DOCUMENT; } }
    	public int PROP_MESSAGE_DESERIALIZE_XBRL_DOCUMENT            { get { return MESSAGE_DESERIALIZE_XBRL_DOCUMENT; } }
    	public int PROP_MESSAGE_IMPORT_XBRL_DOCUMENT                 { get { return MESSAGE_IMPORT_XBRL_DOCUMENT; } }
	
	public int PROP_WARNING_IGNORE_ELEMENT                       { get { return WARNING_IGNORE_ELEMENT; } }
	public int PROP_WARNING_NO_COUNTER_ARC                       { get { return WARNING_NO_COUNTER_ARC; } }
	public int PROP_WARNING_ROOT_NOT_SPECIFIED                   { get { return WARNING_ROOT_NOT_SPECIFIED; } }
	public int PROP_WARNING_ROOT_SPECIFIED                       { get { return WARNING_ROOT_SPECIFIED; } }

	public int PROP_ERROR_INVALID_VALUE_OF_PROPERTY              { get { return ERROR_INVALID_VALUE_OF_PROPERTY; } }
	public int PROP_ERROR_UNKNOWN_PROPERTY                       { get { return ERROR_UNKNOWN_PROPERTY; } }
	public int PROP_ERROR_WRONG_ROLE_ATTRIBUTE                   { get { return ERROR_WRONG_ROLE_ATTRIBUTE; } }	
	public int PROP_ERROR_INVALID_CALCULATION_ELEMENT            { get { return ERROR_INVALID_CALCULATION_ELEMENT; } }	
	public int PROP_ERROR_CONTEXT_TYPE_NOT_IDENTICAL             { get { return ERROR_CONTEXT_TYPE_NOT_IDENTICAL; } }	
	public int PROP_ERROR_ITEM_NOT_DEFINED                       { get { return ERROR_ITEM_NOT_DEFINED; } }	
	public int PROP_ERROR_CONTEXT_ID_NOT_FOUND                   { get { return ERROR_CONTEXT_ID_NOT_FOUND; } }	
	public int PROP_ERROR_FOOTNOTE_NOT_LINKED                    { get { return ERROR_FOOTNOTE_NOT_LINKED; } }	
	public int PROP_ERROR_ORDER_ATTRIBUTE_NOT_FOUND              { get { return ERROR_ORDER_ATTRIBUTE_NOT_FOUND; } }	
	public int PROP_ERROR_WEIGHT_ATTRIBUTE_NOT_FOUND             { get { return ERROR_WEIGHT_ATTRIBUTE_NOT_FOUND; } }	
	public int PROP_ERROR_ID_REFERENCE_NOT_FOUND                 { get { return ERROR_ID_REFERENCE_NOT_FOUND; } }
	public int PROP_ERROR_PARSER_MUST_BE_NAMESPACE_AWARE         { get { return ERROR_PARSER_MUST_BE_NAMESPACE_AWARE; } }
	public int PROP_ERROR_XLINK_ERROR                            { get { return ERROR_XLINK_ERROR; } }

	public int PROP_FATAL_ERROR_NO_INSTANCE_INFORMATION          { get { return FATAL_ERROR_NO_INSTANCE_INFORMATION; } }	
	public int PROP_FATAL_ERROR_NO_SYSTEM_ID_OF_TAXONOMY         { get { return FATAL_ERROR_NO_SYSTEM_ID_OF_TAXONOMY; } }	
	public int PROP_FATAL_ERROR_NO_SYSTEM_ID_OF_LINKBASE         { get { return FATAL_ERROR_NO_SYSTEM_ID_OF_LINKBASE; } }	
	public int PROP_FATAL_ERROR_NO_SYSTEM_ID_OF_INSTANCE         { get { return FATAL_ERROR_NO_SYSTEM_ID_OF_INSTANCE; } }	
	public int PROP_FATAL_ERROR_NO_TARGET_NAMESPACE_OF_TAXONOMY  { get { return FATAL_ERROR_NO_TARGET_NAMESPACE_OF_TAXONOMY; } }	
	public int PROP_FATAL_ERROR_NO_NAMESPACE_OR_SCHEMA_LOCATION_ATTRIBUTE	{ get { return FATAL_ERROR_NO_NAMESPACE_OR_SCHEMA_LOCATION_ATTRIBUTE; } }	
	
	public int PROP_FATAL_ERROR_NO_ENTITY_ELEMENT                { get { return FATAL_ERROR_NO_ENTITY_ELEMENT; } }
	public int PROP_FATAL_ERROR_NO_IDENTIFIER_ELEMENT            { get { return FATAL_ERROR_NO_IDENTIFIER_ELEMENT; } }
    	public int PROP_FATAL_ERROR_NO_PERIOD_ELEMENT                { get { return FATAL_ERROR_NO_PERIOD_ELEMENT; } }
    	public int PROP_FATAL_ERROR_NO_UNIT_ELEMENT                  { get { return FATAL_ERROR_NO_UNIT_ELEMENT; } }

	public int PROP_FATAL_ERROR_NO_ID_ATTRIBUTE_IN_NUMERIC_CONTEXT	    { get { return FATAL_ERROR_NO_ID_ATTRIBUTE_IN_NUMERIC_CONTEXT; } }
	public int PROP_FATAL_ERROR_NO_PRECISION_ATTRIBUTE_IN_NUMERIC_CONTEXT	        { get { return FATAL_ERROR_NO_PRECISION_ATTRIBUTE_IN_NUMERIC_CONTEXT; } }
	public int PROP_FATAL_ERROR_NO_CWA_ATTRIBUTE_IN_NUMERIC_CONTEXT           { get { return FATAL_ERROR_NO_CWA_ATTRIBUTE_IN_NUMERIC_CONTEXT; } }
	public int PROP_FATAL_ERROR_NO_ID_ATTRIBUTE_IN_NON_NUMERIC_CONTEXT        { get { return FATAL_ERROR_NO_ID_ATTRIBUTE_IN_NON_NUMERIC_CONTEXT; } }

    	public int PROP_FATAL_ERROR_LABEL_OF_RESOURCE_IS_NULL        { get { return FATAL_ERROR_LABEL_OF_RESOURCE_IS_NULL; } }
	public int PROP_FATAL_ERROR_LABEL_OF_LOCATOR_IS_NULL         { get { return FATAL_ERROR_LABEL_OF_LOCATOR_IS_NULL; } }	
	public int PROP_FATAL_ERROR_ARCROLE_OF_ARC_IS_NULL           { get { return FATAL_ERROR_ARCROLE_OF_ARC_IS_NULL; } }
	public int PROP_FATAL_ERROR_TAXONOMY_ALREADY_IMPORTED        { get { return FATAL_ERROR_TAXONOMY_ALREADY_IMPORTED; } }
	public int PROP_FATAL_ERROR_NO_TAXONOMY_INFORMATION          { get { return FATAL_ERROR_NO_TAXONOMY_INFORMATION; } }
    	public int PROP_FATAL_ERROR_NO_LINKBASE_INFORMATION          { get { return FATAL_ERROR_NO_LINKBASE_INFORMATION; } }
	public int PROP_FATAL_ERROR_CAN_NOT_GET_LINKBASE_INFORMATION { get { return FATAL_ERROR_CAN_NOT_GET_LINKBASE_INFORMATION; } }	
	public int PROP_FATAL_ERROR_LOCATOR_HAS_NO_HREF_ATTRIBUTE    { get { return FATAL_ERROR_LOCATOR_HAS_NO_HREF_ATTRIBUTE; } }	
	public int PROP_FATAL_ERROR_LOCATED_RESOURCE_NOT_FOUND       { get { return FATAL_ERROR_LOCATED_RESOURCE_NOT_FOUND; } }	
	public int PROP_FATAL_ERROR_TAXONOMY_INFORMATION_NOT_FOUND   { get { return FATAL_ERROR_TAXONOMY_INFORMATION_NOT_FOUND; } }
    	public int PROP_FATAL_ERROR_LINKBASE_INFORMATION_NOT_FOUND                { get { return FATAL_ERROR_LINKBASE_INFORMATION_NOT_FOUND; } }	

	public int PROP_FATAL_ERROR_INVALID_SCHEMA_LOCATION_ATTRIBUTE { get { return FATAL_ERROR_INVALID_SCHEMA_LOCATION_ATTRIBUTE; } }	
	public int PROP_FATAL_ERROR_INVALID_PERIOD_FORMAT            { get { return FATAL_ERROR_INVALID_PERIOD_FORMAT; } }
    	public int PROP_FATAL_ERROR_INVALID_UNIT_FORMAT              { get { return FATAL_ERROR_INVALID_UNIT_FORMAT; } }

	public int PROP_FATAL_ERROR_ORDER_MUST_BE_NON_NEGATIVE_DECIMAL { get { return FATAL_ERROR_ORDER_MUST_BE_NON_NEGATIVE_DECIMAL; } }
	public int PROP_FATAL_ERROR_WEIGHT_MUST_BE_DECIMAL           { get { return FATAL_ERROR_WEIGHT_MUST_BE_DECIMAL; } }	
	public int PROP_FATAL_ERROR_PRIORITY_MUST_BE_INTEGER         { get { return FATAL_ERROR_PRIORITY_MUST_BE_INTEGER; } }
	public int PROP_FATAL_ERROR_PRECISION_MUST_BE_POSITIVE_INTEGER { get { return FATAL_ERROR_PRECISION_MUST_BE_POSITIVE_INTEGER; } }	

	public int PROP_FATAL_ERROR_UNKNOWN_LINK_TYPE                { get { return FATAL_ERROR_UNKNOWN_LINK_TYPE; } }
	public int PROP_FATAL_ERROR_UNKNOWN_ARCROLE                  { get { return FATAL_ERROR_UNKNOWN_ARCROLE; } }	

	public int PROP_FATAL_ERROR_NO_ID_ATTRIBUTE_IN_ELEMENT       { get { return FATAL_ERROR_NO_ID_ATTRIBUTE_IN_ELEMENT; } }	
	public int PROP_FATAL_ERROR_NO_NAME_ATTRIBUTE_IN_ELEMENT     { get { return FATAL_ERROR_NO_NAME_ATTRIBUTE_IN_ELEMENT; } }	
	public int PROP_FATAL_ERROR_INVALID_PSEUDO_XPATH             { get { return FATAL_ERROR_INVALID_PSEUDO_XPATH; } }	
	public int PROP_FATAL_ERROR_INVALID_LOCATION_STEP            { get { return FATAL_ERROR_INVALID_LOCATION_STEP; } }	

	public int PROP_FATAL_ERROR_ELEMENT_NOT_FOUND_IN_LINK_DATA   { get { return FATAL_ERROR_ELEMENT_NOT_FOUND_IN_LINK_DATA; } }
	public int PROP_FATAL_ERROR_SAME_ELEMENT_IS_USED_IN_DIFFERENT_LINK_DATA	 { get { return FATAL_ERROR_SAME_ELEMENT_IS_USED_IN_DIFFERENT_LINK_DATA; } }
	public int PROP_FATAL_ERROR_NO_LINK_INFORMATION              { get { return FATAL_ERROR_NO_LINK_INFORMATION; } }	

	public int PROP_FATAL_ERROR_LOOP_OF_LINK                     { get { return FATAL_ERROR_LOOP_OF_LINK; } }	
	public int PROP_FATAL_ERROR_NO_LOCAL_NAME_IN_PART_ELEMENT    { get { return FATAL_ERROR_NO_LOCAL_NAME_IN_PART_ELEMENT; } }	
	public int PROP_FATAL_ERROR_UNKNOWN_USE                      { get { return FATAL_ERROR_UNKNOWN_USE; } }	
	public int PROP_FATAL_ERROR_UNKNOWN_OPERATOR_NAME            { get { return FATAL_ERROR_UNKNOWN_OPERATOR_NAME; } }
	public int PROP_FATAL_ERROR_UNKNOWN_BALANCE                  { get { return FATAL_ERROR_UNKNOWN_BALANCE; } }
	public int PROP_FATAL_ERROR_CONTENT_HANDLER_NOT_SET          { get { return FATAL_ERROR_CONTENT_HANDLER_NOT_SET; } }	

	public int PROP_FATAL_ERROR_FROM_AND_TO_OF_ARC_ARE_SAME      { get { return FATAL_ERROR_FROM_AND_TO_OF_ARC_ARE_SAME; } }
    	public int PROP_FATAL_ERROR_DOCUMENT_IS_NOT_TAXONOMY         { get { return FATAL_ERROR_DOCUMENT_IS_NOT_TAXONOMY; } }
	public int PROP_FATAL_ERROR_DOCUMENT_IS_NOT_LINKBASE         { get { return FATAL_ERROR_DOCUMENT_IS_NOT_LINKBASE; } }	
    	public int PROP_FATAL_ERROR_DOCUMENT_IS_NOT_INSTANCE         { get { return FATAL_ERROR_DOCUMENT_IS_NOT_INSTANCE; } }	

    	public int PROP_FATAL_ERROR_CWA_MUST_BE_TRUE_OR_FALSE        { get { return FATAL_ERROR_CWA_MUST_BE_TRUE_OR_FALSE; } }	
    	public int PROP_FATAL_ERROR_DATAMODEL_CREATION_ERROR         { get { return FATAL_ERROR_DATAMODEL_CREATION_ERROR; } }	
    	public int PROP_FATAL_ERROR_SAME_LOCATOR_IS_USED             { get { return FATAL_ERROR_SAME_LOCATOR_IS_USED; } }

    	public int PROP_FATAL_ERROR_ARCS_HAVE_SAME_FROM_AND_TO       { get { return FATAL_ERROR_ARCS_HAVE_SAME_FROM_AND_TO; } }
    	public int PROP_FATAL_ERROR_SERIALIZED_DATA_IS_NOT_XBRL_DOCUMENT { get { return FATAL_ERROR_SERIALIZED_DATA_IS_NOT_XBRL_DOCUMENT; } }
    	public int PROP_FATAL_ERROR_NO_SYSTEM_ID_OF_SOURCE           { get { return FATAL_ERROR_NO_SYSTEM_ID_OF_SOURCE; } }
    	public int PROP_FATAL_ERROR_ARCROLE_DOES_NOT_CONFORM_TO_ARC_DIRECTION	{ get { return FATAL_ERROR_ARCROLE_DOES_NOT_CONFORM_TO_ARC_DIRECTION; } }
    	
    	public int PROP_FATAL_ERROR_ABSTRACT_MUST_BE_TRUE_OR_FALSE   { get { return FATAL_ERROR_ABSTRACT_MUST_BE_TRUE_OR_FALSE; } }
    	public int PROP_FATAL_ERROR_NO_NAMESPACE_DEFINITION          { get { return FATAL_ERROR_NO_NAMESPACE_DEFINITION; } }

	public int PROP_OTHER_ERROR_ELEMENT_NOT_FOUND                { get { return OTHER_ERROR_ELEMENT_NOT_FOUND; } }
    	public int PROP_OTHER_ERROR_ROOT_MUST_BE_SINGLE              { get { return OTHER_ERROR_ROOT_MUST_BE_SINGLE; } }

    	public int PROP_FATAL_ERROR_USING_TERM_OF_VALIDITY_EXPIRED   { get { return FATAL_ERROR_USING_TERM_OF_VALIDITY_EXPIRED; } }
    	
	public int PROP_ERROR_FRAMEWORK_IS_NOT_SUPPORTED             { get { return ERROR_FRAMEWORK_IS_NOT_SUPPORTED; } }
	
	//==========================================================
    
    /// <summary>
	/// Constructs a XBRL Processor Exception with the specified detail message.
	/// </summary>
	/// <param name="message"> the detail message.</param>
    public XBRLProcessorException(String message): base(message) {
    	// Base stores the text before InitBlock runs. The code stays ERROR_USER_DEFINED so Message
    	// returns this text, and HResult is left at the base value because nothing is added on
    	// this path.
    	InitBlock();
    }
    
	/// <summary>
	/// Constructs a XBRL Processor Exception with the error code, replacement strings
	/// and supplement objects.
	/// </summary>
	/// <param name="code"> the error code.</param>
	/// <param name="repStrs"> the replacement strings for variable fields in an error message.</param>
	/// <param name="supObjs"> the objects with which error marker is decorated.</param>
    public XBRLProcessorException(int code, string[] repStrs, object[] supObjs) {
    	// InitBlock has to run before the assignments below. Calling it afterwards would reset
    	// code to 1 and discard the caller's arrays, so Message would fall back to the base text.
    	InitBlock();
    	
    	this.code       = code;
    	// Null is replaced with an empty array so that createMessage always receives an array. A
    	// null argument and an empty one then behave the same.
    	this.repStrs    = (repStrs == null ? new string[0] : repStrs);
    	// The same null-to-empty rule applies here, which keeps SupplementObjects non-null for
    	// callers.
    	this.supObjs    = (supObjs == null ? new object[0] : supObjs);
    	
    	// The code is added to the HResult value set by the base constructor, so different codes
    	// give different HResult values offset from that base. For example, code 16386 gives base
    	// + 16386, and code 0 leaves HResult unchanged. The codes are at most 39321, so the sum
    	// stays well within int range. This happens only on the numeric path.
    	HResult += code;
    }
    
    //----------------------------------------------------------
    
	/// <summary>
	/// Converts this exception to a string and returns.
	/// </summary>
    public override String ToString() {
    	// This returns only the message text. Unlike Exception's own ToString, the result omits
    	// the type name, inner exception and stack trace, so logs that print the exception
    	// directly lose that detail.
    	return Message;
    }
    
    //==========================================================
    
    }
}
