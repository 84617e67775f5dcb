/*
 * Loads base and extra documents into taxonomy sets, merges one taxonomy set into another, and
 * writes schemas and linkbases back out as XML for XBRLProcessor. reloadTaxonomySet loads
 * documents by system id, sorts them into schema or linkbase lists by document type, clears the
 * link processors and hands both lists to loadTaxonomySet. getXBRLSchema and its fixed-namespace
 * wrappers return a schema already in the set, or parse one from the bundled file sources and,
 * when the set has a validator, compile it into the validator's schema corpus. importTaxonomySet
 * merges the two sets' corpora, then delegates to the importer and restores the old corpus if the
 * import throws. The save methods lock the processor, preprocess the model when it is writable,
 * build a DOM with a maker and transform it to a Result, resolving one from the model's system id
 * when none is given.
 */
namespace Pelvitia.XML.XBRL.XWand.Processor
{
	using System;
	using System.Xml;
	using System.Collections;
	using Pelvitia.XML.XBRL.Jaxp;
	using Pelvitia.XML.XBRL.Jaxp.Parsers;
	using Pelvitia.XML.XBRL.Jaxp.Transform;
	using Pelvitia.XML.XBRL.Jaxp.Transform.Dom;
	using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
	using Pelvitia.XML.XBRL.Xsc;
	using Pelvitia.XML.XBRL.XWand.Common;
	using Pelvitia.XML.XBRL.XWand.Common.Internal;
	using Pelvitia.XML.XBRL.XWand.Util;
	using Pelvitia.XML.XBRL.XWand.Taxonomy;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
	using Pelvitia.XML.XBRL.XWand.Processor.Common;
	using Pelvitia.XML.XBRL.XWand.Processor.Taxonomy;
	using Pelvitia.XML.XBRL.XWand.Helper;
	using Pelvitia.XML.XBRL.XWand.Helper.Files;

