/*
 * Copies XML from a source to a result with no stylesheet. transform first turns the source into
 * one XmlNode through readSource: a DOM node is taken as it is, SAX events are rebuilt into a
 * document by the nested DomBuilder, and a stream is parsed with white space kept. That node then
 * goes to writeDOM, which imports its top nodes into the result's document, or to writeStream,
 * which writes them as text by the output properties in m_outputProperties. Properties must be set
 * before transform to take effect.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Pelvitia.XML.XBRL.Jaxp.Transform.Dom;
using Pelvitia.XML.XBRL.Jaxp.Transform.Sax;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XBRL.Sax;

namespace Pelvitia.XML.XBRL.Jaxp.Transform
{
	/// <summary>
	/// The identity transformer (port of javax.xml.transform.Transformer without a stylesheet):
	/// copies the XML of a DOM, stream or SAX source into a DOM result, or as text into a stream
	/// result (or the file at the system identifier of any other result). Text output follows
	/// the output properties: encoding (UTF-8 by default), indent and indent-amount,
	/// omit-xml-declaration, standalone and version.
	/// </summary>
	public class Transformer
	{
		/// <summary>
		/// Only setOutputProperty changes this field; getOutputProperty hands out a copy, so edits
		/// to the returned keys do not reach the transformer.
		/// </summary>
		private OutputKeys m_outputProperties = new OutputKeys();

		public Transformer()
		{
		}

		/// <summary>
		/// Copies every property of the keys into the transformer's output properties.
		/// </summary>
		public virtual void setOutputProperty(OutputKeys keys)
		{
			// The names are copied into a list before the loop so it does not enumerate the live
			// key collection of keys. Properties are merged: names absent from keys keep their
			// values, and names match without regard to case, so "INDENT" replaces "indent".
			foreach (string name in new ArrayList(keys.Names))
				m_outputProperties.setProperty(name, keys.getProperty(name));
		}

		/// <summary>
		/// A copy of the output properties.
		/// </summary>
		public virtual OutputKeys getOutputProperty()
		{
			return new OutputKeys(m_outputProperties);
		}

		/// <exception cref="TransformerException">When the source or result cannot be used; XML,
		/// I/O and SAX errors are thrown as they are.</exception>
		public virtual void transform(Source source, Result result)
		{
			try
			{
				// readSource throws TransformerException itself; that is an XmlException, so it is
				// not caught below and leaves unchanged.
				XmlNode node = readSource(source);
				if (result is DOMResult)
					writeDOM(node, (DOMResult) result);
				else
					writeStream(node, result);
			}
			catch (ArgumentException e)
			{
				// ArgumentException and InvalidOperationException are wrapped with the original as
				// InnerException. XmlException, IOException and others leave as thrown.
				throw new TransformerException(e);
			}
			catch (InvalidOperationException e)
			{
				throw new TransformerException(e);
			}
		}

		private XmlNode readSource(Source source)
		{
			if (source is DOMSource)
			{
				XmlNode node = ((DOMSource) source).Node;
				// A DOMSource without a node gives an empty document: nothing is appended to a DOM
				// result, and a stream result gets only the declaration.
				return node ?? new XmlDocument();
			}
			if (source is SAXSource)
			{
				XMLReader reader = ((SAXSource) source).XMLReader;
				InputSource input = ((SAXSource) source).InputSource;
				// With no reader, the InputSource becomes a StreamSource with the same streams and
				// system identifier, so the stream branch applies its order: character stream,
				// then byte stream, then system identifier. The public identifier is not passed
				// on.
				if (reader == null && input != null)
				{
					StreamSource inputStream = new StreamSource(input.getByteStream(), input.getSystemId());
					inputStream.Reader = input.getCharacterStream();
					return readSource(inputStream);
				}
				if (reader == null)
					throw new TransformerException("The SAX source has neither an XMLReader nor an InputSource.");
				// The reader's handlers are replaced with the builder and are not restored after
				// parse.
				DomBuilder builder = new DomBuilder();
				reader.ContentHandler = builder;
				reader.LexicalHandler = builder;
				reader.parse();
				return builder.Document;
			}
			if (source is StreamSource)
			{
				StreamSource stream = (StreamSource) source;
				XmlTextReader reader;
				if (stream.Reader != null)
					reader = stream.SystemId != null ? new XmlTextReader(stream.SystemId, stream.Reader) : new XmlTextReader(stream.Reader);
				else if (stream.InputStream != null)
					reader = stream.SystemId != null ? new XmlTextReader(stream.SystemId, stream.InputStream) : new XmlTextReader(stream.InputStream);
				else if (stream.SystemId != null)
					reader = new XmlTextReader(stream.SystemId);
				else
					throw new TransformerException("The stream source has neither a stream nor a system identifier.");
				// PreserveWhitespace keeps the white space between elements as nodes, so the copy
				// keeps the source's layout.
				reader.DtdProcessing = DtdProcessing.Parse;
				XmlDocument doc = new XmlDocument();
				doc.PreserveWhitespace = true;
				doc.Load(reader);
				return doc;
			}
			// A null source fails every type test and ends here.
			throw new TransformerException("Unsupported source: " + (source == null ? "null" : source.GetType().FullName));
		}

		/// <summary>
		/// Appends copies of the nodes to the result's document.
		/// </summary>
		private static void writeDOM(XmlNode node, DOMResult result)
		{
			XmlDocument target = result.Document;
			// A DOMResult without a document gets a new one, which the caller reads back from
			// result.Document.
			if (target == null)
			{
				target = new XmlDocument();
				result.Document = target;
			}
			foreach (XmlNode child in topNodes(node))
			{
				if (child.NodeType == XmlNodeType.XmlDeclaration || child.NodeType == XmlNodeType.DocumentType)
					continue;
				// Declaration and DOCTYPE nodes of the source are not copied. Appending a second
				// document element to a target that already has one throws
				// InvalidOperationException, which transform wraps.
				target.AppendChild(target.ImportNode(child, true));
			}
		}

		/// <summary>
		/// The children of a document or fragment, else the node itself.
		/// </summary>
		private static IList topNodes(XmlNode node)
		{
			ArrayList nodes = new ArrayList();
			// A document with a declaration, a comment and a root element gives those three nodes;
			// a lone element gives a list of just that element.
			if (node is XmlDocument || node is XmlDocumentFragment)
			{
				foreach (XmlNode child in node.ChildNodes)
					nodes.Add(child);
			}
			else
			{
				nodes.Add(node);
			}
			return nodes;
		}

		private void writeStream(XmlNode node, Result result)
		{
			string encodingName = m_outputProperties.getProperty(OutputKeys.ENCODING);
			// A missing or empty encoding means UTF-8; the name as given is the text written into
			// the declaration.
			if (encodingName == null || encodingName.Length == 0)
				encodingName = "UTF-8";
			Encoding encoding = getEncoding(encodingName);

			TextWriter writer = null;
			bool ownWriter = false;
			System.IO.Stream ownStream = null;
			StreamResult streamResult = result as StreamResult;
			// The destination is chosen in this order: the result's Writer, then its OutputStream,
			// then the file at the SystemId of any result, SAXResult included.
			if (streamResult != null && streamResult.Writer != null)
			{
				writer = streamResult.Writer;
			}
			else if (streamResult != null && streamResult.OutputStream != null)
			{
				// leaveOpen is true, so disposing this writer in the finally block flushes it but
				// leaves the caller's stream open.
				writer = new StreamWriter(streamResult.OutputStream, encoding, 4096, true);
				ownWriter = true;
			}
			else if (result != null && result.SystemId != null)
			{
				// FileMode.Create truncates a file that already exists.
				ownStream = new FileStream(toFilePath(result.SystemId), FileMode.Create, FileAccess.Write);
				writer = new StreamWriter(ownStream, encoding);
				ownWriter = true;
			}
			else
			{
				throw new TransformerException("The result has no writer, stream or system identifier.");
			}

			try
			{
				bool indent = "yes".Equals(m_outputProperties.getProperty(OutputKeys.INDENT), StringComparison.OrdinalIgnoreCase);
				int indentAmount = 0;
				string amount = m_outputProperties.getProperty(OutputKeys.INDENT_AMOUNT);
				// A failed parse leaves indentAmount at 0. For example "4" gives four spaces,
				// while "abc" or "-2" gives none through Math.Max, so lines still break but carry
				// no leading spaces.
				if (amount != null)
					int.TryParse(amount.Trim(), out indentAmount);

				XmlWriterSettings settings = new XmlWriterSettings();
				// The XmlWriter writes no declaration of its own; one is written by hand below so
				// that version, standalone and the chosen encoding name appear. Auto conformance
				// lets a lone element or several top nodes be written. CloseOutput is false so the
				// using block leaves writer open for the finally block.
				settings.OmitXmlDeclaration = true;
				settings.ConformanceLevel = ConformanceLevel.Auto;
				settings.Indent = indent;
				settings.IndentChars = new string(' ', Math.Max(0, indentAmount));
				settings.CloseOutput = false;

				if (!"yes".Equals(m_outputProperties.getProperty(OutputKeys.OMIT_XML_DECLARATION), StringComparison.OrdinalIgnoreCase))
				{
					string version = m_outputProperties.getProperty(OutputKeys.VERSION) ?? "1.0";
					string standalone = m_outputProperties.getProperty(OutputKeys.STANDALONE);
					// With the defaults this writes <?xml version="1.0" encoding="UTF-8"?>.
					writer.Write("<?xml version=\"" + version + "\" encoding=\"" + encodingName + "\"");
					if (standalone != null && standalone.Length > 0)
						writer.Write(" standalone=\"" + standalone + "\"");
					writer.Write("?>");
					if (indent)
						writer.Write(settings.NewLineChars);
				}

				using (XmlWriter xmlWriter = XmlWriter.Create(writer, settings))
				{
					foreach (XmlNode child in topNodes(node))
					{
						// The source's own declaration is skipped so that it does not follow the
						// one written above.
						if (child.NodeType == XmlNodeType.XmlDeclaration)
							continue;
						child.WriteTo(xmlWriter);
					}
				}
				// The caller's Writer is never disposed here, so this flush is what pushes its
				// buffered text out.
				writer.Flush();
			}
			finally
			{
				if (ownWriter)
					writer.Dispose();
				if (ownStream != null)
					ownStream.Dispose();
			}
		}

		private static Encoding getEncoding(string name)
		{
			// Both spellings give UTF-8 without a byte order mark; an unknown name also falls back
			// to it.
			if (name.Equals("UTF-8", StringComparison.OrdinalIgnoreCase) || name.Equals("UTF8", StringComparison.OrdinalIgnoreCase))
				return new UTF8Encoding(false);
			try
			{
				return Encoding.GetEncoding(name);
			}
			catch (ArgumentException)
			{
				return new UTF8Encoding(false);
			}
		}

		/// <summary>
		/// A file URI or a plain path.
		/// </summary>
		private static string toFilePath(string systemId)
		{
			Uri uri;
			if (Uri.TryCreate(systemId, UriKind.Absolute, out uri) && uri.IsFile)
				return uri.LocalPath;
			return systemId;
		}

		/// <summary>
		/// Builds a document from SAX events.
		/// </summary>
		private class DomBuilder : ContentHandler, Pelvitia.XML.XBRL.Sax.Ext.LexicalHandler
		{
			/// <summary>
			/// CreateAttribute requires this namespace for names that are xmlns or start with
			/// xmlns:.
			/// </summary>
			private const string XMLNS_URI = "http://www.w3.org/2000/xmlns/";

			internal readonly XmlDocument Document = new XmlDocument();
			/// <summary>
			/// New children go under m_current: startElement moves down into the new element and
			/// endElement moves back to its parent, so the events must be balanced.
			/// </summary>
			private XmlNode m_current;

			internal DomBuilder()
			{
				Document.PreserveWhitespace = true;
				m_current = Document;
			}

			public void startDocument()
			{
			}

			public void endDocument()
			{
			}

			public void startElement(string namespaceURI, string localName, string qName, Attributes atts)
			{
				// The qualified name is preferred, and CreateElement splits off its prefix.
				string name = qName != null && qName.Length > 0 ? qName : localName;
				XmlElement elem = Document.CreateElement(name, namespaceURI ?? "");
				if (atts != null)
				{
					for (int i = 0; i < atts.getLength(); i++)
					{
						string attName = atts.getQName(i);
						if (attName == null || attName.Length == 0)
							attName = atts.getLocalName(i);
						string attURI = atts.getURI(i) ?? "";
						if (attName == "xmlns" || attName.StartsWith("xmlns:"))
							attURI = XMLNS_URI;
						XmlAttribute attr = Document.CreateAttribute(attName, attURI);
						attr.Value = atts.getValue(i);
						// An attribute with the same name already on the element is replaced.
						elem.SetAttributeNode(attr);
					}
				}
				m_current.AppendChild(elem);
				m_current = elem;
			}

			public void endElement(string namespaceURI, string localName, string qName)
			{
				m_current = m_current.ParentNode;
			}

			public void characters(char[] ch, int start, int length)
			{
				string text = new string(ch, start, length);
				if (m_current is XmlDocument)
				{
					// Text outside the document element is white space and is not kept.
					return;
				}
				// Consecutive characters calls merge into one text node, so "ab" then "c" give a
				// single "abc".
				XmlText last = m_current.LastChild as XmlText;
				if (last != null)
					last.AppendData(text);
				else
					m_current.AppendChild(Document.CreateTextNode(text));
			}

			public void comment(char[] ch, int start, int length)
			{
				// Comments before or after the root element are appended to the document itself.
				m_current.AppendChild(Document.CreateComment(new string(ch, start, length)));
			}
		}
	}
}
