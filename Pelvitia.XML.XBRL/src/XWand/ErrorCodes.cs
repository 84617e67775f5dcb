/*
 * Groups integer error and message codes into classes of constants, each with a private
 * constructor so it serves only as a namespace for values. ErrorCode and XBRLDataErrorCode take
 * their values from the codes of XBRLDataException and XBRLIllegalArgumentException through the
 * aliases D and A, giving those codes the names the schema and instance models use. The other
 * classes hold literal numbers, and XBRLCodeAndSeverity reuses two of ExceptionType's. Because all
 * of these are const, callers compile the numbers in, so a changed value reaches another assembly
 * only when that assembly is rebuilt.
 */
using System;

namespace Pelvitia.XML.XBRL.XWand
{
	using D = Pelvitia.XML.XBRL.XWand.Common.XBRLDataException;
	using A = Pelvitia.XML.XBRL.XWand.Common.Impl.XBRLIllegalArgumentException;

	/// <summary>
	/// Data model error codes under the names the schema model uses; each stands for the
	/// XBRLDataException or XBRLIllegalArgumentException code of the same meaning.
	/// </summary>
	public sealed class ErrorCode
	{
		/// <summary>
		/// Names here differ from the referenced ones; for example, OWN_ID maps to the code for an
		/// id already used by an arcrole or role type.
		/// </summary>
		public const int ERROR_ARCROLETYPE_OWN_ID = D.ERROR_SAME_ID_ALREADY_USED_BY_ARCROLE_TYPE;
		public const int ERROR_ROLETYPE_OWN_ID = D.ERROR_SAME_ID_ALREADY_USED_BY_ROLE_TYPE;
		public const int ERROR_ARCROLE_REFERED_BY_DATA_MODEL_OBJECT = D.ERROR_ARCROLE_REFERED_BY_DATA_MODEL_OBJECT;
		public const int ERROR_ROLE_REFERED_BY_DATA_MODEL_OBJECT = D.ERROR_ROLE_REFERED_BY_DATA_MODEL_OBJECT;
		/// <summary>
		/// Deleting a schema object maps to the code for an element declaration that is still
		/// referred to by links.
		/// </summary>
		public const int ERROR_CANNOT_DELETE_SCHEMA_OBJECT = D.ERROR_ELEMENT_DECL_REFERED_BY_LINKS;
		public const int ERROR_DIFFERENT_SCHEMA = D.ERROR_OWNER_XML_SCHEMAS_ARE_NOT_IDENTICAL;
		public const int ERROR_DIFFERENT_TAXONOMY_SET = D.ERROR_OWNER_TAXONOMY_SETS_ARE_NOT_IDENTICAL;
		public const int ERROR_DUPLICATE_ATTRGROUPDECL_NAME = D.ERROR_SAME_NAME_ALREADY_USED_BY_ATTR_GROUP_DECL;
		public const int ERROR_DUPLICATE_ATTRIBUTE_DECL_NAME = D.ERROR_SAME_NAME_ALREADY_USED_BY_ATTR_DECL;
		public const int ERROR_DUPLICATE_COMPLEXTYPE_NAME = D.ERROR_SAME_NAME_ALREADY_USED_BY_CONTENT_TYPE;
		public const int ERROR_DUPLICATE_ELEMENT_DECL_NAME = D.ERROR_SAME_NAME_ALREADY_USED_BY_ELEMENT_DECL;
		public const int ERROR_DUPLICATE_GROUPDECL_NAME = D.ERROR_SAME_NAME_ALREADY_USED_BY_GROUP_DECL;
		public const int ERROR_DUPLICATE_IDS_WITH_ATTRIBUTE_DECL = D.ERROR_SAME_ID_ALREADY_USED_BY_ATTR_DECL;
		public const int ERROR_DUPLICATE_IDS_WITH_ELEMENT_DECL = D.ERROR_SAME_ID_ALREADY_USED_BY_ELEMENT_DECL;
		public const int ERROR_DUPLICATE_SIMPLETYPE_NAME = D.ERROR_SAME_NAME_ALREADY_USED_BY_SIMPLE_TYPE;
		public const int ERROR_IDENTICAL_ARCROLE_URI = D.ERROR_SAME_ARCROLE_TYPE_ALREADY_DEFINED;
		public const int ERROR_IDENTICAL_ROLE_URI = D.ERROR_SAME_ROLE_TYPE_ALREADY_DEFINED;
		/// <summary>
		/// These three take codes from A; every other constant in this class comes from D.
		/// ERROR_INVALID_ATTRIBUTE_VALUE is the block attribute code, and ERROR_NOT_SPECIFIED is
		/// the form attribute code.
		/// </summary>
		public const int ERROR_INVALID_ATTRIBUTE_VALUE = A.ERROR_INVALID_BLOCK_ATTRIBUTE_VALUE;
		public const int ERROR_INVALID_FINAL_ATTRIBUTE_VALUE = A.ERROR_INVALID_FINAL_ATTRIBUTE_VALUE;
		public const int ERROR_NOT_SPECIFIED = A.ERROR_INVALID_FORM_ATTRIBUTE_VALUE;
		public const int ERROR_NO_SUCH_OBJECT = D.ERROR_ELEMENT_DECL_NOT_REGISTERED_TO_XML_SCHEMA;
		/// <summary>
		/// A null or empty target namespace maps to D's invalid-string code.
		/// </summary>
		public const int ERROR_NULL_OR_EMPTY_TARGET_NAMESPACE = D.ERROR_INVALID_STRING;
		public const int ERROR_SAME_TGTNS_AND_NOT_RELATION = D.ERROR_SAME_TARGET_NAMESPACE_ALREADY_USED_BY_XML_SCHEMA;
		public const int ERROR_TGTNS_CONFLICT_WITH_INCLUDING_SCHEMA = D.ERROR_TARGET_NAMESPACE_MUST_BE_SAME_AS_THAT_OF_INCLUDING_XML_SCHEMA;
		/// <summary>
		/// The class holds only constants and cannot be instantiated.
		/// </summary>
		private ErrorCode() {}
	}

