using System;
using System.Collections;
using System.Globalization;

namespace com.pelvitia.xml.xbrl.processor.taxonomy
{
	using System;
	using System.Collections;
	using System.Globalization;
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
	/// This class writes one linkbase document. Subclasses supply the extended links through
	/// outputLinks. This class supplies the outer linkbase element, the linkbaseRefs, and locator
	/// and arc output with their validation.
	/// </summary>
	internal abstract class LinkbaseReaderBase:TaxonomyReaderBase
	{
		//----
		/// <summary>
		/// Represents ArcRoles which must be used in non-calculation-linkbases.
		/// </summary>
		private static Hashtable arcroleSet;

		/// <summary>
		/// Represents ArcRoles which must be used in calculation-linkbases.
		/// </summary>
		private static Hashtable cArcroleSet;
		
		/// <summary>
		/// Represents LinkbaseInformation object referred by this object.
		/// </summary>
		protected internal LinkbaseInformation lbInfo;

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
		protected internal abstract void  outputLinks();
		
		/// <summary>
		/// Holds arcroles for non calculation-linkbase to the memory as a table.
		/// </summary>
		static LinkbaseReaderBase()
		{
			// Forward arcs (arcFlg true) are checked against arcroleSet and counter arcs (arcFlg
			// false) against cArcroleSet. Each counter role reverses a forward one, such as
			// parent-child and child-parent. Only the keys are looked up, and the values repeat
			// them. Matching is an exact, case-sensitive string comparison.
			arcroleSet = new Hashtable();
			cArcroleSet = new Hashtable();
			
			arcroleSet["http://www.xbrl.org/linkprops/arc/parent-child"] = "http://www.xbrl.org/linkprops/arc/parent-child";
			arcroleSet["http://www.xbrl.org/linkprops/arc/element-dimension"] = "http://www.xbrl.org/linkprops/arc/element-dimension";
			arcroleSet["http://www.xbrl.org/linkprops/arc/flow-stock"] = "http://www.xbrl.org/linkprops/arc/flow-stock";
			cArcroleSet["http://www.xbrl.org/linkprops/arc/child-parent"] = "http://www.xbrl.org/linkprops/arc/child-parent";
			cArcroleSet["http://www.xbrl.org/linkprops/arc/dimension-element"] = "http://www.xbrl.org/linkprops/arc/dimension-element";
			cArcroleSet["http://www.xbrl.org/linkprops/arc/stock-flow"] = "http://www.xbrl.org/linkprops/arc/stock-flow";
			
			arcroleSet["http://www.xbrl.org/linkprops/arc/element-label"] = "http://www.xbrl.org/linkprops/arc/element-label";
			cArcroleSet["http://www.xbrl.org/linkprops/arc/label-element"] = "http://www.xbrl.org/linkprops/arc/label-element";
			
			arcroleSet["http://www.xbrl.org/linkprops/arc/element-reference"] = "http://www.xbrl.org/linkprops/arc/element-reference";
			arcroleSet["http://www.xbrl.org/linkprops/arc/element-actual"] = "http://www.xbrl.org/linkprops/arc/element-actual";
			cArcroleSet["http://www.xbrl.org/linkprops/arc/reference-element"] = "http://www.xbrl.org/linkprops/arc/reference-element";
			cArcroleSet["http://www.xbrl.org/linkprops/arc/actual-element"] = "http://www.xbrl.org/linkprops/arc/actual-element";
		}
		public virtual LinkbaseInformation LinkbaseInformation
		{
			get
			{
				return lbInfo;
			}
		}
		/// <summary>
		/// Constructs this object.
		/// Caller must set XBRLDocument and LinkbaseInformation to this object.
		/// </summary>
		/// <param name="xbrlDoc"> XBRLDocument that this object must have </param>
		/// <param name="lbInfo"> LinkbaseInformation object to which this object refers </param>
		public LinkbaseReaderBase(XBRLDocument xbrlDoc, LinkbaseInformation lbInfo):base(xbrlDoc)
		{
			if (lbInfo == null)
			{
				throw new System.NullReferenceException();
			}
			
			this.lbInfo = lbInfo;
		}

