namespace Pelvitia.XML.XBRL.XWand.Helper
{
	using System;
	using System.Collections;
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// Tests strings against the fixed vocabulary of XBRL 2.1, XLink and XML Schema: namespace
	/// URIs, role and arcrole URIs, attribute values and the names of the item types.
	/// </summary>
	public sealed class XBRLStringManager
	{
		private const string ROLE_PREFIX = "http://www.xbrl.org/2003/role/";
		private const string ARCROLE_PREFIX = "http://www.xbrl.org/2003/arcrole/";
		public const string ARCROLE_PARENT_CHILD = ARCROLE_PREFIX + "parent-child";
		public const string ARCROLE_SUMMATION_ITEM = ARCROLE_PREFIX + "summation-item";
		public const string ARCROLE_GENERAL_SPECIAL = ARCROLE_PREFIX + "general-special";
		public const string ARCROLE_ESSENCE_ALIAS = ARCROLE_PREFIX + "essence-alias";
		public const string ARCROLE_SIMILAR_TUPLES = ARCROLE_PREFIX + "similar-tuples";
		public const string ARCROLE_REQUIRES_ELEMENT = ARCROLE_PREFIX + "requires-element";
		public const string ARCROLE_CONCEPT_LABEL = ARCROLE_PREFIX + "concept-label";
		public const string ARCROLE_CONCEPT_REFERENCE = ARCROLE_PREFIX + "concept-reference";
		public const string ARCROLE_FACT_FOOTNOTE = ARCROLE_PREFIX + "fact-footnote";

		/// <summary>
		/// Local names of the numeric item types of the XBRL instance schema.
		/// </summary>
		private static readonly string[] NUMERIC_TYPES = {
			"decimalItemType", "floatItemType", "doubleItemType", "integerItemType",
			"nonPositiveIntegerItemType", "negativeIntegerItemType", "longItemType", "intItemType",
			"shortItemType", "byteItemType", "nonNegativeIntegerItemType", "unsignedLongItemType",
			"unsignedIntItemType", "unsignedShortItemType", "unsignedByteItemType",
			"positiveIntegerItemType", "monetaryItemType", "sharesItemType", "pureItemType",
			"fractionItemType" };
		/// <summary>
		/// Local names of the non-numeric item types of the XBRL instance schema.
		/// </summary>
		private static readonly string[] NON_NUMERIC_TYPES = {
			"stringItemType", "booleanItemType", "hexBinaryItemType", "base64BinaryItemType",
			"anyURIItemType", "QNameItemType", "durationItemType", "dateTimeItemType", "timeItemType",
			"dateItemType", "gYearMonthItemType", "gYearItemType", "gMonthDayItemType", "gDayItemType",
			"gMonthItemType", "normalizedStringItemType", "tokenItemType", "languageItemType",
			"NameItemType", "NCNameItemType" };
		/// <summary>
		/// The top-level XML Schema components the data model holds.
		/// </summary>
		private static readonly string[] SCHEMA_COMPONENTS = {
			XBRLWords_Fields.W_ELEMENT, XBRLWords_Fields.W_ATTRIBUTE, XBRLWords_Fields.W_ATTRIBUTE_GROUP,
			XBRLWords_Fields.W_GROUP, XBRLWords_Fields.W_SIMPLE_TYPE, XBRLWords_Fields.W_COMPLEX_TYPE,
			XBRLWords_Fields.W_IMPORT, XBRLWords_Fields.W_INCLUDE, XBRLWords_Fields.W_ANNOTATION };
		/// <summary>
		/// Namespaces of the standard schemas, which the processor carries and does not read as
		/// part of a taxonomy.
		/// </summary>
		private static readonly string[] IGNORABLE_NS_URIS = {
			XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI,
			XBRLNamespaceURIs_Fields.XBRL_XLINK_NS_URI, XBRLNamespaceURIs_Fields.XLINK_NS_URI,
			XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI, XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI,
			XBRLNamespaceURIs_Fields.XML_NS_URI };
		private static readonly string[] STD_NS_URIS = {
			XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI,
			XBRLNamespaceURIs_Fields.XBRL_XLINK_NS_URI, XBRLNamespaceURIs_Fields.XLINK_NS_URI,
			XBRLNamespaceURIs_Fields.XBRL_REF_2004_NS_URI, XBRLNamespaceURIs_Fields.XBRL_REF_2006_NS_URI,
			XBRLNamespaceURIs_Fields.XBRL_DT_2005_NS_URI, XBRLNamespaceURIs_Fields.XBRL_DI_2006_NS_URI };
		/// <summary>
		/// The system ids of the standard schemas, in the order of their namespaces above.
		/// </summary>
		private static readonly IDictionary DEFAULT_SYSTEM_IDS = new Hashtable();
		private static readonly IDictionary DEFAULT_PREFIXES = new Hashtable();
		private static readonly Hashtable ISO4217_CODES = new Hashtable();

