/*
 * Wraps an inner schema pool that has fixed schemas preloaded and a resolver chain set up. Every
 * construction path except the copy constructor leads to the private constructor. That constructor
 * creates the inner pool, gives it a SchemaCompilerEntityResolver, installs any caller resolver
 * inside that, and loads the fixture schemas through a SchemaCompiler. It then registers a schema
 * location for the XBRL instance namespace. The inner pool is not serialized, so OnDeserialization
 * rebuilds it around the serialized resolver. Lookups and loads are thin forwards to the inner
 * pool.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;

using Pelvitia.XML.XBRL.Xmlschema.Component;
using Pelvitia.XML.XBRL.Sax;

namespace Pelvitia.XML.XBRL.Xsc
{
    /// <summary>
    /// 
    /// Schema Compiler.
    /// 
    /// </summary>
    [Serializable()]
    public sealed class XMLSchemaPool : IDeserializationCallback
    {
        #region Constants

        // W3Cから配布されているファイルのパス
        private const string W3C_XML_SCHEMA_INSTANCE_LOCATION = "http://www.w3.org/2001/XMLSchema-instance.xsd";
        /// <summary>
        /// Each location constant is used twice: as the system ID given to the embedded copy when
        /// it is loaded, and as the key that the matching getter passes to getSchemaByURI.
        /// </summary>
        private const string W3C_XPATH_DATATYPES_2005_SCHEMA_LOCATION = "http://www.w3.org/2005/xpath-datatypes.xsd";
        #endregion

        #region Private static data

        /// <summary>
        /// Excluded from serialization and recreated by OnDeserialization, so a deserialized object
        /// has no inner pool until that callback runs.
        /// </summary>
        [NonSerialized]
        private Pelvitia.XML.XBRL.Xmlschema.XMLSchemaPool m_schemaPool;

        // SchemaCompilerでのEntity解析を担当する
        private SchemaCompilerEntityResolver m_entityResolver;
        /// <summary>
        /// Manifest resource names of the embedded schema files, found by suffix in the static
        /// constructor. If no resource matches, the field stays null and loading that fixture fails
        /// with SchemaCompilerLinkageError.
        /// </summary>
        private static readonly string m_xmlSchemaInstance_location;
        private static readonly string m_xpathDatatypesSchema_location;

        #endregion

        #region Initializing

        static XMLSchemaPool()
        {
            string[] resourceNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            // If several resources end with the same suffix, the last one in the returned order
            // wins.
            foreach (string resourceName in resourceNames)
            {
                if (resourceName.EndsWith("XMLSchema-instance.xsd"))
                {
                    m_xmlSchemaInstance_location = resourceName;
                }
                else if (resourceName.EndsWith("xpath-datatypes.xsd"))
                {
                    m_xpathDatatypesSchema_location = resourceName;
                }
            } //foreach
        }

        /// <summary>
        /// 初期化します。
        /// </summary>
        public XMLSchemaPool()
            : this(true, (EntityResolverEx)null)
        {
        }

        /// <summary>
        /// The internal overloads let callers skip preloading the XBRL instance schema; the xsi,
        /// xpath datatypes and xml schemas are still loaded.
        /// </summary>
        internal XMLSchemaPool(bool loadXBRLInstanceSchema)
            : this(loadXBRLInstanceSchema, (EntityResolverEx)null)
        {
        }

        public XMLSchemaPool(EntityResolverEx entityResolverEx)
            : this(true, entityResolverEx)
        {
        }

        internal XMLSchemaPool(bool loadXBRLInstanceSchema, EntityResolverEx entityResolverEx)
            : this(loadXBRLInstanceSchema, new SchemaCompilerEntityResolver(), entityResolverEx)
        {
        }

        /// <summary>
        /// Uses a compiler resolver supplied by the caller instead of a fresh one, and installs no
        /// caller resolver in it.
        /// </summary>
        internal XMLSchemaPool(bool loadXBRLInstanceSchema, SchemaCompilerEntityResolver schemaCompilerEntityResolver)
            : this(loadXBRLInstanceSchema, schemaCompilerEntityResolver, null)
        {
        }

        private XMLSchemaPool(bool loadXBRLInstanceSchema, SchemaCompilerEntityResolver schemaCompilerEntityResolver, EntityResolverEx entityResolverEx)
        {
            m_schemaPool = new Pelvitia.XML.XBRL.Xmlschema.XMLSchemaPool();
            // Must be assigned before setEntityResolver, which stores the caller's resolver inside
            // this object.
            m_entityResolver = schemaCompilerEntityResolver;
            m_schemaPool.setEntityResolver(m_entityResolver);
            // Set before the fixtures load, so this resolver is already in place when the xml and
            // XBRL instance schemas are resolved by namespace.
            if (entityResolverEx != null)
                this.setEntityResolver(entityResolverEx);
            // A failure here throws SchemaCompilerLinkageError out of the constructor, so no
            // instance is produced.
            this.loadFixtureSchemas(loadXBRLInstanceSchema, this, this.m_entityResolver);
            // init is also called by the copy constructor and by OnDeserialization, so every
            // construction path registers the XBRL instance location.
            this.init();
        }

        /// <summary>
        /// Copies the base pool's inner pool and reuses its caller resolver, but builds a new
        /// compiler resolver and loads no fixture schemas itself. A null baseSchemaPool throws
        /// NullReferenceException on the first line.
        /// </summary>
        public XMLSchemaPool(XMLSchemaPool baseSchemaPool)
        {
            m_schemaPool = new Pelvitia.XML.XBRL.Xmlschema.XMLSchemaPool(baseSchemaPool.m_schemaPool);
            m_entityResolver = new SchemaCompilerEntityResolver();
            m_schemaPool.setEntityResolver(m_entityResolver);
            this.setEntityResolver(baseSchemaPool.getEntityResolver());
            this.init();
        }

        private void init()
        {
            m_schemaPool.setExternalSchemaLocation("http://www.xbrl.org/2003/instance", "http://www.xbrl.org/2003/xbrl-instance-2003-12-31.xsd");
        }

        #endregion

        #region EntityResolver

        /// <returns>XBRLがいじれない、Schema特有のEntityResolver</returns>
        public EntityResolverEx getEntityResolver()
        {
            // Returns the caller resolver held inside the compiler resolver, not the compiler
            // resolver itself.
            return m_entityResolver.EntityResolver;
        }

        public void setEntityResolver(EntityResolverEx entityResolver)
        {
            // Replaces the caller resolver in place. The inner pool still holds the same compiler
            // resolver object, so later loads see the new resolver.
            m_entityResolver.EntityResolver = entityResolver;
        }

        #endregion

        #region Operations

        /// <summary>
        /// 
        /// 組み込みではないxsiの名前空間に対応するスキーマが読み込まれていない場合には
        /// nullを返します。
        /// 
        /// 通常はnullが返ることはありません。
        /// </summary>
        /// <returns>
        /// </returns>
        internal XSCSchema getXMLSchemaInstanceSchema()
        {
            return m_schemaPool.getSchemaByURI(W3C_XML_SCHEMA_INSTANCE_LOCATION);
        }

        /// <summary>
        /// 
        /// 組み込みではないxpathの名前空間に対応するスキーマが読み込まれていない場合には
        /// nullを返します。
        /// 
        /// 通常はnullが返ることはありません。
        /// </summary>
        /// <returns>
        /// </returns>
        internal XSCSchema getXPathDatatypesSchema()
        {
            return m_schemaPool.getSchemaByURI(W3C_XPATH_DATATYPES_2005_SCHEMA_LOCATION);
        }

        /// <summary>
        /// 
        /// 組み込みではないxmlの名前空間に対応するスキーマが読み込まれていない場合には
        /// nullを返します。
        /// 
        /// 通常はnullが返ることはありません。
        /// </summary>
        /// <returns>
        /// </returns>
        internal XSCSchema getXML1998Schema()
        {
            return m_schemaPool.getSchemaByURI("http://www.w3.org/XML/1998/namespace.xsd");
        }

        internal XSCSchema getSchemaByURI(String file)
        {
            return m_schemaPool.getSchemaByURI(file);
        }

        internal XSCSchema[] getSchemaByTargetNamespace(String namespaceName)
        {
            // Copies the untyped list into a typed array. An empty list gives an empty array, and
            // an element that is not an XSCSchema throws InvalidCastException at the cast.
            System.Collections.ArrayList arrayList = m_schemaPool.getSchemaByTargetNamespace(namespaceName);
            XSCSchema[] result = new XSCSchema[arrayList.Count];
            for (int index = 0; index < result.Length; ++index)
            {
                result[index] = (XSCSchema)arrayList[index];
            }
            return result;
        }
        internal void loadSchema(InputSource inputSource, Pelvitia.XML.XBRL.Sax.ErrorHandler errorHandler)
        {
            // Problems go to the supplied SAX ErrorHandler, unlike the fixture loads, which use a
            // SchemaCompiler with the linkage handler.
            m_schemaPool.loadSchema(inputSource, errorHandler);
        }

        internal int getSchemaCount()
        {
            return m_schemaPool.getSchemaCount();
        }

        /// <summary>
        /// Exposes the inner pool itself, so changes made through it affect this wrapper.
        /// </summary>
        internal Pelvitia.XML.XBRL.Xmlschema.XMLSchemaPool _getXMLSchemaPool()
        {
            return m_schemaPool;
        }
        #endregion

        #region Static pre-load schema methods

        /// <summary>
        /// Resolves a schema by namespace alone, passing null public and system IDs. It then
        /// compiles the schema into the pool under a tolerant linkage handler that names the
        /// resolved system ID.
        /// </summary>
        private static void loadSchemaByNamespaceURI(SchemaCompiler schemaCompiler, XMLSchemaPool schemaPool, SchemaCompilerEntityResolver entityResolver, string namespaceURI)
        {
            Stream stream = null;
            try
            {
                InputSource inputSource = entityResolver.resolveEntity(null, null, namespaceURI);
                // Taken before parsing, so the finally block can close the stream even when parse
                // throws.
                stream = inputSource.getByteStream();
                schemaCompiler.setCompilerErrorHandler(new SchemaCompilerLinkageErrorHandler(true, inputSource.getSystemId()));
                schemaCompiler.parse(inputSource, schemaPool);
            }
            finally
            {
                // Cleared in every case, so a later parse on the same compiler does not report
                // through this file's handler.
                schemaCompiler.setCompilerErrorHandler(null);
                if (stream != null)
                {
                    try
                    {
                        // Close failures are swallowed so they cannot replace an exception thrown
                        // by parsing.
                        stream.Close();
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Works like loadSchemaByNamespaceURI but takes a prepared InputSource. The caller
        /// supplies the byte stream and this method closes it.
        /// </summary>
        internal static void loadSchemaByInputSource(SchemaCompiler schemaCompiler, XMLSchemaPool schemaPool, InputSource inputSource)
        {
            Stream inputSourceStream = null;
            try
            {
                inputSourceStream = inputSource.getByteStream();
                schemaCompiler.setCompilerErrorHandler(new SchemaCompilerLinkageErrorHandler(true, inputSource.getSystemId()));
                schemaCompiler.parse(inputSource, schemaPool);
            }
            finally
            {
                schemaCompiler.setCompilerErrorHandler(null);
                try
                {
                    if (inputSourceStream != null)
                        inputSourceStream.Close();
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Loads in a fixed order: xsi and xpath datatypes from embedded resources, then xml and,
        /// if requested, XBRL instance by namespace through the resolver. One compiler is reused
        /// for all of them. The first failure stops the rest and is rethrown as
        /// SchemaCompilerLinkageError naming the file.
        /// </summary>
        private void loadFixtureSchemas(bool loadXBRLInstanceSchema, XMLSchemaPool schemaPool, SchemaCompilerEntityResolver entityResolver)
        {
            SchemaCompiler schemaCompiler = new SchemaCompiler();

            // xsi
            try
            {
                // The public URL serves only as the system ID; the bytes come from the embedded
                // resource set on the next line.
                InputSource xmlSchemaInstanceInputSource = new InputSource(W3C_XML_SCHEMA_INSTANCE_LOCATION);
                xmlSchemaInstanceInputSource.setByteStream(Assembly.GetExecutingAssembly().GetManifestResourceStream(m_xmlSchemaInstance_location));
                loadSchemaByInputSource(schemaCompiler, schemaPool, xmlSchemaInstanceInputSource);
            }
            catch (Exception ex)
            {
                throw new SchemaCompilerLinkageError("Failed to load 'XMLSchema-instance.xsd'.", ex);
            }
            // xpath
            try
            {
                InputSource xmlXPathDatatypesInputSource = new InputSource(W3C_XPATH_DATATYPES_2005_SCHEMA_LOCATION);
                xmlXPathDatatypesInputSource.setByteStream(Assembly.GetExecutingAssembly().GetManifestResourceStream(m_xpathDatatypesSchema_location));
                loadSchemaByInputSource(schemaCompiler, schemaPool, xmlXPathDatatypesInputSource);
            }
            catch (Exception ex)
            {
                throw new SchemaCompilerLinkageError("Failed to load 'xpath-datatypes.xsd'.", ex);
            }
            // xml
            try
            {
                loadSchemaByNamespaceURI(schemaCompiler, schemaPool, entityResolver, "http://www.w3.org/XML/1998/namespace");
            }
            catch (Exception ex)
            {
                throw new SchemaCompilerLinkageError("Failed to load 'xml.xsd'.", ex);
            }
            // xbrl instance
            if (loadXBRLInstanceSchema)
            {
                try
                {
                    loadSchemaByNamespaceURI(schemaCompiler, schemaPool, entityResolver, "http://www.xbrl.org/2003/instance");
                }
                catch (Exception ex)
                {
                    throw new SchemaCompilerLinkageError("Failed to load 'xbrl-instance.xsd'.", ex);
                }
            }
        }

        #endregion

        #region SchemaCompilerLinkageErrorHandler

        /// <summary>
        /// Reports compiler problems for one file. Warnings and errors are written to standard
        /// error and thrown only when the handler is not tolerant, while fatal errors are always
        /// thrown. Every instance this class creates is tolerant.
        /// </summary>
        private sealed class SchemaCompilerLinkageErrorHandler : SchemaCompilerErrorHandler
        {
            private readonly bool m_isTolerant;
            private readonly string m_systemId;

            /// <summary>
            /// Create a new error handler.
            /// </summary>
            /// <param name="isTolerant">true: throw exception only when encountered with a fatal error 
            /// false: throw exception also when encountered with a warning or an error</param>
            /// <param name="systemId">Systemd being loaded.</param>
            internal SchemaCompilerLinkageErrorHandler(bool isTolerant, string systemId)
            {
                m_isTolerant = isTolerant;
                m_systemId = systemId;
            }

            public void warning(SchemaCompilerException sce)
            {
                printStackTrace(sce);

                if (!m_isTolerant)
                {
                    throw new SchemaCompilerLinkageError("Warning while compiling '" +
                        m_systemId + "'.", sce);
                }
            }

            public void error(SchemaCompilerException sce)
            {
                printStackTrace(sce);

                if (!m_isTolerant)
                {
                    throw new SchemaCompilerLinkageError("Error while compiling '" +
                        m_systemId + "'.", sce);
                }
            }

            public void fatalError(SchemaCompilerException sce)
            {
                printStackTrace(sce);

                throw new SchemaCompilerLinkageError("Fatal error while compiling '" +
                    m_systemId + "'.", sce);
            }

            private void printStackTrace(SchemaCompilerException sce)
            {
                // Writes the wrapped exception's message and stack trace when there is one, then
                // the compiler exception's own stack trace, which is null if that exception was
                // never thrown.
                Exception ex = sce.Exception;
                if (ex != null)
                {
                    Console.Error.WriteLine(ex.Message);
                    Console.Error.WriteLine(ex.StackTrace);
                }

                Console.Error.WriteLine(sce.StackTrace);

            }
        }
        #endregion
        #region IDeserializationCallback メンバ

        /// <summary>
        /// Rebuilds the inner pool around the deserialized compiler resolver. Fixtures reload with
        /// the XBRL instance flag set to false, so that schema is not preloaded whatever the
        /// original pool did. Schemas loaded into the original pool are not restored.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            m_schemaPool = new Pelvitia.XML.XBRL.Xmlschema.XMLSchemaPool();
            m_schemaPool.setEntityResolver(m_entityResolver);
            loadFixtureSchemas(false, this, m_entityResolver);
            init();
        }

        #endregion
    } //class
} //namespace
