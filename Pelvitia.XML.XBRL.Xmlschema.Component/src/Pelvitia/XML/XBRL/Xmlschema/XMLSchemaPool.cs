/*
 * Keeps the schemas loaded for one load session and finds them by target namespace or by escaped
 * URI. addSchema records a schema in two parallel lists and in a map to its parsing context.
 * loadSchema creates one parser lazily, hands it this pool through setSchemaPool and resets it for
 * each later load. A pool built on a base pool shares the base's namespace name list. Lookups fall
 * back to the base pool only when the local search finds nothing, so a local match hides any base
 * match.
 */
namespace Pelvitia.XML.XBRL.Xmlschema
{
    using System;
    using System.Collections;
    using System.Xml;
    using Pelvitia.XML.XBRL.Sax;
    using Pelvitia.XML.XBRL.Xmlschema.Component;
    using Pelvitia.XML.XBRL.Xmlschema.Parser;
    using Pelvitia.XML.XBRL.Xmlschema.Util;

    // このクラスのマルチスレッド アクセスは保証されていません
    public class XMLSchemaPool
    {
        /// <summary>
        /// Parallel to m_URI: entry i of m_URI is the escaped URI of schema i, and getSchemaByURI
        /// depends on that pairing.
        /// </summary>
        private ArrayList m_SchemaPool;
        private ArrayList m_URI;
        /// <summary>
        /// Keyed by schema object, so adding the same schema object twice makes Hashtable.Add throw
        /// ArgumentException, after both lists have already grown.
        /// </summary>
        private Hashtable m_parsingContextMap = new Hashtable();
        /// <summary>
        /// Null until the first loadSchema and set back to null by Clone, so each pool builds its
        /// own parser.
        /// </summary>
        private XMLSchemaParser m_parser;
        private EntityResolver m_resolver;
        private bool m_isNotifyWarningError = true;
        private bool m_isExternalSchemaLocation;
        /// <summary>
        /// Holds an index that m_namespaceNameList.intern returned, not the namespace string
        /// itself; getExternalSchemaNamespace maps it back to the string.
        /// </summary>
        private int m_externalSchemaNamespace;
        private string m_externalSchemaLocation;
        private XMLSchemaPool m_baseSchemaPool;
        private NamespaceNameList m_namespaceNameList;

        private void InitBlock()
        {
            m_SchemaPool = new ArrayList(10);
            m_URI = new ArrayList(10);
        }

        /// <summary>
        /// A root pool: it has no base to fall back on and gets a fresh namespace name list.
        /// </summary>
        public XMLSchemaPool() : this(null, new NamespaceNameList())
		{
        }

        /// <summary>
        /// Reads the base pool's field directly, so a null baseSchemaPool throws
        /// NullReferenceException.
        /// </summary>
        public XMLSchemaPool(XMLSchemaPool baseSchemaPool) : this(baseSchemaPool, baseSchemaPool.m_namespaceNameList)
		{
        }

        private XMLSchemaPool(XMLSchemaPool baseSchemaPool, NamespaceNameList namespaceNameList)
		{
            InitBlock();
            m_baseSchemaPool = baseSchemaPool;
            m_namespaceNameList = namespaceNameList;
        }

