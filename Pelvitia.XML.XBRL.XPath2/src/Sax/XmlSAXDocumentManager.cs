/*
 * Each parse call opens an XmlReader over the source's bytes, characters or URI and runs one Read
 * loop that turns each reader node into handler calls. A stack of open elements pairs every end
 * tag with the qualified name and declared prefixes of its start tag, so endElement and
 * endPrefixMapping mirror the start events. Each handler is optional: events for a handler that
 * was not set are dropped. Features, the lexical handler, the content handler and the error
 * handler must be set before parse, which reads them while it runs.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace Pelvitia.XML.XBRL.XPath2.Sax
{
	/// <summary>
	/// A SAX parser over System.Xml.XmlReader: parse reads the document of an XmlInputSource and
	/// sends its events to the content handler and the lexical handler. Namespace declarations
	/// are sent as prefix mappings around their element and, with the namespace-prefixes
	/// feature, also as xmlns attributes. Errors of the XML reader go to the error handler as
	/// fatal errors and are then thrown.
	/// </summary>
	public class XmlSAXDocumentManager
	{
		/// <summary>
		/// The SAX feature and property names accepted by setFeature and setProperty.
		/// </summary>
		private const string FEATURE_NAMESPACES = "http://xml.org/sax/features/namespaces";
		private const string FEATURE_NAMESPACE_PREFIXES = "http://xml.org/sax/features/namespace-prefixes";
		private const string PROPERTY_LEXICAL_HANDLER = "http://xml.org/sax/properties/lexical-handler";
		/// <summary>
		/// Attributes in this namespace are namespace declarations, not ordinary attributes.
		/// </summary>
		private const string XMLNS_URI = "http://www.w3.org/2000/xmlns/";

		/// <summary>
		/// False unless the namespace-prefixes feature is turned on, so by default xmlns attributes
		/// are left out of the attribute list.
		/// </summary>
		private bool m_namespacePrefixes;
		private XmlSaxContentHandler m_contentHandler;
		private XmlSaxLexicalHandler m_lexicalHandler;
		private XmlSaxErrorHandler m_errorHandler;

		/// <summary>
		/// Only the two feature names are known; namespaces can only be set to true, and any other
		/// name throws.
		/// </summary>
		public virtual void setFeature(string name, bool value)
		{
			switch (name)
			{
				case FEATURE_NAMESPACES:
					// Namespace processing is always on.
					if (!value)
						throw new XmlException("Feature '" + name + "' cannot be turned off.");
					break;
				case FEATURE_NAMESPACE_PREFIXES:
					m_namespacePrefixes = value;
					break;
				default:
					throw new XmlException("Feature '" + name + "' is not recognized.");
			}
		}

		public virtual void setProperty(string name, object value)
		{
			// The lexical-handler property is the only one accepted; the value must be a lexical
			// handler or the cast throws.
			if (name != PROPERTY_LEXICAL_HANDLER)
				throw new XmlException("Property '" + name + "' is not recognized.");
			m_lexicalHandler = (XmlSaxLexicalHandler) value;
		}

		public virtual void setContentHandler(XmlSaxContentHandler handler)
		{
			m_contentHandler = handler;
		}

		public virtual void setErrorHandler(XmlSaxErrorHandler handler)
		{
			m_errorHandler = handler;
		}

		public virtual void parse(XmlInputSource source)
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			// DTDs are not processed.
			settings.DtdProcessing = DtdProcessing.Ignore;
			// External resources named by the document are resolved with a URL resolver.
			settings.XmlResolver = new XmlUrlResolver();
			try
			{
				// The reader is disposed when parsing ends, whether it ends normally or by an
				// exception.
				using (XmlReader reader = createReader(source, settings))
				{
					parse(reader, source.Uri);
				}
			}
			catch (XmlException e)
			{
				// Only XmlException reaches the error handler; it is rethrown after being
				// reported, and other exceptions pass through unreported.
				if (m_errorHandler != null)
					m_errorHandler.fatalError(e);
				throw;
			}
		}

		private static XmlReader createReader(XmlInputSource source, XmlReaderSettings settings)
		{
			// Bytes take precedence over characters, and the URI is opened only when neither is
			// set; the URI still serves as the base URI in the first two cases.
			if (source.Bytes != null)
				return XmlReader.Create(source.Bytes, settings, source.Uri);
			if (source.Characters != null)
				return XmlReader.Create(source.Characters, settings, source.Uri);
			return XmlReader.Create(source.Uri, settings);
		}

		private void parse(XmlReader reader, string systemId)
		{
			if (m_contentHandler != null)
			{
				// The locator reads positions live from the reader; a reader without line
				// information makes it report -1.
				m_contentHandler.setDocumentLocator(new LocatorImpl(reader as IXmlLineInfo, systemId));
				m_contentHandler.startDocument();
			}
			// The prefixes declared on each open element, for its endPrefixMapping events.
			Stack declared = new Stack();
			char[] buffer;
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
					{
						// Read before moving onto the attributes, while the reader is still
						// positioned on the element.
						bool empty = reader.IsEmptyElement;
						string uri = reader.NamespaceURI;
						string localName = reader.LocalName;
						string qName = reader.Name;
						XmlSaxAttributes atts = new XmlSaxAttributes();
						ArrayList prefixes = new ArrayList();
						if (reader.MoveToFirstAttribute())
						{
							do
							{
								// A declaration is recognised by its attribute namespace, so both
								// xmlns and xmlns:p are caught.
								bool isDecl = reader.NamespaceURI == XMLNS_URI;
								if (isDecl)
								{
									// xmlns="..." maps the empty prefix "", while xmlns:a="..."
									// maps "a".
									string prefix = reader.Prefix.Length == 0 ? "" : reader.LocalName;
									prefixes.Add(prefix);
									if (m_contentHandler != null)
										m_contentHandler.startPrefixMapping(prefix, reader.Value);
								}
								// Ordinary attributes are always listed; declarations only when
								// the namespace-prefixes feature is on.
								if (!isDecl || m_namespacePrefixes)
									atts.Add(reader.NamespaceURI, reader.LocalName, reader.Name, "CDATA", reader.Value);
							}
							while (reader.MoveToNextAttribute());
							// Returns the reader to the element so the next Read continues after
							// it and not from an attribute.
							reader.MoveToElement();
						}
						if (m_contentHandler != null)
							m_contentHandler.startElement(uri, localName, qName, atts);
						// An empty element such as <a/> produces no EndElement node, so its end
						// events are sent right away and nothing is pushed.
						if (empty)
							endElement(uri, localName, qName, prefixes);
						else
							declared.Push(new object[] { uri, localName, qName, prefixes });
						break;
					}
					case XmlNodeType.EndElement:
					{
						// The top of the stack is always the innermost open element, the one this
						// end tag closes.
						object[] open = (object[]) declared.Pop();
						endElement((string) open[0], (string) open[1], (string) open[2], (ArrayList) open[3]);
						break;
					}
					case XmlNodeType.Text:
					case XmlNodeType.Whitespace:
					case XmlNodeType.SignificantWhitespace:
						if (m_contentHandler != null)
						{
							buffer = reader.Value.ToCharArray();
							m_contentHandler.characters(buffer, 0, buffer.Length);
						}
						break;
					case XmlNodeType.CDATA:
						// CDATA text goes to the content handler as ordinary characters, bracketed
						// by the lexical handler's CDATA start and end.
						if (m_lexicalHandler != null)
							m_lexicalHandler.startCDATA();
						if (m_contentHandler != null)
						{
							buffer = reader.Value.ToCharArray();
							m_contentHandler.characters(buffer, 0, buffer.Length);
						}
						if (m_lexicalHandler != null)
							m_lexicalHandler.endCDATA();
						break;
					case XmlNodeType.Comment:
						if (m_lexicalHandler != null)
						{
							buffer = reader.Value.ToCharArray();
							m_lexicalHandler.comment(buffer, 0, buffer.Length);
						}
						break;
					case XmlNodeType.ProcessingInstruction:
						if (m_contentHandler != null)
							m_contentHandler.processingInstruction(reader.Name, reader.Value);
						break;
					case XmlNodeType.DocumentType:
						if (m_lexicalHandler != null)
						{
							// The public and system identifiers come from the DOCTYPE node's
							// PUBLIC and SYSTEM attributes; endDTD follows at once because no
							// declarations inside the DTD are reported.
							m_lexicalHandler.startDTD(reader.Name, reader.GetAttribute("PUBLIC"), reader.GetAttribute("SYSTEM"));
							m_lexicalHandler.endDTD();
						}
						break;
				}
			}
			if (m_contentHandler != null)
				m_contentHandler.endDocument();
		}

		/// <summary>
		/// Sends endElement, then ends the element's prefix mappings in the reverse of their
		/// declaration order; with no content handler it does nothing.
		/// </summary>
		private void endElement(string uri, string localName, string qName, ArrayList prefixes)
		{
			if (m_contentHandler == null)
				return;
			m_contentHandler.endElement(uri, localName, qName);
			for (int i = prefixes.Count - 1; i >= 0; i--)
				m_contentHandler.endPrefixMapping((string) prefixes[i]);
		}

		/// <summary>
		/// Answers position queries from the reader's line information, giving -1 when none is
		/// available; the public id is always null.
		/// </summary>
		private sealed class LocatorImpl : XmlSaxLocator
		{
			private readonly IXmlLineInfo m_lineInfo;
			private readonly string m_systemId;

			internal LocatorImpl(IXmlLineInfo lineInfo, string systemId)
			{
				m_lineInfo = lineInfo;
				m_systemId = systemId;
			}

			public int getColumnNumber()
			{
				return m_lineInfo != null && m_lineInfo.HasLineInfo() ? m_lineInfo.LinePosition : -1;
			}

			public int getLineNumber()
			{
				return m_lineInfo != null && m_lineInfo.HasLineInfo() ? m_lineInfo.LineNumber : -1;
			}

			public string getPublicId()
			{
				return null;
			}

			public string getSystemId()
			{
				return m_systemId;
			}
		}
	}
}
