using System;
using System.Xml;
using System.Collections;

using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.XWand.User;
using Pelvitia.XML.XBRL.XWand.User.Impl;
using Pelvitia.XML.XBRL.XWand.User.Internal;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
	/// <summary> A method implementation class to import the content of a TaxonomySet into another TaxonomySet.
	/// </summary>
	
	public sealed class TaxonomySetImporter	{

        /// <summary> The object pool to put and get value.</summary>
        private IDictionary objectPool = new Hashtable();
        /// <summary> Mapping from input namespace uris to system ids. </summary>
        private IDictionary m_iNsUriToNsUriMap = new Hashtable();
        /// <summary> Set of linkbases skipped. </summary>
        private SetSupport m_skipLinkbaseSet = new HashSetSupport();
        /// <summary> Set of linkbases processed. </summary>
        private SetSupport m_procLinkbaseSet = new HashSetSupport();
        /// <summary> Set of maps from anchors to relation links. </summary>
        private IDictionary[] m_anchorToRelLinkMaps = new IDictionary[] {
            new Hashtable(), new Hashtable(), new Hashtable(), new Hashtable()
        };
        /// <summary> Map from input element declarations to XML schemas. </summary>
        private IDictionary m_elemDeclMap = new Hashtable();
        /// <summary> The error handler to be used. </summary>
        private XBRLErrorHandler m_errHandler;
        /// <summary> The role resolver. </summary>
        private RoleResolver m_roleResolver;
        /// <summary> The XBRL specification version. </summary>
        private string m_specVersion;
        /// <summary> The document. </summary>
        private XmlDocument m_doc;

		/// <summary>Empty resource list. </summary>
        private static readonly ResourceList EMPTY_RESOURCE_LIST = new EmptyResourceListImpl();
		
		/// <summary> Constructs a <code> TaxonomySetImporter </code> instance. </summary>
		public TaxonomySetImporter() : this(null)
		{
		}

		/// <summary> Constructs a <code> TaxonomySetImporter </code> instance.
		/// 
		/// </summary>
		/// <param name="">errHandler the error handler to use.
		/// </param>
        public TaxonomySetImporter(XBRLErrorHandler errHandler)
        {
            InitBlock();
            ErrorHandler = errHandler;
        }

        /// <summary> Initializes the role resolver, the specification version and the document. </summary>
        private void InitBlock()
        {
            m_roleResolver = new RoleResolver();
            m_specVersion = XBRLPropertiesImpl.SPEC_VERSION_LATEST;
            m_doc = XMLUtils.newDocument();
        }

        /// <summary>
        /// Sets the error handler to be used.  Sets null to restore the default error handler.
        /// </summary>
        public XBRLErrorHandler ErrorHandler
        {
            set
            {
                // A null handler is replaced with one that writes to standard error, so the
                // handler is never null during an import.
                if (value == null)
                {
                    value = new DefaultErrorHandler();
                }
                m_errHandler = value;
            }
        }

        /// <summary>
        /// Gets or sets the XBRL specification version.  Sets null to reset to the latest version.
        /// </summary>
        public string SpecVersion
        {
            get { return m_specVersion; }
            set
            {
                // A null value resets the version to the latest one, so the version is never null.
                if (value == null)
                {
                    value = XBRLPropertiesImpl.SPEC_VERSION_LATEST;
                }
                m_specVersion = value;
            }
        }
		
		/// <summary> Clears internal data. </summary>
		public void  clear()
		{
			objectPool.Clear();
			m_iNsUriToNsUriMap.Clear();
			m_skipLinkbaseSet.Clear();
			m_procLinkbaseSet.Clear();
			for (int i = 0; i < m_anchorToRelLinkMaps.Length; i++)
			{
				m_anchorToRelLinkMaps[i].Clear();
			}
			m_elemDeclMap.Clear();
			m_roleResolver.clear();
		}

		/// <summary> Sets the specified value.  This method records conversion from an input object to a corresponding result object.
		/// 
		/// </summary>
		/// <param name="">iKey The input XBRL object.
		/// </param>
		/// <param name="">value The result XBRL object.
		/// </param>
		public void  putValue(System.Object iKey, System.Object value)
		{
			// Note: This method never accept being called with a null parameter,
			// even though other methods accept being called with a null parameter.
			objectPool[iKey] = value;
		}
		
		/// <summary> Returns the result object associated with the specified input object.
		/// 
		/// </summary>
		/// <param name="">inputObject The input XBRL object.
		/// </param>
		/// <returns> The result XBRL object.
		/// </returns>
		public System.Object getValue(System.Object iKey)
		{
			// A key that is not present gives null. A null key throws, because Hashtable does not
			// accept null keys.
			return objectPool[iKey];
		}
	
		/// <summary> Returns whether the specified input object has been converted.
		/// 
		/// </summary>
		/// <param name="">inputObject The object for key search.
		/// </param>
		/// <returns> boolean True if and only if the specified input object has been converted.
		/// 
		/// </returns>
		public bool containsKey(System.Object iKey)
		{
			// A null key is answered false here instead of reaching Hashtable.Contains, which
			// throws for a null key.
			return (iKey != null && objectPool.Contains(iKey));
		}

		/// <summary> Returns whether the specified result object has been converted.
		/// 
		/// </summary>
		/// <param name="">value The object for value search.
		/// </param>
		/// <returns> boolean True if and only if the specified result object has been converted.
		/// 
		/// </returns>
		public bool containsValue(System.Object value)
		{
			return Support.Support.ContainsValue(objectPool, value);
		}
		
		/// <summary> Associates the specified value with the specified namespace URI used in the input taxonomy set.
		/// If the taxonomy set imported has the namespace URI which is specified in set function
		/// as input parameter, it is replaced with the specified value.
		/// This method enables to add namespaces which is declared in the imported taxonomy set.
		/// 
		/// </summary>
		/// <param name="">iNamespaceURI The namespace URI in the input taxonomy set.
		/// </param>
		/// <param name="">namespaceURI The namespace URI.
		/// </param>
		public void  putNamespaceURI(System.String iNamespaceURI, System.String namespaceURI)
		{
			// Note: This method never accept being called with a null parameter.
			m_iNsUriToNsUriMap[iNamespaceURI] = namespaceURI;
		}
		
		/// <summary> Retrieves the namespace URI to which the namespace URI used in the input taxonomy set is associated.
		/// 
		/// </summary>
		/// <param name="">iNamespaceURI The namespace URI in the input taxonomy set.
		/// </param>
		/// <returns> The namespace URI specified by user.
		/// 
		/// </returns>
		public System.String getNamespaceURI(System.String iNamespaceURI)
		{
			// With no mapping, the input namespace is returned unchanged. A null input stays null.
			if (iNamespaceURI == null) return null;
			System.String s = (System.String) m_iNsUriToNsUriMap[iNamespaceURI];
			return (s != null?s:iNamespaceURI);
		}
		
		/// <summary> Imports the content of the specified input taxonomy set into the specified taxonomy set.
		/// 
		/// </summary>
		/// <param name="">taxonomySet the taxonomy set where the input taxonomy set is imported.
		/// </param>
		/// <param name="">iTaxonomySet Input TaxonomySet.
		/// </param>
		public void  importTaxonomySet(TaxonomySet taxonomySet, TaxonomySet iTaxonomySet)
		{
			// The target set is marked as loading and its validator is off for the whole import.
			// The finally block always ends loading and sets validation to enabled, whatever state
			// it was in before the call.
			try
			{
				((TaxonomySetImpl) taxonomySet).setLoading(true);
				((TaxonomySetImpl) taxonomySet).Validator.ValidationEnabled = false;
				importTaxonomySet_sub(taxonomySet, iTaxonomySet);
			}
			finally
			{
				((TaxonomySetImpl) taxonomySet).setLoading(false);
				((TaxonomySetImpl) taxonomySet).Validator.ValidationEnabled = true;
			}
		}
		
		/// <summary> Implement content of importTaxonomySet method.
		/// 
		/// </summary>
		/// <param name="">taxonomySet the taxonomy set where the input taxonomy set is imported.
		/// </param>
		/// <param name="">iTaxonomySet Input TaxonomySet.
		/// </param>
		private void  importTaxonomySet_sub(TaxonomySet taxonomySet, TaxonomySet iTaxonomySet)
		{
			importPrimarySchemas(taxonomySet, iTaxonomySet);
			importPrimaryLinkbases(taxonomySet, iTaxonomySet);
			// The anchor-to-relation-link maps are built from the target set only after primary
			// schemas and linkbases are merged. They must be ready before importLinks, which uses
			// them to reuse existing links for the same anchor.
			registRelationLinksToMap(taxonomySet);
			// The element declaration map is rebuilt from the merged target set here. Anchors for
			// element declarations that are not yet in the object pool are resolved by namespace
			// and local name through it.
			registElementDeclToMap(taxonomySet);
			importLinks(taxonomySet, iTaxonomySet);
			importIsolatedLinks(taxonomySet, iTaxonomySet);
			// This must run last. It writes the deferred roles, arcroles and preferred labels once
			// every role and arcrole type has been created by the steps above.
			embedUnResolvedRoles();
		}

		/// <summary> Imports primary XML schemas from input taxonomy set.
		/// 
		/// </summary>
		/// <param name="">taxonomySet the taxonomy set where the input taxonomy set is imported.
		/// </param>
		/// <param name="">iTaxonomySet Input TaxonomySet.
		/// </param>
		private void  importPrimarySchemas(TaxonomySet taxonomySet, TaxonomySet iTaxonomySet)
		{
			XBRLDocumentList primSchemaList = iTaxonomySet.PrimarySchemas;
            for (int idx = 0, ct = primSchemaList.size(); idx < ct; idx++)
            {
                XMLSchema schema = null;
                XMLSchema iSchema = (XMLSchema) primSchemaList.get_Renamed(idx);
                System.String namespaceURI = getNamespaceURI(iSchema.TargetNamespace);
                if (containsKey(iSchema))
                {
                    schema = (XMLSchema)getValue(iSchema);
                    if (!taxonomySet.PrimarySchemas.contains(schema))
                    {
                        XBRLUtils.addPrimarySchemaFixRoleTypes(taxonomySet, schema, m_errHandler, null);
                        if (!(iTaxonomySet.isReferencedBySchemaRef(iSchema)))
                        {
                            ((TaxonomySetImpl)taxonomySet).setReferencedBySchemaRef(schema, false);
                        }
                    }
                }
                else
                {
                    // An input schema whose remapped namespace already exists in the target is
                    // merged into that schema, not copied. Its documents are then marked as
                    // skipped and its parts are mapped onto the existing ones.
                    schema = (namespaceURI != null ? taxonomySet.getXMLSchema(namespaceURI) : null);
                    if (schema != null)
                    {
                        // A namespace match with a different system id is only a warning. The
                        // existing target schema is still used.
                        if (XMLSchemaUtils.isSameNamespaceButDifferentSystemId(iSchema, namespaceURI,
                            schema.SystemId))
                        {
                            reportWarning_WARNING_SAME_NAMESPACE_BUT_DIFFERENT_SYSTEM_IDS(iSchema);
                        }
                        if (!taxonomySet.PrimarySchemas.contains(schema))
                        {
                            XBRLUtils.addPrimarySchemaFixRoleTypes(taxonomySet, schema, m_errHandler, null);
                            if (!(iTaxonomySet.isReferencedBySchemaRef(iSchema)))
                            {
                                ((TaxonomySetImpl)taxonomySet).setReferencedBySchemaRef(schema, false);
                            }
                        }
                        putValue(iSchema, schema);
                        registSkipXBRLDocuments(taxonomySet, iSchema, new ArrayList());
                        registSchemaAndDescendants(schema, iSchema);
                        importOldPrimaryLinkbases(schema, iSchema);
                    }
                    else
                    {
                        // No target schema has this namespace, so a new one is created and filled.
                        // The input is recorded as processed, so its link information is not
                        // skipped later.
                        schema = taxonomySet.createXMLSchema(false);
                        schema.TargetNamespace = namespaceURI;
                        XBRLUtils.addPrimarySchemaFixRoleTypes(taxonomySet, schema, m_errHandler, null);
                        if (!(iTaxonomySet.isReferencedBySchemaRef(iSchema)))
                        {
                            ((TaxonomySetImpl)taxonomySet).setReferencedBySchemaRef(schema, false);
                        }
                        putValue(iSchema, schema);
                        importXMLSchema(schema, iSchema);
                        registProcXBRLDocument(iSchema);
                    }
                }
            }
		}

        /// <summary> Reports a warning on a schema with the same namespace but a different system id.
        /// 
        /// </summary>
        /// <param name="">iSchema input XML schema.
        /// </param>
        private void reportWarning_WARNING_SAME_NAMESPACE_BUT_DIFFERENT_SYSTEM_IDS(XMLSchema iSchema)
        {
            String namespaceURI = getNamespaceURI(iSchema.TargetNamespace);
            XBRLErrorHandlerUtil.warning(m_errHandler, new XBRLProcessorException(
                8210, new String[]{namespaceURI}, new Object[]{iSchema}));
        }

        /// <summary> Imports primary linkbases from input taxonomy set.
        /// 
        /// </summary>
        /// <param name="">taxonomySet the taxonomy set where the input taxonomy set is imported.
        /// </param>
        /// <param name="">iTaxonomySet Input TaxonomySet.
        /// </param>
        private void importPrimaryLinkbases(TaxonomySet taxonomySet, TaxonomySet iTaxonomySet)
        {
            for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_REFERENCE; linkType++)
            {
                XBRLDocumentList primLinkbaseList = iTaxonomySet.getPrimaryLinkbases(linkType);
                for (int idx = 0, ct = primLinkbaseList.size(); idx < ct; idx++)
                {
                    Linkbase linkbase;
                    Linkbase iLinkbase = (Linkbase) primLinkbaseList.get_Renamed(idx);
                    if (containsKey(iLinkbase))
                    {
                        linkbase = (Linkbase) getValue(iLinkbase);
                        if (!(taxonomySet.getPrimaryLinkbases(linkType).contains(linkbase)))
                        {
                            taxonomySet.addPrimaryLinkbase(linkType, linkbase);
                            if (!(iTaxonomySet.isReferencedByLinkbaseRef(linkType, iLinkbase)))
                            {
                                ((TaxonomySetImpl)taxonomySet).setReferencedByLinkbaseRef(linkType, linkbase, false);
                            }
                        }
                    }
                    else
                    {
                        // A linkbase already in the target with the same system id is reused and
                        // marked as skipped instead of being copied again.
                        linkbase = (iLinkbase.SystemId != null ? ((TaxonomySetImpl)taxonomySet).getLinkbaseBySystemId(iLinkbase.SystemId) : null);
                        if (linkbase != null)
                        {
                            if (!(taxonomySet.getPrimaryLinkbases(linkType).contains(linkbase)))
                            {
                                taxonomySet.addPrimaryLinkbase(linkType, linkbase);
                                if (!(iTaxonomySet.isReferencedByLinkbaseRef(linkType, iLinkbase)))
                                {
                                    ((TaxonomySetImpl)taxonomySet).setReferencedByLinkbaseRef(linkType, linkbase, false);
                                }
                            }
                            putValue(iLinkbase, linkbase);
                            registSkipXBRLDocument(iLinkbase);
                        }
                        else
                        {
                            linkbase = taxonomySet.createLinkbase(false);
                            ((LinkbaseInt)linkbase).setDocument(((LinkbaseInt)iLinkbase).Document);
                            taxonomySet.addPrimaryLinkbase(linkType, linkbase);
                            if (!(iTaxonomySet.isReferencedByLinkbaseRef(linkType, iLinkbase)))
                            {
                                ((TaxonomySetImpl)taxonomySet).setReferencedByLinkbaseRef(linkType, linkbase, false);
                            }
                            putValue(iLinkbase, linkbase);
                            importLinkbase(linkbase, iLinkbase);
                            registProcXBRLDocument(iLinkbase);
                        }
                    }
                }
            }
        }

        /// <summary> Imports old primary linkbases from input primary schema.
        /// 
        /// </summary>
        /// <param name="">priSchema the primary schema where the old primary linkbase is imported.
        /// </param>
        /// <param name="">iPriSchema the input primary schema where the old primary linkbase is imported.
        /// </param>
        private void  importOldPrimaryLinkbases(XMLSchema priSchema, XMLSchema iPriSchema)
        {
            TaxonomySet taxonomySet = priSchema.OwnerTaxonomySet;
            XBRLDocumentList linkbaseList = iPriSchema.getLinkbases(LinkType.LINK_TYPE_UNSPECIFIED);
            for (int idx = 0, ct = linkbaseList.size(); idx < ct; idx++)
            {
                Linkbase linkbase;
                Linkbase iLinkbase = (Linkbase) linkbaseList.get_Renamed(idx);
                SimpleLinkProps iSimpleLinkProps = iPriSchema.getLinkbaseRefProps(LinkType.LINK_TYPE_UNSPECIFIED, iLinkbase);
                // Only unspecified linkbases without linkbaseRef properties are taken here,
                // meaning those embedded in the schema. Linkbases with ref properties are handled
                // through importLinkbases.
                if (iSimpleLinkProps == null)
                {
                    if (containsKey(iLinkbase))
                    {
                        linkbase = (Linkbase) getValue(iLinkbase);
                        // A read-only schema is never changed. The mapping is still recorded so
                        // later lookups reuse the linkbase.
                        if (!priSchema.ReadOnly && !priSchema.getLinkbases(LinkType.LINK_TYPE_UNSPECIFIED).contains(linkbase))
                        {
                            priSchema.addLinkbase(LinkType.LINK_TYPE_UNSPECIFIED, linkbase);
                            ((XMLSchemaInt)priSchema).removeLinkbaseRefProps(LinkType.LINK_TYPE_UNSPECIFIED, linkbase);
                        }
                    }
                    else
                    {
                        linkbase = (iLinkbase.SystemId != null ? ((TaxonomySetImpl)taxonomySet).getLinkbaseBySystemId(iLinkbase.SystemId) : null);
                        if (linkbase != null)
                        {
                            if (!priSchema.ReadOnly && !priSchema.getLinkbases(LinkType.LINK_TYPE_UNSPECIFIED).contains(linkbase))
                            {
                                priSchema.addLinkbase(LinkType.LINK_TYPE_UNSPECIFIED, linkbase);
                                ((XMLSchemaInt)priSchema).removeLinkbaseRefProps(LinkType.LINK_TYPE_UNSPECIFIED, linkbase);
                            }
                            putValue(iLinkbase, linkbase);
                            registSkipXBRLDocument(iLinkbase);
                        }
                        else
                        {
                            linkbase = taxonomySet.createLinkbase(false);
                            ((LinkbaseInt)linkbase).setDocument(((LinkbaseInt)iLinkbase).Document);
                            if (!priSchema.ReadOnly)
                            {
                                priSchema.addLinkbase(LinkType.LINK_TYPE_UNSPECIFIED, linkbase);
                                ((XMLSchemaInt)priSchema).removeLinkbaseRefProps(LinkType.LINK_TYPE_UNSPECIFIED, linkbase);
                            }
                            putValue(iLinkbase, linkbase);
                            importLinkbase(linkbase, iLinkbase);
                            registProcXBRLDocument(iLinkbase);
                        }
                    }
                }
            }
        }
		
		/// <summary> Imports links from input taxonomy set.
		/// 
		/// </summary>
		/// <param name="">taxonomySet the taxonomy set where the input taxonomy set is imported.
		/// </param>
		/// <param name="">iTaxonomySet Input TaxonomySet.
		/// </param>
		private void  importLinks(TaxonomySet taxonomySet, TaxonomySet iTaxonomySet)
		{
			for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_DEFINITION; linkType++)
			{
				LinkList rootRelLinkList = iTaxonomySet.getRootRelationLinks(linkType);
				for (int i = 0, n = rootRelLinkList.size(); i < n; i++)
				{
					RelationLink iRelLink = (RelationLink) rootRelLinkList.get_Renamed(i);
					
					RelationLink relLink;
					if (containsKey(iRelLink))
					{
						relLink = (RelationLink) getValue(iRelLink);
						if (!(taxonomySet.getRootRelationLinks(linkType).contains(relLink)))
						{
							taxonomySet.addRootRelationLink(linkType, relLink);
						}
					}
					else
					{
						Anchor iAnchor = iRelLink.Anchor;
						Anchor anchor = getAnchorByIAnchor(taxonomySet, iAnchor);
						// A root link whose anchor already has a link of this type in the target
						// is merged into that link instead of being added as a new root.
						relLink = getRelationLinkByAnchor(anchor, linkType);
						if (relLink != null)
						{
							putValue(iRelLink, relLink);
							importRelationLink(taxonomySet, relLink, iRelLink);
						}
						else
						{
							relLink = taxonomySet.createRelationLink(linkType);
							taxonomySet.addRootRelationLink(linkType, relLink);
							putValue(iRelLink, relLink);
							importRelationLink(taxonomySet, relLink, iRelLink);
						}
					}
				}
				
				// Combine multiple root relation links with the same anchor into a single relation link.
				LinkList rootRelLinkList2 = taxonomySet.getRootRelationLinks(linkType);
				IDictionary anchorToRootRelLinkListMap = LinkbaseUtils.getAnchorToRootRelationLinkListMap(rootRelLinkList2);
				// This walks backwards so removals do not shift the entries still to be visited.
				// The map is rebuilt after each removal, so the first link for an anchor ends with
				// a count of one and is kept. Example: three links with the same anchor at 0, 1
				// and 2 give counts 3 and 2 when 2 and 1 are removed, then a count of 1 at 0, so 0
				// stays.
				for (int j = rootRelLinkList2.size() - 1; j >= 0; j--)
				{
					RelationLink relLink = (RelationLink) rootRelLinkList2.get_Renamed(j);
					Anchor anchor = relLink.Anchor;
					if (anchor != null)
					{
                        System.Collections.IList list = ((System.Collections.IList)anchorToRootRelLinkListMap[anchor]);
						if (list != null && list.Count > 1)
						{
							taxonomySet.removeRootRelationLink(linkType, relLink);
							// The map is rebuilt because removing a link changes the count that
							// the remaining links with the same anchor will see.
							anchorToRootRelLinkListMap = LinkbaseUtils.getAnchorToRootRelationLinkListMap(rootRelLinkList2);
						}
					}
				}
			}
			
			for (LinkType linkType = LinkType.LINK_TYPE_LABEL; linkType <= LinkType.LINK_TYPE_REFERENCE; linkType++)
			{
				ResourceLink resLink = taxonomySet.getResourceLink(linkType);
				
				ResourceLink iResLink = iTaxonomySet.getResourceLink(linkType);
				
				importResourceLink(taxonomySet, resLink, iResLink);
			}
		}
		
		/// <summary> Imports isolated links from input taxonomy set.
		/// 
		/// </summary>
		/// <param name="">taxonomySet the taxonomy set where the input taxonomy set is imported.
		/// </param>
		/// <param name="">iTaxonomySet Input TaxonomySet.
		/// </param>
		private void  importIsolatedLinks(TaxonomySet taxonomySet, TaxonomySet iTaxonomySet)
		{
			XBRLDocumentList allDocList = XBRLUtils.getAllDocuments(iTaxonomySet);
			for (int i = 0, n = allDocList.size(); i < n; i++)
			{
				XBRLDocument document = allDocList.get_Renamed(i);
				// Documents merged into existing target documents are passed over unless they were
				// also copied.
				if (isSkipXBRLDocument(document) && !isProcXBRLDocument(document))
					continue ;
				XLinkDeclList xlinkDeclList = document.XLinkDecls;
                for (int j = 0, m = xlinkDeclList.size(); j < m; j++)
                {
                    XLinkDecl iXlinkDecl = xlinkDeclList.get_Renamed(j);
                    XLinkDecl xlinkDecl = (XLinkDecl)getValue(iXlinkDecl);
                    if (xlinkDecl != null)
                    {
                        importIsolatedLinkInformations(taxonomySet, xlinkDecl, iXlinkDecl);
                    }
                    else
                    {
                        // Every XLink declaration of a document that was not skipped should have
                        // been mapped while the document was copied.
                        reportError_INTERNAL_ERROR("XLinkDecl not found: " + iXlinkDecl.Role);
                    }
                }
			}
		}
		
		/// <summary> Imports the content of the specified input XML schema into the specified XML schema object.
		/// 
		/// </summary>
		/// <param name="">schema the XML schema where the input XML schema is imported.
		/// </param>
		/// <param name="">iSchema the input XML schema.
		/// </param>
		public void  importXMLSchema(XMLSchema schema, XMLSchema iSchema)
		{
			importXMLSchema(schema, iSchema, new ArrayList());
		}
		
		/// <summary> Imports the content of the specified input XML schema into the specified XML schema object.
		/// 
		/// </summary>
		/// <param name="">schema the XML schema where the input XML schema is imported.
		/// </param>
		/// <param name="">iSchema the input XML schema.
		/// </param>
		/// <param name="">path An ArrayList object to detect circular references.
		/// </param>
		private void  importXMLSchema(XMLSchema schema, XMLSchema iSchema, ArrayList path)
		{
			// This guards against include or import cycles. A schema already on the current path
			// is skipped, and the path is popped in the finally block.
			if (path.Contains(schema))
				return ;
			path.Add(schema);
			try
			{
				TaxonomySet taxonomySet = schema.OwnerTaxonomySet;
				
				// Included and base schemas are imported before this schema's own content, so
				// their declarations are registered before anything here refers to them.
				importIncludedSchemas(taxonomySet, schema, iSchema, path);
				importBaseSchemas(taxonomySet, schema, iSchema, path);
				
				schema.TargetNamespace = getNamespaceURI(iSchema.TargetNamespace);
				if (iSchema.AttributeFormDefaultSpecified)
				{
					schema.AttributeFormDefault = iSchema.AttributeFormDefault;
				}
				if (iSchema.ElementFormDefaultSpecified)
				{
					schema.ElementFormDefault = iSchema.ElementFormDefault;
				}
				schema.BlockDefault = iSchema.BlockDefault;
				schema.FinalDefault = iSchema.FinalDefault;
				schema.Version = iSchema.Version;
				
				UserAttrList userAttrList = schema.UserAttrs;
				UserAttrList iUserAttrList = iSchema.UserAttrs;
				importUserAttrList(userAttrList, iUserAttrList);
				importRoleTypes(schema, iSchema);
				importArcroleTypes(schema, iSchema);
                importXBRLDocument(schema, iSchema);
                ((XMLSchemaInt)schema).setDocument(((XMLSchemaInt)iSchema).Document);
				
				// Phase one: every declaration and type is created, added to the schema, named and
				// registered in the object pool before any content is filled in. References
				// between them inside this schema then find their targets through the pool.
				IDictionary elemDecls = importElementDecls(schema, iSchema);
				IDictionary attrDecls = importAttrDecls(schema, iSchema);
				IDictionary simpleTypes = importSimpleTypes(schema, iSchema);
				IDictionary conTypes = importContentTypes(schema, iSchema);
				IDictionary groupsToBeImported = importGroupDecls(schema, iSchema);
				IDictionary attrGroupsToBeImported = importAttrGroupDecls(schema, iSchema);
				
				// Phase two fills each declaration and type. By this point all targets created in
				// phase one already exist, whatever their order in the input.
				importElementDecls(elemDecls);
				importAttrDecls(attrDecls);
				importGroupDecls(groupsToBeImported);
				importAttrGroupDecls(attrGroupsToBeImported);
				importSimpleTypes(simpleTypes);
				importContentTypes(conTypes);
			}
			finally
			{
				Support.Support.StackPop(path);
			}
		}

		/// <summary> Imports included XML schemas from input taxonomy set.
		/// 
		/// </summary>
		/// <param name="">taxonomySet the taxonomy set where the input taxonomy set is imported.
		/// </param>
		/// <param name="">schema the XML schema where the input XML schema is imported.
		/// </param>
		/// <param name="">iSchema the input XML schema.
		/// </param>
		/// <param name="">path An ArrayList object to detect circular references.
		/// </param>
		private void  importIncludedSchemas(TaxonomySet taxonomySet, XMLSchema schema, XMLSchema iSchema, ArrayList path)
		{
			XBRLDocumentList includedSchemaList = iSchema.IncludedSchemas;
            for (int i = 0, n = includedSchemaList.size(); i < n; i++)
            {
                XMLSchema incSchema = null;
                XMLSchema iIncSchema = (XMLSchema) includedSchemaList.get_Renamed(i);
                if (containsKey(iIncSchema))
                {
                    incSchema = (XMLSchema)getValue(iIncSchema);
                    if (!schema.IncludedSchemas.contains(incSchema))
                    {
                        XBRLUtils.addIncludedSchemaFixRoleTypes(schema, incSchema, m_errHandler, null);
                    }
                }
                else
                {
                    incSchema = taxonomySet.createXMLSchema(false);
                    XBRLUtils.addIncludedSchemaFixRoleTypes(schema, incSchema, m_errHandler, null);
                    putValue(iIncSchema, incSchema);
                    importXMLSchema(incSchema, iIncSchema, path);
                }
            }
		}
		
		/// <summary> Imports base XML schemas from input taxonomy set.
		/// 
		/// </summary>
		/// <param name="">taxonomySet the taxonomy set where the input taxonomy set is imported.
		/// </param>
		/// <param name="">schema the XML schema where the input XML schema is imported.
		/// </param>
		/// <param name="">iSchema the input XML schema.
		/// </param>
        /// <param name="">path An ArrayList object to detect circular references.
        /// </param>
		private void  importBaseSchemas(TaxonomySet taxonomySet, XMLSchema schema, XMLSchema iSchema, ArrayList path)
		{
			XBRLDocumentList baseSchemaList = iSchema.BaseSchemas;
            for (int i = 0, n = baseSchemaList.size(); i < n; i++)
            {
                XMLSchema baseSchema = null;
                XMLSchema iBaseSchema = (XMLSchema) baseSchemaList.get_Renamed(i);
                System.String namespaceURI = getNamespaceURI(iBaseSchema.TargetNamespace);
                if (containsKey(iBaseSchema))
                {
                    baseSchema = (XMLSchema)getValue(iBaseSchema);
                    if (!schema.BaseSchemas.contains(baseSchema))
                    {
                        XBRLUtils.addBaseSchemaFixRoleTypes(schema, baseSchema, m_errHandler, null);
                    }
                }
                else
                {
                    baseSchema = (namespaceURI != null ? taxonomySet.getXMLSchema(namespaceURI) : null);
                    if (baseSchema != null)
                    {
                        if (XMLSchemaUtils.isSameNamespaceButDifferentSystemId(iBaseSchema, namespaceURI,
                            baseSchema.SystemId))
                        {
                            reportWarning_WARNING_SAME_NAMESPACE_BUT_DIFFERENT_SYSTEM_IDS(iBaseSchema);
                        }
                        if (!schema.BaseSchemas.contains(baseSchema))
                        {
                            XBRLUtils.addBaseSchemaFixRoleTypes(schema, baseSchema, m_errHandler, null);
                        }
                        putValue(iBaseSchema, baseSchema);
                        registSkipXBRLDocuments(taxonomySet, iBaseSchema, new ArrayList());
                        registSchemaAndDescendants(baseSchema, iBaseSchema);
                    }
                    else
                    {
                        baseSchema = taxonomySet.createXMLSchema(false);
                        XBRLUtils.addBaseSchemaFixRoleTypes(schema, baseSchema, m_errHandler, null);
                        putValue(iBaseSchema, baseSchema);
                        importXMLSchema(baseSchema, iBaseSchema, path);
                        registProcXBRLDocument(iBaseSchema);
                    }
                }
            }
		}
		
		/// <summary> Imports role types from input XML schema.
		/// 
		/// </summary>
		/// <param name="">schema the XML schema where the input XML schema is imported.
		/// </param>
		/// <param name="">iSchema the input XML schema.
		/// </param>
		private void  importRoleTypes(XMLSchema schema, XMLSchema iSchema)
		{
			RoleTypeList roleTypeList = iSchema.RoleTypes;
            for (int i = 0, n = roleTypeList.size(); i < n; i++)
            {
                RoleType roleType = null;
                RoleType iRoleType = roleTypeList.get_Renamed(i);
                try
                {
                    if (containsKey(iRoleType))
                    {
                        roleType = (RoleType)getValue(iRoleType);
                        schema.addRoleType(roleType);
                    }
                    else
                    {
                        roleType = schema.createRoleType();
                        schema.addRoleType(roleType);
                        putValue(iRoleType, roleType);
                        importRoleType(roleType, iRoleType);
                    }
                }
                catch (XBRLDataException e)
                {
                    // A type that failed before its role URI was set is taken out again, so the
                    // schema does not keep a half-built role type. One that got its URI stays.
                    if (roleType != null && roleType.RoleURI == null && schema.RoleTypes.contains(roleType))
                    {
                        schema.removeRoleType(roleType);
                    }
                    reportError_ERROR_DATA_MODEL_CREATION_ERROR(e);
                }
            }
		}
		
        /// <summary> Reports an error on failure to create data model.
        /// 
        /// </summary>
        /// <param name="">e exception that occurs during creation of a data model.
        /// </param>
        private void reportError_ERROR_DATA_MODEL_CREATION_ERROR(XBRLDataException e)
        {
            XBRLErrorHandlerUtil.error(m_errHandler, new XBRLProcessorException(
                39321, new String[]{e.Message}, new Object[]{e}));
        }

		/// <summary> Imports arcrole types from input XML schema.
		/// 
		/// </summary>
		/// <param name="">schema the XML schema where the input XML schema is imported.
		/// </param>
		/// <param name="">iSchema the input XML schema.
		/// </param>
		private void  importArcroleTypes(XMLSchema schema, XMLSchema iSchema)
		{
            ArcroleTypeList arcroleTypeList = iSchema.ArcroleTypes;
            for (int i = 0, n = arcroleTypeList.size(); i < n; i++)
            {
                ArcroleType arcroleType = null;
                ArcroleType iArcroleType = arcroleTypeList.get_Renamed(i);
                try
                {
                    if (containsKey(iArcroleType))
                    {
                        arcroleType = (ArcroleType)getValue(iArcroleType);
                        schema.addArcroleType(arcroleType);
                    }
                    else
                    {
                        arcroleType = schema.createArcroleType();
                        schema.addArcroleType(arcroleType);
                        putValue(iArcroleType, arcroleType);
                        importArcroleType(arcroleType, iArcroleType);
                    }
                }
                catch (XBRLDataException e)
                {
                    // A type that failed before its arcrole URI was set is taken out again. One
                    // that got its URI stays.
                    if (arcroleType != null && arcroleType.ArcroleURI == null && schema.ArcroleTypes.contains(arcroleType))
                    {
                        schema.removeArcroleType(arcroleType);
                    }
                    reportError_ERROR_DATA_MODEL_CREATION_ERROR(e);
                }
            }
		}
		
		/// <summary> Imports element declarations from input XML schema.
		/// 
		/// </summary>
		/// <param name="">schema the XML schema where the input element declarations are imported.
		/// </param>
		/// <param name="">iSchema the input XML schema.
		/// </param>
		/// <returns>A map from imported element declarations to input element declarations.
		/// </returns>
		private IDictionary importElementDecls(XMLSchema schema, XMLSchema iSchema)
		{
			IDictionary elemDecls = new Hashtable();
			ElementDeclList elemDeclList = iSchema.ElementDecls;
            for (int i = 0, n = elemDeclList.size(); i < n; i++)
            {
                ElementDecl elemDecl;
                ElementDecl iElemDecl = elemDeclList.get_Renamed(i);
                if (containsKey(iElemDecl))
                {
                    elemDecl = (ElementDecl)getValue(iElemDecl);
                    schema.addElementDecl(elemDecl);
                }
                else
                {
                    elemDecl = schema.createElementDecl();
                    schema.addElementDecl(elemDecl);
                    putValue(iElemDecl, elemDecl);
                    elemDecls[elemDecl] = iElemDecl;
                    elemDecl.Name = iElemDecl.Name;
                }
            }
			return elemDecls;
		}
		
		/// <summary> Imports attribute declarations from input XML schema.
		/// 
		/// </summary>
		/// <param name="">schema the XML schema where the input attribute declarations are imported.
		/// </param>
		/// <param name="">iSchema the input XML schema.
		/// </param>
		/// <returns>A map from imported attribute declarations to input attribute declarations.
		/// </returns>
		private IDictionary importAttrDecls(XMLSchema schema, XMLSchema iSchema)
		{
			IDictionary attrDecls = new Hashtable();
			AttrDeclList attrDeclList = iSchema.AttrDecls;
            for (int i = 0, n = attrDeclList.size(); i < n; i++)
            {
                AttrDecl attrDecl;
                AttrDecl iAttrDecl = attrDeclList.get_Renamed(i);
                if (containsKey(iAttrDecl))
                {
                    attrDecl = (AttrDecl)getValue(iAttrDecl);
                    schema.addAttrDecl(attrDecl);
                }
                else
                {
                    attrDecl = schema.createAttrDecl();
                    schema.addAttrDecl(attrDecl);
                    putValue(iAttrDecl, attrDecl);
                    attrDecls[attrDecl] = iAttrDecl;
                    attrDecl.Name = iAttrDecl.Name;
                }
            }
			return attrDecls;
		}
		
		/// <summary> Imports simple types from input XML schema.
		/// 
		/// </summary>
		/// <param name="">schema the XML schema where the input simple types are imported.
		/// </param>
		/// <param name="">iSchema the input XML schema.
		/// </param>
		/// <returns>A map from imported simple types to input simple types. 
		/// </returns>
		private IDictionary importSimpleTypes(XMLSchema schema, XMLSchema iSchema)
		{
			IDictionary simpleTypes = new Hashtable();
			SimpleTypeList simpleTypeList = iSchema.SimpleTypes;
            for (int i = 0, n = simpleTypeList.size(); i < n; i++)
            {
                SimpleType simpleType;
                SimpleType iSimpleType = simpleTypeList.get_Renamed(i);
                if (containsKey(iSimpleType))
                {
                    simpleType = (SimpleType)getValue(iSimpleType);
                    schema.addSimpleType(simpleType);
                }
                else
                {
                    simpleType = schema.createSimpleType();
                    schema.addSimpleType(simpleType);
                    putValue(iSimpleType, simpleType);
                    simpleTypes[simpleType] = iSimpleType;
                    simpleType.Name = iSimpleType.Name;
                }
            }
			return simpleTypes;
		}
		
		/// <summary> Imports content types from input XML schema.
		/// 
		/// </summary>
		/// <param name="">schema the XML schema where the input content types are imported.
		/// </param>
		/// <param name="">iSchema the input XML schema.
		/// </param>
		/// <returns>A map from imported content types to input content types.
		/// </returns>
		private IDictionary importContentTypes(XMLSchema schema, XMLSchema iSchema)
		{
			IDictionary conTypes = new Hashtable();
			ContentTypeList conTypeList = iSchema.ContentTypes;
            for (int i = 0, n = conTypeList.size(); i < n; i++)
            {
                ContentType conType;
                ContentType iConType = conTypeList.get_Renamed(i);
                if (containsKey(iConType))
                {
                    conType = (ContentType)getValue(iConType);
                    schema.addContentType(conType);
                }
                else
                {
                    conType = createContentType(schema, iConType.getContentType());
                    // On an unknown content type, createContentType has already reported it and
                    // returned null. The entry is then left out of both the schema and the pool.
                    if (conType != null)
                    {
                        schema.addContentType(conType);
                        putValue(iConType, conType);
                        conTypes[conType] = iConType;
                        conType.Name = iConType.Name;
                    }
                    else
                    {
                        reportError_INTERNAL_ERROR("ContentType not found: " + iConType);
                    }
                }
            }
			return conTypes;
		}
		
		/// <summary> Imports group references from input XML schema.
		/// 
		/// </summary>
		/// <param name="">schema the XML schema where the input group references are imported.
		/// </param>
		/// <param name="">iSchema the input XML schema.
		/// </param>
		/// <returns>A map from imported group references from input group references.
		/// </returns>
		private IDictionary importGroupDecls(XMLSchema schema, XMLSchema iSchema)
		{
			IDictionary groupsToBeImported = new Hashtable();
			GroupDeclList groupList = iSchema.GroupDecls;
            for (int i = 0, n = groupList.size(); i < n; i++)
            {
                GroupDecl group;
                GroupDecl iGroup = groupList.get_Renamed(i);
                if (containsKey(iGroup))
                {
                    group = (GroupDecl)getValue(iGroup);
                    schema.addGroupDecl(group);
                }
                else
                {
                    group = schema.createGroupDecl();
                    schema.addGroupDecl(group);
                    putValue(iGroup, group);
                    groupsToBeImported[group] = iGroup;
                    group.Name = iGroup.Name;
                }
            }
			return groupsToBeImported;
		}
		
		/// <summary> Imports attribute group declarations from input XML schema.
		/// 
		/// </summary>
		/// <param name="">schema the XML schema where the input attribute group declarations are imported.
		/// </param>
		/// <param name="">iSchema the input XML schema.
		/// </param>
		/// <returns> A map from imported attribute group declarations to input attribute group declarations.
		/// </returns>
		private IDictionary importAttrGroupDecls(XMLSchema schema, XMLSchema iSchema)
		{
			IDictionary attrGroupsToBeImported = new Hashtable();
			AttrGroupDeclList attrGroupList = iSchema.AttrGroupDecls;
            for (int i = 0, n = attrGroupList.size(); i < n; i++)
            {
                AttrGroupDecl attrGroup;
                AttrGroupDecl iAttrGroup = attrGroupList.get_Renamed(i);
                if (containsKey(iAttrGroup))
                {
                    attrGroup = (AttrGroupDecl)getValue(iAttrGroup);
                    schema.addAttrGroupDecl(attrGroup);
                }
                else
                {
                    attrGroup = schema.createAttrGroupDecl();
                    schema.addAttrGroupDecl(attrGroup);
                    putValue(iAttrGroup, attrGroup);
                    attrGroupsToBeImported[attrGroup] = iAttrGroup;
                    attrGroup.Name = iAttrGroup.Name;
                }
            }
			return attrGroupsToBeImported;
		}

		/// <summary> Imports element declarations.
		/// 
		/// </summary>
		/// <param name="">elemDeclsToBeImported A map from imported element declarations to input element declarations.
		/// </param>
		private void  importElementDecls(IDictionary elemDeclsToBeImported)
		{
			IEnumerator i = elemDeclsToBeImported.GetEnumerator();
			while (i.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry) i.Current;
				ElementDecl elemDecl = (ElementDecl) entry.Key;
				ElementDecl iElemDecl = (ElementDecl) entry.Value;
                importElementDecl(elemDecl, iElemDecl);
			}
		}
		
		/// <summary> Imports attribute declarations.
		/// 
		/// </summary>
		/// <param name="">attrDeclsToBeImported A map from imported attribute declarations to input attribute declarations.
		/// </param>
		private void  importAttrDecls(IDictionary attrDeclsToBeImported)
		{
			IEnumerator i = attrDeclsToBeImported.GetEnumerator();
			while (i.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry) i.Current;
				AttrDecl attrDecl = (AttrDecl) entry.Key;
				AttrDecl iAttrDecl = (AttrDecl) entry.Value;
                importAttrDecl(attrDecl, iAttrDecl);
			}
		}
		
		/// <summary> Imports group references.
		/// 
		/// </summary>
		/// <param name="">groupsToBeImported A map from imported group references to input group references.
		/// </param>
		private void  importGroupDecls(IDictionary groupsToBeImported)
		{
			IEnumerator i = groupsToBeImported.GetEnumerator();
			while (i.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry) i.Current;
				GroupDecl group = (GroupDecl) entry.Key;
				GroupDecl iGroup = (GroupDecl) entry.Value;
				
				importGroupDecl(group, iGroup);
			}
		}
		
		/// <summary> Imports attribute group declarations.
		/// 
		/// </summary>
		/// <param name="">attrGroupsToBeImported A map from imported attribute group declarationis to input attribute group declarations.
		/// </param>
		private void  importAttrGroupDecls(IDictionary attrGroupsToBeImported)
		{
			IEnumerator i = attrGroupsToBeImported.GetEnumerator();
			while (i.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry) i.Current;
				AttrGroupDecl attrGroup = (AttrGroupDecl) entry.Key;
				AttrGroupDecl iAttrGroup = (AttrGroupDecl) entry.Value;
				
				importAttrGroupDecl(attrGroup, iAttrGroup);
			}
		}
		
		/// <summary> Imports simple types.
		/// 
		/// </summary>
		/// <param name="">simpleTypesToBeImported A map from imported simple types to input simple types.
		/// </param>
		private void  importSimpleTypes(IDictionary simpleTypesToBeImported)
		{
			IEnumerator i = simpleTypesToBeImported.GetEnumerator();
			while (i.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry) i.Current;
				SimpleType simpleType = (SimpleType) entry.Key;
				SimpleType iSimpleType = (SimpleType) entry.Value;
				
				importSimpleType(simpleType, iSimpleType);
			}
		}
		
		/// <summary> Imports content types.
		/// 
		/// </summary>
		/// <param name="">conTypesToBeImported A map from imported content types to input content types.
		/// </param>
		private void  importContentTypes(IDictionary conTypesToBeImported)
		{
			IEnumerator i = conTypesToBeImported.GetEnumerator();
			while (i.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry) i.Current;
				ContentType conType = (ContentType) entry.Key;
				ContentType iConType = (ContentType) entry.Value;
				
				// Neither simple nor complex content would have reached here, because
				// createContentType returns null for any other kind.
				if (iConType.getContentType() == ContentTypeType.CONTENT_TYPE_SIMPLE)
				{
					importSimpleContent((SimpleContent) conType, (SimpleContent) iConType);
				}
				else if (iConType.getContentType() == ContentTypeType.CONTENT_TYPE_COMPLEX)
				{
					importComplexContent((ComplexContent) conType, (ComplexContent) iConType);
				}
				else
				{
					// not reachable
				}
			}
		}
		
		/// <summary> Imports XBRL document from input XBRL document.
		/// 
		/// </summary>
		/// <param name="">xbrlDoc the XBRL document where the input XBRL document is imported.
		/// </param>
		/// <param name="">iXbrlDoc the input XBRL document.
		/// </param>
		private void  importXBRLDocument(XBRLDocument xbrlDoc, XBRLDocument iXbrlDoc)
		{
			TaxonomySet taxonomySet = XBRLUtils.getRelatedTaxonomySet(xbrlDoc);
			xbrlDoc.BaseURI = iXbrlDoc.BaseURI;
			xbrlDoc.Id = iXbrlDoc.Id;
			xbrlDoc.Language = iXbrlDoc.Language;
			xbrlDoc.SchemaLocation = iXbrlDoc.SchemaLocation;
			xbrlDoc.SystemId = iXbrlDoc.SystemId;
			
			importLinkbases(taxonomySet, xbrlDoc, iXbrlDoc);
			importRoleRefs(xbrlDoc, iXbrlDoc);
			importArcroleRefs(xbrlDoc, iXbrlDoc);
			// Id duplication checks are off while XLink declarations are copied. The finally block
			// turns them back on even if the copy throws.
			setIdCheckEnabled(xbrlDoc, false);
			try
			{
				importXLinkDecls(xbrlDoc, iXbrlDoc);
			}
			finally
			{
				setIdCheckEnabled(xbrlDoc, true);
			}
			importNamespacePrefixes(xbrlDoc, iXbrlDoc);
		}

		/// <summary> Enables/disables whether to check duplication of ids.
		/// 
		/// </summary>
		/// <param name="">xbrlDoc XBRLDocument object.
		/// </param>
		/// <param name="">enabled Indicates whether parsers check duplication of ids or not.
		/// </param>
		private void setIdCheckEnabled(XBRLDocument xbrlDoc, bool enabled)
		{
			// Wrapper documents are left alone. Only documents that are not wrappers get the id
			// check toggled.
			if (!(xbrlDoc is XBRLDocumentWrapper))
			{
				((XBRLDocumentInt) xbrlDoc).setIdCheckEnabled(enabled);
			}
		}
		
		
		/// <summary> Imports linkbases from input XBRL document.
		/// 
		/// </summary>
		/// <param name="">taxonomySet the taxonomy set where the input XBRL document is imported.
		/// </param>
		/// <param name="">xbrlDoc the XBRL document where the input XBRL document is imported.
		/// </param>
		/// <param name="">iXbrlDoc the input XBRL document.
		/// </param>
		private void  importLinkbases(TaxonomySet taxonomySet, XBRLDocument xbrlDoc, XBRLDocument iXbrlDoc)
		{
			for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_REFERENCE; linkType++)
			{
				XBRLDocumentList linkbaseList = iXbrlDoc.getLinkbases(linkType);
                for (int i = 0, n = linkbaseList.size(); i < n; i++)
                {
                    Linkbase linkbase;
                    Linkbase iLinkbase = (Linkbase)linkbaseList.get_Renamed(i);
                    if (containsKey(iLinkbase))
                    {
                        linkbase = (Linkbase)getValue(iLinkbase);
                        if (!(xbrlDoc.getLinkbases(linkType).contains(linkbase)))
                        {
                            xbrlDoc.addLinkbase(linkType, linkbase);
                        }
                    }
                    else
                    {
                        linkbase = (iLinkbase.SystemId != null ? ((TaxonomySetImpl)taxonomySet).getLinkbaseBySystemId(iLinkbase.SystemId) : null);
                        if (linkbase != null)
                        {
                            if (!(xbrlDoc.getLinkbases(linkType).contains(linkbase)))
                            {
                                xbrlDoc.addLinkbase(linkType, linkbase);
                            }
                            putValue(iLinkbase, linkbase);
                            registSkipXBRLDocument(iLinkbase);
                        }
                        else
                        {
                            linkbase = taxonomySet.createLinkbase(false);
                            ((LinkbaseInt)linkbase).setDocument(((LinkbaseInt)iLinkbase).Document);
                            xbrlDoc.addLinkbase(linkType, linkbase);
                            putValue(iLinkbase, linkbase);
                            importLinkbase(linkbase, iLinkbase);
                        }
                    }
					
					// simple link props
                    SimpleLinkProps props = xbrlDoc.getLinkbaseRefProps(linkType, linkbase);
                    SimpleLinkProps iProps = iXbrlDoc.getLinkbaseRefProps(linkType, iLinkbase);
                    if (iProps != null)
                    {
                        importSimpleLinkProps(props, iProps);
                    }
					
					// old primary linkbase support
                    if (xbrlDoc.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA)
                    {
                        XMLSchema schema = (XMLSchema)xbrlDoc;
                        XMLSchema iSchema = (XMLSchema)iXbrlDoc;
                        // Annotation and appinfo positions are copied so that linkbases embedded
                        // in schemas keep their place in the output.
                        schema.setAnnotationNumber(linkType, linkbase, iSchema.getAnnotationNumber(linkType, iLinkbase));
                        schema.setAppinfoNumber(linkType, linkbase, iSchema.getAppinfoNumber(linkType, iLinkbase));
                    }
                }
			}
		}

		/// <summary> Imports role refs from input XBRL document.
		/// 
		/// </summary>
		/// <param name="">xbrlDoc the XBRL document where the input XBRL document is imported.
		/// </param>
		/// <param name="">iXbrlDoc the input XBRL document.
		/// </param>
		private void  importRoleRefs(XBRLDocument xbrlDoc, XBRLDocument iXbrlDoc)
		{
			RoleTypeList referencedRoleTypeList = iXbrlDoc.ReferencedRoleTypes;
            for (int i = 0, n = referencedRoleTypeList.size(); i < n; i++)
            {
                RoleType referencedRoleType;
                RoleType iReferencedRoleType = referencedRoleTypeList.get_Renamed(i);
                if (containsKey(iReferencedRoleType))
                {
                    referencedRoleType = (RoleType)getValue(iReferencedRoleType);
                    xbrlDoc.addReferencedRoleType(referencedRoleType);
                }
            }
		}

		/// <summary> Imports arcrole refs from input XBRL document.
		/// 
		/// </summary>
		/// <param name="">xbrlDoc the XBRL document where the input XBRL document is imported.
		/// </param>
		/// <param name="">iXbrlDoc the input XBRL document.
		/// </param>
		private void  importArcroleRefs(XBRLDocument xbrlDoc, XBRLDocument iXbrlDoc)
		{
			ArcroleTypeList referencedArcroleTypeList = iXbrlDoc.ReferencedArcroleTypes;
            for (int i = 0, n = referencedArcroleTypeList.size(); i < n; i++)
            {
                ArcroleType referencedArcroleType;
                ArcroleType iReferencedArcroleType = referencedArcroleTypeList.get_Renamed(i);
                
                if (containsKey(iReferencedArcroleType))
                {
                    referencedArcroleType = (ArcroleType)getValue(iReferencedArcroleType);
                    xbrlDoc.addReferencedArcroleType(referencedArcroleType);
                }
            }
		}

		/// <summary> Imports XLink declarations from input XBRL document.
		/// 
		/// </summary>
		/// <param name="">xbrlDoc the XBRL document where the input XBRL document is imported.
		/// </param>
		/// <param name="">iXbrlDoc the input XBRL document.
		/// </param>
		private void  importXLinkDecls(XBRLDocument xbrlDoc, XBRLDocument iXbrlDoc)
		{
			XLinkDeclList xLinkDeclList = iXbrlDoc.XLinkDecls;
            for (int i = 0, n = xLinkDeclList.size(); i < n; i++)
            {
                XLinkDecl xLinkDecl;
                XLinkDecl iXLinkDecl = xLinkDeclList.get_Renamed(i);
                if (containsKey(iXLinkDecl))
                {
                    xLinkDecl = (XLinkDecl)getValue(iXLinkDecl);
                    xbrlDoc.addXLinkDecl(xLinkDecl);
                }
                else
                {
                    if (iXLinkDecl is UserXLinkDecl)
                    {
                        UserXLinkDecl iUserXLinkDecl = (UserXLinkDecl)iXLinkDecl;
                        xLinkDecl = xbrlDoc.createUserXLinkDecl(iUserXLinkDecl.NamespaceURI, iUserXLinkDecl.LocalName);
                    }
                    else
                    {
                        xLinkDecl = xbrlDoc.createXLinkDecl();
                    }
                    
                    xbrlDoc.addXLinkDecl(xLinkDecl);
                    putValue(iXLinkDecl, xLinkDecl);
                    importXLinkDecl(xLinkDecl, iXLinkDecl);
                }
            }
		}
		
		
		/// <summary> Imports namespace prefixes from input XBRL document.
		/// 
		/// </summary>
		/// <param name="">xbrlDoc the XBRL document where the input XBRL document is imported.
		/// </param>
		/// <param name="">iXbrlDoc the input XBRL document.
		/// </param>
		public void  importNamespacePrefixes(XBRLDocument xbrlDoc, XBRLDocument iXbrlDoc)
		{
			IEnumerator i = iXbrlDoc.NamespaceURIs;
			while (i.MoveNext())
			{
				String iNamespaceURI = (String) i.Current;
				String prefix = iXbrlDoc.getNamespacePrefix(iNamespaceURI);
				String namespaceURI = getNamespaceURI(iNamespaceURI);
                // The first prefix bound to a namespace wins. Prefixes already in the target
                // document are never replaced.
                if (xbrlDoc.getNamespacePrefix(namespaceURI) == null)
                {
                    xbrlDoc.putNamespacePrefix(namespaceURI, prefix);
                }
			}
		}

		/// <summary> Imports the content of a specified linkbase from its input linkbase.
		/// 
		/// </summary>
		/// <param name="">linkbase The linkbase to be imported.
		/// </param>
		/// <param name="">iLinkbase The linkbase from which its content is imported.
		/// </param>
		public void  importLinkbase(Linkbase linkbase, Linkbase iLinkbase)
		{
			importXBRLDocument(linkbase, iLinkbase);
			importDocumentationHolder(linkbase, linkbase, iLinkbase);
		}

		/// <summary> Imports the content of a specified XLink declaration from its input XLink declaration. 
		/// 
		/// </summary>
		/// <param name="">xlDecl The XLink declaration to be imported.
		/// </param>
		/// <param name="">iXlDecl The XLink declaration from which its content is imported.
		/// </param>
        public void importXLinkDecl(XLinkDecl xlDecl, XLinkDecl iXlDecl)
        {
            XBRLDocument xbrlDoc = xlDecl.OwnerDocument;

            importDocumentationHolder(xbrlDoc, xlDecl, iXlDecl);
            importTitleHolder(xbrlDoc, xlDecl, iXlDecl);

            xlDecl.Id = iXlDecl.Id;
            xlDecl.Language = iXlDecl.Language;
            // XLinkDecl does not have roleRef element
            // Hence it is stored temporarily in the HASHTABLE in RoleResolver class.
            if (iXlDecl.RoleSpecified)
            {
                // The role is only recorded when the input specified it, so an unspecified role is
                // never written as null.
                m_roleResolver.m_xlDeclToRoleMap[xlDecl] = iXlDecl.Role;
            }
            xlDecl.Title = iXlDecl.Title;

            importLinkInformations(xlDecl, iXlDecl);
        }

        /// <summary> Imports link informations from input XLink declaration.
        /// 
        /// </summary>
        /// <param name="">xlDecl The XLink declaration where the input link informations are imported.
        /// </param>
        /// <param name="">iXlDecl The input XLink declaration.
        /// </param>
        private void importLinkInformations(XLinkDecl xlDecl, XLinkDecl iXlDecl)
        {
            LinkInformationList linkInfoList = iXlDecl.LinkInformationList;
            for (int i = 0, n = linkInfoList.size(); i < n; i++)
            {
                LinkInformation linkInfo;
                LinkInformation iLinkInfo = linkInfoList.get_Renamed(i);
                if (containsKey(iLinkInfo))
                {
                    linkInfo = (LinkInformation)getValue(iLinkInfo);
                    xlDecl.addLinkInformation(linkInfo);
                }
                else
                {
                    Locator srcLocator = iLinkInfo.SrcLocator;
                    Locator destLocator = iLinkInfo.DestLocator;
                    Arc arc = iLinkInfo.Arc;
                    Locator locator1 = getLocator(xlDecl, srcLocator);
                    Locator locator2 = getLocator(xlDecl, destLocator);
                    Arc arc1 = getArc(xlDecl, arc);

                    // Link information is only built when both locators and the arc resolved.
                    // Otherwise it is reported and left out.
                    if (locator1 != null && locator2 != null && arc1 != null)
                    {
                        linkInfo = xlDecl.createLinkInformation(locator1, locator2, arc1);
                        xlDecl.addLinkInformation(linkInfo);
                        putValue(iLinkInfo, linkInfo);
                    }
                    else
                    {
                        reportError_INTERNAL_ERROR("Locator or Arc not found: " + srcLocator + ", " +
                            destLocator + ", " + arc);
                    }
                }
            }
        }

        /// <summary> Imports isolated link informations from input XLink declaration.
        /// 
        /// </summary>
        /// <param name="">taxonomySet The taxonomy set where the input isolated link informations are imported.
        /// </param>
        /// <param name="">xlDecl The XLink declaration where the input link informations are imported.
        /// </param>
        /// <param name="">iXlDecl The input XLink declaration.
        /// </param>
        private void importIsolatedLinkInformations(TaxonomySet taxonomySet, XLinkDecl xlDecl, XLinkDecl iXlDecl)
        {
            IsolatedLinkInformationList isoLinkInfoList = iXlDecl.IsolatedLinkInformationList;
            for (int i = 0, n = isoLinkInfoList.size(); i < n; i++)
            {
                IsolatedLinkInformation isoLinkInfo;
                IsolatedLinkInformation iLIsoinkInfo = isoLinkInfoList.get_Renamed(i);
                if (containsKey(iLIsoinkInfo))
                {
                    isoLinkInfo = (IsolatedLinkInformation)getValue(iLIsoinkInfo);
                    xlDecl.addIsolatedLinkInformation(isoLinkInfo);
                }
                else
                {
                    Locator iLocator = iLIsoinkInfo.Locator;
                    Anchor iAnchor = iLIsoinkInfo.Anchor;

                    Locator locator = getLocator(xlDecl, iLocator);
                    Anchor anchor = getAnchorByIAnchor(taxonomySet, iAnchor);

                    // Isolated link information needs both a locator and an anchor in the target.
                    // Otherwise it is reported and left out.
                    if (locator != null && anchor != null)
                    {
                        isoLinkInfo = xlDecl.createIsolatedLinkInformation(locator, anchor);
                        xlDecl.addIsolatedLinkInformation(isoLinkInfo);
                        putValue(iLIsoinkInfo, isoLinkInfo);
                    }
                    else
                    {
                        reportError_INTERNAL_ERROR("Locator or Anchor not found: " + iLocator + ", " +
                        iAnchor);
                    }
                }
            }
        }

        /// <summary> Gets the locator object for a specified input object.
        /// 
        /// </summary>
        /// <param name="">xlDecl The XLink declaration.
        /// </param>
        /// <param name="">iLoc The input locator used to find the corresponding locator.
        /// </param>
        /// <returns> The locator object for a specified input object.
        /// </returns>
        private Locator getLocator(XLinkDecl xlDecl, Locator iLoc)
        {
            Locator loc = null;
            if (containsKey(iLoc))
            {
                loc = (Locator)getValue(iLoc);
            }
            else
            {
                // Each locator type is created by the matching factory. The unspecified type needs
                // a user XLink declaration, so the cast fails for any other kind.
                LinkType linkType = iLoc.LocatorType;
                switch (linkType)
                {

                    case LinkType.LINK_TYPE_PRESENTATION:
                        loc = xlDecl.createPresentationLocator();
                        importPresentationLocator((PresentationLocator)loc,
                            (PresentationLocator)iLoc);
                        break;

                    case LinkType.LINK_TYPE_CALCULATION:
                        loc = xlDecl.createCalculationLocator();
                        importCalculationLocator((CalculationLocator)loc,
                            (CalculationLocator)iLoc);
                        break;

                    case LinkType.LINK_TYPE_DEFINITION:
                        loc = xlDecl.createDefinitionLocator();
                        importDefinitionLocator((DefinitionLocator)loc,
                            (DefinitionLocator)iLoc);
                        break;

                    case LinkType.LINK_TYPE_LABEL:
                        loc = xlDecl.createLabelLocator();
                        importLabelLocator((LabelLocator)loc,
                            (LabelLocator)iLoc);
                        break;

                    case LinkType.LINK_TYPE_REFERENCE:
                        loc = xlDecl.createReferenceLocator();
                        importReferenceLocator((ReferenceLocator)loc,
                            (ReferenceLocator)iLoc);
                        break;

                    case LinkType.LINK_TYPE_UNSPECIFIED:
                        loc = ((UserXLinkDecl)xlDecl).createUserLocator();
                        importUserLocator((UserLocator)loc, (UserLocator)iLoc);
                        break;

                    default:
                        reportError_INTERNAL_ERROR("Unknown locator type: " + linkType);
                        break;

                }

                // A locator of unknown type is reported and not cached, so a later request will
                // try again.
                if (loc != null)
                {
                    putValue(iLoc, loc);
                }
            }
            return loc;
        }

        /// <summary> Gets the arc object for a specified input object.
        /// 
        /// </summary>
        /// <param name="">xlDecl The XLink declaration.
        /// </param>
        /// <param name="">iArc The input arc used to find the corresponding arc.
        /// </param>
        /// <returns> The arc object for a specified input object.
        /// </returns>
        private Arc getArc(XLinkDecl xlDecl, Arc iArc)
        {
            Arc arc = null;
            if (containsKey(iArc))
            {
                arc = (Arc)getValue(iArc);
            }
            else
            {
                LinkType linkType = iArc.ArcType;
                switch (linkType)
                {

                    case LinkType.LINK_TYPE_PRESENTATION:
                        arc = xlDecl.createPresentationArc();
                        importPresentationArc((PresentationArc)arc,
                            (PresentationArc)iArc);
                        break;

                    case LinkType.LINK_TYPE_CALCULATION:
                        arc = xlDecl.createCalculationArc();
                        importCalculationArc((CalculationArc)arc,
                            (CalculationArc)iArc);
                        break;

                    case LinkType.LINK_TYPE_DEFINITION:
                        arc = xlDecl.createDefinitionArc();
                        importDefinitionArc((DefinitionArc)arc,
                            (DefinitionArc)iArc);
                        break;

                    case LinkType.LINK_TYPE_LABEL:
                        arc = xlDecl.createLabelArc();
                        importLabelArc((LabelArc)arc, (LabelArc)iArc);
                        break;

                    case LinkType.LINK_TYPE_REFERENCE:
                        arc = xlDecl.createReferenceArc();
                        importReferenceArc((ReferenceArc)arc, (ReferenceArc)iArc);
                        break;

                    // Arcs of unspecified type require a user XLink declaration.
                    case LinkType.LINK_TYPE_UNSPECIFIED:
                        arc = ((UserXLinkDecl)xlDecl).createUserArc();
                        importUserArc((UserArc)arc, (UserArc)iArc);
                        break;

                    default:
                        reportError_INTERNAL_ERROR("Unknown link type: " + linkType);
                        break;

                }

                if (arc != null)
                {
                    putValue(iArc, arc);
                }
            }
            return arc;
        }
		
		/// <summary> Imports the content of the specified input simple link props into the specified simple link props.
		/// 
		/// </summary>
		/// <param name="">linkProps the simple link props where the input simple link props is imported.
		/// </param>
		/// <param name="">iLinkProps the input simple link props.
		/// </param>
		public void  importSimpleLinkProps(SimpleLinkProps linkProps, SimpleLinkProps iLinkProps)
		{
			linkProps.Actuate = iLinkProps.Actuate;
			linkProps.Language = iLinkProps.Language;
			linkProps.Role = iLinkProps.Role;
			linkProps.Arcrole = iLinkProps.Arcrole;
			linkProps.Show = iLinkProps.Show;
			linkProps.Title = iLinkProps.Title;
			linkProps.FragmentIdentifier = iLinkProps.FragmentIdentifier;
		}
		
		/// <summary> Imports the content of the specified element declaration from the specified input element
		/// declaration.
		/// 
		/// </summary>
		/// <param name="">elemDecl the element declaration where the input element declaration is imported.
		/// </param>
		/// <param name="">iElemDecl the input element declaration.
		/// </param>
		public void  importElementDecl(ElementDecl elemDecl, ElementDecl iElemDecl)
		{
			importParticle(elemDecl, iElemDecl);
			
			elemDecl.Name = iElemDecl.Name;
			elemDecl.Id = iElemDecl.Id;
			elemDecl.setType(getNamespaceURI(iElemDecl.TypeNamespaceURI), iElemDecl.TypeLocalName);
			elemDecl.setSubstitutionGroup(getNamespaceURI(iElemDecl.SubstitutionGroupNamespaceURI),
				iElemDecl.SubstitutionGroupLocalName);
			if (iElemDecl.AbstractSpecified)
			{
				elemDecl.Abstract = iElemDecl.Abstract;
			}
			if (iElemDecl.NillableSpecified)
			{
				elemDecl.Nillable = iElemDecl.Nillable;
			}
			elemDecl.Block = iElemDecl.Block;
			elemDecl.Default = iElemDecl.Default;
			elemDecl.Final = iElemDecl.Final;
			elemDecl.Fixed = iElemDecl.Fixed;
			elemDecl.Form = iElemDecl.Form;
			
			// XBRL specific items
			elemDecl.BaseURI = iElemDecl.BaseURI;
			elemDecl.PeriodType = iElemDecl.PeriodType;
			elemDecl.Balance = iElemDecl.Balance;
			
			// User attributes are only touched when the input actually has some, so no empty list
			// is created on the target.
			if (((ElementDeclInt) iElemDecl).hasUserAttrs())
			{
				UserAttrList userAttrList = elemDecl.UserAttrs;
				UserAttrList iUserAttrList = iElemDecl.UserAttrs;
				importUserAttrList(userAttrList, iUserAttrList);
			}
            importAnnotations(elemDecl, iElemDecl);
            importContentTypes(elemDecl, iElemDecl);
            importSimpleTypes(elemDecl, iElemDecl);
		}

        /// <summary> Imports annotations from input element declaration.
        /// 
        /// </summary>
        /// <param name="">elemDecl The element declaration where the annotations are imported.
        /// </param>
        /// <param name="">iElemDecl The input element declaration.
        /// </param>
        private void importAnnotations(ElementDecl elemDecl, ElementDecl iElemDecl)
        {
            XMLSchema schema = elemDecl.OwnerXMLSchema;
            importAnnotations(schema, elemDecl, iElemDecl);
        }

        /// <summary> Imports annotations from input group.
        /// 
        /// </summary>
        /// <param name="">group The group where the annotations are imported.
        /// </param>
        /// <param name="">iGroup The input group.
        /// </param>
        private void importAnnotations(GroupDecl group, GroupDecl iGroup)
        {
            XMLSchema schema = group.OwnerXMLSchema;
            importAnnotations(schema, group, iGroup);
        }
			
        /// <summary> Imports content types from input element declaration.
        /// 
        /// </summary>
        /// <param name="">elemDecl The element declaration where the content types are imported.
        /// </param>
        /// <param name="">iElemDecl The input element declaration.
        /// </param>
        private void importContentTypes(ElementDecl elemDecl, ElementDecl iElemDecl)
        {
            XMLSchema schema = elemDecl.OwnerXMLSchema;
            ContentType iCon = iElemDecl.ContentType;
            if (iCon != null)
            {
                ContentType con;
                if (containsKey(iCon))
                {
                    con = (ContentType)getValue(iCon);
                    elemDecl.ContentType = con;
                }
                else
                {
                    con = createContentType(schema, iCon.getContentType());
                    if (con != null)
                    {
                        elemDecl.ContentType = con;
                        putValue(iCon, con);
                        if (iCon.getContentType() == ContentTypeType.CONTENT_TYPE_SIMPLE)
                        {
                            importSimpleContent((SimpleContent)con, (SimpleContent)iCon);
                        }
                        else if (iCon.getContentType() == ContentTypeType.CONTENT_TYPE_COMPLEX)
                        {
                            importComplexContent((ComplexContent)con, (ComplexContent)iCon);
                        }
                        else
                        {
                            // not reachable
                        }
                    }
                    else
                    {
                        reportError_INTERNAL_ERROR("ContentType not found: " + iCon);
                    }
                }
            }
        }

        /// <summary> Imports simple types from input element declaration.
        /// 
        /// </summary>
        /// <param name="">elemDecl The element declaration where the simple types are imported.
        /// </param>
        /// <param name="">iElemDecl The input element declaration.
        /// </param>
        private void importSimpleTypes(ElementDecl elemDecl, ElementDecl iElemDecl)
        {
            XMLSchema schema = elemDecl.OwnerXMLSchema;
            SimpleType iSim = iElemDecl.SimpleType;
            if (iSim != null)
            {
                SimpleType sim;
                if (containsKey(iSim))
                {
                    sim = (SimpleType)getValue(iSim);
                    elemDecl.SimpleType = sim;
                }
                else
                {
                    sim = schema.createSimpleType();
                    elemDecl.SimpleType = sim;
                    putValue(iSim, sim);
                    importSimpleType(sim, iSim);
                }
            }
        }
		
		/// <summary> Imports the content of the specified role type from the specified input role type.
		/// 
		/// </summary>
		/// <param name="">roleType The role type to be imported.
		/// </param>
		/// <param name="">iRoleType The input role type from which its content is imported.
		/// </param>
        public void importRoleType(RoleType roleType, RoleType iRoleType)
        {
            XMLSchema schema = roleType.OwnerXMLSchema;

            roleType.Id = iRoleType.Id;

            DefinitionList iDefnList = iRoleType.Definitions;
            for (int i = 0, n = iDefnList.size(); i < n; i++)
            {
                Definition defn;
                Definition iDefn = iDefnList.get_Renamed(i);
                if (containsKey(iDefn))
                {
                    defn = (Definition)getValue(iDefn);
                    roleType.addDefinition(defn);
                }
                else
                {
                    defn = schema.createDefinition();
                    roleType.addDefinition(defn);
                    putValue(iDefn, defn);
                    importDefinition(defn, iDefn);
                }
            }

            UsedOnList iUsedOnList = iRoleType.UsedOns;
            for (int i = 0, n = iUsedOnList.size(); i < n; i++)
            {
                UsedOn usedOn;
                UsedOn iUsedOn = iUsedOnList.get_Renamed(i);
                if (containsKey(iUsedOn))
                {
                    usedOn = (UsedOn)getValue(iUsedOn);
                    roleType.addUsedOn(usedOn);
                }
                else
                {
                    usedOn = schema.createUsedOn();
                    roleType.addUsedOn(usedOn);
                    putValue(iUsedOn, usedOn);
                    importUsedOn(usedOn, iUsedOn);
                }
            }

            // Note: Order matters. Role URI check is done after definition, used on, ... addition.
            roleType.RoleURI = iRoleType.RoleURI;

            ((RoleTypeInt)roleType).RegisteredRole = ((RoleTypeInt)iRoleType).RegisteredRole;
        }

        /// <summary> Imports the content of the specified arcrole type from the specified input arcrole type.
        /// 
        /// </summary>
        /// <param name="">arcroleType The arcrole type to be imported.
        /// </param>
        /// <param name="">iArcroleType The input arcrole type from which its content is imported.
        /// </param>
        public void importArcroleType(ArcroleType arcroleType, ArcroleType iArcroleType)
        {
            XMLSchema schema = arcroleType.OwnerXMLSchema;

            arcroleType.CyclesAllowed = iArcroleType.CyclesAllowed;
            arcroleType.Id = iArcroleType.Id;

            DefinitionList iDefnList = iArcroleType.Definitions;
            for (int i = 0, n = iDefnList.size(); i < n; i++)
            {
                Definition defn;
                Definition iDefn = iDefnList.get_Renamed(i);
                if (containsKey(iDefn))
                {
                    defn = (Definition)getValue(iDefn);
                    arcroleType.addDefinition(defn);
                }
                else
                {
                    defn = schema.createDefinition();
                    arcroleType.addDefinition(defn);
                    putValue(iDefn, defn);
                    importDefinition(defn, iDefn);
                }
            }

            UsedOnList iUsedOnList = iArcroleType.UsedOns;
            for (int i = 0, n = iUsedOnList.size(); i < n; i++)
            {
                UsedOn usedOn;
                UsedOn iUsedOn = iUsedOnList.get_Renamed(i);
                if (containsKey(iUsedOn))
                {
                    usedOn = (UsedOn)getValue(iUsedOn);
                    arcroleType.addUsedOn(usedOn);
                }
                else
                {
                    usedOn = schema.createUsedOn();
                    arcroleType.addUsedOn(usedOn);
                    putValue(iUsedOn, usedOn);
                    importUsedOn(usedOn, iUsedOn);
                }
            }

            // Note: Order matters. Arc role URI check is done after definition, used on, ... addition.
            arcroleType.ArcroleURI = iArcroleType.ArcroleURI;

            ((ArcroleTypeInt)arcroleType).RegisteredArcrole = ((ArcroleTypeInt)iArcroleType).RegisteredArcrole;
        }
		
		/// <summary> Imports the content of the specified presentation locator from the specified input presentation
		/// locator.
		/// 
		/// </summary>
		/// <param name="">loc the presentation locator where the input presentation locator is imported.
		/// </param>
		/// <param name="">arc the input presentation locator.
		/// </param>
		public void  importPresentationLocator(PresentationLocator loc, PresentationLocator iLoc)
		{
			importLocator(loc, iLoc);
		}
		
		/// <summary> Imports the content of the specified presentation arc from the specified input presentation arc.
		/// 
		/// </summary>
		/// <param name="">arc the presentation arc where the input presentation arc is imported.
		/// </param>
		/// <param name="">arc the input presentation arc.
		/// </param>
		public void  importPresentationArc(PresentationArc arc, PresentationArc iArc)
		{
			// The preferred label is held back and written by embedUnResolvedRoles at the end of
			// the import.
			m_roleResolver.m_arcToPrefLabelMap[arc] = iArc.PreferredLabel;
			importArc(arc, iArc);
		}
		
		/// <summary> Imports the content of the specified calculation locator from the specified input calculation locator.
		/// 
		/// </summary>
		/// <param name="">loc the calculation locator where the input calculation locator is imported.
		/// </param>
		/// <param name="">arc the input calculation locator.
		/// </param>
		public void  importCalculationLocator(CalculationLocator loc, CalculationLocator iLoc)
		{
			importLocator(loc, iLoc);
		}
		
		/// <summary> Imports the content of the specified calculation arc from the specified input calculation arc.
		/// 
		/// </summary>
		/// <param name="">arc the calculation arc where the input calculation arc is imported.
		/// </param>
		/// <param name="">arc the input calculation arc.
		/// </param>
		public void  importCalculationArc(CalculationArc arc, CalculationArc iArc)
		{
			if (iArc.WeightSpecified)
			{
				arc.Weight = iArc.Weight;
			}
			importArc(arc, iArc);
		}
		
		/// <summary> Imports the content of the specified definition locator from the specified input definition locator.
		/// 
		/// </summary>
		/// <param name="">loc the definition locator where the input definition locator is imported.
		/// </param>
		/// <param name="">arc the input definition locator.
		/// </param>
		public void  importDefinitionLocator(DefinitionLocator loc, DefinitionLocator iLoc)
		{
			importLocator(loc, iLoc);
		}
		
		/// <summary> Imports the content of the specified definition arc from the specified input definition arc.
		/// 
		/// </summary>
		/// <param name="">arc the definition arc where the input definition arc is imported.
		/// </param>
		/// <param name="">arc the input definition arc.
		/// </param>
		public void  importDefinitionArc(DefinitionArc arc, DefinitionArc iArc)
		{
			importArc(arc, iArc);
		}
		
		/// <summary> Imports the content of the specified label locator from the specified input label locator.
		/// 
		/// </summary>
		/// <param name="">loc the label locator where the input label locator is imported.
		/// </param>
		/// <param name="">arc the input label locator.
		/// </param>
		public void  importLabelLocator(LabelLocator loc, LabelLocator iLoc)
		{
			importLocator(loc, iLoc);
		}
		
		/// <summary> Imports the content of the specified label arc from the specified input label arc.
		/// 
		/// </summary>
		/// <param name="">arc the label arc where the input label arc is imported.
		/// </param>
		/// <param name="">arc the input label arc.
		/// </param>
		public void  importLabelArc(LabelArc arc, LabelArc iArc)
		{
			importArc(arc, iArc);
		}
		
		/// <summary> Imports the content of the specified reference locator from the specified input reference locator.
		/// 
		/// </summary>
		/// <param name="">loc the reference locator where the input reference locator is imported.
		/// </param>
		/// <param name="">arc the input reference locator.
		/// </param>
		public void  importReferenceLocator(ReferenceLocator loc, ReferenceLocator iLoc)
		{
			importLocator(loc, iLoc);
		}
		
		/// <summary> Imports the content of the specified reference arc from the specified input reference arc.
		/// 
		/// </summary>
		/// <param name="">arc the label arc where the input reference arc is imported.
		/// </param>
		/// <param name="">arc the input reference arc.
		/// </param>
		public void  importReferenceArc(ReferenceArc arc, ReferenceArc iArc)
		{
			importArc(arc, iArc);
		}
		
		/// <summary> Imports the content of the specified user locator from the specified input user locator.
		/// 
		/// </summary>
		/// <param name="">loc the user locator where the input user locator is imported.
		/// </param>
		/// <param name="">arc the input user locator.
		/// </param>
		public void  importUserLocator(UserLocator loc, UserLocator iLoc)
		{
			loc.setName(iLoc.NamespaceURI, iLoc.LocalName);
			UserAttrList userAttrList = loc.UserAttrs;
			UserAttrList iUserAttrList = iLoc.UserAttrs;
			importUserAttrList(userAttrList, iUserAttrList);
			// Only the implementation class carries a namespace prefix map. Other implementations
			// get just the name and attributes.
			if (loc is UserLocatorImpl)
			{
				((UserLocatorImpl) loc).NamespacePrefixMap = iLoc.NamespacePrefixMap;
			}
			
			importLocator(loc, iLoc);
		}
		
		/// <summary> Imports the content of the specified user arc from the specified input user arc.
		/// 
		/// </summary>
		/// <param name="">arc the user arc where the input user arc is imported.
		/// </param>
		/// <param name="">arc the input user arc.
		/// </param>
		public void  importUserArc(UserArc arc, UserArc iArc)
		{
			arc.setName(iArc.NamespaceURI, iArc.LocalName);
			if (arc is UserArcImpl)
			{
				((UserArcImpl) arc).NamespacePrefixMap = iArc.NamespacePrefixMap;
			}
			
			importArc(arc, iArc);
		}
		
		/// <summary> Imports the content of the specified locator from the specified input locator.
		/// 
		/// </summary>
		/// <param name="">loc the locator where the input locator is imported.
		/// </param>
		/// <param name="">arc the input locator.
		/// </param>
		private void  importLocator(Locator loc, Locator iLoc)
		{
			XBRLDocument xbrlDoc = loc.OwnerXLinkDecl.OwnerDocument;
			loc.Id = iLoc.Id;
			loc.Label = iLoc.Label;
			// The role is held back and set after all role types have been imported.
			m_roleResolver.m_locToRoleMap[loc] = iLoc.Role;
			loc.Title = iLoc.Title;
			importTitleHolder(xbrlDoc, loc, iLoc);
		}
		
		/// <summary> Imports the content of the specified arc from the specified input arc.
		/// 
		/// </summary>
		/// <param name="">arc the arc where the input arc is imported.
		/// </param>
		/// <param name="">arc the input arc.
		/// </param>
		private void  importArc(Arc arc, Arc iArc)
		{
			XBRLDocument xbrlDoc = arc.OwnerXLinkDecl.OwnerDocument;
			arc.Actuate = iArc.Actuate;
			// The arcrole is held back and set after all arcrole types have been imported.
			m_roleResolver.m_arcToArcroleMap[arc] = iArc.Arcrole;
			if (iArc.OrderSpecified)
			{
				arc.Order = iArc.Order;
			}
			if (iArc.PrioritySpecified)
			{
				arc.Priority = iArc.Priority;
			}
			arc.Show = iArc.Show;
			arc.Title = iArc.Title;
			if (iArc.UseSpecified)
			{
				arc.Use = iArc.Use;
			}
			importTitleHolder(xbrlDoc, arc, iArc);
			
			// User attributes are only copied when the input arc has some.
			if (((ArcInt) iArc).hasUserAttrs())
			{
				UserAttrList userAttrList = arc.UserAttrs;
				UserAttrList iUserAttrList = iArc.UserAttrs;
				importUserAttrList(userAttrList, iUserAttrList);
			}
		}
		
		/// <summary> Imports documentations from input documentation holder.
		/// 
		/// </summary>
		/// <param name="">xbrlDoc The XBRL document where the documentations are imported.
		/// </param>
		/// <param name="">holder The holder of documentations.
		/// </param>
		/// <param name="">iHolder The input holder of documentations.
		/// </param>
		private void  importDocumentationHolder(XBRLDocument xbrlDoc, DocumentationHolder holder, DocumentationHolder iHolder)
		{
            DocumentationList iDocumentationList = iHolder.Documentations;
            for (int i = 0, n = iDocumentationList.size(); i < n; i++)
            {
                Documentation documentation;
                Documentation iDocumentation = iDocumentationList.get_Renamed(i);
                if (containsKey(iDocumentation))
                {
                    documentation = (Documentation)getValue(iDocumentation);
                    holder.addDocumentation(documentation);
                }
                else
                {
                    documentation = xbrlDoc.createDocumentation();
                    holder.addDocumentation(documentation);
                    putValue(iDocumentation, documentation);
                    importDocumentation(documentation, iDocumentation);
                }
            }
		}
		
        /// <summary> Imports titles from input title holder.
        /// 
        /// </summary>
        /// <param name="">xbrlDoc The XBRL document where the titles are imported.
        /// </param>
        /// <param name="">holder The holder of titles.
        /// </param>
        /// <param name="">iHolder The input holder of titles.
        /// </param>
        private void importTitleHolder(XBRLDocument xbrlDoc, TitleHolder holder, TitleHolder iHolder)
        {
            if (iHolder.hasTitles())
            {
                TitleList iTitleList = iHolder.Titles;
                for (int i = 0, n = iTitleList.size(); i < n; i++)
                {
                    Title title;
                    Title iTitle = iTitleList.get_Renamed(i);
                    if (containsKey(iTitle))
                    {
                        title = (Title)getValue(iTitle);
                        holder.addTitle(title);
                    }
                    else
                    {
                        title = xbrlDoc.createTitle();
                        holder.addTitle(title);
                        putValue(iTitle, title);
                        importTitle(title, iTitle);
                    }
                }
            }
        }

		/// <summary> Imports the content of the specified appinfo from the specified input appinfo.
		/// 
		/// </summary>
		/// <param name="">appinfo The appinfo to be imported.
		/// </param>
		/// <param name="">iAppinfo The appinfo from which its content is imported.
		/// </param>
		public void  importAppinfo(Appinfo appinfo, Appinfo iAppinfo)
		{
			importAnnotation(appinfo, iAppinfo);
		}
		
		/// <summary> Imports the content of the specified xs:documentation from the specified input xs:documentation.
		/// 
		/// </summary>
		/// <param name="">doc The xs:documentation to be imported.
		/// </param>
		/// <param name="">iDoc The xs:documentation from which its content is imported.
		/// </param>
		public void  importXSDocumentation(XSDocumentation doc, XSDocumentation iDoc)
		{
			importAnnotation(doc, iDoc);
			doc.Language = iDoc.Language;
		}

		/// <summary> Imports the content of the specified annotation from the specified input annotation.
		/// 
		/// </summary>
		/// <param name="">annotation The annotation to be imported.
		/// </param>
		/// <param name="">iDoc The annotation from which its content is imported.
		/// </param>
		private void  importAnnotation(Annotation annotation, Annotation iAnnotation)
		{
			// Element content is copied in preference to string content. If neither is present,
			// only the source is set.
			if (((DocumentFragmentHolder) iAnnotation).hasElements())
			{
				annotation.AnnotationElements = copy(iAnnotation.AnnotationElements);
			}
			else if (((DocumentFragmentHolder) iAnnotation).hasString())
			{
				annotation.AnnotationElementsAsString = iAnnotation.AnnotationElementsAsString;
			}
			annotation.Source = iAnnotation.Source;
		}

		/// <summary> Imports the content of the specified user attribute list from the specified input user attribute list.
		/// 
		/// </summary>
		/// <param name="">userAttrList The user attribute list where the input user attribute list is imported.
		/// </param>
		/// <param name="">iUserAttrList The input user attribute list.
		/// </param>
		public void  importUserAttrList(UserAttrList userAttrList, UserAttrList iUserAttrList)
		{
			for (int i = 0, n = iUserAttrList.Length; i < n; i++)
			{
				String namespaceURI = getNamespaceURI(iUserAttrList.getNamespaceURI(i));
				String localName = iUserAttrList.getLocalName(i);
				String value = iUserAttrList.getValue(i);
				// An attribute that already exists on the target is kept. Input values never
				// overwrite it.
				if (userAttrList.getIndex(namespaceURI, localName) < 0)
				{
					userAttrList.setAttribute(namespaceURI, localName, value);
				}
			}
		}

        /// <summary> Imports the content of the specified simple content from the specified input simple content.
        /// 
        /// </summary>
        /// <param name="">simpleContent The simple content where the input simple content is imported.
        /// </param>
        /// <param name="">iSimpleContent The input simple conent.
        /// </param>
        public void importSimpleContent(SimpleContent simpleContent, SimpleContent iSimpleContent)
        {
            XMLSchema schema = simpleContent.OwnerXMLSchema;
            importContentType(simpleContent, iSimpleContent);
            SimpleType iSim = iSimpleContent.ChildSimpleType;
            SimpleType sim;
            if (iSim != null)
            {
                if (containsKey(iSim))
                {
                    sim = (SimpleType)getValue(iSim);
                    simpleContent.ChildSimpleType = sim;
                }
                else
                {
                    sim = schema.createSimpleType();
                    simpleContent.ChildSimpleType = sim;
                    putValue(iSim, sim);
                    importSimpleType(sim, iSim);
                }
            }

            FacetList facetList = iSimpleContent.Facets;
            for (int i = 0, n = facetList.size(); i < n; i++)
            {
                Facet iFacet = facetList.get_Renamed(i);
                Facet facet = getFacet(schema, iFacet);
                if (facet != null)
                {
                    simpleContent.addFacet(facet);
                }
                else
                {
                    reportError_INTERNAL_ERROR("Facet not found: " + iFacet);
                }
            }
        }

        /// <summary> Imports the content of the specified complex content from the specified input complex content.
        /// 
        /// </summary>
        /// <param name="">complexContent The complex content where the input complex content is imported.
        /// </param>
        /// <param name="">iComplexContent The input complex conent.
        /// </param>
        public void importComplexContent(ComplexContent complexContent, ComplexContent iComplexContent)
        {
            XMLSchema schema = complexContent.OwnerXMLSchema;
            complexContent.MixedOfComplexType = iComplexContent.MixedOfComplexType;
            complexContent.MixedOfComplexContent = iComplexContent.MixedOfComplexContent;
            importContentType(complexContent, iComplexContent);
            ModelGroup iMod = iComplexContent.ModelGroup;
            ModelGroup mod;
            if (iMod != null)
            {
                mod = getModelGroup(schema, iMod);
                complexContent.ModelGroup = mod;
            }

            GroupRef iGroupRef = iComplexContent.GroupRef;
            if (iGroupRef != null)
            {
                GroupRef groupRef = null;
                if (containsKey(iGroupRef))
                {
                    groupRef = (GroupRef)getValue(iGroupRef);
                    complexContent.GroupRef = groupRef;
                }
                else
                {
                    groupRef = schema.createGroupRef();
                    complexContent.GroupRef = groupRef;
                    putValue(iGroupRef, groupRef);
                    importGroupRef(groupRef, iGroupRef);
                }
            }
        }

        /// <summary> Imports the content of the specified definition from the specified input definition.
        /// 
        /// </summary>
        /// <param name="">definition The definition where the input definition is imported.
        /// </param>
        /// <param name="">iDefinition The input definition.
        /// </param>
        public void importDefinition(Definition definition, Definition iDefinition)
        {
            definition.Value = iDefinition.Value;
        }

        /// <summary> Imports the content of the specified used-on from the specified input used-on.
        /// 
        /// </summary>
        /// <param name="">usedOn The used-on where the input used_on is imported.
        /// </param>
        /// <param name="">iUsedOn The input used-on.
        /// </param>
        public void importUsedOn(UsedOn usedOn, UsedOn iUsedOn)
        {
            usedOn.setValue(getNamespaceURI(iUsedOn.NamespaceURI), iUsedOn.LocalName);
        }

        /// <summary> Imports the content of the specified documentation from the specified input documentation.
        /// 
        /// </summary>
        /// <param name="">doc The documentation where the input documentation is imported.
        /// </param>
        /// <param name="">iDoc The input documentation.
        /// </param>
        public void importDocumentation(Documentation doc, Documentation iDoc)
        {
            doc.Language = iDoc.Language;
            doc.Value = iDoc.Value;
            UserAttrList userAttrList = doc.UserAttrs;
            UserAttrList iUserAttrList = iDoc.UserAttrs;
            importUserAttrList(userAttrList, iUserAttrList);
        }

        /// <summary> Imports the content of the specified title from the specified input title.
        /// 
        /// </summary>
        /// <param name="">title The title where the input title is imported.
        /// </param>
        /// <param name="">iTitle The input title.
        /// </param>
        public void importTitle(Title title, Title iTitle)
        {
            title.Language = iTitle.Language;
            title.setName(getNamespaceURI(iTitle.NamespaceURI), iTitle.LocalName);
            // As with annotations, element content is copied in preference to string content.
            if (((DocumentFragmentHolder) iTitle).hasElements())
            {
                title.TitleElements = copy(iTitle.TitleElements);
            }
            else if (((DocumentFragmentHolder) iTitle).hasString())
            {
                title.TitleElementsAsString = iTitle.TitleElementsAsString;
            }
        }


        /// <summary> Imports the content of the specified content type from the specified input content type.
        /// 
        /// </summary>
        /// <param name="">conType The content type where the input content type is imported.
        /// </param>
        /// <param name="">iConType The input content type.
        /// </param>
        private void importContentType(ContentType conType, ContentType iConType)
        {
            XMLSchema schema = conType.OwnerXMLSchema;
            importDerivedType(conType, iConType);
            conType.Extension = iConType.Extension;

            AttrDeclList iAttrDeclList = iConType.AttrDecls;
            for (int i = 0, n = iAttrDeclList.size(); i < n; i++)
            {
                AttrDecl attrDecl;
                AttrDecl iAttrDecl = iAttrDeclList.get_Renamed(i);
                if (containsKey(iAttrDecl))
                {
                    attrDecl = (AttrDecl)getValue(iAttrDecl);
                    conType.addAttrDecl(attrDecl);
                }
                else
                {
                    attrDecl = schema.createAttrDecl();
                    conType.addAttrDecl(attrDecl);
                    putValue(iAttrDecl, attrDecl);
                    importAttrDecl(attrDecl, iAttrDecl);
                }
            }

            AnyAttr iAnyAttr = iConType.AnyAttr;
            AnyAttr anyAttr;
            if (iAnyAttr != null)
            {
                if (containsKey(iAnyAttr))
                {
                    anyAttr = (AnyAttr)getValue(iAnyAttr);
                    conType.AnyAttr = anyAttr;
                }
                else
                {
                    anyAttr = schema.createAnyAttr();
                    conType.AnyAttr = anyAttr;
                    putValue(iAnyAttr, anyAttr);
                    importAnyAttr(anyAttr, iAnyAttr);
                }
            }

            AttrGroupRefList iAttrGroupRefList = iConType.AttrGroupRefs;
            for (int i = 0, n = iAttrGroupRefList.size(); i < n; i++)
            {
                AttrGroupRef attrGroupRef;
                AttrGroupRef iAttrGroupRef = iAttrGroupRefList.get_Renamed(i);
                if (containsKey(iAttrGroupRef))
                {
                    attrGroupRef = (AttrGroupRef)getValue(iAttrGroupRef);
                    conType.addAttrGroupRef(attrGroupRef);
                }
                else
                {
                    attrGroupRef = schema.createAttrGroupRef();
                    conType.addAttrGroupRef(attrGroupRef);
                    putValue(iAttrGroupRef, attrGroupRef);
                    importAttrGroupRef(attrGroupRef, iAttrGroupRef);
                }
            }
        }

        /// <summary> Imports the content of the specified derived type from the specified input derived type.
        /// 
        /// </summary>
        /// <param name="">derType The derived type where the input derived type is imported.
        /// </param>
        /// <param name="">iDerType The input derived type.
        /// </param>
        private void importDerivedType(DerivedType derType, DerivedType iDerType)
        {
            derType.setBase(getNamespaceURI(iDerType.BaseNamespaceURI), iDerType.BaseLocalName);
            derType.Name = iDerType.Name;

            UserAttrList userAttrList = derType.UserAttrs;
            UserAttrList iUserAttrList = iDerType.UserAttrs;
            importUserAttrList(userAttrList, iUserAttrList);

            importAnnotations(derType, iDerType);
        }

        /// <summary> Imports annotations from input content type.
        /// 
        /// </summary>
        /// <param name="">derType The content type where the annotations are imported.
        /// </param>
        /// <param name="">iCon The input content type.
        /// </param>
        private void importAnnotations(DerivedType derType, DerivedType iDerType)
        {
            XMLSchema schema = derType.OwnerXMLSchema;
            importAnnotations(schema, derType, iDerType);
        }

        /// <summary> Imports annotations from input attribute declaration.
        /// 
        /// </summary>
        /// <param name="">attrDecl The attribute declaration where the annotations are imported.
        /// </param>
        /// <param name="">iAttrDecl The input attribute declaration.
        /// </param>
        private void importAnnotations(AttrDecl attrDecl, AttrDecl iAttrDecl)
        {
            XMLSchema schema = attrDecl.OwnerXMLSchema;
            importAnnotations(schema, attrDecl, iAttrDecl);
        }

        /// <summary> Imports annotations from input attribute group.
        /// 
        /// </summary>
        /// <param name="">attrGroup The attribute group where the annotations are imported.
        /// </param>
        /// <param name="">iAttrGroup The input attribute group.
        /// </param>
        private void importAnnotations(AttrGroupDecl attrGroup, AttrGroupDecl iAttrGroup)
        {
            XMLSchema schema = attrGroup.OwnerXMLSchema;
            importAnnotations(schema, attrGroup, iAttrGroup);
        }

        /// <summary> Imports annotations from input annotation holder.
        /// 
        /// </summary>
        /// <param name="">schema The XML schema where the annotations are imported.
        /// </param>
        /// <param name="">annHolder The holder of annotations.
        /// </param>
        /// <param name="">iAnnHolder The input holder of annotations.
        /// </param>
        private void importAnnotations(XMLSchema schema, AnnotationHolder annHolder, AnnotationHolder iAnnHolder)
        {
            AnnotationList iAnnList = iAnnHolder.Annotations;
            for (int i = 0, n = iAnnList.size(); i < n; i++)
            {
                Annotation iAnn = iAnnList.get_Renamed(i);
                if (containsKey(iAnn))
                {
                    Annotation ann = (Annotation)getValue(iAnn);
                    annHolder.addAnnotation(ann);
                }
                else
                {
                    if (iAnn.AnnotationType == AnnotationType.ANNOTATION_TYPE_APPINFO)
                    {
                        Appinfo appinfo = schema.createAppinfo();
                        annHolder.addAnnotation(appinfo);
                        putValue(iAnn, appinfo);
                        importAppinfo(appinfo, (Appinfo)iAnn);
                    }
                    else if (iAnn.AnnotationType == AnnotationType.ANNOTATION_TYPE_DOCUMENTATION)
                    {
                        XSDocumentation doc = schema.createXSDocumentation();
                        annHolder.addAnnotation(doc);
                        putValue(iAnn, doc);
                        importXSDocumentation(doc, (XSDocumentation)iAnn);
                    }
                }
            }
        }

        /// <summary> Imports the content of the specified relation link from the specified input relation link.
        /// 
        /// </summary>
        /// <param name="">taxonomySet the taxonomy set where the input relation link is imported.
        /// </param>
        /// <param name="">relLink The relation link where the input relation link is imported.
        /// </param>
        /// <param name="">iRelLink The input relation link.
        /// </param>
        public void importRelationLink(TaxonomySet taxonomySet, RelationLink relLink, RelationLink iRelLink)
        {
            Anchor anchor;
            {
                Anchor iAnchor = iRelLink.Anchor;
                // An input link with no anchor keeps the target link's current anchor. A target
                // link that already has an anchor is never re-anchored.
                anchor = (iAnchor != null ? getAnchorByIAnchor(taxonomySet, iAnchor) : relLink.Anchor);
                if (anchor == null && iAnchor != null)
                {
                    reportError_ERROR_ANCHOR_NOT_FOUND_IN_IMPORTING_TAXONOMY_SET(iAnchor);
                }
            }
            if (relLink.Anchor == null)
            {
                relLink.Anchor = anchor;
            }

            LinkList iChildList = iRelLink.Children;
            for (int i = 0, n = iChildList.size(); i < n; i++)
            {
                RelationLink iChild = (RelationLink) iChildList.get_Renamed(i);
                RelationLink child = getRelationLink(taxonomySet, iChild);
                bool addedToParents = false;

                LinkInformationList iLinkInfoList = iRelLink.getLinkInformationList(iChild);
                int j = 0, m = iLinkInfoList.size();
                while (j < m)
                {
                    LinkInformation iLinkInfo = iLinkInfoList.get_Renamed(j);
                    // Link information from a document marked to be skipped is ignored, unless
                    // that document was also processed by this importer.
                    if (isSkipLinkInformation(iLinkInfo) && !isProcLinkInformation(iLinkInfo))
                    {
                        j++; continue;
                    }
                    LinkInformation linkInfo = (LinkInformation)getValue(iLinkInfo);
                    if (linkInfo == null)
                    {
                        reportError_INTERNAL_ERROR("Link information not found: " + iLinkInfo);
                    }
                    else
                    {
                        // The child is attached to this parent at most once per child. Every
                        // further piece of link information only adds an arc between the same
                        // pair.
                        if (!addedToParents && !child.Parents.contains(relLink))
                        {
                            relLink.addChild(child);
                            addedToParents = true;
                        }
                        relLink.addLinkInformation(child, linkInfo);
                    }
                    j++;

                }
            }
        }

        /// <summary> Reports an error on failure to find anchors.
        /// 
        /// </summary>
        /// <param name="">iAnchor anchor to find.
        /// </param>
        private void reportError_ERROR_ANCHOR_NOT_FOUND_IN_IMPORTING_TAXONOMY_SET(Anchor iAnchor)
        {
            if (iAnchor.AnchorType == AnchorType.ANCHOR_TYPE_ELEMENT_DECL)
            {
                ElementDecl iElemDecl = (ElementDecl)iAnchor;
                String namespaceURI = iElemDecl.Namespace;
                String localName = iElemDecl.Name;
                reportError_ERROR_ANCHOR_NOT_FOUND_IN_IMPORTING_TAXONOMY_SET(namespaceURI, localName);
            }
            else
            {
                String namespaceURI = XBRLUtils.getNamespace(iAnchor);
                String localName = XBRLUtils.getName(iAnchor);
                reportError_ERROR_ANCHOR_IN_LINKBASE_NOT_FOUND_IN_IMPORTING_TAXONOMY_SET(namespaceURI, localName);
            }
        }

        /// <summary> Gets the relation link object for a specified input object.
        /// 
        /// </summary>
        /// <param name="">taxonomySet The taxonomy set.
        /// </param>
        /// <param name="">iRelLink The input relation link used to find the corresponding relation link.
        /// </param>
        /// <returns> The relation link object for a specified input object.
        /// </returns>
        private RelationLink getRelationLink(TaxonomySet taxonomySet, RelationLink iRelLink)
        {
            RelationLink relLink = null;
            if (containsKey(iRelLink))
            {
                relLink = (RelationLink)getValue(iRelLink);
            }
            else
            {
                Anchor iAnchor = iRelLink.Anchor;
                Anchor anchor = getAnchorByIAnchor(taxonomySet, iAnchor);
                LinkType linkType = iRelLink.LinkType;

                // An existing target link with the same type and anchor is reused and extended.
                // Only when none exists is a new, unrooted link created.
                relLink = (anchor != null ? taxonomySet.getRelationLinkByAnchor(linkType, anchor) : null);

                if (relLink != null)
                {
                    putValue(iRelLink, relLink);
                    importRelationLink(taxonomySet, relLink, iRelLink);
                }
                else
                {
                    relLink = taxonomySet.createRelationLink(linkType);
                    putValue(iRelLink, relLink);
                    importRelationLink(taxonomySet, relLink, iRelLink);
                }
            }
            return relLink;
        }

        /// <summary> Imports the content of the specified resource link from the specified input resource link.
        /// 
        /// </summary>
        /// <param name="">taxonomySet the taxonomy set where the input resource link is imported.
        /// </param>
        /// <param name="">resLink The resource link where the input resource link is imported.
        /// </param>
        /// <param name="">iResLink The input resource link.
        /// </param>
        public void importResourceLink(TaxonomySet taxonomySet, ResourceLink resLink, ResourceLink iResLink)
        {
            AnchorList iAnchorList = iResLink.Anchors;
            int i = 0, n = iAnchorList.size();
            while (i < n)
            {
                Anchor iAnchor = iAnchorList.get_Renamed(i);
                Anchor anchor = getAnchorByIAnchor(taxonomySet, iAnchor);
                // The anchor has no counterpart in the target set. It is reported, and its
                // resources are skipped.
                if (anchor == null)
                {
                    reportError_ERROR_ANCHOR_NOT_FOUND_IN_IMPORTING_TAXONOMY_SET(iAnchor);
                }
                else
                {
                    // Anchors without resources use the shared empty list, so the loop below runs
                    // zero times.
                    ResourceList iResList = (iResLink.hasResources(iAnchor) ? iResLink.getResources(iAnchor) : EMPTY_RESOURCE_LIST);
                    int j = 0, m = iResList.size();
                    while (j < m)
                    {
                        Resource iRes = iResList.get_Renamed(j);
                        Resource res = getResource(taxonomySet, anchor,
                            XBRLUtils.getRelatedTaxonomySet(iResLink), iAnchor, iRes);
                        if (res == null)
                        {
                            reportError_INTERNAL_ERROR("Resource not found: " + iRes);
                        }
                        else
                        {
                            bool added = false;
                            LinkInformationList iLinkInfoList = iResLink.getLinkInformationList(iAnchor, iRes);
                            int k = 0, l = iLinkInfoList.size();
                            while (k < l)
                            {
                                LinkInformation iLinkInfo = iLinkInfoList.get_Renamed(k);
                                // As for relation links, link information from skipped documents
                                // is ignored unless the document was also processed.
                                if (isSkipLinkInformation(iLinkInfo) && !isProcLinkInformation(iLinkInfo))
                                {
                                    k++; continue;
                                }
                                LinkInformation linkInfo = (LinkInformation)getValue(iLinkInfo);
                                if (linkInfo == null)
                                {
                                    reportError_INTERNAL_ERROR("Linkinformation not found: " + iLinkInfo);
                                }
                                else
                                {
                                    // The resource is added under the anchor only once. Later link
                                    // information for the same anchor and resource is attached to
                                    // the existing entry.
                                    if (!added && (!resLink.hasResources(anchor) || !resLink.getResources(anchor).contains(res)))
                                    {
                                        resLink.addResource(anchor, res);
                                        added = true;
                                    }
                                    resLink.addLinkInformation(anchor, res, linkInfo);
                                }
                                k++;
                            }
                        }
                        j++;
                    }
                }
                i++;
            }
        }
		
		/// <summary> Gets the resource object for a specified input anchor and input resource.
		/// 
		/// </summary>
		/// <param name="">taxonomySet The taxonomy set where the input object belongs.
		/// </param>
		/// <param name="">anchor The anchor to which the resource belongs.
		/// </param>
		/// <param name="">iTaxonomySet The input TaxonomySet.
		/// </param>
		/// <param name="">iAnchor The input anchor.
		/// </param>
		/// <param name="">iRes The input resource.
		/// </param>
		/// <returns>The resource object for a specified input anchor and input resource.
		/// </returns>
		private Resource getResource(TaxonomySet taxonomySet, Anchor anchor, TaxonomySet iTaxonomySet, Anchor iAnchor, Resource iRes)
		{
			Resource res = null;
            if (containsKey(iRes))
            {
                res = (Resource)getValue(iRes);
            }
            else
            {
                if (iRes.ResourceType == ResourceEnumType.RESOURCE_TYPE_LABEL)
                {
                    res = getLabel(taxonomySet, anchor, iTaxonomySet, iAnchor, (Label)iRes);
                    putValue(iRes, res);
                    ResourceLink ancResLink = taxonomySet.LabelLink;
                    // Content is copied only when the label is not already attached to the anchor.
                    // A reused existing label keeps its content.
                    if (!(ancResLink.hasResources(anchor) && ancResLink.getResources(anchor).contains(res)))
                    {
                        importLabel((Label)res, (Label)iRes);
                    }
                }
                else if (iRes.ResourceType == ResourceEnumType.RESOURCE_TYPE_REFERENCE)
                {
                    res = getReference(taxonomySet, anchor, iTaxonomySet, iAnchor, (Reference)iRes);
                    putValue(iRes, res);
                    ResourceLink ancResLink = taxonomySet.ReferenceLink;
                    // Content is copied only when the reference is not already attached to the
                    // anchor. A reused existing reference keeps its content.
                    if (!(ancResLink.hasResources(anchor) && ancResLink.getResources(anchor).contains(res)))
                    {
                        importReference(taxonomySet, (Reference)res, (Reference)iRes);
                    }
                }
                else
                {
                    reportError_INTERNAL_ERROR("Unknown resource type: " + iRes.ResourceType);
                }
            }
			return res;
		}
		
		/// <summary> Gets the label object for a specified input anchor and input label.
		/// 
		/// </summary>
		/// <param name="">taxonomySet The taxonomy set where the input label belongs.
		/// </param>
		/// <param name="">anchor The anchor to which the label belongs.
		/// </param>
		/// <param name="">iTaxonomySet The input TaxonomySet.
		/// </param>
		/// <param name="">iAnchor The input anchor.
		/// </param>
		/// <param name="">iLabel The input label.
		/// </param>
		/// <returns>The label object for a specified input anchor and input label.
		/// </returns>
		private Label getLabel(TaxonomySet taxonomySet, Anchor anchor, TaxonomySet iTaxonomySet, Anchor iAnchor, Label iLabel)
		{
            LinkInformationList linkInfoList = iTaxonomySet.LabelLink.getLinkInformationList(iAnchor, iLabel);
            // If the label's first link information comes from a document this importer copies, a
            // fresh label is always made. Only labels from skipped documents are matched against
            // existing labels on the target anchor.
            if (linkInfoList.size() > 0 && (!isSkipLinkInformation(linkInfoList.get_Renamed(0)) || isProcLinkInformation(linkInfoList.get_Renamed(0))))
            {
                // Anyway add
                return taxonomySet.createLabel();
            }

            // An existing label on the same anchor that equals the input is reused, so merged sets
            // do not get duplicate labels.
            ResourceLink ancResLink = taxonomySet.LabelLink;
            ResourceList resList = (ancResLink.hasResources(anchor) ? ancResLink.getResources(anchor) : EMPTY_RESOURCE_LIST);
            for (int i = 0, n = resList.size(); i < n; i++)
            {
                Label res = (Label)resList.get_Renamed(i);
                if (XBRLUtils.equals(res, iLabel))
                {
                    return res;
                }
            }
            return taxonomySet.createLabel();
		}
		
		/// <summary> Gets the reference object for a specified input anchor and input reference.
		/// 
		/// </summary>
		/// <param name="">taxonomySet The taxonomy set where the input label belongs.
		/// </param>
		/// <param name="">anchor The anchor to which the reference belongs.
		/// </param>
		/// <param name="">iTaxonomySet The input TaxonomySet.
		/// </param>
		/// <param name="">iAnchor The input anchor.
		/// </param>
		/// <param name="">iRef The input reference.
		/// </param>
		/// <returns>The reference object for a specified input anchor and input reference.
		/// </returns>
		private Reference getReference(TaxonomySet taxonomySet, Anchor anchor, TaxonomySet iTaxonomySet, Anchor iAnchor, Reference iRef)
		{
            LinkInformationList linkInfoList = iTaxonomySet.ReferenceLink.getLinkInformationList(iAnchor, iRef);
            // The rule is the same as for labels. A fresh reference is made when the first link
            // information comes from a copied document. Otherwise an equal existing reference is
            // reused.
            if (linkInfoList.size() > 0 && (!isSkipLinkInformation(linkInfoList.get_Renamed(0)) || isProcLinkInformation(linkInfoList.get_Renamed(0))))
            {
                // Anyway add
                return taxonomySet.createReference();
            }

            ResourceLink ancResLink = taxonomySet.ReferenceLink;
            ResourceList resList = (ancResLink.hasResources(anchor) ? ancResLink.getResources(anchor) : EMPTY_RESOURCE_LIST);
            for (int i = 0, n = resList.size(); i < n; i++)
            {
                Reference res = (Reference)resList.get_Renamed(i);
                if (XBRLUtils.equals(res, iRef))
                {
                    return res;
                }
            }
            return taxonomySet.createReference();
		}
		
		/// <summary> Imports the content of the specified label from the specified input label.
		/// 
		/// </summary>
		/// <param name="">label The label where the input label is imported.
		/// </param>
		/// <param name="">iLabel The input label.
		/// </param>
		public void  importLabel(Label label, Label iLabel)
		{
			// As with annotations, element content is copied in preference to string content.
			if (((DocumentFragmentHolder) iLabel).hasElements())
			{
				label.LabelElements = copy(iLabel.LabelElements);
			}
			else if (((DocumentFragmentHolder) iLabel).hasString())
			{
				label.LabelElementsAsString = iLabel.LabelElementsAsString;
			}
			importResource(label, iLabel);
		}
		
		/// <summary> Imports the content of the specified reference from the specified input reference.
		/// 
		/// </summary>
		/// <param name="">taxonomySet The TaxonomySet where the input reference is imported.
		/// </param>
		/// <param name="">ref The reference where the input reference is imported.
		/// </param>
		/// <param name="">iRef The input reference.
		/// </param>
		public void  importReference(TaxonomySet taxonomySet, Reference ref_Renamed, Reference iRef)
		{
			importResource(ref_Renamed, iRef);
            PartList iPartList = iRef.Parts;
            for (int i = 0, n = iPartList.size(); i < n; i++)
            {
                Part part;
                Part iPart = iPartList.get_Renamed(i);
                if (containsKey(iPart))
                {
                    part = (Part)getValue(iPart);
                    ref_Renamed.addPart(part);
                }
                else
                {
                    part = taxonomySet.createPart();
                    ref_Renamed.addPart(part);
                    putValue(iPart, part);
                    importPart(part, iPart);
                }
            }
		}
		
		/// <summary> Imports the content of the specified resource from the specified input resource.
		/// 
		/// </summary>
		/// <param name="">res The resource where the input resource is imported.
		/// </param>
		/// <param name="">iRes The input resource.
		/// </param>
		private void  importResource(Resource res, Resource iRes)
		{
			res.Language = iRes.Language;
		}
		
		/// <summary> Imports the content of the specified part from the specified input part.
		/// 
		/// </summary>
		/// <param name="">part The part where the input part is imported.
		/// </param>
		/// <param name="">iPart The input part.
		/// </param>
		public void  importPart(Part part, Part iPart)
		{
			part.setName(getNamespaceURI(iPart.NamespaceURI), iPart.LocalName);
			part.Value = iPart.Value;
		}
		
		/// <summary> Imports the content of the specified user resource from the specified input user resource.
		/// 
		/// </summary>
		/// <param name="">res The user resource where the input user resource is imported.
		/// </param>
		/// <param name="">iRes The input user resource.
		/// </param>
		public void  importUserResource(UserResource res, UserResource iRes)
		{
			importResource(res, iRes);
			res.setName(iRes.NamespaceURI, iRes.LocalName);
			res.ChildNodes = copy(iRes.ChildNodes);
		}
		
		/// <summary> Gets the facet object for a specified input object.
		/// 
		/// </summary>
		/// <param name="">schema The XML schema where the input facet belongs.
		/// </param>
		/// <param name="">iFacet The input facet used to find the corresponding facet.
		/// </param>
		/// <returns> The facet object for a specified input object.
		/// </returns>
		private Facet getFacet(XMLSchema schema, Facet iFacet)
		{
			Facet facet = null;
			if (containsKey(iFacet))
			{
				facet = (Facet) getValue(iFacet);
			}
			else
			{
				if (iFacet.FacetType == FacetType.FACET_TYPE_ENUMERATION)
				{
					facet = schema.createEnumeration();
					importEnumeration((Enumeration) facet, (Enumeration) iFacet);
				}
				else if (iFacet.FacetType == FacetType.FACET_TYPE_FRACTION_DIGITS)
				{
					facet = schema.createFractionDigits();
					importFractionDigits((FractionDigits) facet, (FractionDigits) iFacet);
				}
				else if (iFacet.FacetType == FacetType.FACET_TYPE_LENGTH)
				{
					facet = schema.createLength();
					importLength((Length) facet, (Length) iFacet);
				}
				else if (iFacet.FacetType == FacetType.FACET_TYPE_MAX_EXCLUSIVE)
				{
					facet = schema.createMaxExclusive();
					importMaxExclusive((MaxExclusive) facet, (MaxExclusive) iFacet);
				}
				else if (iFacet.FacetType == FacetType.FACET_TYPE_MAX_INCLUSIVE)
				{
					facet = schema.createMaxInclusive();
					importMaxInclusive((MaxInclusive) facet, (MaxInclusive) iFacet);
				}
				else if (iFacet.FacetType == FacetType.FACET_TYPE_MAX_LENGTH)
				{
					facet = schema.createMaxLength();
					importMaxLength((MaxLength) facet, (MaxLength) iFacet);
				}
				else if (iFacet.FacetType == FacetType.FACET_TYPE_MIN_EXCLUSIVE)
				{
					facet = schema.createMinExclusive();
					importMinExclusive((MinExclusive) facet, (MinExclusive) iFacet);
				}
				else if (iFacet.FacetType == FacetType.FACET_TYPE_MIN_INCLUSIVE)
				{
					facet = schema.createMinInclusive();
					importMinInclusive((MinInclusive) facet, (MinInclusive) iFacet);
				}
				else if (iFacet.FacetType == FacetType.FACET_TYPE_MIN_LENGTH)
				{
					facet = schema.createMinLength();
					importMinLength((MinLength) facet, (MinLength) iFacet);
				}
				else if (iFacet.FacetType == FacetType.FACET_TYPE_PATTERN)
				{
					facet = schema.createPattern();
					importPattern((Pattern) facet, (Pattern) iFacet);
				}
				else if (iFacet.FacetType == FacetType.FACET_TYPE_TOTAL_DIGITS)
				{
					facet = schema.createTotalDigits();
					importTotalDigits((TotalDigits) facet, (TotalDigits) iFacet);
				}
				else if (iFacet.FacetType == FacetType.FACET_TYPE_WHITE_SPACE)
				{
					facet = schema.createWhiteSpace();
					importWhiteSpace((WhiteSpace) facet, (WhiteSpace) iFacet);
				}
				else
				{
					reportError_INTERNAL_ERROR("Unknown facet type: " + iFacet.FacetType);
				}
				
				// Unknown facet types are reported and not cached, and the caller reports the
				// facet as not found.
				if (facet != null)
				{
					putValue(iFacet, facet);
				}
			}
			return facet;
		}
		
		/// <summary> Imports the content of the specified enumeration from the specified input enumeration.
		/// 
		/// </summary>
		/// <param name="">facet The enumeration where the input enumeration is imported.
		/// </param>
		/// <param name="">iFacet The input enumeration.
		/// </param>
		public void  importEnumeration(Enumeration facet, Enumeration iFacet)
		{
			importFacet(facet, iFacet);
		}
		
		/// <summary> Imports the content of the specified fraction digits from the specified input fraction digits.
		/// 
		/// </summary>
		/// <param name="">facet The fraction digits where the input fraction digits is imported.
		/// </param>
		/// <param name="">iFacet The input fraction digits.
		/// </param>
		public void  importFractionDigits(FractionDigits facet, FractionDigits iFacet)
		{
			importFacet(facet, iFacet);
			if (iFacet.FixedSpecified)
			{
				facet.Fixed = iFacet.Fixed;
			}
		}
		
		/// <summary> Imports the content of the specified length from the specified input length.
		/// 
		/// </summary>
		/// <param name="">facet The length where the input length is imported.
		/// </param>
		/// <param name="">iFacet The input length.
		/// </param>
		public void  importLength(Length facet, Length iFacet)
		{
			importFacet(facet, iFacet);
			if (iFacet.FixedSpecified)
			{
				facet.Fixed = iFacet.Fixed;
			}
		}
		
		/// <summary> Imports the content of the specified max exclusive from the specified input max exclusive.
		/// 
		/// </summary>
		/// <param name="">facet The max exclusive where the input max exclusive is imported.
		/// </param>
		/// <param name="">iFacet The input max exclusive.
		/// </param>
		public void  importMaxExclusive(MaxExclusive facet, MaxExclusive iFacet)
		{
			importFacet(facet, iFacet);
			if (iFacet.FixedSpecified)
			{
				facet.Fixed = iFacet.Fixed;
			}
		}
		
		/// <summary> Imports the content of the specified max inclusive from the specified input max inclusive.
		/// 
		/// </summary>
		/// <param name="">facet The max inclusive where the input max inclusive is imported.
		/// </param>
		/// <param name="">iFacet The input max inclusive.
		/// </param>
		public void  importMaxInclusive(MaxInclusive facet, MaxInclusive iFacet)
		{
			importFacet(facet, iFacet);
			if (iFacet.FixedSpecified)
			{
				facet.Fixed = iFacet.Fixed;
			}
		}
		
		/// <summary> Imports the content of the specified max length from the specified input max length.
		/// 
		/// </summary>
		/// <param name="">facet The max length where the input max length is imported.
		/// </param>
		/// <param name="">iFacet The input max length.
		/// </param>
		public void  importMaxLength(MaxLength facet, MaxLength iFacet)
		{
			importFacet(facet, iFacet);
			if (iFacet.FixedSpecified)
			{
				facet.Fixed = iFacet.Fixed;
			}
		}
		
		/// <summary> Imports the content of the specified min exclusive from the specified input min exclusive.
		/// 
		/// </summary>
		/// <param name="">facet The min exclusive where the input min exclusive is imported.
		/// </param>
		/// <param name="">iFacet The input min exclusive.
		/// </param>
		public void  importMinExclusive(MinExclusive facet, MinExclusive iFacet)
		{
			importFacet(facet, iFacet);
			if (iFacet.FixedSpecified)
			{
				facet.Fixed = iFacet.Fixed;
			}
		}
		
		/// <summary> Imports the content of the specified min inclusive from the specified input min inclusive.
		/// 
		/// </summary>
		/// <param name="">facet The min inclusive where the input min inclusive is imported.
		/// </param>
		/// <param name="">iFacet The input min inclusive.
		/// </param>
		public void  importMinInclusive(MinInclusive facet, MinInclusive iFacet)
		{
			importFacet(facet, iFacet);
			if (iFacet.FixedSpecified)
			{
				facet.Fixed = iFacet.Fixed;
			}
		}
		
		/// <summary> Imports the content of the specified min length from the specified input min length.
		/// 
		/// </summary>
		/// <param name="">facet The min length where the input min length is imported.
		/// </param>
		/// <param name="">iFacet The input min length.
		/// </param>
		public void  importMinLength(MinLength facet, MinLength iFacet)
		{
			importFacet(facet, iFacet);
			if (iFacet.FixedSpecified)
			{
				facet.Fixed = iFacet.Fixed;
			}
		}
		
		/// <summary> Imports the content of the specified pattern from the specified input pattern.
		/// 
		/// </summary>
		/// <param name="">facet The pattern where the input pattern is imported.
		/// </param>
		/// <param name="">iFacet The input pattern.
		/// </param>
		public void  importPattern(Pattern facet, Pattern iFacet)
		{
			importFacet(facet, iFacet);
		}
		
		/// <summary> Imports the content of the specified total digits from the specified input total digits.
		/// 
		/// </summary>
		/// <param name="">facet The total digits where the input total digits is imported.
		/// </param>
		/// <param name="">iFacet The input total digits.
		/// </param>
		public void  importTotalDigits(TotalDigits facet, TotalDigits iFacet)
		{
			importFacet(facet, iFacet);
			if (iFacet.FixedSpecified)
			{
				facet.Fixed = iFacet.Fixed;
			}
		}
		
		/// <summary> Imports the content of the specified white space from the specified input white space.
		/// 
		/// </summary>
		/// <param name="">facet The white space where the input white space is imported.
		/// </param>
		/// <param name="">iFacet The input white space.
		/// </param>
		public void  importWhiteSpace(WhiteSpace facet, WhiteSpace iFacet)
		{
			importFacet(facet, iFacet);
			if (iFacet.FixedSpecified)
			{
				facet.Fixed = iFacet.Fixed;
			}
		}
		
		/// <summary> Imports the content of the specified facet from the specified input facet.
		/// 
		/// </summary>
		/// <param name="">facet The facet where the input facet is imported.
		/// </param>
		/// <param name="">iFacet The input facet.
		/// </param>
		private void  importFacet(Facet facet, Facet iFacet)
		{
			facet.Value = iFacet.Value;
		}
		
		/// <summary> Gets the model group object for a specified input model group.
		/// 
		/// </summary>
		/// <param name="">schema The XML schema where the input model groupt belongs.
		/// </param>
		/// <param name="">iModelGroup The input model group used to find the corresponding model group.
		/// </param>
		/// <returns> The model group object for a specified input object.
		/// </returns>
		private ModelGroup getModelGroup(XMLSchema schema, ModelGroup iModelGroup)
		{
            return (ModelGroup)getParticle(schema, iModelGroup);
		}
		
		/// <summary> Gets the particle object for a specified input particle.
		/// 
		/// </summary>
		/// <param name="">schema The XML schema where the input particle belongs.
		/// </param>
		/// <param name="">iParticle The target input particle.
		/// </param>
		/// <returns> The particle object for a specified input particle.
		/// </returns>
        private Particle getParticle(XMLSchema schema, Particle iParticle)
        {
            Particle particle = null;
            if (containsKey(iParticle))
            {
                particle = (Particle)getValue(iParticle);
            }
            else
            {
                if (iParticle.ParticleType == ParticleEnumType.PARTICLE_TYPE_CHOICE)
                {
                    particle = schema.createChoice();
                    importChoice(schema, (Choice)particle, (Choice)iParticle);
                }
                else if (iParticle.ParticleType == ParticleEnumType.PARTICLE_TYPE_SEQUENCE)
                {
                    particle = schema.createSequence();
                    importSequence(schema, (Sequence)particle, (Sequence)iParticle);
                }
                else if (iParticle.ParticleType == ParticleEnumType.PARTICLE_TYPE_ALL)
                {
                    particle = schema.createAll();
                    importAll(schema, (All)particle, (All)iParticle);
                }
                else if (iParticle.ParticleType == ParticleEnumType.PARTICLE_TYPE_ELEMENT_REF)
                {
                    particle = schema.createElementRef();
                    importElementRef((ElementRef)particle, (ElementRef)iParticle);
                }
                else if (iParticle.ParticleType == ParticleEnumType.PARTICLE_TYPE_ELEMENT_DECL)
                {
                    particle = schema.createElementDecl();
                    importElementDecl((ElementDecl)particle, (ElementDecl)iParticle);
                }
                else if (iParticle.ParticleType == ParticleEnumType.PARTICLE_TYPE_ANY)
                {
                    particle = schema.createAny();
                    importAny((Any)particle, (Any)iParticle);
                }
                else if (iParticle.ParticleType == ParticleEnumType.PARTICLE_TYPE_GROUP_REF)
                {
                    particle = schema.createGroupRef();
                    importGroupRef((GroupRef)particle, (GroupRef)iParticle);
                }
                else
                {
                    reportError_INTERNAL_ERROR("Unknown particle type: " + iParticle.ParticleType);
                }

                // Unknown particle types are reported and not cached.
                if (particle != null)
                {
                    putValue(iParticle, particle);
                }
            }
            return particle;
        }
		
		/// <summary> Imports the content of the specified all from the specified input all.
		/// 
		/// </summary>
		/// <param name="">particle The all from the specified input all.
		/// </param>
		/// <param name="">iParticle The all where the input all is imported.
		/// </param>
		public void  importAll(XMLSchema schema, All particle, All iParticle)
		{
			importModelGroup(schema, particle, iParticle);
		}
		
		/// <summary> Imports the content of the specified sequence from the specified input sequence.
		/// 
		/// </summary>
		/// <param name="">particle The sequence from the specified input sequence.
		/// </param>
		/// <param name="">iParticle The sequence where the input sequence is imported.
		/// </param>
		public void  importSequence(XMLSchema schema, Sequence particle, Sequence iParticle)
		{
			importModelGroup(schema, particle, iParticle);
		}
		
		/// <summary> Imports the content of the specified choice from the specified input choice.
		/// 
		/// </summary>
		/// <param name="">particle The choice from the specified input choice.
		/// </param>
		/// <param name="">iParticle The choice where the input choice is imported.
		/// </param>
		public void  importChoice(XMLSchema schema, Choice particle, Choice iParticle)
		{
			importModelGroup(schema, particle, iParticle);
		}

        /// <summary> Imports the content of the specified element reference.
        /// 
        /// </summary>
        /// <param name="">particle The element reference from the specified input element reference.
        /// </param>
        /// <param name="">iParticle The element reference where the input element reference is imported.
        /// </param>
        public void importElementRef(ElementRef particle, ElementRef iParticle)
        {
            importParticle(particle, iParticle);
            ElementDecl iElemDecl = iParticle.ElementDecl;
            if (iElemDecl != null)
            {
                ElementDecl elemDecl = (ElementDecl)getValue(iElemDecl);
                if (elemDecl == null)
                {
                    String namespaceURI = getNamespaceURI(iElemDecl.Namespace);
                    // A declaration in an XBRL-ignorable namespace has no copy in the target, so
                    // the input declaration itself is referenced. Any other unmapped declaration
                    // is reported and the reference is left null.
                    if (XBRLStringManager.isXbrlIgnorableNsURI(namespaceURI))
                    {
                        elemDecl = iElemDecl;
                    }
                    else
                    {
                        String localName = iElemDecl.Name;
                        reportError_ERROR_ANCHOR_NOT_FOUND_IN_IMPORTING_TAXONOMY_SET(namespaceURI, localName);
                    }
                }
                particle.ElementDecl = elemDecl;
            }
        }

        /// <summary> Reports an error on failure to find anchors.
        /// 
        /// </summary>
        /// <param name="">namespaceURI namespace URI of the anchor to find.
        /// </param>
        /// <param name="">localName local name of the anchor to find.
        /// </param>
        private void reportError_ERROR_ANCHOR_NOT_FOUND_IN_IMPORTING_TAXONOMY_SET(String namespaceURI,
            String localName)
        {
            XBRLErrorHandlerUtil.error(m_errHandler, new XBRLProcessorException(
                13065, new String[]{namespaceURI, localName, namespaceURI}, null));
        }

        /// <summary> Reports an error on failure to find anchors in linkbases.
        /// 
        /// </summary>
        /// <param name="">namespaceURI namespace URI of the anchor to find.
        /// </param>
        /// <param name="">localName local name of the anchor to find.
        /// </param>
        private void reportError_ERROR_ANCHOR_IN_LINKBASE_NOT_FOUND_IN_IMPORTING_TAXONOMY_SET(String namespaceURI,
            String localName)
        {
            XBRLErrorHandlerUtil.error(m_errHandler, new XBRLProcessorException(
                13066, new String[] { namespaceURI, localName }, null));
        }

		/// <summary> Imports the content of the specified ModelGroup from the specified input ModelGroup.
		/// 
		/// </summary>
		/// <param name="">particle The group where the input schema is imported.
		/// </param>
		private void  importModelGroup(XMLSchema schema, ModelGroup particle, ModelGroup iParticle)
		{
			importParticle(particle, iParticle);
			
			ParticleList iParticleList = iParticle.ParticlesEx;
            for (int i = 0, n = iParticleList.size(); i < n; i++)
            {
                Particle iPart = iParticleList.get_Renamed(i);
                Particle part = getParticle(schema, iPart);
                if (part != null)
                {
                    particle.addParticle(part);
                }
                else
                {
                    reportError_INTERNAL_ERROR("Particle not found: " + iPart);
                }
            }
		}
		
		/// <summary> Imports the content of the specified any.
		/// 
		/// </summary>
		/// <param name="">particle The any from the specified input any.
		/// </param>
		/// <param name="">iParticle The any where the input any is imported.
		/// </param>
		public void  importAny(Any particle, Any iParticle)
		{
			if (iParticle.NamespaceSpecified)
			{
				particle.Namespace = iParticle.Namespace;
			}
			if (iParticle.ProcessContentsSpecified)
			{
				particle.ProcessContents = iParticle.ProcessContents;
			}
			importParticle(particle, iParticle);
		}
		
		/// <summary> Imports the content of the specified group from the specified input group.
		/// 
		/// </summary>
		/// <param name="">group The group where the input group is imported.
		/// </param>
		/// <param name="">iGroup The input group.
		/// </param>
		public void  importGroupDecl(GroupDecl group, GroupDecl iGroup)
		{
			XMLSchema schema = group.OwnerXMLSchema;
			group.Name = iGroup.Name;
			ModelGroup iMod = iGroup.ModelGroup;
			if (iMod != null)
			{
				ModelGroup mod = getModelGroup(schema, iMod);
				group.ModelGroup = mod;
			}
			
			importAnnotations(group, iGroup);
		}
		
		/// <summary> Imports the content of the specified group reference from the specified
		/// input group reference.
		/// 
		/// </summary>
		/// <param name="">particle The group reference where the input group reference is imported.
		/// </param>
		/// <param name="">iParticle The input group reference.
		/// </param>
        public void importGroupRef(GroupRef particle, GroupRef iParticle)
        {
            importParticle(particle, iParticle);
            GroupDecl iGroupDecl = iParticle.GroupDecl;
            if (iGroupDecl != null)
            {
                GroupDecl groupDecl = (GroupDecl)getValue(iGroupDecl);
                if (groupDecl == null)
                {
                    String namespaceURI = getNamespaceURI(iGroupDecl.Namespace);
                    // A group in an XBRL-ignorable namespace is referenced as the input object.
                    // Otherwise an unmapped group is reported and the reference is set to null.
                    if (XBRLStringManager.isXbrlIgnorableNsURI(namespaceURI))
                    {
                        groupDecl = iGroupDecl;
                    }
                    else
                    {
                        String localName = iGroupDecl.Name;
                        reportError_ERROR_ANCHOR_NOT_FOUND_IN_IMPORTING_TAXONOMY_SET(namespaceURI, localName);
                    }
                }
                particle.GroupDecl = groupDecl;
            }
        }
		
		/// <summary> Imports the content of the specified attribute group from the specified input attribute group.
		/// 
		/// </summary>
		/// <param name="">attrGroup The attribute group where the input attribute group is imported.
		/// </param>
		/// <param name="">iAttrGroup The input attribute group.
		/// </param>
        public void importAttrGroupDecl(AttrGroupDecl attrGroup, AttrGroupDecl iAttrGroup)
        {
            XMLSchema schema = attrGroup.OwnerXMLSchema;
            attrGroup.Name = iAttrGroup.Name;

            AttrDeclList iAttrDeclList = iAttrGroup.AttrDecls;
            for (int i = 0, n = iAttrDeclList.size(); i < n; i++)
            {
                AttrDecl attrDecl;
                AttrDecl iAttrDecl = iAttrDeclList.get_Renamed(i);
                if (containsKey(iAttrDecl))
                {
                    attrDecl = (AttrDecl)getValue(iAttrDecl);
                    attrGroup.addAttrDecl(attrDecl);
                }
                else
                {
                    attrDecl = schema.createAttrDecl();
                    attrGroup.addAttrDecl(attrDecl);
                    putValue(iAttrDecl, attrDecl);
                    importAttrDecl(attrDecl, iAttrDecl);
                }
            }

            AnyAttr iAnyAttr = iAttrGroup.AnyAttr;
            AnyAttr anyAttr;
            if (iAnyAttr != null)
            {
                if (containsKey(iAnyAttr))
                {
                    anyAttr = (AnyAttr)getValue(iAnyAttr);
                    attrGroup.AnyAttr = anyAttr;
                }
                else
                {
                    anyAttr = schema.createAnyAttr();
                    attrGroup.AnyAttr = anyAttr;
                    putValue(iAnyAttr, anyAttr);
                    importAnyAttr(anyAttr, iAnyAttr);
                }
            }

            AttrGroupRefList iAttrGroupRefList = iAttrGroup.AttrGroupRefs;
            for (int i = 0, n = iAttrGroupRefList.size(); i < n; i++)
            {
                AttrGroupRef attrGroupRef;
                AttrGroupRef iAttrGroupRef = iAttrGroupRefList.get_Renamed(i);
                if (containsKey(iAttrGroupRef))
                {
                    attrGroupRef = (AttrGroupRef)getValue(iAttrGroupRef);
                    attrGroup.addAttrGroupRef(attrGroupRef);
                }
                else
                {
                    attrGroupRef = schema.createAttrGroupRef();
                    attrGroup.addAttrGroupRef(attrGroupRef);
                    putValue(iAttrGroupRef, attrGroupRef);
                    importAttrGroupRef(attrGroupRef, iAttrGroupRef);
                }
            }

            importAnnotations(attrGroup, iAttrGroup);
        }

        /// <summary> Imports the content of the specified attribute group reference from the specified input
        /// attribute group reference.
        /// 
        /// </summary>
        /// <param name="">attrGroup The attribute group reference where the input attribute group reference 
        /// is imported.
        /// </param>
        /// <param name="">iAttrGroup The input attribute group reference.
        /// </param>
        public void importAttrGroupRef(AttrGroupRef attrGroupRef, AttrGroupRef iAttrGroupRef)
        {
            AttrGroupDecl iAttrGroupDecl = iAttrGroupRef.AttrGroupDecl;
            if (iAttrGroupDecl != null)
            {
                AttrGroupDecl attrGroupDecl = (AttrGroupDecl)getValue(iAttrGroupDecl);
                if (attrGroupDecl == null)
                {
                    String namespaceURI = getNamespaceURI(iAttrGroupDecl.Namespace);
                    // An attribute group in an XBRL-ignorable namespace is referenced as the input
                    // object. Otherwise an unmapped group is reported and the reference is set to
                    // null.
                    if (XBRLStringManager.isXbrlIgnorableNsURI(namespaceURI))
                    {
                        attrGroupDecl = iAttrGroupDecl;
                    }
                    else
                    {
                        String localName = iAttrGroupDecl.Name;
                        reportError_ERROR_ANCHOR_NOT_FOUND_IN_IMPORTING_TAXONOMY_SET(namespaceURI, localName);
                    }
                }
                attrGroupRef.AttrGroupDecl = attrGroupDecl;
            }
        }

        /// <summary> Imports the content of the specified particle from the specified input particle.
        /// 
        /// </summary>
        /// <param name="">particle The particle where the input particle is imported.
        /// </param>
        /// <param name="">iParticle The input particle.
        /// </param>
        private void importParticle(Particle particle, Particle iParticle)
        {
            if (iParticle.MaxOccursSpecified)
            {
                particle.MaxOccurs = iParticle.MaxOccurs;
            }
            if (iParticle.MinOccursSpecified)
            {
                particle.MinOccurs = iParticle.MinOccurs;
            }
        }

        /// <summary> Imports the content of the specified any attribute from the specified input any attribute.
        /// 
        /// </summary>
        /// <param name="">anyAttr The any attribute where the input any attribute is imported.
        /// </param>
        /// <param name="">iAnyAttr The input any attribute.
        /// </param>
        public void importAnyAttr(AnyAttr anyAttr, AnyAttr iAnyAttr)
        {
            if (iAnyAttr.NamespaceSpecified)
            {
                anyAttr.Namespace = iAnyAttr.Namespace;
            }
            if (iAnyAttr.ProcessContentsSpecified)
            {
                anyAttr.ProcessContents = iAnyAttr.ProcessContents;
            }
        }
		
		/// <summary> Imports the content of the specified attribute declaration from the specified input
		/// attribute declaration.
		/// 
		/// </summary>
		/// <param name="">attrDecl the attribute declaration where the input attribute declaration is imported.
		/// </param>
		/// <param name="">iAttrDecl the input attribute declaration.
		/// </param>
		public void  importAttrDecl(AttrDecl attrDecl, AttrDecl iAttrDecl)
		{
			XMLSchema schema = attrDecl.OwnerXMLSchema;
			attrDecl.Default = iAttrDecl.Default;
			attrDecl.Fixed = iAttrDecl.Fixed;
			attrDecl.Form = iAttrDecl.Form;
			attrDecl.Name = iAttrDecl.Name;
			attrDecl.Id = iAttrDecl.Id;
			attrDecl.setRef(getNamespaceURI(iAttrDecl.RefNamespaceURI), iAttrDecl.RefLocalName);
			attrDecl.setType(getNamespaceURI(iAttrDecl.TypeNamespaceURI), iAttrDecl.TypeLocalName);
			if (iAttrDecl.UseSpecified)
			{
				attrDecl.Use = iAttrDecl.Use;
			}
			SimpleType iSimpleType = iAttrDecl.SimpleType;
			if (iSimpleType != null)
			{
				SimpleType simpleType;
				if (containsKey(iSimpleType))
				{
					simpleType = (SimpleType) getValue(iSimpleType);
					attrDecl.SimpleType = simpleType;
				}
				else
				{
					simpleType = schema.createSimpleType();
					attrDecl.SimpleType = simpleType;
					putValue(iSimpleType, simpleType);
					importSimpleType(simpleType, iSimpleType);
				}
			}
			
			importAnnotations(attrDecl, iAttrDecl);
		}
		
		/// <summary> Imports the content of the specified simple type from the specified input simple type.
		/// 
		/// </summary>
		/// <param name="">simpleType the simple type where the input simple type is imported.
		/// </param>
		/// <param name="">iSimpleType the input simple type.
		/// </param>
		public void  importSimpleType(SimpleType simpleType, SimpleType iSimpleType)
		{
			XMLSchema schema = simpleType.OwnerXMLSchema;
			importDerivedType(simpleType, iSimpleType);
			
			SimpleType iChildSimpleType = iSimpleType.ChildSimpleType;
			SimpleType childSimpleType;
			if (iChildSimpleType != null)
			{
				if (containsKey(iChildSimpleType))
				{
					childSimpleType = (SimpleType) getValue(iChildSimpleType);
					simpleType.ChildSimpleType = childSimpleType;
				}
				else
				{
					childSimpleType = schema.createSimpleType();
					simpleType.ChildSimpleType = childSimpleType;
					putValue(iChildSimpleType, childSimpleType);
					importSimpleType(childSimpleType, iChildSimpleType);
				}
			}
			
			FacetList iFacetList = iSimpleType.Facets;
			for (int i = 0, n = iFacetList.size(); i < n; i++)
			{
				Facet iFacet = iFacetList.get_Renamed(i);
				Facet facet = getFacet(schema, iFacet);
				if (facet != null)
				{
					simpleType.addFacet(facet);
				}
				else
				{
					reportError_INTERNAL_ERROR("Facet not found: " + iFacet);
				}
			}
		}

        /// <summary> Reports an internal error.
        /// 
        /// </summary>
        /// <param name="">mes message to process.
        /// </param>
        private void reportError_INTERNAL_ERROR(String mes)
        {
            XBRLErrorHandlerUtil.error(m_errHandler, new XBRLProcessorException(
                0, new String[]{mes}, null));
        }

        /// <summary> Registers XBRL documents to be skipped during importing.
        /// 
        /// </summary>
        /// <param name="">taxonomySet The target taxonomy set.
        /// </param>
        /// <param name="">iSchema The input schema.
        /// </param>
        /// <param name="">path An ArrayList object to detect circular references.
        /// </param>
        private void registSkipXBRLDocuments(TaxonomySet taxonomySet, XMLSchema iSchema, ArrayList path)
        {
            // This is a cycle guard for schemas that include or import each other. The path is
            // popped in the finally block.
            if (path.Contains(iSchema))
                return;
            path.Add(iSchema);
            try
            {
                registSkipXBRLDocument(iSchema);

                XBRLDocumentList incSchemaList = iSchema.IncludedSchemas;
                int i = 0, n = incSchemaList.size();
                while (i < n)
                {
                    XMLSchema iIncSchema = (XMLSchema)incSchemaList.get_Renamed(i);
                    registSkipXBRLDocuments(taxonomySet, iIncSchema, path);
                    i++;
                }

                XBRLDocumentList baseSchemaList = iSchema.BaseSchemas;
                int j = 0, m = baseSchemaList.size();
                while (j < m)
                {
                    XMLSchema iBaseSchema = (XMLSchema)baseSchemaList.get_Renamed(j);
                    String namespaceURI = getNamespaceURI(iBaseSchema.TargetNamespace);
                    // A base schema is only marked as skipped when the target already has a schema
                    // for its remapped namespace. Otherwise it will be copied.
                    if (namespaceURI != null && taxonomySet.getXMLSchema(namespaceURI) != null)
                    {
                        registSkipXBRLDocuments(taxonomySet, iBaseSchema, path);
                    }
                    j++;
                }

                for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_REFERENCE; linkType++)
                {
                    XBRLDocumentList linkbaseList = iSchema.getLinkbases(linkType);
                    int k = 0, l = linkbaseList.size();
                    while (k < l)
                    {
                        Linkbase iLinkbase = (Linkbase)linkbaseList.get_Renamed(k);
                        SimpleLinkProps iSimpleLinkProps = iSchema.getLinkbaseRefProps(linkType, iLinkbase);
                        // Linkbases of unspecified type are skipped only when they were referenced
                        // with linkbaseRef properties. Typed linkbases are always skipped.
                        if (linkType != LinkType.LINK_TYPE_UNSPECIFIED || iSimpleLinkProps != null)
                        {
                            registSkipXBRLDocument(iLinkbase);
                        }
                        k++;
                    }
                }
            }
            finally
            {
                Support.Support.StackPop(path);
            }
        }

        /// <summary> Adds an input XBRL document to #skipLinkbaseSet.
        /// 
        /// </summary>
        /// <param name="">iXbrlDoc The input XBRL document to be added.
        /// </param>
        private void registSkipXBRLDocument(XBRLDocument iXbrlDoc)
        {
            m_skipLinkbaseSet.Add(iXbrlDoc);
        }

        /// <summary> Determines whether the specified input XBRL document is skipped.
        /// 
        /// </summary>
        /// <param name="">iXbrlDoc The input XBRL document to be checked.
        /// </param>
        /// <returns> The boolean value shows whether the specified XBRL document is skipped or not.
        /// </returns>
        private bool isSkipXBRLDocument(XBRLDocument iXbrlDoc)
        {
            return m_skipLinkbaseSet.Contains(iXbrlDoc);
        }

        /// <summary> Determines whether the specified input link information is skipped.
        /// 
        /// </summary>
        /// <param name="">iLinkInfo The input link information to be checked.
        /// </param>
        /// <returns> The boolean value shows whether the specified link information is skipped or not.
        /// </returns>
        private bool isSkipLinkInformation(LinkInformation iLinkInfo)
        {
            // A link information counts as skipped when the document owning its arc was merged
            // instead of copied.
            return isSkipXBRLDocument(iLinkInfo.Arc.OwnerXLinkDecl.OwnerDocument);
        }

        /// <summary> Adds an input XBRL document to #procLinkbaseSet.
        /// 
        /// </summary>
        /// <param name="">iXbrlDoc The input XBRL document to be processed.
        /// </param>
        private void registProcXBRLDocument(XBRLDocument iXbrlDoc)
        {
            m_procLinkbaseSet.Add(iXbrlDoc);
        }

        /// <summary> Determines whether the specified input XBRL document is processed.
        /// 
        /// </summary>
        /// <param name="">iXbrlDoc The input XBRL document to be checked.
        /// </param>
        /// <returns> The boolean value shows whether the specified input XBRL document is processed or not.
        /// </returns>
        private bool isProcXBRLDocument(XBRLDocument iXbrlDoc)
        {
            return m_procLinkbaseSet.Contains(iXbrlDoc);
        }

        /// <summary> Determines whether the specified input link information is processed.
        /// 
        /// </summary>
        /// <param name="">iLinkInfo The input link information to be checked.
        /// </param>
        /// <returns> The boolean value shows whether the specified input link information is processed or not.
        /// </returns>
        private bool isProcLinkInformation(LinkInformation iLinkInfo)
        {
            return isProcXBRLDocument(iLinkInfo.Arc.OwnerXLinkDecl.OwnerDocument);
        }

        /// <summary> Registers relation links to take info maps from anchors and definition locators to relation links.
        /// 
        /// </summary>
        /// <param name="">taxonomySet the taxonomy set where relation links are searched and registered.
        /// </param>
        private void registRelationLinksToMap(TaxonomySet taxonomySet)
        {
            for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_DEFINITION; linkType++)
            {
                LinkList rootRelLinkList = taxonomySet.getRootRelationLinks(linkType);
                for (int i = 0, n = rootRelLinkList.size(); i < n; i++)
                {
                    RelationLink relLink = (RelationLink)rootRelLinkList.get_Renamed(i);
                    registRelationLinksToMap(relLink, new HashSetSupport());
                }
            }
        }

        /// <summary> Registers relation links to take info maps from anchors and definition locators to relation links.
        /// 
        /// </summary>
        /// <param name="">relLink relation link to process.
        /// </param>
        /// <param name="">path A Set object to detect circular references.
        /// </param>
        private void registRelationLinksToMap(RelationLink relLink, HashSetSupport path)
        {
            // A set of visited links guards against cycles in the relation link tree.
            if (path.Contains(relLink))
                return;
            path.Add(relLink);

            LinkType linkType = relLink.LinkType;

            Anchor anchor = relLink.Anchor;
            if (anchor != null)
            {
                // There is one map per link type, indexed by (int)linkType. The four maps are
                // meant for the link types the loops use, from LINK_TYPE_UNSPECIFIED through
                // LINK_TYPE_DEFINITION. A later link with the same anchor replaces the earlier
                // entry.
                m_anchorToRelLinkMaps[(int)linkType][anchor] = relLink;
            }

            LinkList childList = relLink.Children;
            for (int i = 0, n = childList.size(); i < n; i++)
            {
                RelationLink child = (RelationLink)childList.get_Renamed(i);
                registRelationLinksToMap(child, path);
            }
        }

        /// <summary> Gets the relation link for a specified link type and anchor.
        /// 
        /// </summary>
        /// <param name="">anchor anchor.
        /// </param>
        /// <param name="">linkType link type.
        /// </param>
        /// <returns> The relation link for a specified link type and anchor.
        /// </returns>
        private RelationLink getRelationLinkByAnchor(Anchor anchor, LinkType linkType)
        {
            if (anchor == null)
                return null;
            return (RelationLink)m_anchorToRelLinkMaps[(int)linkType][anchor];
        }

        /// <summary> Registers element declarations to take info map from an input element declaration.
        /// 
        /// </summary>
        /// <param name="">taxonomySet the taxonomy set where element declarations are searched.
        /// </param>
        private void registElementDeclToMap(TaxonomySet taxonomySet)
        {
            // This replaces the whole map, so it reflects the spec version set at the time it is
            // called.
            m_elemDeclMap = XMLSchemaUtils.createElementDeclMap(taxonomySet, m_specVersion);
        }

        /// <summary> Registers the specified XML schema and its descendants.
        /// 
        /// </summary>
        /// <param name="">schema XML schema to register.
        /// </param>
        /// <param name="">iSchema The input XML schema.
        /// </param>
        private void registSchemaAndDescendants(XMLSchema schema, XMLSchema iSchema)
        {
            registSchemaAndDescendants(schema, iSchema, new ArrayList());
        }

        /// <summary> Registers the specified XML schema and its descendants.
        /// 
        /// </summary>
        /// <param name="">schema XML schema to register.
        /// </param>
        /// <param name="">iSchema The input XML schema.
        /// </param>
        /// <param name="">path An ArrayList object to detect circular references.
        /// </param>
        private void registSchemaAndDescendants(XMLSchema schema, XMLSchema iSchema, ArrayList path)
        {
            // This is a cycle guard for mutually referencing schemas. The path is popped in the
            // finally block.
            if (path.Contains(schema))
                return;
            String namespaceURI = getNamespaceURI(iSchema.getTargetNamespaceOfIncludingSchema());
            // Schemas whose including namespace is XBRL-ignorable are not registered or descended
            // into.
            if (XBRLStringManager.isXbrlIgnorableNsURI(namespaceURI))
                return;
            path.Add(schema);
            try
            {
                TaxonomySet taxonomySet = schema.OwnerTaxonomySet;

                XBRLDocumentList icSchemaList = schema.BaseSchemas;
                XBRLDocumentList iIcSchemaList = iSchema.BaseSchemas;
                int j = 0, m = iIcSchemaList.size();
                while (j < m)
                {
                    XMLSchema iIcSchema = (XMLSchema)iIcSchemaList.get_Renamed(j);
                    XMLSchema icSchema = null;
                    // Target and input lists are paired by position only when their sizes match.
                    // The pairing is also dropped if the target namespace differs, and the schema
                    // is then looked up by remapped namespace.
                    if (icSchemaList.size() == iIcSchemaList.size())
                    {
                        icSchema = (XMLSchema)icSchemaList.get_Renamed(j);
                    }
                    if (icSchema == null || !XBRLUtils.equals(icSchema.TargetNamespace, getNamespaceURI(iIcSchema.TargetNamespace)))
                    {
                        icSchema = (iIcSchema.TargetNamespace != null ? taxonomySet.getXMLSchema(getNamespaceURI(iIcSchema.TargetNamespace)) : null);
                    }
                    if (icSchema != null)
                    {
                        putValue(iIcSchema, icSchema);
                        registSchemaAndDescendants(icSchema, iIcSchema, path);
                    }
                    j++;
                }

                XBRLDocumentList schemaList = schema.IncludedSchemas;
                XBRLDocumentList iSchemaList = iSchema.IncludedSchemas;
                int k = 0, n = iSchemaList.size();
                while (k < n)
                {
                    XMLSchema iXsdSchema = (XMLSchema)iSchemaList.get_Renamed(k);
                    XMLSchema xsdSchema = null;
                    if (schemaList.size() == iSchemaList.size())
                    {
                        xsdSchema = (XMLSchema)schemaList.get_Renamed(k);
                    }
                    if (xsdSchema == null || !XBRLUtils.equals(xsdSchema.TargetNamespace, getNamespaceURI(iXsdSchema.TargetNamespace)))
                    {
                        xsdSchema = (iXsdSchema.TargetNamespace != null ? taxonomySet.getXMLSchema(getNamespaceURI(iXsdSchema.TargetNamespace)) : null);
                    }
                    if (xsdSchema != null)
                    {
                        putValue(iXsdSchema, xsdSchema);
                        registSchemaAndDescendants(xsdSchema, iXsdSchema, path);
                    }
                    k++;
                }

                for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_REFERENCE; linkType++)
                {
                    XBRLDocumentList linkbaseList = schema.getLinkbases(linkType);
                    XBRLDocumentList iLlinkbaseList = iSchema.getLinkbases(linkType);
                    int l = 0, p = iLlinkbaseList.size();
                    while (l < p)
                    {
                        Linkbase iLinkbase = (Linkbase)iLlinkbaseList.get_Renamed(l);
                        Linkbase linkbase = null;
                        if (linkbaseList.size() == iLlinkbaseList.size())
                        {
                            linkbase = (Linkbase)linkbaseList.get_Renamed(l);
                        }
                        // A positional pairing is kept only if both system ids name the same URI.
                        // Otherwise the linkbase is looked up by the input system id.
                        if (linkbase == null || !Util.Utils.isSameURI(linkbase.SystemId, iLinkbase.SystemId))
                        {
                            linkbase = (iLinkbase.SystemId != null ? ((TaxonomySetImpl)taxonomySet).getLinkbaseBySystemId(iLinkbase.SystemId) : null);
                        }
                        if (linkbase != null)
                        {
                            putValue(iLinkbase, linkbase);
                        }
                        l++;
                    }
                }

                ElementDeclList elemDeclList = schema.ElementDecls;
                ElementDeclList iElemDeclList = iSchema.ElementDecls;
                int q = 0, r = iElemDeclList.size();
                while (q < r)
                {
                    ElementDecl iElemDecl = iElemDeclList.get_Renamed(q);
                    ElementDecl elemDecl = null;
                    // Element declarations are paired by position when the counts match. Otherwise
                    // they are looked up by name. An input declaration with no name and no
                    // positional partner stays unmapped.
                    if (elemDeclList.size() == iElemDeclList.size())
                    {
                        elemDecl = elemDeclList.get_Renamed(q);
                    }
                    if (elemDecl == null)
                    {
                        elemDecl = (iElemDecl.Name != null ? schema.getElementDeclByName(iElemDecl.Name) : null);
                    }
                    if (elemDecl != null)
                    {
                        putValue(iElemDecl, elemDecl);
                    }
                    q++;
                }

                GroupDeclList grpList = schema.GroupDecls;
                GroupDeclList iGrpList = iSchema.GroupDecls;
                int s = 0, t = iGrpList.size();
                while (s < t)
                {
                    GroupDecl iGroup = iGrpList.get_Renamed(s);
                    GroupDecl group = null;
                    // Groups are paired by position when the counts match, and otherwise looked up
                    // by name.
                    if (grpList.size() == iGrpList.size())
                    {
                        group = grpList.get_Renamed(s);
                    }
                    if (group == null)
                    {
                        group = (iGroup.Name != null ? schema.getGroupDeclByName(iGroup.Name) : null);
                    }
                    if (group != null)
                    {
                        putValue(iGroup, group);
                    }
                    s++;
                }

                AttrGroupDeclList attrGrpList = schema.AttrGroupDecls;
                AttrGroupDeclList iAttrGrpList = iSchema.AttrGroupDecls;
                int u = 0, v = iAttrGrpList.size();
                while (u < v)
                {
                    AttrGroupDecl iAttrGroup = iAttrGrpList.get_Renamed(u);
                    AttrGroupDecl attrGroup = null;
                    // Attribute groups are paired by position when the counts match, and otherwise
                    // looked up by name.
                    if (attrGrpList.size() == iAttrGrpList.size())
                    {
                        attrGroup = attrGrpList.get_Renamed(u);
                    }
                    if (attrGroup == null)
                    {
                        attrGroup = (iAttrGroup.Name != null ? schema.getAttrGroupDeclByName(iAttrGroup.Name) : null);
                    }
                    if (attrGroup != null)
                    {
                        putValue(iAttrGroup, attrGroup);
                    }
                    u++;
                }
            }
            finally
            {
                Support.Support.StackPop(path);
            }
        }

        /// <summary> Gets an element declaration for a specified namespace URI and local name.
        /// 
        /// </summary>
        /// <param name="">namespaceURI namespace URI of the element declaration to be gotten.
        /// </param>
        /// <param name="">localName local name of the element declaration to be gotten.
        /// </param>
        /// <returns> element declaration found or null if no such a element declaration exits.
        /// </returns>
        private ElementDecl getElementDeclByQName(String namespaceURI, String localName)
        {
            // A null namespace is keyed by the value from getNonNullString, so declarations with
            // no namespace can still be looked up.
            IDictionary localNameToElemDeclMap = (IDictionary)m_elemDeclMap[Util.Utils.getNonNullString(namespaceURI)];
            return (localNameToElemDeclMap != null ? (ElementDecl)localNameToElemDeclMap[localName] : null);
        }

        /// <summary> Gets the anchor object for a specified input object.
        /// 
        /// </summary>
        /// <param name="">taxonomySet The taxonomy set.
        /// </param>
        /// <param name="">iAnchor The input anchor used to find the corresponding anchor.
        /// </param>
        /// <returns> The anchor object for a specified input object.
        /// </returns>
        private Anchor getAnchorByIAnchor(TaxonomySet taxonomySet, Anchor iAnchor)
        {
            if (iAnchor == null)
                return null;
            // The object pool is checked first, so each input anchor resolves to one target anchor
            // per import.
            Anchor anchor = (Anchor)getValue(iAnchor);
            if (anchor == null)
            {
                // Element declaration anchors are found by remapped namespace and local name in
                // the map built from the target set. They are not created.
                if (iAnchor.AnchorType == AnchorType.ANCHOR_TYPE_ELEMENT_DECL)
                {
                    ElementDecl iElemDecl = (ElementDecl)iAnchor;
                    String namespaceURI = getNamespaceURI(iElemDecl.Namespace);
                    String localName = iElemDecl.Name;
                    anchor = getElementDeclByQName(namespaceURI, localName);
                }
                else if (iAnchor is ResourceAnchor)
                {
                    anchor = getAnchorByIAnchor_resourceAnchor(taxonomySet, (ResourceAnchor)iAnchor);
                }
                else if (iAnchor is UserNode)
                {
                    anchor = getAnchorByIAnchor_userNode(taxonomySet, (UserNode)iAnchor);
                }
                else if (iAnchor is UnresolvedAnchor)
                {
                    anchor = getAnchorByIAnchor_unresAnchor(taxonomySet, (UnresolvedAnchor)iAnchor);
                }
                if (anchor != null)
                {
                    putValue(iAnchor, anchor);
                }
            }
            return anchor;
        }

        /// <summary> Gets the anchor object for a specified input resource anchor.
        /// 
        /// </summary>
        /// <param name="">taxonomySet The taxonomy set.
        /// </param>
        /// <param name="">iResourceAnchor The input resource anchor used to find the corresponding anchor.
        /// </param>
        /// <returns> The anchor object for a specified input object.
        /// </returns>
        private Anchor getAnchorByIAnchor_resourceAnchor(TaxonomySet taxonomySet, ResourceAnchor iResourceAnchor)
        {
            Anchor anchor = null;
            Locator iLocator = iResourceAnchor.DefinitionLocator;
            Resource iResource = iResourceAnchor.Resource;

            Locator locator = (Locator)getValue(iLocator);
            Resource resource = (iResource != null ? (Resource)getValue(iResource) : null);

            if (locator == null)
            {
                XLinkDecl xlDecl = (XLinkDecl)getValue(iLocator.OwnerXLinkDecl);
                if (xlDecl != null)
                {
                    locator = getLocator(xlDecl, iLocator);
                }
                else
                {
                    String systemId = iLocator.OwnerDocument.SystemId;
                    if (systemId != null && iLocator.Id != null)
                    {
                        XBRLDocument iDocument = XBRLUtils.getDocumentBySystemId(taxonomySet, systemId);
                        if (iDocument != null)
                        {
                            anchor = LinkbaseUtils.getResourceAnchorById(iDocument, iLocator.Id);
                        }
                        // A resource anchor that already exists in the target document with the
                        // same id is returned as is, with no new locator or resource.
                        if (anchor != null) return anchor;
                    }
                }
            }
            // The resource is created only when the locator is known and the input resource has
            // not been mapped yet. A type not listed in the switch leaves the resource null.
            if (locator != null && resource == null && iResource != null)
            {
                switch (iResource.ResourceType)
                {

                    case ResourceEnumType.RESOURCE_TYPE_LABEL:
                        resource = taxonomySet.createLabel();
                        importLabel((Label)resource, (Label)iResource);
                        break;

                    case ResourceEnumType.RESOURCE_TYPE_REFERENCE:
                        resource = taxonomySet.createReference();
                        importReference(taxonomySet, (Reference)resource, (Reference)iResource);
                        break;

                    case ResourceEnumType.RESOURCE_TYPE_UNSPECIFIED:
                        resource = taxonomySet.createUserResource();
                        importUserResource((UserResource)resource, (UserResource)iResource);
                        break;
                }
                if (resource != null)
                {
                    putValue(iResource, resource);
                }
            }
            if (locator != null)
            {
                // The anchor is created only in the copy of the locator's owner document. If that
                // document was never mapped, the result is null and the caller reports or skips
                // it.
                XBRLDocument xbrlDoc = (XBRLDocument)getValue(iLocator.OwnerDocument);
                if (xbrlDoc != null)
                {
                    ResourceAnchor loc = xbrlDoc.createResourceAnchor(locator);
                    loc.Resource = resource;
                    anchor = loc;
                }
            }
            return anchor;
        }

        /// <summary> Gets the anchor object for a specified input user node.
        /// 
        /// </summary>
        /// <param name="">taxonomySet The taxonomy set.
        /// </param>
        /// <param name="">iUserNode The input user node used to find the corresponding anchor.
        /// </param>
        /// <returns> The anchor object for a specified input object.
        /// </returns>
        private Anchor getAnchorByIAnchor_userNode(TaxonomySet taxonomySet, UserNode iUserNode)
        {
            Anchor anchor = null;
            XBRLDocument iDoc = iUserNode.OwnerDocument;
            XBRLDocument doc = (XBRLDocument)getValue(iDoc);
            if (doc != null)
            {
                UserNode node = doc.createUserNode();
                // Nodes that can be imported are deep-copied into this importer's document. Other
                // nodes are shared with the input.
                if (XMLUtils.isImportableNode(iUserNode.Node))
                {
                    node.Node = copy(iUserNode.Node);
                }
                else
                {
                    node.Node = iUserNode.Node;
                }
                node.FragmentIdentifier = iUserNode.FragmentIdentifier;
                anchor = node;
            }
            return anchor;
        }

        /// <summary> Gets the anchor object for a specified input unresolved anchor.
        /// 
        /// </summary>
        /// <param name="">taxonomySet The taxonomy set.
        /// </param>
        /// <param name="">iUnresAnchor The input unresolved anchor used to find the corresponding anchor.
        /// </param>
        /// <returns> The anchor object for a specified input object.
        /// </returns>
        private Anchor getAnchorByIAnchor_unresAnchor(TaxonomySet taxonomySet, UnresolvedAnchor iUnresAnchor)
        {
            // A new unresolved anchor is created for each input. getAnchorByIAnchor caches it, so
            // repeated calls for the same input return the same anchor.
            return taxonomySet.createUnresolvedAnchor(iUnresAnchor.SystemId, iUnresAnchor.FragmentIdentifier);
        }

        /// <summary> Creates a new instance of ContentType.
        /// 
        /// </summary>
        /// <param name="">schema The XML schema where a content type is created.
        /// </param>
        /// <param name="">type The content type type.
        /// </param>
        /// <returns> A new instance of ContentType.
        /// </returns>
        private ContentType createContentType(XMLSchema schema, ContentTypeType type)
        {
            ContentType conType = null;
            if (type == ContentTypeType.CONTENT_TYPE_SIMPLE)
            {
                conType = schema.createSimpleContent();
            }
            else if (type == ContentTypeType.CONTENT_TYPE_COMPLEX)
            {
                conType = schema.createComplexContent();
            }
            else
            {
                reportError_INTERNAL_ERROR("Unknown content type: " + type);
            }
            return conType;
        }

        /// <summary> Embeds unresolved roles.
        /// 
        /// </summary>
        private void embedUnResolvedRoles()
        {
            // Roles, arcroles and preferred labels are written only here, after every schema, role
            // type and link has been imported. Until then they sit in the resolver maps. Replaying
            // them earlier could meet role types that do not exist yet in the target set.
            IEnumerator i = m_roleResolver.m_locToRoleMap.GetEnumerator();
            while (i.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)i.Current;
                Locator loc = (Locator)entry.Key;
                String role = (String)entry.Value;
                loc.Role = role;
            }

            IEnumerator j = m_roleResolver.m_xlDeclToRoleMap.GetEnumerator();
            while (j.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)j.Current;
                XLinkDecl xlDecl = (XLinkDecl)entry.Key;
                String role = (String)entry.Value;
                xlDecl.Role = role;
            }

            IEnumerator k = m_roleResolver.m_arcToArcroleMap.GetEnumerator();
            while (k.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)k.Current;
                Arc arc = (Arc)entry.Key;
                String arcrole = (String)entry.Value;
                arc.Arcrole = arcrole;
            }

            IEnumerator l = m_roleResolver.m_arcToPrefLabelMap.GetEnumerator();
            while (l.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)l.Current;
                PresentationArc arc = (PresentationArc)entry.Key;
                String prefLabel = (String)entry.Value;
                arc.PreferredLabel = prefLabel;
            }
        }

        /// <summary> Copies the specified node into the internal document.
        /// 
        /// </summary>
        /// <param name="">node The node to be copied.
        /// </param>
        /// <returns> The copied node, or null if the node is null.
        /// </returns>
        private XmlNode copy(XmlNode node)
        {
            if (node == null)
                return null;
            // A deep import into this importer's own document, so the copies do not belong to the
            // input document.
            return m_doc.ImportNode(node, true);
        }

        /// <summary> Copies the specified document fragment into the internal document.
        /// 
        /// </summary>
        /// <param name="">node The document fragment to be copied.
        /// </param>
        /// <returns> The copied document fragment, or null if the fragment is null.
        /// </returns>
        private XmlDocumentFragment copy(XmlDocumentFragment node)
        {
            if (node == null)
                return null;
            // A deep import. The cast holds because importing a fragment yields a fragment.
            return (XmlDocumentFragment)m_doc.ImportNode(node, true);
        }

        /// <summary> The default error handler.</summary>
        private class DefaultErrorHandler : XBRLErrorHandler
        {
            /// <summary> Processes error-level exception.  User can interfare error-level processing. </summary>
            /// <param name="">exception exception
            /// </param>
            /// <param name="">throwFlag Flag that indicates an exception is to be throw.
            /// </param>
            public void error(XBRLProcessorException exception, ref bool throwFlag)
            {
                // Messages only go to standard error. The throw flag is left as it is.
                System.Console.Error.WriteLine("[ERROR] " + exception.Message);
            }
			
			/// <summary> Processes fatal-level exception.  User can interfare fatal-level processing. </summary>
			/// <param name="">exception exception
			/// </param>
			/// <param name="">throwFlag Flag that indicates an exception is to be throw.
			/// </param>
			public void  fatalError(XBRLProcessorException exception, ref bool throwFlag)
			{
				System.Console.Error.WriteLine("[FATAL ERROR] " + exception.Message);
			}
			
			/// <summary> Processes warning-level exception.  User can interfare warning-level processing. </summary>
			/// <param name="">exception exception
			/// </param>
			/// <param name="">throwFlag Flag that indicates an exception is to be throw.
			/// </param>
			public void  warning(XBRLProcessorException exception, ref bool throwFlag)
			{
				System.Console.Error.WriteLine("[WARNING] " + exception.Message);
			}
			
			/// <summary> Processes message-level exception.  User can interfare message-level processing. </summary>
			/// <param name="">exception exception
			/// </param>
			/// <param name="">throwFlag Flag that indicates an exception is to be throw.
			/// </param>
			public void  message(XBRLProcessorException exception, ref bool throwFlag)
			{
				System.Console.Error.WriteLine("[MESSAGE] " + exception.Message);
			}
        }

		/// <summary> The role resolver.</summary>
		private class RoleResolver
		{
			/// <summary> Clears internal data.</summary>
			public void  clear()
			{
                m_locToRoleMap.Clear();
                m_xlDeclToRoleMap.Clear();
                m_arcToArcroleMap.Clear();
                m_arcToPrefLabelMap.Clear();
			}
			
			/// <summary> Map from locators to role.</summary>
			public IDictionary m_locToRoleMap = new Hashtable();
			/// <summary> Map from XLink declarations to role.</summary>
			public IDictionary m_xlDeclToRoleMap = new Hashtable();
			/// <summary> Map from arcs to arcrole.</summary>
			public IDictionary m_arcToArcroleMap = new Hashtable();
			/// <summary> Map from presentation arcs to preferred label.</summary>
			public IDictionary m_arcToPrefLabelMap = new Hashtable();
		}
	}
}