        /// <summary>
        /// Walks the pool from the most recently added schema to the oldest. It collects every
        /// schema whose target namespace matches, plus every matching schema in its direct import
        /// list, and Contains stops duplicates. For example, with A (namespace X) importing B
        /// (namespace Y), a query for Y returns [B].
        /// </summary>
        public System.Collections.ArrayList getSchemaByTargetNamespace(string targetNamespace)
        {
            ArrayList result = new ArrayList(10);
            int schemaCount = this.m_SchemaPool.Count;
            for (int i = schemaCount - 1; i >= 0; i--)
            {
                XSCSchema schema = (XSCSchema) this.m_SchemaPool[i];
                string schemaNamespace = schema.getTargetNamespace();
                // A null query can match only a schema with a null namespace; it is tested apart
                // because Equals cannot be called on a null receiver.
                if ((targetNamespace == null) && (targetNamespace == schemaNamespace))
                {
                    if (!(result.Contains(schema)))
                    {
                        result.Add(schema);
                    }
                }
                else
                {
                    if ((targetNamespace != null) && targetNamespace.Equals(schemaNamespace))
                    {
                        if (!(result.Contains(schema)))
                        {
                            result.Add(schema);
                        }
                    }
                }
                // Only the direct import list is scanned; imports of imported schemas are not
                // reached from here.
                ArrayList importedSchemas = schema.getImportedSchemas();
                int importedCount = (importedSchemas == null) ? 0 : importedSchemas.Count;
                for (int j = 0; j < importedCount; j++)
                {
                    XSCSchema importedSchema = (XSCSchema) importedSchemas[j];
                    string importedNamespace = importedSchema.getTargetNamespace();
                    if ((targetNamespace == null) && (targetNamespace == importedNamespace))
                    {
                        if (!(result.Contains(importedSchema)))
                        {
                            result.Add(importedSchema);
                        }
                    }
                    else
                    {
                        if ((targetNamespace != null) && targetNamespace.Equals(importedNamespace))
                        {
                            if (!(result.Contains(importedSchema)))
                            {
                                result.Add(importedSchema);
                            }
                        }
                    }
                }
            }

            // The base pool's result replaces the empty local list rather than being merged into
            // it.
            if ((result.Count <= 0) && (this.m_baseSchemaPool != null))
            {
                return this.m_baseSchemaPool.getSchemaByTargetNamespace(targetNamespace);
            }
            return result;
        }

        /// <summary>
        /// Escapes the argument, then searches m_URI in insertion order, so the earliest schema
        /// stored under a URI wins.
        /// </summary>
        public XSCSchema getSchemaByURI(string file)
        {
            if (file == null)
            {
                return null;
            }
            string uri = file;
            uri = XSAbsolutePath.toEscapedUri(file);
            int count = this.m_URI.Count;
            for (int i = 0; i < count; i++)
            {
                if (uri.Equals(this.m_URI[i]))
                {
                    return (XSCSchema) this.m_SchemaPool[i];
                }
            }
            if (this.m_baseSchemaPool != null)
            {
                // Passes the unescaped name to the base pool, which escapes it again itself.
                return this.m_baseSchemaPool.getSchemaByURI(file);
            }
            return null;
        }

        /// <summary>
        /// Every overload forwards to the three-argument InputSource form, passing null for any
        /// reader or error handler it does not take.
        /// </summary>
        public void loadSchema(string systemId)
        {
            this.loadSchema(new InputSource(systemId), null, null);
        }

        public void loadSchema(string systemId, ErrorHandler errorHandler)
        {
            this.loadSchema(new InputSource(systemId), null, errorHandler);
        }

        public void loadSchema(string systemId, XmlTextReader xmlreader)
        {
            this.loadSchema(new InputSource(systemId), xmlreader, null);
        }

        public void loadSchema(string systemId, XmlTextReader xmlreader, ErrorHandler errorHandler)
        {
            this.loadSchema(new InputSource(systemId), xmlreader, errorHandler);
        }

        public void loadSchema(InputSource inputSource)
        {
            this.loadSchema(inputSource, null, null);
        }

        public void loadSchema(InputSource inputSource, ErrorHandler errorHandler)
        {
            this.loadSchema(inputSource, null, errorHandler);
        }

        public void loadSchema(InputSource inputSource, XmlTextReader xmlreader)
        {
            this.loadSchema(inputSource, xmlreader, null);
        }

        /// <summary>
        /// A null source throws XMLSchemaException before any parser is created.
        /// </summary>
        public void loadSchema(InputSource inputSource, XmlTextReader xmlreader, ErrorHandler errorHandler)
        {
            if (inputSource == null)
            {
                throw new XMLSchemaException(0x17ee);
            }
            if (this.m_parser == null)
            {
                this.m_parser = new XMLSchemaParser(this.m_namespaceNameList);
                this.m_parser.setSchemaPool(this);
            }
            else
            {
                this.m_parser.reset();
            }
            // The resolver is applied again on every load, so a setEntityResolver call takes
            // effect on the next load.
            this.m_parser.setEntityResolver(this.m_resolver);
            this.m_parser.parse(inputSource, xmlreader, errorHandler);
        }