	/// <summary>
	/// XBRLProcessor s parse, validate and make the XBRL documents.
	/// </summary>
	public partial class XBRLProcessor
	{
		/// <summary>
		/// The given arrays are copied into lists first, so each newly loaded document is appended
		/// after them. Both arrays must be non-null because their Length is read. Each sysId is
		/// loaded, classified with getDocumentType and added to one list. After both lists are
		/// turned back into arrays, everything goes to loadTaxonomySet.
		/// </summary>
		private TaxonomySet reloadTaxonomySet(DOMResource[] xsDomRess, DOMResource[] lbDomRess,
			string[] sysIds, DocumentCache docCache, Support.SetSupport specifiedDocSysIdSet)
		{
			ArrayList xsDomRes = new ArrayList();
			ArrayList lbDomRes = new ArrayList();

			for(int i=0; i<xsDomRess.Length; i++)
			{
				xsDomRes.Add(xsDomRess[i]);
			}
			for(int i=0; i<lbDomRess.Length; i++)
			{
				lbDomRes.Add(lbDomRess[i]);
			}

			Source source;
			short docType;
			DOMResource domResource;
			for(int i=0; i<sysIds.Length; i++)
			{
				string sysId = sysIds[i];
				domResource = loadDocument(sysId);
				// The DOMSource takes the document's SystemId as it was after loading. Only after
				// that is the resource relabelled with the requested sysId.
				source = new DOMSource(domResource.Document, domResource.SystemId);
				domResource.SystemId = sysId;
				docType = XBRLUtils.getDocumentType(domResource.Document);
				// Type 2 documents join the xs list and type 3 documents join the lb list. Each
				// raises a warning, plus a progress message when m_reportMessage is set.
				if (docType == 2)
				{
					Object[] objArray1 = { sysId };

					XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(8195, new string[0], objArray1, null, sysId, -1, -1));
					if (m_reportMessage)
					{
						string idStr = XBRLUtils.getIdString(sysId);
						Object[] objArray2 = { idStr };

						XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4098, new string[0], objArray2, null, idStr, -1, -1));
					}
					// The document is built again from the DOMSource instead of reusing
					// domResource. Its SystemId is then set to the requested sysId. The boolean is
					// true only when sysId is null.
					DOMResource domRes_xs = XBRLUtils.getDOMResource(parser, transformer, source,
						(sysId==null), errHandler);
					domRes_xs.SystemId = sysId;
					xsDomRes.Add(domRes_xs);
				}
				else if (docType == 3)
				{
					Object[] objArray1 = { sysId };

					XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(8196, new string[0], objArray1, null, sysId, -1, -1));
					if (m_reportMessage)
					{
						string idStr = XBRLUtils.getIdString(sysId);
						Object[] objArray2 = { idStr };

						XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4099, new string[0], objArray2, null, idStr, -1, -1));
					}
					DOMResource domRes_lb = XBRLUtils.getDOMResource(parser, transformer, source,
						(sysId==null), errHandler);
					domRes_lb.SystemId = sysId;
					lbDomRes.Add(domRes_lb);
				}
				else
				{
					Object[] objArray1 = { sysId };

					// Any other document type is passed to fatalError and is not added to either
					// list.
					fatalError(new XBRLProcessorException(12592, new string[0], objArray1, null, sysId, -1, -1));
				}
			}

			DOMResource[] xsDomRes_ = new DOMResource[xsDomRes.Count];
			DOMResource[] lbDomRes_ = new DOMResource[lbDomRes.Count];

			xsDomRes.CopyTo(xsDomRes_);
			lbDomRes.CopyTo(lbDomRes_);

			// Every LinkProcessor in lbProcList is cleared before loadTaxonomySet runs on the
			// combined lists.
			for (int i=0, size=lbProcList.Count; i<size; i++)
			{
				LinkProcessor lbProc = (LinkProcessor)(lbProcList[i]);
				lbProc.clear();
			}

			return loadTaxonomySet(xsDomRes_, lbDomRes_, docCache, specifiedDocSysIdSet);
		}
		/// <summary>
		/// Tries up to four sources in a fixed order and uses the first non-null one: XBRLFiles,
		/// then the entity resolver, then XBRLFilesNC, and finally a plain StreamSource on sysId.
		/// So a bundled schema takes precedence over anything the resolver would return.
		/// </summary>
		private DOMResource loadDocument(string sysId)
		{
			Source source = XBRLFiles.getSchemaSource(null, sysId, m_specVersion);
			if (source == null)
			{
				source = entResolver.resolveInputEntity(null, sysId);
			}
			if (source == null)
			{
				source = XBRLFilesNC.getSchemaSource(null, sysId, m_specVersion);
			}
			if (source == null)
			{
				source = new StreamSource(sysId);
			}

			return XBRLUtils.getDOMResource(parser, transformer, source, (sysId==null), errHandler);
		}
		/// <summary>Gets XMLSchema for XBRL from any namespacae</summary>
		public virtual XMLSchema getXBRLSchema(TaxonomySet taxonomySet, string namespaceURI, string xsSysId)
		{
			// A null taxonomySet is rejected before the processor lock is taken.
			if (taxonomySet == null) throw new System.NullReferenceException();
			lock(this)
			{
				// A null namespace skips the lookup in the set and always goes to the file
				// sources. A namespace already present in the set returns its schema without any
				// parsing.
				XMLSchema retSchema = namespaceURI == null ? null : taxonomySet.getXMLSchema(namespaceURI);
				if (retSchema == null)
				{
					Source source = XBRLFiles.getSchemaSource(namespaceURI, xsSysId, m_specVersion);
					
					if (source == null)
					{
						source = XBRLFilesNC.getSchemaSource(namespaceURI, xsSysId, m_specVersion);
					}
					
					// If neither file source knows the namespace and system id, nothing is loaded
					// and null is returned.
					if (source != null)
					{
						// A missing system id is taken from the source, so processTaxonomy still
						// gets a location for the schema.
						if (xsSysId == null){
							xsSysId = source.SystemId;
						}
						DOMResource domResource = XBRLUtils.getDOMResource(parser, transformer, source, false, errHandler);
						DOMResource[] xsDomRess = new DOMResource[]{domResource};
						
						XmlDocument xsDoc = domResource.Document;
						
						ProcessInformation info = new ProcessInformation();
						ArrayList schemaRefList = new ArrayList();
						// A document cache is created only when USE_CACHE is on; otherwise null is
						// passed along.
						DocumentCache docCache = Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.USE_CACHE ? new DocumentCache(transformer) : null;
						Support.SetSupport specifiedDocSysIdSet = new Support.HashSetSupport();
						
						// The lock order is this first, then taxonomySet, the same order
						// importTaxonomySet uses. Keep that order when adding code that takes both
						// locks.
						lock(taxonomySet)
						{
							info.addInformation(taxonomySet);
							((TaxonomySetImpl) taxonomySet).setLoading(true);
							try
							{

                        // check syntax
                        XBRLValidator validator = ((TaxonomySetImpl)taxonomySet).Validator;
                        // Only with a validator is the new schema compiled and merged into the
                        // corpus used for validation. Without one, the schema is just processed
                        // into the set.
                        if (validator != null)
                        {
                            // make EntityResolverWrapper
                            EntityResolverWrapper entResolverWrapper = new EntityResolverWrapper(entResolver, docCache, m_specVersion);

                            SchemaCompiler sc = new SchemaCompiler();
                            sc.setCompilerErrorHandler(new DefaultCompilerErrorHandler(this));

                            // make XMLSchemaPool
                            XMLSchemaPool pool = (taxonomySet is TaxonomySetImpl) ? ((TaxonomySetImpl)taxonomySet).SchemaPool : null;

                            XMLSchemaPool xmlSchemaPool;
                            // The pool starts as a copy of the set's existing pool when there is
                            // one; otherwise it starts empty on the wrapper resolver. Either way,
                            // the wrapper is installed as its resolver.
                            if (pool != null)
                                xmlSchemaPool = new XMLSchemaPool(pool);
                            else
                                xmlSchemaPool = new XMLSchemaPool(entResolverWrapper);

                            xmlSchemaPool.setEntityResolver(entResolverWrapper);

                            // The schema is compiled against the pool before finalizeTaxonomySet
                            // runs.
                            SchemaCorpus sCorpus = compile(sc, xmlSchemaPool, xsDomRess, docCache);

                            // finalize
                            finalizeTaxonomySet(taxonomySet);

                            // merge
                            SchemaCorpus sCorp1 = ((TaxonomySetImpl)taxonomySet).SchemaCorpus;
                            SchemaCorpus sCorp2 = sCorpus;

                            SchemaCorpus newSCorp = null;
                            // Merge rule: when both corpora exist, the new one is appended to the
                            // set's corpus through a transcriber. When only one exists, that one
                            // is used; when neither does, the result is null.
                            if (sCorp1 != null && sCorp2 != null)
                            {
                                SchemaTranscriber transcriber = new SchemaTranscriber(sCorp1);
                                transcriber.append(sCorp2);
                                newSCorp = transcriber.toSchemaCorpus();
                            }
                            else if (sCorp1 != null)
                                newSCorp = sCorp1;
                            else if (sCorp2 != null)
                                newSCorp = sCorp2;

                            // The merged corpus is parked on the validator. After processing, it
                            // is copied back to the set's SchemaCorpus.
                            validator.UsrSchemaCorpus = newSCorp;
                        }


								// Builds the schema model into taxonomySet and collects
								// element-reference data in info for the embedding step.
								retSchema = xsProc.processTaxonomy(taxonomySet, xsDoc, xsSysId,
									info, schemaRefList, docCache, specifiedDocSysIdSet);

								// A SystemException from adding the primary schema is turned into
								// a data model creation error tied to the parsed document.
								try
								{
									taxonomySet.addPrimarySchema(retSchema);
								}
								catch (SystemException e)
								{
									dataModelCreationError(e, xsDoc);
								}

								// retSchema is registered as a primary schema only while
								// referenced element declarations are embedded. The next line
								// removes it again.
								xsProc.embedReferencedElementDecls(taxonomySet,
									info.elemRefToElemDeclIdMap, info.elemRefToElemRefElemMap, info.elemDeclMap);

								taxonomySet.removePrimarySchema(retSchema);

								// recover
								if (validator != null)
								{
									((TaxonomySetImpl)taxonomySet).SchemaCorpus = validator.UsrSchemaCorpus;
								}

							}
							finally
							{
								((TaxonomySetImpl) taxonomySet).setLoading(false);
							}
						}
					}
				}
				// Null when the namespace was not in the set and no file source was found.
				return retSchema;
			}
		}

		/// <summary>Gets XMLSchema for XBRL instance</summary>
		public virtual XMLSchema getXBRLInstanceSchema(TaxonomySet taxonomySet)
		{
			// Each wrapper passes a fixed namespace and a default system id. That id is used for
			// the file lookup and as the parsed schema's location.
			return getXBRLSchema(taxonomySet, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI,
				"http://www.xbrl.org/2003/xbrl-instance-2003-12-31.xsd");
		}
		/// <summary>Gets XMLSchema for XBRL linkbase</summary>
		public virtual XMLSchema getXBRLLinkbaseSchema(TaxonomySet taxonomySet)
		{
			return getXBRLSchema(taxonomySet, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI,
				"http://www.xbrl.org/2003/xbrl-linkbase-2003-12-31.xsd");
		}
		/// <summary>Gets XMLSchema for XBRL XLink</summary>
		public virtual XMLSchema getXBRLXLinkSchema(TaxonomySet taxonomySet)
		{
			return getXBRLSchema(taxonomySet, XBRLNamespaceURIs_Fields.XBRL_XLINK_NS_URI,
				"http://www.xbrl.org/2003/xl-2003-12-31.xsd");
		}
		/// <summary>Gets XMLSchema for XLink</summary>
		public virtual XMLSchema getXLinkSchema(TaxonomySet taxonomySet)
		{
			return getXBRLSchema(taxonomySet, XBRLNamespaceURIs_Fields.XLINK_NS_URI,
				"http://www.xbrl.org/2003/xlink-2003-12-31.xsd");
		}
		/// <summary>Gets XMLSchema for XBRL Ref 2004</summary>
		public virtual XMLSchema getXBRLRef2004Schema(TaxonomySet taxonomySet)
		{
			return getXBRLSchema(taxonomySet, XBRLNamespaceURIs_Fields.XBRL_REF_2004_NS_URI,
				"http://www.xbrl.org/2004/ref-2004-08-10.xsd");
		}
		/// <summary>Gets XMLSchema for XBRL Ref</summary>
		public virtual XMLSchema getXBRLRefSchema(TaxonomySet taxonomySet)
		{
			// Uses the 2004 reference schema.
			return getXBRLRef2004Schema(taxonomySet);
		}
		/// <summary>Gets XMLSchema for XBRL Ref 2006</summary>
		public virtual XMLSchema getXBRLRef2006Schema(TaxonomySet taxonomySet)
		{
			return getXBRLSchema(taxonomySet, XBRLNamespaceURIs_Fields.XBRL_REF_2006_NS_URI,
				"http://www.xbrl.org/2006/ref-2006-02-27.xsd");
		}
		/// <summary>Gets XMLSchema for XBRL Dimension Taxonomy 2005</summary>
		public virtual XMLSchema getXBRLDimensionT2005Schema(TaxonomySet taxonomySet)
		{
			return getXBRLSchema(taxonomySet, XBRLNamespaceURIs_Fields.XBRL_DT_2005_NS_URI,
				"http://www.xbrl.org/2005/xbrldt-2005.xsd");
		}
		/// <summary>Gets XMLSchema for XBRL Dimension Instance 2006</summary>
		public virtual XMLSchema getXBRLDimensionI2006Schema(TaxonomySet taxonomySet)
		{
			return getXBRLSchema(taxonomySet, XBRLNamespaceURIs_Fields.XBRL_DI_2006_NS_URI,
				"http://www.xbrl.org/2006/xbrldi-2006.xsd");
		}

		/// <summary>import all schemas and linkbases of iTaxonomySet into taxonomySet</summary>
		public virtual void importTaxonomySet(TaxonomySet taxonomySet, TaxonomySet iTaxonomySet)
		{
			// Adds the contents of iTaxonomySet into taxonomySet under the processor lock and then
			// the target set's lock. Both sets are cast to TaxonomySetImpl.
			lock(this)
			{
				if (taxonomySet == null || iTaxonomySet == null) throw new System.NullReferenceException();

				// Importing a set into itself is passed to fatalError.
				if (taxonomySet == iTaxonomySet)
				{
					fatalError(new XBRLProcessorException(13062, null, null));
				}

				if (m_reportMessage)
				{
					XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4105, null, null));
				}

				try
				{
					lock(taxonomySet)
					{
						XBRLValidator tv = ((TaxonomySetImpl) taxonomySet).Validator;
						XBRLValidator iv = ((TaxonomySetImpl) iTaxonomySet).Validator;


						// sCorpus1 keeps the target's corpus from before the merge so it can be
						// restored if the import fails.
						SchemaCorpus sCorpus1 = tv == null ? null : tv.UsrSchemaCorpus;
						SchemaCorpus sCorpus2 = iv == null ? null : iv.UsrSchemaCorpus;

						// merge
						if (tv != null)
						{
							// Same merge rule as getXBRLSchema. It runs only when the target has a
							// validator; without one, the source set's corpus is not carried over.
							SchemaCorpus newSCorp = null;
							if (sCorpus1 != null && sCorpus2 != null)
							{
								SchemaTranscriber transcriber = new SchemaTranscriber(sCorpus1);
								transcriber.append(sCorpus2);
								newSCorp = transcriber.toSchemaCorpus();
							}
							else if (sCorpus1 != null)
								newSCorp = sCorpus1;
							else if (sCorpus2 != null)
								newSCorp = sCorpus2;

							tv.UsrSchemaCorpus = newSCorp;
						}

						try
						{

							// On success, the merged corpus on the validator becomes the target
							// set's SchemaCorpus.
							m_taxImporter.importTaxonomySet(taxonomySet, iTaxonomySet);

							// recover
							if (tv != null)
								((TaxonomySetImpl) taxonomySet).SchemaCorpus = tv.UsrSchemaCorpus;


						}
						catch (XBRLProcessorException e)
						{

							// recover
							if (sCorpus1 != null)
							{
								// Rollback happens only when the target had a corpus beforehand.
								// If sCorpus1 was null, the merged corpus stays on the validator
								// before the exception is rethrown.
								if (tv != null)
								{
									tv.UsrSchemaCorpus = sCorpus1;
									((TaxonomySetImpl) taxonomySet).SchemaCorpus = tv.UsrSchemaCorpus;
								}
							}
							throw e;
						}
						finally
						{
							// The importer is cleared whether the import succeeds or fails.
							m_taxImporter.clear();
						}
					}

				}
				catch (XBRLDataException e)
				{
					// These exception types from the import become data model creation errors with
					// no document. An XBRLProcessorException is not caught here and propagates to
					// the caller.
					dataModelCreationError(e, null);
				}
				catch (System.ArgumentException e)
				{
					dataModelCreationError(e, null);
				}
				catch (NotSupportedException e)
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
			}
		}

		/// <summary>Saves an XMLSchema data as an XML document</summary>
		public virtual void saveXMLSchema(XMLSchema schema, Result result)
		{
			// The public save always runs in informative mode.
			_saveXMLSchema(schema, result, true);
		}

		/// <summary>
		/// informative controls the progress message and is passed to xsMaker.process. A null
		/// result is resolved from the schema's system id.
		/// </summary>
		private void _saveXMLSchema(XMLSchema schema, Result result, bool informative)
		{
			lock(this)
			{
				if (schema == null) throw new System.NullReferenceException();

				string sysId = schema.SystemId;

				if (m_reportMessage && informative)
				{
					string idStr = XBRLUtils.getIdString(schema);
					Object[] objArray1 = { idStr };

					XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4101, new string[0], objArray1, null, idStr, -1, -1));
				}

				// preprocess
				preProcess_saveXMLSchema(schema);

				// make result
				if (result == null)
				{
					// The output entity is resolved with the target namespace of the including
					// schema and the schema's system id. A null or empty system id goes to
					// fatalError.
					string namespace_ = schema.getTargetNamespaceOfIncludingSchema();
					if (sysId == null || sysId.Length == 0)
					{
						Object[] objArray1 = { schema };

						fatalError(new XBRLProcessorException(12305, null, objArray1));
					}

					// The resolver gets the first chance to supply the output. A plain
					// StreamResult on the system id is the fallback.
					result = entResolver.resolveOutputEntity(namespace_, sysId);
					if (result == null)
					{
						result = new StreamResult(sysId);
					}
				}

				// make xsDoc
				XmlDocument doc = xsMaker.process(schema, informative);
				// The XML declaration is adjusted for the transformer before serialising.
				XMLUtils.fixXmlDeclaration(doc, transformer);

				// transform
				Source source = new DOMSource(doc);
				// The Result's SystemId is unescaped only while the transform runs. It is put back
				// afterwards, so the caller's Result keeps the value it had.
				string baseUri_ = result.SystemId;
				result.SystemId = Utils.toUnescapedURIString(baseUri_);
				XBRLUtils.transform(transformer, source, result, errHandler);
				result.SystemId = baseUri_;
			}
		}

		/// <summary>
		/// Read-only schemas, and schemas whose target namespace is XBRL-ignorable, are left
		/// untouched. For every namespace in RequiredBaseSchemas, an error is reported and then an
		/// import is attempted. After that, the three optional fixes run in order under their
		/// flags.
		/// </summary>
		private void preProcess_saveXMLSchema(XMLSchema schema)
		{
			if (schema.ReadOnly) return;

			lock(schema)
			{

				if (Helper.XBRLStringManager.isXbrlIgnorableNsURI(schema.TargetNamespace)) return;

				string[] requiredBaseSchemas = schema.RequiredBaseSchemas;
				for (int i=0; i<requiredBaseSchemas.Length; i++)
				{
					string namespace_ = requiredBaseSchemas[i];

					reportError_ERROR_XML_SCHEMA_NOT_IMPORTED_save(schema, namespace_);
					addSchemaImport(schema, namespace_);
				}
				if (m_fixXbrlStdSchemaSystemId)
				{
					XBRLUtils.fixXbrlStdSchemaSystemId(schema, errHandler);
				}
				if (m_fixSchemaLocation)
				{
					XBRLUtils.fixSchemaLocation(schema, errHandler);
				}
				if (m_removeUnusedRoleRefs)
				{
					XBRLUtils.removeUnusedRoleRefs(schema, errHandler);
				}
			}
		}
		/// <summary>
		/// Looks for the schema to import in three steps. It first searches the owner set by
		/// namespace. It then searches the schema's own descendants, but only when the schema is
		/// not among the set's AllSchemas. For an XBRL-ignorable namespace, it finally creates a
		/// schema at the default system id. If no schema is found, nothing is added.
		/// </summary>
		private void addSchemaImport(XMLSchema schema, string namespace_)
		{
			TaxonomySet taxSet = schema.OwnerTaxonomySet;
			XMLSchema otherSchema = taxSet.getXMLSchema(namespace_);
			if (otherSchema == null && !taxSet.AllSchemas.contains(schema))
			{
				otherSchema = schema.getDescendantOrSelfSchema(namespace_);
			}

			if (otherSchema == null && Helper.XBRLStringManager.isXbrlIgnorableNsURI(namespace_))
			{
				string sysId = Helper.XBRLStringManager.getDefaultSystemId(namespace_);
				otherSchema = taxSet.createXMLSchema(sysId, namespace_);
			}

			if (otherSchema != null)
			{
				XBRLUtils.addBaseSchemaFixRoleTypes(schema, otherSchema, errHandler, null);
			}
		}
		/// <summary>
		/// Reports the missing import as an error naming the namespace and carrying the schema.
		/// </summary>
		private void reportError_ERROR_XML_SCHEMA_NOT_IMPORTED_save(XMLSchema schema, string namespace_)
		{
			string idStr = XBRLUtils.getIdString(schema);
			string[] strArray1 = { namespace_ };
			Object[] objArray2 = { schema };

			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12310, strArray1, objArray2, null, idStr, -1, -1));
		}

		/// <summary>Saves a linkbase data as an XML document</summary>
		public virtual void saveLinkbase(Linkbase linkbase, Result result)
		{
			// Follows the same path as schema saving, with two differences: the output entity is
			// resolved without a namespace, and preferred labels are checked before writing.
			lock(this)
			{
				if (linkbase == null) throw new System.NullReferenceException();

				if (m_reportMessage)
				{
					string idStr = XBRLUtils.getIdString(linkbase);
					Object[] objArray1 = { idStr };

					XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4102, new string[0], objArray1, null, idStr, -1, -1));
				}

				preProcess_saveLinkbase(linkbase);

				// make result
				if (result == null)
				{
					string sysId = linkbase.SystemId;
					if (sysId == null || sysId.Length == 0)
					{
						Object[] objArray1 = { linkbase };

						fatalError(new XBRLProcessorException(12306, null, objArray1));
					}

					result = entResolver.resolveOutputEntity(null, sysId);
					if (result == null)
					{
						result = new StreamResult(sysId);
					}
				}

				// make lbDoc
				XmlDocument doc = lbMaker.process(linkbase);
				XMLUtils.fixXmlDeclaration(doc, transformer);

				// check PreferredLabel
				Pelvitia.XML.XBRL.Support.SetSupport targetSet = new Pelvitia.XML.XBRL.Support.HashSetSupport();
				targetSet.Add(linkbase);
				if (containsPreferredLabel(linkbase))
				{
					Helper.LinkbaseUtils.checkPreferredLabel(linkbase.OwnerTaxonomySet, targetSet, errHandler);
				}

				// transform
				Source source = new DOMSource(doc);
				string baseUri_ = result.SystemId;
				result.SystemId = Utils.toUnescapedURIString(baseUri_);
				XBRLUtils.transform(transformer, source, result, errHandler);
				result.SystemId = baseUri_;
			}
		}

		/// <summary>
		/// Read-only linkbases are skipped. Otherwise the same optional fixes as for schemas run
		/// under the linkbase's lock.
		/// </summary>
		private void preProcess_saveLinkbase(Linkbase linkbase)
		{
			if (linkbase.ReadOnly) return;

			lock(linkbase)
			{
				if (m_fixXbrlStdSchemaSystemId)
				{
					XBRLUtils.fixXbrlStdSchemaSystemId(linkbase, errHandler);
				}
				if (m_fixSchemaLocation)
				{
					XBRLUtils.fixSchemaLocation(linkbase, errHandler);
				}
				if (m_removeUnusedRoleRefs)
				{
					XBRLUtils.removeUnusedRoleRefs(linkbase, errHandler);
				}
			}
		}

		/// <summary>
		/// Scans only presentation link declarations, casting each arc to PresentationArc. Returns
		/// true at the first arc whose PreferredLabel is non-null, and false when none has one or
		/// there are no declarations.
		/// </summary>
		private bool containsPreferredLabel(Linkbase linkbase)
		{
			XLinkDeclList xLinkDecls = linkbase.XLinkDecls;
			for (int i=0, size=xLinkDecls.size(); i<size; i++)
			{
				XLinkDecl xLinkDecl = xLinkDecls.get(i);
				LinkType linkType = ((XLinkDeclInt)xLinkDecl).LinkType;
				if (linkType == LinkType.LINK_TYPE_PRESENTATION)
				{
					LinkInformationList linkInfoList = xLinkDecl.LinkInformationList;
					for (int j=0, jsize=linkInfoList.size(); j<jsize; j++)
					{
						LinkInformation linkInfo = linkInfoList.get(j);
						if (((PresentationArc)(linkInfo.Arc)).PreferredLabel != null)
							return true;
					}
				}
			}
			return false;
		}

		/// <summary>Saves a taxonomy, an XMLSchema data and all linkbase data from the XMLSchema
		/// as an XML document.</summary>
		public virtual void saveTaxonomy(XMLSchema schema)
		{
			// The schema is written first, to a Result resolved from its own system id.
			// saveLinkbases is called afterwards.
			saveXMLSchema(schema, null);
			saveLinkbases(schema);
		}
	}
}
