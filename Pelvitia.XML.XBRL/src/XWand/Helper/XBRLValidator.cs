/*
 * Checks string values against XML Schema simple types and answers type and declaration questions
 * for an XBRL processor, using two schema validators. One holds a fixed standard XBRL corpus
 * chosen by spec version; the other holds the user's corpus, which is replaced after each document
 * validation or schema update through the UsrSchemaCorpus setter. Most checks ask the user
 * validator first and fall back to the standard one, but only while the user corpus lacks the XBRL
 * instance namespace. anyURI values and NCNames that pass are cached, and both caches are emptied
 * whenever a different user corpus is assigned. The ValidationEnabled switch makes most checks
 * return null or a shared empty list.
 */
namespace Pelvitia.XML.XBRL.XWand.Helper
{
	using NamespacePrefixMap = Pelvitia.XML.XBRL.Xsc.NamespacePrefixMap;
	using System;
	using System.IO;
	using System.Collections;

	using System.Xml;
	using System.Xml.Schema;

	using Pelvitia.XML.XBRL.Support;
	using Pelvitia.XML.XBRL.Xsc;
	using Pelvitia.XML.XBRL.XWand.Common;
	using Pelvitia.XML.XBRL.XWand.Util;
	using Pelvitia.XML.XBRL.XWand.Instance;
	using Pelvitia.XML.XBRL.XWand.Instance.Impl;
	using Pelvitia.XML.XBRL.XWand.Taxonomy;

	/// <summary>スキーマ内に定義された制約情報に沿って、個々の要素内で指定された値のバリデーションを行う際に利用するクラスです。
	/// <para>
	/// バリデーション自体は内部に保持している検証オブジェクト(<see cref="Validator"/>)が行います。<br />
	/// 検証オブジェクトは2つあり、「<see cref="StdSchemaCorpus"/>」で共通スキーマに対する検証を行い、「<see cref="UsrSchemaCorpus"/>」で利用者指定スキーマに対する検証を行います。<br />
	/// (共通スキーマに対する検証は利用者指定スキーマの検証が失敗した時に初めて行われます。つまり利用者指定スキーマでの検証が成功した場合は、共通スキーマでの検証は行ないません。
	/// 但し、共通スキーマが利用者指定スキーマに含まれている場合を除く)
	/// </para>
	/// </summary>
	[Serializable]
	public sealed class XBRLValidator
	{
		/// <summary>
		/// Local names of the XML Schema built-in simple types, plus a few library-specific names
		/// (dateUnion, whiteSpaceValueType, systemId) that are matched together with a namespace
		/// URI.
		/// </summary>
		public const String TYPE_ANYSIMPLE					= "anySimpleType";
		public const String TYPE_STRING						= "string";
		public const String TYPE_BOOLEAN					= "boolean";
		public const String TYPE_DECIMAL					= "decimal";
		public const String TYPE_FLOAT						= "float";
		public const String TYPE_DOUBLE						= "double";
		public const String TYPE_INTEGER					= "integer";
		public const String TYPE_NONPOSITIVEINTEGER			= "nonPositiveInteger";
		public const String TYPE_NEGATIVEINTEGER			= "negativeInteger";
		public const String TYPE_LONG						= "long";
		public const String TYPE_INT						= "int";
		public const String TYPE_SHORT						= "short";
		public const String TYPE_BYTE						= "byte";
		public const String TYPE_NONNEGATIVEINTEGER			= "nonNegativeInteger";
		public const String TYPE_UNSIGNEDLONG				= "unsignedLong";
		public const String TYPE_UNSIGNEDINT				= "unsignedInt";
		public const String TYPE_UNSIGNEDSHORT				= "unsignedShort";
		public const String TYPE_UNSIGNEDBYTE				= "unsignedByte";
		public const String TYPE_POSITIVEINTEGER			= "positiveInteger";
		public const String TYPE_NORMALIZEDSTRING			= "normalizedString";
		public const String TYPE_TOKEN						= "token";
		public const String TYPE_LANGUAGE					= "language";
		public const String TYPE_NAME						= "Name";
		public const String TYPE_NCNAME						= "NCName";
		public const String TYPE_NMTOKEN					= "NMTOKEN";
		public const String TYPE_NMTOKENS					= "NMTOKENS";
		public const String TYPE_ID							= "ID";
		public const String TYPE_IDREF						= "IDREF";
		public const String TYPE_IDREFS						= "IDREFS";
		public const String TYPE_ANYURI						= "anyURI";
		public const String TYPE_QNAME						= "QName";
		public const String TYPE_DURATION					= "duration";
		public const String TYPE_DATETIME					= "dateTime";
		public const String TYPE_TIME						= "time";
		public const String TYPE_DATE						= "date";
		public const String TYPE_GYEARMONTH					= "gYearMonth";
		public const String TYPE_GYEAR						= "gYear";
		public const String TYPE_GMONTHDAY					= "gMonthDay";
		public const String TYPE_GDAY						= "gDay";
		public const String TYPE_GMONTH						= "gMonth";
		public const String TYPE_HEXBINARY					= "hexBinary";
		public const String TYPE_BASE64BINARY				= "base64Binary";
		public const String TYPE_NOTATION					= "NOTATION";
		public const String TYPE_ENTITY						= "ENTITY";
		public const String TYPE_ENTITIES					= "ENTITIES";
		public const String TYPE_DATEUNION					= "dateUnion";
		public const String TYPE_WHITE_SPACE_VALUE			= "whiteSpaceValueType";
		public const String TYPE_SYSTEM_ID					= "systemId";

