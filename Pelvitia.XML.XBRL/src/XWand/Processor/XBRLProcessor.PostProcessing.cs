/*
 * Gathers and loads documents that linkbase locators point to but that have not been loaded yet,
 * settles which schemas and linkbases count as primary in a taxonomy set, runs the registered link
 * processors, and finishes a loaded taxonomy set. processNotLoadedDocuments reads lbProcList and
 * feeds new documents through docCache into processXMLSchemas and processLinkbases.
 * fixSchemaImports and fixLinkbaseRefs walk the document maps in ProcessInformation and hand each
 * document once to addPrimarySchemaIfNeeded or addPrimaryLinkbaseIfNeeded. processLinks runs every
 * LinkProcessor on one thread or many. postProcess_loadTaxonomySet then checks required imports,
 * empties skipped standard schemas and applies the optional fix-ups.
 */
namespace Pelvitia.XML.XBRL.XWand.Processor {
	using Locator = Pelvitia.XML.XLink.Dataset.Locator;
	using LocatorList = Pelvitia.XML.XLink.Dataset.LocatorList;
    using System;
    using System.Xml;
    using System.Xml.XPath;
    using System.IO;
    using System.Collections;
    
    using Pelvitia.XML.XLink.Dataset;
    using Pelvitia.XML.XBRL.XWand.Common;
    using Pelvitia.XML.XBRL.XWand.Taxonomy;
    using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
    using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
    using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
    using Pelvitia.XML.XBRL.XWand.Processor.Common;
    using Pelvitia.XML.XBRL.XWand.Util;
    using Pelvitia.XML.XBRL.XWand.Helper;
    using Pelvitia.XML.XBRL.Support;
    using Pelvitia.XML.XBRL.Jaxp.Parsers;
    using Pelvitia.XML.XBRL.Jaxp.Transform;
    using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
    using Pelvitia.XML.XBRL.Jaxp.Transform.Dom;
    
