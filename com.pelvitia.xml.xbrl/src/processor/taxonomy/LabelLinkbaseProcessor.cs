using System;
using Pelvitia.XML.XLink.Dataset;
using Pelvitia.XML.XLink.Processor;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.processor.common;
using System.Collections;
using System.Xml;
using com.pelvitia.xml.xbrl.util;
namespace com.pelvitia.xml.xbrl.processor.taxonomy
{
	
	/// <summary>
	/// This is the linkbase processor class for label linkbase.
	/// </summary>
	public sealed class LabelLinkbaseProcessor:LinkbaseProcessorBase
	{
		public override System.String Name
		{
			get
			{
				return "label";
			}
			
		}
		/// <summary>
		/// Reused across labels; it must be emptied after each label is built, or the next label
		/// starts with this one's text.
		/// </summary>
		private System.Text.StringBuilder labelStrBuf;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public LabelLinkbaseProcessor()
		{
			InitBlock();
		}
		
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
			
			//The hashtable for preventing double creation of counter arc.
			System.Collections.Hashtable arcInfoSet = new System.Collections.Hashtable();
			
			//The hashtable for preventing double creation of Label object.
			System.Collections.Hashtable labels = new System.Collections.Hashtable();
			
			//The object which makes the data structure of taxonomy.
			LabelLinkData infoRoot = (LabelLinkData) xbrlDoc.createLinkData(XBRLLinkDataType.LINK_DATA_TYPE_LABEL);
			
			//All pairs of extended link role and xlink:type="extended" element.
			LocatorHashtable resObjects = dataSet.ResourceObjects;
			System.Collections.IEnumerator keys = resObjects.keys();
			while (keys.MoveNext())
			{
				XmlNode roleType = (XmlNode) keys.Current;
				
				// Keys that do not resolve to an XBRLElement are skipped without any report.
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

					// A locator whose document is missing from relLBInfoSet is fatal error 16405.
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
						
						// Only link type 4 is built into label relationships; other valid types
						// are skipped.
						if (linkType != 4)
						{
							//Not a label arc.
							continue;
						}
						
						Arc counterArc = xbrlHelper.getCounterArc(arc);
						//XBRLArc object corresponding to xlink:arc element
						XBRLArc arcInfo = infoMaker.getArc(arc, linkType, decl);
						//XBRLArc object corresponding to the counter arc
						XBRLArc counterArcInfo;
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
									// Created once per arc and cached in arcInfoSet; warning 8195
									// is still raised on every visit.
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
							
							//link:label elements
							NodeSet resources = destLocator.Resources;
							// With an href, the referenced document is appended to the data set
							// (message 4113) and Resources is read again.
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
							
							//Label object corresponding to link:label elements
							Label label = null;
							// Keyed by the NodeSet from Resources, so a label is built once per
							// key and shared by every arc that yields it. A reused label keeps the
							// language of the locator that first produced it.
							if (labels.ContainsKey(resources))
							{
								label = (Label) labels[resources];
							}
							else
							{
								//link:label elements must be merged in order.
								for (int l = 0; l < resources.Length; l++)
								{
									XmlNode node = resources.item(l);
									// Text of every resource node is joined in order; no resources
									// gives an empty label value.
									labelStrBuf.Append(DOMUtils.getString(node));
								}
								
								//get xml:lang value of the label resource.
								XmlElement locDef = (XmlElement) destLocator.Definition;
								System.String lang = DOMUtils.normalizeSpace(locDef.GetAttribute("lang", "http://www.w3.org/XML/1998/namespace"));
								label = infoRoot.createLabel();
								// GetAttribute returns an empty string when xml:lang is absent, so
								// Language is then left unset.
								if (lang.Length > 0)
								{
									label.Language = lang;
								}
								label.Value = labelStrBuf.ToString();
								labelStrBuf.Length = 0;
								labels[resources] = label;
							}
							
							infoRoot.addLabel(elem, label);
							
							LinkInformation linkInfo = infoRoot.createLinkInformation(arcInfo, counterArcInfo, locInfo, destLocInfo);
							// Keyed by the same element and label pair that addLabel registered
							// just above.
							infoRoot.setLinkInformation(elem, label, linkInfo);
						}
					}
				}
			}
			
			// Attached only after every extended link is processed; when DataSet is null the
			// method returns earlier and sets nothing.
			xbrlDoc.LabelLinkData = infoRoot;
		}
		
		public override bool canProcess(System.String role, System.String href, System.String mode)
		{
			// Exact, case-sensitive match; a null role is never processed.
			return role != null && role.Equals("http://www.xbrl.org/linkprops/linkRef/label");
		}

		private void  InitBlock()
		{
			labelStrBuf = new System.Text.StringBuilder();
		}
	}
}