        /// <summary>
        /// Returns false and changes nothing if either the source or the schema is null. Otherwise
        /// it appends the schema and its escaped system ID at the same index, so a repeated URI is
        /// stored again but getSchemaByURI still returns the first one.
        /// </summary>
        public bool addSchema(InputSource inputSource, XSCSchema schema, XMLSchemaParsingContext context)
        {
            if ((inputSource != null) && (schema != null))
            {
                string uri = inputSource.getSystemId();
                uri = XSAbsolutePath.toEscapedUri(inputSource.getSystemId());
                this.m_SchemaPool.Add(schema);
                this.m_URI.Add(uri);
                this.m_parsingContextMap.Add(schema, context);
                return true;
            }
            return false;
        }

        public void setEntityResolver(EntityResolver entityResolver)
        {
            this.m_resolver = entityResolver;
        }

        public EntityResolver getEntityResolver()
        {
            return this.m_resolver;
        }

        public void setNotifyWarningError(bool flag)
        {
            this.m_isNotifyWarningError = flag;
        }

        public bool getNotifyWarningError()
        {
            return this.m_isNotifyWarningError;
        }

        public bool isAvailableExternalSchemaLocation()
        {
            return this.m_isExternalSchemaLocation;
        }

        /// <summary>
        /// A null systemId only clears the flag and keeps the old namespace and location, so
        /// getExternalSchemaLocation still returns the earlier value.
        /// </summary>
        public void setExternalSchemaLocation(string namespaceURI, string systemId)
        {
            if (systemId == null)
            {
                this.m_isExternalSchemaLocation = false;
                return;
            }
            this.m_externalSchemaNamespace = this.m_namespaceNameList.intern(namespaceURI);
            this.m_externalSchemaLocation = systemId;
            this.m_isExternalSchemaLocation = true;
        }

        public string getExternalSchemaLocation()
        {
            return this.m_externalSchemaLocation;
        }

        public string getExternalSchemaNamespace()
        {
            return this.m_namespaceNameList[this.m_externalSchemaNamespace];
        }

        public int getSchemaCount()
        {
            return this.m_SchemaPool.Count;
        }

        /// <summary>
        /// Returns null for a schema this pool never added, because the Hashtable indexer yields
        /// null for a missing key.
        /// </summary>
        public XMLSchemaParsingContext getParsingContext(XSCSchema schema)
        {
            return (XMLSchemaParsingContext) this.m_parsingContextMap[schema];
        }

        public NamespaceNameList getNamespaceNameList()
        {
            return this.m_namespaceNameList;
        }

        /// <summary>
        /// Copies the lists and context map shallowly, so schema objects are shared with the source
        /// pool. The parser is not shared; this pool creates its own on the next load. The namespace
        /// name list is not copied.
        /// </summary>
        public virtual void Clone(XMLSchemaPool schemaPool)
        {
            this.m_SchemaPool = (ArrayList) schemaPool.m_SchemaPool.Clone();
            this.m_URI = (ArrayList) schemaPool.m_URI.Clone();
            this.m_parsingContextMap = (Hashtable) schemaPool.m_parsingContextMap.Clone();
            this.m_parser = null;
            this.m_resolver = schemaPool.m_resolver;
            this.m_isNotifyWarningError = schemaPool.m_isNotifyWarningError;
            this.m_isExternalSchemaLocation = schemaPool.m_isExternalSchemaLocation;
            // Interns the source's namespace string into this pool's own list, so the index points
            // at the same string here even if the two pools use different name lists. If the
            // source has no location, its raw index is copied unchanged.
            this.m_externalSchemaNamespace = (schemaPool.m_externalSchemaLocation != null)
                ? this.m_namespaceNameList.intern(schemaPool.getExternalSchemaNamespace())
                : schemaPool.m_externalSchemaNamespace;
            this.m_externalSchemaLocation = schemaPool.m_externalSchemaLocation;
            // Takes the source's base pool, so fallback lookups follow the same chain as in the
            // source.
            this.m_baseSchemaPool = schemaPool.m_baseSchemaPool;
        }
    }

}
