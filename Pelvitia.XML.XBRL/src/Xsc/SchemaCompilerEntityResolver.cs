using System;
using System.IO;
using System.Reflection;
using InputSource = Pelvitia.XML.XBRL.Sax.InputSource;
using EntityResolver = Pelvitia.XML.XBRL.Sax.EntityResolver;
using XSEntityResolver = Pelvitia.XML.XBRL.Xmlschema.Util.XSEntityResolver;

namespace Pelvitia.XML.XBRL.Xsc
{
	/// <summary>
	/// <code>SchemaCompilerEntityResolver</code> class implements the <code>EntityResolver</code> interface
	/// defined in the XBRL Schema Compiler. This entity resolver resolves a given <code>systemId</code> and
	/// an optional namespace name to locate a schema registered in the serial and compiled deserialized
	/// form.
	/// <para>If the namespace name is specified, the <code>systemId</code> may be ignored and a new entity
	/// created seeing the URL of the schema corresponding to the given namespace name.
	/// If the namespace name specified is one of the following, the following System ID(s) will
	/// be referenced, respectively.
	/// <list type="table">
	/// <item><term>Namespace</term><description>System ID</description></item>
	/// <item><term>http://www.xbrl.org/2003/instance</term><description>http://www.xbrl.org/2003/xbrl-instance-2003-12-31.xsd</description></item>
	/// <item><term>http://www.xbrl.org/2003/linkbase</term><description>http://www.xbrl.org/2003/xbrl-linkbase-2003-12-31.xsd</description></item>
	/// <item><term>http://www.xbrl.org/2003/ref</term><description>http://www.xbrl.org/2003/xbrl-ref.xsd</description></item>
	/// <item><term>http://www.xbrl.org/2003/XLink</term><description>http://www.xbrl.org/2003/xl-2003-12-31.xsd</description></item>
	/// <item><term>http://www.w3.org/1999/xlink</term><description>http://www.xbrl.org/2003/xlink-2003-12-31.xsd</description></item>
	/// <item><term>http://www.w3.org/XML/1998/namespace</term><description>http://www.w3.org/XML/1998/namespace.xsd</description></item>
	/// <item><term>http://www.w3.org/2001/XMLSchema</term><description>http://www.w3.org/2001/XMLSchema.xsd</description></item>
	/// </list>
	/// </para>
	/// <para>In addition, the entity resolver assumes the following public ID(s) for the given system ID(s)
	/// regardless of the namespace name specified.
	/// <list type="table">
	/// <item><term>System ID</term><description>Public ID</description></item>
	/// <item><term>http://www.w3.org/2001/XMLSchema.dtd</term><description>-//W3C//DTD XMLSCHEMA 200102//EN</description></item>
	/// </list>
	/// </para>
	/// </summary>
	[Serializable]
	sealed internal class SchemaCompilerEntityResolver : XSEntityResolver, EntityResolver
	{
        ///<summary>
		/// A static field to define a system ID for the XBRL instance schema.
		///</summary>
        ///<remarks>The value of XBRL_INSTANCE_SCHEMA_LOCATION is "http://www.xbrl.org/2003/xbrl-instance-2003-12-31.xsd".</remarks>
        internal const string XBRL_INSTANCE_SCHEMA_LOCATION = "http://www.xbrl.org/2003/xbrl-instance-2003-12-31.xsd";

        ///<summary>
		/// A static field to define a system ID for the XBRL linkbase schema.
		///</summary>
        ///<remarks>The value of XBRL_LINKBASE_SCHEMA_LOCATION is "http://www.xbrl.org/2003/xbrl-linkbase-2003-12-31.xsd".</remarks>
        internal const string XBRL_LINKBASE_SCHEMA_LOCATION = "http://www.xbrl.org/2003/xbrl-linkbase-2003-12-31.xsd";

        ///<summary>
		/// A static field to define a system ID for the XBRL Reference Linkbase schema.
		///</summary>
        ///<remarks>The value of XBRL_REF_SCHEMA_LOCATION is "http://www.xbrl.org/2003/xbrl-ref.xsd".</remarks>
        internal const string XBRL_REF_SCHEMA_LOCATION = "http://www.xbrl.org/2003/xbrl-ref.xsd";