		static XBRLStringManager()
		{
			DEFAULT_SYSTEM_IDS[XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI] = "http://www.xbrl.org/2003/xbrl-instance-2003-12-31.xsd";
			DEFAULT_SYSTEM_IDS[XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI] = "http://www.xbrl.org/2003/xbrl-linkbase-2003-12-31.xsd";
			DEFAULT_SYSTEM_IDS[XBRLNamespaceURIs_Fields.XBRL_XLINK_NS_URI] = "http://www.xbrl.org/2003/xl-2003-12-31.xsd";
			DEFAULT_SYSTEM_IDS[XBRLNamespaceURIs_Fields.XLINK_NS_URI] = "http://www.xbrl.org/2003/xlink-2003-12-31.xsd";
			DEFAULT_SYSTEM_IDS[XBRLNamespaceURIs_Fields.XBRL_REF_2004_NS_URI] = "http://www.xbrl.org/2004/ref-2004-08-10.xsd";
			DEFAULT_SYSTEM_IDS[XBRLNamespaceURIs_Fields.XBRL_REF_2006_NS_URI] = "http://www.xbrl.org/2006/ref-2006-02-27.xsd";
			DEFAULT_SYSTEM_IDS[XBRLNamespaceURIs_Fields.XBRL_DT_2005_NS_URI] = "http://www.xbrl.org/2005/xbrldt-2005.xsd";
			DEFAULT_SYSTEM_IDS[XBRLNamespaceURIs_Fields.XBRL_DI_2006_NS_URI] = "http://www.xbrl.org/2006/xbrldi-2006.xsd";
			DEFAULT_SYSTEM_IDS[XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI] = "http://www.w3.org/2001/XMLSchema.xsd";
			DEFAULT_SYSTEM_IDS[XBRLNamespaceURIs_Fields.XML_NS_URI] = "http://www.w3.org/2001/xml.xsd";

			DEFAULT_PREFIXES[XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI] = XBRLWords_Fields.W_XBRLI;
			DEFAULT_PREFIXES[XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI] = XBRLWords_Fields.W_XBRLL;
			DEFAULT_PREFIXES[XBRLNamespaceURIs_Fields.XLINK_NS_URI] = XBRLWords_Fields.W_XLINK;
			DEFAULT_PREFIXES[XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI] = XBRLWords_Fields.W_XSI;
			DEFAULT_PREFIXES[XBRLNamespaceURIs_Fields.ISO4217_NS_URI] = XBRLWords_Fields.W_ISO4217;
			DEFAULT_PREFIXES[XBRLNamespaceURIs_Fields.XBRL_DT_2005_NS_URI] = "xbrldt";
			DEFAULT_PREFIXES[XBRLNamespaceURIs_Fields.XBRL_DI_2006_NS_URI] = "xbrldi";
			DEFAULT_PREFIXES[XBRLNamespaceURIs_Fields.XBRL_REF_2004_NS_URI] = "ref";
			DEFAULT_PREFIXES[XBRLNamespaceURIs_Fields.XBRL_REF_2006_NS_URI] = "ref";

			foreach (System.Globalization.CultureInfo ci in System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures))
			{
				try
				{
					ISO4217_CODES[new System.Globalization.RegionInfo(ci.Name).ISOCurrencySymbol] = true;
				}
				catch (ArgumentException)
				{
				}
			}
			// Codes that are not the currency of any culture but are valid ISO 4217 codes.
			foreach (string code in new string[] { "XAU", "XAG", "XPT", "XPD", "XDR", "XXX", "XTS", "EUR", "USD" })
				ISO4217_CODES[code] = true;
		}

