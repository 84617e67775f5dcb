/*
 * Loads, finalizes and persists the XBRL taxonomy sets and instances this processor works on.
 * loadInstance(Source) parses an instance and checks its root element. It then collects the schema
 * references, asks the configured taxonomy set resolver for a taxonomy and loads or appends
 * whatever is still missing. It hands the result to the private loadInstance, which builds the
 * data model, post-processes it and runs LRR rules. finalizeTaxonomySet compiles a taxonomy set's
 * schemas into a SchemaCorpus, either from the schemas' source locations or from their in-memory
 * text, and the binary serialize and deserialize pair stores finished sets. m_insDomRes,
 * m_instance and m_validator are set for one load and cleared afterwards, and the public entry
 * points lock on the processor.
 */
using System;


namespace Pelvitia.XML.XBRL.XWand.Processor {

	using DocumentCache = Pelvitia.XML.XBRL.XWand.Helper.DocumentCache;
	using Source = Pelvitia.XML.XBRL.Jaxp.Transform.Source;
	using DOMSource = Pelvitia.XML.XBRL.Jaxp.Transform.Dom.DOMSource;
	using StreamResult = Pelvitia.XML.XBRL.Jaxp.Transform.Stream.StreamResult;
	using HashSetSupport = Pelvitia.XML.XBRL.Support.HashSetSupport;
	using Support = Pelvitia.XML.XBRL.Support.Support;
	using Locator = Pelvitia.XML.XBRL.Xsc.Common.Locator;
	using SchemaCompiler = Pelvitia.XML.XBRL.Xsc.SchemaCompiler;
	using SchemaCompilerException = Pelvitia.XML.XBRL.Xsc.SchemaCompilerException;
	using SchemaCorpus = Pelvitia.XML.XBRL.Xsc.SchemaCorpus;
	using XMLSchemaPool = Pelvitia.XML.XBRL.Xsc.XMLSchemaPool;
	using DOMResource = Pelvitia.XML.XBRL.XWand.Processor.Common.DOMResource;
	using EntityResolverWrapper = Pelvitia.XML.XBRL.XWand.Processor.Common.EntityResolverWrapper;
	using ProcessInformation = Pelvitia.XML.XBRL.XWand.Processor.Common.ProcessInformation;
	using SchemaTextCache = Pelvitia.XML.XBRL.XWand.Processor.Common.SchemaTextCache;
	using InstanceProcessor = Pelvitia.XML.XBRL.XWand.Processor.Instance.InstanceProcessor;
	using LRRValidationRule = Pelvitia.XML.XBRL.XWand.Processor.LRR.LRRValidationRule;
	using XBRLErrorHandlerUtil = Pelvitia.XML.XBRL.XWand.Helper.XBRLErrorHandlerUtil;
	using XBRLNamespaceURIs_Fields = Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields;
	using XBRLStringManager = Pelvitia.XML.XBRL.XWand.Helper.XBRLStringManager;
	using XBRLUtils = Pelvitia.XML.XBRL.XWand.Helper.XBRLUtils;
	using XBRLValidator = Pelvitia.XML.XBRL.XWand.Helper.XBRLValidator;
	using XBRLFiles = Pelvitia.XML.XBRL.XWand.Helper.Files.XBRLFiles;
	using XBRLFilesNC = Pelvitia.XML.XBRL.XWand.Helper.Files.XBRLFilesNC;
	using XBRLWords_Fields = Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields;
	using XBRLDataProperties = Pelvitia.XML.XBRL.XWand.Common.Impl.XBRLDataProperties;
	using XBRLDataException = Pelvitia.XML.XBRL.XWand.Common.XBRLDataException;
	using XBRLDocument = Pelvitia.XML.XBRL.XWand.Common.XBRLDocument;
	using XBRLDocumentList = Pelvitia.XML.XBRL.XWand.Common.XBRLDocumentList;
	using XBRLDocumentType = Pelvitia.XML.XBRL.XWand.Common.XBRLDocumentType;
	using LinkType = Pelvitia.XML.XBRL.XWand.Common.LinkType;
	using Utils = Pelvitia.XML.XBRL.XWand.Util.Utils;
	using XMLUtils = Pelvitia.XML.XBRL.XWand.Util.XMLUtils;
	using XWandInstance = Pelvitia.XML.XBRL.XWand.Instance.Instance;
	using InstanceImpl = Pelvitia.XML.XBRL.XWand.Instance.Impl.InstanceImpl;
	using Linkbase = Pelvitia.XML.XBRL.XWand.Taxonomy.Linkbase;
	using TaxonomySet = Pelvitia.XML.XBRL.XWand.Taxonomy.TaxonomySet;
	using TaxonomySetImpl = Pelvitia.XML.XBRL.XWand.Taxonomy.Impl.TaxonomySetImpl;
	using TaxonomySetWrapper = Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper.TaxonomySetWrapper;
	using XMLSchema = Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema;
	using InputSource = Pelvitia.XML.XBRL.Sax.InputSource;