        ///<summary>
		/// A static field to define a system ID for the XBRL XLink schema.
		///</summary>
        ///<remarks>The value of XBRL_XLINK_SCHEMA_LOCATION is "http://www.xbrl.org/2003/xl-2003-12-31.xsd".</remarks>
        internal const string XBRL_XLINK_SCHEMA_LOCATION = "http://www.xbrl.org/2003/xl-2003-12-31.xsd";

        ///<summary>
		/// A static field to define a system ID for the W3C XLink schema.
		///</summary>
        ///<remarks>The value of W3C_XLINK_SCHEMA_LOCATION is "http://www.xbrl.org/2003/xlink-2003-12-31.xsd".</remarks>
        internal const string W3C_XLINK_SCHEMA_LOCATION = "http://www.xbrl.org/2003/xlink-2003-12-31.xsd";

        ///<summary>
		/// A static field to define a system ID for the W3C XML 1998 schema.
		///</summary>
        ///<remarks>The value of W3C_XML1998_SCHEMA_LOCATION is "http://www.w3.org/XML/1998/namespace.xsd".</remarks>
        internal const string W3C_XML1998_SCHEMA_LOCATION = "http://www.w3.org/XML/1998/namespace.xsd";

        ///<summary>
		/// A static field to define a system ID for the Pelvitia XBRL bootstrap compiled schema.
		///</summary>
        ///<remarks>The value of PELVITIA_XBRL_BOOTSTRAP_COMPILED_SCHEMA_LOCATION is "http://pelvitia.com/xml/2003/xbrl-bootstrap.xsc"</remarks>
        internal const string PELVITIA_XBRL_BOOTSTRAP_COMPILED_SCHEMA_LOCATION = "http://pelvitia.com/xml/2003/xbrl-bootstrap.xsc";

		/// <summary>
		/// Namespace name of the W3C XLink schema, used bare in the last fallback of resolveEntity,
		/// where an XBRL system ID under this namespace is served from the embedded XLink schema.
		/// </summary>
		private const string W3C_XLINK_SCHEMA_NAME = "http://www.w3.org/1999/xlink";

		///<summary>
		/// A static field to define a key or a namespace name for the W3C XLink schema.
		///</summary>
		///<remarks>The value of _W3C_XLINK_SCHEMA_NAME_ is "!http://www.w3.org/1999/xlink".</remarks>
		private const string _W3C_XLINK_SCHEMA_NAME_ = "!" + W3C_XLINK_SCHEMA_NAME;

		///<summary>
		/// A static field to define a URN prefix to be used to identify XML schemas compiled in to the
		/// XBRL Schema Compiler and given a namespace name.
		///</summary>
		///<remarks>The value of URN_PREFIX_XSC is "urn:Pelvitia.XML.XBRL.Xsc.".</remarks>
		internal const string URN_PREFIX_XSC = "urn:Pelvitia.XML.XBRL.Xsc.";

		/// <summary>
		/// Each row holds a public ID, the system ID it stands for, and the file name suffix of the
		/// embedded resource that serves it.
		/// </summary>
		private static readonly string[][] m_publicIds = new string[][] {
			new string[] { "-//W3C//DTD XMLSCHEMA 200102//EN", "http://www.w3.org/2001/XMLSchema.dtd", "XMLSchema2001.dtd" }
			};
		/// <summary>
		/// Parallel to m_systemIds and m_fileNames: entry i of each of the three arrays describes
		/// the same schema, so all three must keep the same length and order.
		/// </summary>
		private static readonly string[] m_namespaceNames =
		{
			"http://www.xbrl.org/2003/instance",
			"http://www.xbrl.org/2003/linkbase",
			"http://www.xbrl.org/2003/ref",
			"http://www.xbrl.org/2003/XLink",
			_W3C_XLINK_SCHEMA_NAME_,
			"http://www.w3.org/XML/1998/namespace",
			"http://www.w3.org/2001/XMLSchema",
			URN_PREFIX_XSC + "XBRLSchema",
			URN_PREFIX_XSC + "XBRLSchema.compiled",
			URN_PREFIX_XSC + "VanillaSchema",
			URN_PREFIX_XSC + "VanillaSchema.compiled",
			URN_PREFIX_XSC + "XMLSchema2001.compiled"
		};

