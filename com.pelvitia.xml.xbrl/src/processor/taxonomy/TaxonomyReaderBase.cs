using System;

namespace com.pelvitia.xml.xbrl.processor.taxonomy
{
	using System;
	using XBRLDocument                     = com.pelvitia.xml.xbrl.datamodel.core.XBRLDocument;
	using DocumentInformation              = com.pelvitia.xml.xbrl.datamodel.common.DocumentInformation;
	using LinkbaseInformation              = com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation;
	using XBRLHelper                       = com.pelvitia.xml.xbrl.processor.common.XBRLHelper;
	using Utils                            = com.pelvitia.xml.xbrl.util.Utils;
	using ContentHandler                   = Pelvitia.XML.XBRL.Sax.ContentHandler;
	using Locator                          = Pelvitia.XML.XBRL.Sax.Locator;
	using XMLReader                        = Pelvitia.XML.XBRL.Sax.XMLReader;
	using Attributes                       = Pelvitia.XML.XBRL.Sax.Attributes;
	using SAXException         = org.xml.sax.SAXException;
	using LexicalHandler                   = Pelvitia.XML.XBRL.Sax.Ext.LexicalHandler;
	

	/// <summary>
	/// This is the base for readers that produce a taxonomy document by pushing SAX events to a
	/// handler rather than by reading XML. It is both the XMLReader and its own default
	/// ContentHandler.
	/// </summary>
	internal abstract class TaxonomyReaderBase:XMLReader, ContentHandler
	{
		/// <summary>
		/// Represents XBRLDocument, which an instance of this class generates.
		/// </summary>
		protected internal XBRLDocument xbrlDoc;

		/// <summary>
		/// Represents ContentHandler registered in this object.
		/// </summary>
		protected internal ContentHandler conHandler;

		/// <summary>
		/// Represents LexicalHandler registered in this object.
		/// </summary>
		protected internal LexicalHandler lexHandler;

		/// <summary>
		/// Represents XBRLErrorHandler registered in this object.
		/// </summary>
		protected internal XBRLErrorHandler xbrlErrHandler;

		/// <summary>
		/// Represents XBRLHelper object held by this object.
		/// </summary>
		protected internal XBRLHelper xbrlHelper;

		/// <summary>
		/// Generates XBRLDocument and registers it to this object.
		/// This method is the implementation of SAXParser that calls methods of ContentHandler in this object.
		/// If it encounters error, this method throws SAXException.
		/// </summary>
		public abstract void  parse();

		/// <summary>
		/// Returns XBRLDocument that this object has.
		/// </summary>
		public virtual XBRLDocument Document
		{
			get
			{
				return xbrlDoc;
			}
			
		}

		/// <summary>
		/// Sets XBRLErrorHandler.
		/// </summary>
		public virtual XBRLErrorHandler XBRLErrorHandler
		{
			set
			{
				this.xbrlErrHandler = value;
				// The helper is created in the constructor, so it always exists here. Its error
				// handler is kept the same as the one stored on this reader.
				this.xbrlHelper.ErrorHandler = xbrlErrHandler;
			}
			
		}

		/// <summary>
		/// Sets ContentHandler.
		/// </summary>
		public virtual ContentHandler ContentHandler
		{
			get
			{
				return this.conHandler;
			}

			set
			{
				this.conHandler = value;
			}
		}

		/// <summary>
		/// Gets or sets LexicalHandler.
		/// </summary>
		public virtual LexicalHandler LexicalHandler
		{
			get
			{
				return this.lexHandler;
			}

			set
			{
				this.lexHandler = value;
			}
			
		}

		/// <summary>
		/// Represents one kind of empty attribute.
		/// If you use one instance of this object during a parsing,
		/// you must not modify this object \during the parsing.
		/// </summary>
		protected internal static readonly Attributes EMPTY_ATTS = new Attributes();

		/// <summary>
		/// Constructs this object
		/// </summary>
		/// <param name="xbrlDoc"> XBRLDocument that this object must have </param>
		public TaxonomyReaderBase(XBRLDocument xbrlDoc)
		{
			// A document is required, because Document and every output path read from it.
			if (xbrlDoc == null)
			{
				throw new System.NullReferenceException();
			}
			
			this.xbrlDoc = xbrlDoc;
			
			// The reader starts as its own ContentHandler, and every ContentHandler method here
			// throws SAXException. Output therefore only works after a real handler has replaced
			// this default through the ContentHandler property.
			this.conHandler = this;
			
			this.xbrlHelper = new XBRLHelper();
		}