	using System.Collections;
	using System.IO;
	using System.Xml;
	using XMLDocument = System.Xml.XmlDocument;
	using XmlElement = System.Xml.XmlElement;




    /// <summary>
    /// XBRLProcessor of this XWand is an XBRL Instance and Taxonomy validator library.
    /// </summary>
    public partial class XBRLProcessor
    {

        /// <summary>
        /// Saves a linkbase document directly, or saves every linkbase attached to a non-linkbase
        /// document. The recursive call lands in the linkbase branch, so only linkbases directly
        /// attached to xbrlDoc are saved here.
        /// </summary>
        private void saveLinkbases(XBRLDocument xbrlDoc)
        {
            if (xbrlDoc.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_LINKBASE)
            {
                saveLinkbase((Linkbase)xbrlDoc, null);
            }
            else
            {
                // Visits every LinkType from LINK_TYPE_UNSPECIFIED through LINK_TYPE_MAX
                // inclusive, stepping the enum by one, so the loop depends on those values being
                // ordered and consecutive.
                for (LinkType lt = LinkType.LINK_TYPE_UNSPECIFIED; lt <= LinkType.LINK_TYPE_MAX; lt++)
                {
                    XBRLDocumentList lbs = xbrlDoc.getLinkbases(lt);
                    int i = 0;
                    int size = lbs.size();
                    while (i < size)
                    {
                        Linkbase lb = (Linkbase)lbs.get(i);
                        saveLinkbases(lb);
                        i++;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the taxonomy set in Support's binary format. A null argument raises
        /// NullReferenceException before anything is written. An IOException passes through
        /// unchanged, and any other failure is rethrown as an IOException that keeps the original
        /// as its inner exception. Closing the BinaryWriter in finally also closes outStream, so
        /// the caller's stream cannot be reused after this call.
        /// </summary>
        public virtual void serializeTaxonomySet(TaxonomySet taxonomySet, Stream outStream)
        {
            if (taxonomySet == null || outStream == null)
            {
                throw new System.NullReferenceException();
            }
            // When m_reportMessage is set, progress message 4103 goes to the error handler before
            // serialization starts.
            if (m_reportMessage)
            {
                XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4103, null, null));
            }

            BinaryWriter writer = null;
            try
            {
                writer = new BinaryWriter(outStream);
                Support.Serialize(writer, taxonomySet);
            }
            catch (IOException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new System.IO.IOException(e.Message, e);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Reads back a set written by serializeTaxonomySet and casts it to TaxonomySet. If the
        /// stored object is not a TaxonomySet, fatal error 12594 is raised and taxonomySet stays
        /// null, so null is returned if fatalError does not throw. Other exceptions are handled as
        /// in serializeTaxonomySet, and closing the reader in finally also closes inStream.
        /// </summary>
        public virtual TaxonomySet deserializeTaxonomySet(Stream inStream)
        {

            if (inStream == null)
            {
                throw new System.NullReferenceException();
            }
            if (m_reportMessage)
            {
                XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4104, null, null));
            }

            BinaryReader reader = null;
            TaxonomySet taxonomySet = null;
            try
            {
                reader = new BinaryReader(inStream);
                taxonomySet = (TaxonomySet)Support.Deserialize(reader);
            }
            catch (InvalidCastException)
            {
                fatalError(new XBRLProcessorException(12594, null, null));
            }
            catch (IOException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new System.IO.IOException(e.Message, e);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return taxonomySet;
        }

        /// <summary>
        /// FileMode.Create creates the file or truncates an existing one before the set is written.
        /// </summary>
        public void serializeTaxonomySetToFile(TaxonomySet taxonomySet, string fileName)
        {
            using (Stream stream = new FileStream(fileName, FileMode.Create))
            {
                serializeTaxonomySet(taxonomySet, stream);
            }
        }

        /// <summary>
        /// FileMode.Open needs the file to exist; a missing file raises FileNotFoundException
        /// before any deserialization.
        /// </summary>
        public TaxonomySet deserializeTaxonomySetFromFile(string fileName)
        {
            using (Stream stream = new FileStream(fileName, FileMode.Open))
            {
                return deserializeTaxonomySet(stream);
            }
        }

        /// <summary>
        /// Picks out the parsed documents whose root is an XML Schema root and skips all others.
        /// For each schema it prefers a Source cached in docCache under its system id, and
        /// otherwise wraps the DOM in a DOMSource with the same id. It then compiles the resulting
        /// array, which can be empty.
        /// </summary>
        private SchemaCorpus compile(SchemaCompiler compiler, XMLSchemaPool schemaPool, DOMResource[] xsDomRess, DocumentCache docCache)
        {
            ArrayList sources = new ArrayList();

            for (int i = 0; i < xsDomRess.Length; i++)
            {
                XmlDocument doc = xsDomRess[i].Document;
                XmlElement root = doc.DocumentElement;
                if (XBRLUtils.isXMLSchemaRootElement(root))
                {
                    string systemId = xsDomRess[i].SystemId;
                    // docCache is optional; with a null cache every schema is compiled from its
                    // in-memory DOM.
                    Source source = (docCache != null) ? docCache.get(null, systemId) : null;
                    if (source == null)
                    {
                        source = new DOMSource(doc, systemId);
                    }
                    sources.Add(source);
                }
            }
            Source[] sourceArray = new Source[sources.Count];
            sources.CopyTo(sourceArray);

            return compile(compiler, schemaPool, sourceArray);
        }

        /// <summary>
        /// Converts each Source into an InputSource whose system id is made absolute, so includes
        /// and imports resolve against a full URL.
        /// </summary>
        private SchemaCorpus compile(SchemaCompiler compiler, XMLSchemaPool schemaPool, Source[] xsSources)
        {
            InputSource[] primarySchemas = new InputSource[xsSources.Length];
            for (int i = 0; i < xsSources.Length; i++)
            {
                Source xsSource = xsSources[i];
                // A single source without a system id aborts the whole batch: null is returned and
                // nothing is compiled.
                if (xsSource.SystemId == null)
                {
                    return null;
                }

                primarySchemas[i] = XMLUtils.sourceToInputSource(xsSource);
                primarySchemas[i].setSystemId(Utils.toAbsoluteURLString(primarySchemas[i].getSystemId()));
            }

            return compile(compiler, schemaPool, primarySchemas);
        }

        /// <summary>
        /// Compiles the primary schemas against the pool. A SchemaCompilerException is not
        /// propagated: it is reported as error 12595 and null is returned, so callers treat null as
        /// "no corpus".
        /// </summary>
        private SchemaCorpus compile(SchemaCompiler compiler, XMLSchemaPool schemaPool, InputSource[] primarySchemas)
        {
            SchemaCorpus sc = null;
            try
            {
                sc = compiler.compile(primarySchemas, schemaPool);
            }
            catch (SchemaCompilerException sce)
            {
                Locator locator = sce.Locator;
                string publicId = null, systemId = null;
                // -1 marks an unknown position when the exception has no Locator.
                int lineNumber = -1, columnNumber = -1;
                if (locator != null)
                {
                    publicId = locator.PublicId;
                    systemId = locator.SystemId;
                    lineNumber = locator.LineNumber;
                    columnNumber = locator.ColumnNumber;
                }
                XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12595, new string[] { sce.Message }, new object[] { sce }, publicId, systemId, lineNumber, columnNumber));

            }
            return sc;
        }


        /// <summary>
        /// Compiles a taxonomy set's schemas into a SchemaCorpus, locking the processor and then
        /// the set. A set with no validator, or one already finalized, is returned as is. With
        /// inSync true, each primary schema is read again from its location. With inSync false, the
        /// in-memory schemas are written out and compiled from that text, so unsaved edits are
        /// included. The set's modified flag is cleared afterwards, even when compilation failed
        /// and no corpus was stored.
        /// </summary>
        public virtual TaxonomySet finalizeTaxonomySet(TaxonomySet taxonomySet, bool inSync)
        {

            lock (this)
            {
                if (((TaxonomySetImpl)taxonomySet).Validator == null || ((TaxonomySetImpl)taxonomySet).Finalized)
                {
                    return taxonomySet;
                }
                lock (taxonomySet) {

                    HashSetSupport xsSet = new HashSetSupport();

                    XBRLDocumentList schemas = taxonomySet.AllSchemas;
                    int i = 0, size = schemas.size();
                    while (i < size)
                    {
                        XMLSchema schema = (XMLSchema)schemas.get(i);
                        // The compiler addresses schemas by system id, so schemas without one
                        // receive a temporary id for the duration of the compile and are
                        // remembered in xsSet.
                        if ((schema.SystemId == null) || (schema.SystemId.Length == 0))
                        {
                            // The index keeps these ids distinct within the set. For example, the
                            // schema at position 3 gets FJ_XBRL_NS_URI + "/" + W_TMP + "3" +
                            // W_XSD.
                            string systemId = XBRLNamespaceURIs_Fields.FJ_XBRL_NS_URI + "/" + XBRLWords_Fields.W_TMP + i + XBRLWords_Fields.W_XSD;
                            schema.SystemId = systemId;
                            xsSet.Add(schema);
                        }
                        i++;
                    }
                    try
                    {
                        SchemaCompiler sc = null;
                        EntityResolverWrapper entResWrapper = new EntityResolverWrapper(entResolver, null, m_specVersion);
                        XMLSchemaPool xmlSchemaPool = new XMLSchemaPool(entResWrapper);

                        InputSource[] primarySchemas;
                        // In the inSync branch, a set with no primary schemas leaves sc null, so
                        // no compile happens and the existing corpus is kept.
                        if (inSync)
                        {
                            XBRLDocumentList list = taxonomySet.PrimarySchemas;
                            int size2 = list.size();
                            primarySchemas = new InputSource[size2];
                            if (size2 > 0)
                            {
                                for (int i2 = 0; i2 < size2; i2++)
                                {
                                    XMLSchema primarySchema = (XMLSchema)list.get(i2);
                                    string systemId = primarySchema.SystemId;
                                    // A primary schema without a system id raises fatal error
                                    // 12305 with the schema as the related object.
                                    if (systemId == null)
                                    {
                                        string[] args = null;
                                        object[] relatedObjects = new Object[] { primarySchema };
                                        fatalError(new XBRLProcessorException(12305, args, relatedObjects));
                                    }
                                    string nsURI = primarySchema.getTargetNamespaceOfIncludingSchema();
                                    // Tries sources in a fixed order and stops at the first
                                    // non-null InputSource. The order is: XBRLFiles for the spec
                                    // version, then the wrapped entity resolver, then XBRLFilesNC,
                                    // and finally a plain InputSource created from the system id.
                                    primarySchemas[i2] = XBRLFiles.getSchemaInputSource(nsURI, systemId, m_specVersion);
                                    if (primarySchemas[i2] == null)
                                    {
                                        primarySchemas[i2] = entResWrapper.resolveEntity(null, systemId, nsURI);
                                    }
                                    if (primarySchemas[i2] == null)
                                    {
                                        primarySchemas[i2] = XBRLFilesNC.getSchemaInputSource(nsURI, systemId, m_specVersion);
                                    }
                                    if (primarySchemas[i2] == null)
                                    {
                                        primarySchemas[i2] = XMLUtils.createInputSource(systemId);
                                    }
                                    // Makes the system id absolute for every resolved schema,
                                    // whichever source supplied it.
                                    primarySchemas[i2].setSystemId(Utils.toAbsoluteURLString(primarySchemas[i2].getSystemId()));
                                }
                                sc = new SchemaCompiler();
                                xmlSchemaPool.setEntityResolver(entResWrapper);
                            }
                        }
                        else
                        {
                            // Serializes the primary schemas and everything they include or derive
                            // from into a text cache. The cache then acts as the pool's entity
                            // resolver, so the compiler reads the in-memory text instead of the
                            // original files.
                            SchemaTextCache schemaTextCache = new SchemaTextCache(entResolver, m_specVersion);
                            primarySchemas = populateSchemaTextCache(taxonomySet.PrimarySchemas, schemaTextCache, new ArrayList());
                            sc = new SchemaCompiler();
                            xmlSchemaPool.setEntityResolver(schemaTextCache);
                        }

                        if (sc != null)
                        {
                            sc.setCompilerErrorHandler(new XBRLProcessor.DefaultCompilerErrorHandler(this));

                            // With no primary schemas, the standard XBRL schema corpus for
                            // m_specVersion is used instead of compiling. A null result means
                            // compile has already reported an error, and the set keeps its
                            // previous corpus.
                            SchemaCorpus scorp = (primarySchemas.Length > 0) ? compile(sc, xmlSchemaPool, primarySchemas) : XBRLValidator.getXBRLSchemaCorpus(m_specVersion);
                            if (scorp != null)
                            {
                                ((TaxonomySetImpl)taxonomySet).SchemaCorpus = scorp;
                            }
                        }
                    }
                    finally
                    {
                        // Clears the temporary ids again in finally, so schemas created without a
                        // system id return to that state even if compilation throws.
                        foreach(XMLSchema schema in xsSet) {
                            schema.SystemId = null;
                        }
                    }
                    ((TaxonomySetImpl)taxonomySet).setModified(false);
                    return taxonomySet;
                }
            }
        }
            
        /// <summary>
        /// Finalizes in the default mode, compiling the in-memory schema text rather than the
        /// schemas' source locations.
        /// </summary>
        public virtual TaxonomySet finalizeTaxonomySet(TaxonomySet taxonomySet)
        {
            return finalizeTaxonomySet(taxonomySet, false);
        }

        /// <summary>
        /// Fills schemaTextCache with the serialized text of each schema in primarySchemas and of
        /// their included and base schemas, walking them recursively. It returns the cache's
        /// InputSource for each schema at this level. path holds the schema lists on the current
        /// recursion chain, and a list already on it yields an empty array, which stops cycles
        /// between lists.
        /// </summary>
        private InputSource[] populateSchemaTextCache(XBRLDocumentList primarySchemas, SchemaTextCache schemaTextCache, ArrayList path)
        {
            if (path.Contains(primarySchemas))
            {
                return new InputSource[] { };
            }
            path.Add(primarySchemas);
            try
            {
                ArrayList list = new ArrayList();

                for (int i = 0, size = primarySchemas.size(); i < size; i++)
                {
                    XMLSchema schema = (XMLSchema)primarySchemas.get(i);
                    // Null entries are skipped. Schemas in a namespace that XBRLStringManager
                    // treats as ignorable are left out of both the cache and the result.
                    if (schema != null)
                    {
                        string systemId = schema.SystemId;
                        if (systemId != null && systemId.Length > 0)
                        {
                            string nsURI = schema.getTargetNamespaceOfIncludingSchema();
                            if (!XBRLStringManager.isXbrlIgnorableNsURI(nsURI))
                            {
                                // A schema already in the cache is neither serialized again nor
                                // walked again. This also ends recursion when two schemas refer to
                                // each other.
                                if (schemaTextCache.resolveEntity(null, systemId, nsURI) == null)
                                {
                                    System.IO.MemoryStream ostream = new System.IO.MemoryStream();
                                    StreamResult result = new StreamResult(systemId);
                                    result.OutputStream = ostream;
                                    // _saveXMLSchema writes the schema into memory under its own
                                    // system id, and the bytes are stored in the cache under that
                                    // id.
                                    _saveXMLSchema(schema, result, false);
                                    schemaTextCache.putEntity(systemId, Support.ToSByteArray(ostream.ToArray()));
                                    XBRLDocumentList used = schema.IncludedSchemas;
                                    if (used != null)
                                    {
                                        // The recursive results are discarded; these calls only
                                        // add included and base schemas to the cache so the
                                        // compiler can resolve them later.
                                        populateSchemaTextCache(used, schemaTextCache, path);
                                    }
                                    used = schema.BaseSchemas;
                                    if (used != null)
                                    {
                                        populateSchemaTextCache(used, schemaTextCache, path);
                                    }
                                }
                                // The result comes back from the cache, so a schema found there on
                                // an earlier pass is still returned.
                                list.Add(schemaTextCache.resolveEntity(null, systemId, nsURI));
                            }
                        }
                        else
                        {
                            // A non-null schema with a null or empty system id raises fatal error
                            // 12305.
                            string[] args = null;
                            object[] relatedObjects = new Object[] { schema };
                            fatalError(new XBRLProcessorException(12305, args, relatedObjects));
                        }
                    }
                }
                InputSource[] resolved = new InputSource[list.Count];
                for (int i = 0; i < resolved.Length; i++)
                    resolved[i] = (InputSource)list[i];
                return resolved;
            }

            finally
            {
                // Support.StackPop on path pairs with the Add above, so path describes only the
                // current recursion chain.
                Support.StackPop(path);
            }
        }



        public virtual XWandInstance newInstance(TaxonomySet taxonomySet)
        {
            return newInstance(taxonomySet, null);
        }
        /// <summary>
        /// Finalizes the taxonomy set before building an empty instance. An IOException or
        /// XmlException from finalization is reported as error 0 with its message, and the instance
        /// is still created.
        /// </summary>
        public virtual XWandInstance newInstance(TaxonomySet taxonomySet, string sysId)
        {
            try
            {
                finalizeTaxonomySet(taxonomySet);
            }
            catch (System.IO.IOException e)
            {
                string[] args = new string[] { e.Message };
                XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(0, args, null));
            }
            catch (System.Xml.XmlException e)
            {
                string[] args = new string[] { e.Message };
                XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(0, args, null));
            }
            // Passes embedDefaultNs true for new instances; instances built while loading pass
            // false.
            return newInstance_int(taxonomySet, sysId, true);
        }

