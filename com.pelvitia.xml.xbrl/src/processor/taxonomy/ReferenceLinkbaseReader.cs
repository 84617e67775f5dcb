/*
 * Writes the reference links that belong to one linkbase as SAX events on conHandler. outputLinks
 * first has checkElements confirm that every element carries an id, then has embedLinkInformation
 * group this linkbase's link information by its extended-link declaration and record which element
 * or reference each locator stands for. For each declaration it emits a referenceLink holding
 * element locators, reference resources written by outputResource, and arcs. Per-link hashtables
 * make sure each locator, resource and arc is written only once, and they reject two different
 * arcs that join the same pair of labels.
 */
using System.Collections;
using org.xml.sax;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.processor.taxonomy
{
	/// <summary>
	/// ReferenceLinkbaseReader.
	/// </summary>
	internal sealed class ReferenceLinkbaseReader : LinkbaseReaderBase
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public ReferenceLinkbaseReader(XBRLDocument xbrlDoc, LinkbaseInformation lbInfo) : base(xbrlDoc, lbInfo)
		{
		}

		#endregion

		#region Methods

		protected internal override void outputLinks()
		{
			// linkInfoSet maps each XBRLXLinkDecl to an ArrayList of LinkInformation.
			// elementOrReferenceSet maps a source locator to its XBRLElement and a destination
			// locator to its Reference.
			Hashtable linkInfoSet = new Hashtable();
			Hashtable elementOrReferenceSet = new Hashtable();
			ReferenceLinkData refLinkData = xbrlDoc.ReferenceLinkData;

			// The check must come before any output, because locator hrefs are built from
			// element.Id further down.
			checkElements();
			embedLinkInformation(refLinkData, linkInfoSet, elementOrReferenceSet);

			// Hashtable key order is unspecified, so the order of the referenceLink elements is
			// not fixed.
			for (IEnumerator i = linkInfoSet.Keys.GetEnumerator(); i.MoveNext();)
			{
				XBRLXLinkDecl linkDecl = (XBRLXLinkDecl)i.Current;
				string role = linkDecl.Role;
				string title = linkDecl.Title;

				Pelvitia.XML.XBRL.Sax.Attributes atts = new Pelvitia.XML.XBRL.Sax.Attributes();
				atts.addAttribute("http://www.w3.org/1999/xlink", "type", "xlink:type", "CDATA", "extended");

				// An empty or null role or title is omitted rather than written as an empty
				// attribute.
				if (role != null && role.Length > 0) atts.addAttribute("http://www.w3.org/1999/xlink", "role", "xlink:role", "CDATA", Utils.toEscapedURI(role));
				if (title != null && title.Length > 0) atts.addAttribute("http://www.w3.org/1999/xlink", "title", "xlink:title", "CDATA", title);
               
				conHandler.startElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", "referenceLink", "referenceLink", atts);

				// These tables are reset for each referenceLink. outputLocInfos holds locators and
				// arcs already written, so one shared by several link infos appears once. The
				// other two tables map "from^to" label keys to the arc that claimed them.
				Hashtable outputLocInfos = new Hashtable();
				Hashtable outputRefInfos = new Hashtable();
				Hashtable outputArcInfos = new Hashtable();

				ArrayList linkInfos = (ArrayList)linkInfoSet[linkDecl];

				for (int j = 0; j < linkInfos.Count; ++j)
				{
					LinkInformation linkInfo = (LinkInformation)linkInfos[j];

					ReferenceArc arcInfo = (ReferenceArc)linkInfo.Arc;
					ReferenceArc counterArcInfo = (ReferenceArc)linkInfo.CounterArc;

					XBRLLocator srcLocInfo = linkInfo.SrcLocator;
					XBRLLocator destLocInfo = linkInfo.DestLocator;

					string _srcLoc = srcLocInfo.Label;
					string _destLoc = destLocInfo.Label;

					if (!outputLocInfos.ContainsKey(srcLocInfo))
					{
						// Source locators were mapped to XBRLElement objects by
						// embedLinkInformation, so the cast holds.
						XBRLElement element = (XBRLElement)elementOrReferenceSet[srcLocInfo];
						TaxonomyInformation taxInfo = element.OwnerTaxonomyInformation;
                          
						// The href is the taxonomy's path relative to this linkbase plus the
						// element id as fragment; for example, a relative path "a.xsd" and id "x"
						// give "a.xsd#x".
						string s = toRelativeURI(lbInfo.SystemId, taxInfo.SystemId);
						string _locHref = s + "#" + element.Id;

						outputLocator(srcLocInfo, _locHref);
						outputLocInfos[srcLocInfo] = srcLocInfo;
					}

					if (!outputLocInfos.ContainsKey(destLocInfo))
					{
						Reference _reference = (Reference)elementOrReferenceSet[destLocInfo];
						outputResource(destLocInfo, _reference);
						outputLocInfos[destLocInfo] = destLocInfo;
					}

					// Labels "loc1" and "ref1" give the key "loc1^ref1". Meeting the same arc
					// object again is allowed, since != here compares references. A different arc
					// with the same from and to labels is fatal.
					string str = _srcLoc + "^" + _destLoc;

					if (outputRefInfos.ContainsKey(str) && outputRefInfos[str] != arcInfo)
					{
						string[] arg = {
									 _srcLoc, _destLoc,
									 lbInfo.SystemId
								 };

						throw new org.xml.sax.SAXException(
							new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_ARCS_HAVE_SAME_FROM_AND_TO, arg, null));
					}

					outputRefInfos[str] = arcInfo;

					// A counter arc runs from destination to source, so it is keyed in reverse
					// order and tracked in its own table.
					if (counterArcInfo != null)
					{
						string temp = _destLoc + "^" + _srcLoc;

						if (outputArcInfos.ContainsKey(temp) && outputArcInfos[temp] != counterArcInfo)
						{
							string[] arg = {
										 _destLoc, _srcLoc,
										 lbInfo.SystemId
									 };

							throw new org.xml.sax.SAXException(
								new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_ARCS_HAVE_SAME_FROM_AND_TO, arg, null));
						}

						outputArcInfos[temp] = counterArcInfo;
					}

					// Arcs share outputLocInfos with locators; they are keyed by object identity,
					// so they cannot collide with locator entries.
					if (!outputLocInfos.ContainsKey(arcInfo))
					{
						outputArc(linkInfo, arcInfo, "referenceArc", srcLocInfo, destLocInfo, "embed", true);
						outputLocInfos[arcInfo] = arcInfo;
					}

					if (counterArcInfo != null && !outputLocInfos.ContainsKey(counterArcInfo))
					{
						// The counter arc is written with its ends swapped, "replace" instead of
						// "embed", and false for the last flag.
						outputArc(linkInfo, counterArcInfo, "referenceArc", destLocInfo, srcLocInfo, "replace", false);
						outputLocInfos[counterArcInfo] = counterArcInfo;
					}
				}

				conHandler.endElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", "referenceLink", "referenceLink");
			}
		}

		/// <summary>
		/// Outputs resources.
		/// </summary>
		/// <param name="locInfo">Locator information.</param>
		/// <param name="reference">A reference.</param>
		private void outputResource(XBRLLocator locInfo, Reference reference)
		{ 
			string role = locInfo.Role;
			string title = locInfo.Title;
			string lang = reference.Language;
			string label = locInfo.Label;

			// A resource without an xlink:label cannot be the target of an arc, so a missing label
			// is fatal.
			if (label == null || label.Length == 0)
			{ 			
				string[] arg = { lbInfo.SystemId };
				object[] arg2 = { locInfo };

				throw new org.xml.sax.SAXException(
					new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_LABEL_OF_RESOURCE_IS_NULL, arg, arg2));
			}

			// Maps namespace URI to prefix. The linkbase namespace maps to "" and is written
			// unprefixed. Other part namespaces get p0, p1, … in order of first appearance; parts
			// in namespaces A, linkbase, A, B give A=p0 and B=p1.
			Hashtable namespaces = new Hashtable();
			namespaces.Add("http://www.xbrl.org/2001/XLink/xbrllinkbase", "");
			int counter = 0;

			for (int i = 0; i < reference.PartCount; ++i)
			{
				Part part = reference.getPart(i);
				string ns = part.NamespaceURI;

				if (ns != null && ns.Length > 0 && !namespaces.ContainsKey(ns))
				{
					namespaces[ns] = "p" + counter++;
				}
			}

			Pelvitia.XML.XBRL.Sax.Attributes atts = new Pelvitia.XML.XBRL.Sax.Attributes();

			atts.addAttribute("http://www.w3.org/1999/xlink", "type", "xlink:type", "CDATA", "resource");
			atts.addAttribute("http://www.w3.org/1999/xlink", "label", "xlink:label", "CDATA", label);

			if (role != null && role.Length > 0) atts.addAttribute("http://www.w3.org/1999/xlink", "role", "xlink:role", "CDATA", Utils.toEscapedURI(role));
			if (title != null && title.Length > 0) atts.addAttribute("http://www.w3.org/1999/xlink", "title", "xlink:title", "CDATA", title);
			if (lang != null && lang.Length > 0) atts.addAttribute("http://www.w3.org/XML/1998/namespace", "lang", "xml:lang", "CDATA", lang);

			// xmlns declarations are added only for generated prefixes; the linkbase namespace,
			// with prefix "", gets none.
			for (IEnumerator i = namespaces.Keys.GetEnumerator(); i.MoveNext();)
			{
				string ns = (string)i.Current;
				string prefix = (string)namespaces[ns];

				if (prefix.Length > 0)
				{
					atts.addAttribute("http://www.w3.org/2000/xmlns/", prefix, "xmlns:" + prefix, "CDATA", Utils.toEscapedURI(ns));
				}
			}

			conHandler.startElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", "reference", "reference", atts);

			for (int i = 0; i < reference.PartCount; ++i)
			{
				Part part = reference.getPart(i);
				string ns = part.NamespaceURI;
                string localName = part.LocalName;
				string val = part.Value;

				// Every part needs a local name, because it becomes the element name.
				if (localName == null || localName.Length == 0)
				{
					string[] arg = { label, lbInfo.SystemId };
					object[] arg2 = { part };

					throw new org.xml.sax.SAXException(
						new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_NO_LOCAL_NAME_IN_PART_ELEMENT,
												   arg, arg2));
				}

				// A part with no namespace is written unprefixed in the linkbase namespace. A part
				// in the linkbase namespace itself ends up the same way through its empty prefix.
				if (ns == null || ns.Length == 0)
				{
					conHandler.startElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", localName, localName, TaxonomyReaderBase.EMPTY_ATTS);
				}
				else
				{ 
					string prefix = (string)namespaces[ns];
					
					if (prefix.Length > 0)
					{
						conHandler.startElement(ns, localName, prefix + ":" + localName, TaxonomyReaderBase.EMPTY_ATTS);
					}
					else
					{
						conHandler.startElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", localName, localName, TaxonomyReaderBase.EMPTY_ATTS);
					}
				}

				// A null value yields an empty element; start and end events are still paired.
				if (val != null)
				{
					char[] ch = val.ToCharArray();
					conHandler.characters(ch, 0, ch.Length);
				}

				// The end event repeats the start's choice of namespace and qualified name, so the
				// two always match.
				if (ns == null || ns.Length == 0)
				{
					conHandler.endElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", localName, localName);
				}
				else
				{ 
					string prefix = (string)namespaces[ns];
					
					if (prefix.Length > 0)
					{
						conHandler.endElement(ns, localName, prefix + ":" + localName);
					}
					else
					{
						conHandler.endElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", localName, localName);
					}
				}
			}

			conHandler.endElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", "reference", "reference");
		}

		/// <summary>
		/// Fails on the first element in the reference link data whose Id is null or empty. It
		/// checks every element, including those whose links belong to other linkbases.
		/// </summary>
		private void checkElements()
		{
			ReferenceLinkData refLinkData = xbrlDoc.ReferenceLinkData;

			for (IEnumerator i = refLinkData.Elements; i.MoveNext();)
			{
				XBRLElement element = (XBRLElement)i.Current;
				
				if (element.Id == null || element.Id.Length == 0)
				{
					string[] arg = { element.Name, element.OwnerTaxonomyInformation.SystemId };
					object[] arg2 = { element };

					throw new org.xml.sax.SAXException(
						new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_NO_ID_ATTRIBUTE_IN_ELEMENT, arg,
												   arg2));
				}
			}
		}

		/// <summary>
		/// Embeds link informations linkbase directive.
		/// </summary>
		private void embedLinkInformation(ReferenceLinkData refLinkData, Hashtable linkInfoSet, Hashtable elementOrReferenceSet)
		{
			// Visits each element and each of its references. The pair must have link information,
			// or processing stops with a fatal error.
			for (IEnumerator i = refLinkData.Elements; i.MoveNext();)
			{
				XBRLElement element = (XBRLElement)i.Current;

				for (IEnumerator j = refLinkData.getReferences(element); j.MoveNext();)
				{
					Reference reference = (Reference)j.Current;
					LinkInformation linkInfo = refLinkData.getLinkInformation(element, reference);

					if (linkInfo == null)
					{
						object[] arg2 = { refLinkData };
						throw new org.xml.sax.SAXException(
							new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_NO_LINK_INFORMATION, null,
													   arg2));
					}

					XBRLArc arcInfo = linkInfo.Arc;
					XBRLXLinkDecl linkDeclInfo = arcInfo.OwnerXLinkDecl;

					// Only links whose extended-link declaration belongs to this linkbase are
					// collected; the rest are skipped.
					if (linkDeclInfo.OwnerDocumentInformation == lbInfo)
					{
						XBRLLocator srcLocInfo = linkInfo.SrcLocator;
						XBRLLocator destLocInfo = linkInfo.DestLocator;

						// A locator may stand for only one element. Reusing it for a different
						// element is fatal, while the same element again is fine.
						if (elementOrReferenceSet.ContainsKey(srcLocInfo) && elementOrReferenceSet[srcLocInfo] != element)
						{
							string[] arg = { srcLocInfo.Label, lbInfo.SystemId };
							object[] arg2 = { srcLocInfo };

							throw new org.xml.sax.SAXException(
								new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_SAME_LOCATOR_IS_USED,
														   arg, arg2));
						}

						// The same rule applies to destination locators and references.
						if (elementOrReferenceSet.ContainsKey(destLocInfo) && elementOrReferenceSet[destLocInfo] != reference)
						{
							string[] arg = { destLocInfo.Label, lbInfo.SystemId };
							object[] arg2 = { destLocInfo };

							throw new org.xml.sax.SAXException(
								new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_SAME_LOCATOR_IS_USED,
														   arg, arg2));
						}

						elementOrReferenceSet[srcLocInfo] = element;
						elementOrReferenceSet[destLocInfo] = reference;

						// Lists are created on first use. Link infos are appended in
						// element-then-reference order, which is the order outputLinks writes them
						// in.
						ArrayList linkInfos = (ArrayList)linkInfoSet[linkDeclInfo];

						if (linkInfos == null)
						{
							linkInfos = new ArrayList();
							linkInfoSet[linkDeclInfo] = linkInfos;
						}

						linkInfos.Add(linkInfo);
					}
				}
			}
		}

		#endregion
	}
}
