/*
 * Groups integer and string constants into structs and one sealed class, so the schema components
 * and their callers can name codes instead of literals. Many entries are aliases defined from
 * another table, for example Type from BaseTypeDependValue_Fields, XSCVariety from Variety, and
 * Ordered and Cardinality from XSCOrdered and XSCCardinality. Changing a source value therefore
 * changes every alias at compile time. The message tables hold short codes, and the same number
 * often appears under different names in more than one table. SchemaMessage wraps each code in a
 * fixed object, so callers pass message instances rather than raw numbers.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	// Constant tables named by the schema component classes. The error codes select the messages of
	// FiXmlErrorMessage; the other values are the codes the components store.

	/// <summary>Codes returned by XSCSimpleTypeDefinition.getBuiltInType.</summary>
	public struct XSCBuiltInSimpleTypeDefinition
	{
		/// <summary>
		/// Codes run consecutively from 1 for anySimpleType to 45 for positiveInteger; 0 is not
		/// among them, so a zero value matches no built-in type in this table.
		/// </summary>
		public const int ANYSIMPLETYPE_TYPE = 1;
		public const int STRING_TYPE = 2;
		public const int BOOLEAN_TYPE = 3;
		public const int DECIMAL_TYPE = 4;
		public const int FLOAT_TYPE = 5;
		public const int DOUBLE_TYPE = 6;
		public const int DURATION_TYPE = 7;
		public const int DATETIME_TYPE = 8;
		public const int TIME_TYPE = 9;
		public const int DATE_TYPE = 10;
		public const int GYEARMONTH_TYPE = 11;
		public const int GYEAR_TYPE = 12;
		public const int GMONTHDAY_TYPE = 13;
		public const int GDAY_TYPE = 14;
		public const int GMONTH_TYPE = 15;
		public const int HEXBINARY_TYPE = 16;
		public const int BASE64BINARY_TYPE = 17;
		public const int ANYURI_TYPE = 18;
		public const int QName_TYPE = 19;
		public const int NOTATION_TYPE = 20;
		public const int NORMALIZEDSTRING_TYPE = 21;
		public const int TOKEN_TYPE = 22;
		public const int LANGUAGE_TYPE = 23;
		public const int NMTOKEN_TYPE = 24;
		public const int NMTOKENS_TYPE = 25;
		public const int NAME_TYPE = 26;
		public const int NCNAME_TYPE = 27;
		public const int ID_TYPE = 28;
		public const int IDREF_TYPE = 29;
		public const int IDREFS_TYPE = 30;
		public const int ENTITY_TYPE = 31;
		public const int ENTITIES_TYPE = 32;
		public const int INTEGER_TYPE = 33;
		public const int NONPOSITIVEINTEGER_TYPE = 34;
		public const int NEGATIVEINTEGER_TYPE = 35;
		public const int LONG_TYPE = 36;
		public const int INT_TYPE = 37;
		public const int SHORT_TYPE = 38;
		public const int BYTE_TYPE = 39;
		public const int NONNEGATIVEINTEGER_TYPE = 40;
		public const int UNSIGNEDLONG_TYPE = 41;
		public const int UNSIGNEDINT_TYPE = 42;
		public const int UNSIGNEDSHORT_TYPE = 43;
		public const int UNSIGNEDBYTE_TYPE = 44;
		public const int POSITIVEINTEGER_TYPE = 45;
	}

	/// <summary>Primitive type codes returned by getBasePrimitiveType.</summary>
	public struct PrimitiveType
	{
		/// <summary>
		/// Defined from the built-in code, so a primitive code and a built-in code compare
		/// directly, e.g. both NOTATION values are 20.
		/// </summary>
		public const int NOTATION = XSCBuiltInSimpleTypeDefinition.NOTATION_TYPE;
	}

	public struct XSCPrimitiveType
	{
		/// <summary>
		/// Likewise equal to the built-in code, so XSCPrimitiveType.BOOLEAN == BOOLEAN_TYPE == 3.
		/// </summary>
		public const int BOOLEAN = XSCBuiltInSimpleTypeDefinition.BOOLEAN_TYPE;
	}

	/// <summary>Value types (BaseTypeDependValue_Fields) as returned by getEnumerationType.</summary>
	public struct Type
	{
		/// <summary>
		/// UNKNOWN is the only locally set value; every other entry mirrors
		/// BaseTypeDependValue_Fields. BINARY maps to BYTE_TYPE and TIMEDURATION to DURATION_TYPE,
		/// so compare against those field names when checking a stored value type.
		/// </summary>
		public const int UNKNOWN = 0;
		public const int STRING = BaseTypeDependValue_Fields.STRING_TYPE;
		public const int FLOAT = BaseTypeDependValue_Fields.FLOAT_TYPE;
		public const int DOUBLE = BaseTypeDependValue_Fields.DOUBLE_TYPE;
		public const int DECIMAL = BaseTypeDependValue_Fields.DECIMAL_TYPE;
		public const int INT = BaseTypeDependValue_Fields.INT_TYPE;
		public const int LONG = BaseTypeDependValue_Fields.LONG_TYPE;
		public const int DATETIME = BaseTypeDependValue_Fields.DATETIME_TYPE;
		public const int TIMEDURATION = BaseTypeDependValue_Fields.DURATION_TYPE;
		public const int BINARY = BaseTypeDependValue_Fields.BYTE_TYPE;
		public const int BOOLEAN = BaseTypeDependValue_Fields.BOOLEAN_TYPE;
	}

	/// <summary>Varieties returned by getVariety.</summary>
	public struct Variety
	{
		/// <summary>
		/// XSCVariety below repeats ATOMIC, LIST and UNION by reference but has no ABSENT, so code
		/// testing for an absent variety must use this struct.
		/// </summary>
		public const int ABSENT = 1;
		public const int ATOMIC = 2;
		public const int LIST = 3;
		public const int UNION = 4;
	}

	public struct XSCVariety
	{
		/// <summary>
		/// Aliases, so XSCVariety.LIST == Variety.LIST == 3 and the two tables can be mixed in
		/// comparisons.
		/// </summary>
		public const int ATOMIC = Variety.ATOMIC;
		public const int LIST = Variety.LIST;
		public const int UNION = Variety.UNION;
	}

	/// <summary>Values of the ordered fundamental facet (see XSCOrdered).</summary>
	public struct Ordered
	{
		public const int TOTAL = XSCOrdered.TOTAL;
		public const int PARTIAL = XSCOrdered.PARTIAL;
		public const int FALSE = XSCOrdered.FALSE_Renamed;
	}

	/// <summary>Values of the cardinality fundamental facet (see XSCCardinality).</summary>
	public struct Cardinality
	{
		public const int COUNTABLY_INFINITE = XSCCardinality.COUNTABLY_INFINITE;
		public const int FINITE = XSCCardinality.FINITE;
	}

	/// <summary>Bits of the final property of a simple type.</summary>
	public struct XSCConst
	{
		/// <summary>
		/// These are bits, tested with a mask: a final value of 5 (1 | 4) forbids restriction and
		/// union but allows list, because 5 &amp; LIST == 0.
		/// </summary>
		public const int RESTRICT = XMLSchemaConstants.FINAL_RESTRICTION;
		public const int LIST = XMLSchemaConstants.FINAL_LIST;
		public const int UNION = XMLSchemaConstants.FINAL_UNION;
	}

	/// <summary>Derivation methods of complex types (also the bits of their final/block).</summary>
	public struct DerivationMethod
	{
		/// <summary>
		/// Also used as bit values: a final of 3 blocks both methods. Extension is 1 here but
		/// FINAL_EXTENSION is 8, so a mask built from one table cannot test the other.
		/// </summary>
		public const int EXTENSION = 1;
		public const int RESTRICTION = 2;
	}

	/// <summary>Where a component was built: 1 straight from its schema, 2 inside redefine.</summary>
	public struct ParseObject
	{
		public const int POS_REDEFINE = 1;
	}

	public struct SchemaSupport
	{
		public const int FORM_QUALIFIED = 1;
	}

	public struct XSCComponent
	{
		/// <summary>
		/// Alias of the particle constant, so a particle's term kind can be compared against either
		/// name.
		/// </summary>
		public const int PT_MODELGROUP = XSCParticle.PT_MODELGROUPDEF;
	}

	public struct ImplConstants
	{
		/// <summary>
		/// Several tables below define this same namespace string; string == compares by value, so
		/// any of them matches the others.
		/// </summary>
		public const string SCHEMA_FOR_SCHEMA_URI_2001 = "http://www.w3.org/2001/XMLSchema";
	}

	public struct XSCDate
	{
		public const string Int = "int";
	}

	public struct SchemaSymbols
	{
		public const string SCHEMAFORSCHEMA_NAMESPACE_URI = "http://www.w3.org/2001/XMLSchema";
		public const string URI_SCHEMAFORSCHEMA = "http://www.w3.org/2001/XMLSchema";
		public const string EMPTY_STRING = "";
		public const string ATT_ID = "id";
		public const string ATT_NAME = "name";
		public const string ATT_REF = "ref";
		public const string ATT_MINOCCURS = "minOccurs";
		public const string ATT_MAXOCCURS = "maxOccurs";
		public const string ATTVAL_UNBOUNDED = "unbounded";
		public const string ELT_ALL = "all";
		public const string ELT_ANNOTATION = "annotation";
		public const string ELT_CHOICE = "choice";
		public const string ELT_ENUMERATION = "enumeration";
		public const string ELT_EXTENSION = "extension";
		public const string ELT_RESTRICTION = "restriction";
		public const string ELT_SEQUENCE = "sequence";
		public const string ELT_SIMPLECONTENT = "simpleContent";
	}

	public struct XMLSchemaConstants
	{
		public const string XML_SCHEMA_NS = "http://www.w3.org/2001/XMLSchema";
		public const string Schema_NamespaceURI = "http://www.w3.org/2001/XMLSchema";
		public const string NS_NULL = "";
		public const string ANNOTATION = "annotation";
		public const string SIMPLETYPE = "simpleType";
		public const string ID = "id";
		public const string ANY_TYPE = "anyType";
		// bits of the final property of simple types
		public const int FINAL_RESTRICTION = 1;
		public const int FINAL_LIST = 2;
		public const int FINAL_UNION = 4;
		public const int FINAL_EXTENSION = 8;
		/// <summary>
		/// Combines all four bits: 1 | 2 | 4 | 8 = 15, so (value &amp; FINAL_ALL) == FINAL_ALL
		/// holds only when every bit is set.
		/// </summary>
		public const int FINAL_ALL = FINAL_RESTRICTION | FINAL_LIST | FINAL_UNION | FINAL_EXTENSION;
		/// <summary>
		/// Declared as long because 4294967295 exceeds int.MaxValue; the unsigned short limit,
		/// 65535, fits in an int.
		/// </summary>
		public const long MAX_VALUE_UNSIGNED_INT = 4294967295L;
		public const int MAX_VALUE_UNSIGNED_SHORT = 65535;
	}

	public struct XMLConstants
	{
		public const string SCHEMA_NS = "http://www.w3.org/2001/XMLSchema";
		public const string SCHEMA_INSTANCE_NS = "http://www.w3.org/2001/XMLSchema-instance";
		public const string ANNOTATION_ELT = "annotation";
		public const string SIMPLETYPE_ELT = "simpleType";
		public const string ANYTYPE = "anyType";
		public const string FORM_ATTR = "form";
		public const string ID_ATTR = "id";
		public const string NAME_ATTR = "name";
		public const string REF_ATTR = "ref";
		public const string TYPE_ATTR = "type";
		public const string QUALIFIED_ENUM = "qualified";
		public const string UNQUALIFIED_ENUM = "unqualified";
		public const string UNKNOWNATTRIBUTEDECLARATION = "XSCUnknownAttributeDeclaration";
	}

	public struct XSCConstants
	{
		public const string NS_XMLSCHEMA = "http://www.w3.org/2001/XMLSchema";
		/// <summary>Content type "empty" of a complex type.</summary>
		public const int VARIETY_ABSENT = Variety.ABSENT;
		/// <summary>
		/// Taken from the parser class, so this component table depends on the parser namespace at
		/// compile time.
		/// </summary>
		public const int PARSE_STATUS_PARSING = Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser.PARSE_STATE_SCHEMA;
		/// <summary>
		/// Compositor aliases of XSCModelGroup, so a group's compositor compares equal under either
		/// name.
		/// </summary>
		public const int COMPOSITOR_ALL = XSCModelGroup.ALL;
		public const int COMPOSITOR_CHOICE = XSCModelGroup.CHOICE;
		public const int COMPOSITOR_SEQUENCE = XSCModelGroup.SEQUENCE;
		public const string MAXEXCLUSIVE = "maxExclusive";
		public const string MAXINCLUSIVE = "maxInclusive";
		public const string MINEXCLUSIVE = "minExclusive";
		public const string MININCLUSIVE = "minInclusive";
	}

	public struct Constants
	{
		/// <summary>A parse status no parser takes; components are never marked with it.</summary>
		public const int INTERNAL_ERROR = -1;
		/// <summary>
		/// Alias of XSCParticle.UNBOUNDED, so an unbounded maxOccurs tests equal against either
		/// constant.
		/// </summary>
		public const int INFINITY = XSCParticle.UNBOUNDED;
		public const string ATTVAL_BASE = "base";
		public const string ATTVAL_ID = "id";
		public const string ELM_ALL = "all";
		public const string ELM_ANNOTATION = "annotation";
		public const string ELM_ANYATTRIBUTE = "anyAttribute";
		public const string ELM_ATTRIBUTE = "attribute";
		public const string ELM_ATTRIBUTEGROUP = "attributeGroup";
		public const string ELM_CHOICE = "choice";
		public const string ELM_GROUP = "group";
		public const string ELM_SEQUENCE = "sequence";
	}

	/// <summary>Message codes of union validation.</summary>
	public struct ErrorCode
	{
		/// <summary>
		/// CVC_DATATYPE_VALID_1_2_1 and SCHEMA_V_CVC_P_1 share 6173, so a reported number alone
		/// cannot tell which name raised it.
		/// </summary>
		public const short CVC_DATATYPE_VALID_1_2_1 = 6173;
		public const short CVC_DATATYPE_VALID_1_2_3 = 6187;
		public const short SCHEMA_V_CVC_P_1 = 6173;
	}

	public struct MlmXmlMessages
	{
		public const short W4496 = 4496;
		public const short W4498 = 4498;
		public const short W4502 = 4502;
		public const short W4503 = 4503;
		public const short W6057 = 6057;
		public const short W6247 = 6247;
		public const short E5929 = 5929;
		public const short E5970 = 5970;
		public const short E6034 = 6034;
		public const short E6042 = 6042;
		public const short E6120 = 6120;
		public const short E6172 = 6172;
		public const short E6174 = 6174;
		public const short E6187 = 6187;
	}

	public struct XSCErrorCodes
	{
		/// <summary>
		/// CVC_SIMPLE_TYPE and CVC_SIMPLE_TYPE3 both hold 6167, and the SRC_REDEFINE_7 pair equals
		/// the simple-type redefine errors of XMLSchemaError.
		/// </summary>
		public const short CROSS_UNDEFINED_TYPE_LOCAL = 6152;
		public const short CROSS_UNDEFINED_TYPE = 6155;
		public const short ST_PROPS_CORRECT_1 = 6142;
		public const short ST_PROPS_CORRECT_2 = 6141;
		public const short ST_PROPS_CORRECT_3 = 6135;
		public const short SRC_REDEFINE_7 = 6106;
		public const short SRC_REDEFINE_7_A = 6107;
		public const short CVC_SIMPLE_TYPE = 6167;
		public const short CVC_SIMPLE_TYPE2 = 6162;
		public const short CVC_SIMPLE_TYPE3 = 6167;
		public const short UNION_MEMBER_TYPES = 6164;
		public const short UNION_MEMBER_TYPES_A = 6165;
		public const short ENUMERATION_VALID_RESTRICTION_1 = 6033;
		public const short INAPPLICABLE_FACET_METHOD = 6144;
		public const short REVISE_FACET_PROHIBITED = 6163;
	}

	public struct XMLSchemaError
	{
		public const short ERR_SIMPLECONTENT_TYPE_UNKNOWN_BASETYPE = 6129;
		public const short ERR_SIMPLECONTENT_TYPE_CIRC_BASETYPE = 6127;
		public const short ERR_BASETYPE_NOT_SIMPLE_TYPE = 6128;
		/// <summary>
		/// These redefine codes reappear in XMLSchemaMessages (6095, 6096) and XSCErrorCodes (6106,
		/// 6107), so the same message is reachable under several names.
		/// </summary>
		public const short ERR_RDF_COMPLEX_NOT_REDEFINED_BASETYPE_NOT_NS = 6095;
		public const short ERR_RDF_COMPLEX_NOT_REDEFINED_BASETYPE_NS = 6096;
		public const short ERR_RDF_SIMPLE_NOT_REDEFINED_BASETYPE_NOT_NS = 6106;
		public const short ERR_RDF_SIMPLE_NOT_REDEFINED_BASETYPE_NS = 6107;
		public const short ERR_DERIVATION_INVALID_BASE_EXTENSION = 5955;
		public const short ERR_DUPLICATED_LOCAL_ATTRIBUTE = 5953;
		public const short ERR_DUPLICATED_LOCAL_ATTRIBUTE_NS = 5952;
		public const short ERR_ATTRGROUP_ATTRIBUTE_WILDCARD_FAILURE = 5927;
		public const short ERR_DERIVED_TYPE_ATTRWC_INTER_FAILURE = 5954;
		public const short ERR_DERIVED_TYPE_UNKNOWN_BASETYPE = 5937;
		public const short ERR_DERIVED_TYPE_CIRC_BASETYPE = 5934;
		public const short ERR_DERIVED_TYPE_NOT_COMPLEX = 5935;
		public const short ERR_DERIVED_TYPE_ILLEGAL_CONTENTTYPE = 5936;
		public const short ERR_XSC_SEQ_WITH_CHOICE = 5939;
		public const short ERR_DERIVED_TYPE_WITHOUT_CONTENT_MODEL = 5941;
		public const short ERR_THESE_PARTICLE_MUST_BE_MIXED = 5940;
	}

	public struct XMLSchemaMessages
	{
		/// <summary>
		/// 5937 equals ERR_DERIVED_TYPE_UNKNOWN_BASETYPE, and SRC_CT2 and SRC_CT_1_2_2 equal the
		/// derived-type codes 5934 and 5936 of XMLSchemaError.
		/// </summary>
		public const short E_decl_not_resolved = 5937;
		public const short SRC_CT1 = 5944;
		public const short SRC_CT2 = 5934;
		public const short SRC_CT_1_2_2 = 5936;
		public const short SRC_CT_1_4 = 5966;
		public const short SRC_CT3 = 5904;
		public const short SRC_CT4 = 5908;
		public const short SRC_CT5 = 5961;
		public const short SRC_CT6 = 5962;
		public const short SRC_CT7 = 5967;
		public const short SRC_ATT_GROUP3 = 5925;
		public const short SRC_ATT_GROUP4 = 5926;
		public const short P_REDEFINE_NOT_DIRECT = 6095;
		public const short P_REDEFINE_NOT_DIRECT_NS = 6096;
		public const short P_DERIVE_BASE_FINAL = 5957;
		public const short P_REQUIRED_ATTRUSE_MISSING = 5946;
		public const short P_RESTRICTION_ELEM_BASE_NOT_HAVE_ANY_ATTR = 5943;
	}

	/// <summary>Messages of the model group definition factory; Cd is the message code.</summary>
	public sealed class SchemaMessage
	{
		/// <summary>
		/// The constructor is private and the class is sealed, so the static fields below are the
		/// only instances and reference equality identifies a message.
		/// </summary>
		public readonly short Cd;

		private SchemaMessage(short code)
		{
			Cd = code;
		}

		/// <summary>
		/// The number in a field name does not match its code, e.g. MSG_10053 carries 6062; read Cd
		/// for the code rather than relying on the name.
		/// </summary>
		public static readonly SchemaMessage MSG_10053 = new SchemaMessage(6062);
		public static readonly SchemaMessage MSG_10054 = new SchemaMessage(6063);
		public static readonly SchemaMessage MSG_10055 = new SchemaMessage(6084);
		public static readonly SchemaMessage MSG_10056 = new SchemaMessage(6083);
		public static readonly SchemaMessage MSG_10065 = new SchemaMessage(6103);
		public static readonly SchemaMessage MSG_11954 = new SchemaMessage(5893);
		public static readonly SchemaMessage MSG_11957 = new SchemaMessage(6067);
		public static readonly SchemaMessage MSG_11961 = new SchemaMessage(6021);
		public static readonly SchemaMessage MSG_11962 = new SchemaMessage(6120);
		public static readonly SchemaMessage MSG_11965 = new SchemaMessage(6072);
		public static readonly SchemaMessage MSG_11968 = new SchemaMessage(6069);
		public static readonly SchemaMessage MSG_11970 = new SchemaMessage(6071);
		public static readonly SchemaMessage MSG_11971 = new SchemaMessage(6073);
		public static readonly SchemaMessage MSG_11987 = new SchemaMessage(5931);
		public static readonly SchemaMessage MSG_11988 = new SchemaMessage(5932);
		public static readonly SchemaMessage MSG_11992 = new SchemaMessage(6102);
		public static readonly SchemaMessage MSG_11994 = new SchemaMessage(5929);
		public static readonly SchemaMessage MSG_11995 = new SchemaMessage(6065);
		public static readonly SchemaMessage MSG_11998 = new SchemaMessage(6100);
		public static readonly SchemaMessage MSG_11999 = new SchemaMessage(6101);
		public static readonly SchemaMessage MSG_TMP01 = new SchemaMessage(6075);
	}
}