        /// <summary>
        /// Creates an InstanceImpl bound to the taxonomy set. The set's validator is attached only
        /// when validating is on, and the data properties are built from m_xdProps.
        /// </summary>
        private XWandInstance newInstance_int(TaxonomySet taxonomySet, string sysId, bool embedDefaultNs)
        {
            XBRLValidator validator = validating ? ((TaxonomySetImpl)taxonomySet).Validator : null;
            XWandInstance instance = new InstanceImpl(taxonomySet, validator, new XBRLDataProperties(m_xdProps), embedDefaultNs);
            try
            {
                // Setting the system id can fail. The five exception types caught below go to
                // dataModelCreationError without a document, and the instance is still returned.
                instance.SystemId = sysId;
            }
            catch (XBRLDataException e)
            {
                dataModelCreationError(e, null);
            }
            catch (System.ArgumentException e)
            {
                dataModelCreationError(e, null);
            }
            catch (System.NotSupportedException e)
            {
                dataModelCreationError(e, null);
            }
            catch (System.InvalidOperationException e)
            {
                dataModelCreationError(e, null);
            }
            catch (System.FormatException e)
            {
                dataModelCreationError(e, null);
            }
            return instance;
        }

        /// <summary>
        /// Loads an instance against a taxonomy set the caller already has, skipping
        /// schema-reference discovery and resolution.
        /// </summary>
        public virtual XWandInstance loadInstance(TaxonomySet taxonomySet, Source insSource)
        {
            lock (this)
            {
                string insSysId = insSource.SystemId;
                if (m_reportMessage)
                {
                    string id = XBRLUtils.getIdString(insSysId);
                    string[] args = { };
                    object[] relatedObjects = { id };
                    XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4097, args, relatedObjects, null, id, -1, -1));
                }