		/// <summary>
		/// Namespace URIs re-exported from XBRLNamespaceURIs_Fields; FUJ_XBRL_URI is the namespace
		/// that the systemId and whiteSpaceValueType checks are matched against.
		/// </summary>
		public static readonly String	XML_SCHEMA_NS_URI			= XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI;
		public static readonly String	XBRL_INSTANCE_NS_URI			= XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI;
		public static readonly String	FUJ_XBRL_URI			= XBRLNamespaceURIs_Fields.FUJ_XBRL_URI;
		/// <summary>
		/// Single-entry sets; the validate method tests a type's local name or namespace against
		/// them with Contains instead of a string comparison.
		/// </summary>
		private static readonly SetSupport	FUJ_XBRL_URI_SET	= new HashSetSupport();
		private static readonly SetSupport	ANYURI_SET	= new HashSetSupport();
		private static readonly SetSupport	SYSTEM_ID_SET	= new HashSetSupport();
		/// <summary>
		/// Namespace URIs accepted as anyURI or systemId values without being parsed by System.Uri.
		/// </summary>
		private static readonly SetSupport	KNOWN_URI_SET	= new HashSetSupport();

		/// <summary>
		/// Static field initializers run before this body, so every set already exists when it is
		/// filled here.
		/// </summary>
		static XBRLValidator()
		{
			FUJ_XBRL_URI_SET.Add(FUJ_XBRL_URI);

			ANYURI_SET.Add(TYPE_ANYURI);
			SYSTEM_ID_SET.Add(TYPE_SYSTEM_ID);

			KNOWN_URI_SET.Add(XBRLNamespaceURIs_Fields.XML_NS_URI);
			KNOWN_URI_SET.Add(XBRLNamespaceURIs_Fields.XLINK_NS_URI);
			KNOWN_URI_SET.Add(XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI);
			KNOWN_URI_SET.Add(XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI);
			KNOWN_URI_SET.Add(XBRLNamespaceURIs_Fields.XHTML_NS_URI);
			KNOWN_URI_SET.Add(XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI);
			KNOWN_URI_SET.Add(XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI);
			KNOWN_URI_SET.Add(XBRLNamespaceURIs_Fields.XBRL_XLINK_NS_URI);
			KNOWN_URI_SET.Add(XBRLNamespaceURIs_Fields.XBRL_REF_2004_NS_URI);
			KNOWN_URI_SET.Add(XBRLNamespaceURIs_Fields.XBRL_REF_2006_NS_URI);
			KNOWN_URI_SET.Add(XBRLNamespaceURIs_Fields.ISO4217_NS_URI);
		}

		/// <summary>
		/// True when a schema in the user corpus declares the XBRL instance namespace; while it is
		/// true, the standard validator is never consulted as a fallback. The UsrSchemaCorpus
		/// setter recomputes it.
		/// </summary>
		private bool				m_containsXbrlInsNs	= false;
		/// <summary>
		/// When false, the string checks return null, the document validations return EMPTY_LIST,
		/// and validateChildren returns EMPTY_INS_ELEM_LIST.
		/// </summary>
		private bool				m_validationEnabled = true;
		/// <summary>
		/// Incremented each time a different user corpus reference is assigned, so its value
		/// changes whenever the caches below are cleared.
		/// </summary>
		private long				m_corpusCount		= 0;

		/// <summary>
		/// Holds the fixed standard XBRL corpus for the spec version passed to the constructor;
		/// m_usrValidator holds the corpus built from the user's documents.
		/// </summary>
		private Validator			m_stdValidator		= null;
		private Validator			m_usrValidator		= null;
		/// <summary>
		/// Runs schema validation of whole documents and elements; its SchemaCorpus is kept
		/// identical to m_usrValidator's by the UsrSchemaCorpus setter.
		/// </summary>
		private XSCValidator		m_xscv				= null;
		/// <summary>
		/// Caches of anyURI strings that passed parsing, and of NCName inputs mapped to their
		/// trimmed form. Both are read and written only under lock(this) and are cleared when the
		/// user corpus changes.
		/// </summary>
		private IDictionary			m_okURISet			= new Hashtable();
		private IDictionary			m_okNCNameMap		= new Hashtable();

