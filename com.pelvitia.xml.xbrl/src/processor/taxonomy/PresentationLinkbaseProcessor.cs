using System;
using System.Xml;
using System.Collections;

using Pelvitia.XML.XLink.Dataset;
using Pelvitia.XML.XLink.Processor;
using Pelvitia.XML.XBRL;

using com.pelvitia.xml.xbrl.datamodel;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.impl.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.processor.common;
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.processor.taxonomy
{
	/// <summary>
	/// Implementation class of <code>LinkbaseProcessor</code> to process a
	/// presentation linkbase.
	/// </summary>
    public sealed class PresentationLinkbaseProcessor : LinkbaseProcessorBase
    {
		/// <summary> 
		/// Returns a name of this processor
		/// </summary>
		public override String Name
		{
			get
			{
				return "presentation";
			}

		}

		/// <summary> 
		/// Executes a process of a presentation linkbase contained in a given XLink
		/// data set.
		/// </summary>
		/// <param name="xbrlDoc">
		/// An instance of <code>XBRLDocument</code>
		/// </param>
		/// <param name="xlProc">
		/// An instance of <code>XLinkProcessor</code> that contains processed XLink
		/// data set
		/// </param>
		/// <param name="relLBInfoSet">
		/// A hashtable that is set of links to which link information
		/// have been given.
		/// </param>
		protected internal override void processLinks(XBRLDocument xbrlDoc, XLinkProcessor xlProc, Hashtable relLBInfoSet)
		{
			// Get an XLink data set processed by XLinkProcessor
			XLinkDataSet xlDataSet = xlProc.DataSet;
			// With no data set nothing is built and no root presentation data is added.
			if (xlDataSet == null) {
				return;
			}

			// Initialize local variables
			LinkInfoMaker infoMaker = new LinkInfoMaker ();
			infoMaker.ErrorHandler = errHandler;
			LinkDataMaker dataMaker = new LinkDataMaker ();
			dataMaker.Document = xbrlDoc;
			Hashtable xbrlArcCache = new Hashtable ();

			// Construct a presentation link from each ResourceSet object
			LocatorHashtable locHash = xlDataSet.ResourceObjects;
			IEnumerator locSetNodes = locHash.keys ();
			while (locSetNodes.MoveNext ()) {

				// Retrieve owner element of each resource
				XmlNode locSetNode = (XmlNode) locSetNodes.Current;
				// Resources that do not resolve to an element are skipped without an error.
				XBRLElement ownerElem = getElement(locSetNode);
				if (ownerElem == null) {
					continue;
				}

				// Processing each starting resource loctor
				LocatorList locs = locHash.get(locSetNode);
				for (int i=0; i<locs.Length; i++) {
					Locator srcLoc = locs.item(i);
					LinkbaseInformation toLBInfo
						= (LinkbaseInformation)relLBInfoSet[srcLoc.Definition.OwnerDocument];
					// A locator whose document has no linkbase information is fatal (16405).
					if (toLBInfo == null) {
						String[] tmp_args = new String[] { srcLoc.Label };
						xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_CAN_NOT_GET_LINKBASE_INFORMATION, tmp_args, null);
					}
					XLinkDeclaration xlDecl = srcLoc.Parent;

					// Create fragments
					XBRLXLinkDecl xbrlXlDecl = infoMaker.getXBRLXLinkDecl(xlDecl, toLBInfo);
					XBRLLocator srcInfo = infoMaker.getLocator(srcLoc, xbrlXlDecl);

					// Search XLink arcs which starts from the current locator
					ArcList alist = xbrlHelper.getArcsByStartingResourceLocator(srcLoc);
					for (int j=0; j<alist.Length; j++) {
						Arc arc = alist.item(j);
						short linkType = xbrlHelper.getLinkType(arc);
						if (linkType == XBRLHelper.LINK_TYPE_INVALID) {
							String[] tmp_args = new String[] { arc.Arcrole, toLBInfo.SystemId };
							Object[] params_Renamed = new Object[] { arc.Definition };
							xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_UNKNOWN_ARCROLE, tmp_args, params_Renamed);
						}
						// Only arcs of link type 1 are handled here; other valid types are
						// skipped.
						if (linkType != 1) {
							continue;
						}
						Arc counterArc = xbrlHelper.getCounterArc(arc);
						XBRLArc arcInfo = infoMaker.getArc(arc, linkType, xbrlXlDecl);
						XBRLArc counterArcInfo;
						// Without a counter arc, one is synthesized only when compCArc is set. It
						// is cached per arc so a repeated arc reuses the same object. Warning 8195
						// is issued each time.
						if (counterArc == null) {
							if (!compCArc) {
								counterArcInfo = null;
							} else {
								if (xbrlArcCache.ContainsKey(arc)) {
									counterArcInfo = (XBRLArc) xbrlArcCache[arc];
								} else {
									counterArcInfo = xbrlHelper.createCounterArc(arc, arcInfo, srcInfo);
									xbrlArcCache[arc] = counterArcInfo;
								}
								String[] tmp_args = new String[] { arc.From, arc.To, toLBInfo.SystemId };
								Object[] params_Renamed = new Object[] { arc.Definition };
								XBRLErrorHandlerUtil.warning(errHandler, 
										new XBRLProcessorException(XBRLProcessorException.WARNING_NO_COUNTER_ARC, tmp_args, params_Renamed));
							}
						} else {
							counterArcInfo = infoMaker.getArc(counterArc, linkType, xbrlXlDecl);
						}
						LocatorList destLocs = xlProc.getEndingResourceLocators(arc);
						for (int m = 0; m < destLocs.Length; m++) {
							Locator destLoc = destLocs.item(m);
							XBRLLocator destInfo = infoMaker.getLocator(destLoc, xbrlXlDecl);
							NodeSet resources = destLoc.Resources;
							// An empty destination triggers loading of the href's document into
							// the data set and a second read of the resources. If they are still
							// empty, the loop below does nothing.
							if (resources.Length == 0) {
								Address href = destLoc.Href;
								if (href != null) {
									String[] tmp_args = new String[] { Utils.fromEscapedURI (href.EncodedAbsoluteURI) };
									XBRLErrorHandlerUtil.message(errHandler, 
											new XBRLProcessorException(XBRLProcessorException.MESSAGE_APPEND_RESOURCE, tmp_args, null));
									xlProc.appendToXLinkDataSet (href.EncodedAbsoluteURI);
									resources = destLoc.Resources;
								}
							}
							for (int k = 0; k < resources.Length; k++) {
								XBRLElement destElem = getElement(resources.item(k));
								// A destination that is not an element is fatal: 16406 without an
								// href, 16407 with one.
								if (destElem == null) {
									Address href = destLoc.Href;
									if (href == null) {
										String[] tmp_args = new String[] { toLBInfo.SystemId };
										Object[] params_Renamed = new Object[] { destLoc.Definition };
										xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_LOCATOR_HAS_NO_HREF_ATTRIBUTE, tmp_args, params_Renamed);
									} else {
										String[] tmp_args = new String[] { href.URI, href.FragmentIdentifier, 
												href.URI, toLBInfo.SystemId };
										Object[] params_Renamed = new Object[] { destLoc.Definition };
										xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_LOCATED_RESOURCE_NOT_FOUND, tmp_args, params_Renamed);
									}
								}
								RelationLinkData parentData
									= dataMaker.getPresentationLinkData(ownerElem);
								RelationLinkData childData
									= dataMaker.getPresentationLinkData(destElem);
								// The child is inserted only once, but link information is added
								// for every arc, so parallel arcs give several entries for one
								// pair.
								if (! parentData.containsChild (childData)) {
									if (parentData is RelationLinkDataImpl) {
										((RelationLinkDataImpl)parentData).insertChild_nc (childData, null);
									} else {
										parentData.insertChild (childData, null);
									}
								}
								LinkInformation linkInfo
									= parentData.createLinkInformation(arcInfo, counterArcInfo, 
													srcInfo, destInfo);
								parentData.addLinkInformation(childData, linkInfo);
							}
						}
					}
				}
			}
			// Runs after all links are built. Entries without a parent become roots after
			// checkRoot. The others are loop-checked, and the shared set stops already-visited
			// data from being checked again.
			Hashtable checkedObjectSet = new Hashtable ();
			IEnumerator linkDataList = dataMaker.PresentationLinkData;
			while (linkDataList.MoveNext ()) {
				PresentationLinkData linkData = (PresentationLinkData) (((DictionaryEntry)linkDataList.Current).Value);
				if (linkData.ParentCount == 0) {
					xbrlHelper.checkRoot (linkData);
					xbrlDoc.addRootPresentationLinkData (linkData);
				} else {
					if (!checkedObjectSet.ContainsKey (linkData)) {
						xbrlHelper.checkLoopOfLinks (linkData, new ArrayList (), checkedObjectSet);
					}
					xbrlHelper.checkNotRoot (linkData);
				}
			}
		}

		/// <summary>
		/// Decides whether this processor can process a link whose XLink
		/// information and XBRL information are specified.
		/// </summary>
		/// <param name="role">
		/// A role of simple XLink or a role of simple XLink in which XBRL
		/// information of a role type declaration corresponding an extended link
		/// contained in
		/// </param>
		/// <param name="href">
		/// An URI of linkbase indicated by simple XLinks
		/// </param>
		/// <param name="mode">
		/// A mode in which processing of linkbases is applied
		/// </param>
		public override bool canProcess(String role, String href, String mode)
		{
			return (role != null && role.Equals("http://www.xbrl.org/linkprops/linkRef/presentation"));
		}
	}
}