                // The fourth argument is true only when the source has no system id.
                DOMResource insDomRes = XBRLUtils.getDOMResource(parser, transformer, insSource, insSysId == null, errHandler);
                // The DOM resource takes the source's system id, overwriting whatever
                // getDOMResource assigned.
                insDomRes.SystemId = insSysId;
                XMLDocument insDom = insDomRes.Document;
                XmlElement insRoot = insDom.DocumentElement;
                // An unacceptable root element makes the method return null without finalizing the
                // taxonomy set.
                if (!checkInstanceRootElement(insDom, insSysId, insRoot))
                {
                    return null;
                }
                // The taxonomy set is finalized before the data model is built from it. The
                // private overload below does not finalize on its own.
                finalizeTaxonomySet(taxonomySet);
                return loadInstance(taxonomySet, insDomRes);
            }
        }

        /// <summary>
        /// Builds the data model from a parsed instance. Re-entering lock(this) is allowed because
        /// .NET monitors are reentrant.
        /// </summary>
        private XWandInstance loadInstance(TaxonomySet taxonomySet, DOMResource insDomRes)
        {

            lock (this)
            {
                XMLDocument insDom = insDomRes.Document;
                string insSysId = insDomRes.SystemId;

                // A preset m_instance is filled in place; otherwise a new instance is created with
                // embedDefaultNs false.
                XWandInstance instance = (m_instance != null) ? m_instance : newInstance_int(taxonomySet, insSysId, false);

                ((InstanceImpl)instance).setLoading(true);
                try
                {
                    // processInstance may return a different object, and the returned one replaces
                    // instance for the rest of the load.
                    instance = insProc.processInstance(instance, taxonomySet, insDom, insSysId);
                    postProcess_loadInstance(instance);
                    // LRR rules run in list order, and only when the process-lrr property equals
                    // YES.
                    if (XBRLProperties_Fields.YES.Equals(getProperty("http://www.pelvitia.com/xml/xwand/process-lrr")))
                    {
                        int i = 0, size = m_lrrValidationRuleList.Count;
                        while (i < size)
                        {
                            LRRValidationRule rule = (LRRValidationRule)m_lrrValidationRuleList[i];
                            rule.validate(instance, errHandler);
                            i++;
                        }
                    }
                }
                catch (XBRLDataException e)
                {
                    // XBRLDataException and ArgumentException are reported together with the
                    // instance DOM; the three exception types after them are reported without it.
                    dataModelCreationError(e, insDom);
                }
                catch (System.ArgumentException e)
                {
                    dataModelCreationError(e, insDom);
                }
                catch (System.NotSupportedException e)
                {
                    dataModelCreationError(e, null);
                }
                catch (System.InvalidOperationException e)
                {
                    dataModelCreationError(e, null);
                }
                catch (System.FormatException e)
                {
                    dataModelCreationError(e, null);
                }
                finally
                {
                    ((InstanceImpl)instance).setLoading(false);
                }
                ((InstanceImpl)instance).setDocument(insDom);
                return instance;
            }
        }
        private void postProcess_loadInstance(XWandInstance instance)
        {
            // Read-only instances are left untouched. Otherwise the enabled fixes run in this
            // order: standard schema system ids, then schemaLocation, then unused roleRefs.
            if (instance.ReadOnly)
            {
                return;
            }
            if (m_fixXbrlStdSchemaSystemId)
            {
                XBRLUtils.fixXbrlStdSchemaSystemId(instance, errHandler);
            }
            if (m_fixSchemaLocation)
            {
                XBRLUtils.fixSchemaLocation(instance, errHandler);
            }
            if (m_removeUnusedRoleRefs)
            {
                XBRLUtils.removeUnusedRoleRefs(instance, errHandler);
            }
        }


        /// <summary>
        /// Loads an instance and builds its taxonomy set from the schema and linkbase references
        /// found in the instance. The configured resolver is consulted first, anything it does not
        /// supply is loaded, and namespaces are then checked against the instance before the data
        /// model is built.
        /// </summary>
        public virtual XWandInstance loadInstance(Source insSource)
        {
            lock (this)
            {
                string insSysId = insSource.SystemId;
                if (m_reportMessage)
                {
                    string id = XBRLUtils.getIdString(insSysId);
                    string[] args = { };
                    object[] relatedObjects = { id };
                    XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4097, args, relatedObjects, null, id, -1, -1));
                }
                DOMResource insDomRes = XBRLUtils.getDOMResource(parser, transformer, insSource, insSysId == null, errHandler);
                insDomRes.SystemId = insSysId;
                XMLDocument insDom = insDomRes.Document;
                XmlElement insRoot = insDom.DocumentElement;
                if (!checkInstanceRootElement(insDom, insSysId, insRoot))
                {
                    return null;
                }

                ArrayList xsSysIds = new ArrayList();
                IDictionary xsSysId2NsURIMap = new Hashtable();
                // When validating, each load gets a fresh validator, which receives the schema
                // information gathered from the instance.
                if (validating)
                {
                    m_validator = new XBRLValidator(m_specVersion);
                }
                embedXSSysIdsAndNsURIs(insRoot, insSysId, xsSysIds, xsSysId2NsURIMap, m_validator);
                // If the current reference format yields no schemas, an error is reported and the
                // older discovery method is tried as a fallback.
                if (xsSysIds.Count == 0)
                {
                    reportError_ERROR_NO_SCHEMA_REF_IN_INSTANCE(insDom, insSysId);
                    embedXSSysIdsAndNsURIsOld(insRoot, insSysId, xsSysIds, xsSysId2NsURIMap, m_validator);
                }
                // No schema from either method is fatal error 12600.
                if (xsSysIds.Count == 0)
                {
                    string[] args = { };
                    object[] relatedObjects = { insDom };
                    fatalError(new XBRLProcessorException(12600, args, relatedObjects, null, insSysId, -1, -1));
                }

                string[] xsSysIds_ = new string[xsSysIds.Count];
                xsSysIds.CopyTo(xsSysIds_);
                string[] lbSysIds_ = getLBSysIds(insRoot, insSysId);
                string[] xsNsURIs = getNamespaceURIs(xsSysIds_, xsSysId2NsURIMap);

                Source[] xsSources;

                // The parsed instance stays in m_insDomRes only while the taxonomy is resolved and
                // the instance loaded; finally clears it.
                m_insDomRes = insDomRes;
                try
                {
                    TaxonomySet taxonomySet = null;
                    TaxonomySet answerTX = null;
                    // Resolver capabilities are checked from richest to plainest.
                    // TaxonomySetResolverEx2 may return several sets, which are merged into one
                    // new set. TaxonomySetResolverEx returns one set keyed by namespace and system
                    // id. A plain resolver's result is used directly, without the append step that
                    // follows.
                    if (taxSetResolver is TaxonomySetResolverEx2)
                    {
                        TaxonomySet[] taxonomySets = ((TaxonomySetResolverEx2)taxSetResolver).resolve(XBRLDocumentType.DOCUMENT_TYPE_INSTANCE, null, Utils.toAbsoluteURIString(insSysId), xsNsURIs, xsSysIds_, lbSysIds_);
                        // An array holding only nulls is treated as no answer, so the full
                        // taxonomy is loaded further down.
                        if (!Utils.containsNonNullItem(taxonomySets))
                        {
                            taxonomySets = null;
                        }
                        if (taxonomySets != null)
                        {
                            answerTX = newTaxonomySet();
                            ProcessInformation info = new ProcessInformation();
                            for (int i = 0; i < taxonomySets.Length; i++)
                            {
                                TaxonomySet taxonomySet2 = taxonomySets[i];
                                if (taxonomySet2 != null)
                                {
                                    ((TaxonomySetWrapper)answerTX).appendTaxonomySet(taxonomySet2, info);
                                    // One ProcessInformation is shared across all appends, and
                                    // each append also records the merged set in it.
                                    info.addInformation(answerTX);
                                }
                            }
                        }
                    }
                    else if (taxSetResolver is TaxonomySetResolverEx)
                    {
                        answerTX = ((TaxonomySetResolverEx)taxSetResolver).resolve(xsNsURIs, xsSysIds_, lbSysIds_);
                    }
                    else
                    {
                        taxonomySet = taxSetResolver.resolve(xsSysIds_, lbSysIds_);
                    }
                    // Only references the resolved set lacks are loaded and appended. For example,
                    // if it already contains a.xsd and the instance references a.xsd and b.xsd,
                    // only b.xsd is loaded. When nothing is missing, the resolved set is used as
                    // is.
                    if (answerTX != null)
                    {
                        xsSysIds_ = getXSSysIds(answerTX, xsNsURIs, xsSysIds_);
                        xsNsURIs = getNamespaceURIs(xsSysIds_, xsSysId2NsURIMap);
                        lbSysIds_ = getLBSysIds(answerTX, lbSysIds_);
                        if (xsSysIds_.Length > 0 || lbSysIds_.Length > 0)
                        {
                            xsSources = getXSSources(xsNsURIs, xsSysIds_);
                            Source[] lbSources = getLBSources(lbSysIds_);
                            taxonomySet = appendTaxonomySet(answerTX, xsSources, lbSources, xsSysIds_, lbSysIds_);
                        }
                        else
                        {
                            taxonomySet = answerTX;
                        }
                    }
                    // Reached when no resolver supplied a set; all schemas and linkbases are then
                    // loaded from their references.
                    if (taxonomySet == null)
                    {
                        xsSources = getXSSources(xsNsURIs, xsSysIds_);
                        Source[] lbSources = getLBSources(lbSysIds_);
                        taxonomySet = loadTaxonomySet(xsSources, lbSources, xsSysIds_, lbSysIds_);
                    }
                    XBRLDocumentList schemas = taxonomySet.PrimarySchemas;
                    int i3 = 0, size = schemas.size();
                    while (i3 < size)
                    {
                        XMLSchema schema = (XMLSchema)schemas.get(i3);
                        // Each primary schema's namespace is checked against the namespace
                        // recorded for its reference in the instance.
                        checkNamespace(insDom, insSysId, schema, xsSysId2NsURIMap, new ArrayList());
                        i3++;
                    }
                    TaxonomySetImpl tax = (TaxonomySetImpl)taxonomySet;
                    XBRLValidator validator = tax.Validator;
                    // A set that is not finalized takes the validator's user schema corpus when
                    // one exists. The private loadInstance does not finalize the set.
                    if (!tax.Finalized && validator != null && validator.UsrSchemaCorpus != null)
                    {
                        tax.SchemaCorpus = validator.UsrSchemaCorpus;
                    }
                    return loadInstance(taxonomySet, insDomRes);
                }
                finally
                {
                    // m_instance is cleared as well, so an instance preset for reuse applies to
                    // one load only. The validator loses its compiler and pool before it is
                    // dropped.
                    m_insDomRes = null;
                    m_instance = null;
                    if (m_validator != null)
                    {
                        m_validator.SchemaCompiler = null;
                        m_validator.SchemaPool = null;
                        m_validator = null;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps, in their original order, the schema system ids that baseTaxonomySet does not
        /// already contain. Null ids are always kept. For example, ["a.xsd", null, "b.xsd"] against
        /// a set holding a.xsd gives [null, "b.xsd"].
        /// </summary>
        private string[] getXSSysIds(TaxonomySet baseTaxonomySet, string[] xsNsURIs, string[] xsSysIds)
        {
            ArrayList list = new ArrayList();
            for (int i = 0, size = xsSysIds.Length; i < size; i++)
            {
                string xsSysId = xsSysIds[i];
                if (xsSysId == null || XBRLUtils.getXMLSchemaBySystemId(baseTaxonomySet, xsSysId) == null)
                {
                    list.Add(xsSysId);
                }
            }
            xsSysIds = new string[list.Count];
            list.CopyTo(xsSysIds);
            return xsSysIds;
        }

    }
}