		/// <summary>
		/// Shared empty results returned while validation is disabled, so no new list is allocated
		/// per call.
		/// </summary>
		private static readonly InstanceElementList	EMPTY_INS_ELEM_LIST = 
			new InstanceElementListImpl(1);
		private static readonly IList		EMPTY_LIST			= new ArrayList(1);

		/// <summary>
		/// Primitive type codes. UNKNOWN (-1) is the value that makes getPrimitiveType and its
		/// variants fall back to the standard validator. DOUBLE is 2 and FLOAT is 3, so the numeric
		/// order does not follow the declaration order.
		/// </summary>
		public static readonly short PRIMITIVE_TYPE_UNKNOWN	= -1;
		public static readonly short PRIMITIVE_TYPE_OTHER	= 0;
		public static readonly short PRIMITIVE_TYPE_DECIMAL	= 1;
		public static readonly short PRIMITIVE_TYPE_FLOAT	= 3;
		public static readonly short PRIMITIVE_TYPE_DOUBLE	= 2;
		public static readonly short PRIMITIVE_TYPE_BOOLEAN	= 4;
		public static readonly short PRIMITIVE_TYPE_QNAME	= 5;
		public static readonly short PRIMITIVE_TYPE_ID		= 6;

		/// <summary>
		/// Reads the standard validator's corpus, which the constructor sets once and nothing in
		/// this class changes afterwards.
		/// </summary>
		public SchemaCorpus StdSchemaCorpus { get { return m_stdValidator.SchemaCorpus ; } }
		public long CorpusCount { get { return m_corpusCount; } }

		/// <summary>
		/// Schema compiler and schema pool are passed straight through to the XSCValidator that
		/// builds the user corpus.
		/// </summary>
		public SchemaCompiler SchemaCompiler
		{
			get { return m_xscv.SchemaCompiler; }
			set { m_xscv.SchemaCompiler = value; }
		}

		public XMLSchemaPool SchemaPool
		{
			get { return m_xscv.SchemaPool; }
			set { m_xscv.SchemaPool = value; }
		}

		public bool ValidationEnabled
		{
			get { return m_validationEnabled; }
			set { m_validationEnabled = value; }
		}

		public String SpecVersion { get { return m_xscv.SpecVersion ; } }

		/////////////////////////////////////////////////////////
		// constructor
		/////////////////////////////////////////////////////////

		public XBRLValidator(String specVersion)
		{
			// The standard validator gets its corpus immediately. The user validator is created
			// without an assigned corpus and gets one only through UsrSchemaCorpus, so until then
			// m_containsXbrlInsNs stays false and the standard fallback is active.
			m_stdValidator	= new Validator();

			m_stdValidator.SchemaCorpus = getXBRLSchemaCorpus(specVersion);

			m_usrValidator	= new Validator();

			m_xscv			= new XSCValidator(specVersion);
		}

		/////////////////////////////////////////////////////////
		// internal use
		/////////////////////////////////////////////////////////

		public static int getBaseType(String nsURI, String localName, SchemaCorpus corpus)
		{
			// Scans the corpus schemas in order and resolves the type in the first schema that
			// contains the namespace, even if that schema has no such type. It returns -1 only
			// when no schema has the namespace.
			for(int i=0, len=corpus.getSchemaCount() ; i<len ; i++)
			{
				int			schema		= corpus.getSchema(i);
				int			ns			= corpus.getNamespaceOfSchema(schema, Utils.nullifyWithoutIntern(nsURI));
				if(ns == -1)	{ continue ; }
				return corpus.getTypeOfNamespace(ns, localName);
			}
			return -1;
		}

		public static SchemaCorpus getXBRLSchemaCorpus(String specVersion)
		{
			// Only the exact version string compared here selects the alternative corpus. If
			// reading that corpus throws, the default corpus is used, so this method never throws
			// for an unusual version and a null version also gets the default.
			if(specVersion != null && XBRLUtils.equals(specVersion, "2005-11-07")) {
				try {
					return XBRLSchema.SchemaCorpus_20051107;
				} catch(Exception e0) {
					return XBRLSchema.SchemaCorpus;
				}
			} else {
				return XBRLSchema.SchemaCorpus;
			}
		}