		/// <summary>
		/// System IDs handed out for the namespace names at the same index; also matched directly
		/// when no namespace name is given.
		/// </summary>
		private static readonly string[] m_systemIds =
		{
			XBRL_INSTANCE_SCHEMA_LOCATION,
			XBRL_LINKBASE_SCHEMA_LOCATION,
			XBRL_REF_SCHEMA_LOCATION,
			XBRL_XLINK_SCHEMA_LOCATION,
			W3C_XLINK_SCHEMA_LOCATION,
			W3C_XML1998_SCHEMA_LOCATION,
			"http://www.w3.org/2001/XMLSchema.xsd",
			"http://pelvitia.com/xml/2003/xbrl-bootstrap.xsd",
			PELVITIA_XBRL_BOOTSTRAP_COMPILED_SCHEMA_LOCATION,
			"http://pelvitia.com/xml/2005/vanilla.xsd",
			"http://pelvitia.com/xml/2005/vanilla.xsc",
			"http://pelvitia.com/xml/2001/XMLSchema2001.xsc"
		};

		/// <summary>
		/// File name suffixes used to find the manifest resource for each schema at the same index.
		/// </summary>
		private static readonly string[] m_fileNames = {
            "xbrl-instance-2003-12-31.xsd",
			"xbrl-linkbase-2003-12-31.xsd",
			"xbrl-ref-2003-09-30.xsd",
			"xl-2003-12-31.xsd",
			"xlink-2003-12-31.xsd",
			"xml.xsd",
			"XMLSchema2001.xsd",
			"xbrl-bootstrap.xsd",
			"xbrl-bootstrap.xsc",
			"vanilla.xsd",
			"vanilla.xsc",
			"XMLSchema2001.xsc" };

		/// <summary>
		/// Full manifest resource names found for m_fileNames, index for index; an entry stays null
		/// if no resource ends with that file name.
		/// </summary>
		private static readonly string[] m_resourceNames;

		/// <summary>
		/// Full manifest resource names for the rows of m_publicIds, index for index.
		/// </summary>
		private static readonly string[] m_resourceNames2 = new string[m_publicIds.Length];

		/// <summary>
		/// Resource name of the embedded W3C XLink schema, kept apart for the XBRL-URL fallback in
		/// resolveEntity.
		/// </summary>
		private static readonly string m_xlinkSchemaLocation;

		/// <summary>
		/// Resolves every file name to a manifest resource once per process, so lookups later are
		/// plain index reads.
		/// </summary>
		static SchemaCompilerEntityResolver()
		{
			m_resourceNames = new string[m_fileNames.Length];
			string xlinkSchemaLocation = null;
			string[] resourceNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
			for (int i = 0; i < m_fileNames.Length; i++)
			{
				string file = m_fileNames[i];
				for (int j = 0; j < resourceNames.Length; j++)
				{
					// Suffix matching lets a resource be found whatever namespace prefix the build
					// gave it; the first match wins, so two resources ending with the same file
					// name would make the result depend on manifest order.
					if (resourceNames[j].EndsWith(file))
					{
						m_resourceNames[i] = resourceNames[j];
						break;
					}
				}
				// Compared by reference against the interned constant, which holds because both
				// sides are the same string literal.
				if (m_namespaceNames[i] == _W3C_XLINK_SCHEMA_NAME_)
				{
					xlinkSchemaLocation = m_resourceNames[i];
				}
			}
			m_xlinkSchemaLocation = xlinkSchemaLocation;
			for (int i = 0; i < m_publicIds.Length; i++)
			{
				string file = m_publicIds[i][2];
				for (int j = 0; j < resourceNames.Length; j++)
				{
					if (resourceNames[j].EndsWith(file))
					{
						m_resourceNames2[i] = resourceNames[j];
						break;
					}
				}
			}
		}

		/// <summary>
		/// When true, a source from the custom resolver gets the registered system ID even if it
		/// already has one; when false, only a missing system ID is filled in.
		/// </summary>
		private readonly bool m_alterSystemIds;
		internal SchemaCompilerEntityResolver() : this(true) {}

		internal SchemaCompilerEntityResolver(bool alterSystemIds) {
            m_entityResolverEx = null;
            m_alterSystemIds = alterSystemIds;
		}

		/// <summary>
		/// Optional resolver consulted before the embedded schemas; null means only the embedded
		/// table is used.
		/// </summary>
		private EntityResolverEx m_entityResolverEx;
		internal EntityResolverEx EntityResolver {
            get { return m_entityResolverEx; }
            set { m_entityResolverEx = value; }
		}

