/*
 * Builds the calculation relationship graph of an XBRL document from the XLink data set that the
 * base class fills from the taxonomies and linkbases. processLinks takes each starting resource
 * that resolves to a taxonomy element and follows its open arcs to every ending locator. For each
 * pair it links a parent and a child RelationLinkData from one LinkDataMaker and records a
 * LinkInformation holding the arc, its counter arc and both locators. Ending locators with no
 * resources get their target document appended to the data set once. When every link is built,
 * parentless nodes become root calculation data and the others are checked for loops.
 */
using System;
using System.Collections;
using System.Xml;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.impl.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.processor.common;
using com.pelvitia.xml.xbrl.util;
using Pelvitia.XML.XLink.Dataset;
using Pelvitia.XML.XLink.Processor;
namespace com.pelvitia.xml.xbrl.processor.taxonomy
{
	 
	public sealed class CalculationLinkbaseProcessor:LinkbaseProcessorBase
	{
		override public System.String Name
		{
			get
			{
				return "calculation";
			}
			
		}
		/// <summary>
		/// relLBInfoSet is keyed by linkbase XmlDocument, so a locator's linkbase is found through
		/// its definition's OwnerDocument. getElement reads the taxonomy and element maps that the
		/// base class fills only inside process, so this method must run from there.
		/// </summary>
		override protected internal void  processLinks(com.pelvitia.xml.xbrl.datamodel.core.XBRLDocument xbrlDoc, Pelvitia.XML.XLink.Processor.XLinkProcessor xlProc, Hashtable relLBInfoSet)
		{
			XLinkDataSet set_Renamed = xlProc.DataSet;
			if (set_Renamed == null)
			{
				// no xlink:href in any linkbase, do nothing!
				return ;
			}
			LinkInfoMaker linkInfoMaker = new LinkInfoMaker();
			linkInfoMaker.ErrorHandler = this.errHandler;
			LinkDataMaker linkDataMaker = new LinkDataMaker();
			linkDataMaker.Document = xbrlDoc;
			// Both tables live for one call. The first makes the invalid-element error appear once
			// per locator. The second keeps the counter arc built for an arc, so later passes over
			// that arc reuse the same object.
			Hashtable messageReportedLocator = new Hashtable();
			Hashtable messageReportedArc = new Hashtable();
			LocatorHashtable ht = set_Renamed.ResourceObjects;
			IEnumerator en = ht.keys();
			while (en.MoveNext())
			{
				XmlNode startingResource = (XmlNode) en.Current;
				// Starting resources that are not xsd:element nodes, or whose element is unknown,
				// are skipped along with all their arcs.
				XBRLElement fromElement = getElement(startingResource);
				if (fromElement == null)
				{
					// has no element, do nothing!
					continue;
				}
				LocatorList locators = ht.get(startingResource);
				for (int i = 0; i < locators.Length; i++)
				{
					Locator startingResourceLocator = locators.item(i);
					LinkbaseInformation linkbaseInfo = (LinkbaseInformation) relLBInfoSet[startingResourceLocator.Definition.OwnerDocument];
					if (linkbaseInfo == null)
					{
						// unexpected error
						System.String[] arg = new System.String[]{startingResourceLocator.Label};
						xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_CAN_NOT_GET_LINKBASE_INFORMATION, arg, null);
					}
					XLinkDeclaration decl = startingResourceLocator.Parent;
					// The declaration and starting locator are resolved once per locator and
					// shared by every arc and ending resource below.
					XBRLXLinkDecl xd = linkInfoMaker.getXBRLXLinkDecl(decl, linkbaseInfo);
					XBRLLocator fromLocator = linkInfoMaker.getLocator(startingResourceLocator, xd);
					ArcList arcs = xbrlHelper.getArcsByStartingResourceLocator(startingResourceLocator);
					for (int j = 0; j < arcs.Length; j++)
					{
						Arc arc = arcs.item(j);
						short linkType = xbrlHelper.getLinkType(arc);
						if (linkType == XBRLHelper.LINK_TYPE_INVALID)
						{
							// invalid link
							System.String[] args = new System.String[]{arc.Arcrole, linkbaseInfo.SystemId};
							System.Object[] args2 = new System.Object[]{arc.Definition
																																				};
							xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_UNKNOWN_ARCROLE, args, args2);
						}
						if (linkType != 2)
						{
							// ignore non-open arc
							continue;
						}
						// search counter arc
						Arc counterArcE = xbrlHelper.getCounterArc(arc);
						// The counter arc is picked after the XBRL arc is built, because
						// createCounterArc needs that arc and the starting locator.
						XBRLArc arcX = linkInfoMaker.getArc(arc, linkType, xd);
						XBRLArc counterArcX;
						if (counterArcE == null)
						{
							// With compCArc off, a missing counter arc leaves counterArcX null and
							// no warning is raised. The LinkInformation then carries null.
							if (compCArc == true)
							{
								if (messageReportedArc.ContainsKey(arc) == true)
								{
									counterArcX = (XBRLArc) messageReportedArc[arc];
								}
								else
								{
									counterArcX = xbrlHelper.createCounterArc(arc, arcX, fromLocator);
									messageReportedArc[arc] = counterArcX;
								}
								// create error message
								System.String[] args = new System.String[]{arc.From, arc.To, linkbaseInfo.SystemId};
								System.Object[] args2 = new System.Object[]{arc.Definition
																																					};
								XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(XBRLProcessorException.WARNING_NO_COUNTER_ARC, args, args2));
							}
							else
							{
								counterArcX = null;
							}
						}
						else
						{
							counterArcX = linkInfoMaker.getArc(counterArcE, linkType, xd);
						}
						LocatorList endingResources = xlProc.getEndingResourceLocators(arc);
						for (int k = 0; k < endingResources.Length; k++)
						{
							Locator endingResourceLocator = endingResources.item(k);
							XBRLLocator toLocator = linkInfoMaker.getLocator(endingResourceLocator, xd);
							NodeSet resources = endingResourceLocator.Resources;
							// If the locator's href is null, resources stays empty and this ending
							// locator adds no link.
							if (resources.Length == 0)
							{
								// remote resource does not exist in XML document
								Address addr = endingResourceLocator.Href;
								if (addr != null)
								{
									// [W007] warn404
									System.String[] args = new System.String[]{com.pelvitia.xml.xbrl.util.Utils.fromEscapedURI(addr.EncodedAbsoluteURI)};
									XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLProcessorException.MESSAGE_APPEND_RESOURCE, args, null));
									xlProc.appendToXLinkDataSet(addr.EncodedAbsoluteURI);
									// Resources is read again after appending. If the target still
									// yields nothing, the loop below does not run for this
									// locator.
									resources = endingResourceLocator.Resources;
								}
							}
							for (int l = 0; l < resources.Length; l++)
							{
								// A null element here means the node is not an element, its
								// document is not a known taxonomy, or its name attribute is
								// empty.
								XBRLElement toElement = getElement(resources.item(l));
								if (toElement == null)
								{
									// [E045] error404
									Address addr = endingResourceLocator.Href;
									if (addr == null)
									{
										System.String[] args = new System.String[]{linkbaseInfo.SystemId};
										System.Object[] args2 = new System.Object[]{endingResourceLocator.Definition
																																							};
										xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_LOCATOR_HAS_NO_HREF_ATTRIBUTE, args, args2);
									}
									else
									{
										System.String[] args = new System.String[]{addr.URI, addr.FragmentIdentifier, addr.URI, linkbaseInfo.SystemId};
										System.Object[] args2 = new System.Object[]{endingResourceLocator.Definition
																																							};
										xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_LOCATED_RESOURCE_NOT_FOUND, args, args2);
									}
								}
								// A non-item concept only raises an error. It is still linked
								// below, so the graph also holds invalid nodes.
								if (fromElement.ElementType != XBRLElementType.ELEMENT_TYPE_ITEM)
								{
									if (messageReportedLocator.ContainsKey(fromLocator) == false)
									{
										// concept hierarchy must be element.
										System.String[] args = new System.String[]{fromElement.Name, linkbaseInfo.SystemId};
										XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(XBRLProcessorException.ERROR_INVALID_CALCULATION_ELEMENT, args, null));
										messageReportedLocator[fromLocator] = fromLocator;
									}
								}
								if (toElement.ElementType != XBRLElementType.ELEMENT_TYPE_ITEM)
								{
									if (messageReportedLocator.ContainsKey(toLocator) == false)
									{
										// concept hierarchy must be element.
										System.String[] args = new System.String[]{toElement.Name, linkbaseInfo.SystemId};
										XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(XBRLProcessorException.ERROR_INVALID_CALCULATION_ELEMENT, args, null));
										messageReportedLocator[toLocator] = toLocator;
									}
								}
								RelationLinkData parent = linkDataMaker.getCalculationLinkData(fromElement);
								RelationLinkData child = linkDataMaker.getCalculationLinkData(toElement);
								// When several arcs or locators join the same pair, the
								// containsChild test keeps the child from being inserted twice.
								// Each arc still adds its own LinkInformation at the end.
								if (parent.containsChild(child) == false)
								{
									// first link regarding child element.
									if (parent is RelationLinkDataImpl)
									{
										((RelationLinkDataImpl) parent).insertChild_nc(child, null);
									}
									else
									{
										parent.insertChild(child, null);
									}
								}
								LinkInformation li = parent.createLinkInformation(arcX, counterArcX, fromLocator, toLocator);
								parent.addLinkInformation(child, li);
							}
						}
					}
				}
			}
			
			// checkedDataHash is shared by every loop check, so nodes already visited from an
			// earlier start are not walked again.
			Hashtable checkedDataHash = new Hashtable();
			IEnumerator dataEnum = linkDataMaker.CalculationLinkData;
			while (dataEnum.MoveNext())
			{
				// The entries are enumerated as dictionary pairs, and each value is cast to
				// CalculationLinkData.
				CalculationLinkData child = (CalculationLinkData) ((DictionaryEntry) dataEnum.Current).Value;
				// A node with zero parents is a root. checkRoot runs before it is registered on
				// the document.
				if (child.ParentCount == 0)
				{
					// root
					xbrlHelper.checkRoot(child);
					xbrlDoc.addRootCalculationLinkData(child);
				}
				else
				{
					if (checkedDataHash.ContainsKey(child) == false)
					{
						// not yet checked
						xbrlHelper.checkLoopOfLinks(child, new ArrayList(), checkedDataHash);
					}
					// checkNotRoot runs for every node that has a parent, whether or not its loop
					// check ran just now.
					xbrlHelper.checkNotRoot(child);
				}
			}
		}
		
		public override bool canProcess(System.String role, System.String href, System.String mode)
		{
			// href and mode are ignored. Only an exact match on the role string selects this
			// processor, and a null role returns false.
			return ((role != null) && role.Equals("http://www.xbrl.org/linkprops/linkRef/calculation"));
		}
	}
}