	/// <summary>Instance model error codes (XBRLDataException codes).</summary>
	public sealed class XBRLDataErrorCode
	{
		/// <summary>
		/// Every code here comes from D. The ATTACHED names map to the codes for a context or unit
		/// still referred to by items, and the EXIST names to the codes for an id already in use.
		/// </summary>
		public const int ERR_WAND_CORE_ALIAS_CONFLICT = D.ERROR_SAME_ID_ALREADY_USED_BY_USER_ELEMENT;
		public const int ERR_WAND_CORE_CONTEXT_ATTACHED = D.ERROR_CONTEXT_REFERED_BY_ITEMS;
		public const int ERR_WAND_CORE_CONTEXT_EXIST = D.ERROR_SAME_ID_ALREADY_USED_BY_CONTEXT;
		public const int ERR_WAND_CORE_ROOT_ONLY_ITEM_TUPLE = D.ERROR_INVALID_INSTANCE_ELEMENT;
		public const int ERR_WAND_CORE_UNIT_ATTACHED = D.ERROR_UNIT_REFERED_BY_ITEMS;
		public const int ERR_WAND_CORE_UNIT_EXIST = D.ERROR_SAME_ID_ALREADY_USED_BY_UNIT;
		private XBRLDataErrorCode() {}
	}

	/// <summary>Element declaration error codes; ELEM_0nnnn is code nnnn.</summary>
	public sealed class TaxonomySetErrorMessages
	{
		/// <summary>
		/// Literal values; each name spells the number with a leading zero, so ELEM_04097 is 4097.
		/// </summary>
		public const int ELEM_04097 = 4097;
		public const int ELEM_04099 = 4099;
		public const int ELEM_04112 = 4112;
		public const int ELEM_04113 = 4113;
		public const int ELEM_04115 = 4115;
		public const int ELEM_04116 = 4116;
		public const int ELEM_04117 = 4117;
		public const int ELEM_04118 = 4118;
		public const int ELEM_04119 = 4119;
		public const int ELEM_04120 = 4120;
		public const int ELEM_04121 = 4121;
		/// <summary>
		/// Values overlap across classes: 4121 is both ELEM_04121 and ErrorInfo.EXP_4121, 4128
		/// appears in both classes too, and 4118 and 4119 recur in XBRLItemCode. A bare number
		/// therefore does not identify its class.
		/// </summary>
		public const int ELEM_04122 = 4122;
		public const int ELEM_04128 = 4128;
		public const int ELEM_04138 = 4138;
		public const int ELEM_04145 = 4145;
		public const int ELEM_04146 = 4146;
		public const int ELEM_04147 = 4147;
		public const int ELEM_04148 = 4148;
		public const int ELEM_04151 = 4151;
		public const int ELEM_04152 = 4152;
		public const int ELEM_04180 = 4180;
		public const int ELEM_04183 = 4183;
		private TaxonomySetErrorMessages() {}
	}

