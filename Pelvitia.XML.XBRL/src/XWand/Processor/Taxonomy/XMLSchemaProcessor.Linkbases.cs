/*
 * Loads linkbase documents and builds linkbase objects in the taxonomy data model from them.
 * loadLinkbase_sub picks a source from the document cache, the entity resolver or a plain stream.
 * It parses that source into a DOM, passes it to processLinkbase, and then records the result in
 * the ProcessInformation maps. processLinkbase follows an href fragment into a linkbase embedded
 * in an XML Schema, validates, checks link types, copies root attributes and namespace
 * declarations, and hands the document to the registered LinkProcessors. embedLinkbaseRef copies
 * linkbaseRef attributes, and embedSchemaImports sends each xs:import to cached, empty or full
 * base-schema embedding; most failures go to errHandler or dataModelCreationError instead of
 * stopping processing.
 */
namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Xml;
	using Pelvitia.XML.XBRL.Jaxp.Transform;
	using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
	using Pelvitia.XML.XBRL.Support;
	using Pelvitia.XML.XBRL.XWand.Common;
	using Pelvitia.XML.XBRL.XWand.Helper;
	using Pelvitia.XML.XBRL.XWand.Processor.Common;
	using Pelvitia.XML.XBRL.XWand.Taxonomy;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
	using Pelvitia.XML.XBRL.XWand.Util;

	/// <summary>
	/// XML Schema Processor.
	/// This class processes and loads XBRL XML Schema specified in “schemaRef” element 
	/// or XML Schema loaded with following “linkbaseRef” element.
	/// </summary>
	public sealed partial class XMLSchemaProcessor:ProcessorBase
	{
		/// <summary>
		/// Reports a malformed linkbaseRef through the error handler, passing the element as the
		/// only object argument; line and column are given as -1.
		/// </summary>
		private void reportError_ERROR_INVALID_LINKBASE_REF_FORMAT(string sysId, XmlElement lrElem)
		{
			string[] args = new string[] {};
			object[] objs = new object[]{lrElem};
			XBRLErrorHandlerUtil.error(errHandler
					, new XBRLProcessorException(12849, args, objs, null, sysId, -1, -1));
		}

		private Linkbase loadLinkbase_sub(TaxonomySet taxonomySet, XBRLDocument xbrlDoc
					, string lbSysId, XmlElement lrElem, string role, string href, ProcessInformation procInfo
					, ArrayList loopChecker, DocumentCache docCache, SetSupport specifiedDocSysIdSet)
		{
			Linkbase result = null;
			bool isCacheHit = false;
			// Lookup order is the cache (only when caching is enabled and a cache is supplied),
			// then the entity resolver, and finally a StreamSource opened directly on the system
			// id.
			Source lbSrc = 
				(XBRLWords_Fields.USE_LINKBASE_CACHE && docCache!=null)?docCache.get(null, lbSysId):null;
			if(lbSrc!=null)
			{
				isCacheHit = true;
			}
			if(lbSrc==null)
			{
				lbSrc = entResolver.resolveInputEntity(null, lbSysId);
			}
			if(lbSrc==null)
			{
				lbSrc = new StreamSource(lbSysId);
			}

			// Emits a progress message naming the linkbase before it is parsed, only when message
			// reporting is on.
			if(m_reportMessage)
			{
				string sysId = XBRLUtils.getIdString(lbSysId);
				string[] args = new string[]{};
				object[] objs = new object[]{sysId};
				XBRLErrorHandlerUtil.message(errHandler
						, new XBRLProcessorException(4099, args, objs, null, sysId, -1, -1));
			}

			// Stores the source only on a cache miss and only if no entry exists for this id yet;
			// afterwards parsing uses the source the cache hands back.
			if(XBRLWords_Fields.USE_LINKBASE_CACHE && !isCacheHit && docCache!=null && lbSysId!=null&&!docCache.contains(null, lbSysId))
			{
				try
				{
					docCache.put(null, lbSysId, lbSrc);
				}
				catch(IOException)
				{
					reportError_ERROR_FAILED_TO_LOAD_LINKBASE(lbSysId);
					// Returns null, so callers must handle a missing linkbase when the cache
					// cannot store the document.
					return result;
				}
				lbSrc = docCache.get(null, lbSysId);
			}

			DOMResource dr;
			try
			{
				// The last-but-one argument tells the parser whether the system id is null.
				dr = XBRLUtils.getDOMResource(parser, transformer, lbSrc, lbSysId==null, errHandler);
				dr.SystemId = lbSysId;
			}
			catch(IOException)
			{
				reportError_ERROR_FAILED_TO_LOAD_LINKBASE(lbSysId);
				return result;
			}

			XmlDocument lbDoc = dr.Document;
			result = processLinkbase(taxonomySet, xbrlDoc, lbDoc, lbSysId, lrElem, role, href, procInfo
										, loopChecker, docCache, specifiedDocSysIdSet);

			// Both maps are filled only after processLinkbase returns, so lookups by this system
			// id or document during that call do not find this linkbase; the key is the escaped
			// absolute URI form used by the other sysId maps.
			procInfo.sysIdToLbMap[Utils.toEscapedAbsoluteURIString(lbSysId)] = result;
			procInfo.docToLinkbaseMap.put(lbDoc, result);

			// Runs after the maps are filled, so the linkbase is already registered when its
			// roleRef and arcroleRef elements are embedded.
			embedRoleRefsAndArcroleRefs(result, lbDoc, lbSysId, procInfo, loopChecker, docCache, 
				specifiedDocSysIdSet);

			return result;
		}

		private void reportError_ERROR_FAILED_TO_LOAD_LINKBASE(string lbSysId)
		{
			string[] args = new string[]{};
			object[] objs = new object[]{lbSysId};
			XBRLErrorHandlerUtil.error(errHandler
				, new XBRLProcessorException(12852, args, objs, null, lbSysId, -1, -1));
		}

		/// <summary>
		/// True as soon as any LinkProcessor accepts the role and href; with an empty processor
		/// list it returns false.
		/// </summary>
		private bool canProcess(string role, string href)
		{
			int i=0; int lim=lbProcList.Count;
			for(; i<lim; i++)
			{
				LinkProcessor lp = (LinkProcessor)lbProcList[i];
				if(lp.canProcess(role, href, XBRLWords_Fields.W_EMPTY))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Processes a loaded linkbase document, including a linkbase embedded in an XML Schema.
		/// </summary>
		public Linkbase processLinkbase(TaxonomySet taxonomySet, XBRLDocument xbrlDoc, XmlDocument lbDoc
					, string lbSysId, XmlElement lrElem, string role, string href, ProcessInformation procInfo
					, ArrayList loopChecker, DocumentCache docCache, SetSupport specifiedDocSysIdSet)
		{
			Linkbase linkbase = taxonomySet.createLinkbase(false);
			try{linkbase.SystemId = lbSysId;}
			catch(SystemException e){dataModelCreationError(e, lbDoc);}
			((LinkbaseInt)linkbase).setDocument(lbDoc);

			XmlElement lbDocElem = lbDoc.DocumentElement;
			bool isLinkbaseInSchema = false;
			// href must not be null here. For "schema.xsd#lb1" the '#' is at index 10, so the
			// substring starts at 11 with length 14-11=3 and id is "lb1"; without '#' id stays
			// null.
			int sharpIndex = href.IndexOf('#');
			string id = (sharpIndex>=0)?href.Substring(sharpIndex+1, href.Length-(sharpIndex+1)):null;

			if(id!=null)
			{
				XmlElement idElem = getElement(lbDoc, id);
				// If the fragment names no element, processing falls through with the document
				// root as the linkbase element.
				if(idElem!=null)
				{
					if(XBRLUtils.isXMLSchemaRootElement(lbDocElem))
					{
						XMLSchemaInt schema = null;
						string targetNamespace = XMLUtils.getAttribute(lbDocElem, XBRLWords_Fields.W_TARGETNAMESPACE);
						// A schema already loaded for this target namespace is reused rather than
						// processed a second time.
						if(targetNamespace!=null && procInfo.nsURIToSchemaMap.Contains(targetNamespace))
						{
							schema = (XMLSchemaInt)procInfo.nsURIToSchemaMap[targetNamespace];
							if(schema!=null && schema.SystemId!=null && lbSysId!=null)
							{
								// If the linkbase document was explicitly specified, the schema
								// that contains it is marked as specified too.
								if(!specifiedDocSysIdSet.Contains(Utils.toEscapedAbsoluteURIString(schema.SystemId))
									&& specifiedDocSysIdSet.Contains(Utils.toEscapedAbsoluteURIString(lbSysId)))
								{
									specifiedDocSysIdSet.Add(Utils.toEscapedAbsoluteURIString(schema.SystemId));
								}
								procInfo.docToSchemaMap.put(lbDoc, schema);
								if(lbSysId!=null && lbSysId.Length>0)
								{
									procInfo.sysIdToSchemaMap[Utils.toEscapedAbsoluteURIString(lbSysId)] = schema;
								}
								// In this branch every LinkProcessor receives the document,
								// without the canProcess filter used later, as long as the
								// namespace is not ignorable and the schema is writable and valid.
								if(!XBRLStringManager.isXbrlIgnorableNsURI(targetNamespace) && !schema.ReadOnly && !schema.Invalid)
								{
									DOMResource dr = new DOMResource(lbDoc, null, lbSysId);
									int i=0; int lim=lbProcList.Count;
									for(; i<lim; i++)
									{
										LinkProcessor lp = (LinkProcessor)lbProcList[i];
										lp.addDocument(dr);
									}
								}
							}
						}
						else
						{
							schema = (XMLSchemaInt)processTaxonomy(taxonomySet, lbDoc, lbSysId, procInfo
											, loopChecker, docCache, specifiedDocSysIdSet);
						}
						if(schema!=null)
						{
							// The linkbase created above is replaced by one backed by the schema,
							// and isLinkbaseInSchema skips validation and the attribute embedding
							// below.
							linkbase = new LinkbaseInXMLSchemaImpl(schema);
							isLinkbaseInSchema = true;
						}
					}
					// From here on the fragment element, not the schema root, is treated as the
					// linkbase root.
					lbDocElem = idElem;
				}
			}

			// A root that fails the check yields a linkbase marked Invalid instead of null.
			if(!checkLinkbaseRootElement(lbDoc, lbSysId, lbDocElem))
			{
				((LinkbaseInt)linkbase).Invalid = true;
				return linkbase;
			}

			XBRLValidator validator = ((TaxonomySetImpl)taxonomySet).Validator;
			if(validator!=null && !isLinkbaseInSchema)
			{
				// m_xsv chooses full validation; otherwise the document is only added to the
				// validator's schema corpus.
				if(m_xsv)
				{
					validate(lbDoc, lbSysId, validator);
				}
				else
				{
					updateSchemaCorpus(lbDoc, lbSysId, validator);
				}
			}

			LinkType lt = LinkbaseUtils.getLinkType(role);
			// Only a role that names a specific link type is checked; each child of a known but
			// different type reports its own error, so one linkbase can produce several.
			if(lt!=LinkType.LINK_TYPE_UNSPECIFIED)
			{
				for(XmlNode child = lbDocElem.FirstChild; child!=null; child = child.NextSibling)
				{
					LinkType childLt = LinkbaseUtils.getLinkType(child);
					if(childLt!=LinkType.LINK_TYPE_UNKNOWN && childLt!=lt)
					{
						reportError_ERROR_LINK_TYPE_MISMATCH(xbrlDoc, lrElem, role);
					}
				}
			}

			if(!isLinkbaseInSchema)
			{
				XmlNamedNodeMap attrs = lbDocElem.Attributes;
				// The duplicate-prefix set is stored in procInfo before embedLinkbase runs,
				// because embedLinkbase reads it back from that same map.
				embedNamespaceDeclarations(linkbase, attrs);
				SetSupport dupPrefSet = embedAllNamespaceDecls(linkbase, lbDocElem);
				procInfo.xbrlDocToDupPrefixSetMap.addAll(linkbase, dupPrefSet);
				embedLinkbase(linkbase, lbDocElem, procInfo.xbrlDocToDupPrefixSetMap);
				if(!linkbase.ReadOnly)
				{
					DOMResource dr = new DOMResource(lbDoc, null, lbSysId);
					int i=0; int lim=lbProcList.Count;
					for(; i<lim; i++)
					{
						LinkProcessor lp = (LinkProcessor)lbProcList[i];
						// Only processors that accept this role and href receive the document.
						if(lp.canProcess(role, href, XBRLWords_Fields.W_EMPTY))
						{
							lp.addDocument(dr);
						}
					}
				}
			}
			return linkbase;
		}

		private void reportError_ERROR_DOCUMENT_IS_NOT_LINKBASE(XmlDocument lbDoc, string lbSysId)
		{
			string[] args = new string[]{};
			object[] objs = new object[]{lbDoc};
			XBRLErrorHandlerUtil.error(errHandler
				, new XBRLProcessorException(12598, args, objs, null, lbSysId, -1, -1));
		}

		private void reportError_ERROR_LINK_TYPE_MISMATCH(XBRLDocument xbrlDoc, XmlElement lrElem, string role)
		{
			string sysId = XBRLUtils.getIdString(xbrlDoc);
			string[] args = new string[]{role};
			object[] objs = new object[]{lrElem};
			XBRLErrorHandlerUtil.error(errHandler
					, new XBRLProcessorException(12853, args, objs, null, sysId, -1, -1));
		}

		public void embedLinkbaseRef(XBRLDocument xbrlDoc
									, Linkbase linkbase, XmlElement lrElem)
		{
			string language = XMLUtils.getAttributeNS(lrElem, XBRLNamespaceURIs_Fields.XML_NS_URI, XBRLWords_Fields.W_LANG);
			string title = XMLUtils.getAttributeNS(lrElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_TITLE);
			string show = XMLUtils.getAttributeNS(lrElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_SHOW);
			string actuate = XMLUtils.getAttributeNS(lrElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_ACTUATE);
			string role = XMLUtils.getAttributeNS(lrElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_ROLE);
			string arcrole = XMLUtils.getAttributeNS(lrElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_ARCROLE);
			string href = XMLUtils.getAttributeNS(lrElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_HREF);
			// A missing href gives -1 here, so id stays null and no fragment identifier is set.
			int sharpIndex = (href!=null)?href.IndexOf('#'):-1;
			string id = (sharpIndex>=0)?href.Substring(sharpIndex+1, href.Length-(sharpIndex+1)):null;

			LinkType lt = LinkbaseUtils.getLinkType(role);
			// The linkbase is registered under its link type first, because the property object is
			// looked up by that same type and linkbase.
			xbrlDoc.addLinkbase(lt, linkbase);

			SimpleLinkProps lrp = xbrlDoc.getLinkbaseRefProps(lt, linkbase);

			if(language!=null)
			{
				// Each setter has its own try so one rejected value does not stop the others;
				// language, role and arcrole are interned because the same strings recur across
				// many references.
				try{lrp.Language = string.Intern(language);}
				catch(SystemException e){dataModelCreationError(e, lrElem);}
			}
			if(title!=null)
			{
				try{lrp.Title = title;}
				catch(SystemException e){dataModelCreationError(e, lrElem);}
			}
			if(show!=null)
			{
				try{lrp.Show = show;}
				catch(SystemException e){dataModelCreationError(e, lrElem);}
			}
			if(actuate!=null)
			{
				try{lrp.Actuate = actuate;}
				catch(SystemException e){dataModelCreationError(e, lrElem);}
			}
			if(role!=null)
			{
				try{lrp.Role = string.Intern(role);}
				catch(SystemException e){dataModelCreationError(e, lrElem);}
			}
			if(arcrole!=null)
			{
				try{lrp.Arcrole = string.Intern(arcrole);}
				catch(SystemException e){dataModelCreationError(e, lrElem);}
			}
			try
			{
				// An href ending in '#' yields an empty id, which is not stored.
				if(id!=null && id.Length>0)lrp.FragmentIdentifier = id;
			}
			catch(SystemException e){dataModelCreationError(e, lrElem);}
		}

		/// <summary>
		/// linkbaseを操作する
		/// </summary>
		private void embedLinkbase(Linkbase linkbase, XmlElement lbDocElem
										, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
		{
			/*schemaLocation*/
			string schemaLocation = XMLUtils.getAttributeNS(lbDocElem, XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI, XBRLWords_Fields.W_SCHEMALOCATION);
			string id = XMLUtils.getAttribute(lbDocElem, XBRLWords_Fields.W_ID);
			string language = XMLUtils.getAttributeNS(lbDocElem, XBRLNamespaceURIs_Fields.XML_NS_URI, XBRLWords_Fields.W_LANG);
			string baseURI = XMLUtils.getAttributeNS(lbDocElem, XBRLNamespaceURIs_Fields.XML_NS_URI, XBRLWords_Fields.W_BASE);

			if(schemaLocation != null)
			{
				try
				{
					XBRLValidator validator = ((TaxonomySetImpl)linkbase.OwnerTaxonomySet).Validator;
					// If validation or the setter throws a SystemException, SchemaLocation is left
					// unset and the error goes to dataModelCreationError.
					ValidationUtils.validateSchemaLocation(
						linkbase.SystemId, lbDocElem, schemaLocation
						, validator
						, errHandler);
					linkbase.SchemaLocation = schemaLocation;
				}
				catch(SystemException e){dataModelCreationError(e, lbDocElem);}
			}

			if(id!=null)
			{
				try{linkbase.Id = id;}
				catch(SystemException e){dataModelCreationError(e, lbDocElem);}
			}
			if(language!=null)
			{
				try{linkbase.Language = string.Intern(language);}
				catch(SystemException e){dataModelCreationError(e, lbDocElem);}
			}
			if(baseURI!=null)
			{
				try{linkbase.BaseURI = string.Intern(baseURI);}
				catch(SystemException e){dataModelCreationError(e, lbDocElem);}
			}

			SetSupport dupPrefSet = xbrlDocToDupPrefixSetMap.get(linkbase);
			XBRLValidator validator2 = ((TaxonomySetImpl)linkbase.OwnerTaxonomySet).Validator;
			// Embeds documentation from the root element, using the duplicate-prefix set
			// registered for this linkbase to resolve prefixes.
			XBRLUtils.embedDocumentationsToDM(linkbase, linkbase, lbDocElem, dupPrefSet, validator2, errHandler, m_qNameResolver);
		}

		private void embedSchemaImports(TaxonomySet taxonomySet, XMLSchema schema, XmlDocument xsDoc, string xsSysId
										, ProcessInformation procInfo, ArrayList loopChecker, DocumentCache docCache, SetSupport specifiedDocSysIdSet)
		{
			xsSysId = Utils.toAbsoluteURLString(xsSysId);
			XmlElement root = xsDoc.DocumentElement;
			XmlNodeList incList = XMLUtils.getChildElementsByTagNameNS(
										root, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI, XBRLWords_Fields.W_IMPORT);

			// Walks only direct xs:import children of the schema root; nested elements are not
			// visited.
			for(int i=0; i<incList.Count; i++)
			{
				XmlElement incElem = (XmlElement)incList.Item(i);
				string namespaceURI = XMLUtils.getAttribute(incElem, XBRLWords_Fields.W_NAMESPACE);
				string schemaLocation = XMLUtils.getAttribute(incElem, XBRLWords_Fields.W_SCHEMALOCATION);

				// An import with neither namespace nor schemaLocation cannot be resolved, so it is
				// reported and skipped.
				if(namespaceURI == null && schemaLocation == null)
				{
					reportError_ERROR_FAILED_TO_IMPORT_XML_SCHEMA(schema, incElem);
					continue;
				}

				// Without a schema system id, relative locations resolve against the process's
				// current directory.
				string baseSysId = (xsSysId != null)? xsSysId: Environment.CurrentDirectory;

				// When xmlbase is set, any xml:base on the import element adjusts the base
				// directory; otherwise only the escaped schema location's directory is used.
				string baseDir = xmlbase? Utils.toShortDirectory(XMLUtils.resolveBaseURI(
						Utils.toShortDirectory(baseSysId), incElem))
						: Utils.toShortDirectory(Utils.toEscapedURIString(baseSysId));

				// incSysId is null when schemaLocation is missing or empty, so a namespace-only
				// import carries no location.
				string incSysId = ((baseDir!=null && schemaLocation!=null && schemaLocation.Length>0))
													? Utils.toAbsoluteURLString(baseDir, schemaLocation)
													: null;

				// Branch order matters: a namespace already loaded wins over the skip set, and an
				// import without a namespace always goes to the full load.
				if(namespaceURI != null && procInfo.nsURIToSchemaMap.Contains(namespaceURI))
				{
					embedCachedBaseSchema(taxonomySet, schema, incElem, namespaceURI
												, incSysId, procInfo);
					continue;
				}

				if(namespaceURI != null && skipSchemaURISet.Contains(namespaceURI))
				{
					embedEmptyBaseSchema(taxonomySet, schema, incElem, namespaceURI
							, incSysId, procInfo);
				}
				else
				{
					embedBaseSchema(taxonomySet, schema, incElem, namespaceURI
						, incSysId, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
				}
			}
		}

		private void embedCachedBaseSchema(TaxonomySet taxonomySet, XMLSchema schema, XmlElement siElem
										, string namespace_Renamed, string baseSysId, ProcessInformation procInfo)
		{
			XMLSchema incSchema = (XMLSchema)procInfo.nsURIToSchemaMap[namespace_Renamed];

			// Warns when the namespace is already bound to a schema loaded from another location,
			// and maps this location to that schema so later lookups by it find the loaded one.
			if(XMLSchemaUtils.isSameNamespaceButDifferentSystemId(incSchema, namespace_Renamed, baseSysId))
			{
				string[] args = new string[]{namespace_Renamed};
				object[] objs = new object[]{siElem};
				string sysId = schema.SystemId;
					XBRLErrorHandlerUtil.warning(errHandler
						, new XBRLProcessorException(8210, args, objs, null, sysId, -1, -1));

				procInfo.sysIdToSchemaMap[Utils.toEscapedAbsoluteURIString(baseSysId)] = incSchema;
			}

			try{
				// The cached schema is attached as a base schema even when the warning above was
				// raised.
				XBRLUtils.addBaseSchemaFixRoleTypes(
					schema, incSchema, errHandler, siElem);
			}catch(SystemException e){dataModelCreationError(e, siElem);}
		}
	}
}
