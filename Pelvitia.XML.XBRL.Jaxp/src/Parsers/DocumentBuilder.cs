using System;
using System.Xml;
using Pelvitia.XML.XBRL.Sax;

namespace Pelvitia.XML.XBRL.Jaxp.Parsers
{
	/// <summary>
	/// Builds XmlDocuments from XML input (port of javax.xml.parsers.DocumentBuilder, with the
	/// settings of its factory given to the constructor). A document that is not well-formed
	/// throws XmlException; with validation, validity errors are ignored, as they are by a Java
	/// builder without an error handler.
	/// </summary>
	public class DocumentBuilder
	{
		private readonly bool m_validating;
		private readonly bool m_namespaceAware;
		private readonly bool m_ignoringElementContentWhitespace;

		/// <param name="validating">whether the document is validated against its DTD</param>
		/// <param name="namespaceAware">whether names are read with namespaces</param>
		/// <param name="ignoringElementContentWhitespace">whether white space between elements
		/// is dropped instead of kept as text nodes</param>
		public DocumentBuilder(bool validating, bool namespaceAware, bool ignoringElementContentWhitespace)
		{
			m_validating = validating;
			m_namespaceAware = namespaceAware;
			m_ignoringElementContentWhitespace = ignoringElementContentWhitespace;
		}

		public virtual bool isNamespaceAware()
		{
			return m_namespaceAware;
		}

		/// <summary>
		/// A new empty document.
		/// </summary>
		public virtual XmlDocument newDocument()
		{
			XmlDocument doc = new XmlDocument();
			doc.PreserveWhitespace = !m_ignoringElementContentWhitespace;
			return doc;
		}

		/// <summary>
		/// Reads the character stream of the source, else its byte stream, else its system
		/// identifier.
		/// </summary>
		public virtual XmlDocument parse(InputSource inputSource)
		{
			string systemId = inputSource.getSystemId();
			XmlTextReader textReader;
			if (inputSource.getCharacterStream() != null)
				textReader = systemId != null ? new XmlTextReader(systemId, inputSource.getCharacterStream()) : new XmlTextReader(inputSource.getCharacterStream());
			else if (inputSource.getByteStream() != null)
				textReader = systemId != null ? new XmlTextReader(systemId, inputSource.getByteStream()) : new XmlTextReader(inputSource.getByteStream());
			else if (systemId != null)
				textReader = new XmlTextReader(systemId);
			else
				throw new ArgumentException("The input source has neither a stream nor a system identifier.");
			return parse(textReader);
		}

		/// <summary>
		/// Reads the document at the URI or file path.
		/// </summary>
		public virtual XmlDocument parse(string uri)
		{
			return parse(new XmlTextReader(uri));
		}

		private XmlDocument parse(XmlTextReader textReader)
		{
			textReader.Namespaces = m_namespaceAware;
			textReader.DtdProcessing = DtdProcessing.Parse;
			textReader.WhitespaceHandling = m_ignoringElementContentWhitespace ? WhitespaceHandling.Significant : WhitespaceHandling.All;
			XmlReader reader = textReader;
			if (m_validating)
			{
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.DtdProcessing = DtdProcessing.Parse;
				settings.ValidationType = ValidationType.DTD;
				settings.ValidationEventHandler += (sender, e) => { };
				reader = XmlReader.Create(textReader, settings);
			}
			try
			{
				XmlDocument doc = newDocument();
				doc.Load(reader);
				return doc;
			}
			finally
			{
				reader.Close();
			}
		}
	}
}