    public partial class XBRLProcessor
    {
        ////////////////////////////////////////////////////////////////////
        // Additional processing.
        ////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Render schemaSet complete :
        ///     process XML Schema files declared as schema import.
        ///     This may trigger further processing.
        /// </summary>
        /// <param name="newTaxonomySet">
        /// A TaxonomySetImpl object.
        /// </param>
        /// <param name="procInfo">
        /// A processInformation object.
        /// </param>
        private void processNotLoadedDocuments(
                                               TaxonomySetImpl newTaxonomySet,
                                               ProcessInformation procInfo,
                                               ArrayList loopChecker,
                                               DocumentCache docCache,
                                               SetSupport specifiedDocSysIdSet) {
            // The outer loop repeats until a pass queues no new schema or linkbase. Loading
            // documents can change what the next scan of the processors' data sets finds, so a
            // single pass is not enough.
            bool isNotNotified = true;
            while (isNotNotified) {
                // The flag is cleared at the start of each pass and set again only when a pass
                // hands documents to processXMLSchemas or processLinkbases, so a pass that loads
                // nothing ends the loop.
                isNotNotified = false;

                // Search and collect system identifiers of newly declared
                // documents(not-processed).
                ArrayList newlyDeclaredDocSysIds = new ArrayList();
                // Each pass rescans every link processor in lbProcList, not only the ones added
                // since the last pass, so hrefs left over from earlier passes are checked again.
                for (int i = 0, s = this.lbProcList.Count; i < s; i++) {
                    LinkProcessor lbProc = (LinkProcessor)this.lbProcList[i];
                    XLinkDataSet arlDS = lbProc.XLinkDataSet;
                    // A processor with no XLink data set has no declarations to scan and is
                    // skipped.
                    if (arlDS == null) {
                        continue;
                    }

                    // The declarations are grouped in lists, so each list is walked and then each
                    // declaration within it.
                    System.Collections.IEnumerator arlIter = arlDS.XLinkDeclarations.elements();
                    while (arlIter.MoveNext()) {
                        XLinkDeclarationList arlist =
                            (XLinkDeclarationList)arlIter.Current;
                        for (int j = 0, len0 = arlist.Length; j < len0; j++) {
                            XLinkDeclaration decl = arlist.item(j);
                            // Only declarations that this processor accepts are searched for
                            // locators. Other declarations cannot add documents here, even if they
                            // contain loc elements.
                            if (!lbProc.canProcess(decl)) {
                                continue;
                            }
                            
                            LocatorList loclist = decl.Locators;
                            for (int k = 0, len1 = loclist.Length; k < len1; k++) {
                                Locator loc = loclist.item(k);
                                // linkbase:loc(href and rel)
                                // decl.type==locator and
                                // decl.definition.localName=="loc" and
                                // decl.definition.namespaceURI=="http://www.xbrl.org/2003/linkbase"
                                if (loc.Resources.Length == 0
                                    && loc.Type == 1
                                    && XBRLWords_Fields.W_LOC.Equals(loc.Definition.LocalName)
                                    && XBRLStringManager.isXbrlLinkbaseNsURI(loc.Definition.NamespaceURI)) {
                                    // A locator without an Href yields a null href, and the check
                                    // below drops it.
                                    Address addr = loc.Href;
                                    String href = (addr != null) ? addr.EncodedAbsoluteURI : null;
                                    // An href is queued only if the processor's data set has no
                                    // document for it in scope and the same pass has not queued it
                                    // already. Two locators that point to the same document
                                    // therefore load it once.
                                    if (href != null
                                        && !arlDS.DocumentsOnScope.containsKey(href)
                                        && !newlyDeclaredDocSysIds.Contains(href)) {
                                        // The resource is not yet loaded.
                                        // Mark as "not notified".
                                        newlyDeclaredDocSysIds.Add(href);
                                    }
                                }
                            }
                        }
                    }
                }

                // When a pass finds no new hrefs, isNotNotified stays false and the while loop
                // ends.
                if (newlyDeclaredDocSysIds.Count > 0) {
                    // If there exist newly declared documents,register them.
                    ArrayList unProcessedSchemas = new ArrayList();
                    ArrayList unProcessedLinkbases = new ArrayList();
                    int i = 0, s = newlyDeclaredDocSysIds.Count;
                    for (; i < s; i++) {
                        String xsSysId = (String)newlyDeclaredDocSysIds[i];
                        // Documents that the instance or the taxonomy set already holds are not
                        // loaded again. Such hrefs do not set the loop flag, so the loop can still
                        // end even when those hrefs are found on every pass.
                        if (XBRLUtils.isContainedInInstanceOrTaxonomySet(
                                                newTaxonomySet, xsSysId, procInfo)) {
                            continue;
                        }

                        // load document from file
                        Source sr = docCache.get(null, xsSysId);
                        // A cached Source is turned into a DOMResource. The flag argument is
                        // xsSysId == null, which is always false here, because null hrefs were
                        // filtered out above.
                        DOMResource domRes;
                        if(sr != null) {
                            domRes = XBRLUtils.getDOMResource(parser, transformer, sr, xsSysId == null, errHandler);
                        } else {
                            // On a cache miss the document is parsed, and its tree is stored as a
                            // DOMSource under the same id. Later lookups of this href in docCache
                            // then reuse the parsed tree and do not read the file again.
                            domRes = loadDocument(xsSysId);
                            // cache as DOMSource
                            docCache.put(null, xsSysId, new DOMSource(domRes.Document, domRes.SystemId));
                        }
                        // The resource's system id is set to the href used as the cache key, so
                        // later lookups by that id match, whatever id the loaded or cached source
                        // carried.
                        domRes.SystemId = xsSysId;
                        
                        // The document kind decides the queue. Kind 2 goes to the schema list,
                        // kind 3 goes to the linkbase list, and any other kind is passed to
                        // fatalError with code 12592 and the href.
                        short kind = XBRLUtils.getDocumentType(domRes.Document);
                        if (kind == 2) {
                            // An informational message (code 4098 for this queue, 4099 for the
                            // linkbase queue) is sent only when m_reportMessage is on. It names
                            // the document by its id string.
                            if (m_reportMessage) {
                                String idString = XBRLUtils.getIdString(xsSysId);
                                String[] values = new String[0];
                                object[] args = new object[]{idString};
                                XBRLErrorHandlerUtil.message(errHandler,
                                                  new XBRLProcessorException(
                                                      4098,
                                                      values, args, null, idString, -1, -1));
                            }
                            unProcessedSchemas.Add(domRes);
                        } else if (
                            kind == 3) {
                            if (m_reportMessage) {
                                String idString = XBRLUtils.getIdString(xsSysId);
                                String[] values = new String[0];
                                object[] args = new object[]{idString};
                                XBRLErrorHandlerUtil.message(errHandler,
                                                 new XBRLProcessorException(
                                                     4099,
                                                     values, args, null, idString, -1, -1));
                            }
                            unProcessedLinkbases.Add(domRes);
                        } else {
                            String[] values = new String[0];
                            object[] args = new object[]{xsSysId};
                            fatalError(new XBRLProcessorException(
                                           12592,
                                           values, args, null, xsSysId, -1, -1));
                        }
                    }

                    // The lists are copied into typed arrays because processXMLSchemas and
                    // processLinkbases take DOMResource arrays.
                    DOMResource[] unProcessedSchemasInArray = new DOMResource[unProcessedSchemas.Count];
                    DOMResource[] unProcessedLinkbasesInArray = new DOMResource[unProcessedLinkbases.Count];
                    unProcessedSchemas.CopyTo(unProcessedSchemasInArray);
                    unProcessedLinkbases.CopyTo(unProcessedLinkbasesInArray);

                    // process XML Schemas and linkbases
                    if (unProcessedSchemasInArray.Length > 0) {
                        // All schemas are processed before any linkbase in the same pass. Either
                        // call sets the flag, so the next pass rescans for locators that the new
                        // documents make reachable.
                        processXMLSchemas(newTaxonomySet, unProcessedSchemasInArray, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
                        isNotNotified = true;
                    }
                    if (unProcessedLinkbasesInArray.Length > 0) {
                        processLinkbases(newTaxonomySet, unProcessedLinkbasesInArray, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
                        isNotNotified = true;
                    }
                }
            }
        }

        /// <summary>
        /// Fixes imports.
        /// </summary>
        /// <param name="newTaxonomySet">
        /// A TaxonomySetImpl object.
        /// </param>
        /// <param name="procInfo">
        /// A processInformation object.
        /// </param>
        private void fixSchemaImports(TaxonomySetImpl newTaxonomySet, ProcessInformation procInfo, SetSupport specifiedDocSysIdSet) {
            // A schema can be the value for more than one document in docToSchemaMap. This set
            // makes sure each schema object goes through addPrimarySchemaIfNeeded only once.
            SetSupport alreadyCheckedSchemas
                = new HashSetSupport();
            for (System.Collections.IEnumerator it = procInfo.docToSchemaMap.values();
                 it.MoveNext();) {
                XMLSchemaInt schema = (XMLSchemaInt)it.Current;
                if (alreadyCheckedSchemas.Contains(schema)) {
                    continue;
                }
                alreadyCheckedSchemas.Add(schema);
                // No XML node is passed, so any data-model error raised for this schema is
                // reported without a node location.
                addPrimarySchemaIfNeeded(newTaxonomySet, schema, null, specifiedDocSysIdSet);
            }
        }

        /// <summary>
        /// Makes primary schema if it should be.
        /// </summary>
        /// <param name="newTaxonomySet">
        /// A TaxonomySet object.
        /// </param>
        /// <param name="schema">
        /// A XMLSchema object.
        /// </param>
        private void addPrimarySchemaIfNeeded(
                    TaxonomySet newTaxonomySet, XMLSchema schema, System.Xml.XmlNode node, SetSupport specifiedDocSysIdSet) {
            // The system id is normalised to its escaped absolute URI before lookup, because
            // specifiedDocSysIdSet is checked against that form throughout this class.
            bool isSpecified = specifiedDocSysIdSet.Contains(Utils.toEscapedAbsoluteURIString(schema.SystemId));

            try {
                XBRLDocumentList allSchemas
                    = newTaxonomySet.AllSchemas;
                XBRLDocumentList primarySchemas
                    = newTaxonomySet.PrimarySchemas;
                XBRLDocumentList descendants
                    = schema.DescendantAndSelfSchemas;
                // The primaries are walked from last to first, so removing one never shifts the
                // position of an entry not yet visited.
                for (int i = primarySchemas.size() - 1; i >= 0; i--) {
                    XMLSchema schema2
                        = (XMLSchema)primarySchemas.get(i);
                    // A current primary is demoted when the new schema reaches it and it does not
                    // reach the new schema back. Schemas the caller named are never demoted. For
                    // example, if A is primary and B imports A, adding B removes A. The new schema
                    // itself is kept, because it is in its own DescendantAndSelf list.
                    if (descendants.contains(schema2)
                        && !schema2.DescendantAndSelfSchemas.contains(schema)
                        && !specifiedDocSysIdSet.Contains(Utils.toEscapedAbsoluteURIString(schema2.SystemId))) {
                        newTaxonomySet.removePrimarySchema(schema2);
                    }
                }
                // The LinkType counter walks every value from LINK_TYPE_UNSPECIFIED to
                // LINK_TYPE_MAX, so primary linkbases of every link type are checked.
                for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED;
                     linkType <= LinkType.LINK_TYPE_MAX;
                     linkType++) {
                    XBRLDocumentList linkbases
                        = newTaxonomySet.getPrimaryLinkbases(linkType);
                    for (int i = linkbases.size() - 1; i >= 0; i--) {
                        Linkbase lb1
                            = (Linkbase)linkbases.get(i);
                        // A primary linkbase that the schema already reaches as a linkbase is
                        // demoted, because it stays reachable through the schema. Linkbases the
                        // caller named are kept.
                        if (XBRLUtils.containsAsLinkbaseDescendantOfSelf(schema, lb1)
                            && !specifiedDocSysIdSet.Contains(Utils.toEscapedAbsoluteURIString(lb1.SystemId))) {
                            newTaxonomySet.removePrimaryLinkbase(linkType, lb1);
                        }
                    }
                }
                
                // The schema is added as primary when the set does not hold it yet, or when the
                // caller named it but it is not primary yet. A schema that is already known and
                // not named is left as it is.
                if (!allSchemas.contains(schema) || (isSpecified && !primarySchemas.contains(schema))) {
                    XBRLUtils.addPrimarySchemaFixRoleTypes(newTaxonomySet, schema, errHandler, node);
                    // Schemas that are added without being named by the caller are marked as not
                    // referenced by a schemaRef.
                    if(!isSpecified) {
                        // specifiedDocSysIdが無い場合
                            ((TaxonomySetImpl)newTaxonomySet).setReferencedBySchemaRef(schema, false);
                    }
                }
            } catch (SystemException e) {
                // A runtime failure while changing the data model is passed to
                // dataModelCreationError with the node, which may be null, rather than being
                // rethrown here.
                dataModelCreationError(e, node);
            }
        }

        // Link processing

        /// <summary>
        /// Processes registered link processors - takes care of
        /// synchronisation(single thread or multithreaded mode according to
        /// processor settings). After adding all document types (schemas and linkbases)
        /// to TaxonomySet this method should be called to process the registered
        /// links.
        /// </summary>
        /// <param name="taxonomySet">
        /// A TaxonomySet object.
        /// </param>
        /// <param name="procInfo">
        /// A processInformation object.
        /// </param>
        private void processLinks(TaxonomySet taxonomySet, ProcessInformation procInfo) {
            // m_useMultiThread chooses between running all processors at once and running them one
            // after another in list order. Both paths call each processor with the same taxonomy
            // set and process information.
            if (m_useMultiThread) {
                processLinks_mt(taxonomySet, procInfo);
            } else {
                processLinks_st(taxonomySet, procInfo);
            }
        }

        /// <summary>
        /// Process method for multithreaded processing.
        /// </summary>
        /// <param name="taxonomySet">
        /// A TaxonomySet object.
        /// </param>
        /// <param name="procInfo">
        /// A processInformation object.
        /// </param>
        private void processLinks_mt(TaxonomySet taxonomySet, ProcessInformation procInfo) {

            // set error handler to accumulate errors
            // and start all threads
            XBRLErrorAccumulator[] accumulatedExceptions
                = new XBRLErrorAccumulator[lbProcList.Count];
            // Index i in both arrays matches index i in lbProcList. The later loops rely on this
            // to pair each processor with its thread and its error accumulator.
            LinkProcessorThread[] threads = new LinkProcessorThread[lbProcList.Count];
            for (int i = 0, s = lbProcList.Count; i < s;
                 i++) {
                LinkProcessor lbProc = (LinkProcessor)lbProcList[i];
                // set the error handler that accumulates errors that can arise
                accumulatedExceptions[i]
                    = new XBRLErrorAccumulator();
                // Each processor gets its own accumulator while its thread runs, so no two threads
                // report to the shared errHandler at the same time.
                lbProc.ErrorHandler = accumulatedExceptions[i];
                threads[i]
                    = new LinkProcessorThread(this, lbProc, taxonomySet, procInfo);
                // Every thread is started before any join, so all processors run at the same time.
                threads[i].Start();
            }

            // wait until all processing finish
            for (int i = 0, s = lbProcList.Count; i < s;
                 i++) {
                // Threads are joined in list order. The loops below read accumulated errors and
                // captured exceptions only after every thread has finished.
                try {
                    //wait
                    threads[i].Join();
                } catch (System.Exception) {
                    // we can safely continue here
                    // no one is waiting for this thread
                }
            }

            // return error handler back to default and report errors...
            for (int i = 0, s = lbProcList.Count; i < s;
                 i++) {
                // For each processor the default handler is restored first. Its accumulated
                // reports are then replayed in the order they were recorded.
                LinkProcessor lbProc = (LinkProcessor)lbProcList[i];
                // return back to default error handler
                lbProc.ErrorHandler = errHandler;
                int j = 0, t = accumulatedExceptions[i].Count;
                for (; j < t; j++) {
                    XBRLProcessorException expt
                        = accumulatedExceptions[i].getError(
                                      j);
                    String key = accumulatedExceptions[i].getType(
                                                     j);
                    // The recorded type key chooses the errHandler method. Messages are replayed
                    // only when m_reportMessage is on, and an entry with any other key is not
                    // replayed.
                    if (key.Equals("TYPE_MESSAGE")) {
                        if (m_reportMessage) {
                            XBRLErrorHandlerUtil.message(errHandler, expt);
                        }
                    } else if (key.Equals("TYPE_WARNING")) {
                        XBRLErrorHandlerUtil.warning(errHandler, expt);
                    } else if (key.Equals("TYPE_ERROR")) {
                        XBRLErrorHandlerUtil.error(errHandler, expt);
                    } else if (key.Equals("TYPE_FATAL_ERROR")) {
                        XBRLErrorHandlerUtil.fatalError(errHandler, expt);
                    }
                }

                //
                // throw the exception if any...
                //
                if (threads[i].Exception is XBRLProcessorException) {
                    // After its reports are replayed, the exception a thread captured is rethrown
                    // with its own type. Exceptions are checked in processor order, so the first
                    // failing processor in the list stops the loop, and the processors after it
                    // are not handled by this loop.
                    throw(XBRLProcessorException)
                        threads[i].Exception;
                }
                if (threads[i].Exception
                    is XMLDocumentNotLoadedException) {
                    throw(XMLDocumentNotLoadedException)
                        threads[i].Exception;
                }
                if (threads[i].Exception is System.IO.IOException) {
                    throw(System.IO.IOException)
                        threads[i].Exception;
                }
                if (threads[i].Exception is System.Xml.XmlException) {
                    throw(System.Xml.XmlException)
                        threads[i].Exception;
                }
                if (threads[i].Exception is System.SystemException) {
                    throw(System.SystemException)
                        threads[i].Exception;
                }
            }

        }

        /// <summary>
        /// Process method for single thread mode, sequential execution.
        /// </summary>
        /// <param name="taxonomySet">
        /// A TaxonomySet object.
        /// </param>
        /// <param name="procInfo">
        /// A processInformation object.
        /// </param>
        private void processLinks_st(TaxonomySet taxonomySet, ProcessInformation procInfo) {

            // process caches
            for (int i = 0, s = lbProcList.Count; i < s;
                 i++) {
                // In single-thread mode each processor keeps the handler it already has, and its
                // errors go straight there.
                LinkProcessor lbProc = (LinkProcessor)lbProcList[i];
                // When reporting is enabled, message 4128, with the processor's name and its link
                // type cast to short, is sent to that processor's own handler before it runs.
                if (m_reportMessage) {
                    XBRLErrorHandlerUtil.message(lbProc.ErrorHandler,
                                                 new XBRLProcessorException(
                                                     4128,
                                                     new String[]{lbProc.Name},
                                                     new object[]{(short)lbProc.LinkType})
                                                );
                }
                // Processors run in list order. An exception from one processor propagates at
                // once, and the processors after it do not run.
                lbProc.process(taxonomySet, procInfo);
            }

        }

        // Additional processing

        /// <summary>
        /// Makes primary linkbase if it should be.
        /// </summary>
        /// <param name="newTaxonomySet">
        /// A TaxonomySet object.
        /// </param>
        /// <param name="procInfo">
        /// A processInformation object.
        /// </param>
        private void fixLinkbaseRefs(TaxonomySetImpl newTaxonomySet, ProcessInformation procInfo, SetSupport specifiedDocSysIdSet) {

            // As in fixSchemaImports, this set makes sure each linkbase is examined once, even if
            // several map entries point to it.
            SetSupport alreadyCheckedLinkbases
                = new HashSetSupport();
            for (System.Collections.IEnumerator it = procInfo.docToLinkbaseMap.values();
                 it.MoveNext();) {
                XBRLDocument doc
                    = (XBRLDocument)it.Current;
                // The map values are checked by type, and only documents that report the linkbase
                // document type are handled.
                if (doc.DocumentType
                    != XBRLDocumentType.DOCUMENT_TYPE_LINKBASE) {
                    continue;
                }

                if (alreadyCheckedLinkbases.Contains(doc)) {
                    continue;
                }
                alreadyCheckedLinkbases.Add(doc);
                // No XML node is passed, so errors are reported without a node location.
                addPrimaryLinkbaseIfNeeded(newTaxonomySet, doc, null, specifiedDocSysIdSet);
            }
        }

        /// <summary>
        /// Adds linkbase as primary linkbase if it should be.
        /// </summary>
        /// <param name="newTaxonomySet">
        /// A TaxonomySetImpl object.
        /// </param>
        /// <param name="linkbase">
        /// A XBRLDocument object.
        /// </param>
        private void addPrimaryLinkbaseIfNeeded(
            TaxonomySetImpl newTaxonomySet, XBRLDocument linkbase, System.Xml.XmlNode node, SetSupport specifiedDocSysIdSet) {

            // The id is normalised the same way as in addPrimarySchemaIfNeeded before it is looked
            // up in specifiedDocSysIdSet.
            bool isSpecified = specifiedDocSysIdSet.Contains(Utils.toEscapedAbsoluteURIString(linkbase.SystemId));

            try {
                // Only linkbases the caller named, or linkbases that have no parent schema, are
                // considered. A linkbase that a schema already owns and that was not named is left
                // alone.
                if ((isSpecified
                     || XBRLUtils.getParentSchema(linkbase) == null)) {
                    // With m_addIsoLbAsXsChild on, a linkbase with no parent schema is attached
                    // under the first primary schema instead of becoming a primary linkbase. If
                    // there is no primary schema, nothing is done.
                    if (m_addIsoLbAsXsChild) {
                        XBRLDocumentList primarySchemasList
                            = newTaxonomySet.PrimarySchemas;
                        if (primarySchemasList.size() > 0) {
                            XMLSchema schema
                                = (XMLSchema)primarySchemasList.get(0);
                            // Read-only schemas are not changed, and a linkbase that the schema
                            // already holds is not added twice.
                            if (!schema.ReadOnly
                                && !XBRLUtils.containsAsLinkbase(schema, (Linkbase)linkbase)){
                                // The linkbase is added under the unspecified link type. Its
                                // linkbaseRef properties are then removed for that type.
                                schema.addLinkbase(LinkType.LINK_TYPE_UNSPECIFIED, (Linkbase)linkbase);
                                ((XMLSchemaInt)schema).removeLinkbaseRefProps(LinkType.LINK_TYPE_UNSPECIFIED, (Linkbase)linkbase);
                            }
                        }
                    } else {
                        // Otherwise it becomes a primary linkbase when no document holds it yet,
                        // or when the caller named it but it is not primary yet.
                        if (!XBRLUtils.containsAsLinkbase((Linkbase)linkbase)
                            || (isSpecified && !XBRLUtils.containsAsPrimaryLinkbase((Linkbase)linkbase))) {
                            newTaxonomySet.addPrimaryLinkbase(LinkType.LINK_TYPE_UNSPECIFIED, (Linkbase)linkbase);
                            // A linkbase that is added without being named by the caller is marked
                            // as not referenced by a linkbaseRef, matching what
                            // addPrimarySchemaIfNeeded does for schemas.
                            if(!isSpecified) {
                                // specifiedDocSysIdが無い場合
                                newTaxonomySet.setReferencedByLinkbaseRef(
                                    LinkType.LINK_TYPE_UNSPECIFIED,
                                    (Linkbase)linkbase, false);
                            }
                        }
                    }
                }
            } catch (SystemException e) {
                dataModelCreationError(e, node);
            }
        }

        // Additional utilities

        /// <summary>
        /// Additional finalise for loadTaxonomySet.
        /// </summary>
        /// <param name="taxonomySet">
        /// A TaxonomySetImpl object.
        /// </param>
        /// <param name="procInfo">
        /// A processInformation object.
        /// </param>
        private void postProcess_loadTaxonomySet(TaxonomySetImpl taxonomySet, ProcessInformation procInfo) {

            // check if all preferredLabel specified in calc- or def- linkbase
            // actually exist
            LinkbaseUtils.checkPreferredLabel(taxonomySet, null, errHandler);

            // A taxonomy set with no primary schema is passed to fatalError with code 12593. The
            // one exception is when m_appendUserLinks is on and at least one primary linkbase
            // exists.
            if (taxonomySet.PrimarySchemas.size() == 0
                && (!m_appendUserLinks || !hasPrimaryLinkbases(taxonomySet))) {
                fatalError(new XBRLProcessorException(
                               12593, null, null)
                          );
            }

            // copy AllSchemas to make it possible to modify AllSchemas
            IList allSchemas = new ArrayList();
            XBRLDocumentList tmpAllSchemas
                = taxonomySet.AllSchemas;

            // Read-only schemas are left out of the copy, so neither the import check nor the
            // clean-up below ever changes them.
            int i = 0, s = tmpAllSchemas.size();
            for (; i < s; i++) {
                XMLSchema schemaDoc
                    = (XMLSchema)tmpAllSchemas.get(i);
                if (!schemaDoc.ReadOnly) {
                    allSchemas.Add(schemaDoc);
                }
            }

            // Check required schemas are all imported explicitly.
            i = 0; s = allSchemas.Count;
            for (; i < s; i++) {
                XMLSchema schemaDoc = (XMLSchema)allSchemas[i];
                // Schemas whose target namespace is ignorable are skipped, so they are never
                // checked for missing imports.
                if (XBRLStringManager.isXbrlIgnorableNsURI(schemaDoc.TargetNamespace)) {
                    // ignore XBRL instance and link namespace
                    // This doesn't check standard schema.
                    continue;
                }
                
                // Each namespace returned here causes an error report for this schema and then an
                // automatic import. One schema can therefore produce several reports.
                String[] uris = schemaDoc.RequiredBaseSchemas;
                for (int j = 0; j < uris.Length; j++) {
                    String requiredNamespaceURI = uris[j];
                    System.Xml.XmlDocument xsDoc
                        = procInfo.getDocument(schemaDoc);
                    // The error is reported before the import is added, so it is still reported
                    // even though the import is then added.
                    reportError_ERROR_XML_SCHEMA_NOT_IMPORTED(
                                 schemaDoc,
                                 requiredNamespaceURI,
                                 xsDoc);
                    // required import, but not specified directly : add automatically
                    try {
                        // A failure while adding the import is passed to dataModelCreationError
                        // with the schema's XML document, and the loop goes on with the next
                        // namespace.
                        addSchemaImport(schemaDoc, requiredNamespaceURI);
                    } catch (SystemException e) {
                        dataModelCreationError(e, xsDoc);
                    }
                }
            }

            //
            // remove unused schema
            //
            // currently:
            //  remove if not expanding standard schemas
            //  AND
            //  schema is standard(target namespace is one of standard schemas)
            //
            
            i = 0; s = allSchemas.Count;
            for (; i < s; i++) {
                XMLSchema schema = (XMLSchema)allSchemas[i];
                // A schema is emptied only when m_expandStdSchemas is off, the target namespace of
                // the schema that includes it is on the skip list, and it is an XMLSchemaImpl.
                if (!m_expandStdSchemas
                    && XBRLStringManager.isSkipSchemaUriOld(schema.getTargetNamespaceOfIncludingSchema())
                    && (schema is XMLSchemaImpl)
                    ) {

                    //
                    // Remove all schema substances before
                    // adding it to the schema already
                    // processed.
                    //
                    ElementDeclList es = schema.ElementDecls;
                    // Each kind of declaration is removed from last to first, so removing an entry
                    // never shifts the position of one not yet visited.
                    int j = es.size() - 1;
                    ElementDecl e;
                    for (; j >= 0; j--) {
                        e = es.get(j);
                        schema.removeElementDecl(e);
                    }

                    Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.AttrDeclList as_
                        = schema.AttrDecls;
                    j = as_.size() - 1;
                    Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.AttrDecl a;
                    for (; j >= 0; j--) {
                        a = as_.get(j);
                        schema.removeAttrDecl(a);
                    }

                    Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.SimpleTypeList stList
                        = schema.SimpleTypes;
                    j = stList.size() - 1;
                    Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.SimpleType st;
                    for (; j >= 0; j--) {
                        st = stList.get(j);
                        schema.removeSimpleType(st);
                    }

                    Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ContentTypeList ctList
                        = schema.ContentTypes;
                    j = ctList.size() - 1;
                    Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ContentType ct;
                    for (; j >= 0; j--) {
                        ct = ctList.get(j);
                        schema.removeContentType(ct);
                    }

                    Pelvitia.XML.XBRL.XWand.Taxonomy.GroupDeclList gs
                        = schema.GroupDecls;
                    j = gs.size() - 1;
                    Pelvitia.XML.XBRL.XWand.Taxonomy.GroupDecl g;
                    for (; j >= 0; j--) {
                        g = gs.get(j);
                        schema.removeGroupDecl(g);
                    }

                    Pelvitia.XML.XBRL.XWand.Taxonomy.AttrGroupDeclList agl
                        = schema.AttrGroupDecls;
                    j = agl.size() - 1;
                    Pelvitia.XML.XBRL.XWand.Taxonomy.AttrGroupDecl ag;
                    for (; j >= 0; j--) {
                        ag = agl.get(j);
                        schema.removeAttrGroupDecl(ag);
                    }

                    //
                    // Remove schemas so that they are not processed twice...
                    // otherwise we might encounter problems if xmlns:lang etc...
                    //
                    XBRLDocumentList baseSchemas
                        = schema.BaseSchemas;
                    // Base schema and included schema links are cut as well, so the emptied schema
                    // no longer leads to the schemas it referenced.
                    j = baseSchemas.size() - 1;
                    XMLSchema baseSchema;
                    for (; j >= 0; j--) {
                        baseSchema = (XMLSchema)baseSchemas.get(j);
                        schema.removeBaseSchema(baseSchema);
                    }
                    XBRLDocumentList includedSchemas
                        = schema.IncludedSchemas;
                    for (int j1 = includedSchemas.size() - 1; j1 >= 0; j1--) {
                        XMLSchema includedSchema
                            = (XMLSchema)includedSchemas.get(j1);
                        schema.removeIncludedSchema(includedSchema);
                    }
                }
            }

            // The three fix-ups run last and in this order, each only when its option is on. Each
            // works on the whole taxonomy set and reports through errHandler.
            if (m_fixXbrlStdSchemaSystemId) {
                XBRLUtils.fixXbrlStdSchemaSystemId(
                          taxonomySet, errHandler);
            }
            if (m_fixSchemaLocation) {
                XBRLUtils.fixSchemaLocation(
                          taxonomySet, errHandler);
            }
            if (m_removeUnusedRoleRefs) {
                XBRLUtils.removeUnusedRoleRefs(
                          taxonomySet, errHandler);
            }
        }

        /// <summary>
        /// Warning 8193 takes no string values. The schema is its only argument, and xsSysId is
        /// given as the location.
        /// </summary>
        private void reportWarning_WARNING_SAME_XML_SCHEMA_SPECIFIED(XMLSchema schema, String xsSysId) {
            XBRLErrorHandlerUtil.warning(errHandler,
                              new XBRLProcessorException(
                                  8193,
                                  new String[]{},
                                  new object[]{schema},
                                  null, xsSysId, -1, -1));
        }

        /// <summary>
        /// Warning 8210 passes the schema's target namespace as its one string value and the schema
        /// as its argument.
        /// </summary>
        private void reportWarning_WARNING_SAME_NAMESPACE_BUT_DIFFERENT_SYSTEM_IDS(XMLSchema schema, String xsSysId) {
            XBRLErrorHandlerUtil.warning(errHandler,
                              new XBRLProcessorException(
                                  8210,
                                  new String[]{schema.TargetNamespace},
                                  new object[]{schema},
                                  null, xsSysId, -1, -1));
        }
        
        /// <summary>
        /// Error 12310 carries the missing namespace as its value and the schema's parsed XML
        /// document as its argument. The schema's own system id is given as the location.
        /// </summary>
        private void reportError_ERROR_XML_SCHEMA_NOT_IMPORTED(XMLSchema schema, String namespace_Renamed, System.Xml.XmlDocument xsDoc) {
            String systemId = schema.SystemId;
            XBRLErrorHandlerUtil.error(errHandler,
                                   new XBRLProcessorException(
                                       12310,
                                       new String[]{namespace_Renamed},
                                       new object[]{xsDoc},
                                       null, systemId, -1, -1));
        }

        // Link processing
        // nsURI (usually) to schema's map
        
        private System.Collections.IDictionary makeNsURIToSchemaMap(TaxonomySet taxonomySet) {
            System.Collections.IDictionary result;
            result = new System.Collections.Hashtable();

            XBRLDocumentList allSchemas
                = taxonomySet.AllSchemas;
            for (int i = 0, s = allSchemas.size(); i < s; i++) {
                XMLSchema schema = (XMLSchema)allSchemas.get(i);
                String key = schema.TargetNamespace;
                // The first schema in AllSchemas order wins for each target namespace. For
                // example, if two schemas share a namespace, later lookups by that namespace
                // return the earlier one. Schemas with no target namespace are left out.
                if (key != null && !result.Contains(key)) {
                    result[key] = schema;
                }
            }
            return result;
        }

        private System.Collections.IDictionary createSysIdToSchemaMap(TaxonomySet taxonomySet) {
            System.Collections.IDictionary result;
            result = new System.Collections.Hashtable();

            XMLSchema schema;
            XBRLDocumentList allSchemas = taxonomySet.AllSchemas;
            for (int i = 0, s = allSchemas.size(); i < s; i++) {
                schema = (XMLSchema)allSchemas.get(i);
                // Keys are escaped absolute URIs, so two spellings of the same location share one
                // entry. Schemas whose key is null are left out.
                String key = Utils.toEscapedAbsoluteURIString(schema.SystemId);
                if (key != null) {
                    if(!result.Contains(key)) {
                        // if the same key (caused by xml:base)
                        // exist, only the first object is returned.
                        result[key] = schema;
                    }
                }
            }
            return result;
        }
        
        private System.Collections.IDictionary createSysIdToLbMap(TaxonomySet taxonomySet) {
            System.Collections.IDictionary result;
            result = new System.Collections.Hashtable();

            // Linkbases of every link type go into one map keyed by escaped absolute URI. If the
            // same document is listed under several link types, only the entry met first is kept,
            // in link type order.
            for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED;
                 linkType <= LinkType.LINK_TYPE_MAX;
                 linkType++) {
                XBRLDocumentList allLinkbases = taxonomySet.getAllLinkbases(linkType);
                for (int i = 0, len = allLinkbases.size(); i < len; i++) {
                    Linkbase lb = (Linkbase)allLinkbases.get(i);
                    String key = Utils.toEscapedAbsoluteURIString(lb.SystemId);
                    if (key != null && !result.Contains(key)) {
                        result[key] = lb;
                    }
                }
            }
            return result;
        }
    }
}