		/// <summary>
		/// Assigning a corpus clears the caches and bumps CorpusCount only when the reference
		/// differs, so re-assigning the same corpus keeps cached results. Both the user validator
		/// and the XSC validator always receive the value, even when it is unchanged.
		/// </summary>
		public SchemaCorpus UsrSchemaCorpus
		{
			get { return m_usrValidator.SchemaCorpus; } 
			set
			{
				// The lock keeps the cache clearing, the corpus swap and the flag update together,
				// so the lock-based cache helpers never see a new corpus with old cached entries.
				lock(this)
				{
					SchemaCorpus	schemaCorpus	= value;
					if(schemaCorpus != m_usrValidator.SchemaCorpus)
					{
						m_corpusCount ++ ;
						m_okURISet.Clear();
						m_okNCNameMap.Clear();
					}
					m_usrValidator.SchemaCorpus	= schemaCorpus;
					m_xscv.SchemaCorpus			= schemaCorpus;
					if(schemaCorpus != null)
					{
						int			schema		= -1;
						// The loop stops at the first schema whose namespace lookup for the XBRL
						// instance namespace returns something other than -1. The variable holds
						// that namespace handle, not a schema.
						for(int i=0, len=schemaCorpus.getSchemaCount() ; i<len && schema==-1 ; i++)
						{
							schema		= schemaCorpus.getNamespaceOfSchema(
								schemaCorpus.getSchema(i),
								XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI);
						}
						m_containsXbrlInsNs	= (schema != -1);
					}
					else
					{
						m_containsXbrlInsNs	= false;
					}
				}
			}
		}

		/// <summary>
		/// Shortcut without validation info or prefix map; returns null when validation is
		/// disabled.
		/// </summary>
		public String validate(String str, String typeNsURI, String typeLocalName)
		{
			return (m_validationEnabled) ? validate(str, typeNsURI, typeLocalName, null, null) : null;
		}

		public String validateNCName(String str)
		{
			return validateNCName(str, true);
		}

		/// <summary>
		/// When useCache is true, a previously accepted input returns its stored normalized form
		/// without validating again. Only non-null results are stored, so an input that fails is
		/// validated again on every call. The lock covers each map access separately, so two
		/// threads may both validate the same string before either stores it.
		/// </summary>
		public String validateNCName(String str, bool useCache)
		{
			String		result	= null;
			if(m_validationEnabled && str != null)
			{
				if(useCache)
				{
					result			= getNCName(str);
				}
				if(result == null)
				{
					result			= validateNCName_sub(str);
					if ( useCache && result != null ) { putNCName(str, result); }
				}
			}
			return result;
		}

		private String getNCName(String str)
		{
			lock(this)
			{
				return (String) m_okNCNameMap[str];
			}
		}

		private void putNCName(String str, String norm)
		{
			lock(this)
			{
				m_okNCNameMap[str]	= norm;
			}
		}

		/// <summary>
		/// Strings that Utils.isNCName accepts are returned trimmed without going through the
		/// schema validators; any other string takes the full two-validator path.
		/// </summary>
		private String validateNCName_sub(String str)
		{
			// optimized
			return (Utils.isNCName(str)) ? str.Trim() : validateNCName(str, null, null);
		}

		/// <summary>
		/// Uses the same fast path as NCName, but nothing is cached and the slow path is the ID
		/// check.
		/// </summary>
		public String validateID(String str)
		{
			return (m_validationEnabled && str != null) ? validateID_sub(str) : null;
		}

		private String validateID_sub(String str)
		{
			// optimized
			return (Utils.isNCName(str)) ? str.Trim() : validateID(str, null, null);
		}

		/// <summary>
		/// Delegates to the overload that checks against whiteSpaceValueType with the standard
		/// validator only.
		/// </summary>
		public String validateWhiteSpace(String str)
		{
			return (m_validationEnabled) ? validateWhiteSpace(str, null, null) : null;
		}

