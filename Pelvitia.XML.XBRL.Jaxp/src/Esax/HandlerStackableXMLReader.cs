using System;
using System.Collections;
using System.Xml;
using Pelvitia.XML.XBRL.Sax;

namespace Pelvitia.XML.XBRL.Esax
{
	/// <summary>
	/// Reads a document from an XmlReader and sends its SAX events to the handler on top of a
	/// stack of StackableContentHandlers. A handler pushed while an element starts gets the
	/// content of that element; at the element's end every handler pushed for it is popped (its
	/// poped() is called) and the end event goes to the handler that had the start event. The
	/// locator given by setDocumentLocator is kept on the current event; a parse error is passed
	/// to the error handler's fatalError and then thrown.
	/// </summary>
	public class HandlerStackableXMLReader
	{
		private const string XMLNS_URI = "http://www.w3.org/2000/xmlns/";

		private class Entry
		{
			internal readonly StackableContentHandler handler;
			internal readonly int depth;

			internal Entry(StackableContentHandler handler, int depth)
			{
				this.handler = handler;
				this.depth = depth;
			}
		}

		private readonly XmlReader m_reader;
		private readonly IXmlLineInfo m_lineInfo;
		private readonly ArrayList m_stack = new ArrayList();
		private int m_depth;
		private Locator m_locator;
		private ErrorHandler m_errorHandler;

		public HandlerStackableXMLReader(XmlReader reader) : this(reader, null)
		{
		}

		/// <summary>
		/// lineReader, when given, is the reader under the first one that knows the line numbers.
		/// </summary>
		public HandlerStackableXMLReader(XmlReader reader, XmlReader lineReader)
		{
			m_reader = reader;
			m_lineInfo = (lineReader as IXmlLineInfo) ?? (reader as IXmlLineInfo);
		}

		public virtual void setDocumentLocator(Locator locator)
		{
			m_locator = locator;
		}

		public virtual Locator getDocumentLocator()
		{
			return m_locator;
		}

		public virtual void setErrorHandler(ErrorHandler errorHandler)
		{
			m_errorHandler = errorHandler;
		}

		public virtual ErrorHandler getErrorHandler()
		{
			return m_errorHandler;
		}

		/// <summary>
		/// The handler that receives the events now, or null.
		/// </summary>
		public virtual StackableContentHandler getContentHandler()
		{
			return m_stack.Count > 0 ? ((Entry) m_stack[m_stack.Count - 1]).handler : null;
		}

		public virtual void push(StackableContentHandler handler)
		{
			m_stack.Add(new Entry(handler, m_depth));
		}

		/// <summary>
		/// The namespace URI the prefix ("" for the default namespace) is bound to at the current
		/// event, or null.
		/// </summary>
		public virtual string lookupNamespace(string prefix)
		{
			return m_reader.LookupNamespace(prefix ?? "");
		}

		/// <summary>
		/// The namespace bindings in scope at the current event, prefix ("" for the default
		/// namespace) to URI.
		/// </summary>
		public virtual System.Collections.Generic.IDictionary<string, string> getNamespacesInScope()
		{
			IXmlNamespaceResolver resolver = m_reader as IXmlNamespaceResolver;
			return resolver != null ? resolver.GetNamespacesInScope(XmlNamespaceScope.ExcludeXml) : new System.Collections.Generic.Dictionary<string, string>();
		}

		/// <summary>
		/// The reader the events are read from.
		/// </summary>
		public virtual XmlReader Reader
		{
			get
			{
				return m_reader;
			}
		}

		public virtual void parse()
		{
			StackableContentHandler handler = getContentHandler();
			if (handler != null)
				handler.startDocument();
			while (read())
			{
				updateLocator();
				switch (m_reader.NodeType)
				{
					case XmlNodeType.Element:
						string uri = m_reader.NamespaceURI;
						string localName = m_reader.LocalName;
						string qName = m_reader.Name;
						bool empty = m_reader.IsEmptyElement;
						Attributes atts = new Attributes();
						if (m_reader.MoveToFirstAttribute())
						{
							do
							{
								// Namespace declarations are not reported as attributes.
								if (m_reader.NamespaceURI != XMLNS_URI)
									atts.addAttribute(m_reader.NamespaceURI, m_reader.LocalName, m_reader.Name, "CDATA", m_reader.Value);
							}
							while (m_reader.MoveToNextAttribute());
							m_reader.MoveToElement();
						}
						m_depth++;
						handler = getContentHandler();
						if (handler != null)
							handler.startElement(uri, localName, qName, atts);
						if (empty)
							endElement(uri, localName, qName);
						break;
					case XmlNodeType.EndElement:
						endElement(m_reader.NamespaceURI, m_reader.LocalName, m_reader.Name);
						break;
					case XmlNodeType.Text:
					case XmlNodeType.CDATA:
					case XmlNodeType.Whitespace:
					case XmlNodeType.SignificantWhitespace:
						handler = getContentHandler();
						if (handler != null)
						{
							char[] ch = m_reader.Value.ToCharArray();
							handler.characters(ch, 0, ch.Length);
						}
						break;
				}
			}
			handler = getContentHandler();
			if (handler != null)
				handler.endDocument();
		}

		private void endElement(string uri, string localName, string qName)
		{
			while (m_stack.Count > 0 && ((Entry) m_stack[m_stack.Count - 1]).depth == m_depth)
			{
				Entry entry = (Entry) m_stack[m_stack.Count - 1];
				m_stack.RemoveAt(m_stack.Count - 1);
				entry.handler.poped();
			}
			StackableContentHandler handler = getContentHandler();
			if (handler != null)
				handler.endElement(uri, localName, qName);
			m_depth--;
		}

		private bool read()
		{
			try
			{
				return m_reader.Read();
			}
			catch (XmlException e)
			{
				if (m_errorHandler != null)
					m_errorHandler.fatalError(e);
				throw;
			}
		}

		private void updateLocator()
		{
			if (m_locator != null && m_lineInfo != null && m_lineInfo.HasLineInfo())
			{
				m_locator.setLineNumber(m_lineInfo.LineNumber);
				m_locator.setColumnNumber(m_lineInfo.LinePosition);
			}
		}
	}
}
