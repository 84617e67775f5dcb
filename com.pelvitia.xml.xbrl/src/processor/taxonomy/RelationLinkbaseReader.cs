using System.Collections;

namespace com.pelvitia.xml.xbrl.processor.taxonomy
{
	using System.Collections;
	using XBRLDocument                     = com.pelvitia.xml.xbrl.datamodel.core.XBRLDocument;
	using XBRLElement                      = com.pelvitia.xml.xbrl.datamodel.core.XBRLElement;
	using TaxonomyInformation              = com.pelvitia.xml.xbrl.datamodel.taxonomy.TaxonomyInformation;
	using RelationLinkData                 = com.pelvitia.xml.xbrl.datamodel.taxonomy.RelationLinkData;
	using XBRLXLinkDecl                    = com.pelvitia.xml.xbrl.datamodel.common.XBRLXLinkDecl;
	using XBRLLocator                      = com.pelvitia.xml.xbrl.datamodel.common.XBRLLocator;
	using XBRLArc                          = com.pelvitia.xml.xbrl.datamodel.common.XBRLArc;
	using LinkInformation                  = com.pelvitia.xml.xbrl.datamodel.common.LinkInformation;
	using LinkbaseInformation              = com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation;
	using Utils                            = com.pelvitia.xml.xbrl.util.Utils;
	using Attributes                       = Pelvitia.XML.XBRL.Sax.Attributes;
	using SAXException         = org.xml.sax.SAXException;
	

	/// <summary>
	/// This class writes a relation linkbase from trees of RelationLinkData. Each parent-child pair
	/// becomes two locators, an arc and an optional counter arc.
	/// </summary>
	internal abstract class RelationLinkbaseReader:LinkbaseReaderBase
	{
		/// <summary>
		/// Retuns the count of RelationLinkData objects that have no parent object.
		/// In general, the count of these objects is plural.
		/// For example, two presentation-linkbases exist in one taxonomy.
		/// LinkroleA has RelationLinkDataA that has no parent.
		/// And LinkroleB has RelationLinkDataB that has no parent.
		/// </summary>
		protected internal abstract int RootRelationLinkDataCount{get;}

		/// <summary>
		/// Returns XLink declaretion element name.
		/// </summary>
		protected internal abstract string XLinkDeclName{get;}

		/// <summary>
		/// Returns arc name.
		/// </summary>
		protected internal abstract string ArcName{get;}

		/// <summary>
		/// Returns the index th RelationLinkData objects that have no parent object.
		/// </summary>
		protected internal abstract RelationLinkData getRootRelationLinkData(int index);

		/// <summary>
		/// Constructs this object.
		/// Caller must set XBRLDocument and LinkbaseInformation to this object.
		/// </summary>
		/// <param name="xbrlDoc"> XBRLDocument that this object must have </param>
		/// <param name="lbInfo"> LinkbaseInformation object to which this object refers </param>
		public RelationLinkbaseReader(XBRLDocument xbrlDoc, LinkbaseInformation lbInfo):base(xbrlDoc, lbInfo)
		{
		}

