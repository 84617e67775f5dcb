/*
 * Turns the XLink data set of definition linkbases into DefinitionLinkData trees on XBRLDocument.
 * processLinks walks each located schema element and follows the arcs that start at its locators,
 * keeping only definition arcs. For each arc and destination, it links the source element's node
 * to the destination element's node as a child and attaches a LinkInformation to that edge. Once
 * every arc is read, parentless nodes are checked and registered as roots, and the other nodes are
 * checked for loops. canProcess selects this processor by the definition linkRef role.
 */
using System;
using Pelvitia.XML.XLink.Dataset;
using Pelvitia.XML.XLink.Processor;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.impl.taxonomy;
using com.pelvitia.xml.xbrl.processor.common;
using System.Collections;
using System.Xml;
using com.pelvitia.xml.xbrl.util;
namespace com.pelvitia.xml.xbrl.processor.taxonomy
{
	
	/// <summary>
	/// This is the linkbase processor class for definition linkbase.
	/// </summary>
	public sealed class DefinitionLinkbaseProcessor:LinkbaseProcessorBase
	{
		/// <summary>
		/// This is the identifier this processor reports for itself.
		/// </summary>
		public override System.String Name
		{
			get
			{
				return "definition";
			}
			
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		public DefinitionLinkbaseProcessor()
		{
		}
		
		
		/// <summary>
		/// relLBInfoSet maps an XML document to its LinkbaseInformation. It is keyed by the locator
		/// element's owner document.
		/// </summary>
		protected internal override void  processLinks(XBRLDocument xbrlDoc, XLinkProcessor xlProc, System.Collections.Hashtable relLBInfoSet)
		{
			XLinkDataSet dataSet = xlProc.DataSet;
			if (dataSet == null)
			{
				//Because there is no extended link in linkbase document.
				return ;
			}
			
			//The object which creates LinkInformation.
			LinkInfoMaker infoMaker = new LinkInfoMaker();
			infoMaker.ErrorHandler = errHandler;
			
			//The object which makes the data structure of taxonomy.
			LinkDataMaker taxoMaker = new LinkDataMaker();
			taxoMaker.Document = xbrlDoc;
			
			//The hashtable for preventing double creation of counter arc.
			System.Collections.Hashtable arcInfoSet = new System.Collections.Hashtable();
			
			//All pairs of extended link role and xlink:type="extended" element.
			LocatorHashtable resObjects = dataSet.ResourceObjects;
			System.Collections.IEnumerator keys = resObjects.keys();
			while (keys.MoveNext())
			{
				XmlNode roleType = (XmlNode) keys.Current;
				
				// Resource objects that do not resolve to a schema element are skipped rather than
				// reported.
				XBRLElement elem = getElement(roleType);
				if (elem == null)
				{
					continue;
				}
				
				LocatorList locators = resObjects.get(roleType);
				for (int i = 0; i < locators.Length; i++)
				{
					//xlink:locator element
					Locator locator = locators.item(i);

					// A locator whose document has no registered LinkbaseInformation is a fatal
					// error, because the XBRLXLinkDecl below needs it.
					LinkbaseInformation baseLbInfo = ((LinkbaseInformation) relLBInfoSet[locator.Definition.OwnerDocument]);
					
					if (baseLbInfo == null)
					{
						System.String[] args = {locator.Label};
                        xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_CAN_NOT_GET_LINKBASE_INFORMATION, args, null);
          }
					
					//xlink:extended element
					XLinkDeclaration xlinkDecl = locator.Parent;
					
					//XBRLXLinkDecl object corresponding to xlink:extended element
					XBRLXLinkDecl decl = infoMaker.getXBRLXLinkDecl(xlinkDecl, baseLbInfo);
					
					//XBRLLocator object corresponding to xlink:locator element
					XBRLLocator locInfo = infoMaker.getLocator(locator, decl);
					
					//xlink:arc element
					ArcList arcs = xbrlHelper.getArcsByStartingResourceLocator(locator);

					for (int j = 0; j < arcs.Length; j++)
					{
						Arc arc = arcs.item(j);
						
						short linkType = xbrlHelper.getLinkType(arc);
						if (linkType == XBRLHelper.LINK_TYPE_INVALID)
						{
							System.String[] args = {arc.Arcrole, baseLbInfo.SystemId};
							object[] arg1 = {arc.Definition};
							xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_UNKNOWN_ARCROLE, args, arg1);
						}
						
						// Arcs with any other valid link type belong to other linkbase processors
						// and are silently ignored here.
						if (linkType != 3)
						{
							//Not a definition arc.
							continue;
						}
						
						Arc counterArc = xbrlHelper.getCounterArc(arc);
						//XBRLArc object corresponding to xlink:arc element
						XBRLArc arcInfo = infoMaker.getArc(arc, linkType, decl);
						//XBRLArc object corresponding to the counter arc
						XBRLArc counterArcInfo;
						// With no counter arc in the document, one is synthesized only when
						// compCArc is set. The synthesized arc is cached in arcInfoSet per source
						// arc, so the same arc always gets the same counter object. The warning is
						// still issued on every pass.
						if (counterArc == null)
						{
							if (compCArc)
							{
								//Create a counter arc.
								if (arcInfoSet.ContainsKey(arc))
								{
									counterArcInfo = (XBRLArc) arcInfoSet[arc];
								}
								else
								{
									counterArcInfo = xbrlHelper.createCounterArc(arc, arcInfo, locInfo);
									arcInfoSet[arc] = counterArcInfo;
								}
								
								System.String[] args = {arc.From, arc.To, baseLbInfo.SystemId};
								object[] arg1 = {arc.Definition};
								XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(XBRLProcessorException.WARNING_NO_COUNTER_ARC, args, arg1));
							}
							else
							{
								counterArcInfo = null;
							}
						}
						else
						{
							//Make XBRLArc object for counter arc.
							counterArcInfo = infoMaker.getArc(counterArc, linkType, decl);
						}
						
						//get all toElements corresponding to link:to.
						LocatorList destLocators = xlProc.getEndingResourceLocators(arc);
						
						for (int k = 0; k < destLocators.Length; k++)
						{
							Locator destLocator = destLocators.item(k);
							
							//XBRLLocator object corresponding to xlink:locator element
							XBRLLocator destLocInfo = infoMaker.getLocator(destLocator, decl);
							
							//xsd:element element
							NodeSet resources = destLocator.Resources;
							// If the locator points into a document not yet loaded, that document
							// is appended to the XLink data set and the resources are read again.
							// If there is still nothing there, the inner loop simply does nothing.
							if (resources.Length == 0)
							{
								Address address = destLocator.Href;
								if (address != null)
								{
									System.String[] args = {Utils.fromEscapedURI(address.EncodedAbsoluteURI)};
									XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLProcessorException.MESSAGE_APPEND_RESOURCE, args, null));
									xlProc.appendToXLinkDataSet(address.EncodedAbsoluteURI);
									resources = destLocator.Resources;
								}
							}
							
							for (int l = 0; l < resources.Length; l++)
							{
								
								XBRLElement elem2 = getElement(resources.item(l));
								
								// A located node that is not a schema element is fatal. The error
								// names either the missing href or the URI and fragment that
								// failed to resolve.
								if (elem2 == null)
								{
									Address address = destLocator.Href;
									if (address == null)
									{
										System.String[] args = {baseLbInfo.SystemId};
										object[] arg1 = {destLocator.Definition};
                                        xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_LOCATOR_HAS_NO_HREF_ATTRIBUTE, args, arg1);
									}
									else
									{
										System.String[] args = {address.URI, address.FragmentIdentifier, address.URI, baseLbInfo.SystemId};
										object[] arg1 = {destLocator.Definition};
                                        xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_LOCATED_RESOURCE_NOT_FOUND, args, arg1);
									}
								}
								
								
								//DefinitionLinkData objects corresponding to xsd:element elements
								RelationLinkData relLinkData = taxoMaker.getDefinitionLinkData(elem);
								RelationLinkData relLinkData2 = taxoMaker.getDefinitionLinkData(elem2);
								// There is at most one child edge per element pair. If two arcs
								// join the same elements, they share one edge, and each arc adds
								// its own LinkInformation to that edge.
								if (!relLinkData.containsChild(relLinkData2))
								{
									// The concrete implementation exposes insertChild_nc, which is
									// used in preference to the interface's insertChild.
									if (relLinkData is RelationLinkDataImpl)
									{
										((RelationLinkDataImpl) relLinkData).insertChild_nc(relLinkData2, null);
									}
									else
									{
										relLinkData.insertChild(relLinkData2, null);
									}
								}
								
