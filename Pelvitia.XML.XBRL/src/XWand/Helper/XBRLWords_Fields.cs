/*
 * Constant strings for matching and writing the element names, attribute names and fixed attribute
 * values of XBRL, XML Schema and XLink, plus a few switches and fixed texts. The string manager
 * compares names against them with exact Equals, and builds its schema component list and default
 * prefix table from them. Several names share one value, so a comparison against either name
 * matches the same text. Being const, each value is fixed into its users at compile time.
 */
namespace Pelvitia.XML.XBRL.XWand.Helper
{
	/// <summary>
	/// The words of the XBRL, XML Schema and XLink vocabularies (element and attribute names,
	/// fixed attribute values, prefixes) and the processor's own fixed strings.
	/// </summary>
	public sealed class XBRLWords_Fields
	{
		/// <summary>
		/// Goes between a prefix and a local name to form a qualified name; W_XMLC and W_XMLNSC are
		/// written out as literals rather than built from it.
		/// </summary>
		public const string COLON = ":";
		public const string SOFTWARE_NAME = "XWand";
		public const string SOFTWARE_VERSION = "1.0";
		public const string COPYRIGHT_PREFIX = "Copyright";
		/// <summary>
		/// Composed at compile time from the prefix, the software name and its version, so editing
		/// any of those three changes it.
		/// </summary>
		public const string COPYRIGHT = COPYRIGHT_PREFIX + " (C) Pelvitia. Created by " + SOFTWARE_NAME + " " + SOFTWARE_VERSION;

		/// <summary>
		/// Parsed documents are shared through a document cache during one load.
		/// </summary>
		public const bool USE_CACHE = true;
		/// <summary>
		/// Linkbases go through the document cache as well as schemas.
		/// </summary>
		public const bool USE_LINKBASE_CACHE = true;
		/// <summary>
		/// A document already in the cache is taken from it again on reload.
		/// </summary>
		public const bool USE_RELOAD_CACHE = true;

		/// <summary>
		/// Namespaces whose schema documents are not read: XML Schema and the XML namespace.
		/// </summary>
		public static readonly string[] SKIP_SCHEMA_URIS = new string[] {
			"http://www.w3.org/2001/XMLSchema",
			"http://www.w3.org/XML/1998/namespace"
		};

