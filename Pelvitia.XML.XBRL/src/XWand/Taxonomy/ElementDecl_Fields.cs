namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Helper;

	/// <summary>
	/// Values of the XBRL attributes of element declarations, and the names of the base item
	/// types and substitution groups.
	/// </summary>
	public struct ElementDecl_Fields
	{
		public static readonly string BALANCE_DEBIT = "debit";
		public static readonly string BALANCE_CREDIT = "credit";
		public static readonly string PERIOD_TYPE_INSTANT = XBRLWords_Fields.W_INSTANT;
		public static readonly string PERIOD_TYPE_DURATION = XBRLWords_Fields.W_DURATION;
		public static readonly string SUB_GROUP_ITEM = XBRLWords_Fields.W_ITEM;
		public static readonly string SUB_GROUP_TUPLE = XBRLWords_Fields.W_TUPLE;
		public static readonly string SUB_GROUP_PART = XBRLWords_Fields.W_PART;
		public static readonly string TYPE_DECIMAL_ITEM = "decimalItemType";
		public static readonly string TYPE_FLOAT_ITEM = "floatItemType";
		public static readonly string TYPE_DOUBLE_ITEM = "doubleItemType";
		public static readonly string TYPE_MONETARY_ITEM = "monetaryItemType";
		public static readonly string TYPE_SHARES_ITEM = "sharesItemType";
		public static readonly string TYPE_PURE_ITEM = "pureItemType";
		public static readonly string TYPE_FRACTION_ITEM = "fractionItemType";
		public static readonly string TYPE_STRING_ITEM = "stringItemType";
		public static readonly string XBRL_INSTANCE_NS_URI = XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI;
		public static readonly string XBRL_LINKBASE_NS_URI = XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI;
		public static readonly string XML_SCHEMA_NS_URI = XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI;
	}

	/// <summary>
	/// Names of the XBRL item types.
	/// </summary>
	public struct PrimitiveItemTypes_Fields
	{
		public static readonly string TYPE_QName_ITEM = "QNameItemType";
	}

	/// <summary>
	/// Values of the form attributes of a schema.
	/// </summary>
	public struct XMLSchema_Fields
	{
		public static readonly string FORM_QUALIFIED = "qualified";
		public static readonly string FORM_UNQUALIFIED = "unqualified";
	}

	/// <summary>
	/// The standard arcroles of calculation arcs.
	/// </summary>
	public struct CalculationArc_Fields
	{
		public static readonly string ARCROLE_SUMMATION_ITEM = XBRLStringManager.ARCROLE_SUMMATION_ITEM;
	}

	/// <summary>
	/// The standard arcroles of definition arcs.
	/// </summary>
	public struct DefinitionArc_Fields
	{
		public static readonly string ARCROLE_GENERAL_SPECIAL = XBRLStringManager.ARCROLE_GENERAL_SPECIAL;
		public static readonly string ARCROLE_ESSENCE_ALIAS = XBRLStringManager.ARCROLE_ESSENCE_ALIAS;
		public static readonly string ARCROLE_SIMILAR_TUPLES = XBRLStringManager.ARCROLE_SIMILAR_TUPLES;
		public static readonly string ARCROLE_REQUIRES_ELEMENT = XBRLStringManager.ARCROLE_REQUIRES_ELEMENT;
	}
}