								LinkInformation linkInfo = relLinkData.createLinkInformation(arcInfo, counterArcInfo, locInfo, destLocInfo);
								relLinkData.addLinkInformation(relLinkData2, linkInfo);
							}
						}
					}
				}
			}
			
			
			//Set DefinitionLinkDatas which have no parent element as the root element of tree. 
			System.Collections.Hashtable roots = new System.Collections.Hashtable();
			
			// This runs only after every arc is read, so ParentCount reflects all definition links
			// found. The entries are dictionary pairs whose values are the nodes.
			System.Collections.IEnumerator dlds = taxoMaker.DefinitionLinkData;
			while (dlds.MoveNext())
			{
				DefinitionLinkData rlData = (DefinitionLinkData)((System.Collections.DictionaryEntry) dlds.Current).Value;
				if (rlData.ParentCount == 0)
				{
					xbrlHelper.checkRoot(rlData);
					xbrlDoc.addRootDefinitionLinkData(rlData);
				}
				else
				{
					// roots is handed to checkLoopOfLinks, which may add nodes to it. A node
					// already present there skips a repeated loop check, while checkNotRoot still
					// runs for every non-root node.
					if (!roots.ContainsKey(rlData))
					{
						xbrlHelper.checkLoopOfLinks(rlData, new System.Collections.ArrayList(), roots);
					}
					xbrlHelper.checkNotRoot(rlData);
				}
			}
		}
		
		/// <summary>
		/// This is an exact, case-sensitive match on the role. A null role returns false, and href
		/// and mode are not consulted.
		/// </summary>
		public override bool canProcess(System.String role, System.String href, System.String mode)
		{
			return role != null && role.Equals("http://www.xbrl.org/linkprops/linkRef/definition");
		}
	}
}