		/// <summary>
		/// Chooses one of three paths by type: anyURI in the XML Schema namespace is parsed as a
		/// URI; systemId in the FUJ_XBRL_URI namespace is parsed as a URI or file path; every other
		/// type goes to the schema validators. The first two paths return the input string
		/// unchanged, and a parse failure throws XBRLDataException with code 4134 and the exception
		/// message as its argument.
		/// </summary>
		public String validate(String str, String typeNsURI, String typeLocalName, SimpleTypeValidationInfo vinfo, NamespacePrefixMap nsPrefixMap)
		{
			String		result	= null;
			if(m_validationEnabled && str != null)
			{
				if( ANYURI_SET.Contains(typeLocalName) && XBRLStringManager.isXmlSchemaNsURI(typeNsURI) )
				{
					// Empty strings, known namespace URIs, cached URIs and skip-listed forms are
					// accepted without parsing. For example "schema.xsd" has no colon, so
					// isSkipURI accepts it as it stands.
					if(str.Length > 0 && ! KNOWN_URI_SET.Contains(str) && (! containsURI(str)) && (! isSkipURI(str)))
					{
						try
						{
							// A raw string that System.Uri rejects gets a second try in escaped
							// form. Only a failure of that second attempt reaches the outer catch,
							// so the error message comes from the escaped attempt.
							try
							{
								new System.Uri(str);
							}
							catch(Exception e1)
							{
								new System.Uri(Utils.toEscapedURIString(str));
							}
						}
						catch(Exception e)
						{
							String			message		= e.Message;
							String []		args		= {message};
							throw new XBRLDataException(4134, args, null);
						}
						// Only URIs that actually parsed are cached here; the skipped forms are
						// not stored and are tested again on each call.
						putURI(str);
					}
					result			= str;
				}
				else if( SYSTEM_ID_SET.Contains(typeLocalName) && FUJ_XBRL_URI_SET.Contains(typeNsURI) )
				{
					try
					{
						if(str.IndexOf(':') > 2)	// can't use F: or F:/
						{
							if(str.Length > 0 && ! KNOWN_URI_SET.Contains(str) && (! isSkipURI(str)))
							{
								try
								{
									try
									{
										new System.Uri(str);
									}
									catch(Exception e1)
									{
										new System.Uri(Utils.toEscapedURIString(str));
									}
								}
								catch(Exception e)
								{
									String			message		= e.Message;
									String []		args		= {message};
									throw new XBRLDataException(4134, args, null);
								}
							}
						}
						else
						{
							// Building the FileInfo and reading FullName throws for malformed
							// paths; the outer catch maps that exception to error 4134.
							if(str.Length > 0)
							{
								// ignore result.
								String				normalizedPath	= new System.IO.FileInfo(str).FullName;
							}
						}
					}
					catch(Exception e1)
					{
						// Catches failures from the file-path check and any unexpected exception
						// in this branch, including the XBRLDataException thrown just above, and
						// rethrows a new exception with the same code.
						String			message		= e1.Message;
						String []		args		= {message};
						throw new XBRLDataException(4134, args, null);
					}
					result			= str;
				}
				else
				{
					// The user validator's result wins. The standard validator still runs when the
					// instance namespace is absent, and its result is used only if the user result
					// is null.
					result			= m_usrValidator.validate(str, typeNsURI, typeLocalName, vinfo, nsPrefixMap);
					if(! m_containsXbrlInsNs)
					{
						String		tmp		= m_stdValidator.validate(str, typeNsURI, typeLocalName, vinfo, nsPrefixMap);
						if(result == null)	{ result = tmp; }
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Lock-guarded access to the anyURI cache; the set is a Hashtable that maps each accepted
		/// URI to itself.
		/// </summary>
		private bool containsURI(String str)
		{
			lock(this)
			{
				return m_okURISet.Contains(str);
			}
		}

		private void putURI(String str)
		{
			lock(this)
			{
				m_okURISet[str]	= str;
			}
		}

		private bool isSkipURI(String uri)
		{
			// in imports in linkbases
			return uri.IndexOf(":") < 0 || (uri.StartsWith("http") && uri.IndexOf("/") < 0);
		}

		/// <summary>
		/// Same user-then-standard order as the generic validate path, with the standard result
		/// used only when the user result is null.
		/// </summary>
		public String validateNCName(String str, SimpleTypeValidationInfo vinfo, NamespacePrefixMap nsPrefixMap)
		{
			String		result	= null;
			if(m_validationEnabled && str != null)
			{
				result		= m_usrValidator.validateNCName(str, vinfo, nsPrefixMap);
				if(! m_containsXbrlInsNs)
				{
					String		tmp		= m_stdValidator.validateNCName(str, vinfo, nsPrefixMap);
					if(result == null)	{ result = tmp; }
				}
			}
			return result;
		}

		public String validateID(String str, SimpleTypeValidationInfo vinfo, NamespacePrefixMap nsPrefixMap)
		{
			String		result	= null;
			if(m_validationEnabled && str != null)
			{
				result		= m_usrValidator.validateID(str, vinfo, nsPrefixMap);
				if(! m_containsXbrlInsNs)
				{
					String		tmp		= m_stdValidator.validateID(str, vinfo, nsPrefixMap);
					if(result == null)	{ result = tmp; }
				}
			}
			return result;
		}

		/// <summary>
		/// Checks only against the standard corpus, because the whitespace type lives in the
		/// FUJ_XBRL_URI namespace, which the standard corpus supplies.
		/// </summary>
		public String validateWhiteSpace(String str, SimpleTypeValidationInfo vinfo, NamespacePrefixMap nsPrefixMap)
		{
			String		result	= null;
			if(m_validationEnabled && str != null)
			{
				result		= m_stdValidator.validate(str, FUJ_XBRL_URI, TYPE_WHITE_SPACE_VALUE, vinfo, nsPrefixMap);
			}
			return result;
		}

		public String validateElement(String str, int /* Element */ elem)
		{
			return (m_validationEnabled) ? validateElement(str, elem, null, null) : null;
		}

		/// <summary>
		/// The element handle comes from the user corpus, for example through getElem, so no
		/// standard fallback is tried here; the same holds for validateAttribute.
		/// </summary>
		public String validateElement(String str, int /* Element */ elem, SimpleTypeValidationInfo vinfo, NamespacePrefixMap nsPrefixMap)
		{
			String		result	= null;
			if(m_validationEnabled && str != null)
			{
				result		= m_usrValidator.validateElement(str, elem, vinfo, nsPrefixMap);
			}
			return result;
		}

		public String validateAttribute(String str, int /* Attribute */ attr)
		{
			return (m_validationEnabled) ? validateAttribute(str, attr, null, null) : null;
		}

		public String validateAttribute(String str, int /* Attribute */ attr, SimpleTypeValidationInfo vinfo, NamespacePrefixMap nsPrefixMap)
		{
			String		result	= null;
			if(m_validationEnabled && str != null)
			{
				result		= m_usrValidator.validateAttribute(str, attr, vinfo, nsPrefixMap);
			}
			return result;
		}

		/// <summary>
		/// Both structural checks hold lock(this), the same lock as the corpus setter, so they
		/// never run while the user corpus is being swapped.
		/// </summary>
		public bool canAddAsChild(UserElement parent, ElementDecl candChildElemDecl)
		{
			lock(this)
			{
				return m_usrValidator.canAddAsChild(parent, candChildElemDecl);
			}
		}

		public InstanceElementList validateChildren(UserElement parent)
		{
			lock(this)
			{
				if(m_validationEnabled)
				{
					return m_usrValidator.validateChildren(parent);
				}
				return EMPTY_INS_ELEM_LIST;
			}
		}

		/// <summary>
		/// Each type predicate below is true when the user corpus says so, or when the standard
		/// corpus says so while the user corpus lacks the instance namespace. A false answer from
		/// both returns false.
		/// </summary>
		public bool isMonetaryItemType(String typeNsURI, String typeLocalName)
		{
			return m_usrValidator.isMonetaryItemType(typeNsURI, typeLocalName) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isMonetaryItemType(typeNsURI, typeLocalName));
		}

		public bool isSharesItemType(String typeNsURI, String typeLocalName)
		{
			return m_usrValidator.isSharesItemType(typeNsURI, typeLocalName) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isSharesItemType(typeNsURI, typeLocalName));
		}

		public bool isPureItemType(String typeNsURI, String typeLocalName)
		{
			return m_usrValidator.isPureItemType(typeNsURI, typeLocalName) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isPureItemType(typeNsURI, typeLocalName));
		}

		public bool isFractionItemType(String typeNsURI, String typeLocalName)
		{
			return m_usrValidator.isFractionItemType(typeNsURI, typeLocalName) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isFractionItemType(typeNsURI, typeLocalName));
		}

