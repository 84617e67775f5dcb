#region Using directives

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
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Util;

using Pelvitia.XML.XLink;
using Pelvitia.XML.XLink.Dataset;

using Locator = Pelvitia.XML.XLink.Dataset.Locator;
using Arc = Pelvitia.XML.XLink.Dataset.Arc;
using XBRLLocator = Pelvitia.XML.XBRL.XWand.Common.Locator;
using XBRLArc = Pelvitia.XML.XBRL.XWand.Common.Arc;

#endregion

namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
	using LocatorList = Pelvitia.XML.XLink.Dataset.LocatorList;
	/// <summary>
	/// Abstract class that processes the specified type of extended links which
	/// contain resources to the XBRL document object model.
	/// </summary>
	public abstract class ResourceLinkProcessorBase : LinkProcessorBase
	{
		#region Private member declarations

		#endregion

		#region Public interfaces

		#endregion

		#region Public interface implementations

		#endregion

		#region Construction of object

		/// <summary>
		/// Constructs this object.
		/// </summary>
		/// <param name="parser">DocumentBuilder object used for parsing the file.</param>
		/// <param name="transformer">Transformer object for serializing XML data.</param>
		/// <param name="errHandler">Error handler interface.</param>
		/// <param name="entResolver">Entity resolver.</param>
		/// <param name="qNameResolver">Qname resolver.</param>
		public ResourceLinkProcessorBase(DocumentBuilder parser, Transformer transformer,
		  XBRLErrorHandler errHandler, XBRLEntityResolver entResolver, QNameResolver qNameResolver) :
		  base(parser, transformer, errHandler, entResolver, qNameResolver)
		{
		} // End of contructor ResourceLinkProcessorBase(DocumentBuilder parser, Transformer transformer,
		  // XBRLErrorHandler errHandler, XBRLEntityResolver entResolver, QNameResolver qNameResolver)

		#endregion

		#region Protected member methods

		/// <summary>
		/// Gets whether the lang attribute is required for the resource.
		/// </summary>
		protected internal abstract bool LanguageRequired
		{
			// Consulted only when LanguageProhibited is false and the resource element has no
			// xml:lang attribute.
			get;
		}


		/// <summary>
		/// Gets whether the lang attribute is forbidden for the resource.
		/// </summary>
		protected internal abstract bool LanguageProhibited
		{
			// When true, embedLanguage returns at once, so LanguageRequired is never consulted.
			get;
		}


		/// <summary>
		/// Gets the anchors defined by the locator.
		/// </summary>
		protected internal abstract Anchor[] getAnchors(
		  object xbrlObj, Locator loc, ProcessInformation procInfo);


		/// <summary>
		/// Creates the resource object for the resource node.
		/// </summary>
		protected internal abstract Resource createResource(object xbrlObj, XmlNode resNode,
		  XBRLDocument xbrlDoc, RoleRefChecker roleRefChecker, SetSupport dupPrefixSet);


		/// <summary>
		/// Gets the resource link to which resources are added.
		/// </summary>
		protected internal abstract ResourceLink getResourceLink(object xbrlObj);


		/// <summary>
		/// Called when no anchor is found for the locator.
		/// </summary>
		protected internal abstract void noAnchorsFound ( XBRLDocument xbrlDoc,
		  Locator loc, XmlNode node );


		/// <summary>
		/// Called when no resource is found for the locator.
		/// </summary>
		protected internal abstract void noResourcesFound ( XBRLDocument xbrlDoc,
		  XBRLLocator locInfo, Locator loc, XmlNode node );


		/// <summary>
		/// Processes the resource links and connects the resources to their anchors.
		/// </summary>
		protected internal override void processLinks(object xbrlObj,
		  XLinkProcessor xlProc, ProcessInformation procInfo)
		{
			// get XLink data set
			XLinkDataSet set = xlProc.DataSet;
			if (set == null) return;

			LinkInfoMaker linkInfoMaker = null;
			SetSupport locChecker = null;
			OrderedHashMap isoLocMap = null;
			IDictionary resToLocsMap = null;
			RoleRefChecker roleRefChecker = null;
			SetSupport linkInfoChecker = null;
			IDictionary nodeToResMap = null;
			ResourceLink resLink = null;

			bool resLinkProcessed = false;

			LinkType linkType = LinkType;
			XLinkDeclarationHashtable declTable = set.XLinkDeclarations;
			XmlNodeList docs = xlProc.Documents;

			for (int j = 0; j < docs.Count; ++j)
			{
				XmlNode node = docs.Item(j);

				// Entries may be documents or nodes inside one. Declarations are looked up by the
				// owning XmlDocument.
				XmlDocument xmlDoc = (node.NodeType == XmlNodeType.Document) ?
				  (XmlDocument) node : node.OwnerDocument;

				XLinkDeclarationList declList = declTable.get(xmlDoc);

				if (declList == null) continue;

				// for each complex link
				int length = declList.Length;
				for (int k = 0; k < length; ++k)
				{
					// Get XLink declaration
					XLinkDeclaration decl = declList.item(k);

					// get the XBRL document to be annotated by the complex link
					XBRLDocumentInt xbrlDoc = getOwnerDocument(decl, procInfo);

					// Declarations whose XBRL document cannot be found are skipped and do not
					// trigger the set-up below.
					if (xbrlDoc == null) continue;

					// Do first time initialization

					if (!resLinkProcessed)
					{
						linkInfoMaker = new LinkInfoMaker(this, getValidator(xbrlObj), ErrorHandler, QNameResolver);
						locChecker = new HashSetSupport(); // HashSet ..
						isoLocMap = new OrderedHashMap();
						resToLocsMap = new Hashtable();
						roleRefChecker = new RoleRefChecker();
						linkInfoChecker = new HashSetSupport(); // HashSet ..
						nodeToResMap = new Hashtable();
						// NOTE: DON'T REMOVE this line.
						// DON'T MOVE this line to ouside of "if(!resLinkProcessed)" block.
						resLink = getResourceLink(xbrlObj);
						resLinkProcessed = true;
					}

					SetSupport dupPrefixSet =
					  procInfo.xbrlDocToDupPrefixSetMap.get(xbrlDoc);

					// check XLink declaration
					XLinkDecl xlDeclInfo = linkInfoMaker.getXLinkDecl(
					  decl, linkType, xbrlDoc, roleRefChecker, dupPrefixSet);

					// Each declaration is added to its document only once. The lock serialises the
					// addition with any other code that locks the same document, and a failure is
					// reported without stopping the loop.
					if (!xbrlDoc.XLinkDecls.contains(xlDeclInfo))
					{
						try
						{
							lock (xbrlDoc)
							{
								addXLinkDecl(xbrlDoc, xlDeclInfo);
							}
						}
						catch (SystemException e)
						{
							dataModelCreationError(e, decl.Definition);
						}
					}

					// For each locator of the complex link
					LocatorList locList = decl.Locators;
					int n = locList.Length;
					for ( int i = 0; i < n; ++i )
					{
						// get the current locator
						Locator loc = locList.item(i);
						XmlNode locNode = loc.Definition;

						// A locator that is not a starting resource locator is kept
						// for the isolated locator check.
						if (!xlProc.isStartingResourceLocator(loc))
						{
							// Locators that start no resource arc are only recorded here with
							// their declaration. They are handled after all documents, and only if
							// they were never marked in locChecker as an ending locator.
							isoLocMap.put(loc, xlDeclInfo);
							continue;
						}

						// A starting locator is marked checked only after one of its arcs has been
						// handled, so one without arcs may be checked again each time it is met.
						if (!locChecker.Contains(loc))
						{
							checkLocator(xbrlDoc, loc);
						}

						// get link information of the current locator
						XBRLLocator locInfo =
						  linkInfoMaker.getLocator(loc, linkType, xlDeclInfo, roleRefChecker,
							dupPrefixSet);

						// get resources ...
						NodeSet resNodeSet = loc.Resources;
						// get anchors defined by the loc
						Anchor[] anchors = getAnchors(xbrlObj, loc, procInfo);

						// Nothing was found for the locator and its target is not already loaded,
						// so the missing document is reported.
						if (DocumentReloadEnabled)
						{
							// Check whether anchors and resources are not found and it is not
							// contained in instance document nor Taxonomy Set file loaded
							// preceedingly.
							if ( anchors.Length == 0 && resNodeSet.Length == 0 &&
							  !isContainedInInstanceOrTaxonomySet(xbrlDoc, loc, procInfo))
							{
								documentNotLoaded(xbrlDoc, loc, procInfo);
							}
						}


						// Anchors and resource nodes are paired by index, and the count comes from
						// the anchors. With 3 anchors and 1 resource node, indexes 1 and 2 get a
						// null node. With no anchors, nothing is linked for this locator.
						for ( int j2 = 0; j2 < anchors.Length; ++j2 )
						{
							XmlNode resNode = (resNodeSet.Length > j2) ? resNodeSet.item(j2) : null;
							Anchor anchor = anchors[j2];

							// create resource object
							Resource res = null;

							XBRLDocument resXBRLDoc = xbrlDoc;
							SetSupport resDupPrefixSet = dupPrefixSet;

							// A resource is looked up only when there is no anchor. When an anchor
							// is found, res stays null.
							if (anchor == null)
							{
								if (resNode != null)
								{
									// Reuses the Resource already built for this node, so locators
									// that reach the same node share one object.
									if (nodeToResMap.Contains(resNode)) // looking for exsiting resource object
									{
										res = (Resource) nodeToResMap[resNode];
									}
									else
									{
										res = createResource(xbrlObj, resNode, resXBRLDoc,
										  roleRefChecker, resDupPrefixSet);
									}
								}
								else
								{
									// No node was resolved, so the resource is sought through the
									// linkbase map by the locator itself.
									res = getResource(loc, procInfo.sysIdToLbMap);
								}
							}

							// When both anchor and resource are not found, report errors
							if ((anchor == null) && (res == null))
							{
								// A missing anchor is reported only if a node was found or the
								// target is already loaded. Otherwise the target is treated as a
								// document that was not loaded.
								if ((resNode != null) || isContainedInInstanceOrTaxonomySet(xbrlDoc, loc, procInfo))
								{
									noAnchorsFound(xbrlDoc, loc, resNode);
								}
								else if (DocumentReloadEnabled && resNodeSet.Length == 0)
								{
									documentNotLoaded(xbrlDoc, loc, procInfo);
								}
							}
							else
							{
								ArcList arcList =
								  LinkbaseUtils.getArcsByStartingResourceLocator(loc);

								// For each arc whose source locator is the current locator ...
								int arcLen = arcList.Length;
								for ( int l = 0; l < arcLen; ++l )
								{
									Arc arc = arcList.item(l);
									XmlNode arcNode = arc.Definition;

									// Checks whether or not the arc element has the proper name.
									if (linkType != LinkType.LINK_TYPE_UNSPECIFIED &&
									  !LinkbaseUtils.isArc(arcNode, linkType))
									{
										reportError_ERROR_INVALID_ARC_ELEMENT_NAME(xbrlDoc, arc);
									}

									// get link information of the current
									// arc between resources of the current complex link
									XBRLArc arcInfo = linkInfoMaker.getArc(
									  arc, linkType, xlDeclInfo, roleRefChecker, dupPrefixSet);

									// get ending resource locator of the current arc
									LocatorList locList2 = xlProc.getEndingResourceLocators(arc);

									for ( int m = 0; m < locList2.Length; ++m )
									{
										// get the current locator
										Locator loc2 = locList2.item(m);
										XmlNode locNode2 = loc2.Definition;

										if (!locChecker.Contains(loc2))
										{
											checkLocator(xbrlDoc, loc2);
										}

										// get link information of the ending locator
										XBRLLocator linfo2 = linkInfoMaker.getLocator(
										  loc2, linkType, xlDeclInfo, roleRefChecker, dupPrefixSet);

										// get resource nodes of the current locator

										NodeSet resNodeSet2 = loc2.Resources;

										// get anchor by resource node
										Anchor[] anchors2 = getAnchors(xbrlObj, loc2, procInfo);

										if (DocumentReloadEnabled)
										{
											// Check whether anchors and resources are not found and it is not
											// contained in instance document nor Taxonomy Set file loaded
											// preceedingly.
											if ( anchors2.Length == 0 && resNodeSet2.Length == 0 &&
											  !isContainedInInstanceOrTaxonomySet(xbrlDoc, loc2, procInfo))
											{
												documentNotLoaded(xbrlDoc, loc2, procInfo);
											}
										}


										for ( int n2 = 0; n2 < anchors2.Length; ++n2 )
										{
											XmlNode resNode2 = (resNodeSet2.Length > n2) ? resNodeSet2.item(n2) : null;
											Anchor anchor2 = anchors2[n2];

											// create resource
											Resource res2 = null;

											XBRLDocument resXBRLDoc2;
											SetSupport resDupPrefixSet2;

											// If the resource is a subresource of another extended link,
											// get the Xbrl Document tree containing the subresource and
											// serach appropriate duplicated prefix declarations in a Xml
											// namespace prefixes map of the document tree containing the
											// subresource.
											if (resNode2 != null && resNode2.OwnerDocument != xmlDoc)
											{
												resXBRLDoc2 = getXBRLDocument(resNode2,
												  procInfo.docToSchemaMap, procInfo.docToLinkbaseMap);

												if (resXBRLDoc2 == null)
												{
													resXBRLDoc2 = xbrlDoc;
												}

												resDupPrefixSet2 =
												  procInfo.xbrlDocToDupPrefixSetMap.get(resXBRLDoc2);
											}
											else
											{
												resXBRLDoc2 = xbrlDoc;
												resDupPrefixSet2 = dupPrefixSet;
											}

											if (anchor2 == null)
											{
												if (resNode2 != null)
												{
													if (nodeToResMap.Contains(resNode2)) // looking for exsiting resource object
													{
														res2 = (Resource) nodeToResMap[resNode2];
													}
													else
													{
														res2 = createResource(xbrlObj, resNode2, resXBRLDoc2,
														  roleRefChecker, resDupPrefixSet2);
													}
												}
												else
												{
													res2 = getResource(loc2, procInfo.sysIdToLbMap);
												}
											}

											// When both anchor and resource are not found, report errors
											if ((anchor2 == null) && (res2 == null))
											{
												if ((resNode2 != null) || isContainedInInstanceOrTaxonomySet(xbrlDoc, loc2, procInfo))
												{
													noResourcesFound(xbrlDoc, linfo2, loc2, resNode2);
												}
												else if (DocumentReloadEnabled && resNodeSet2.Length == 0)
												{
													documentNotLoaded(xbrlDoc, loc2, procInfo);
												}
											}
											else if (anchor == null || res2 == null)
											{
												if (anchor == null)
												{
													noAnchorsFound(xbrlDoc, loc, resNode);
												}
												if (res2 == null)
												{
													noResourcesFound(xbrlDoc, linfo2, loc2, resNode2);
												}
											}
											// otherwise, connect the resource to the anchor ...
											else
											{
												// The language is set before the resource is stored,
												// so a reused Resource already carries it.
												embedLanguage(resXBRLDoc2, loc2, resNode2, res2);

												if (resNode2 != null)
												{
													// Later locators that reach the same node pick up
													// this object instead of creating a new one.
													nodeToResMap[resNode2] = res2;
												}

												String strLocLabel1 = locInfo.Label;
												String strLocLabel2 = linfo2.Label;

												#region Check whether locators of current arc point a resource having
												// the same label each other.
												String strLocLabel3 =
												  strLocLabel1 + "^" + strLocLabel2;
												// Label pairs are tracked per XLink declaration, so
												// the same pair in two different links is not
												// reported.
												IDictionary locPairMap = (IDictionary) resToLocsMap[xlDeclInfo];
												if (locPairMap == null)
												{
													locPairMap = new Hashtable();
													resToLocsMap[xlDeclInfo] = locPairMap;
												}

												// Checks whether or not the pair of source and destination
												// labels is already used by another arc.
												if (locPairMap.Contains(strLocLabel3) &&
													  (locPairMap[strLocLabel3] != arcInfo))
												{
													reportError_ERROR_PAIR_OF_LABEL_OF_SRC_AND_DEST_LOCATOR_DUPLICATED(
													  xbrlDoc, arc, strLocLabel1, strLocLabel2);
												}

												locPairMap[strLocLabel3] = arcInfo;
												#endregion

												addResource(resLink, anchor, res2);

												// create Link Information object corresponding
												// to the current arc
												LinkInformation linkInfo = xlDeclInfo.createLinkInformation(
												  locInfo, linfo2, arcInfo);

												try
												{
													addLinkInformation(xlDeclInfo, linkInfo);

													addLinkInformation(resLink, anchor, res2, linkInfo);

													LinkInformationList linkInfoList =
													  resLink.getLinkInformationList(anchor, res2);
													// When a locator node is itself the resource node,
													// that end is a resource element of this link rather
													// than a pointer. If the first entry already
													// recorded for this anchor and resource was seen
													// before, the link information just added is removed
													// again from both places, and a warning is raised
													// against the starting locator label.
													if ((locNode == resNode) || (locNode2 == resNode2))
													{
														if ( (linkInfoList.size() > 0) &&
															  linkInfoChecker.Contains(linkInfoList.get(0)))
														{
															// In case of error recovery, remove the last
															// added link information.
															removeLinkInformation(resLink, anchor, res2, linkInfo);
															removeLinkInformation(xlDeclInfo, linkInfo);

															String instanceDoc = xbrlDoc.SystemId;
															String[] warnArgs = new String[] { strLocLabel1 };
															object[] warnNodes = new object[] { locNode };
															XBRLErrorHandlerUtil.warning(errHandler,
															  new XBRLProcessorException(8216, warnArgs, warnNodes,
																null, instanceDoc, -1, -1));
														}
														else
														{
															linkInfoChecker.Add(linkInfo);
															for (int k2 = 0; k2 < linkInfoList.size()-1; k2++)
															{
																addLinkInformation(resLink, anchor, res2, linkInfoList.get(0));
															}
														}
													}
													else if (!XBRLStringManager.isUseProhibited(arcInfo.Use))
													{
														reportError_ERROR_OVERRIDING_MUST_BE_PROHIBITING_IN_RESOURCE_LINK(
														  xbrlDoc, arc, strLocLabel1, strLocLabel2);
													}
												}
												catch (SystemException e)
												{
													dataModelCreationError(e, locNode2);
												}
											} // embed resource
										} // for each anchor2

										// Marks both ends as checked so that checkLocator is not
										// repeated for them and checkIsolatedLocators skips them.
										// This happens only once an arc has reached an ending
										// locator.
										locChecker.Add(loc);
										locChecker.Add(loc2);
									} // for each ending resource locator
								} // for each arc
							}
						} // For each anchor
					} // for each locator

				} // for each complex link
			} // for each file (document tree)

			// No declaration had an owner document, so there is no resource link and no isolated
			// locators to check.
			if (!resLinkProcessed) return;

			// Check the locators that are not connected to any arc.
			checkIsolatedLocators(xbrlObj,
			  procInfo, locChecker, isoLocMap, nodeToResMap, linkInfoMaker, roleRefChecker);


			linkInfoMaker = null;
			linkInfoChecker = null;
			resToLocsMap = null;
			resLink = null;

		} // End of processLinks(object xbrlObj, XLinkProcessor xlProc, ProcessInformation procInfo)

		/// <summary>
		/// Processes the locators which are not used as starting resource locators
		/// of any arc and which have not been checked yet, and registers isolated
		/// link information for their anchors.
		/// </summary>
		/// <param name="xbrlObj">XBRLInstance or XBRLTaxonomy object depending processing profile.</param>
		/// <param name="procInfo">ProcessInformation object containing required data in processing profile.</param>
		/// <param name="locChecker">Set of locators that have already been checked.</param>
		/// <param name="isoLocMap">OrderedHashMap of the locators which are not starting
		/// resource locators.  This OrderedHashMap always contain XLinkDecl as its value.</param>
		/// <param name="nodeToResMap">Map of linkbase resource node and bound instance object.</param>
		/// <param name="linkInfoMaker">LinkInfoMaker instance to create locator information.</param>
		/// <param name="roleRefChecker">RefRoleChecker used to maintain set of Role
		/// reference targets referenced from Link Elements.</param>
		private void checkIsolatedLocators(object xbrlObj, ProcessInformation procInfo,
		  SetSupport locChecker, OrderedHashMap isoLocMap, IDictionary nodeToResMap,
		  LinkInfoMaker linkInfoMaker, RoleRefChecker roleRefChecker)
		{
			LinkType linkType = LinkType;
			IDictionary node2anchor = new Hashtable();

			ArrayList list = new ArrayList();
			// Only locators never marked as checked during arc processing are collected. They are
			// copied to an array before processing.
			IEnumerator keys = isoLocMap.keys();
			Locator loc;

			while (keys.MoveNext())
			{
				loc = (Locator) keys.Current;
				if (!locChecker.Contains(loc))
				{
					list.Add(loc);
				}
			}

			Locator[] locs = new Locator[list.Count];
			list.CopyTo(locs);

			for (int i=0; i<locs.Length; i++)
			{
				loc = locs[i];

				XmlNode locNode = loc.Definition;

				// The owning document is found from the locator node through the schema and
				// linkbase maps. Locators with no known document are skipped.
				XBRLDocument xbrlDoc = getXBRLDocument(locNode,
				  procInfo.docToSchemaMap, procInfo.docToLinkbaseMap);

				if (xbrlDoc == null) continue;

				SetSupport dupPrefixSet =
				  procInfo.xbrlDocToDupPrefixSetMap.get(xbrlDoc);

				XLinkDecl xlDeclInfo = (XLinkDecl) isoLocMap.get(loc);

				checkLocator(xbrlDoc, loc);

				NodeSet resNodeSet = loc.Resources;
				Anchor[] anchors = getAnchors(xbrlObj, loc, procInfo);

				if (DocumentReloadEnabled &&
				  anchors.Length == 0 && resNodeSet.Length == 0 &&
				  !isContainedInInstanceOrTaxonomySet(xbrlDoc, loc, procInfo))
				{
					documentNotLoaded(xbrlDoc, loc, procInfo);
				}


				for (int j = 0; j < anchors.Length; ++j)
				{
					// Get current target of locator
					XmlNode resNode = (resNodeSet.Length > j) ? resNodeSet.item(j) : null;
					Anchor anchor = anchors[j];

					// create resource
					Resource res = null;

					XBRLDocument resXBRLDoc = xbrlDoc;
					SetSupport resDbPrASet = dupPrefixSet;

					// If the resource is a subresource of another extended link,
					// get the Xbrl Document tree containing the subresource and
					// serach appropriate duplicated prefix declarations in a Xml
					// namespace prefixes map of the document tree containing the
					// subresource.
					if ( resNode != null &&
					  resNode.OwnerDocument != locNode.OwnerDocument )
					{
						resXBRLDoc = getXBRLDocument(resNode,
						  procInfo.docToSchemaMap, procInfo.docToLinkbaseMap);

						if (resXBRLDoc == null)
						{
							resXBRLDoc = xbrlDoc;
						}

						resDbPrASet = procInfo.xbrlDocToDupPrefixSetMap.get(resXBRLDoc);
					}
					else
					{
						resXBRLDoc = xbrlDoc;
						resDbPrASet = dupPrefixSet;
					}

					if (anchor == null)
					{
						// A resource node already given an anchor by an earlier isolated locator
						// reuses that anchor. This gives one anchor per node within this call.
						anchor = (resNode != null) ? (Anchor) node2anchor[resNode] : null;
						if (anchor == null)
						{
							if (resNode != null)
							{
								if (nodeToResMap.Contains(resNode)) // looking for exsiting resource object
								{
									res = (Resource) nodeToResMap[resNode];
								}
								else
								{
									res = createResource(xbrlObj, resNode, resXBRLDoc,
									  roleRefChecker, resDbPrASet);
								}
							}
							else
							{
								res = getResource(loc, procInfo.sysIdToLbMap);
							}
						}
					}

					// When both anchor and resource are not found, report errors
					if ((anchor == null) && (res == null))
					{
						if ((resNode != null) || isContainedInInstanceOrTaxonomySet(xbrlDoc, loc, procInfo))
						{
							noAnchorsFound(xbrlDoc, loc, resNode);
						}
						else if (DocumentReloadEnabled && resNodeSet.Length == 0)
						{
							documentNotLoaded(xbrlDoc, loc, procInfo);
						}
					}
					else
					{
						// When the anchor came from getAnchors or node2anchor, res is null.
						// Language and anchor resolution are then skipped, and the anchor is
						// registered as it is.
						if (res != null)
						{
							embedLanguage(resXBRLDoc, loc, resNode, res);

							if (resNode != null)
							{
								nodeToResMap[resNode] = res;
							}

							// Resolve the anchor of the resource.
							Address address = loc.Href;
							String targetId = (address != null) ? address.FragmentIdentifier : null;

							// Resolution order is the fragment identifier, then the resource
							// itself, then a new anchor. A new anchor is made only when a resource
							// node exists; otherwise this entry gets no isolated link information.
							if (targetId != null) // resolve anchor by target id
							{
								anchor = LinkbaseUtils.getResourceAnchorById(resXBRLDoc, targetId);
							}

							if (anchor == null)
							{
								// resolve resource anchor by the resource
								anchor = LinkbaseUtils.getResourceAnchorByResource(resXBRLDoc, res);
							}

							if (anchor == null)
							{
								if (resNode != null) // create a new anchor for the resource
								{
									ResourceAnchor ra = new ResourceAnchorImpl();
									ra.Resource = res;
									anchor = ra;
								}
								else continue;
							}
						}

						if (resNode != null)
						{
							// Associate resource node to the anchor.
							node2anchor[resNode] = anchor;
						}

						XBRLLocator loc2 = linkInfoMaker.getLocator(loc, linkType, xlDeclInfo,
						  roleRefChecker, dupPrefixSet);
						// Register the locator of a resource defined by the locator itself.
						if (resNode == locNode)
						{
							registDefinitionLocator(anchor, loc2);
						}

						IsolatedLinkInformation isoLinkInfo =
						  xlDeclInfo.createIsolatedLinkInformation (loc2, anchor);

						// Add isolated link information to the xlink declaration.
						try
						{
							addIsolatedLinkInformation(xlDeclInfo, isoLinkInfo);
						}
						catch (Exception e2)
						{
							dataModelCreationError(e2, locNode);
						}
					}
				} // For each anchor
			} // For each isolated locator in isoLocMap
		} // End of checkIsolatedLocators(object xbrlObj, ProcessInformation procInfo, SetSupport locChecker, OrderedHashMap isoLocMap, ...)

		/// <summary>
		/// Embeds the lang attribute of the resource element into the resource object
		/// of the XBRL Document object model.
		/// </summary>
		/// <param name="xbrlDoc">XBRLDoc object containing the resource</param>
		/// <param name="loc">Locator object containing the resource</param>
		/// <param name="resNode">resource node</param>
		/// <param name="resource">Resource to which a link is connected</param>
		private void embedLanguage(XBRLDocument xbrlDoc, Locator loc,
		  XmlNode resNode, Resource resource)
		{
			// If language is prohibited for the given resource or profile, stop here.
			if (LanguageProhibited) return;

			LinkType linkType = LinkType;
			XmlNode locNode = loc.Definition;

			// Only element nodes are read. The attribute is lang in the XML namespace.
			XmlElement el = (resNode != null &&
			  resNode.NodeType == XmlNodeType.Element) ? (XmlElement) resNode : null;
			String lang = ( el != null )
			  ? XMLUtils.getAttributeNS(el,
				XBRLNamespaceURIs_Fields.XML_NS_URI, XBRLWords_Fields.W_LANG) : null;
			if ( lang != null )
			{
				try
				{
					// Interned so that resources with the same language share one string instance.
					resource.Language = String.Intern(lang);
				}
				catch (SystemException e)
				{
					dataModelCreationError(e, locNode);
				}
			}
			else if (LanguageRequired && LinkbaseUtils.isResource(locNode, linkType))
			{
				reportError_ERROR_LANGUAGE_OF_RESOURCE_NOT_SPECIFIED(xbrlDoc, loc);
			}
		}

		/// <summary>
		/// Checks the element name and the fragment identifier of the locator.
		/// </summary>
		/// <param name="xbrlDoc">XBRLDocument object containing the locator.</param>
		/// <param name="loc">Locator to check.</param>
		protected internal virtual void checkLocator( XBRLDocument xbrlDoc, Locator loc )
		{
			LinkType linkType = LinkType;
			XmlNode locNode = loc.Definition;

			// check, if the xlink element has the proper element name
			if (linkType != LinkType.LINK_TYPE_UNSPECIFIED &&
			  ((loc.Type == 2) && // resource
			  !LinkbaseUtils.isResource(locNode, linkType) ||
			  (loc.Type == 1) && // locator
			  !LinkbaseUtils.isLocator(locNode, linkType)))
			{
				reportError_ERROR_INVALID_LOCATOR_ELEMENT_NAME(xbrlDoc, loc);
			}

			Address address = loc.Href;
			// The fragment identifier is checked only when an href with a fragment is present.
			if ( address != null &&
			  address.FragmentIdentifier != null &&
			  !LinkbaseUtils.isXBRLFragmentIdentifier(address.FragmentIdentifier) )
			{
				reportError_ERROR_FRAGMENT_ID_MUST_USE_SHORTHAND_POINTER_OR_ELEMENT_SCHEME(
				  xbrlDoc, loc );
			}
		}

		/// <summary>
		/// Removes link information from resource link by using
		/// <i>ResourceLink#removeLinkInformation</i>.
		/// </summary>
		///
		/// <param name="resLink">ResourceLink which contains relationship between
		/// the anchor and target resource.</param>
		/// <param name="anchor">Anchor of the link.</param>
		/// <param name="resource">Instance of the target resource connected from
		/// <i>anchor</i> parameter.</param>
		/// <param name="linkInfo">LinkInformation instance to remove.</param>
		protected internal void removeLinkInformation(ResourceLink resLink,
		  Anchor anchor, Resource resource, LinkInformation linkInfo)
		{
			resLink.removeLinkInformation(anchor, resource, linkInfo);
		} // End of removeLinkInformation(ResourceLink resLink, Anchor anchor, Resource res, LinkInformation linkInfo)

		/// <summary>
		/// Removes link information from xlink declaration target by using
		/// <i>XLinkDecl#removeLinkInformation</i>.
		/// </summary>
		///
		/// <param name="xlDeclInfo">XLinkDecl object indicated to XLink declaration
		/// target.</param>
		/// <param name="linkInfo">Link information into remove.</param>
		protected internal void removeLinkInformation(XLinkDecl xlDeclInfo,
		  LinkInformation linkInfo)
		{
			xlDeclInfo.removeLinkInformation(linkInfo);
		} // End of removeLinkInformation(XLinkDecl xlDeclInfo, LinkInformation linkInfo)

		/// <summary>
		/// Adds link information to resource link by using
		/// <i>ResourceLink#addLinkInformation</i>.
		/// </summary>
		///
		/// <param name="resLink">ResourceLink which contains relationship between
		/// the anchor and target resource.</param>
		/// <param name="anchor">Anchor of the link.</param>
		/// <param name="resource">Instance of the target resource connected from
		/// <i>anchor</i> parameter.</param>
		/// <param name="linkInfo">LinkInformation instance to add.</param>
		protected internal void addLinkInformation(ResourceLink resLink,
		  Anchor anchor, Resource resource, LinkInformation linkInfo)
		{
			resLink.addLinkInformation(anchor, resource, linkInfo);
		} // End of addLinkInformation(ResourceLink resLink, Anchor anchor, Resource res, LinkInformation linkInfo)

		/// <summary>
		/// Adds link information to xlink declaration target by using
		/// <i>XLinkDecl#addLinkInformation</i>.
		/// </summary>
		///
		/// <param name="xlDeclInfo">XLinkDecl object indicated to XLink declaration
		/// target.</param>
		/// <param name="linkInfo">Link information to add.</param>
		protected internal void addLinkInformation(XLinkDecl xlDeclInfo, LinkInformation linkInfo)
		{
			xlDeclInfo.addLinkInformation(linkInfo);
		} // End of addLinkInformation(XLinkDecl xlDeclInfo, LinkInformation linkInfo)

		/// <summary>
		/// Adds isolated link information to xlink declaration target by using
		/// <i>XLinkDecl#addIsolatedLinkInformation</i>.
		/// </summary>
		///
		/// <param name="xlDeclInfo">XLinkDecl object indicated to XLink declaration
		/// target.</param>
		/// <param name="isoLinkInfo">A Isolated link information to add.</param>
		protected internal void addIsolatedLinkInformation(XLinkDecl xlDeclInfo,
		  IsolatedLinkInformation isoLinkInfo)
		{
			xlDeclInfo.addIsolatedLinkInformation(isoLinkInfo);
		} // End of addIsolatedLinkInformation(XLinkDecl xlDeclInfo, IsolatedLinkInformation isoLinkInfo)


		/// <summary>
		/// Adds resource into resource link by using <i>ResourceLink#addResource</i>.
		/// </summary>
		///
		/// <param name="resLink">ResourceLink which contains relationship between
		/// the anchor and target resource.</param>
		/// <param name="anchor">Anchor of the link.</param>
		/// <param name="resource">Instance of the target resource connected from
		/// <i>anchor</i> parameter.</param>
		protected internal void addResource(ResourceLink resLink, Anchor anchor, Resource resource)
		{
			resLink.addResource(anchor, resource);
		} // End of addResource(ResourceLink resLink, Anchor anchor, Resource resource)


		/// <summary>
		/// Adds the XLink declaration to the XBRL document by using
		/// <i>XBRLDocumentInt#addXLinkDecl</i>.
		/// </summary>
		/// <param name="xbrlDoc"><i>XBRLDocument</i> instance which contains
		/// components loaded from a file.</param>
		/// <param name="xlDeclInfo">Instance of <i>XLink declaration</i> to add.</param>
		protected internal void addXLinkDecl(XBRLDocumentInt xbrlDoc, XLinkDecl xlDeclInfo)
		{
			// From processLinks this is called while holding the lock on xbrlDoc.
			xbrlDoc.addXLinkDecl(xlDeclInfo);
		} // End of addXLinkDecl(XBRLDocumentInt xbrlDoc, XLinkDecl xlDeclInfo)


		#endregion

		#region Private member methods

		#endregion

		#region Private member variables

		#endregion

		#region Test codes

		#endregion
	} // End of class ResourceLinkProcessorBase
}