		private XBRLStringManager()
		{
		}

		private static bool contains(string[] list, string s)
		{
			if (s == null)
				return false;
			for (int i = 0; i < list.Length; i++)
				if (list[i].Equals(s))
					return true;
			return false;
		}

		// ---- namespace URIs ----

		public static bool isXbrlInsNsURI(string uri) { return XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI.Equals(uri); }
		public static bool isXbrlInsNsURIOld(string uri) { return XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI_OLD.Equals(uri); }
		public static bool isXbrlLinkbaseNsURI(string uri) { return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI.Equals(uri); }
		public static bool isXbrlLinkbaseNsURIOld(string uri) { return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI_OLD.Equals(uri); }
		public static bool isXbrlXLinkNsURI(string uri) { return XBRLNamespaceURIs_Fields.XBRL_XLINK_NS_URI.Equals(uri); }
		public static bool isXLinkNsURI(string uri) { return XBRLNamespaceURIs_Fields.XLINK_NS_URI.Equals(uri); }
		public static bool isXmlNsURI(string uri) { return XBRLNamespaceURIs_Fields.XML_NS_URI.Equals(uri); }
		public static bool isXmlnsNsURI(string uri) { return XBRLNamespaceURIs_Fields.XMLNS_NS_URI.Equals(uri); }
		public static bool isXmlSchemaNsURI(string uri) { return XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI.Equals(uri); }
		public static bool isXmlSchemaInsNsURI(string uri) { return XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI.Equals(uri); }
		public static bool isXhtmlNsURI(string uri) { return XBRLNamespaceURIs_Fields.XHTML_NS_URI.Equals(uri); }
		public static bool isIso4217NsURI(string uri) { return XBRLNamespaceURIs_Fields.ISO4217_NS_URI.Equals(uri); }
		public static bool isXbrlDi2006NsURI(string uri) { return XBRLNamespaceURIs_Fields.XBRL_DI_2006_NS_URI.Equals(uri); }
		public static bool isXbrlGnl2008NsURI(string uri) { return XBRLNamespaceURIs_Fields.XBRL_GNL_2008_NS_URI.Equals(uri); }

		/// <summary>
		/// The namespaces of the schemas that XBRL 2.1 and XBRL Dimensions define.
		/// </summary>
		public static bool isXbrlStdNsURI(string uri) { return contains(STD_NS_URIS, uri); }

		/// <summary>
		/// The namespaces of the standard schemas the processor carries (XBRL instance, linkbase,
		/// XLink and the XML Schema namespaces).
		/// </summary>
		public static bool isXbrlIgnorableNsURI(string uri) { return contains(IGNORABLE_NS_URIS, uri); }

		/// <summary>
		/// The system id of one of the standard schemas the processor carries.
		/// </summary>
		public static bool isXbrlIgnorableSysId(string sysId)
		{
			if (sysId == null)
				return false;
			foreach (string ns in IGNORABLE_NS_URIS)
			{
				string std = (string) DEFAULT_SYSTEM_IDS[ns];
				if (std != null && std.Equals(sysId))
					return true;
			}
			return false;
		}

		/// <summary>
		/// The namespaces of the schemas that are not read in the older (pre 2.1) way of loading:
		/// the XML Schema namespaces and the XML namespace.
		/// </summary>
		public static bool isSkipSchemaUriOld(string uri)
		{
			return isXmlSchemaNsURI(uri) || isXmlSchemaInsNsURI(uri) || isXmlNsURI(uri);
		}