		/// <summary>
		/// Embeds LinkInformation objects which are must be embedded in this object.
		/// This method checks the following conditions:
		/// The number of the source resources is only one.
		/// The number of the destination resources is only one.
		/// The source is not equal the destination.
		/// The name of the arcrole is valid.
		/// The document that contains an extended-type elements is same as the document that this object is referring.
		/// The label of the source locator is not conflict.
		/// The label of the destination locator is not conflict.
		/// This method finds pair of XBRLArc object and CounterArc object, and insert them into child-parent.
		/// This method finds locators for XBRLArc object and CounterArc object.
		/// 
		/// LinkbaseInformations and XBRLDocument must not be overlaped with any other objects.
		/// Concrete implemented object must override the method.
		/// This method dispatches following outputLocator method, outputArc method.
		/// </summary>
		protected internal override void  outputLinks()
		{
			// include XBRLXLinkDecl object and ArrayList of LinkInformation objects
			Hashtable linkInfoSet = new Hashtable();
			
			// include to-XBRLLocator generated and LocatorData
			Hashtable elementSet = new Hashtable();
			
			// gets declared element names
			string xlinkDeclName = this.XLinkDeclName;
			string arcName = this.ArcName;
			
			// All checks run before any extended link is written, although the linkbase element
			// and its linkbaseRefs have already been sent. checkOthers runs last, so a subclass
			// can rely on elements and links having been checked.
			checkElements();
			checkLinks();
			checkOthers();
			
			for (int i = 0; i < RootRelationLinkDataCount; i++)
			{
				RelationLinkData relLinkData = getRootRelationLinkData(i);
				embedLinkInformation(relLinkData, linkInfoSet, elementSet);
			}
			
			// One extended link element is written per XLink declaration. Hashtable enumeration
			// order is unspecified, so the order of extended links in the output does not follow
			// insertion order.
			foreach (XBRLXLinkDecl xlinkDecl in linkInfoSet.Keys)
			{
				string role = xlinkDecl.Role;
				string title = xlinkDecl.Title;
				
				Attributes atts = new Attributes();
				atts.addAttribute("http://www.w3.org/1999/xlink", "type", "xlink:type", "CDATA", "extended");
				if (role != null && role.Length > 0)
				{
					atts.addAttribute("http://www.w3.org/1999/xlink", "role", "xlink:role", "CDATA", Utils.toEscapedURI(role));
				}
				if (title != null && title.Length > 0)
				{
					atts.addAttribute("http://www.w3.org/1999/xlink", "title", "xlink:title", "CDATA", title);
				}
				
				conHandler.startElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", xlinkDeclName, xlinkDeclName, atts);
				
				// These tables are reset for each extended link. A locator or arc is written once
				// within a link, but a locator used in two links is written in each.
				// outputtedLocatorSet holds both locators and arcs.
				Hashtable outputtedLocatorSet = new Hashtable();
				Hashtable arcFromToSet = new Hashtable();
				Hashtable cArcFromToSet = new Hashtable();
				
				ArrayList linkInfos = (ArrayList) linkInfoSet[xlinkDecl];
				for (int j = 0; j < linkInfos.Count; j++)
				{
					LinkInformation linkInfo = (LinkInformation) linkInfos[j];
					XBRLArc arcInfo = linkInfo.Arc;
					XBRLArc cArcInfo = linkInfo.CounterArc;
					XBRLLocator srcLocInfo = linkInfo.SrcLocator;
					XBRLLocator destLocInfo = linkInfo.DestLocator;
					string from = srcLocInfo.Label;
					string to = destLocInfo.Label;
					if (!outputtedLocatorSet.ContainsKey(srcLocInfo))
					{
						// Every locator reaching this point was stored in elementSet by
						// embedLinkInformation. checkElements has already required the element to
						// have a non-empty Id.
						XBRLElement ownerElement = (XBRLElement) elementSet[srcLocInfo];
						TaxonomyInformation tInfo = ownerElement.OwnerTaxonomyInformation;
						string href = toRelativeURI(lbInfo.SystemId, tInfo.SystemId);
						// For example, a taxonomy resolving to "item.xsd" and an element Id "elm1"
						// give "item.xsd#elm1".
						string fullHref = href + '#' + ownerElement.Id;
						outputLocator(srcLocInfo, fullHref);
						outputtedLocatorSet[srcLocInfo] = srcLocInfo;
					}
					if (!outputtedLocatorSet.ContainsKey(destLocInfo))
					{
						XBRLElement ownerElement = (XBRLElement) elementSet[destLocInfo];
						TaxonomyInformation tInfo = ownerElement.OwnerTaxonomyInformation;
						string href = toRelativeURI(lbInfo.SystemId, tInfo.SystemId);
						string fullHref = href + '#' + ownerElement.Id;
						outputLocator(destLocInfo, fullHref);
						outputtedLocatorSet[destLocInfo] = destLocInfo;
					}
					
					// The key joins the two labels with '^', so from "a" and to "b" give "a^b".
					// The same pair may recur only with the same arc object; a different arc for
					// the pair is an error.
					string arcFromTo = from + "^" + to;
					if (arcFromToSet.ContainsKey(arcFromTo) && arcFromToSet[arcFromTo] != arcInfo)
					{
					    string[] str = { from, to, lbInfo.SystemId };
						throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_ARCS_HAVE_SAME_FROM_AND_TO, str, null));
					}
					arcFromToSet[arcFromTo] = arcInfo;
					
					if (cArcInfo != null)
					{
						// A counter arc runs from destination to source, so its key is reversed.
						// It has its own table, so it never clashes with a forward arc that has
						// the same key.
						string cArcFromTo = to + "^" + from;
						if (cArcFromToSet.ContainsKey(cArcFromTo) && cArcFromToSet[cArcFromTo] != cArcInfo)
						{
						    string[] str = { to, from, lbInfo.SystemId };
							throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_ARCS_HAVE_SAME_FROM_AND_TO, str, null));
						}
						cArcFromToSet[cArcFromTo] = cArcInfo;
					}
					
