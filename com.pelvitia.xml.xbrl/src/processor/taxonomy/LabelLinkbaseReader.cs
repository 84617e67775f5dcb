/*
 * Writes the label linkbase's labelLink extended links as SAX events through conHandler, taking
 * elements, labels and their link information from the document's LabelLinkData. outputLinks first
 * runs checkElements, then embedLinkInformation, which groups the link information belonging to
 * this linkbase by link declaration and maps each locator to its element or label. For each
 * declaration it opens a labelLink and writes each source locator, label resource and arc once. It
 * rejects two different arcs that share the same from and to labels. Every failure is raised as a
 * SAXException wrapping an XBRLProcessorException.
 */
using System;
using System.Collections;

using Pelvitia.XML.XBRL;
using Pelvitia.XML.XBRL.Sax;

using org.xml.sax;
using SAXException = org.xml.sax.SAXException;

using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.processor.taxonomy
{
	/// <summary>
	/// This class generates a label linkbase file which corresponds to 
	/// a document model specified.
	/// </summary>
    sealed class LabelLinkbaseReader : LinkbaseReaderBase
    {
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="xbrlDoc">
		/// An instance of XBRLDocument
		/// </param>
		/// <param name="lbInfo">
		/// A linkbase document information corresponding to the label linkbase
		/// </param>
		public LabelLinkbaseReader(XBRLDocument xbrlDoc, LinkbaseInformation lbInfo) 
			: base(xbrlDoc, lbInfo)
		{
		}

		/// <summary>
		/// This method generates and outputs a label linkbase file.
		/// </summary>
		protected internal override void outputLinks()
		{
			// Maps each link declaration to the list of its LinkInformation entries; filled by
			// embedLinkInformation and read once per labelLink below.
			Hashtable linkInfoSet = new Hashtable();
			// Maps each locator to what it stands for: source locators to an XBRLElement,
			// destination locators to a Label.
			Hashtable elementOrLabelSet = new Hashtable ();
			LabelLinkData labelLinkData = xbrlDoc.LabelLinkData;

			// Must run before any output, because the locator href built below appends element.Id
			// after '#'.
			checkElements ();

			// Embed label link informations with elements and label resources
			embedLinkInformation(labelLinkData, linkInfoSet, elementOrLabelSet);

			// Make label link and output it
			IEnumerator keys = linkInfoSet.Keys.GetEnumerator();
			// Hashtable enumeration order is not defined, so the labelLink elements may come out
			// in any order of declarations.
			while (keys.MoveNext()) {
				XBRLXLinkDecl linkDecl = (XBRLXLinkDecl)keys.Current;
				String portRole = linkDecl.Role;
				String portTitle = linkDecl.Title;

				Attributes atts = new Attributes();
				atts.addAttribute("http://www.w3.org/1999/xlink", "type", "xlink:type", "CDATA", "extended");
				// Role and title are written only when non-empty; the role is URI-escaped, the
				// title is written as is.
				if (portRole != null && portRole.Length > 0) {
					atts.addAttribute("http://www.w3.org/1999/xlink", "role", "xlink:role", "CDATA", Utils.toEscapedURI(portRole));
				}
				if (portTitle != null && portTitle.Length > 0) {
					atts.addAttribute("http://www.w3.org/1999/xlink", "title", "xlink:title", "CDATA", portTitle);
				}
				conHandler.startElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", "labelLink", "labelLink", atts);

				// Clear local variables
				Hashtable outputtedLocator = new Hashtable ();
				// These caches are recreated for each declaration, so the from/to uniqueness
				// checks apply within one labelLink only.
				Hashtable labelArcCache = new Hashtable();
				Hashtable counterArcSetCache = new Hashtable();

				ArrayList linkInfoArray = (ArrayList) linkInfoSet[linkDecl];
				for (int i = 0; i < linkInfoArray.Count; i++) {
					LinkInformation linkInfo = (LinkInformation)linkInfoArray[i];
					LabelArc arc = (LabelArc) linkInfo.Arc;
					LabelArc counterArc = (LabelArc) linkInfo.CounterArc;
					XBRLLocator src = linkInfo.SrcLocator;
					XBRLLocator dest = linkInfo.DestLocator;
					String srcLabel = src.Label;
					String destLabel = dest.Label;
					
					// outputtedLocator holds locators and arcs alike; a source locator shared by
					// several entries is written only the first time within this link.
					if (!outputtedLocator.ContainsKey(src)) {
						XBRLElement element = (XBRLElement) elementOrLabelSet[src];
						TaxonomyInformation taxoInfo = element.OwnerTaxonomyInformation;
						// The href joins the path from this linkbase to the element's taxonomy
						// with the element id: if toRelativeURI gives 'tax.xsd' and the id is 'x',
						// the href is 'tax.xsd#x'.
						String fromSystemId = toRelativeURI(lbInfo.SystemId, taxoInfo.SystemId);
						String locatorHref = fromSystemId + "#" + element.Id;
						outputLocator(src, locatorHref);
						outputtedLocator[src] = src;
					}
					// The destination is written as an inline label resource, not a locator, using
					// the Label that embedLinkInformation mapped to it.
					if (!outputtedLocator.ContainsKey(dest)) {
						Label label = (Label) elementOrLabelSet[dest];
						outputResource(dest, label.Value, label.Language);
                        outputtedLocator[dest] = dest;
					}
					// For from label 'a' and to label 'b' the key is 'a^b'. The check compares
					// arcs by reference, so the same arc seen again passes, but a different arc
					// with the same ends is fatal.
					String arcCachekey = srcLabel + "^" + destLabel;
					if (labelArcCache.ContainsKey(arcCachekey) && labelArcCache[arcCachekey] != arc) {
						String[] args = new String[] { srcLabel, destLabel, lbInfo.SystemId };
					    Object[] params_Renamed = new Object[] { linkInfo };
						SAXException se = new SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_ARCS_HAVE_SAME_FROM_AND_TO, args, params_Renamed));
						throw se;
					}
					labelArcCache[arcCachekey] = arc;
					if (counterArc != null) {
						// The counter arc runs the other way, so its key is reversed: 'b^a' for
						// the example above.
						String counterArcKey = destLabel + "^" + srcLabel;
						if (counterArcSetCache.ContainsKey(counterArcKey) && counterArcSetCache[counterArcKey] != counterArc) {
							String[] args = new String[] { destLabel, srcLabel, lbInfo.SystemId };
						    Object[] params_Renamed = new Object[] { linkInfo };
							SAXException se = new SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_ARCS_HAVE_SAME_FROM_AND_TO, args, params_Renamed));
							throw se;
						}
						counterArcSetCache[counterArcKey] = counterArc;
					}
					// Each arc is written once per link even when several entries share it.
					if (!outputtedLocator.ContainsKey(arc)) {
						outputArc(linkInfo, arc, "labelArc", src, dest, "embed", true);
						outputtedLocator[arc] = arc;
					}
					if (counterArc != null && !outputtedLocator.ContainsKey(counterArc)) {
						// The counter arc is written in the reverse direction, dest to src, with
						// 'replace' instead of 'embed'.
						outputArc(linkInfo, counterArc, "labelArc", dest, src, "replace", false);
						outputtedLocator[counterArc] = counterArc;
					}
				}
				conHandler.endElement ("http://www.xbrl.org/2001/XLink/xbrllinkbase", "labelLink", "labelLink");
			}
		}

		/// <summary>
		/// Writes one label resource element with the label text as character data and optional
		/// role, title and xml:lang attributes.
		/// </summary>
		private void outputResource (XBRLLocator locInfo, String labelValue, String lang)
		{
			String role = locInfo.Role;
			String title = locInfo.Title;
			String label = locInfo.Label;

			// The xlink:label value is required; null or empty is fatal.
			if (label == null || label.Length == 0) {
				String[] args = new String[] { lbInfo.SystemId };
				Object[] params_Renamed = new Object[] { locInfo };
				throw new SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_LABEL_OF_RESOURCE_IS_NULL,
						args, params_Renamed));
			}
			Attributes atts = new Attributes ();
			atts.addAttribute("http://www.w3.org/1999/xlink", "type", "xlink:type", "CDATA", "resource");
			atts.addAttribute("http://www.w3.org/1999/xlink", "label", "xlink:label", "CDATA", label);
			if (role != null && role.Length > 0) {
				atts.addAttribute("http://www.w3.org/1999/xlink", "role", "xlink:role", "CDATA", Utils.toEscapedURI(role));
			}
			if (title != null && title.Length > 0) {
				atts.addAttribute("http://www.w3.org/1999/xlink", "title", "xlink:title", "CDATA", title);
			}
			if (lang != null && lang.Length > 0) {
				atts.addAttribute("http://www.w3.org/XML/1998/namespace", "lang", "xml:lang", "CDATA", lang);
			}
			conHandler.startElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", "label", "label", atts);
			// A null value still writes the start and end tags, giving an empty label element.
			if (labelValue != null) {
				char[] chars = labelValue.ToCharArray ();
				conHandler.characters (chars, 0, chars.Length);
			}
			conHandler.endElement ("http://www.xbrl.org/2001/XLink/xbrllinkbase", "label", "label");
		}

		/// <summary>
		/// Fails on the first element in LabelLinkData whose Id is null or empty, reporting its
		/// name and its taxonomy's system id.
		/// </summary>
		private void checkElements ()
		{
			LabelLinkData labelLinkData = xbrlDoc.LabelLinkData;
			IEnumerator elements = labelLinkData.Elements;
			while (elements.MoveNext ()) {
				XBRLElement elem = (XBRLElement) elements.Current;
				if (elem.Id == null || elem.Id.Length == 0) {
					String[] args = new String[] { elem.Name, elem.OwnerTaxonomyInformation.SystemId};
					Object[] params_Renamed = new Object[] { elem };
					throw new SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_NO_ID_ATTRIBUTE_IN_ELEMENT,
							args, params_Renamed));
				}
			}
		}

		/// <summary>
		/// Fills both tables from every element/label pair in labelLinkData, keeping only pairs
		/// whose arc's link declaration belongs to this linkbase (lbInfo).
		/// </summary>
		private void embedLinkInformation (LabelLinkData labelLinkData, 
			Hashtable linkInfoSet, Hashtable elementOrLabelSet)
		{
			IEnumerator elements = labelLinkData.Elements;
			while (elements.MoveNext ()) {
				XBRLElement element = (XBRLElement) elements.Current;
				IEnumerator resources = labelLinkData.getLabels(element);
				while (resources.MoveNext ()) {
					Label label = (Label) resources.Current;
					LinkInformation linkInfo = labelLinkData.getLinkInformation(element, label);
					// Every listed element/label pair must have link information; a missing one is
					// fatal.
					if (linkInfo == null) {
						Object[] params_Renamed = new Object[] { labelLinkData };
						throw new SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_NO_LINK_INFORMATION,
								(String[]) null, params_Renamed));
					}
					XBRLArc arc = linkInfo.Arc;
					XBRLXLinkDecl linkDecl = arc.OwnerXLinkDecl;
					// Compared by reference, so link information owned by other linkbase documents
					// is skipped.
					if (linkDecl.OwnerDocumentInformation == lbInfo) {
						XBRLLocator src = linkInfo.SrcLocator;
						XBRLLocator dest = linkInfo.DestLocator;
						// A locator may stand for only one object: reuse with the same element or
						// label is allowed, while a different one is fatal.
						if (elementOrLabelSet.ContainsKey(src) && elementOrLabelSet[src] != element) {
							String[] args = new String[] { src.Label, lbInfo.SystemId };
							Object[] params_Renamed = new Object[] { src };
							throw new SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_SAME_LOCATOR_IS_USED,
									args, params_Renamed));
						}
						if (elementOrLabelSet.ContainsKey(dest) && elementOrLabelSet[dest] != label) {
							String[] args = new String[] { dest.Label, lbInfo.SystemId };
							Object[] params_Renamed = new Object[] { dest };
							throw new SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_SAME_LOCATOR_IS_USED,
									args, params_Renamed));
						}
						elementOrLabelSet[src] = element;
						elementOrLabelSet[dest] = label;
						// The list for a declaration is created on its first entry; entries then
						// follow the element-then-label enumeration order.
						ArrayList linkInfoArray = (ArrayList) linkInfoSet[linkDecl];
						if (linkInfoArray == null) {
							linkInfoArray = new ArrayList();
							linkInfoSet[linkDecl] = linkInfoArray;
						}
						linkInfoArray.Add(linkInfo);
					}
				}
			}
		}
    }
}