	/// <summary>Instance value error codes; EXP_nnnn is code nnnn.</summary>
	public sealed class ErrorInfo
	{
		/// <summary>
		/// Same pattern without the leading zero: EXP_4103 is 4103.
		/// </summary>
		public const int EXP_4103 = 4103;
		public const int EXP_4121 = 4121;
		public const int EXP_4128 = 4128;
		public const int EXP_4129 = 4129;
		public const int EXP_4160 = 4160;
		public const int EXP_4162 = 4162;
		public const int EXP_4192 = 4192;
		public const int EXP_4202 = 4202;
		public const int EXP_4203 = 4203;
		private ErrorInfo() {}
	}

	/// <summary>User link error codes; XBRLDCnnnnW is code nnnn.</summary>
	public sealed class XBRLItemCode
	{
		/// <summary>
		/// Each name holds its number between the prefix and the W, so XBRLDC4100W is 4100.
		/// </summary>
		public const int XBRLDC4100W = 4100;
		public const int XBRLDC4101W = 4101;
		public const int XBRLDC4118W = 4118;
		public const int XBRLDC4119W = 4119;
		public const int XBRLDC4144W = 4144;
		public const int XBRLDC4149W = 4149;
		private XBRLItemCode() {}
	}

	/// <summary>Processor codes of the link information maker.</summary>
	public sealed class XBRLMessages
	{
		/// <summary>
		/// The four ATTRVALUE_ codes and the two GENERIC_ codes run consecutively from 12444 to
		/// 12449.
		/// </summary>
		public const int ATTRVALUE_ARC_ORDER = 12444;
		public const int ATTRVALUE_PRIORITY = 12445;
		public const int ATTRVALUE_USE = 12446;
		public const int ATTRVALUE_WEIGHT = 12447;
		public const int GENERIC_ROLE_IS_MISSING = 12448;
		public const int GENERIC_WEIGHT_IS_MISSING = 12449;
		/// <summary>
		/// DATA_MODEL_CREATION stands apart from that run.
		/// </summary>
		public const int DATA_MODEL_CREATION = 39321;
		private XBRLMessages() {}
	}

	/// <summary>Processor codes of the schema reader.</summary>
	public sealed class ExceptionType
	{
		/// <summary>
		/// In ExceptionType and XBRLCodeAndSeverity, ERROR_ names use values in the 12000s,
		/// WARNING_ names values in the 8000s, and MESSAGE_ names values in the 4000s.
		/// </summary>
		public const int MESSAGE_PROCESSING_SYSID = 4098;
		/// <summary>
		/// The codes 12800 to 12806 are split between two classes: 12800, 12802, 12805 and 12806
		/// are here, while 12801, 12803 and 12804 are in XBRLCodeAndSeverity.
		/// </summary>
		public const int ERROR_ROLE_URI_OF_ROLE_TYPE_NOT_SPECIFIED = 12800;
		public const int ERROR_ARCROLE_URI_OF_ARCROLE_TYPE_NOT_SPECIFIED = 12802;
		public const int ERROR_EXPECTED_ROLE_NOT_DEFINED_IN_ROLE_TYPE = 12805;
		public const int ERROR_EXPECTED_ARCROLE_NOT_DEFINED_IN_ARCROLE_TYPE = 12806;
		public const int ERROR_NO_NAMESPACE_DECL = 12323;
		public const int ERROR_DOCUMENT_IS_NOT_XML_SCHEMA = 12597;
		public const int WARNING_AUTOMATIC_CORRECTION_OF_INVALID_ID_ON_ROLETYPE = 8253;
		public const int WARNING_AUTOMATIC_CORRECTION_OF_INVALID_ID_ON_ARCROLETYPE = 8254;
		public const int WARNING_AUTOMATIC_CORRECTION_OF_INVALID_ID_ON_ELEMENT_DECL = 8255;
		private ExceptionType() {}
	}