		/// <summary>
		/// Generates linkbaseRef elements of XML Schema.
		/// </summary>
		protected internal virtual void  outputLinkbaseRefs(DocumentInformation docInfo)
		{
			// Linkbase references are always written in this fixed order: presentation,
			// calculation, definition, label, reference. A kind whose count is zero writes
			// nothing.
			for (int i = 0; i < docInfo.PresentationLinkbaseInformationCount; i++)
			{
				LinkbaseInformation plbInfo = docInfo.getPresentationLinkbaseInformation(i);
				outputLinkbaseRef(docInfo, plbInfo, "http://www.xbrl.org/linkprops/linkRef/presentation", "presentationLink");
			}
			
			for (int i = 0; i < docInfo.CalculationLinkbaseInformationCount; i++)
			{
				LinkbaseInformation clbInfo = docInfo.getCalculationLinkbaseInformation(i);
				outputLinkbaseRef(docInfo, clbInfo, "http://www.xbrl.org/linkprops/linkRef/calculation", "calculationLink");
			}
			
			for (int i = 0; i < docInfo.DefinitionLinkbaseInformationCount; i++)
			{
				LinkbaseInformation dlbInfo = docInfo.getDefinitionLinkbaseInformation(i);
				outputLinkbaseRef(docInfo, dlbInfo, "http://www.xbrl.org/linkprops/linkRef/definition", "definitionLink");
			}
			
			for (int i = 0; i < docInfo.LabelLinkbaseInformationCount; i++)
			{
				LinkbaseInformation llbInfo = docInfo.getLabelLinkbaseInformation(i);
				outputLinkbaseRef(docInfo, llbInfo, "http://www.xbrl.org/linkprops/linkRef/label", "labelLink");
			}
			
			for (int i = 0; i < docInfo.ReferenceLinkbaseInformationCount; i++)
			{
				LinkbaseInformation rlbInfo = docInfo.getReferenceLinkbaseInformation(i);
				outputLinkbaseRef(docInfo, rlbInfo, "http://www.xbrl.org/linkprops/linkRef/reference", "referenceLink");
			}
		}

		/// <summary>
		/// Generates a linkbaseRef element of XML Schema.
		/// </summary>
		protected internal virtual void  outputLinkbaseRef(DocumentInformation docInfo, LinkbaseInformation lbInfo, string role, string resource)
		{
			// A linkbase without a SystemId cannot be referenced, so this fails before any
			// attribute or element event is sent.
			if (!(lbInfo.SystemId != null && lbInfo.SystemId.Length > 0))
			{
				throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_NO_SYSTEM_ID_OF_LINKBASE, null, new object[]{lbInfo}));
			}
			
			// The href is made relative to the SystemId of the document being written, not kept
			// absolute.
			string href = Utils.toRelativeURL(docInfo.SystemId, lbInfo.SystemId);
			
			Attributes atts = new Attributes();
			atts.addAttribute("http://www.w3.org/1999/xlink", "type", "xlink:type", "CDATA", "simple");
			atts.addAttribute("http://www.w3.org/1999/xlink", "actuate", "xlink:actuate", "CDATA", "onRequest");
			atts.addAttribute("http://www.w3.org/1999/xlink", "arcrole", "xlink:arcrole", "CDATA", "http://www.w3.org/1999/xlink/properties/linkbase");
			atts.addAttribute("http://www.w3.org/1999/xlink", "href", "xlink:href", "CDATA", Utils.toEscapedURI(href));
			atts.addAttribute("http://www.w3.org/1999/xlink", "role", "xlink:role", "CDATA", Utils.toEscapedURI(role));
			conHandler.startElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", "linkbaseRef", "xbrll:linkbaseRef", atts);
			
			// The element's text content is the link element name passed in, such as
			// "presentationLink" for a presentation linkbase.
			char[] ch = resource.ToCharArray();
			conHandler.characters(ch, 0, ch.Length);
			conHandler.endElement("http://www.xbrl.org/2001/XLink/xbrllinkbase", "linkbaseRef", "xbrll:linkbaseRef");
		}

		/// <summary>
		/// It is not correspond to use of XMLReader.
		/// This method should be called by XMLReader.
		/// If this method is called, this method throws SAXException.
		/// </summary>
		public virtual void  startDocument()
		{
			// This is reached when no other ContentHandler has been registered, because the
			// constructor makes this object the default handler. The first output event then fails
			// instead of writing back into this reader.
			throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_CONTENT_HANDLER_NOT_SET, null, null));
		}

		/// <summary>
		/// It is not correspond to use of XMLReader.
		/// This method should be called by XMLReader.
		/// If this method is called, this method throws SAXException.
		/// </summary>
		public virtual void  endDocument()
		{
			throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_CONTENT_HANDLER_NOT_SET, null, null));
		}

		/// <summary>
		/// It is not correspond to use of XMLReader.
		/// This method should be called by XMLReader.
		/// If this method is called, this method throws SAXException.
		/// </summary>
		public virtual void  startElement(string namespaceURI, string localName, string qName, Attributes atts)
		{
			// This has the same guard as startDocument: element events have no consumer until a
			// handler is registered.
			throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_CONTENT_HANDLER_NOT_SET, null, null));
		}

		/// <summary>
		/// It is not correspond to use of XMLReader.
		/// This method should be called by XMLReader.
		/// If this method is called, this method throws SAXException.
		/// </summary>
		public virtual void  endElement(string namespaceURI, string localName, string qName)
		{
			throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_CONTENT_HANDLER_NOT_SET, null, null));
		}

		/// <summary>
		/// It is not correspond to use of XMLReader.
		/// This method should be called by XMLReader.
		/// If this method is called, this method throws SAXException.
		/// </summary>
		public virtual void  characters(char[] ch, int start, int length)
		{
			throw new org.xml.sax.SAXException(new XBRLProcessorException(XBRLProcessorException.FATAL_ERROR_CONTENT_HANDLER_NOT_SET, null, null));
		}
	}
}
