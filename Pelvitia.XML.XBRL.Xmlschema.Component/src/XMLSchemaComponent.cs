/*
 * Sets up the vocabulary that schema parsing shares. A factory contract creates a component from
 * the parsing context, the attributes of the current element and an already built parent
 * component. Constant tables name the XML Schema element local names, the attribute names, the
 * fixed attribute values, the namespace URIs and the build codes. The component interface itself
 * asks only for an id and for attributes found outside the schema namespace.
 */
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema.Parser;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	public interface XMLSchemaComponentFactory
	{
		/// <summary>
		/// Gets both the element's attributes and its parent component, so a new component is
		/// created with its place in the tree already known.
		/// </summary>
		XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent);
	}
	
	/// <summary>
	/// Holds only constants, in order: schema element local names, attribute names, then fixed
	/// attribute values and built-in type names.
	/// </summary>
	public struct XMLSchemaComponentFactory_Fields
	{
		public const string ATTRIBUTE_ELEM="attribute";
		
		public const string ELEMENT_ELEM="element";
		
		public const string COMPLEXTYPE_ELEM="complexType";
		
		public const string SIMPLECONTENT_ELEM="simpleContent";
		
		public const string COMPLEXCONTENT_ELEM="complexContent";
		
		public const string RESTRICTION_ELEM="restriction";
		
		public const string EXTENSION_ELEM="extension";
		
		public const string ATTRGROUP_ELEM="attributeGroup";
		
		public const string GROUP_ELEM="group";
		
		public const string ALL_ELEM="all";
		
		public const string CHOICE_ELEM="choice";
		
		public const string SEQUENCE_ELEM="sequence";
		
		public const string ANY_ELEM="any";
		
		public const string ANYATTRIBUTE_ELEM="anyAttribute";
		
		public const string UNIQUE_ELEM="unique";
		
		public const string KEY_ELEM="key";
		
		public const string KEYREF_ELEM="keyref";
		
		public const string SELECTOR_ELEM="selector";
		
		public const string FIELD_ELEM="field";
		
		public const string NOTATION_ELEM="notation";
		
		public const string ANNOTATION_ELEM="annotation";
		
		public const string APPINFO_ELEM="appinfo";
		
		public const string DOCUMENTATION_ELEM="documentation";
		
		public const string SIMPLETYPE_ELEM="simpleType";
		
		public const string LIST_ELEM="list";
		
		public const string UNION_ELEM="union";
		
		public const string ENUMERATION_ELEM="enumeration";
		
		public const string LENGTH_ELEM="length";
		
		public const string MAXEXCLUSIVE_ELEM="maxExclusive";
		
		public const string MAXINCLUSIVE_ELEM="maxInclusive";
		
		public const string MAXLENGTH_ELEM="maxLength";
		
		public const string MINEXCLUSIVE_ELEM="minExclusive";
		
		public const string MININCLUSIVE_ELEM="minInclusive";
		
		public const string MINLENGTH_ELEM="minLength";
		
		public const string PATTERN_ELEM="pattern";
		
		public const string TOTALDIGITS_ELEM="totalDigits";
		
		public const string FRACTIONDIGITS_ELEM="fractionDigits";
		
		public const string WHITESPACE_ELEM="whiteSpace";
		
		public const string SCHEMA_ELEM="schema";
		
		public const string INCLUDE_ELEM="include";
		
		public const string REDEFINE_ELEM="redefine";
		
		public const string IMPORT_ELEM="import";
		
		public const string EMPTY_STRING="";
		
		public const string ABSTRACT_ATTR="abstract";
		
		public const string ATTRFRMDEF_ATTR="attributeFormDefault";
		
		public const string BASE_ATTR="base";
		
		public const string BLOCK_ATTR="block";
		
		public const string BLOCKDEF_ATTR="blockDefault";
		
		public const string DEFAULT_ATTR="default";
		
		public const string ELEMFRMDEF_ATTR="elementFormDefault";
		
		public const string FINAL_ATTR="final";

		public const string FINALDEF_ATTR="finalDefault";
		
		public const string FIXED_ATTR="fixed";
		
		public const string FORM_ATTR="form";
		
		public const string ID_ATTR="id";
		
		public const string LANG_ATTR="lang";
		
		public const string NAME_ATTR="name";
		
		public const string NAMESPACE_ATTR="namespace";
		
		public const string MINOCCURS_ATTR="minOccurs";
		
		public const string MAXOCCURS_ATTR="maxOccurs";
		
		public const string REF_ATTR="ref";
		
		public const string SCLOCATION_ATTR="schemaLocation";
		
		public const string SOURCE_ATTR="source";
		
		public const string TNAMESPACE_ATTR="targetNamespace";
		
		public const string TYPE_ATTR="type";
		
		public const string VERSION_ATTR="version";
		
		public const string ATTR_TRUE="true";
		
		public const string ATTR_FALSE="false";
		
		/// <summary>
		/// Holds the numeric forms of boolean attributes, so a flag such as abstract can arrive as
		/// "1" or "0" as well as "true" or "false".
		/// </summary>
		public const string ATTR_1="1";
		
		public const string ATTR_0="0";
		
		/// <summary>
		/// In maxOccurs this value means there is no upper limit.
		/// </summary>
		public const string UNBOUNDED_ATTRVAL="unbounded";
		
		/// <summary>
		/// Used as the value of minOccurs and maxOccurs when the attribute is absent.
		/// </summary>
		public const string DEFAULT_OCCURS="1";
		
		/// <summary>
		/// In block and final lists this value stands for every derivation method at once.
		/// </summary>
		public const string ATTR_ALL="#all";
		
		public const string ATTR_SUBSTITUTION="substitution";
		
		public const string ATTR_EXTENSION="extension";
		
		public const string ATTR_RESTRICTION="restriction";
		
		public const string ATTR_LIST="list";
		
		public const string ATTR_UNION="union";
		
		public const string ATTR_QUALIFIED="qualified";
		
		public const string ATTR_UNQUALIFIED="unqualified";
		
		public const string ANYTYPE_DATA="anyType";
		
		public const string ANYSIMPLETYPE_DATA="anySimpleType";
		
		/// <summary>
		/// Each language number here pairs by name with one of the LANG_NAME strings below.
		/// </summary>
		public const int LANG_CODE_ENGLISH=9;
		
		public const int LANG_CODE_JAPANESE=17;
		
		public const string LANG_NAME_ENGLISH="en";
		
		public const string LANG_NAME_JAPANESE="ja";
	}
	
	public struct XMLSchemaComponent_Fields
	{
		/// <summary>
		/// W3C_2001_SchemaNS in XMLSchemaComponent reuses this value, so both names give the same
		/// URI.
		/// </summary>
		public const string XMLSCHEMA_NAMESPACEURI="http://www.w3.org/2001/XMLSchema";
		
		internal const string XMLSCHEMA_FOR_SCHEMA_NAMESPACEURI="urn:w3c:2001-xmlschema";
		
		internal const string XPATH_DATATYPES_2005_NAMESPACEURI="urn:w3c:2005-xpath-datatypes";
		
		/// <summary>
		/// This namespace belongs to the reserved xml prefix, as used by attributes such as
		/// xml:lang.
		/// </summary>
		public const string XML_NAMESPACEURI="http://www.w3.org/XML/1998/namespace";
		
		public const string XMLSCHEMA_DATATYPES_NAMESPACEURI="http://www.w3.org/2001/XMLSchema-datatypes";
		
		/// <summary>
		/// This namespace holds instance attributes such as xsi:type and xsi:nil, not schema
		/// definitions.
		/// </summary>
		public const string XMLSCHEMA_INSTANCE_NAMESPACEURI="http://www.w3.org/2001/XMLSchema-instance";
		
		/// <summary>
		/// The build codes are 0, 1 and 2, and two of them are named for the redefine case.
		/// </summary>
		public const int BUILDED_SCHEMA=0;
		
		public const int BUILDED_REDEFINE_BASE=1;
		
		public const int BUILDED_REDEFINE_DERIVE=2;
	}
	
	/// <summary>
	/// Besides its methods, this interface declares constants that implementers and callers share.
	/// </summary>
	public interface XMLSchemaComponent
	{
		public const string W3C_2001_SchemaNS = XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI;
		/// <summary>Build position of a component read straight from its schema document.</summary>
		public const int BUILD_DIRECTLY = 1;
		/// <summary>
		/// Content types and derivation methods each use 1 and 2 as codes, so a plain int does not
		/// show which group it belongs to.
		/// </summary>
		public const int CONTENT_TYPE_EMPTY = 1;
		public const int CONTENT_TYPE_SIMPLE = 2;
		public const int DERIVATION_EXTENSION = 1;
		public const int DERIVATION_RESTRICTION = 2;
		
		string getId();
		/// <summary>
		/// This gives all the attributes outside the schema namespace together, and the next method
		/// looks up just one of them.
		/// </summary>
		Attributes getNonSchemaNsAttributes();
		/// <summary>
		/// The lookup goes by namespace URI and local name, so a prefixed attribute name will not
		/// match.
		/// </summary>
		string getNonSchemaNsAttribute(string namespaceURI, string localName);
	}
}