	/// <summary>Processor codes of the schema maker; each shares the code of the reader's check of
	/// the same rule.</summary>
	public sealed class XBRLCodeAndSeverity
	{
		/// <summary>
		/// These are not in numeric order: the two all-group occurs codes are 12821 and 12820, and
		/// the max-below-min code is 12818.
		/// </summary>
		public const int ERROR_ALL_MAX_OCCURS_NOT_0_OR_1 = 12821;
		public const int ERROR_ALL_MIN_OCCURS_NOT_0_OR_1 = 12820;
		public const int ERROR_MAX_OCCURS_IS_LESS_THAN_MIN_OCCURS = 12818;
		/// <summary>
		/// Reuses the reader's constant rather than a literal, so the maker and the reader report
		/// the same number; the arcrole URI code two lines below does the same.
		/// </summary>
		public const int ERROR_ROLETYPE_DOES_NOT_HAVE_ROLEURI_ATTR = ExceptionType.ERROR_ROLE_URI_OF_ROLE_TYPE_NOT_SPECIFIED;
		public const int ERROR_ROLETYPE_DOES_NOT_HAVE_USEDON_CHILD = 12801;
		public const int ERROR_ARCROLETYPE_DOES_NOT_HAVE_ARCROLEURI_ATTR = ExceptionType.ERROR_ARCROLE_URI_OF_ARCROLE_TYPE_NOT_SPECIFIED;
		public const int ERROR_ARCROLETYPE_DOES_NOT_HAVE_CYCLESALLOWED_ATTR = 12803;
		public const int ERROR_ARCROLETYPE_DOES_NOT_HAVE_USEDON_CHILD = 12804;
		public const int ERROR_TYPE_DOES_NOT_HAVE_NAME_ATTR = 12340;
		public const int ERROR_GROUP_DOES_NOT_HAVE_NAME_ATTR = 12343;
		public const int ERROR_ATTRGROUP_DOES_NOT_HAVE_NAME_ATTR = 12345;
		public const int ERROR_ATTRIBUTEDECL_HAS_NEITHER_NAME_NOR_REF_ATTR = 12819;
		public const int ERROR_VALIDATION_SIMPLE_CONTENT_FACET_INVALID = 12807;
		public const int ERROR_VALIDATION_SIMPLE_TYPE_FACET_INVALID = 12808;
		public const int ERROR_VALIDATION_BASE_FACET_INVALID = 12809;
		/// <summary>
		/// The codes from here through ERROR_UNKNOWN_XMLSTREAM_PRODUCER run consecutively from
		/// 12880 to 12891.
		/// </summary>
		public const int ERROR_ELEMENT_DOES_NOT_HAVE_NAME_ATTR = 12880;
		public const int ERROR_ELEMENT_DECL_DOES_NOT_HAVE_PERIODTYPE_ATTR = 12881;
		public const int ERROR_ELEMENTREF_DOES_NOT_HAVE_REF_ATTR = 12882;
		public const int ERROR_GROUPREF_DOES_NOT_HAVE_REF_ATTR = 12883;
		public const int ERROR_ATTRGROUPREF_DOES_NOT_HAVE_REF_ATTR = 12884;
		public const int ERROR_GLOBAL_ELEMENT_MUST_NOT_HAVE_FORM_ATTR = 12885;
		public const int ERROR_GLOBAL_ELEMENT_MUST_NOT_HAVE_MIN_OCCURS_ATTR = 12886;
		public const int ERROR_GLOBAL_ELEMENT_MUST_NOT_HAVE_MAX_OCCURS_ATTR = 12887;
		public const int ERROR_XSD_ITEM_DECL_OR_TUPLE_DECL_MUST_BE_GLOBAL = 12888;
		public const int ERROR_TARGETNAMESPACE_DOES_NOT_EXIST = 12889;
		public const int ERROR_INVALID_XSD = 12890;
		public const int ERROR_UNKNOWN_XMLSTREAM_PRODUCER = 12891;
		/// <summary>
		/// The warnings 8229 and 8250 to 8252 here continue into ExceptionType's 8253 to 8255,
		/// which cover automatic id corrections.
		/// </summary>
		public const int WARNING_NO_TARGET_NAMESPACE = 8229;
		public const int WARNING_XSD_DOCUMENTATION_IGNORED = 8250;
		public const int WARNING_ITEM_OR_TUPLE_DOES_NOT_HAVE_ID_ATTR_DECL = 8251;
		public const int WARNING_TUPLE_HAS_ATTR_DECL_OTHER_THAN_ID_ATTR_DECL = 8252;
		/// <summary>
		/// The only MESSAGE_ code in this class.
		/// </summary>
		public const int MESSAGE_TUPLE_CONTAINS_ABSTRACT_ELEMENTS = 4355;
		private XBRLCodeAndSeverity() {}
	}
}
