/*
 * Namespace, role and arcrole URIs that the string manager compares with exact, case-sensitive
 * Equals, so a URI matches only when it is written identically. Several of them key its default
 * system id and prefix tables and fill its ignorable and standard namespace lists. Because these
 * are const, each use is fixed into the calling code at compile time, so changing a value means
 * rebuilding every user.
 */
namespace Pelvitia.XML.XBRL.XWand.Helper
{
	/// <summary>
	/// The namespace URIs, role and arcrole URIs of XBRL 2.1, XBRL Dimensions, XLink and XML Schema
	/// that the processor works with.
	/// </summary>
	public sealed class XBRLNamespaceURIs_Fields
	{
		public const string XBRL_INSTANCE_NS_URI = "http://www.xbrl.org/2003/instance";
		/// <summary>
		/// Only isXbrlInsNsURIOld tests it; it has no default system id or prefix, so
		/// getDefaultSystemId returns null for it.
		/// </summary>
		public const string XBRL_INSTANCE_NS_URI_OLD = "http://www.xbrl.org/2001/instance";
		public const string XBRL_LINKBASE_NS_URI = "http://www.xbrl.org/2003/linkbase";
		public const string XBRL_LINKBASE_NS_URI_OLD = "http://www.xbrl.org/2001/XLink/xbrllinkbase";
		public const string XBRL_XLINK_NS_URI = "http://www.xbrl.org/2003/XLink";
		public const string XLINK_NS_URI = "http://www.w3.org/1999/xlink";
		public const string XML_NS_URI = "http://www.w3.org/XML/1998/namespace";
		public const string XMLNS_NS_URI = "http://www.w3.org/2000/xmlns/";
		/// <summary>
		/// Ignorable but not standard; getDefaultPrefix gives xsd for it only when the document
		/// type is an XML Schema, and null otherwise.
		/// </summary>
		public const string XML_SCHEMA_NS_URI = "http://www.w3.org/2001/XMLSchema";
		public const string XML_SCHEMA_INSTANCE_NS_URI = "http://www.w3.org/2001/XMLSchema-instance";
		public const string XHTML_NS_URI = "http://www.w3.org/1999/xhtml";
		public const string ISO4217_NS_URI = "http://www.xbrl.org/2003/iso4217";
		public const string LINKBASE_ARCROLE_URI = "http://www.w3.org/1999/xlink/properties/linkbase";
		/// <summary>
		/// This and the next URI are standard but not ignorable, so isXbrlStdNsURI is true and
		/// isXbrlIgnorableNsURI is false for them.
		/// </summary>
		public const string XBRL_DT_2005_NS_URI = "http://xbrl.org/2005/xbrldt";
		public const string XBRL_DI_2006_NS_URI = "http://xbrl.org/2006/xbrldi";
		public const string XBRL_GNL_2007_NS_URI = "http://xbrl.org/2007/generic";
		public const string XBRL_GNL_2008_NS_URI = "http://xbrl.org/2008/generic";
		public const string XBRL_REF_2004_NS_URI = "http://www.xbrl.org/2004/ref";
		public const string XBRL_REF_2006_NS_URI = "http://www.xbrl.org/2006/ref";
		public const string XBRL_LINKBASE_PRESENTATION_NS_URI = "http://www.xbrl.org/2003/role/presentationLinkbaseRef";
		public const string XBRL_LINKBASE_CALCULATION_NS_URI = "http://www.xbrl.org/2003/role/calculationLinkbaseRef";
		public const string XBRL_LINKBASE_DEFINITION_NS_URI = "http://www.xbrl.org/2003/role/definitionLinkbaseRef";
		public const string XBRL_LINKBASE_LABEL_NS_URI = "http://www.xbrl.org/2003/role/labelLinkbaseRef";
		public const string XBRL_LINKBASE_REFERENCE_NS_URI = "http://www.xbrl.org/2003/role/referenceLinkbaseRef";
		public const string FJ_XBRL_NS_URI = "http://www.pelvitia.com/xbrl";
		/// <summary>
		/// Same value as the constant above, so either name matches the same URI.
		/// </summary>
		public const string FUJ_XBRL_URI = FJ_XBRL_NS_URI;
		public const string XWAND_NS_URI = "http://www.pelvitia.com/xml/xwand";
		/// <summary>
		/// The "{uri}" prefix of an expanded name in the linkbase namespace.
		/// </summary>
		public const string XBRL_LINKBASE_NS_TAG = "{" + XBRL_LINKBASE_NS_URI + "}";
	}
}