		/// <summary>
		/// The W_ names below are in alphabetical order, and each value is a bare word with no
		/// prefix, except the few that carry a colon, dash or dot, such as W_XMLC, W_NINF,
		/// W_XML_BASE and W_XSD.
		/// </summary>
		public const string W_ABSTRACT = "abstract";
		public const string W_ACTUATE = "actuate";
		public const string W_ALL = "all";
		public const string W_ANNOTATION = "annotation";
		public const string W_ANY = "any";
		public const string W_ANYATTRIBUTE = "anyAttribute";
		public const string W_ANY_TYPE = "anyType";
		public const string W_APPINFO = "appinfo";
		/// <summary>
		/// Same text as W_CUSTOM_ARC, so the two are interchangeable in comparisons; it is also one
		/// of the XLink type values, along with W_SIMPLE, W_EXTENDED, W_LOCATOR, W_RESOURCE and
		/// W_TITLE.
		/// </summary>
		public const string W_ARC = "arc";
		public const string W_ARCROLE = "arcrole";
		public const string W_ARCROLEREF = "arcroleRef";
		public const string W_ARCROLEURI = "arcroleURI";
		public const string W_ARCROLE_TYPE = "arcroleType";
		public const string W_ATTRIBUTE = "attribute";
		public const string W_ATTRIBUTE_GROUP = "attributeGroup";
		public const string W_ATTR_FORM_DEF = "attributeFormDefault";
		public const string W_BALANCE = "balance";
		public const string W_BASE = "base";
		public const string W_BLOCK = "block";
		public const string W_BLOCK_DEF = "blockDefault";
		public const string W_CALCULATIONARC = "calculationArc";
		/// <summary>
		/// This and the presentation, definition, label, reference and footnote link names are what
		/// the string manager's local-name link tests compare with, one test per name.
		/// </summary>
		public const string W_CALCULATIONLINK = "calculationLink";
		public const string W_CHOICE = "choice";
		public const string W_COLLAPSE = "collapse";
		public const string W_COMPLEX_CONTENT = "complexContent";
		public const string W_COMPLEX_TYPE = "complexType";
		public const string W_CONTEXT = "context";
		public const string W_CONTEXTREF = "contextRef";
		public const string W_CUSTOM_ARC = "arc";
		public const string W_CUSTOM_LINK = "link";
		public const string W_CYCLES_ALLOWED = "cyclesAllowed";
		public const string W_DECIMALS = "decimals";
		public const string W_DEFAULT = "default";
		public const string W_DEFINITION = "definition";
		public const string W_DEFINITIONARC = "definitionArc";
		public const string W_DEFINITIONLINK = "definitionLink";
		/// <summary>
		/// Same text as W_UNITDENOMINATOR, just as W_NUMERATOR has the same text as
		/// W_UNITNUMERATOR.
		/// </summary>
		public const string W_DENOMINATOR = "unitDenominator";
		public const string W_DIVIDE = "divide";
		public const string W_DOCUMENTATION = "documentation";
		/// <summary>
		/// isPeriodDulation compares a periodType value with this word, as isPeriodInstant does
		/// with W_INSTANT; the match is exact, so surrounding spaces make it fail.
		/// </summary>
		public const string W_DURATION = "duration";
		/// <summary>
		/// One of the nine names in the string manager's list of supported top-level schema
		/// components, with W_ATTRIBUTE, W_ATTRIBUTE_GROUP, W_GROUP, W_SIMPLE_TYPE, W_COMPLEX_TYPE,
		/// W_IMPORT, W_INCLUDE and W_ANNOTATION; W_REDEFINE is not among them.
		/// </summary>
		public const string W_ELEMENT = "element";
		public const string W_ELEM_FORM_DEF = "elementFormDefault";
		public const string W_EMPTY = "";
		public const string W_ENDDATE = "endDate";
		public const string W_ENTITY = "entity";
		public const string W_ENUMERATION = "enumeration";
		public const string W_EXTENDED = "extended";
		public const string W_EXTENSION = "extension";
		public const string W_FALSE = "false";
		public const string W_FINAL = "final";
		public const string W_FINAL_DEF = "finalDefault";
		public const string W_FIXED = "fixed";
		public const string W_FOOTNOTE = "footnote";
		public const string W_FOOTNOTEARC = "footnoteArc";
		public const string W_FOOTNOTELINK = "footnoteLink";
		public const string W_FOREVER = "forever";
		public const string W_FORM = "form";
		public const string W_FRACTION_DIGITS = "fractionDigits";
		public const string W_FROM = "from";
		public const string W_GROUP = "group";
		public const string W_HREF = "href";
		public const string W_ID = "id";
		public const string W_IDENTIFIER = "identifier";
		public const string W_IMPORT = "import";
		public const string W_INCLUDE = "include";
		/// <summary>
		/// W_INF, W_NINF and W_NAN are the XML Schema lexical forms of positive infinity, negative
		/// infinity and not-a-number for float and double values.
		/// </summary>
		public const string W_INF = "INF";
		public const string W_INSTANT = "instant";
		/// <summary>
		/// Lower case, and the default prefix that the string manager maps the ISO 4217 namespace
		/// to; W_ISO4217S differs only in case, so the two never compare equal.
		/// </summary>
		public const string W_ISO4217 = "iso4217";
		public const string W_ISO4217S = "ISO4217";
		public const string W_ITEM = "item";
		public const string W_LABEL = "label";
		public const string W_LABELARC = "labelArc";
		public const string W_LABELLINK = "labelLink";
		public const string W_LANG = "lang";
		public const string W_LENGTH = "length";
		public const string W_LINKBASE = "linkbase";
		public const string W_LINKBASEREF = "linkbaseRef";
		/// <summary>
		/// The XBRL locator element name, whereas W_LOCATOR is the XLink type value that such an
		/// element carries.
		/// </summary>
		public const string W_LOC = "loc";
		public const string W_LOCATOR = "locator";
		public const string W_MAX_EXCLUSIVE = "maxExclusive";
		public const string W_MAX_INCLUSIVE = "maxInclusive";
		public const string W_MAX_LENGTH = "maxLength";
		public const string W_MAX_OCCURS = "maxOccurs";
		public const string W_MEASURE = "measure";
		public const string W_MIN_EXCLUSIVE = "minExclusive";
		public const string W_MIN_INCLUSIVE = "minInclusive";
		public const string W_MIN_LENGTH = "minLength";
		public const string W_MIN_OCCURS = "minOccurs";
		public const string W_MIXED = "mixed";
		public const string W_NAME = "name";
		public const string W_NAMESPACE = "namespace";
		public const string W_NAN = "NaN";
		public const string W_NIL = "nil";
		public const string W_NILLABLE = "nillable";
		public const string W_NINF = "-INF";
		public const string W_NONNUMERICCONTEXT = "nonNumericContext";
		public const string W_NUMERATOR = "unitNumerator";
		public const string W_NUMERICCONTEXT = "numericContext";
		public const string W_ORDER = "order";
		public const string W_PART = "part";
		public const string W_PATTERN = "pattern";
		public const string W_PERIOD = "period";
		public const string W_PERIODTYPE = "periodType";
		public const string W_PRECISION = "precision";
		public const string W_PREFERRED_LABEL = "preferredLabel";
		public const string W_PRESENTATIONARC = "presentationArc";
		public const string W_PRESENTATIONLINK = "presentationLink";
		/// <summary>
		/// W_PRESERVE, W_REPLACE and W_COLLAPSE are the three values of the whiteSpace facet;
		/// replace is also a value of the XLink show attribute.
		/// </summary>
		public const string W_PRESERVE = "preserve";
		public const string W_PRIORITY = "priority";
		public const string W_PROCESS_CONTENTS = "processContents";
		public const string W_PURE = "pure";
		public const string W_REDEFINE = "redefine";
		public const string W_REF = "ref";
		public const string W_REFERENCE = "reference";
		public const string W_REFERENCEARC = "referenceArc";
		public const string W_REFERENCELINK = "referenceLink";
		public const string W_REPLACE = "replace";
		public const string W_RESOURCE = "resource";
		public const string W_RESTRICTION = "restriction";
		public const string W_ROLE = "role";
		public const string W_ROLEREF = "roleRef";
		public const string W_ROLEURI = "roleURI";
		public const string W_ROLE_TYPE = "roleType";
		public const string W_SCENARIO = "scenario";
		public const string W_SCHEMA = "schema";
		public const string W_SCHEMALOCATION = "schemaLocation";
		public const string W_SCHEMAREF = "schemaRef";
		public const string W_SCHEME = "scheme";
		public const string W_SEGMENT = "segment";
		public const string W_SEQUENCE = "sequence";
		public const string W_SHARES = "shares";
		public const string W_SHOW = "show";
		public const string W_SIMPLE = "simple";
		public const string W_SIMPLE_CONTENT = "simpleContent";
		public const string W_SIMPLE_TYPE = "simpleType";
		public const string W_SOURCE = "source";
		public const string W_STARTDATE = "startDate";
		public const string W_SUBGROUP = "substitutionGroup";
		/// <summary>
		/// This and W_TARGET_NAMESPACE hold the same text.
		/// </summary>
		public const string W_TARGETNAMESPACE = "targetNamespace";
		public const string W_TARGET_NAMESPACE = "targetNamespace";
		public const string W_TITLE = "title";
		public const string W_TMP = "tmp";
		public const string W_TO = "to";
		public const string W_TOTAL_DIGITS = "totalDigits";
		public const string W_TRUE = "true";
		public const string W_TUPLE = "tuple";
		public const string W_TYPE = "type";
		public const string W_UNBOUNDED = "unbounded";
		public const string W_UNIT = "unit";
		public const string W_UNITDENOMINATOR = "unitDenominator";
		public const string W_UNITNUMERATOR = "unitNumerator";
		public const string W_UNITREF = "unitRef";
		public const string W_USE = "use";
		public const string W_USED_ON = "usedOn";
		public const string W_VALUE = "value";
		public const string W_VERSION = "version";
		public const string W_WEIGHT = "weight";
		public const string W_WHITE_SPACE = "whiteSpace";
		public const string W_XBRL = "xbrl";
		public const string W_XBRLI = "xbrli";
		/// <summary>
		/// Same text as W_CUSTOM_LINK; the string manager gives it as the default prefix of the
		/// linkbase namespace.
		/// </summary>
		public const string W_XBRLL = "link";
		public const string W_XLINK = "xlink";
		/// <summary>
		/// isPhPrefix treats this and W_XMLNS as the reserved prefixes, and isXmlns compares a
		/// local name with W_XMLNS alone.
		/// </summary>
		public const string W_XML = "xml";
		public const string W_XMLC = "xml:";
		public const string W_XMLNS = "xmlns";
		public const string W_XMLNSC = "xmlns:";
		/// <summary>
		/// W_XML_BASE and W_XML_LANG are full qualified names with the xml prefix, for matching
		/// attributes by their written name rather than by namespace and local name.
		/// </summary>
		public const string W_XML_BASE = "xml:base";
		public const string W_XML_LANG = "xml:lang";
		/// <summary>
		/// A file extension with its leading dot, not a word or a prefix, for testing or building
		/// schema file names.
		/// </summary>
		public const string W_XSD = ".xsd";
		public const string W_XSI = "xsi";
		public const string W_FJ_XWAND = "fj:xwand";
	}
}
