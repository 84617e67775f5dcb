/*
 * Resolves, loads and merges the schemas that an XML Schema document pulls in through import and
 * include, and reports any redefine it uses. Imports and includes look up a source in the same
 * order: document cache, built-in schema files, entity resolver, XBRLFilesNC, and last a plain
 * stream opened from the system id. An imported document either reuses a schema already mapped to
 * its target namespace in procInfo or goes to processTaxonomy. An included document goes to
 * appendToTaxonomy, which recurses through embedSchemaImports, embedSchemaIncludes and
 * checkSchemaRedefines before it embeds its own declarations. The procInfo maps and loopChecker
 * carry state across the whole recursion.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Processor;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Helper.Files;

using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy {
  /// <summary>
  /// XML Schemaの処理を行います。
  /// </summary>
  public sealed partial class XMLSchemaProcessor:ProcessorBase {

    /// <summary>
    /// Loads the schema named by an import, given by namespace_ and/or baseSysId, and links it to
    /// schema as a base schema. With no source and no system id it reports a failed import and
    /// links nothing.
    /// </summary>
    private void embedBaseSchema(
        TaxonomySet taxonomySet,
        XMLSchema schema,
        System.Xml.XmlElement siElem,
        string namespace_,
        string baseSysId,
        ProcessInformation procInfo,
        ArrayList loopChecker,
        DocumentCache docCache,
        SetSupport specifiedDocSysIdSet) {
      // Set to true when the cache or the built-in files supply the source, so a cache hit is
      // treated like a built-in file and is not put into the cache a second time below.
      bool isBuilt_in = false;
      Source source = (docCache != null) ? docCache.get(namespace_, baseSysId) : null;
      if (source == null) {
        source = XBRLFiles.getSchemaSource(namespace_, baseSysId, m_specVersion);
      }
      if (source != null) {
        isBuilt_in = true;
      }

      // The entity resolver is asked only after the cache and built-in files find nothing, and the
      // XBRLFilesNC lookup only after that.
      if (source == null) {
        source = entResolver.resolveInputEntity(namespace_, baseSysId);
      }

      if (source == null) {
        source = XBRLFilesNC.getSchemaSource(namespace_, baseSysId, m_specVersion);
      }

      // A direct stream needs a system id, so an import that gives only an unresolvable namespace
      // cannot be read and ends here with an error.
      if (source == null) {
        if (baseSysId != null) {
          source = new StreamSource(baseSysId);
        } else {
          this.reportError_ERROR_FAILED_TO_IMPORT_XML_SCHEMA(schema, siElem);
          return;
        }
      }
      // An import that gives only a namespace takes the system id from the resolved source, so the
      // maps and messages below use the real location.
      if (baseSysId == null) {
        baseSysId = source.SystemId;
      }
      // Progress message that names the file, or the namespace when no system id is known.
      if (m_reportMessage) {
        string fileName_ = baseSysId != null ? XBRLUtils.getIdString(baseSysId) : XBRLUtils.getIdString(namespace_);
        XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4098, new string[0],
                  new object[] {
                                 fileName_
                               }, null, fileName_, -1, -1));
      }
      // SCHSIDE-89:caching
      if (!isBuilt_in && docCache != null && (namespace_ != null || baseSysId != null) &&
        !docCache.contains(namespace_, baseSysId)) {
        // Stores the fetched source under the (namespace, system id) key and reads it back, so
        // parsing uses what the cache returns for that key.
        docCache.put(namespace_, baseSysId, source);
        source = docCache.get(namespace_, baseSysId);
      }
      DOMResource domResource = XBRLUtils.getDOMResource(parser, transformer, source, false, errHandler);
      domResource.SystemId = baseSysId;
      System.Xml.XmlDocument document = domResource.Document;
      XMLSchema foundSchema = null;
      System.Xml.XmlElement rootElem = document.DocumentElement;
      string baseTargetNsName =
        XMLUtils.getAttribute(rootElem, XBRLWords_Fields.W_TARGETNAMESPACE);
      // A namespace already in nsURIToSchemaMap reuses that schema object instead of building a
      // second one. Otherwise the document goes to processTaxonomy with the same loop checker,
      // cache and specified-document set.
      if (baseTargetNsName != null && procInfo.nsURIToSchemaMap.Contains(baseTargetNsName)) {
        // schemaデータはすでにある
        foundSchema = (XMLSchema) procInfo.nsURIToSchemaMap[baseTargetNsName];
        // The map updates below run only when both the existing schema and this import have a
        // system id.
        if (foundSchema != null && foundSchema.SystemId != null && baseSysId != null) {
          //SCHSIDE-178:baseSysIdは見つかったので、
          if (!specifiedDocSysIdSet.Contains(Utils.toEscapedAbsoluteURIString(foundSchema.SystemId)) &&
              specifiedDocSysIdSet.Contains(Utils.toEscapedAbsoluteURIString(baseSysId))) {
            // The import pointed at a specified document, but the schema that is reused came from
            // elsewhere, so its location is marked as specified too and is treated like the
            // document the import named.
            specifiedDocSysIdSet.Add(Utils.toEscapedAbsoluteURIString(foundSchema.SystemId));
          }
          // The newly parsed document and its system id both point to the existing schema, so
          // later lookups by either key return the same object.
          procInfo.docToSchemaMap.put(document, foundSchema);
          if (baseSysId != null && baseSysId.Length > 0) {
            procInfo.sysIdToSchemaMap[Utils.toEscapedAbsoluteURIString(baseSysId)] = foundSchema;
          }
          // Linkbase processors receive the document only for a namespace that is not ignorable
          // and a schema that is writable and not invalid.
          if (!XBRLStringManager.isXbrlIgnorableNsURI(baseTargetNsName)  && 
               !foundSchema.ReadOnly && !((XBRLDocumentInt)foundSchema).Invalid) {
            DOMResource domRes = new DOMResource(document, null, baseSysId);
            for (int i_ = 0, n_ = lbProcList.Count; i_ < n_; i_++) {
              LinkProcessor lbProc = (LinkProcessor) lbProcList[i_];
              lbProc.addDocument(domRes);
            }
          }
        }
      } else {
        // SCHSIDE-125:schemaファイルの読み込みを行う。
        foundSchema =
          processTaxonomy(taxonomySet, document, baseSysId, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
      }
      // Example: an import with namespace "urn:a" that resolves to a schema targeting "urn:b", or
      // a null import namespace with any non-null target, reports an error. The base schema is
      // still linked after the error.
      if (foundSchema != null) {
        if ((namespace_ == null && foundSchema.TargetNamespace != null) ||
            (namespace_ != null && !namespace_.Equals(foundSchema.TargetNamespace))) {
          this.reportError_ERROR_DIFFERENT_NAMESPACE_NAMES_BY_IMPORT(schema, siElem);
        }
        
        // A failure to link the base schema is passed to dataModelCreationError and does not abort
        // the import.
        try {
          XBRLUtils.addBaseSchemaFixRoleTypes(schema, foundSchema, errHandler, siElem);
        } catch (SystemException e) {
          this.dataModelCreationError(e, siElem);
        }
      }
    }

    /// <summary>
    /// Stands in for an import with a new schema that carries only the system id and namespace,
    /// registers it in procInfo and reports a message under its own code.
    /// </summary>
    private void embedEmptyBaseSchema(
        TaxonomySet taxonomySet,
        XMLSchema schema,
        System.Xml.XmlElement siElem,
        string namespace_,
        string baseSysId,
        ProcessInformation procInfo) {
      // Each step has its own try, so a failed setter is reported and the later steps still run.
      XMLSchema foundSchema = taxonomySet.createXMLSchema();
      try {
        XBRLUtils.addBaseSchemaFixRoleTypes(schema, foundSchema, errHandler, siElem);
      } catch (SystemException e) {
        this.dataModelCreationError(e, siElem);
      }
      try {
        foundSchema.SystemId = baseSysId;
      } catch (SystemException e) {
        this.dataModelCreationError(e, siElem);
      }
      try {
        foundSchema.TargetNamespace = namespace_;
      } catch (SystemException e) {
        this.dataModelCreationError(e, siElem);
      }
      procInfo.nsURIToSchemaMap[namespace_] = foundSchema;
      // This key is built with toEscapedURIString, while the other paths in this document use
      // toEscapedAbsoluteURIString.
      if (baseSysId != null && baseSysId.Length > 0) {
        procInfo.sysIdToSchemaMap[Utils.toEscapedURIString(baseSysId)] = foundSchema;
      }
      if (m_reportMessage) {
        string fileName_ = baseSysId != null ? XBRLUtils.getIdString(baseSysId) : XBRLUtils.getIdString(namespace_);
        XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4354, new string[0],
                                                new object[] {
                                                               fileName_
                                                             }, null, fileName_, -1, -1));
      }
    }

    /// <summary>
    /// The error is filed against the importing schema's system id and carries the import element
    /// for its location.
    /// </summary>
    private void reportError_ERROR_FAILED_TO_IMPORT_XML_SCHEMA(XMLSchema schema, System.Xml.XmlElement siElem) {
      string resourceFile_ = schema.SystemId;
      XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12855, new string[0], new object[] {
                                                                                 siElem
                                                                               }, null, resourceFile_, -1, -1));
    }

    /// <summary>
    /// Raised when the target namespace of the imported schema does not match the namespace the
    /// import asked for.
    /// </summary>
    private void reportError_ERROR_DIFFERENT_NAMESPACE_NAMES_BY_IMPORT(XMLSchema schema, System.Xml.XmlElement siElem) {
      string resourceFile_ = schema.SystemId;
      XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12856, new string[0], new object[] {
                                                                                 siElem
                                                                               }, null, resourceFile_, -1, -1));
    }

    /// <summary>
    /// For each include child of the root, resolves schemaLocation against the including document's
    /// directory, fetches a source the same way imports do and appends the parsed document to
    /// schema.
    /// </summary>
    private void embedSchemaIncludes(
        TaxonomySet taxonomySet,
        XMLSchema schema,
        System.Xml.XmlDocument xsDoc,
        string xsSysId,
        ProcessInformation procInfo,
        ArrayList loopChecker,
        DocumentCache docCache,
        SetSupport specifiedDocSysIdSet) {
      // Made absolute first, so the directory derived below is an absolute location.
      xsSysId = Utils.toAbsoluteURLString(xsSysId);
      System.Xml.XmlElement siElem = xsDoc.DocumentElement;
      System.Xml.XmlNodeList
        inclElemList = XMLUtils.getChildElementsByTagNameNS(siElem, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI, XBRLWords_Fields.W_INCLUDE);
      for (int i = 0, n = inclElemList.Count; i < n; i++) {
        System.Xml.XmlElement inclElem = (System.Xml.XmlElement) inclElemList.Item(i);
        // Includes are looked up under the namespace the including schema supplies, not under any
        // namespace of the included file.
        string targetNs = schema.getTargetNamespaceOfIncludingSchema();
        string sLoc = XMLUtils.getAttribute(inclElem, XBRLWords_Fields.W_SCHEMALOCATION);
        // An include without schemaLocation is reported and skipped; the remaining includes are
        // still processed.
        if (sLoc == null) {
          this.reportError_ERROR_FAILED_TO_INCLUDE_XML_SCHEMA(schema, inclElem);
          continue;
        }
        // A document with no system id resolves its includes against the current working
        // directory.
        string dirXsSysId_ = (xsSysId != null) ? xsSysId : System.Environment.CurrentDirectory;
        // With xmlbase on, any xml:base in scope of the include element is applied to the document
        // directory first; otherwise the escaped directory of the document is used.
        string dirStr_ = xmlbase ? 
           Utils.toShortDirectory(XMLUtils.resolveBaseURI(Utils.toShortDirectory(dirXsSysId_), inclElem)) :
           Utils.toShortDirectory(Utils.toEscapedURIString(dirXsSysId_));
        string xsdSysId = Utils.toAbsoluteURLString(dirStr_, sLoc);
        
        bool isBuilt_in = false;

        // SCHSIDE-89:upper
        Source source = (docCache != null) ? docCache.get(targetNs, xsdSysId) : null;
        //SCHSIDE-133:upper
        if (source == null) {
          source = XBRLFiles.getSchemaSource(targetNs, xsdSysId, m_specVersion);
        }
        if (source != null) {
          isBuilt_in = true;
        }
        
        if (source == null) {
          source = entResolver.resolveInputEntity(targetNs, xsdSysId);
        }
        
        if (source == null) {
          source = XBRLFilesNC.getSchemaSource(targetNs, xsdSysId, m_specVersion);
        }

        // Unlike imports, there is no error branch here: the resolved location is opened directly
        // as the last resort.
        if (source == null) {
          source = new StreamSource(xsdSysId);
        }
        if (xsdSysId == null) {
          xsdSysId = source.SystemId;
        }
        if (m_reportMessage) {
          string fileName_ = XBRLUtils.getIdString(xsdSysId);
          XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4098, new string[0],
                    new object[] {
                                   fileName_
                                 }, null, fileName_, -1, -1));
        }
        // SCHSIDE-89:caching 
        if (!isBuilt_in && docCache != null && xsdSysId != null && !docCache.contains(null, xsdSysId)) {
          // Includes are cached under a null namespace, so the location alone is the key.
          docCache.put(null, xsdSysId, source);
          source = docCache.get(null, xsdSysId);
        }
        DOMResource domResource = XBRLUtils.getDOMResource(parser, transformer, source, (xsdSysId == null), errHandler);
        domResource.SystemId = xsdSysId;
        // appendToTaxonomy can call back into this method for the included document's own
        // includes.
        System.Xml.XmlDocument document = domResource.Document;
        // appendin taxonomy
        appendToTaxonomy(taxonomySet, schema,
          document, xsdSysId, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
      }
    }

    /// <summary>
    /// The error is filed against the including schema's system id, with the include element that
    /// lacks schemaLocation.
    /// </summary>
    private void reportError_ERROR_FAILED_TO_INCLUDE_XML_SCHEMA(XMLSchema schema, System.Xml.XmlElement siElem) {
      string resourceFile_ = schema.SystemId;
      XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12857,  new string[0], new object[] {
                                                                                 siElem
                                                                               }, null, resourceFile_, -1, -1));
    }

    /// <summary>
    /// Redefine is not processed: each redefine child of the root is reported as an error at the
    /// document's system id, and nothing is added to the schema.
    /// </summary>
    private void checkSchemaRedefines(
      TaxonomySet taxonomySet,
      XMLSchema schema,
      System.Xml.XmlDocument xsDoc,
      string xsSysId,
      ProcessInformation procInfo,
      ArrayList loopChecker,
      DocumentCache docCache) {
      System.Xml.XmlElement siElem = xsDoc.DocumentElement;
      System.Xml.XmlNodeList
        redefElemList = XMLUtils.getChildElementsByTagNameNS(siElem, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI, XBRLWords_Fields.W_REDEFINE);
      if (redefElemList.Count <= 0) {
        return;
      }
      for (var i = 0; i < redefElemList.Count; i++) {
        System.Xml.XmlElement redefElem = (System.Xml.XmlElement)redefElemList.Item(i);
        XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12859,  new string[0], new object[] {
                                                                                   redefElem
                                                                                 }, null, xsSysId, -1, -1));
      }
    }

    // AppendToTaxonomyを作る。
    private void appendToTaxonomy(
        TaxonomySet taxonomySet,
        XMLSchema schema,
        System.Xml.XmlDocument xsDoc,
        string xsSysId,
        ProcessInformation procInfo,
        ArrayList loopChecker,
        DocumentCache docCache,
        SetSupport specifiedDocSysIdSet) {
      // Merges an included document into the taxonomy. Depending on m_mergeIncluded it joins
      // schema itself or becomes a separate schema linked to it. Nested imports and includes come
      // next, then the declarations, linkbase processors and linkbases.
      System.Xml.XmlElement siElem = xsDoc.DocumentElement;
      // The target namespace comes from the included document's own root, not from the including
      // schema.
      string targetNs = XMLUtils.getAttribute(siElem, XBRLWords_Fields.W_TARGETNAMESPACE);
      // check root element
      if (!checkXMLSchemaRootElement(xsDoc, xsSysId, siElem)) {
        // A document whose root element fails the check records nothing and leaves loopChecker
        // unchanged.
        return;
      }
      // loopChecker holds the system ids pushed below and popped in the finally block, so it lists
      // the documents still being appended. Example: a.xsd includes b.xsd, which includes a.xsd;
      // when b reaches a, a is on the list and is not parsed again.
      if (xsSysId != null && loopChecker.Contains(Utils.toEscapedAbsoluteURIString(xsSysId))) {
        // something alredy appended
        if (!this.m_mergeIncluded) {
          // On a repeat visit, the schema built on the first visit is looked up by escaped
          // absolute id, then by system id across the taxonomy set, and linked as included.
          XMLSchema includedSchema = (XMLSchema)procInfo.sysIdToSchemaMap[Utils.toEscapedAbsoluteURIString(xsSysId)];
          if (includedSchema == null) {
            // SCHSIDE-274:if schema taken from catalog, SystemId have to be absolute
            includedSchema = XBRLUtils.getXMLSchemaBySystemId(taxonomySet, xsSysId);
          }
          try {
            if (includedSchema != null) {
              XBRLUtils.addIncludedSchemaFixRoleTypes(schema, includedSchema, errHandler, xsDoc);
            }
          } catch (SystemException e) {
            this.dataModelCreationError(e, xsDoc);
          }
        }
      } else {
        if (xsSysId != null) {
          loopChecker.Add(Utils.toEscapedAbsoluteURIString(xsSysId));
        }
        XMLSchema updSchema;
        try {
          // The validator is read through TaxonomySetImpl; m_xsv chooses full validation or only a
          // corpus update. Both are skipped for ignorable namespaces.
          XBRLValidator xsv_ = ((TaxonomySetImpl) taxonomySet).Validator;
          if (xsv_ != null && ! XBRLStringManager.isXbrlIgnorableNsURI(targetNs)) {
            if (this.m_xsv) {
              this.validate(xsDoc, xsSysId, xsv_);
            }
            else {
              this.updateSchemaCorpus(xsDoc, xsSysId, xsv_);
            }
          }
          // Merge mode copies into the including schema's document each top-level node that is not
          // a supported XML Schema component, comments and text included; the components
          // themselves are added by the embed calls below.
          if (this.m_mergeIncluded) {
            System.Xml.XmlDocument document = ((XMLSchemaInt) schema).Document;
            if (document != null) {
              System.Xml.XmlElement elem = document.DocumentElement;
              XMLUtils.NodeTypeResolver resolver_ = (xsv_ != null) ? new NodeTypeResolverImpl(xsv_) : null;
              for (System.Xml.XmlNode node = siElem.FirstChild; node != null; node = node.NextSibling) {
                string ns_ = Utils.getNonNullString(node.NamespaceURI);
                string lName_ = node.LocalName;
                if ((! XBRLStringManager.isXmlSchemaNsURI(ns_)) ||
                    (! XBRLStringManager.isSupportedSchemaComponentLocalName(lName_))) {
                  System.Xml.XmlNode clone_ = document.ImportNode(node, true);
                  elem.AppendChild(clone_);
                  XMLUtils.optimizeNamespace(clone_, resolver_);
                }
              }
            } else {
              // An including schema with no document takes the included document as its own.
              document = xsDoc;
            }
            ((XMLSchemaInt) schema).setDocument(document);
            updSchema = schema;
          }
          else {
            // Without merging, each included document gets its own schema object, linked to the
            // including schema and given the included file's location.
            XMLSchema incSchema = taxonomySet.createXMLSchema(false);
            try {
              XBRLUtils.addIncludedSchemaFixRoleTypes(schema, incSchema, errHandler, xsDoc);
            } catch (SystemException e) {
              this.dataModelCreationError(e, xsDoc);
            }
            try {
              incSchema.SystemId = xsSysId;
            } catch (SystemException e) {
              this.dataModelCreationError(e, xsDoc);
            }
            if (targetNs != null) {
              try {
                incSchema.TargetNamespace = targetNs;
              } catch (SystemException e) {
                this.dataModelCreationError(e, xsDoc);
              }
            } else {
              // An included file with no targetNamespace gets a warning that names the unescaped
              // file name.
              string resourceFile_ = Utils.toUnescapedURIString(Utils.getFileName(xsSysId));
              XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(8229, new string[]
                                                                  {
                                                                    resourceFile_
                                                                  }, new object[]
                                                                       {
                                                                         xsDoc
                                                                       }, null, xsSysId, -1, -1));
            }
            ((XMLSchemaInt) incSchema).setDocument(xsDoc);
            updSchema = incSchema;
          }
          // The document maps to the including schema, while its system id maps to updSchema; the
          // two differ only when includes are not merged.
          procInfo.docToSchemaMap.put(xsDoc, schema);
          if (xsSysId != null && xsSysId.Length > 0) {
            procInfo.sysIdToSchemaMap[Utils.toEscapedAbsoluteURIString(xsSysId)] = updSchema;
          }
          // Example: when updSchema.SystemId equals xsSysId, as after the setter above, null is
          // passed; in merge mode the including schema's own id differs and xsSysId is passed.
          string suSysId_ = (xsSysId != null && xsSysId.Equals(updSchema.SystemId)) ? null : xsSysId;
          // Nested imports, includes and the redefine check run before this document's
          // declarations are embedded, so the documents they reach are already recorded in
          // procInfo.
          this.embedRoleTypesAndArcroleTypes(updSchema, xsDoc, suSysId_, false);
          this.embedSchemaImports(taxonomySet, updSchema, xsDoc, xsSysId, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
          this.embedSchemaIncludes(taxonomySet, updSchema, xsDoc, xsSysId, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
          this.checkSchemaRedefines(taxonomySet, updSchema, xsDoc, xsSysId, procInfo, loopChecker, docCache);
          // Processing Schema
          if (m_reportMessage) {
            string fileName_ = xsSysId != null ? XBRLUtils.getIdString(xsSysId) : XBRLUtils.getIdString(targetNs);
            XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4353, new string[0],
                      new object[] {
                                     fileName_
                                   }, null, fileName_, -1, -1));
          }
          System.Xml.XmlNamedNodeMap ns = siElem.Attributes;
          this.embedNamespaceDeclarations(updSchema, ns);
          SetSupport dupPrefixSet_ = null;
          // The prefixes just found are merged into the set held for updSchema and read back, so
          // the attributes and declarations see prefixes gathered from earlier documents too; for
          // ignorable namespaces the set stays null.
          if (! XBRLStringManager.isXbrlIgnorableNsURI(updSchema.TargetNamespace)) {
            dupPrefixSet_ = this.embedAllNamespaceDecls(updSchema, siElem);
            procInfo.xbrlDocToDupPrefixSetMap.addAll(updSchema, dupPrefixSet_);
            dupPrefixSet_ = procInfo.xbrlDocToDupPrefixSetMap.get(updSchema);
          }
          // Root-level schema attributes are copied only to a separate included schema; a merged
          // include leaves the including schema's attributes as they are.
          if (! this.m_mergeIncluded) {
            this.embedSchemaLocation(updSchema, siElem);
            this.embedId(updSchema, siElem);
            this.embedLang(updSchema, siElem);
            this.embedBaseURI(updSchema, siElem);
            this.embedAttributeFormDefault(updSchema, siElem);
            this.embedElementFormDefault(updSchema, siElem);
            this.embedBlockDefault(updSchema, siElem);
            this.embedFinalDefault(updSchema, siElem);
            this.embedVersionDefault(updSchema, siElem);
            UserAttrList al_ = updSchema.UserAttrs;
            XBRLUtils.embedAttributesToDM(updSchema, al_, siElem, dupPrefixSet_, xsv_, errHandler, this.m_qNameResolver);
          }
          this.embedElementDecls(updSchema, xsDoc, procInfo.elemRefToElemDeclIdMap,
                                 procInfo.elemRefToElemRefElemMap, procInfo.xbrlDocToDupPrefixSetMap, false);
          this.embedAttrDecls(updSchema, xsDoc, procInfo.xbrlDocToDupPrefixSetMap);
          this.embedSimpleTypes(updSchema, xsDoc, procInfo.xbrlDocToDupPrefixSetMap);
          this.embedContentTypes(updSchema, xsDoc, procInfo.elemRefToElemDeclIdMap,
                                 procInfo.elemRefToElemRefElemMap, procInfo.xbrlDocToDupPrefixSetMap);
          // Group and attribute group declarations are embedded into the including schema rather
          // than updSchema.
          this.embedGroupDecls(schema, xsDoc, procInfo.elemRefToElemDeclIdMap,
                               procInfo.elemRefToElemRefElemMap, procInfo.xbrlDocToDupPrefixSetMap);
          this.embedAttrGroupDecls(schema, xsDoc, procInfo.elemRefToElemDeclIdMap,
                                   procInfo.elemRefToElemRefElemMap, procInfo.xbrlDocToDupPrefixSetMap);
          // linkbaseref
          this.embedRoleRefsAndArcroleRefs(updSchema, xsDoc, xsSysId, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
        }
        finally {
          // Popped in finally, so loopChecker stays balanced even when an exception escapes.
          if (xsSysId != null) {
            Support.Support.StackPop(loopChecker);
          }
        }
        // SCHSIDE-241:xsv
        if (! XBRLStringManager.isXbrlIgnorableNsURI(targetNs)  &&
             !updSchema.ReadOnly && !((XBRLDocumentInt)updSchema).Invalid) {
          // Runs after the pop: linkbase processors receive the document under the same conditions
          // as on the import path, and then its linkbases are loaded.
          DOMResource domRes = new DOMResource(xsDoc, null, xsSysId);
          for (int i_ = 0, n_ = lbProcList.Count; i_ < n_; i_++) {
            LinkProcessor lbProc = (LinkProcessor) lbProcList[i_];
            lbProc.addDocument(domRes);
          }
        }
        // SCHSIDE-120:ORDER
        this.loadLinkbase(updSchema, xsDoc, xsSysId, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
      }
    }
  }
}