		public bool isNumericItemType(String typeNsURI, String typeLocalName)
		{
			return m_usrValidator.isNumericItemType(typeNsURI, typeLocalName) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isNumericItemType(typeNsURI, typeLocalName));
		}

		public bool isNonNumericItemType(String typeNsURI, String typeLocalName)
		{
			return m_usrValidator.isNonNumericItemType(typeNsURI, typeLocalName) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isNonNumericItemType(typeNsURI, typeLocalName));
		}

		public bool isItemType(String typeNsURI, String typeLocalName)
		{
			return m_usrValidator.isItemType(typeNsURI, typeLocalName) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isItemType(typeNsURI, typeLocalName));
		}

		public bool isQNameItemType(String typeNsURI, String typeLocalName)
		{
			return m_usrValidator.isQNameItemType(typeNsURI, typeLocalName) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isQNameItemType(typeNsURI, typeLocalName));
		}

		/// <summary>
		/// Handle lookups use only the user corpus; the int handles they return are meaningful only
		/// for the user validator's other handle-based methods.
		/// </summary>
		public int /* Namespace */ getNamespace(String nsURI)
		{
			return m_usrValidator.getNamespace(nsURI);
		}

		public int /* Type */ getType(String typeNsURI, String typeLocalName)
		{
			return m_usrValidator.getType(typeNsURI, typeLocalName);
		}

		public int /* Attribute */ getAttr(String attrNsURI, String attrLocalName)
		{
			return m_usrValidator.getAttr(attrNsURI, attrLocalName);
		}

		public int /* Attribute */ getAttrOfElem(int /* Element */ elem, String attrNsURI, String attrLocalName)
		{
			return m_usrValidator.getAttrOfElem(elem, attrNsURI, attrLocalName);
		}

		public int /* Element */ getElem(String elemNsURI, String elemLocalName)
		{
			return m_usrValidator.getElem(elemNsURI, elemLocalName);
		}

		public int /* Element */ getElemOfElem(int /* Element */ elem, String elemNsURI, String elemLocalName)
		{
			return m_usrValidator.getElemOfElem(elem, elemNsURI, elemLocalName);
		}

		/// <summary>
		/// Falls back only on PRIMITIVE_TYPE_UNKNOWN. Any other code, including
		/// PRIMITIVE_TYPE_OTHER (0), is returned from the user validator unchanged.
		/// </summary>
		public short getPrimitiveType(String typeNsURI, String typeLocalName)
		{
			short		result	= m_usrValidator.getPrimitiveType(typeNsURI, typeLocalName);
			if(result == PRIMITIVE_TYPE_UNKNOWN && (! m_containsXbrlInsNs))
			{
				result	= m_stdValidator.getPrimitiveType(typeNsURI, typeLocalName);
			}
			return result;
		}

		/// <summary>
		/// Handle-based overloads have no fallback, because the handle belongs to the user corpus.
		/// </summary>
		public short getPrimitiveType(int sType)
		{
			return m_usrValidator.getPrimitiveType(sType);
		}

		public short getPrimitiveTypeOfElem(XmlElement elem)
		{
			short		result	= m_usrValidator.getPrimitiveTypeOfElem(elem);
			if(result == PRIMITIVE_TYPE_UNKNOWN && (! m_containsXbrlInsNs))
			{
				result	= m_stdValidator.getPrimitiveTypeOfElem(elem);
			}
			return result;
		}

		public short getPrimitiveTypeOfElem(String elemNsURI, String elemLocalName)
		{
			short		result	= m_usrValidator.getPrimitiveTypeOfElem(elemNsURI, elemLocalName);
			if(result == PRIMITIVE_TYPE_UNKNOWN && (! m_containsXbrlInsNs))
			{
				result	= m_stdValidator.getPrimitiveTypeOfElem(elemNsURI, elemLocalName);
			}
			return result;
		}

		public short getPrimitiveTypeOfElem(int /* Element */ elem)
		{
			return m_usrValidator.getPrimitiveTypeOfElem(elem);
		}

		public short getPrimitiveTypeOfAttr(XmlAttribute attr)
		{
			short		result	= m_usrValidator.getPrimitiveTypeOfAttr(attr);
			if(result == PRIMITIVE_TYPE_UNKNOWN && (! m_containsXbrlInsNs))
			{
				result	= m_stdValidator.getPrimitiveTypeOfAttr(attr);
			}
			return result;
		}

		public short getPrimitiveTypeOfAttr(String attrNsURI, String attrLocalName)
		{
			short		result	= m_usrValidator.getPrimitiveTypeOfAttr(attrNsURI, attrLocalName);
			if(result == PRIMITIVE_TYPE_UNKNOWN && (! m_containsXbrlInsNs))
			{
				result	= m_stdValidator.getPrimitiveTypeOfAttr(attrNsURI, attrLocalName);
			}
			return result;
		}

		public short getPrimitiveTypeOfAttr(int /* Attribute */ attr)
		{
			return m_usrValidator.getPrimitiveTypeOfAttr(attr);
		}

		public bool isSimpleContentElement(int /* Element */ elem)
		{
			return m_usrValidator.isSimpleContentElement(elem);
		}

		public bool isElementContentElement(int /* Element */ elem)
		{
			return m_usrValidator.isElementContentElement(elem);
		}

		public bool isSimpleContent(String typeNsURI, String typeLocalName)
		{
			return m_usrValidator.isSimpleContent(typeNsURI, typeLocalName) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isSimpleContent(typeNsURI, typeLocalName));
		}

		public bool isComplexContent(String typeNsURI, String typeLocalName)
		{
			return m_usrValidator.isComplexContent(typeNsURI, typeLocalName) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isComplexContent(typeNsURI, typeLocalName));
		}

		/// <summary>
		/// Declaration queries by namespace and name follow the same user-or-standard rule as the
		/// type predicates; the overloads taking an element handle query the user corpus only.
		/// </summary>
		public bool isDefinedAsGlobalElem(String @namespace, String name)
		{
			return m_usrValidator.isDefinedAsGlobalElem(@namespace, name) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isDefinedAsGlobalElem(@namespace, name));
		}

		public bool isDefinedAsGlobalAttr(String @namespace, String name)
		{
			return m_usrValidator.isDefinedAsGlobalAttr(@namespace, name) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isDefinedAsGlobalAttr(@namespace, name));
		}

		public bool isDefinedAsType(String @namespace, String name)
		{
			return m_usrValidator.isDefinedAsType(@namespace, name) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isDefinedAsType(@namespace, name));
		}

		public bool isDefinedAsItemSubstitutable(String @namespace, String name)
		{
			return m_usrValidator.isDefinedAsItemSubstitutable(@namespace, name) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isDefinedAsItemSubstitutable(@namespace, name));
		}

		public bool isDefinedAsItemSubstitutable(int /* Element */ elem)
		{
			return m_usrValidator.isDefinedAsItemSubstitutable(elem);
		}

		public bool isDefinedAsTupleSubstitutable(String @namespace, String name)
		{
			return m_usrValidator.isDefinedAsTupleSubstitutable(@namespace, name) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isDefinedAsTupleSubstitutable(@namespace, name));
		}

		public bool isDefinedAsTupleSubstitutable(int /* Element */ elem)
		{
			return m_usrValidator.isDefinedAsTupleSubstitutable(elem);
		}

		public bool isDefinedAsPartSubstitutable(String @namespace, String name)
		{
			return m_usrValidator.isDefinedAsPartSubstitutable(@namespace, name) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isDefinedAsPartSubstitutable(@namespace, name));
		}

		public bool isDefinedAsPartSubstitutable(int /* Element */ elem)
		{
			return m_usrValidator.isDefinedAsPartSubstitutable(elem);
		}

		public bool isDefinedAsSubstitutable(String @namespace, String name, String ancNamespace, String ancName)
		{
			return m_usrValidator.isDefinedAsSubstitutable(@namespace, name, ancNamespace, ancName) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isDefinedAsSubstitutable(@namespace, name, ancNamespace, ancName));
		}

		public bool isDefinedAsSubstitutable(int /* Element */ elem, String ancNamespace, String ancName)
		{
			return m_usrValidator.isDefinedAsSubstitutable(elem, ancNamespace, ancName);
		}

		public bool isDefinedAsSettable(String @namespace, String name, String attrNamespace, String attrName)
		{
			return m_usrValidator.isDefinedAsSettable(@namespace, name, attrNamespace, attrName) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isDefinedAsSettable(@namespace, name, attrNamespace, attrName));
		}

		public bool isDefinedAsSettable(int /* Element */ elem, String attrNamespace, String attrName)
		{
			return m_usrValidator.isDefinedAsSettable(elem, attrNamespace, attrName);
		}

		public bool isDefinedAsDescendantOrSelfType(String @namespace, String name, String ancNamespace, String ancName)
		{
			return m_usrValidator.isDefinedAsDescendantOrSelfType(@namespace, name, ancNamespace, ancName) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isDefinedAsDescendantOrSelfType(@namespace, name, ancNamespace, ancName));
		}

		public bool isDefinedAsInsElemSubstitutable(String @namespace, String name)
		{
			return m_usrValidator.isDefinedAsInsElemSubstitutable(@namespace, name) ||
				((! m_containsXbrlInsNs) && m_stdValidator.isDefinedAsInsElemSubstitutable(@namespace, name));
		}

		/// <summary>
		/// After XSC validation, its possibly rebuilt corpus is assigned through UsrSchemaCorpus,
		/// which clears the caches and recomputes the instance-namespace flag if the corpus
		/// changed. When validation is disabled, the user corpus is left untouched and the shared
		/// empty list is returned.
		/// </summary>
		public IList validate(XmlDocument doc, String sysId)
		{
			if(m_validationEnabled)
			{
				IList		errors	= m_xscv.validate(doc, sysId);
				UsrSchemaCorpus		= m_xscv.SchemaCorpus;
				return errors;
			}
			else	{ return EMPTY_LIST; }
		}

		public IList validate(XmlElement elem, String sysId, IDictionary initNsBindMap)
		{
			if(m_validationEnabled)
			{
				IList		errors	= m_xscv.validate(elem, sysId, initNsBindMap);
				UsrSchemaCorpus		= m_xscv.SchemaCorpus;
				return errors;
			}
			else	{ return EMPTY_LIST; }
		}

		public IList validate(XmlElement pElem, XmlDocumentFragment cElems, String sysId, IDictionary initNsBindMap)
		{
			if(m_validationEnabled)
			{
				IList		errors	= m_xscv.validate(pElem, cElems, sysId, initNsBindMap);
				UsrSchemaCorpus		= m_xscv.SchemaCorpus;
				return errors;
			}
			else	{ return EMPTY_LIST; }
		}

		/// <summary>
		/// Runs even when validation is disabled, so the user corpus can still be built or extended
		/// while checks are turned off.
		/// </summary>
		public void updateSchemaCorpus(XmlDocument doc, String sysId, bool recursive)
		{
			m_xscv.updateSchemaCorpus(doc, sysId, recursive);
			UsrSchemaCorpus		= m_xscv.SchemaCorpus;
		}

		/// <summary>
		/// EXI element lookups use only the user validator.
		/// </summary>
		public ExiElement getExiElement(String uri, String name, int /* Type */ xsiType)
		{
			return m_usrValidator.getExiElement(uri, name, xsiType);
		}

		public ExiElement getExiElement(XmlElement elem)
		{
			return m_usrValidator.getExiElement(elem);
		}
	}
}