		/// <summary>
		/// Generates XML Schema and outputs it to registered ContentHandler.
		/// ContentHandler must be registered before calling this method.
		/// If ContentHandler is not registered, this method throws NullPointerException.
		/// If it encounters error such as SystemId has not been set, or some exceptions occur in ContentHandler,
		/// this method throws SAXException.
		/// Caller can register LexicalHandler.
		/// Before calling this method, The following setting must be completed.
		/// Caller must set XBRLDocument that has at least one TaxonomyInformation to this object.
		/// Caller must set LinkbaseInformation that this object must refer.
		/// If these settings are not assigned, calling this method occurs NullPointerException.
		/// </summary>
		public override void  parse()
		{
			// Every taxonomy and the linkbase itself must have a SystemId. Both are checked before
			// startDocument, so these failures send no events at all. Errors raised later in
			// outputLinks come after the linkbase element has already been started.
			for (int i = 0; i < xbrlDoc.TaxonomyInformationCount; i++)
			{
				TaxonomyInformation tInfo = xbrlDoc.getTaxonomyInformation(i);
				if (!(tInfo.SystemId != null && tInfo.SystemId.Length > 0))
				{
				    object[] obj = { tInfo };
					throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_NO_SYSTEM_ID_OF_TAXONOMY, null, obj));
				}
			}
			if (!(lbInfo.SystemId != null && lbInfo.SystemId.Length > 0))
			{
			    object[] obj = { lbInfo };
				throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_NO_SYSTEM_ID_OF_LINKBASE, null, obj));
			}
			
			// If no ContentHandler is registered, this call reaches the reader's own
			// startDocument, which throws.
			conHandler.startDocument();
			
			// comment
			if (lexHandler != null)
			{
				// The comment is emitted only when a LexicalHandler is registered, and it is not
				// part of the element content.
				char[] ch = "Generated by Pelvitia XWand 1.2.113".ToCharArray();
				lexHandler.comment(ch, 0, ch.Length);
			}
			
			// start linkbase element
			Attributes atts = new Attributes();
			atts.addAttribute("http://www.w3.org/2000/xmlns/", "", "xmlns", "CDATA", "http://www.xbrl.org/2001/XLink/xbrllinkbase");
			atts.addAttribute("http://www.w3.org/2000/xmlns/", "xbrll", "xmlns:xbrll", "CDATA", "http://www.xbrl.org/2001/XLink/xbrllinkbase");
			atts.addAttribute("http://www.w3.org/2000/xmlns/", "xlink", "xmlns:xlink", "CDATA", "http://www.w3.org/1999/xlink");
			atts.addAttribute("http://www.w3.org/2000/xmlns/", "xsi", "xmlns:xsi", "CDATA", "http://www.w3.org/2001/XMLSchema-instance");
			// Without an explicit schema location, the default pairs the linkbase namespace with a
			// relative xbrl-linkbase.xsd.
			if (lbInfo.SchemaLocation != null && lbInfo.SchemaLocation.Length > 0)
			{
				atts.addAttribute("http://www.w3.org/2001/XMLSchema-instance", "schemaLocation", "xsi:schemaLocation", "CDATA", lbInfo.SchemaLocation);
			}
			else
			{
				atts.addAttribute("http://www.w3.org/2001/XMLSchema-instance", "schemaLocation", "xsi:schemaLocation", "CDATA", "http://www.xbrl.org/2001/XLink/xbrllinkbase xbrl-linkbase.xsd");
			}
			// This opens the root element. Inside it come first the linkbaseRef elements, relative
			// to this linkbase's SystemId, and then the subclass's extended links, in that order.
			conHandler.startElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", "linkbase", "linkbase", atts);
			
			// outputs linkbaseRef elements
			outputLinkbaseRefs(lbInfo);
			
			// call sub class method
			outputLinks();
			
			// end linkbase element
			conHandler.endElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", "linkbase", "linkbase");
			
			conHandler.endDocument();
		}

		/// <summary>
		/// Outputs XBRLLocator object to registered ContentHandler as locator element. 
		/// ContentHandler must be registered before calling this method.
		/// If ContentHandler is not registered, this method throws NullPointerException.
		/// </summary>
		protected internal virtual void  outputLocator(XBRLLocator locInfo, string href)
		{
			string role = locInfo.Role;
			string title = locInfo.Title;
			string label = locInfo.Label;
			
			// A locator needs a non-empty label because arcs refer to it by that label through
			// from and to.
			if (!(label != null && label.Length > 0))
			{
			    string[] str = { lbInfo.SystemId };
			    object[] obj = { locInfo };
				throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_LABEL_OF_LOCATOR_IS_NULL, str, obj));
			}
			
			Attributes atts = new Attributes();
			atts.addAttribute("http://www.w3.org/1999/xlink", "type", "xlink:type", "CDATA", "locator");
			atts.addAttribute("http://www.w3.org/1999/xlink", "href", "xlink:href", "CDATA", Utils.toEscapedURI(href));
			atts.addAttribute("http://www.w3.org/1999/xlink", "label", "xlink:label", "CDATA", label);
			if (role != null && role.Length > 0)
			{
				atts.addAttribute("http://www.w3.org/1999/xlink", "role", "xlink:role", "CDATA", Utils.toEscapedURI(role));
			}
			if (title != null && title.Length > 0)
			{
				atts.addAttribute("http://www.w3.org/1999/xlink", "title", "xlink:title", "CDATA", title);
			}
			// Subclass attributes are appended after the standard XLink ones. By default nothing
			// is added.
			addLocatorAttribute(locInfo, atts);
			
			conHandler.startElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", "loc", "loc", atts);
			conHandler.endElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", "loc", "loc");
		}

		/// <summary>
		/// Adds attributes that must add to an locator element. 
		/// This method does noting in LinkbaseReaderBase class, but concrete object must override this method.
		/// </summary>
		protected internal virtual void  addLocatorAttribute(XBRLLocator locInfo, Attributes atts)
		{
		}

		/// <summary>
		/// Outputs the XBRLArc object as "arc" element to the registered ContentHandler.
		/// ContentHandler must be registered before calling this method.
		/// If ContentHandler is not registered, this method throws NullPointerException.
		/// </summary>
		protected internal virtual void  outputArc(LinkInformation linkInfo, XBRLArc arcInfo, string arcName, XBRLLocator fromLocInfo, XBRLLocator toLocInfo, string show, bool arcFlg)
		{
			string title = arcInfo.Title;
			string use = arcInfo.Use;
			string arcRole = arcInfo.ArcRole;
			int priority = arcInfo.Priority;
			string from = fromLocInfo.Label;
			string to = toLocInfo.Label;
			// The null check must come before the table lookup, because Hashtable.ContainsKey
			// throws on a null key. An empty arcrole passes this check but fails the lookup below.
			if (arcRole == null)
			{
			    string[] str = { lbInfo.SystemId };
			    object[] obj = { arcInfo };
				throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_ARCROLE_OF_ARC_IS_NULL, str, obj));
			}
			if (arcFlg)
			{
				if (!arcroleSet.ContainsKey(arcRole))
				{
				    string[] str = { arcRole, lbInfo.SystemId };
				    object[] obj = { linkInfo };
					throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_ARCROLE_DOES_NOT_CONFORM_TO_ARC_DIRECTION, str, obj));
				}
			}
			else
			{
				if (!cArcroleSet.ContainsKey(arcRole))
				{
				    string[] str = { arcRole, lbInfo.SystemId };
				    object[] obj = { linkInfo };
					throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_ARCROLE_DOES_NOT_CONFORM_TO_ARC_DIRECTION, str, obj));
				}
			}
			if (!(from != null && from.Length > 0))
			{
			    string[] str = { lbInfo.SystemId };
			    object[] obj = { fromLocInfo };
				throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_LABEL_OF_LOCATOR_IS_NULL, str, obj));
			}
			if (!(to != null && to.Length > 0))
			{
			    string[] str = { lbInfo.SystemId };
			    object[] obj = { toLocInfo };
				throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_LABEL_OF_LOCATOR_IS_NULL, str, obj));
			}
			// An arc whose from and to labels are equal would link a locator to itself, so it is
			// rejected.
			if (from.Equals(to))
			{
			    string[] str = { from };
			    object[] obj = { linkInfo };
				throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_FROM_AND_TO_OF_ARC_ARE_SAME, str, obj));
			}
			Attributes atts = new Attributes();
			atts.addAttribute("http://www.w3.org/1999/xlink", "type", "xlink:type", "CDATA", "arc");
			atts.addAttribute("http://www.w3.org/1999/xlink", "arcrole", "xlink:arcrole", "CDATA", Utils.toEscapedURI(arcRole));
			if (title != null && title.Length > 0)
			{
				atts.addAttribute("http://www.w3.org/1999/xlink", "title", "xlink:title", "CDATA", title);
			}
			atts.addAttribute("http://www.w3.org/1999/xlink", "from", "xlink:from", "CDATA", from);
			atts.addAttribute("http://www.w3.org/1999/xlink", "to", "xlink:to", "CDATA", to);
			atts.addAttribute("http://www.w3.org/1999/xlink", "actuate", "xlink:actuate", "CDATA", "onRequest");
			atts.addAttribute("http://www.w3.org/1999/xlink", "show", "xlink:show", "CDATA", show);
			// Invariant formatting keeps the number independent of culture, so priority -1 is
			// always written as "-1".
			atts.addAttribute("", "priority", "priority", "CDATA", priority.ToString(NumberFormatInfo.InvariantInfo));
			// The value "optional" is left out, so only other values of use appear in the output.
			if (!use.Equals("optional"))
			{
				atts.addAttribute("", "use", "use", "CDATA", use);
			}
			
			addArcAttribute(arcInfo, atts);
			
			conHandler.startElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", arcName, arcName, atts);
			conHandler.endElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", arcName, arcName);
		}

		/// <summary>
		/// Adds attributes that must add to an arc element. 
		/// This method does noting in LinkbaseReaderBase class, but concrete object must override this method.
		/// </summary>
		protected internal virtual void  addArcAttribute(XBRLArc arcInfo, Attributes atts)
		{
		}

		/// <summary>
		/// Returns a relative uri like "data/test.xsd".
		/// If the path1 and path2 are the same function, then this method returns the second part of the path2.
		/// For example, following arguments pass to "path1" parameter, and "path2" parameter.
		/// 	http://host.example/data/item/ex-item-2002-03-13.xsd
		/// 	http://host.example/data/testlink.xml
		/// So this method returns the "data/testlink.xml" part of second path.
		/// </summary>
		protected internal virtual string toRelativeURI(string path1, string path2)
		{
			// A UriFormatException from the relative-URL conversion is wrapped, so callers only
			// have to handle SAXException.
			try
			{
				return Utils.toRelativeURL(path1, path2);
			}
			catch (System.UriFormatException e)
			{
				throw new org.xml.sax.SAXException(e);
			}
		}
	}
}
