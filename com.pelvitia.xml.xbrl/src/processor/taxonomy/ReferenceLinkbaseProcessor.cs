using System;
using System.Xml;
using System.Collections;

using Pelvitia.XML.XLink.Dataset;
using Pelvitia.XML.XLink.Processor;
using Pelvitia.XML.XBRL;

using com.pelvitia.xml.xbrl.datamodel;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.processor.common;
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.processor.taxonomy
{
	/// <summary>
	/// Implementation class of <code>LinkbaseProcessor</code> to process a
	/// reference linkbase.
	/// </summary>
    public sealed class ReferenceLinkbaseProcessor : LinkbaseProcessorBase
    {
		/// <summary> 
		/// Returns a name of this processor
		/// </summary>
		public override String Name
		{
			get
			{
				return "reference";
			}

		}

		/// <summary> 
		/// Executes a process of a reference linkbase contained in a given XLink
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
			// With no data set, ReferenceLinkData on the document is left unchanged.
			if (xlDataSet == null)
			{
				return;
			}

			// Initialize local variables
			LinkInfoMaker infoMaker = new LinkInfoMaker ();
			infoMaker.ErrorHandler = errHandler;
			Hashtable referenceCache = new Hashtable();
			Hashtable xbrlArcCache = new Hashtable ();
			// One reference data object collects every link in the data set. It is attached to the
			// document only at the end, so a fatal error leaves the document without it.
			ReferenceLinkData refData = (ReferenceLinkData) xbrlDoc.createLinkData(XBRLLinkDataType.LINK_DATA_TYPE_REFERENCE);

			LocatorHashtable locHash = xlDataSet.ResourceObjects;
			IEnumerator locSetNodes = locHash.keys ();
			while (locSetNodes.MoveNext ())
			{
				XmlNode locSetNode = (XmlNode) locSetNodes.Current;

				// Retrieve owner element of each resource
				XBRLElement ownerElem = getElement(locSetNode);
				if (ownerElem == null) {
					continue;
				}

				// Processing each starting resorce loctor
				LocatorList locs = locHash.get(locSetNode);
				for (int i = 0; i < locs.Length; i++)
				{
					Locator srcLoc = locs.item(i);
					LinkbaseInformation toLBInfo
						= (LinkbaseInformation)relLBInfoSet[srcLoc.Definition.OwnerDocument];
					if (toLBInfo == null) {
						String[] tmp_args = new String[] { srcLoc.Label };
						xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_CAN_NOT_GET_LINKBASE_INFORMATION, tmp_args, null);
					}
					XLinkDeclaration xlDecl = srcLoc.Parent;
					XBRLXLinkDecl xbrlXlDecl = infoMaker.getXBRLXLinkDecl(xlDecl, toLBInfo);
					XBRLLocator srcInfo = infoMaker.getLocator(srcLoc, xbrlXlDecl);
					ArcList alist = xbrlHelper.getArcsByStartingResourceLocator(srcLoc);
					for (int j = 0; j < alist.Length; j++) {
						Arc arc = alist.item(j);
						short linkType = xbrlHelper.getLinkType(arc);
						if (linkType == XBRLHelper.LINK_TYPE_INVALID) {
							String[] tmp_args = new String[] { arc.Arcrole, toLBInfo.SystemId };
							Object[] params_Renamed = new Object[] { arc.Definition };
							xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_UNKNOWN_ARCROLE, tmp_args, params_Renamed);
						}
						// Only arcs of link type 5 are handled here; other valid types are
						// skipped.
						if (linkType != 5) {
							continue;
						}
						Arc counterArc = xbrlHelper.getCounterArc(arc);
						XBRLArc arcInfo = infoMaker.getArc(arc, linkType, xbrlXlDecl);
						XBRLArc counterArcInfo;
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
							// References are cached by resource set, so locators sharing one set
							// share a single Reference across elements.
							Reference reference = null;
							if (referenceCache.ContainsKey (resources)) {
								reference = (Reference) referenceCache [resources];
							} else {
								XmlElement locDef = (XmlElement) destLoc.Definition;
								// GetAttribute returns an empty string when xml:lang is absent.
								// The language then stays unset.
								String lang = DOMUtils.normalizeSpace(locDef.GetAttribute("lang",
										"http://www.w3.org/XML/1998/namespace"));
								reference = refData.createReference();
								// The language comes from the locator that first builds the
								// reference; later locators hitting the cache do not change it.
								if (lang.Length > 0) {
									reference.Language = lang;
								}
								// Each element child of each resource becomes one part, in
								// document order; text and other node types are ignored.
								for (int k = 0; k < resources.Length; k++) {
									XmlNode resource = resources.item(k);
									XmlNode n = resource.FirstChild;
									while (n != null) {
										if (n.NodeType == XmlNodeType.Element) {
											Part part = reference.createPart();
											part.LocalName = n.LocalName;
											part.NamespaceURI = DOMUtils.normalizeSpace(n.NamespaceURI);
											part.Value = DOMUtils.getString(n);
											reference.addPart (part);
										}
										n = n.NextSibling;
									}
								}
								referenceCache [resources] = reference;
							}
							refData.addReference(ownerElem, reference);
							LinkInformation linkInfo = refData.createLinkInformation(arcInfo, counterArcInfo, srcInfo, destInfo);
							refData.setLinkInformation(ownerElem, reference, linkInfo);
						}
					}
				}
			}
			xbrlDoc.ReferenceLinkData = refData;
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
			return (role != null && role.Equals("http://www.xbrl.org/linkprops/linkRef/reference"));
		}
	}
}