		/// <summary>
		/// A namespace URI that only stands in for one not known yet (empty).
		/// </summary>
		public static bool isPhNsURI(string uri) { return uri != null && uri.Length == 0; }

		/// <summary>
		/// A prefix that only stands in for one: the reserved "xml" and "xmlns".
		/// </summary>
		public static bool isPhPrefix(string prefix) { return XBRLWords_Fields.W_XML.Equals(prefix) || XBRLWords_Fields.W_XMLNS.Equals(prefix); }

		public static bool isXmlns(string localName) { return XBRLWords_Fields.W_XMLNS.Equals(localName); }

		public static string getDefaultSystemId(string namespaceURI)
		{
			return namespaceURI != null ? (string) DEFAULT_SYSTEM_IDS[namespaceURI] : null;
		}

		/// <summary>
		/// The usual prefix of a standard namespace; in a schema, "xsd" for XML Schema.
		/// </summary>
		public static string getDefaultPrefix(XBRLDocumentType docType, string namespaceURI)
		{
			if (namespaceURI == null)
				return null;
			if (isXmlSchemaNsURI(namespaceURI))
				return docType == XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA ? "xsd" : null;
			return (string) DEFAULT_PREFIXES[namespaceURI];
		}

		// ---- roles and arcroles ----

		/// <summary>
		/// A role that XBRL 2.1 defines, which needs no roleType.
		/// </summary>
		public static bool isXLinkRole(string role) { return role != null && role.StartsWith(ROLE_PREFIX); }

		public static bool isLinkbaseRefPresentationLink(string role) { return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_PRESENTATION_NS_URI.Equals(role); }
		public static bool isLinkbaseRefCalculationLink(string role) { return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_CALCULATION_NS_URI.Equals(role); }
		public static bool isLinkbaseRefDefinitionLink(string role) { return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_DEFINITION_NS_URI.Equals(role); }
		public static bool isLinkbaseRefLabelLink(string role) { return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_LABEL_NS_URI.Equals(role); }
		public static bool isLinkbaseRefReferenceLink(string role) { return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_REFERENCE_NS_URI.Equals(role); }

		public static bool isArcroleParentChild(string arcrole) { return ARCROLE_PARENT_CHILD.Equals(arcrole); }
		public static bool isArcroleSummationItem(string arcrole) { return ARCROLE_SUMMATION_ITEM.Equals(arcrole); }
		public static bool isArcroleGeneralSpecial(string arcrole) { return ARCROLE_GENERAL_SPECIAL.Equals(arcrole); }
		public static bool isArcroleEssenceAlias(string arcrole) { return ARCROLE_ESSENCE_ALIAS.Equals(arcrole); }
		public static bool isArcroleSimilarTuples(string arcrole) { return ARCROLE_SIMILAR_TUPLES.Equals(arcrole); }
		public static bool isArcroleRequiresElement(string arcrole) { return ARCROLE_REQUIRES_ELEMENT.Equals(arcrole); }

		/// <summary>
		/// An arcrole that XBRL 2.1 defines for arcs of the given kind, which needs no arcroleType.
		/// </summary>
		public static bool isArcrole(string arcrole, LinkType arcType)
		{
			switch (arcType)
			{
				case LinkType.LINK_TYPE_PRESENTATION:
					return isArcroleParentChild(arcrole);
				case LinkType.LINK_TYPE_CALCULATION:
					return isArcroleSummationItem(arcrole);
				case LinkType.LINK_TYPE_DEFINITION:
					return isArcroleGeneralSpecial(arcrole) || isArcroleEssenceAlias(arcrole)
						|| isArcroleSimilarTuples(arcrole) || isArcroleRequiresElement(arcrole);
				case LinkType.LINK_TYPE_LABEL:
					return ARCROLE_CONCEPT_LABEL.Equals(arcrole);
				case LinkType.LINK_TYPE_REFERENCE:
					return ARCROLE_CONCEPT_REFERENCE.Equals(arcrole);
				case LinkType.LINK_TYPE_FOOTNOTE:
					return ARCROLE_FACT_FOOTNOTE.Equals(arcrole);
				default:
					return false;
			}
		}

