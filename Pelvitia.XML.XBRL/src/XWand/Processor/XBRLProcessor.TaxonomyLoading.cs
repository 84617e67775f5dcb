/*
 * Builds a new taxonomy set, or extends an existing one, from top-level XML Schema and linkbase
 * sources. The public appendTaxonomySet overloads normalize system IDs and create a per-call
 * validator under a lock. The private overloads then parse each source into a DOM resource, going
 * through a document cache when enabled, and record every specified document. The DOM-level
 * overload sets up the validator's compiler, pool and corpus, and chooses, clones or creates the
 * target set. It runs the schema, linkbase, instance, link and fix-up passes in a fixed order. If
 * some documents turn out not to be loaded, it clears all state and returns reloadTaxonomySet
 * instead.
 */
using System;
using System.Collections;
using System.Xml;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Instance.Impl;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Processor.LRR;
using Pelvitia.XML.XBRL.XWand.Processor.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XWand.Processor
{
    public partial class XBRLProcessor
    {
        /// 
        /// Takes the top-level XML Schema documents and linkbases from which to construct a taxonomy set and returns the retrieved taxonomy set.
        /// 
        public virtual TaxonomySet loadTaxonomySet(Source[] xsSources, Source[] lbSources)
        {
            // A null base means a fresh set is built; the call goes through the public chain with
            // cloneBase true, so a validator is created when validating is on.
            return appendTaxonomySet(null, xsSources, lbSources);
        }

        /// <summary>
        /// Takes precomputed system IDs and skips the lock and validator creation of the public
        /// overload, so whatever m_validator currently holds is used.
        /// </summary>
        private TaxonomySet loadTaxonomySet(Source[] xsSources, Source[] lbSources, String[] xsSysIds, String[] lbSysIds)
        {
            return appendTaxonomySet(null, xsSources, lbSources, xsSysIds, lbSysIds, true);
        }

        /// <summary>
        /// Appends to an optional base with precomputed system IDs; cloneBase is always true here.
        /// </summary>
        private TaxonomySet appendTaxonomySet(TaxonomySet taxonomySet, Source[] xsSources, Source[] lbSources, String[] xsSysIds, String[] lbSysIds)
        {
            return appendTaxonomySet(taxonomySet, xsSources, lbSources, xsSysIds, lbSysIds, true);
        }

        /// <summary>
        /// Starts from already-parsed DOM resources and skips the source-to-DOM step; the caller
        /// supplies the cache and the set of specified system IDs.
        /// </summary>
        private TaxonomySet loadTaxonomySet(DOMResource[] xsDomRess, DOMResource[] lbDomRess, DocumentCache docCache,
        SetSupport specifiedDocSysIdSet)
        {
            return appendTaxonomySet(null, xsDomRess, lbDomRess, true, docCache, specifiedDocSysIdSet);
        }

        /// <summary>
        /// Wraps the given set with the current validator and a copy of the data properties;
        /// appendTaxonomySet takes this path when cloneBase is true instead of using the base
        /// directly.
        /// </summary>
        private TaxonomySetImpl cloneTaxonomySet(TaxonomySet taxonomySet, XBRLValidator validator, XBRLDataProperties xdProps)
        {
            return new TaxonomySetWrapper(taxonomySet, validator, xdProps);
        }

        public virtual TaxonomySet appendTaxonomySet(TaxonomySet taxonomySet, Source xsSource)
        {
            // Wraps the single schema source in a one-element array; through the chain below, no
            // linkbases are passed and cloneBase defaults to true.
            Source[] xsSources = new Source[] {xsSource};
            return appendTaxonomySet(taxonomySet, xsSources);
        }

        public virtual TaxonomySet appendTaxonomySet(TaxonomySet taxonomySet, Source xsSource, bool cloneBase)
        {
            // Same as the single-source overload, but the caller chooses whether the base is
            // cloned.
            Source[] xsSources = new Source[] {xsSource};
            return appendTaxonomySet(taxonomySet, xsSources, cloneBase);
        }

        public virtual TaxonomySet appendTaxonomySet(TaxonomySet taxonomySet, Source[] xsSources)
        {
            // An empty linkbase array keeps the later loops over lbSources at zero iterations.
            return appendTaxonomySet(taxonomySet, xsSources, new Source[0]);
        }

        public virtual TaxonomySet appendTaxonomySet(TaxonomySet taxonomySet, Source[] xsSources, bool cloneBase)
        {
            // Schema-only append with an explicit clone choice; linkbases default to an empty
            // array.
            return appendTaxonomySet(taxonomySet, xsSources, new Source[0], cloneBase);
        }

        public virtual TaxonomySet appendTaxonomySet(TaxonomySet taxonomySet, Source[] xsSources, Source[] lbSources)
        {
            // cloneBase defaults to true, so the given base set is wrapped rather than modified in
            // place.
            return appendTaxonomySet(taxonomySet, xsSources, lbSources, true);
        }

        public virtual TaxonomySet appendTaxonomySet(TaxonomySet taxonomySet, Source[] xsSources, Source[] lbSources, bool cloneBase)
        {
            // The lock serializes loads on this processor, since m_validator and the other
            // per-load fields are instance state shared by every step below.
            lock(this) {
                string[] xsSysIds = new string[xsSources.Length];
                string[] lbSysIds = new string[lbSources.Length];
                for (int i = 0; i < xsSources.Length; ++i)
                {
                    // System IDs are normalized with fixFileURL before use, because they become
                    // cache keys and the entries of the specified-document set.
                    xsSysIds[i] = Utils.fixFileURL(xsSources[i].SystemId);
                }
                for (int i = 0; i < lbSources.Length; ++i)
                {
                    lbSysIds[i] = Utils.fixFileURL(lbSources[i].SystemId);
                }
                // A fresh validator is made for each call when validating; otherwise m_validator
                // is left as it is and may be null.
                if (validating)
                {
                    // Initialize XBRLValidator
                    m_validator = new XBRLValidator(m_specVersion);
                }
                // The try/finally makes sure the validator's compiler and pool references are
                // dropped and the field is nulled even when loading throws.
                try
                {
                    return appendTaxonomySet(taxonomySet, xsSources, lbSources, xsSysIds, lbSysIds, cloneBase);
                }
                finally
                {
                    // The loaded set keeps the user corpus it was given before this runs, so only
                    // the compiler and pool are released here.
                    if (m_validator != null)
                    {
                        m_validator.SchemaCompiler = null;
                        m_validator.SchemaPool = null;
                        m_validator = null;
                    }
                }
            }
        }

        private TaxonomySet appendTaxonomySet(TaxonomySet taxonomySet, Source[] xsSources, Source[] lbSources,
                 String[] xsSysIds, String[] lbSysIds, bool cloneBase)
        {
            // These arrays run parallel to the source arrays, so index i of each refers to the
            // same document.
            DOMResource[] xsDomRess = new DOMResource[xsSources.Length];
            DOMResource[] lbDomRess = new DOMResource[lbSources.Length];
            // The cache exists only when USE_CACHE is set; otherwise docCache is null and every
            // source is parsed directly.
            DocumentCache docCache = XBRLWords_Fields.USE_CACHE ? new DocumentCache(transformer) : null;
            // Collects the escaped absolute URI of every top-level document; later passes use it
            // to decide primary schemas and linkbases and to pick warnings.
            SetSupport specifiedDocSysIdSet = new HashSetSupport();

            if (m_reportMessage)
            {
                // Message 4096 is reported once, before any document is parsed, when
                // m_reportMessage is on.
                XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4096, null, null));
            }
            for (int i = 0; i < xsSources.Length; ++i)
            {
                Source src = xsSources[i];
                string sysId = xsSysIds[i];
                bool isCached = false;
                // A cache hit on this system ID replaces the caller's source with the cached one.
                Source cachedSrc = docCache != null ? docCache.get(null, sysId) : null;
                if (cachedSrc != null)
                {
                    isCached = true;
                }
                if (cachedSrc == null)
                {
                    cachedSrc = src;
                }

                if (m_reportMessage)
                {
                    String idStr = XBRLUtils.getIdString(sysId);
                    XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4098, new string[]{}, new object[]{idStr}, null, idStr, -1, -1));
                }
                // On a miss, the caller's source is stored and then read back, so the DOM is built
                // from what the cache returns. Sources with a null system ID are never cached.
                if (!isCached && docCache != null && sysId != null && !docCache.contains(null, sysId))
                {
                    docCache.put(null, sysId, cachedSrc);
                    cachedSrc = docCache.get(null, sysId);
                }
                // The null-system-ID flag is passed to getDOMResource; afterwards the resource's
                // SystemId is overwritten with the normalized ID.
                xsDomRess[i] = XBRLUtils.getDOMResource(parser, transformer, cachedSrc, sysId == null, errHandler);
                xsDomRess[i].SystemId = sysId;
                // The escaped absolute form is stored so later Contains checks match whatever
                // escaping the original ID used.
                specifiedDocSysIdSet.Add(Utils.toEscapedAbsoluteURIString(xsDomRess[i].SystemId));
            }
            for (int i = 0; i < lbSources.Length; ++i)
            {
                Source src = lbSources[i];
                string sysId = lbSysIds[i];
                bool isCached = false;
                // Linkbases use the cache only if USE_LINKBASE_CACHE is also set; otherwise each
                // one is parsed from the caller's source.
                Source cachedSrc = XBRLWords_Fields.USE_LINKBASE_CACHE && docCache != null ? docCache.get(null, sysId) : null;
                if (cachedSrc != null)
                {
                    isCached = true;
                }
                if (cachedSrc == null)
                {
                    cachedSrc = src;
                }

                if (m_reportMessage)
                {
                    String idStr = XBRLUtils.getIdString(sysId);
                    XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4099, new string[]{}, new object[]{idStr}, null, idStr, -1, -1));
                }

                // Same store-then-read-back step as for schemas, also gated on USE_LINKBASE_CACHE.
                if (XBRLWords_Fields.USE_LINKBASE_CACHE && !isCached && docCache != null && sysId != null && !docCache.contains(null, sysId))
                {
                    docCache.put(null, sysId, cachedSrc);
                    cachedSrc = docCache.get(null, sysId);
                }

                lbDomRess[i] = XBRLUtils.getDOMResource(parser, transformer, cachedSrc, sysId == null, errHandler);
                lbDomRess[i].SystemId = sysId;
                specifiedDocSysIdSet.Add(Utils.toEscapedAbsoluteURIString(lbDomRess[i].SystemId));
            }
            // The cast requires any base set to be a TaxonomySetImpl; any other TaxonomySet
            // implementation throws InvalidCastException here.
            return appendTaxonomySet((TaxonomySetImpl)taxonomySet, xsDomRess, lbDomRess, cloneBase, docCache, specifiedDocSysIdSet);
        }

        private TaxonomySet appendTaxonomySet(TaxonomySetImpl taxonomySet, DOMResource[] xsDomRess, DOMResource[] lbDomRess, bool cloneBase, DocumentCache docCache,
        SetSupport specifiedDocSysIdSet)
        {
            // In append test mode with no base, a base set is first built from the same schemas
            // through getBaseTaxonomySet, so the rest of the load runs as an append.
            if (taxonomySet == null && m_appendTestMode)
            {
                System.Console.Error.WriteLine("***** APPEND TEST MODE *****");
                taxonomySet = (TaxonomySetImpl)getBaseTaxonomySet(xsDomRess);
            }
            TaxonomySetImpl newTaxonomySet = null;
            try
            {
                // setting the schemaCompiler and schemaPool for the compiled validator
                setupValidator(m_validator, taxonomySet, xsDomRess, docCache);
                // There are three cases. A base with cloneBase gets a wrapper. A base without it
                // is modified in place, and its validator takes the new user corpus if it differs.
                // No base gets a new empty wrapper.
                if (taxonomySet != null)
                {
                    if (cloneBase)
                    {
                        newTaxonomySet = cloneTaxonomySet(taxonomySet, m_validator, new XBRLDataProperties(m_xdProps));
                    }
                    else
                    {
                        newTaxonomySet = taxonomySet;
                        if (m_validator != null && newTaxonomySet.Validator != null)
                        {
                            // Reference comparison avoids reassigning when the base validator
                            // already holds this exact corpus object.
                            if (! object.ReferenceEquals(m_validator.UsrSchemaCorpus, newTaxonomySet.Validator.UsrSchemaCorpus))
                                newTaxonomySet.Validator.UsrSchemaCorpus = m_validator.UsrSchemaCorpus;
                        }
                    }
                }
                else
                {
                    newTaxonomySet = new TaxonomySetWrapper(m_validator, new XBRLDataProperties(m_xdProps));
                }                

                // The loading flag is set before any processing; the finally block clears it on
                // every exit.
                newTaxonomySet.setLoading(true);
                
                // Merged is true only when MERGE_INCLUDED_SCHEMA is set to YES.
                newTaxonomySet.Merged = XBRLProperties_Fields.YES.Equals(getProperty(XBRLProperties_Fields.MERGE_INCLUDED_SCHEMA));
                
                // procInfo carries all lookup maps for this load. When appending, the namespace,
                // schema and linkbase maps are seeded from the target set, so documents it already
                // holds are reused by the passes below.
                ProcessInformation procInfo = new ProcessInformation();
                if (taxonomySet != null)
                {
                    procInfo.nsURIToSchemaMap = makeNsURIToSchemaMap(newTaxonomySet);
                }
                if (taxonomySet != null)
                {
                    procInfo.sysIdToSchemaMap = createSysIdToSchemaMap(newTaxonomySet);
                }
                if (taxonomySet != null)
                {
                    procInfo.sysIdToLbMap = createSysIdToLbMap(newTaxonomySet);
                }

                // A single list is shared by every processing pass of this load.
                ArrayList loopChecker = new ArrayList();
                
                // handling XML Schemas
                processXMLSchemas(newTaxonomySet, xsDomRess, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
                
                // handling linkbases
                processLinkbases(newTaxonomySet, lbDomRess, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
                
                // loading instance if it exists
                processInstance(newTaxonomySet, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
                
                // processInstance() and/or arcrole/roleRef check may have detected
                // documents not loaded
                processNotLoadedDocuments(newTaxonomySet, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
                // Dropped after processNotLoadedDocuments, since no later step takes it.
                loopChecker = null;

                // relase the memory for document cache.
                if (! XBRLWords_Fields.USE_RELOAD_CACHE)
                {
                    // The cache is kept when USE_RELOAD_CACHE is set, so it is still populated
                    // when passed to reloadTaxonomySet below.
                    docCache.clear();
                }
                
                // fix schema imports
                fixSchemaImports(newTaxonomySet, procInfo, specifiedDocSysIdSet);
                
                // merge document mappings for XML Schema a'la linkbase
                procInfo.docToLinkbaseMap.putAll(procInfo.docToSchemaMap);
                
                // embed element declarations referenced by element references
                // processLinkbases() will not handle element declarations
                // since they are handled by the DOM parser for XML Schema
                xsProc.embedReferencedElementDecls(newTaxonomySet, procInfo.elemRefToElemDeclIdMap,
                         procInfo.elemRefToElemRefElemMap, procInfo.elemDeclMap);
                // Tuple content is checked only after the referenced element declarations have
                // been embedded on the line above.
                xsProc.checkTupleContent(newTaxonomySet);
                
                // processLinks() can detect not loaded documents for roleRefs and arcroleRefs
                // which cannot be detected in processLinkbases() since it does not
                // calls roleRef and arcroleRef locator resolution
                string[] notLoadedSysIds;
                
                // A reload is triggered in two ways: documents recorded as not loaded after
                // processLinks, or an XMLDocumentNotLoadedException. Both clear the processors,
                // drop the partial set, detach compiler, pool and corpus, and restart from the
                // original DOMs plus the missing IDs.
                try
                {
                    processLinks(newTaxonomySet, procInfo);
                    if (procInfo.notLoadedDocSysIdList.Count > 0)
                    {
                        notLoadedSysIds = new string[procInfo.notLoadedDocSysIdList.Count];
                        // The list is copied into an array before clear() and the procInfo drop,
                        // which would otherwise discard it.
                        procInfo.notLoadedDocSysIdList.CopyTo(notLoadedSysIds, 0);
                        clear();

                        // possibly dereferenced newTaxonomySet and/or procInfo
                        newTaxonomySet = null;
                        procInfo = null;
                        if (m_validator != null)
                        {
                            m_validator.SchemaCompiler = null;
                            m_validator.SchemaPool = null;
                            m_validator.UsrSchemaCorpus = null;
                        }
                        return reloadTaxonomySet(xsDomRess, lbDomRess, notLoadedSysIds, docCache,
                        specifiedDocSysIdSet);
                    }
                }
                catch (Pelvitia.XML.XBRL.XWand.Processor.Common.XMLDocumentNotLoadedException e)
                {
                    // The exception carries only one system ID, so the reload is asked for just
                    // that document.
                    notLoadedSysIds = new string[] {e.SystemId};
                    clear();

                    // possibly dereferenced newTaxonomySet and/or procInfo
                    newTaxonomySet = null;
                    procInfo = null;
                    if (m_validator != null)
                    {
                        m_validator.SchemaCompiler = null;
                        m_validator.SchemaPool = null;
                        m_validator.UsrSchemaCorpus = null;
                    }
                    return reloadTaxonomySet(xsDomRess, lbDomRess, notLoadedSysIds, docCache,
                    specifiedDocSysIdSet);
                }
                
                // fixes the linkbase refs in the schemas
                fixLinkbaseRefs(newTaxonomySet, procInfo, specifiedDocSysIdSet);
                
                // post linkbase load process
                postProcess_loadTaxonomySet(newTaxonomySet, procInfo);
                
                // process the LRR if requested
                if (XBRLProperties_Fields.YES.Equals(getProperty("http://www.pelvitia.com/xml/xwand/process-lrr")))
                {
                    // Each LRR rule runs in list order against the finished set and reports
                    // through errHandler; they run only when the process-lrr property is YES.
                    int i = 0;
                    int size = m_lrrValidationRuleList.Count;
	
                    for (; i < size; i++)
                    {
                        LRRValidationRule validationRule = (LRRValidationRule)m_lrrValidationRuleList[i];
                        validationRule.validate(newTaxonomySet, errHandler);
                    }
                }
                if (m_validator != null)
                {
                    // The user corpus built in setupValidator, possibly merged with the base
                    // corpus, is attached to the new set before the validator is released.
                    newTaxonomySet.SchemaCorpus = m_validator.UsrSchemaCorpus;
                }
            }
            catch (Pelvitia.XML.XBRL.XWand.Common.XBRLDataException e)
            {
                // create a fatal error for the failure to create the XBRL Taxonomy
                dataModelCreationError(e, null);
            }
            catch (ArgumentException e)
            {
                // create a fatal error for the failure to create the XBRL Taxonomy
                dataModelCreationError(e, null);
            }
            catch (NotSupportedException e)
            {
                // create a fatal error for the failure to create the XBRL Taxonomy
                dataModelCreationError(e, null);
            }
            catch (InvalidOperationException e)
            {
                // create a fatal error for the failure to create the XBRL Taxonomy
                dataModelCreationError(e, null);
            }
            catch (FormatException e)
            {
                // create a fatal error for the failure to create the XBRL Taxonomy
                dataModelCreationError(e, null);
            }
            finally
            {
                // Runs on success, on reload and on caught errors: processor state is cleared and
                // the instance DOM is dropped, so the next load does not process it again.
                clear();
                m_insDomRes = null;
                if (newTaxonomySet != null)
                {
                    newTaxonomySet.setLoading(false);
                }
            }
            // Fatal when no set was made, or when it has no primary schemas unless user links are
            // appended and primary linkbases exist. For example, a linkbase-only load with
            // m_appendUserLinks false reaches fatalError.
            if (newTaxonomySet == null
                ||
                (
                    newTaxonomySet.PrimarySchemas.size() == 0
                    &&
                    (!m_appendUserLinks || !hasPrimaryLinkbases(newTaxonomySet))
                )
                )
            {
                // if the base (that may be the version of ISO) does not exist,
                // a fatal error has been occurred, so treat it as an exception
                fatalError(new XBRLProcessorException(12593, null, null));
            }
            // The set is reported as unmodified right after loading, so changes made by the load
            // itself do not count.
            newTaxonomySet.setModified(false);
            // In clone test mode the caller receives a clone, and any loaded instance is repointed
            // to that clone.
            if (m_cloneTestModel)
            {
                System.Console.Error.WriteLine("***** CLONE TEST MODE *****");
                newTaxonomySet = cloneTaxonomySet(newTaxonomySet, m_validator, new XBRLDataProperties(m_xdProps));
                if (m_instance != null)
                {
                    ((InstanceImpl)m_instance).TaxonomySet = newTaxonomySet;
                }
            }
            return newTaxonomySet;
        }
    
        /// <summary>
        /// Walks every LinkType from UNSPECIFIED to MAX by integer increment, so it depends on the
        /// enum values being contiguous; it returns true at the first non-empty primary list.
        /// </summary>
        private bool hasPrimaryLinkbases(TaxonomySet taxonomySet)
        {
            for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED;
            linkType <= LinkType.LINK_TYPE_MAX;
            linkType = (LinkType)((int)linkType + 1))
            {
                if (taxonomySet.getPrimaryLinkbases(linkType).size() > 0)
                {
                    return true;
                }
            }
            
            return false;
        }
    
        /// <summary>
        /// Resets the schema processor and then each link processor in lbProcList; it is called
        /// before a reload and in the finally block.
        /// </summary>
        private void clear()
        {
            xsProc.clear();
            int i = 0;
            int size = lbProcList.Count;
	
            for (; i < size; i++)
            {
                LinkProcessor lbProc = (LinkProcessor)lbProcList[i];
                lbProc.clear();
            }
        }
    
        private void setupValidator(XBRLValidator validator, TaxonomySetImpl taxonomySet, DOMResource[] xsDomRess,
        DocumentCache docCache)
        {
            // Does nothing without a validator, which is the case when validating is off.
            if (validator != null)
            {
                // The wrapper puts the document cache in front of the entity resolver, so schema
                // lookups during compilation can hit already-parsed documents.
                EntityResolverWrapper entResWrapper = new EntityResolverWrapper(entResolver, docCache, m_specVersion);

                SchemaCompiler compiler = new SchemaCompiler();
                compiler.setCompilerErrorHandler(new DefaultCompilerErrorHandler(this));
                
                // When appending, the pool is built on the base set's pool; otherwise a fresh pool
                // is built on the entity resolver. Both get the entity resolver set afterwards.
                XMLSchemaPool basePool = (taxonomySet != null ? taxonomySet.SchemaPool : null);
                XMLSchemaPool pool = (basePool != null ?
                    new XMLSchemaPool(basePool) : new XMLSchemaPool(entResWrapper));
                pool.setEntityResolver(entResWrapper);
                
                SchemaCorpus corpus = null;
                // Schemas are compiled only when some were given. When there are none, or compile
                // returns null, the built-in XBRL corpus for the spec version is used.
                if (xsDomRess.Length > 0)
                {
                    corpus = compile(compiler, pool, xsDomRess, docCache);
                }
                
                if (corpus == null)
                {
                    corpus = XBRLValidator.getXBRLSchemaCorpus(m_specVersion);
                }
                
                if (taxonomySet != null)
                {
                    // If the new corpus already holds every base schema, it is used as is and
                    // stored on the base only while the base is not finalized.
                    if (XMLSchemaUtils.containsAllSchemas(corpus, taxonomySet))
                    {
                        if (! taxonomySet.Finalized)
                        {
                            taxonomySet.SchemaCorpus = corpus;
                        }
                    }
                    else
                    {
                        // Otherwise the base is finalized and its own corpus is transcribed with
                        // the new corpus appended, giving one combined corpus.
                        finalizeTaxonomySet(taxonomySet);
                        SchemaCorpus baseUsrCorpus = taxonomySet.SchemaCorpus;
                        if (baseUsrCorpus != null)
                        {
                            SchemaTranscriber transcriber = new SchemaTranscriber(baseUsrCorpus);
                            transcriber.append(corpus);
                            corpus = transcriber.toSchemaCorpus();
                        }
                    }
                }
                
                // These three values are what appendTaxonomySet's finally block and reload
                // branches later release.
                validator.UsrSchemaCorpus = corpus;
                validator.SchemaCompiler = compiler;
                validator.SchemaPool = pool;
            }
        }
    
        private void processXMLSchemas(TaxonomySetImpl newTaxonomySet, DOMResource[] xsDomRess,
                 ProcessInformation procInfo, ArrayList loopChecker, DocumentCache docCache,
                 SetSupport specifiedDocSysIdSet)
        {
            // Handles each top-level schema. A target namespace already mapped, from the base set
            // or from an earlier schema in this loop, reuses that schema instead of parsing the
            // document.
            for (int i = 0; i < xsDomRess.Length; ++i)
            {
                DOMResource domRes = xsDomRess[i];
                XmlDocument doc = domRes.Document;
                string sysId = domRes.SystemId;
                XMLSchema schema = null;
                XmlElement documentElm = doc.DocumentElement;
                string targetNsURI = XMLUtils.getAttribute(documentElm, XBRLWords_Fields.W_TARGETNAMESPACE);
                
                if (targetNsURI != null && procInfo.nsURIToSchemaMap.Contains(targetNsURI))
                {
                    schema = (XMLSchema)procInfo.nsURIToSchemaMap[targetNsURI];
                    if (schema != null && schema.SystemId != null && sysId != null)
                    {
                        // If the existing schema's own ID was not specified but this document's ID
                        // was, the existing schema is marked as specified too, so later checks
                        // treat it as top-level.
                        if (!specifiedDocSysIdSet.Contains(Utils.toEscapedAbsoluteURIString(schema.SystemId)))
                        {
                            if (specifiedDocSysIdSet.Contains(Utils.toEscapedAbsoluteURIString(sysId)))
                            {
                                specifiedDocSysIdSet.Add(Utils.toEscapedAbsoluteURIString(schema.SystemId));
                            }
                        }
                        procInfo.docToSchemaMap.put(doc, schema);
                        if (sysId != null && sysId.Length > 0)
                        {
                            // This system ID is also mapped to the reused schema, so later lookups
                            // by this ID find it.
                            procInfo.sysIdToSchemaMap[Utils.toEscapedAbsoluteURIString(sysId)] = schema;
                        }
                        // Only writable, valid schemas outside ignorable namespaces have their DOM
                        // handed to the link processors, and every processor receives it without a
                        // canProcess check.
                        if (!XBRLStringManager.isXbrlIgnorableNsURI(targetNsURI)
                            && !schema.ReadOnly
                            && !(schema as XBRLDocumentInt).Invalid)
                        {
                            for (int j = 0, size = lbProcList.Count; j < size; ++j)
                            {
                                LinkProcessor lbProc = (LinkProcessor)lbProcList[j];
                                lbProc.addDocument(domRes);
                            }
                        }
                    }
                }
                else
                {
                    // A new namespace, or a schema with no target namespace, is parsed and built
                    // by the schema processor.
                    schema = xsProc.processTaxonomy(newTaxonomySet, doc, sysId, procInfo,
                    loopChecker, docCache, specifiedDocSysIdSet);
                }
                
                if (schema != null)
                {
                    // A schema already in the set that was specified again draws a warning: same
                    // URI means the same schema twice, a different URI means the same namespace
                    // from another ID, which is then mapped to the schema.
                    if (newTaxonomySet.AllSchemas.contains(schema))
                    {
                        if (specifiedDocSysIdSet.Contains(Utils.toEscapedAbsoluteURIString(schema.SystemId))
                        	|| specifiedDocSysIdSet.Contains(Utils.toEscapedAbsoluteURIString(sysId)))
                        {
                            if (Utils.isSameURI(schema.SystemId, sysId))
                            {
                                reportWarning_WARNING_SAME_XML_SCHEMA_SPECIFIED(schema, sysId);
                            }
                            else
                            {
                                reportWarning_WARNING_SAME_NAMESPACE_BUT_DIFFERENT_SYSTEM_IDS(schema, sysId);
                                procInfo.sysIdToSchemaMap[Utils.toEscapedAbsoluteURIString(sysId)] = schema;
                            }
                        }
                    }
                    else
                    {
                        // A schema not yet in the set is handed to addPrimarySchemaIfNeeded, which
                        // gets the specified set to decide.
                        addPrimarySchemaIfNeeded(newTaxonomySet, schema, doc, specifiedDocSysIdSet);
                    }
                }

            }
        }

        private void processLinkbases(TaxonomySetImpl newTaxonomySet,
                 DOMResource[] lbDomRess, ProcessInformation procInfo,
                 ArrayList loopChecker, DocumentCache docCache,
                 SetSupport specifiedDocSysIdSet)
        {
            // Handles each top-level linkbase, keyed by the escaped absolute form of its system
            // ID.
            for (int i = 0; i < lbDomRess.Length; ++i)
            {
                DOMResource domRes = lbDomRess[i];
                XmlDocument doc = domRes.Document;
                string sysId = domRes.SystemId;
                string baseResolvedSysId = sysId;
                string cache_key = Utils.toEscapedAbsoluteURIString(sysId);
                // Whether this linkbase was specified is taken before processing and decides below
                // whether it becomes a primary linkbase.
                bool specified = specifiedDocSysIdSet.Contains(Utils.toEscapedAbsoluteURIString(sysId));
                Linkbase taxonomy = null;
                
                // A known linkbase is reused. Its SystemId is reset to this ID, and a failure
                // there is reported through dataModelCreationError while the loop goes on.
                if (cache_key != null && procInfo.sysIdToLbMap.Contains(cache_key))
                {
                    taxonomy = (Linkbase)procInfo.sysIdToLbMap[cache_key];
                    try
                    {
                        taxonomy.SystemId = sysId;
                    }
                    catch (SystemException e)
                    {
                        dataModelCreationError(e, doc);
                    }
                    
                    if (!taxonomy.ReadOnly && ! (taxonomy as XBRLDocumentInt).Invalid)
                    {
                        for (int j = 0, size = lbProcList.Count; j < size; ++j)
                        {
                            LinkProcessor lbProc = (LinkProcessor)lbProcList[j];
                            // For a reused linkbase, only the link processors that accept empty
                            // arguments with this resolved ID are given its DOM.
                            if (lbProc.canProcess(XBRLWords_Fields.W_EMPTY, baseResolvedSysId, XBRLWords_Fields.W_EMPTY))
                            {
                                lbProc.addDocument(domRes);
                            }
                        }
                    }
                }
                else
                {
                    // An unknown linkbase is parsed by the schema processor, cached by key when
                    // the key is non-null, mapped from its document, and has its roleRefs and
                    // arcroleRefs embedded.
                    taxonomy = xsProc.processLinkbase(newTaxonomySet, null, doc, sysId, null,
                    XBRLWords_Fields.W_EMPTY, baseResolvedSysId,
                    procInfo, loopChecker, docCache, specifiedDocSysIdSet);
                    if (cache_key != null)
                    {
                        procInfo.sysIdToLbMap[cache_key] = taxonomy;
                    }
                    procInfo.docToLinkbaseMap.put(doc, taxonomy);
                    xsProc.embedRoleRefsAndArcroleRefs(taxonomy, doc, sysId, procInfo, loopChecker,
                    docCache, specifiedDocSysIdSet);
                }
                // It becomes a primary linkbase of unspecified type only when m_addIsoLbAsXsChild
                // is off, it was specified, and it is not already primary.
                if (! m_addIsoLbAsXsChild
                    && specified != false
                    && !XBRLUtils.containsAsPrimaryLinkbase(taxonomy))
                {
                    newTaxonomySet.addPrimaryLinkbase(LinkType.LINK_TYPE_UNSPECIFIED, taxonomy);
                }
            }
        }

        private void processInstance(TaxonomySetImpl newTaxonomySet, ProcessInformation procInfo,
                 ArrayList loopChecker, DocumentCache docCache, SetSupport specifiedDocSysIdSet)
        {
            // Does nothing unless an instance DOM has been set on m_insDomRes before this load.
            if (m_insDomRes != null) {
                XmlDocument insDoc = m_insDomRes.Document;
                string sysId = m_insDomRes.SystemId;
                // The instance is created against the new set with the false flag, then has its
                // roleRefs and arcroleRefs embedded and its linkbases loaded.
                Pelvitia.XML.XBRL.XWand.Instance.Instance instance = newInstance_int(newTaxonomySet, sysId, false);
                
                // Embed roleRefs/arcroleRefs
                xsProc.embedRoleRefsAndArcroleRefs(instance, insDoc, sysId, procInfo, loopChecker,
                docCache, specifiedDocSysIdSet);
                
                // Just parse the linkbases defined in the instance so that
                // the linkbase file in an XBRL instance also will be
                // handled even if the attribute value of xsi:schemaLocation
                // is illegal.
                xsProc.loadLinkbase(instance, insDoc, sysId, procInfo, loopChecker,
                docCache, specifiedDocSysIdSet);
                // The instance is stored so clone test mode in appendTaxonomySet can repoint it to
                // the cloned set.
                m_instance = instance;
            }
        }
    }
}
