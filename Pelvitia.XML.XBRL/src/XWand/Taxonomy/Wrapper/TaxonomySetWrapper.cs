namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
	using System;
	using System.Collections;
	using Pelvitia.XML.XBRL.Support;
	using Pelvitia.XML.XBRL.XWand.Common;
	using Pelvitia.XML.XBRL.XWand.Common.Impl;
	using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
	using Pelvitia.XML.XBRL.XWand.Helper;
	using Pelvitia.XML.XBRL.XWand.Processor.Common;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
	using Pelvitia.XML.XBRL.XWand.User;
	using Pelvitia.XML.XBRL.XWand.User.wrapper;
	using Pelvitia.XML.XBRL.XWand.Util;

	#region TaxonomySetWrapper
	/// <summary>
	/// The taxonomy set which clone from the taxonomy set. 
	/// </summary>
	[Serializable]
	public sealed class TaxonomySetWrapper : TaxonomySetImpl {
		private IDictionary m_orgLinkInfoToWrpLinkInfoMap;
		private SetSupport m_skipDocSet;
		private IDictionary[] m_anchorToRelLinkMaps;
		private IDictionary m_orgDefLocToWrpAncMap;
		private IDictionary m_orgObjToWrpObjMap = new Hashtable();
		private IDictionary m_wrpObjToOrgObjMap = new Hashtable();
		private IDictionary m_orgAnchorToWrpAnchorMap = new Hashtable();
    /// <summary>
    /// The constructor. 
    /// </summary>
    /// <param name='validator'> validator. </param>
    /// <param name='xdProps'> xbrlData properties. </param>
		public TaxonomySetWrapper(XBRLValidator validator, XBRLDataProperties xdProps)
		: base(validator, xdProps) {
		}

    /// <summary>
    /// The constructor. 
    /// </summary>
    /// <param name='orgTaxonomySet'> original taxonomy set. </param> 
    /// <param name='validator'> validator. </param>
    /// <param name='xdProps'> xbrlData properties. </param> 
    public TaxonomySetWrapper(TaxonomySet orgTaxonomySet,
                              XBRLValidator validator,
                              XBRLDataProperties xdProps)
      : base(validator, xdProps) {
      appendTaxonomySet(orgTaxonomySet, null);
    }

		/// <summary>
		/// Put a object in the original schema and it's child schemas 
		/// to the reference to a object in the wrapper schema map. 
		/// </summary>
		/// <param name='wrpObj'> the object of wrapper schema. </param>
		/// <param name='orgObj'> the object of original schema. </param>
		public void putOrgObjDescendantAndSelf(XMLSchema wrpObj, XMLSchema orgObj) {
			putOrgObj(wrpObj, orgObj);
			XBRLDocumentList list = wrpObj.DescendantAndSelfSchemas;
			for (int i = 0, n = list.size(); i < n; i++) {
				XMLSchema schema = (XMLSchema)list.get(i);
				XMLSchema schemaNext = (schema.TargetNamespace != null) ? orgObj.getDescendantOrSelfSchema(schema.TargetNamespace) : null;
				if (schemaNext != null) {
					putOrgObj(schema, schemaNext);
					for (LinkType type = LinkType.LINK_TYPE_UNSPECIFIED ; type <= LinkType.LINK_TYPE_REFERENCE ; type ++) {
						XBRLDocumentList linkList = schema.getLinkbases(type);
						XBRLDocumentList linkListNext = schemaNext.getLinkbases(type);
						for (int j = 0, nj = linkList.size(); j < nj; j++) {
							Linkbase linkbase = (Linkbase)linkList.get(j);
							Linkbase linkbaseNext = getLinkbaseBySystemId(linkListNext, linkbase.SystemId);
							if (linkbaseNext != null) {
								putOrgObj(linkbase, linkbaseNext);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Put a object in the wrap schema and it's child schemas 
		/// to the reference to a object in the original schema map. 
		/// </summary>
		/// <param name='orgObj'> the object of wrapper schema. </param>
		/// <param name='wrpObj'> the object of original schema. </param>
		public void putWrpObjDescendantAndSelf(XMLSchema orgObj, XMLSchema wrpObj) {
			putWrpObj(orgObj, wrpObj);
			XBRLDocumentList list = orgObj.DescendantAndSelfSchemas;
			for (int i = 0, n = list.size(); i < n; i++) {
				XMLSchema schema = (XMLSchema)list.get(i);
				XMLSchema schemaNext = (schema.TargetNamespace != null) ? wrpObj.getDescendantOrSelfSchema(schema.TargetNamespace) : null;
				if (schemaNext != null) {
					putWrpObj(schema, schemaNext);
					for (LinkType type = LinkType.LINK_TYPE_UNSPECIFIED ; type <= LinkType.LINK_TYPE_REFERENCE ; type ++) {
						XBRLDocumentList linkList = schema.getLinkbases(type);
						XBRLDocumentList linkListNext = schemaNext.getLinkbases(type);
						for (int j = 0, nj = linkList.size(); j < nj; j++) {
							Linkbase linkbase = (Linkbase)linkList.get(j);
							Linkbase linkbaseNext = getLinkbaseBySystemId(linkListNext, linkbase.SystemId);
							if (linkbaseNext != null) {
								putWrpObj(linkbase, linkbaseNext);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Get a linkbase by the system ID. 
		/// </summary>
		/// <param name='linkbaseList'> a list of linkbase. </param>
		/// <param name='sysId'> a system ID of linkbase. </param>
		/// <returns> The linkbase with the system ID, or null. </returns>
		public Linkbase getLinkbaseBySystemId(XBRLDocumentList linkbaseList, string sysId) {
			for (int i = 0, n = linkbaseList.size(); i < n; i++) {
				Linkbase linkbase = (Linkbase)linkbaseList.get(i);
				string linkbaseSysId = linkbase.SystemId;
				if (Utils.isSameURI(sysId, linkbaseSysId)) {
					return linkbase;
				}
			}
			return null;
		}

		/// <summary>
		/// Put a object in the original schema 
		/// to the reference to a object in the wrap schema map. 
		/// </summary>
		/// <param name='orgObj'> the object of original schema. </param>
		/// <param name='wrpObj'> the object of wrapper schema. </param>
		public void putWrpObj(object orgObj, object wrpObj) {
			if (!m_orgObjToWrpObjMap.Contains(orgObj)) {
				m_orgObjToWrpObjMap[orgObj] = wrpObj;
      }
		}

		/// <summary>
		/// Put the wrapper anchor to the reference to the original anchor in the wrap anchor map. 
		/// </summary>
		/// <param name='orgAnchor'> the anchor of original role. </param> 
		/// <param name='wrpAnchor'> the wrapper of original role. </param>
		public void putWrpAnchor(Anchor orgAnchor, Anchor wrpAnchor) {
			if (!m_orgAnchorToWrpAnchorMap.Contains(orgAnchor)) {
				m_orgAnchorToWrpAnchorMap[orgAnchor] = wrpAnchor;
      }
		}

		/// <summary>
		/// Put the link information of wrapper anchor to the reference 
		/// to the link information of original anchor in the wrap link information map. 
		/// </summary>
		/// <param name='orgLinkInfo'> The link information of original anchor. </param> 
		/// <param name='wrpLinkInfo'> The link information of wrapper anchor. </param>
		public void putWrpLinkInfo(LinkInformation orgLinkInfo, LinkInformation wrpLinkInfo) {
			if (!m_orgLinkInfoToWrpLinkInfoMap.Contains(orgLinkInfo)) {
				m_orgLinkInfoToWrpLinkInfoMap[orgLinkInfo] = wrpLinkInfo;
      }
		}
		
		/// <summary>
		/// Put a object in the wrapper schema 
		/// to the reference to a object in the original schema map. 
		/// </summary>
		/// <param name='wrpObj'> the object of wrapper schema. </param>
		/// <param name='orgObj'> the object of orginal schema. </param>
		public void putOrgObj(object wrpObj, object orgObj) {
			if (!m_wrpObjToOrgObjMap.Contains(wrpObj)) {
				m_wrpObjToOrgObjMap[wrpObj] = orgObj;
      }
		}
		
		/// <summary>
		/// Put the wrapper anchor to the reference to the locator in the wrap anchor map. 
		/// </summary>
		/// <param name='orgDefLoc'> The locator of the original role. </param> 
		/// <param name='wrpAnchor'> The anchor of the wrap role. </param>
		public void putWrpAnchor(Locator orgDefLoc, Anchor wrpAnchor) {
			m_orgDefLocToWrpAncMap[orgDefLoc] = wrpAnchor;
		}


    /// <summary>
		/// Get a object which put to the reference to the original object in the wrapper object map.  
    /// </summary>
		/// <param name='orgObj'> the object of orginal schema. </param>
    /// <returns> A object of the wrapper schema. </returns>
		public object getWrpObj(object orgObj) {
			return m_orgObjToWrpObjMap[orgObj];
		}

		/// <summary>
		/// Get a object which put to the reference to the orignal object in the wrapper object map. 
		/// </summary>
		/// <param name='orgAnchor'> the anchor of orginal role. </param> 
		/// <returns> The anchor of wrapper object. </returns>
		public Anchor getWrpAnchor(Anchor orgAnchor) {
			return (Anchor)m_orgAnchorToWrpAnchorMap[orgAnchor];
		}

		/// <summary>
		/// Get the link information which put to the reference to the original link information in the wrapper link information map. 
		/// </summary>
		/// <param name='orgLinkInfo'> The link information of original anchor. </param> 
		/// <returns> The link information of wrapper object. </returns>
		public LinkInformation getWrpLinkInfo(LinkInformation orgLinkInfo) {
			return (LinkInformation)m_orgLinkInfoToWrpLinkInfoMap[orgLinkInfo];
		}
		
		/// <summary>
		/// Get the wrapper locator which correspond to the original locator. 
		/// </summary>
		/// <param name='orgLoc'> The orginal locator. </param> 
		/// <returns> The locator of wrapper object. </returns>
		public Locator getWrpLocator(Locator orgLoc) {
			XLinkDecl xlink = orgLoc.OwnerXLinkDecl;
			LinkInformationList linkInfoList = xlink.LinkInformationList;
			for (int i = 0, n = linkInfoList.size(); i < n; i ++) {
				LinkInformation orgLinkInfo;
				orgLinkInfo = linkInfoList.get(i);
				if (orgLinkInfo.SrcLocator == orgLoc) {
					LinkInformation wrpLinkInfo = getWrpLinkInfo(orgLinkInfo);
					if (wrpLinkInfo != null) {
						return wrpLinkInfo.SrcLocator;
					}
				} else if (orgLinkInfo.DestLocator == orgLoc) {
					LinkInformation wrpLinkInfo = getWrpLinkInfo(orgLinkInfo);
					if (wrpLinkInfo != null) {
						return wrpLinkInfo.DestLocator;
					}
				}
			}
			IsolatedLinkInformationList isoLinkInfoList = xlink.IsolatedLinkInformationList;
			for (int i = 0, n = isoLinkInfoList.size(); i < n; i ++) {
				IsolatedLinkInformation orgIsoLinkInfo = isoLinkInfoList.get(i);
				if (orgIsoLinkInfo.Locator == orgLoc) {
					IsolatedLinkInformation wrpIsoLinkInfo = (IsolatedLinkInformation)getWrpObj(orgIsoLinkInfo);
					if (wrpIsoLinkInfo != null) {
						return wrpIsoLinkInfo.Locator;
					}
				}
			}
			return null;
		}

    /// <summary>
    /// Get the schema of the corresponding wrapper given original schema. 
    /// </summary>
    ///  <remarks>
    /// A xml schema (original schema) which corresponds to the schema of the wrapper will be constructed a wrapper. 
    /// </remarks>
		/// <param name='orgSchema'> xml schema (original schema). </param> 
    /// <returns> schema of the wrapper. </returns>
		public XMLSchema getWrpSchemaPutIfNeeded(XMLSchema orgSchema) {
            XMLSchema wrpSchema = (XMLSchema)getWrpObj(orgSchema);
			if (wrpSchema == null
					&& orgSchema.TargetNamespace != null) {
				wrpSchema = getXMLSchema(orgSchema.TargetNamespace);
				if (wrpSchema != null) {
					putWrpObj(orgSchema, wrpSchema);
				}
			}
			return wrpSchema;
		}

		/// <summary>
		/// Get a object which put to the reference to the object in the original object map. 
		/// </summary>
		/// <param name='wrpObj'> the object of original schema. </param>
    /// <returns> A object of the original schema. </returns>
		public object getOrgObj(object wrpObj) {
			return m_wrpObjToOrgObjMap[wrpObj];
		}

		/// <summary>
		/// Get the original schema which correspond to the argument wrapper schema. 
		/// </summary>
		/// <param name='wrpSchema'> The wrapper Schema. </param> 
		/// <param name='orgTaxonomySet'> The original taxonomy set. </param> 
    /// <returns> A schema of xml. </returns>
		public XMLSchema getOrgSchema(XMLSchema wrpSchema, TaxonomySet orgTaxonomySet) {
			XMLSchema orgSchema = (XMLSchema)getOrgObj(wrpSchema);
			if (orgSchema == null || orgSchema.OwnerTaxonomySet != orgTaxonomySet) {
				if (wrpSchema.TargetNamespace != null) {
					orgSchema = orgTaxonomySet.getXMLSchema(wrpSchema.TargetNamespace);
				}
			}
			return orgSchema;
		}

		/// <summary>
		/// Get the original linkbase which correspond the argument wrapper linkbase. 
		/// </summary>
		/// <param name='wrpLinkbase'> The wrapper linkbase. </param> 
		/// <param name='orgTaxonomySet'> The original taxonomy set. </param> 
    /// <returns> A object of original linkbase. </returns>
		public Linkbase getOrgLinkbase(Linkbase wrpLinkbase, TaxonomySet orgTaxonomySet) {
			Linkbase orgLinkbase = (Linkbase)getOrgObj(wrpLinkbase);
			if (orgLinkbase == null || orgLinkbase.OwnerTaxonomySet != orgTaxonomySet) {
				if (wrpLinkbase.SystemId != null) {
					orgLinkbase = ((TaxonomySetImpl)orgTaxonomySet).getLinkbaseBySystemId(wrpLinkbase.SystemId);
				}
			}
			return orgLinkbase;
		}

		/// <summary>
		/// Get the wrapper anchor corresponding to the original locator.
		/// </summary>
		/// <param name='orgDefLoc'> The locator of the original role. </param>
		public Anchor getWrpAnchor(Locator orgDefLoc) {
			return (Anchor)m_orgDefLocToWrpAncMap[orgDefLoc];
		}


		// imported other taxonomy set
		/// <summary> Import the taxonomy set. 
		/// </summary>
		/// <param name='orgTaxonomySet'> original taxonomy set. </param> 
		/// <param name='procInfo'> Processing infrmation. </param> 
		public void appendTaxonomySet(TaxonomySet orgTaxonomySet, ProcessInformation procInfo)
		{
			m_orgLinkInfoToWrpLinkInfoMap = new Hashtable();
			m_skipDocSet = new HashSetSupport();
			m_anchorToRelLinkMaps = new IDictionary[]{
					new Hashtable(), new Hashtable(),
					new Hashtable(), new Hashtable()};
			m_orgDefLocToWrpAncMap = new Hashtable();
			try {
				appendTaxonomySet_sub(orgTaxonomySet, procInfo);
			} finally {
				m_orgLinkInfoToWrpLinkInfoMap = null;
				m_skipDocSet = null;
				m_anchorToRelLinkMaps = null;
				m_orgDefLocToWrpAncMap = null;
			}
		}

		private void appendTaxonomySet_sub(TaxonomySet orgTaxonomySet, ProcessInformation procInfo) {
			if (m_orgAnchorToWrpAnchorMap.Count == 0) {
				m_orgAnchorToWrpAnchorMap = new Hashtable(XBRLUtils.getTotalElementDeclCount(orgTaxonomySet));
			}
			if (m_orgLinkInfoToWrpLinkInfoMap.Count == 0) {
				m_orgLinkInfoToWrpLinkInfoMap = new Hashtable(XBRLUtils.getTotalLinkInformationCount(orgTaxonomySet));
			}

			registElemDeclToRelLinkMaps();
			clonePrimarySchemas(orgTaxonomySet, procInfo);
			clonePrimaryLinkbases(orgTaxonomySet, procInfo);
			cloneRelationLinks(orgTaxonomySet, LinkType.LINK_TYPE_PRESENTATION);
			cloneRelationLinks(orgTaxonomySet, LinkType.LINK_TYPE_CALCULATION);
			cloneRelationLinks(orgTaxonomySet, LinkType.LINK_TYPE_DEFINITION);
			cloneLabelLinks(orgTaxonomySet);
			cloneReferenceLinks(orgTaxonomySet);
			cloneRelationLinks(orgTaxonomySet, LinkType.LINK_TYPE_UNSPECIFIED);

			updateAllSchemaList();
		}

		void registElemDeclToRelLinkMaps() {
			for (LinkType linkType = LinkType.LINK_TYPE_PRESENTATION
					; linkType <= LinkType.LINK_TYPE_DEFINITION
					; linkType ++) {
				LinkList roots = getRootRelationLinks(linkType);
				for (int i = 0, n = roots.size(); i < n; i ++) {
					RelationLink relLink = (RelationLink)roots.get(i);
					registAnchorToRelLinkMaps_int(linkType, relLink, new HashSetSupport());
				}
			}
		}

		private void clonePrimaryLinkbases(TaxonomySet orgTaxonomySet, ProcessInformation procInfo) {
			for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_REFERENCE; linkType ++) {
				XBRLDocumentList priLinkbaseList = orgTaxonomySet.getPrimaryLinkbases(linkType);
				for (int i = 0, n = priLinkbaseList.size(); i < n; i ++) {
					Linkbase orgPriLinkbase = (Linkbase)priLinkbaseList.get(i);
					Linkbase wrpPriLinkbase = (Linkbase)getWrpObj(orgPriLinkbase);
					bool existingInProcInfo = false;
					if (wrpPriLinkbase == null) {
						if (procInfo != null) {
							try {
								wrpPriLinkbase = (Linkbase)procInfo.sysIdToLbMap[Utils.toEscapedAbsoluteURIString(orgPriLinkbase.SystemId)];
								if (wrpPriLinkbase != null) {
									existingInProcInfo = true;
								}
							} catch (Exception) {
							}
						}
						if (wrpPriLinkbase == null) {
							wrpPriLinkbase = getLinkbaseBySystemId(orgPriLinkbase.SystemId);
						}
						if (wrpPriLinkbase == null) {
							wrpPriLinkbase = new LinkbaseWrapper(this, orgPriLinkbase);
							putWrpObj(orgPriLinkbase, wrpPriLinkbase);
							putOrgObj(wrpPriLinkbase, orgPriLinkbase);
							((LinkbaseWrapper)wrpPriLinkbase).init(procInfo);
						} else {
							registSkipDocument(orgPriLinkbase);
							putWrpObj(orgPriLinkbase, wrpPriLinkbase);
							putOrgObj(wrpPriLinkbase, orgPriLinkbase);
						}
					}
					addPrimaryLinkbase_int(linkType, wrpPriLinkbase, orgTaxonomySet, orgPriLinkbase, existingInProcInfo);
				}
			}
		}

		private void addPrimaryLinkbase_int(LinkType linkType, Linkbase priLinkbase, TaxonomySet orgTaxonomySet, Linkbase orgPriLinkbase, bool existing) {
			if (!existing && !getPrimaryLinkbases(linkType).contains(priLinkbase)) {
				addPrimaryLinkbase(linkType, priLinkbase);
				if (!orgTaxonomySet.isReferencedByLinkbaseRef(linkType, orgPriLinkbase)) {
					setReferencedByLinkbaseRef(linkType, priLinkbase, false);
				}
			}
		}
			
		private void clonePrimarySchemas(TaxonomySet orgTaxonomySet, ProcessInformation procInfo) {
			XBRLDocumentList priSchemaList = orgTaxonomySet.PrimarySchemas;
			for (int i = 0, n = priSchemaList.size(); i < n; i ++) {
				XMLSchema orgPriSchema = (XMLSchema)priSchemaList.get(i);
				XMLSchema wrpPriSchema = (XMLSchema)getWrpObj(orgPriSchema);
				bool existingInProcInfo = false;
				if (wrpPriSchema == null) {
					if (procInfo != null) {
						wrpPriSchema = (XMLSchema)procInfo.nsURIToSchemaMap[orgPriSchema.TargetNamespace];
						if (wrpPriSchema != null) {
							existingInProcInfo = true;
						}
					}
					if (wrpPriSchema == null && orgPriSchema.TargetNamespace != null) {
						wrpPriSchema = getXMLSchema(orgPriSchema.TargetNamespace);
					}
					if (wrpPriSchema == null) {
						wrpPriSchema = new XMLSchemaWrapper(this, orgPriSchema, Validator, DataProperties);
						putWrpObj(orgPriSchema, wrpPriSchema);
						putOrgObj(wrpPriSchema, orgPriSchema); 
						((XMLSchemaWrapper)wrpPriSchema).init(procInfo);
					} else {
						registSkipDocument(orgPriSchema);
						putWrpObjDescendantAndSelf(orgPriSchema, wrpPriSchema);
						putOrgObjDescendantAndSelf(wrpPriSchema, orgPriSchema);
					}
				}
				addPrimarySchema_int(wrpPriSchema, orgTaxonomySet, orgPriSchema,  existingInProcInfo);
			}
		}

		private void addPrimarySchema_int(XMLSchema priSchema, TaxonomySet orgTaxonomySet, XMLSchema orgPriSchema, bool existing) {
			if (!existing && !PrimarySchemas.contains(priSchema)) {
				addPrimarySchema(priSchema);
				if (!orgTaxonomySet.isReferencedBySchemaRef(orgPriSchema)) {
					setReferencedBySchemaRef(priSchema, false);
				}
			}
		}
			
		private void cloneRelationLinks(TaxonomySet orgTaxonomySet, LinkType linkType) {
			IDictionary orgRelLinkToWrpRelLinkMap = new Hashtable();
			LinkList orgRootList = orgTaxonomySet.getRootRelationLinks(linkType);
			for (int i = 0, n = orgRootList.size(); i < n; i ++) {
				RelationLink orgRootRelLink = (RelationLink)orgRootList.get(i);
				RelationLink wrpRootRelLink = (RelationLink)orgRelLinkToWrpRelLinkMap[orgRootRelLink];
				if (wrpRootRelLink == null) {
					wrpRootRelLink = getWrpRelationLink(orgRootRelLink, orgRelLinkToWrpRelLinkMap);
				}
				if (!getRootRelationLinks(linkType).contains(wrpRootRelLink)) {
					addRootRelationLink(linkType, wrpRootRelLink);
				}
				cloneRelationLink(wrpRootRelLink, orgRootRelLink, linkType, orgRelLinkToWrpRelLinkMap, new HashSetSupport());
			}
		}

		private void cloneRelationLink(RelationLink wrpRelLink, RelationLink orgRelLink, LinkType linkType, IDictionary orgRelLinkToWrpRelLinkMap, HashSetSupport path) {
			LinkList children = orgRelLink.Children;
			for (int i = 0, n = children.size(); i < n; i ++) {
				RelationLink orgChild = (RelationLink)children.get(i);
				RelationLink wrpChild = (RelationLink)orgRelLinkToWrpRelLinkMap[orgChild];
				if (wrpChild == null) {
					wrpChild = getWrpRelationLink(orgChild, orgRelLinkToWrpRelLinkMap);
				}
				LinkInformationList orgLinkInfoList = orgRelLink.getLinkInformationList(orgChild);
				if (path.Contains(orgLinkInfoList)) {
					continue; // LOOP DETECTED
				}
				path.Add(orgLinkInfoList);
				bool added = false;
				for (int j = 0, nj = orgLinkInfoList.size(); j < nj; j ++) {
					LinkInformation orgLinkInfo = orgLinkInfoList.get(j);
					if (!isSkipDocument(orgLinkInfo.OwnerDocument)) {
						LinkInformation wrpLinkInfo = getWrpLinkInfo(orgLinkInfo);
						if (wrpLinkInfo != null) {
							if (!added && !wrpChild.Parents.contains(wrpRelLink)) {
								wrpRelLink.addChild(wrpChild);
								added = true;
							}
							wrpRelLink.addLinkInformation(wrpChild, wrpLinkInfo);
						}
					}
				}
				cloneRelationLink(wrpChild, orgChild, linkType, orgRelLinkToWrpRelLinkMap, path);
			}
		}

		private RelationLink getWrpRelationLink(RelationLink orgRelLink, IDictionary orgRelLinkToWrpRelLinkMap) {
			RelationLink wrpRelLink;
			LinkType linkType = orgRelLink.LinkType;
			Anchor orgAnchor = orgRelLink.Anchor;
			Anchor wrpAnchor = (orgAnchor != null) ? getWrpAnchor(orgAnchor) : null;
			if (wrpAnchor == null && orgAnchor != null) {
				if (orgAnchor.AnchorType == AnchorType.ANCHOR_TYPE_ELEMENT_DECL) {
					ElementDecl orgElemDecl = (ElementDecl)orgAnchor;
					wrpAnchor = getElementDecl(orgElemDecl.Namespace, orgElemDecl.Name);
				} else if (orgAnchor is ResourceAnchor) {
					ResourceAnchor orgResAnchor = (ResourceAnchor)orgAnchor;
					Locator orgLoc = orgResAnchor.DefinitionLocator;
					Locator wrpLoc = getWrpLocator(orgLoc);
					if (wrpLoc == null) {
						string[] msg = new string[]{"locator not found: " + orgLoc};
						throw new XBRLDataException(0, msg, null);
					}
					wrpAnchor = new ResourceAnchorWrapper(wrpLoc, orgResAnchor);
				} else if (orgAnchor is UserNode) {
					UserNode orgUserNode = (UserNode)orgAnchor;
					XBRLDocument orgXBRLDoc = orgUserNode.OwnerDocument;
					XBRLDocument wrpXBRLDoc = (XBRLDocument)getWrpObj(orgXBRLDoc);
					if (wrpXBRLDoc == null) {
						string[] msg = new string[]{"xbrlDoc not found: " + orgXBRLDoc};
						throw new XBRLDataException(0, msg, null);
					}
					wrpAnchor = new UserNodeWrapper(wrpXBRLDoc, orgUserNode);
				} else if (orgAnchor is UnresolvedAnchor) {
					UnresolvedAnchor orgUresAnchor = (UnresolvedAnchor)orgAnchor;
					wrpAnchor = new UnresolvedAnchorWrapper(this, orgUresAnchor);
				}
				if (wrpAnchor != null) {
					putWrpAnchor(orgAnchor, wrpAnchor);
				} else {
					string[] msg = new string[]{"anchor not found: " + orgAnchor};
					throw new XBRLDataException(0, msg, null);
				}
			}
			wrpRelLink = (wrpAnchor != null) ? getRelationLinkByAnchor_int(linkType, wrpAnchor) : null;
			if (wrpRelLink == null) {
				wrpRelLink = createRelationLink(linkType);
				wrpRelLink.Anchor = wrpAnchor;
			}
			orgRelLinkToWrpRelLinkMap[orgRelLink] = wrpRelLink;
			return wrpRelLink;
		}

		private void cloneLabelLinks(TaxonomySet orgTaxonomySet) {
			LabelLink orgLabelLink = orgTaxonomySet.LabelLink;
			LabelLink wrpLabelLink = this.LabelLink;
			AnchorList linksAnchors = orgLabelLink.Anchors;
			for (int i = 0, n = linksAnchors.size(); i < n; i ++) {
				ElementDecl orgAnchor = (ElementDecl)linksAnchors.get(i);
				ElementDecl wrpAnchor = (ElementDecl)getWrpAnchor(orgAnchor);
				if (wrpAnchor == null) {
					wrpAnchor = getElementDecl(orgAnchor.Namespace, orgAnchor.Name);
					if (wrpAnchor != null) {
						putWrpAnchor(orgAnchor, wrpAnchor);
					}
				}
				if (wrpAnchor != null) {
					ResourceList labelList = orgLabelLink.hasResources(orgAnchor) ? orgLabelLink.getResources(orgAnchor) : EMPTY_RESOURCE_LIST;
					for (int j = 0, nj = labelList.size(); j < nj; j ++) {
						Label orgLabel = (Label)labelList.get(j);
						LinkInformationList orgLinkInfoList = orgLabelLink.getLinkInformationList(orgAnchor, orgLabel);
						bool added = false;
						for (int k = 0, nk = orgLinkInfoList.size(); k < nk; k ++) {
							LinkInformation orgLinkInfo = orgLinkInfoList.get(k);
							if (!isSkipDocument(orgLinkInfo.OwnerDocument)) {
								LinkInformation wrpLinkInfo = getWrpLinkInfo(orgLinkInfo);
								if (wrpLinkInfo != null) {
									if (!added) {
										wrpLabelLink.addLabel(wrpAnchor, orgLabel);
										added = true;
									}
									wrpLabelLink.addLinkInformation(wrpAnchor, orgLabel, wrpLinkInfo);
								}
							}
						}
					}
				}
			}
		}

		private void cloneReferenceLinks(TaxonomySet orgTaxonomySet) {
			ReferenceLink orgReferenceLink = orgTaxonomySet.ReferenceLink;
			ReferenceLink wrpReferenceLink = this.ReferenceLink;
			AnchorList linksAnchors = orgReferenceLink.Anchors;
			for (int i = 0, n = linksAnchors.size(); i < n; i ++) {
				ElementDecl orgAnchor = (ElementDecl)linksAnchors.get(i);
				ElementDecl wrpAnchor = (ElementDecl)getWrpAnchor(orgAnchor);
				if (wrpAnchor == null) {
					wrpAnchor = getElementDecl(orgAnchor.Namespace, orgAnchor.Name);
					if (wrpAnchor != null) {
						putWrpAnchor(orgAnchor, wrpAnchor);
					}
				}
				if (wrpAnchor != null) {
					ResourceList refList = orgReferenceLink.hasResources(orgAnchor) ? orgReferenceLink.getResources(orgAnchor) : EMPTY_RESOURCE_LIST;
					for (int j = 0, nj = refList.size(); j < nj; j ++) {
						Reference orgRef = (Reference)refList.get(j);
						LinkInformationList orgLinkInfoList = orgReferenceLink.getLinkInformationList(orgAnchor, orgRef);
						bool added = false;
						for (int k = 0, nk = orgLinkInfoList.size(); k < nk; k ++) {
							LinkInformation orgLinkInfo = orgLinkInfoList.get(k);
							if (!isSkipDocument(orgLinkInfo.OwnerDocument)) {
								LinkInformation wrpLinkInfo = getWrpLinkInfo(orgLinkInfo);
								if (wrpLinkInfo != null) {
									if (!added) {
										wrpReferenceLink.addReference(wrpAnchor, orgRef);
										added = true;
									}
									wrpReferenceLink.addLinkInformation(wrpAnchor, orgRef, wrpLinkInfo);
								}
							}
						}
					}
				}
			}
		}

		void registAnchorToRelLinkMaps_int(LinkType linkType, RelationLink relLink, HashSetSupport path) {
			if (path.Contains(relLink)) {
				return; // LOOP DETECTED
			}
			path.Add(relLink);
			m_anchorToRelLinkMaps[(int)linkType][relLink.Anchor] = relLink;
			LinkList children = relLink.Children;
			for (int i = 0, n = children.size(); i < n; i ++) {
				RelationLink child = (RelationLink)children.get(i);
				registAnchorToRelLinkMaps_int(linkType, child, path);
			}
		}

		private RelationLink getRelationLinkByAnchor_int(LinkType linkType, Anchor elemDecl) {
			return (RelationLink)m_anchorToRelLinkMaps[(int)linkType][elemDecl];
		}

		/// <summary>
		/// Register the skip document described by schema. 
		/// </summary>
		/// <param name='schema'> a schema. </param>
		public void registSkipDocument(XMLSchema schema) {
			XBRLDocumentList schemaList = schema.DescendantAndSelfSchemas;
			for (int i = 0, n = schemaList.size(); i < n; i ++) {
				XMLSchema x = (XMLSchema)schemaList.get(i);
				registSkipDocument_int(x);
				for (LinkType type = LinkType.LINK_TYPE_UNSPECIFIED ; type <= LinkType.LINK_TYPE_REFERENCE ; type ++) {
					XBRLDocumentList linkbaseList = x.getLinkbases(type);
					for (int j = 0, nj = linkbaseList.size(); j < nj; j ++) {
						Linkbase linkbase = (Linkbase)linkbaseList.get(j);
						registSkipDocument_int(linkbase);
					}
				}
			}
		}

		/// <summary>
		/// Register the skip document described by linkbase. 
		/// </summary>
		/// <param name='linkbase'> a linkbase. </param>
		public void registSkipDocument(Linkbase linkbase) {
			registSkipDocument_int(linkbase);
		}

		void registSkipDocument_int(XBRLDocument xbrlDoc) {
			m_skipDocSet.Add(xbrlDoc);
		}
		
		/// <summary>
		/// Determine whether the xbrl document is a object of skip transration. 
		/// </summary>
		/// <param name='xbrlDoc'> a xbrl document. </param> 
		/// <returns> flag value. </returns>
		public bool isSkipDocument(XBRLDocument xbrlDoc) {
			return m_skipDocSet.Contains(xbrlDoc);
		}


		private static readonly ResourceList EMPTY_RESOURCE_LIST
        = new EmptyResourceListImpl();
	} // class TaxonomySetWrapper
	#endregion
}
