using System;
using System.Xml;

namespace Pelvitia.XML.XBRL.Sax
{
	/// <summary>
	/// Resolves external entities (port of org.xml.sax.EntityResolver): an input source for the
	/// entity, or null to read the system identifier as it is.
	/// </summary>
	public interface EntityResolver
	{
		InputSource resolveEntity(string publicId, string systemId);
	}

	/// <summary>
	/// Receives the errors of a parse (port of org.xml.sax.ErrorHandler). The errors come as
	/// XmlException, whose InnerException carries the detail; a handler that throws ends the
	/// parse.
	/// </summary>
	public interface ErrorHandler
	{
		void warning(XmlException exception);
		void error(XmlException exception);
		void fatalError(XmlException exception);
	}

	/// <summary>
	/// Receives the content events of a document (port of org.xml.sax.ContentHandler). A missing
	/// namespace URI is "", never null.
	/// </summary>
	public interface ContentHandler
	{
		void startDocument();
		void endDocument();
		void startElement(string namespaceURI, string localName, string qName, Attributes atts);
		void endElement(string namespaceURI, string localName, string qName);
		void characters(char[] ch, int start, int length);
	}

	/// <summary>
	/// A source of SAX events (port of org.xml.sax.XMLReader): parse sends the events of its
	/// document to the handlers set on it.
	/// </summary>
	public interface XMLReader
	{
		ContentHandler ContentHandler { get; set; }
		Ext.LexicalHandler LexicalHandler { get; set; }
		void parse();
	}
}

namespace Pelvitia.XML.XBRL.Sax.Ext
{
	/// <summary>
	/// Receives the lexical events of a document (port of org.xml.sax.ext.LexicalHandler).
	/// </summary>
	public interface LexicalHandler
	{
		void comment(char[] ch, int start, int length);
	}
}