		// ---- element names ----

		public static bool isLocalNamePresentationLink(string localName) { return XBRLWords_Fields.W_PRESENTATIONLINK.Equals(localName); }
		public static bool isLocalNameCalculationLink(string localName) { return XBRLWords_Fields.W_CALCULATIONLINK.Equals(localName); }
		public static bool isLocalNameDefinitionLink(string localName) { return XBRLWords_Fields.W_DEFINITIONLINK.Equals(localName); }
		public static bool isLocalNameLabelLink(string localName) { return XBRLWords_Fields.W_LABELLINK.Equals(localName); }
		public static bool isLocalNameReferenceLink(string localName) { return XBRLWords_Fields.W_REFERENCELINK.Equals(localName); }
		public static bool isLocalNameFootnoteLink(string localName) { return XBRLWords_Fields.W_FOOTNOTELINK.Equals(localName); }

		public static bool isSupportedSchemaComponentLocalName(string localName) { return contains(SCHEMA_COMPONENTS, localName); }

		// ---- types and attribute values ----

		public static bool isNumericType(string typeLocalName) { return contains(NUMERIC_TYPES, typeLocalName); }
		public static bool isNonNumericType(string typeLocalName) { return contains(NON_NUMERIC_TYPES, typeLocalName); }

		public static bool isPeriodInstant(string periodType) { return XBRLWords_Fields.W_INSTANT.Equals(periodType); }
		public static bool isPeriodDulation(string periodType) { return XBRLWords_Fields.W_DURATION.Equals(periodType); }

		/// <summary>
		/// A three-letter currency code of ISO 4217.
		/// </summary>
		public static bool isISO4217CurrencyCode(string code) { return code != null && code.Length == 3 && ISO4217_CODES.Contains(code); }

		public static bool isUseOptional(string use) { return Arc_Fields.USE_OPTIONAL.Equals(use); }
		public static bool isUseProhibited(string use) { return Arc_Fields.USE_PROHIBITED.Equals(use); }
		public static bool isUseAttr(string value) { return isUseOptional(value) || isUseProhibited(value); }

		public static bool isShowAttr(string value)
		{
			return Arc_Fields.SHOW_NEW.Equals(value) || Arc_Fields.SHOW_REPLACE.Equals(value) || Arc_Fields.SHOW_EMBED.Equals(value)
				|| Arc_Fields.SHOW_OTHER.Equals(value) || Arc_Fields.SHOW_NONE.Equals(value);
		}

		public static bool isActuateAttr(string value)
		{
			return Arc_Fields.ACTUATE_ON_LOAD.Equals(value) || Arc_Fields.ACTUATE_ON_REQUEST.Equals(value)
				|| Arc_Fields.ACTUATE_OTHER.Equals(value) || Arc_Fields.ACTUATE_NONE.Equals(value);
		}

		/// <summary>
		/// A value of the use attribute of an xs:attribute.
		/// </summary>
		public static bool isAttrUseAttr(string value) { return "optional".Equals(value) || "prohibited".Equals(value) || "required".Equals(value); }

		/// <summary>
		/// A value of the form attribute: qualified or unqualified.
		/// </summary>
		public static bool isFormAttr(string value) { return "qualified".Equals(value) || "unqualified".Equals(value); }

		/// <summary>
		/// A value of the block attribute: #all or a list of extension, restriction and substitution.
		/// </summary>
		public static bool isBlockAttr(string value) { return isDerivationSet(value, new string[] { "extension", "restriction", "substitution" }); }

		/// <summary>
		/// A value of the final attribute: #all or a list of extension and restriction.
		/// </summary>
		public static bool isFinalAttr(string value) { return isDerivationSet(value, new string[] { "extension", "restriction" }); }

		private static bool isDerivationSet(string value, string[] allowed)
		{
			if (value == null)
				return false;
			string v = value.Trim();
			if (v.Equals("#all") || v.Length == 0)
				return true;
			foreach (string token in v.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
				if (!contains(allowed, token))
					return false;
			return true;
		}
	}
}
