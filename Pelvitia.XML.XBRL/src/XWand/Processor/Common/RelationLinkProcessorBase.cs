using System;
using System.Collections;
using System.Xml;
using System.Xml.Xsl;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XLink.Dataset;
using Pelvitia.XML.XBRL.Support;
using Locator = Pelvitia.XML.XLink.Dataset.Locator;
using Arc = Pelvitia.XML.XLink.Dataset.Arc;


namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
	using LocatorList = Pelvitia.XML.XLink.Dataset.LocatorList;
	/// <summary>
	/// The processor class for relation-type extended links and roots of them.
	/// </summary>
	/// 
	public abstract class RelationLinkProcessorBase : LinkProcessorBase
	{
		private OrderedHashMap anchorToRelLinkMap;
		private OrderedHashMap anchorToRelLinkMapApp;		// Appended Relation-Links
		private OrderedHashMap anchorToRelLinkMapMod;		// Modified Relation-Links
		private bool m_checkCycles;
		private SetSupport m_relLinkSet;
		private SetSupport m_relLinkSetApp;

		/// <summary>
		/// Returns the modified relation-type extended links.
		/// </summary>
		/// 
		private IEnumerator ModifiedRelationLinks
		{
			get
			{
				return anchorToRelLinkMapMod.values();
			}
		}

		/// <summary>
		/// Return the appended relation-type extended links.
		/// </summary>
		/// 
		private IEnumerator AppendedRelationLinks
		{
			get
			{
				return anchorToRelLinkMapApp.values();
			}
		}

		/// <summary>
		/// If this method is called with argument <code>true</code>, the system
		/// checks a cycle of relation aggrement.
		/// </summary>
		/// 
		public virtual bool CheckCycles
		{
			set
			{
				m_checkCycles = value;
			}
		}


		/// <summary>
		/// Constructs a processor for definintion linkbase with following arguments.
		/// </summary>
		/// 
		public RelationLinkProcessorBase(DocumentBuilder parser, Transformer transformer, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver, QNameResolver qNameResolver) : base(parser, transformer, errHandler, entResolver, qNameResolver)
		{
			anchorToRelLinkMap = new OrderedHashMap();
			anchorToRelLinkMapApp = new OrderedHashMap();
			anchorToRelLinkMapMod = new OrderedHashMap();
			m_relLinkSet = new HashSetSupport();
			m_relLinkSetApp = new HashSetSupport();
			// Cycle checking is on unless turned off through CheckCycles.
			m_checkCycles = true;
		}

		/// <summary>
		/// Clears every per-graph map and set as well as the base state, so the next pass treats
		/// all links as new.
		/// </summary>
		public override void clear()
		{
			base.clear();
			anchorToRelLinkMap.clear();
			anchorToRelLinkMapApp.clear();
			anchorToRelLinkMapMod.clear();
			m_relLinkSet.Clear();
			m_relLinkSetApp.Clear();
		}

		/// <summary>
		/// Processes links contained by given <code>XBRLSchemaSet</code> or <code>XBRLInstance</code>.
		/// </summary>
		///
		protected internal override void processLinks(object xbrlObj, XLinkProcessor xlProc, ProcessInformation procInfo) 
		{
			// With no data set there is nothing to process and no state changes.
			XLinkDataSet dataSet = xlProc.DataSet;
			if (dataSet == null)
			{
				return;
			}
			LinkInfoMaker linkInfoMaker = null;
			SetSupport locChecker = null;
			OrderedHashMap isoLocMap = null;
			IDictionary dupArcCheckMap = null;
			RoleRefChecker roleRefChecker = null;
			bool foundElement = false;
			LinkType linkType = LinkType;
			XLinkDeclarationHashtable xlinkDecls = dataSet.XLinkDeclarations;
			XmlNodeList documents = xlProc.Documents;
			int eeye = 0, documents_length = documents.Count;
			while (eeye < documents_length)
			{
				XmlNode node = documents.Item(eeye);
				XmlDocument doc = (node.NodeType == XmlNodeType.Document) ? (XmlDocument)node : node.OwnerDocument;
				XLinkDeclarationList xlinkDefs = xlinkDecls.get(doc);
				if (xlinkDefs != null)
				{
					int i = 0, xlinkDefs_length = xlinkDefs.Length;
					while (i < xlinkDefs_length)
					{
						XLinkDeclaration elem = xlinkDefs.item(i);
						XBRLDocumentInt xbrlDoc = getOwnerDocument(elem, procInfo);
						if (xbrlDoc != null)
						{
							// Per-pass helpers and the anchor map are built lazily on the first
							// declaration that belongs to a known document, so a pass with no such
							// declaration leaves existing state untouched and returns early below.
							if (!foundElement)
							{
								linkInfoMaker = new LinkInfoMaker(this, getValidator(xbrlObj), ErrorHandler, QNameResolver);
								locChecker = new HashSetSupport();
								isoLocMap = new OrderedHashMap();
								dupArcCheckMap = new Hashtable();
								roleRefChecker = new RoleRefChecker();
								makeAnchorToRelationLinkMap(xbrlObj);
								foundElement = true;
							}

							SetSupport dupPrefixMap = procInfo.xbrlDocToDupPrefixSetMap.@get(xbrlDoc);
							XLinkDecl xlinkDecl = linkInfoMaker.getXLinkDecl(elem, linkType, xbrlDoc, roleRefChecker, dupPrefixMap);
							// The declaration is added only once per document; the lock guards the
							// document's declaration list while it is modified.
							if (!xbrlDoc.XLinkDecls.contains(xlinkDecl))
							{
								try
								{
									lock (xbrlDoc)
									{
										addXLinkDecl(xbrlDoc, xlinkDecl);
									}
								}
								catch (SystemException exception)
								{
									dataModelCreationError(exception, elem.Definition);
								}
							}
							LocatorList locs = elem.Locators;
							int j = 0, locs_length = locs.Length;
							while (j < locs_length)
							{
								Locator loc = locs.item(j);
								// Locators that start no arc are parked with their declaration and
								// revisited in checkIsolatedLocators.
								if (!xlProc.isStartingResourceLocator(loc))
								{
									// if loc isn't start-resource, register it and then skip
									isoLocMap.put(loc, xlinkDecl);
								}
								else
								{
									if (!locChecker.Contains(loc))
									{
										checkLocator(xbrlDoc, loc);
									}
									Pelvitia.XML.XBRL.XWand.Common.Locator locator = linkInfoMaker.getLocator(loc, linkType, xlinkDecl, roleRefChecker, dupPrefixMap);
									NodeSet resources = loc.Resources;
									Anchor[] anchors = getAnchors(xbrlObj, loc, procInfo);
									// An empty anchor and resource list for a locator pointing
									// outside the loaded set means its target document was never
									// loaded, which is only reported when reloading is enabled.
									if (DocumentReloadEnabled && anchors.Length == 0 && resources.Length == 0 && ! (isContainedInInstanceOrTaxonomySet(xbrlDoc, loc, procInfo)))
									{
										documentNotLoaded(xbrlDoc, loc, procInfo);
									}
									int k = 0;
									while (k < anchors.Length)
									{
										// Resources and anchors are paired by index; a missing
										// resource at that index is treated as null.
										XmlNode resource = (resources.Length > k) ? resources.item(k) : null;
										Anchor srcAnchor = anchors[k];
										if (srcAnchor == null)
										{
											// A null anchor with a resolved resource, or with a
											// target inside the loaded set, means the target was
											// found but yields no anchor.
											if (resource != null || isContainedInInstanceOrTaxonomySet(xbrlDoc, loc, procInfo))
											{
												noAnchorsFound(xbrlDoc, loc, resource);
											}
											else if (DocumentReloadEnabled && resources.Length == 0)
											{
												documentNotLoaded(xbrlDoc, loc, procInfo);
											}
										}
										else
										{
											ArcList arcs = xlProc.getArcsByStartingResourceLocator(loc);
											int m = 0, arcs_length = arcs.Length;
											while (m < arcs_length)
											{
												Arc arcElem = arcs.item(m);
												XmlNode arc = arcElem.Definition;
												// With UNALLOWED as the link type the arc element
												// name is not checked.
												if (linkType != Pelvitia.XML.XBRL.XWand.Common.LinkType.UNALLOWED && !LinkbaseUtils.isArc(arc, linkType))
												{
													reportError_ERROR_INVALID_ARC_ELEMENT_NAME(xbrlDoc, arcElem);
												}
												Pelvitia.XML.XBRL.XWand.Common.Arc arc2 = linkInfoMaker.getArc(arcElem, linkType, xlinkDecl, roleRefChecker, dupPrefixMap);
												LocatorList endingLocs = xlProc.getEndingResourceLocators(arcElem);
												int n = 0, endingLocs_length = endingLocs.Length;
												while (n < endingLocs_length)
												{
													Locator destLabel = endingLocs.item(n);
													if (!locChecker.Contains(destLabel))
													{
														checkLocator(xbrlDoc, destLabel);
													}
													Pelvitia.XML.XBRL.XWand.Common.Locator locator2 = linkInfoMaker.getLocator(destLabel, linkType, xlinkDecl, roleRefChecker, dupPrefixMap);
													NodeSet resources2 = destLabel.Resources;
													Anchor[] anchors2 = getAnchors(xbrlObj, destLabel, procInfo);
													if (DocumentReloadEnabled && anchors2.Length == 0 && resources2.Length == 0 && ! (isContainedInInstanceOrTaxonomySet(xbrlDoc, destLabel, procInfo)))
													{
														documentNotLoaded(xbrlDoc, destLabel, procInfo);
													}
													int i2 = 0;
													while (i2 < anchors2.Length)
													{
														XmlNode destNode = resources2.Length > i2 ? resources2.item(i2) : null;
														Anchor destAnchor = anchors2[i2];
														if (destAnchor == null)
														{
															if (destNode != null || isContainedInInstanceOrTaxonomySet(xbrlDoc, destLabel, procInfo))
															{
																noAnchorsFound(xbrlDoc, destLabel, destNode);
															}
															else if (DocumentReloadEnabled && resources2.Length == 0)
															{
																documentNotLoaded(xbrlDoc, destLabel, procInfo);
															}
														}
														else
														{
															// Checks a pair of label of source and destination locator, whether it has duplicated arcs or not
															string srcLoc = locator.Label;
															string destLoc = locator2.Label;
															// The key joins the two locator labels with "^", so
															// source "a" and destination "b" give "a^b"; labels
															// containing "^" can make distinct pairs share a
															// key.
															string pair = srcLoc + "^" + destLoc;
															// Duplicate arcs are tracked per XLink declaration,
															// so the same label pair in two different extended
															// links is not a duplicate.
															IDictionary dupArcMap = (IDictionary)dupArcCheckMap[xlinkDecl];
															if (dupArcMap == null)
															{
																dupArcMap = new Hashtable();
																dupArcCheckMap[xlinkDecl] = dupArcMap;
															}

															// The same source^destination label pair within one
															// extended link is reported only when it maps to a
															// different arc object; reprocessing the same arc
															// leaves the entry unchanged and raises nothing.
															if (dupArcMap.Contains(pair) && (! (dupArcMap[pair] == (object) arc2)))
															{
																reportError_ERROR_PAIR_OF_LABEL_OF_SRC_AND_DEST_LOCATOR_DUPLICATED(xbrlDoc, arcElem, srcLoc, destLoc);
															}
															dupArcMap[pair] = arc2;

															checkLinkedAnchors(xbrlDoc, srcAnchor, destAnchor, locator, locator2, arc2, resource, destNode, arc, locChecker);

															RelationLink relLink1 = getRelationLink(xbrlObj, srcAnchor);
															RelationLink relLink2 = getRelationLink(xbrlObj, destAnchor);
															
															// The child edge is added only once per parent/child
															// pair, though link information is recorded for
															// every arc.
															if (!(relLink2.Parents.contains(relLink1)))
															{
																addChild(relLink1, relLink2);
															}
															
															LinkInformation linkInfo = xlinkDecl.createLinkInformation(locator, locator2, arc2);
															
															// The following registration is needed when this and its xlink 
															// decclaration is belonged to a external linkbase.
															// While the LinkInformation objects is defined in the locatorset which is defined in a
															// file other than a self one, a definition locator is not registed to LinkInformation objects.
															if (resource == loc.Definition)
															{
																registDefinitionLocator(srcAnchor, locator);
															}
															if (destNode == destLabel.Definition)
															{
																registDefinitionLocator(destAnchor, locator2);
															}
															
															try
															{
																addLinkInformation(xlinkDecl, linkInfo);
																addLinkInformation(relLink1, relLink2, linkInfo);
															}
															catch (SystemException exception)
															{
																dataModelCreationError(exception, destNode);
															}
														}
														i2++;
													}
													// Marking both the wrapped locators and the raw
													// locators as seen keeps checkLocator from running
													// twice on them and keeps them out of the
													// isolated-locator list built afterwards.
													locChecker.Add(locator);  // for LinkInformationSet
													locChecker.Add(loc);  // for XLinkDecl#locators
													locChecker.Add(locator2);  // for LinkInformationSet
													locChecker.Add(destLabel);  // for XLinkDecl#locators
													n++;
												}
												m++;
											}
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
				eeye++;
			}
			if (foundElement == false)
			{
				return;
			}

			// Isolated locators must be resolved after every document is walked, because a locator
			// only counts as linked once any arc in any document has used it.
			checkIsolatedLocators(xbrlObj, procInfo, locChecker, isoLocMap, linkInfoMaker, roleRefChecker);

			// Reconstructs a graph by unlinking and unmarking old roots.
			linkInfoMaker = null;
			dupArcCheckMap = null;
			roleRefChecker = null;
			// Roots are removed before new ones are detected, since an old root that gained an
			// appended parent in this pass is no longer a root.
			removeRootLinks(xbrlObj);

			// Detects and marks new roots, and become to pointable from roots all of reachable relation link.
			HashSetSupport reachableLinkSet = new HashSetSupport();
			// Only appended links with no parents become roots here; appended links hanging under
			// existing links are marked reachable but not made roots.
			detectRootLinks(xbrlObj, reachableLinkSet);

			// Processes unreachable relation links due to cyclic relation structure.
			processUnreachableLinks(xbrlObj, reachableLinkSet);

			// Cycle checking runs last, after the graph and its roots are final, and only over
			// links touched in this pass.
			if (m_checkCycles)
			{
				checkCycles(xbrlObj);
			}
		}

		private void checkIsolatedLocators(object xbrlObj, ProcessInformation procInfo, SetSupport locChecker, OrderedHashMap isoLocMap, LinkInfoMaker linkInfoMaker, RoleRefChecker roleRefChecker) 
		{

			LinkType linkType = LinkType;

			// Picks up isolated locators.
			ArrayList isolatedLocList = new ArrayList();
			IEnumerator iter = isoLocMap.keys();
			while (iter.MoveNext())
			{
				Locator loc = (Locator) iter.Current;
				if (!locChecker.Contains(loc))
				{
					isolatedLocList.Add(loc);
				}
			}

			Locator[] isolatedLocs = new Locator[isolatedLocList.Count];
			isolatedLocList.CopyTo(isolatedLocs);
			for (int i = 0; i < isolatedLocs.Length; i++)
			{
				Locator loc = isolatedLocs[i];
				XmlNode definitionElement = loc.Definition;
				// A locator whose definition cannot be mapped to a loaded schema or linkbase is
				// skipped silently.
				XBRLDocument xbrlDoc = getXBRLDocument(definitionElement, procInfo.docToSchemaMap, procInfo.docToLinkbaseMap);
				if (xbrlDoc != null)
				{
					SetSupport dupPrefixMap = procInfo.xbrlDocToDupPrefixSetMap.@get(xbrlDoc);
					XLinkDecl xlinkDecl = (XLinkDecl) isoLocMap.@get(loc);
					checkLocator(xbrlDoc, loc);
					NodeSet resources = loc.Resources;
					Anchor[] anchors = getAnchors(xbrlObj, loc, procInfo);
					if (DocumentReloadEnabled && anchors.Length == 0 && resources.Length == 0 && ! (isContainedInInstanceOrTaxonomySet(xbrlDoc, loc, procInfo)))
					{
						documentNotLoaded(xbrlDoc, loc, procInfo);
					}
					for (int j = 0; j < anchors.Length; j++)
					{
						XmlNode resource = (resources.Length > j) ? resources.item(j) : null;
						Anchor anchor = anchors[j];
						if (anchor == null)
						{
							if (resource != null || isContainedInInstanceOrTaxonomySet(xbrlDoc, loc, procInfo))
							{
								noAnchorsFound(xbrlDoc, loc, resource);
							}
							else if (DocumentReloadEnabled && resources.Length == 0)
							{
								documentNotLoaded(xbrlDoc, loc, procInfo);
							}
							// Anchors that fail to resolve produce no isolated link information.
							continue;
						}
						Pelvitia.XML.XBRL.XWand.Common.Locator locator = linkInfoMaker.getLocator(loc, linkType, xlinkDecl, roleRefChecker, dupPrefixMap);

						// The following registration is needed when this and its definition 
						// locator are belonged to a external schema.
						// While the LinkInformation objects is defined in the schemaset which is defined in a
						// file other than a self one, a definition locator is not registed to LinkInformation objects.
						if (resource == definitionElement)
						{
							registDefinitionLocator(anchor, locator);
						}

						IsolatedLinkInformation isoLinkInfo = xlinkDecl.createIsolatedLinkInformation(locator, anchor);
						try
						{
							addIsolatedLinkInformation(xlinkDecl, isoLinkInfo);
						}
						catch (Exception exception)
						{
							dataModelCreationError(exception, definitionElement);
						}
					}
				}
			}
		}

		/// <summary>
		/// Walking the roots from the end lets removeRootRelationLink shrink the list without
		/// skipping entries.
		/// </summary>
		private void removeRootLinks(object xbrlObj)
		{
			LinkList roots = getRootRelationLinks(xbrlObj);
			for (int i = roots.size() - 1; i >= 0; i--)
			{
				RelationLink root = (RelationLink) roots.@get(i);
				LinkList parents = root.Parents;
				for (int j = 0, plen = parents.size(); j < plen; j++)
				{
					RelationLink parent = (RelationLink) parents.@get(j);
					if (isAppendedRelationLink(parent))
					{
						removeRootRelationLink(xbrlObj, root);
						break;
					}
				}
			}
		}

		private void detectRootLinks(object xbrlObj, HashSetSupport reachableLinkSet) 
		{
			IEnumerator iter = AppendedRelationLinks;
			while (iter.MoveNext())
			{
				RelationLinkInt appNode = (RelationLinkInt) iter.Current;
				LinkList parents = appNode.Parents;
				if (parents.size() == 0)
				{
					addRootRelationLink(xbrlObj, appNode);
					embedReachableLinks(appNode, reachableLinkSet);
				}
				else
				{
					for (int j = 0, plen = parents.size(); j < plen; j++)
					{
						RelationLink parent = (RelationLink) parents.@get(j);
						if (isExistingRelationLink(parent))
						{
							embedReachableLinks(appNode, reachableLinkSet);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Roots promoted earlier in this method are dropped when a later promoted link can reach
		/// their anchor, so each cyclic group keeps a single root; iterating backwards allows
		/// removal during the loop.
		/// </summary>
		private void processUnreachableLinks(object xbrlObj, HashSetSupport reachableLinkSet) 
		{
			IList roots = new ArrayList();
			IEnumerator iter = AppendedRelationLinks;
			while (iter.MoveNext())
			{
				RelationLinkInt appNode = (RelationLinkInt) iter.Current;
				if (!reachableLinkSet.Contains(appNode))
				{
					addRootRelationLink(xbrlObj, appNode);
					embedReachableLinks(appNode, reachableLinkSet);
					for (int i = roots.Count - 1; i >= 0; i--)
					{
						RelationLink root = (RelationLink) roots[i];
						if (appNode.getRelationLinkByAnchor(root.Anchor) != null)
						{
							removeRootRelationLink(xbrlObj, root);
							roots.Remove(root);
						}
					}
					roots.Add(appNode);
				}
			}
		}

		private void checkCycles(object xbrlObj) 
		{
			ArcroleType[] arcroleTypes = getArcroleTypes(xbrlObj);
			ArcNetworkSet arcNets = new ArcNetworkSet(arcroleTypes);
			HashSetSupport anchorSet = new HashSetSupport();
			IEnumerator iter = ModifiedRelationLinks;
			while (iter.MoveNext())
			{
				RelationLinkInt relLink = (RelationLinkInt) iter.Current;
				try
				{
					relLink.checkArcLoop(anchorSet, arcNets);
				}
				catch (XBRLDataException exception)
				{
					dataModelCreationError(exception, null);
				}
			}
		}

		/// <summary>
		/// The visited-set check stops the recursion on cycles; very deep chains still recurse once
		/// per level.
		/// </summary>
		private void embedReachableLinks(RelationLink relLink, HashSetSupport reachableLinkSet) 
		{
			if (reachableLinkSet.Contains(relLink))
			{
				return;
			}
			reachableLinkSet.Add(relLink);
			LinkList children = relLink.Children;
			for (int i = 0, clen = children.size(); i < clen; i++)
			{
				RelationLink child = (RelationLink) children.@get(i);
				embedReachableLinks(child, reachableLinkSet);
			}
		}

		//-----------

		protected internal void checkLocator(XBRLDocument xbrlDoc, Locator loc)
		{
			LinkType linkType = LinkType;

			// Checks whether it's a locator or not.
			XmlNode locDef = loc.Definition;
			// Only locators whose Type is 1 have their element name validated.
			if (linkType != Pelvitia.XML.XBRL.XWand.Common.LinkType.UNALLOWED && (loc.Type == 1 && ! LinkbaseUtils.isLocator(locDef, linkType)))
			{
				reportError_ERROR_INVALID_LOCATOR_ELEMENT_NAME(xbrlDoc, loc);
			}

			// Checks the fragment identifier of URI.
			Address href = loc.Href;
			// A locator without href or without a fragment identifier skips the fragment check.
			if (href != null && href.FragmentIdentifier != null)
			{
				if (! LinkbaseUtils.isXBRLFragmentIdentifier(href.FragmentIdentifier))
				{
					reportError_ERROR_FRAGMENT_ID_MUST_USE_SHORTHAND_POINTER_OR_ELEMENT_SCHEME(xbrlDoc, loc);
				}
			}
		}

		//-------------------

		private void makeAnchorToRelationLinkMap(object xbrlObj)
		{
			// The map is replaced from the subclass and m_relLinkSet is rebuilt, so "existing"
			// links are those present before this pass added any.
			anchorToRelLinkMap = createAnchorToRelationLinkMap(xbrlObj);
			m_relLinkSet.Clear();
			IEnumerator iter = anchorToRelLinkMap.values();
			while (iter.MoveNext())
			{
				object o = iter.Current;
				m_relLinkSet.Add(o);
			}
		}

		/// <summary>
		/// Creates and registers a link on first sight of an anchor, marking it as appended; every
		/// link returned is also recorded as modified for the cycle check.
		/// </summary>
		private RelationLink getRelationLink(object xbrlObj, Anchor anchor)
		{
			RelationLink relLink = (RelationLink) anchorToRelLinkMap.@get(anchor);
			if (relLink == null)
			{
				relLink = createRelationLink(xbrlObj);
				relLink.Anchor = anchor;
				anchorToRelLinkMap.put(anchor, relLink);
				anchorToRelLinkMapApp.put(anchor, relLink);
				m_relLinkSetApp.Add(relLink);
			}
			anchorToRelLinkMapMod.put(anchor, relLink);
			return relLink;
		}

		private bool isAppendedRelationLink(RelationLink relLink)
		{
			return m_relLinkSetApp.Contains(relLink);
		}

		/// <summary>
		/// Existing means present before this pass and not appended during it.
		/// </summary>
		private bool isExistingRelationLink(RelationLink relLink)
		{
			return m_relLinkSet.Contains(relLink) && ! isAppendedRelationLink(relLink);
		}

		//===============

		/// <summary>
		/// Operates the same as <code>RelationLink#insertChild(RelationLink, RelationLink)</code>.
		/// Overriding method of this method should use inherit method.
		/// 
		/// <p>
		/// Derives methods overriden by non-inherit method in order to count the numbers of
		/// database access can use added non-interit method which can recode the letter added,
		/// revised, deleted.
		/// 
		/// For example, the method addChild() counts only the number of added letter,
		/// and deleteChild() matches a number when the letter does not exist.
		/// 
		/// </p> 
		/// </summary>
		/// 
		protected internal void addChild(RelationLink relLink1, RelationLink relLink2)
		{
			relLink1.insertChild(relLink2, null);
		}

		/// <summary>
		/// Operates the same as <code>RelationLink#addLinkInformation(RelationLink, LinkInformation)</code>.
		/// Overriding method of this method should use inherit method.
		/// </summary>
		/// 
		protected internal void addLinkInformation(RelationLink relLink1, RelationLink relLink2, LinkInformation linkInfo)
		{
			relLink1.addLinkInformation(relLink2, linkInfo);
		}

		/// <summary>
		/// Operates the same as <code>XLinkDecl#addLinkInformation(LinkInformation)</code>.
		/// Overriding method of this method should use inherit method.
		/// </summary>
		/// <param name="linkInfo"> </param>
		/// 
		protected internal virtual void addLinkInformation(XLinkDecl xlDeclInfo, LinkInformation linkInfo)
		{
			xlDeclInfo.addLinkInformation(linkInfo);
		}

		/// <summary>
		/// Operates the same as <code>XBRLDocument#addXLinkDecl(XLinkDecl)</code>.
		/// Overriding method of this method should use inherit method.
		/// </summary>
		/// <param name="xlDeclInfo">
		/// @since 03/02/10 </param>
		protected internal virtual void addXLinkDecl(XBRLDocumentInt xbrlDoc, XLinkDecl xlDeclInfo)
		{
			xbrlDoc.addXLinkDecl(xlDeclInfo);
		}

		/// <summary>
		/// Operates the same as <code>XLinkDecl#addIsolatedLinkInformation(IsolatedLinkInformation)</code>.
		/// Overriding method of this method should use inherit method.
		/// </summary>
		/// 
		protected internal virtual void addIsolatedLinkInformation(XLinkDecl xlDeclInfo, IsolatedLinkInformation isoLinkInfo)
		{
			xlDeclInfo.addIsolatedLinkInformation(isoLinkInfo);
		}

		//-------------------

		/// <summary>
		/// Returns all anchors specified to a given locator.
		/// </summary>
		/// 
		protected internal abstract Anchor[] getAnchors(object xbrlObj, Locator loc, ProcessInformation procInfo);

		/// <summary>
		/// Returns <code>OrderedHashMap</code> that maps anchors and target
		/// relation links.
		/// </summary>
		/// 
		protected internal abstract OrderedHashMap createAnchorToRelationLinkMap(object xbrlObj);

		/// <summary>
		/// Creates a new relation-type extended link.
		/// 
		/// </summary>
		/// <returns> RelationLink
		/// @since 03/02/10 </returns>
		protected internal abstract RelationLink createRelationLink(object xbrlObj);

		/// <summary>
		/// Returns <code>LinkList</code> that contains all relation-type extended links.
		/// </summary>
		/// <returns> LinkList </returns>
		/// <param name="xbrlObj">
		/// @since 03/02/10 </param>
		protected internal abstract LinkList getRootRelationLinks(object xbrlObj);

		/// <summary>
		/// Operates the same as <code>XBRLSchemaSet#addRootRelationLink(RelationLink)</code> or
		/// <code>XBRLInstance#addRootRelationLink(RelationLink)</code>.
		/// Overriding method of this method should use inherit method.
		/// </summary>
		/// <param name="link">
		/// @since 03/02/10 </param>
		protected internal abstract void addRootRelationLink(object xbrlObj, RelationLink link);

		/// <summary>
		/// Operates the same as <code>XBRLSchemaSet#removeRootRelationLink(RelationLink)</code> or
		/// <code>XBRLInstance#removeRootRelationLink(RelationLink)</code>.
		/// Overriding method of this method should use inherit method.
		/// </summary>
		/// 
		protected internal abstract void removeRootRelationLink(object xbrlObj, RelationLink rootRelLink);

		/// <summary>
		/// Returns all arcrole-types, taxanomy-schema defines
		/// [standard and non-standard(extended)].
		/// 
		/// <p>
		/// Derives method should override method serveral "Object" arguments
		/// instead of "XBRLSchemaset" and "XBRLInstance" besically.
		/// serveral "Object" arguments is "xbrlObj" A derives method
		/// should be always check "xbrlObj" whether it is an XBRLSchemaSet
		/// or an XBRLInstance, by using "if" sentence phrase 
		/// "xbrlObj instanceof XBRLInstance".
		/// 
		/// </p>
		/// </summary>
		/// <returns> ArcroleType[] </returns>
		/// <param name="xbrlObj">
		/// @since 03/02/10 </param>
		protected internal abstract ArcroleType[] getArcroleTypes(object xbrlObj);

		/// <summary>
		/// Checks whatever the both of anchors of arc are same ones defined in
		/// the extended link having defined that arc.
		/// The checking way depends on linkbase, definition/calculation and label.
		/// 
		/// <p>
		/// Derives method should override method serveral "Object" arguments
		/// instead of "XBRLSchemaset" and "XBRLInstance" According as
		/// invoking super method in method-body of "checkLinkedAnchors(...)".
		/// serveral "Object" arguments is "xbrlObj" A derives method
		/// should be always check "xbrlObj" whether it is an XBRLSchemaSet
		/// or an XBRLInstance, by using "if" sentence phrase
		/// "xbrlObj instanceof XBRLInstance".
		/// 
		/// </p> 
		/// </summary>
		/// <param name="xbrlDoc"> </param>
		/// <param name="locChecker">
		/// @since 03/02/10 </param>
		protected internal abstract void checkLinkedAnchors(XBRLDocument xbrlDoc, Anchor anchor, Anchor destAnchor,
																Pelvitia.XML.XBRL.XWand.Common.Locator fromLoc, Pelvitia.XML.XBRL.XWand.Common.Locator toLoc, Pelvitia.XML.XBRL.XWand.Common.Arc arc, XmlNode node, XmlNode destNode, XmlNode arcNode, SetSupport locChecker);

		/// <summary>
		/// Invoked when no anchors(LA, RA, SRA, SA, etc) are found for starting resource from a locator.
		/// 
		/// <p>
		/// Derives method should override method serveral "Object" arguments
		/// instead of "XBRLSchemaset" and "XBRLInstance" According as
		/// invoking super method in method-body of "noAnchorsFound(...)".
		/// serveral "Object" arguments is "xbrlObj" A derives method
		/// should be always check "xbrlObj" whether it is an XBRLSchemaSet
		/// or an XBRLInstance, by using "if" sentence phrase 
		/// "xbrlObj instanceof XBRLInstance".
		/// 
		/// </p>
		/// </summary>
		/// <param name="node">
		/// @since 03/02/10 </param>
		protected internal abstract void noAnchorsFound(XBRLDocument xbrlDoc, Locator loc, XmlNode node);

	}

}