		///<summary>
		/// A private method to resolve a given namespace name to a system ID for a XBRL schema.
		///</summary>
		///<param name="namespaceURI">A namespace name registered in the XBRL Schema Compiler.</param>
		///<returns>A corresponding system ID is found, <code>null</code> if no match is found.</returns>
		private static string resolveSystemId(string namespaceURI) {
			// Returns null both for an unregistered namespace and for a null argument, since
			// matchName yields -1 for either.
			int i;
			if ((i = matchName(namespaceURI, m_namespaceNames)) >= 0) {
				return m_systemIds[i];
			}
			return null;
		}

		/// <summary>
		/// The custom resolver goes first; only a public ID listed in m_publicIds is then served,
		/// and any other entity gives null.
		/// </summary>
		public InputSource resolveEntity(string publicId, string systemId) {
			InputSource source = null;
            if (m_entityResolverEx != null) {
                if ((source = m_entityResolverEx.resolveEntity(publicId, systemId)) != null) {
                    return source;
                }
            }
			int len = m_publicIds.Length;
			for (int i = 0; i < len; i++) {
				var z = m_publicIds[i];
				// The public ID is compared, not the system ID, so the DTD resolves whatever
				// system ID the document names.
				if (z[0].Equals(publicId)) {
					source = new InputSource(z[1]);
					source.setPublicId(publicId);
					source.setByteStream(Assembly.GetExecutingAssembly().GetManifestResourceStream(m_resourceNames2[i]));
				}
			}
			return source;
		}

		/// <summary>
		/// Returns null when neither the custom resolver nor the embedded table can serve the
		/// entity, letting the caller fall back to its default loading.
		/// </summary>
		public InputSource resolveEntity(string publicId, string systemId, string namespaceURI) {
            InputSource source = null;
            int i;
			
			// Looked up before the custom resolver is called, because its result decides whether
			// that resolver's system ID gets overridden.
			i = matchName(namespaceURI, m_namespaceNames);
			if (m_entityResolverEx != null) {
				if ((source = m_entityResolverEx.resolveEntity(publicId, systemId, namespaceURI)) != null) {
					if (i >= 0) {
						// Rewriting the system ID to the registered one keeps a namespace
						// identified by a single URL however the custom resolver located it.
						if (m_alterSystemIds || source.getSystemId() == null) {
							source.setSystemId(m_systemIds[i]);
						}
					}
					return source;
				}
			}
			int j;
			// A registered namespace name wins over the system ID, which is then ignored.
			if (i >= 0) {
				source = new InputSource(m_systemIds[i]);
				string resource = m_resourceNames[i];
				// Every registered namespace is expected to have an embedded resource, so a gap
				// here means the assembly was built without it.
				if (resource == null) {
					throw new IOException("Internal Error: Failed to locate a resource given namespace '" +
						namespaceURI + "'.");
				}
				source.setByteStream(Assembly.GetExecutingAssembly().GetManifestResourceStream(resource));
			}
			else if (namespaceURI == null) {
				if ((j = matchName(systemId, m_systemIds)) >= 0) {
					source = new InputSource(systemId);
					source.setByteStream(Assembly.GetExecutingAssembly().GetManifestResourceStream(m_resourceNames[j]));
				}
			}
			// An XLink import whose location lies under the XBRL site is served from the embedded
			// XLink schema while keeping the caller's system ID.
			if ((source == null) && W3C_XLINK_SCHEMA_NAME.Equals(namespaceURI) &&
				systemId != null && systemId.StartsWith("http://www.xbrl.org/")) {
				source = new InputSource(systemId);
				source.setByteStream(Assembly.GetExecutingAssembly().GetManifestResourceStream(m_xlinkSchemaLocation));
			}
			return source;
		}

		/// <summary>
		/// Returns the index of name in nameList or -1, also -1 for a null name. The == is a
		/// reference comparison, so it finds only entries that are interned; the array literals
		/// here are, and name is interned first.
		/// </summary>
		private static int matchName(string name, string[] nameList) {
			int len = nameList.Length;
			int i = -1;
			if (name != null) {
				// Interning makes equal strings the same reference, which the == comparison on
				// string-typed elements then treats as equal.
				name = String.Intern(name);
				for (i = 0; i < len; i++) {
					if (nameList[i] == name) {
						break;
					}
				}
				// Reaching the end of the loop without a break leaves i equal to the length, so it
				// is reset to the not-found value.
				if (i == len) {
					i = -1;
				}
			}
			return i;
		}
	}
}