					// Locators are always written before the arcs that refer to them. Forward arcs
					// pass arcFlg true and counter arcs pass false, which selects the arcrole
					// table that outputArc checks.
					if (!outputtedLocatorSet.ContainsKey(arcInfo))
					{
						outputArc(linkInfo, arcInfo, arcName, srcLocInfo, destLocInfo, "replace", true);
						outputtedLocatorSet[arcInfo] = arcInfo;
					}
					if (cArcInfo != null && outputtedLocatorSet.ContainsKey(cArcInfo) == false)
					{
						outputArc(linkInfo, cArcInfo, arcName, destLocInfo, srcLocInfo, "replace", false);
						outputtedLocatorSet[cArcInfo] = cArcInfo;
					}
				}
				conHandler.endElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", xlinkDeclName, xlinkDeclName);
			}
		}

		/// <summary>
		/// Checks invalid element definition.
		/// 
		/// At first, checks null.
		/// If it is not applicable, throws SAXException.
		/// Then, checks the element has Id or not.
		/// If it is not applicable, throws SAXException.
		/// Next, checks same relations.
		/// If it is not applicable, throws SAXException.
		/// Finally, calls itself recursively and checks all descendant elements.
		/// </summary>
		private void  checkElements()
		{
			Hashtable relLinkDataSet = new Hashtable();
			
			for (int i = 0; i < RootRelationLinkDataCount; i++)
			{
				RelationLinkData relLinkData = this.getRootRelationLinkData(i);
				checkElements_sub(relLinkData, relLinkDataSet);
			}
		}

		/// <summary>
		/// Check elements sub function. </summary>
		/// <seealso cref= checkElements </seealso>
		private void  checkElements_sub(RelationLinkData relLinkData, Hashtable relLinkDataSet)
		{
			XBRLElement element = relLinkData.Element;
			if (element == null)
			{
			    object[] obj = { relLinkData };
				throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_ELEMENT_NOT_FOUND_IN_LINK_DATA, null, obj));
			}
			if (!(element.Id != null && element.Id.Length > 0))
			{
			    string[] str = { element.Name, element.OwnerTaxonomyInformation.SystemId};
			    object[] obj = { element };
				throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_NO_ID_ATTRIBUTE_IN_ELEMENT, str, obj));
			}
			// An element may occupy only one node across all roots. Reaching the same node again
			// is allowed.
			if (relLinkDataSet.ContainsKey(element) && (relLinkDataSet[element] != relLinkData))
			{
			    string[] str = { element.Name };
			    object[] obj = { element };
				throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_SAME_ELEMENT_IS_USED_IN_DIFFERENT_LINK_DATA, str, obj));
			}
			relLinkDataSet[element] = relLinkData;
			
			for (int i = 0; i < relLinkData.ChildCount; i++)
			{
				RelationLinkData childRelLinkData = relLinkData.getChild(i);
				checkElements_sub(childRelLinkData, relLinkDataSet);
			}
		}

		/// <summary>
		/// Checks invalid link definition.
		/// 
		/// If it is not applicable, throws SAXException.
		/// </summary>
		private void  checkLinks()
		{
			try
			{
				for (int i = 0; i < RootRelationLinkDataCount; i++)
				{
					RelationLinkData relLinkData = getRootRelationLinkData(i);
					// Roots go through checkRoot and every descendant goes through checkNotRoot.
					// Roots are never checked as non-roots.
					xbrlHelper.checkRoot(relLinkData);
					for (int j = 0; j < relLinkData.ChildCount; j++)
					{
						RelationLinkData childRelLinkData = relLinkData.getChild(j);
						checkLinks_sub(childRelLinkData);
					}
				}
			}
			catch (XBRLProcessorException e)
			{
				throw new org.xml.sax.SAXException(e);
			}
		}

		/// <summary>
		/// Checks links sub function </summary>
		/// <seealso cref= checkLinks </seealso>
		private void  checkLinks_sub(RelationLinkData relLinkData)
		{
			xbrlHelper.checkNotRoot(relLinkData);
			for (int i = 0; i < relLinkData.ChildCount; i++)
			{
				RelationLinkData childRelLinkData = relLinkData.getChild(i);
				checkLinks_sub(childRelLinkData);
			}
		}

		/// <summary>
		/// Checks invalid definition.
		/// LinkbaseReader does nothing, but subclass must override this method.
		/// </summary>
		protected internal virtual void  checkOthers()
		{
		}
		
		/// <summary>
		/// Embeds LinkInformation objects into Hashtable "linkInfoSet"
		/// 
		/// 	key = XBRLXLinkDecl
		/// 	value = ArrayList
		/// 		  contains LinkInformation objects
		/// </summary>
		private void  embedLinkInformation(RelationLinkData relLinkData, Hashtable linkInfoSet, Hashtable elementSet)
		{
			for (int i = 0; i < relLinkData.ChildCount; i++)
			{
				RelationLinkData childRelLinkData = relLinkData.getChild(i);
				IEnumerator itr = relLinkData.getLinkInformation(childRelLinkData);
				// Every parent-child pair must carry at least one LinkInformation. The enumerator
				// is fetched again below because this test has already consumed its first item.
				if (!itr.MoveNext())
				{
				    object[] obj = { relLinkData };
					throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_NO_LINK_INFORMATION, null, obj));
				}
				itr = relLinkData.getLinkInformation(childRelLinkData);
				while (itr.MoveNext())
				{
					LinkInformation linkInfo = (LinkInformation) itr.Current;
					XBRLArc arcInfo = linkInfo.Arc;
					XBRLXLinkDecl xlinkDeclInfo = arcInfo.OwnerXLinkDecl;
					// Only arcs declared in this linkbase are collected. Others are skipped
					// without error, but the child's subtree is still walked below.
					if (xlinkDeclInfo.OwnerDocumentInformation == lbInfo)
					{
						XBRLLocator srcLocInfo = linkInfo.SrcLocator;
						XBRLLocator destLocInfo = linkInfo.DestLocator;
						// A locator must stay bound to a single element. Using the same locator
						// for a different element is an error.
						if (elementSet.ContainsKey(srcLocInfo) && elementSet[srcLocInfo] != relLinkData.Element)
						{
						    string[] str = { srcLocInfo.Label, lbInfo.SystemId };
						    object[] obj = { srcLocInfo };
							throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_SAME_LOCATOR_IS_USED, str, obj));
						}
						if (elementSet.ContainsKey(destLocInfo) && elementSet[destLocInfo] != childRelLinkData.Element)
						{
						    string[] str = { destLocInfo.Label, lbInfo.SystemId };
						    object[] obj = { destLocInfo };
							throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_SAME_LOCATOR_IS_USED, str, obj));
						}
						elementSet[srcLocInfo] = relLinkData.Element;
						elementSet[destLocInfo] = childRelLinkData.Element;
						
						// find LinkInformation list
						ArrayList linkInfos = (ArrayList) linkInfoSet[xlinkDeclInfo];
						if (linkInfos == null)
						{
							// new XBRLXLInk
							linkInfos = new ArrayList();
							linkInfoSet[xlinkDeclInfo] = linkInfos;
						}
						linkInfos.Add(linkInfo);
					}
				}
				// Recursing after the child's link information has been added gives depth-first
				// order, so within one extended link the arcs follow tree order.
				embedLinkInformation(childRelLinkData, linkInfoSet, elementSet);
			}
		}
	}
}
