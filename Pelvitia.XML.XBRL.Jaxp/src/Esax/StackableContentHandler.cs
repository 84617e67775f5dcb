using System;
using Pelvitia.XML.XBRL.Sax;

namespace Pelvitia.XML.XBRL.Esax
{
	/// <summary>
	/// A content handler that can be pushed on a HandlerStackableXMLReader. A handler pushed while
	/// the reader reports the start of an element receives the content of that element; when the
	/// element ends it is taken off the stack and told so through poped().
	/// </summary>
	public interface StackableContentHandler : ContentHandler
	{
		void poped();
	}

	/// <summary>
	/// The base of the stackable handlers: every event is ignored unless overridden, so an
	/// instance of this class itself is a null handler that skips the content it is pushed for.
	/// </summary>
	public class StackableContentHandlerImpl : StackableContentHandler
	{
		public StackableContentHandlerImpl()
		{
		}

		/// <summary>
		/// Puts the handler on the reader's stack. Called while an element starts, the handler
		/// takes the content of that element and is popped at its end; called before parse, it
		/// takes the whole document.
		/// </summary>
		public virtual void push(HandlerStackableXMLReader reader, StackableContentHandler handler)
		{
			reader.push(handler);
		}

		/// <summary>
		/// Called when the handler is taken off the stack, at the end of the element it was
		/// pushed for.
		/// </summary>
		public virtual void poped()
		{
		}

		public virtual void startDocument()
		{
		}

		public virtual void endDocument()
		{
		}

		public virtual void startElement(string namespaceURI, string localName, string qName, Attributes atts)
		{
		}

		public virtual void endElement(string namespaceURI, string localName, string qName)
		{
		}

		public virtual void characters(char[] ch, int start, int length)
		{
		}
	}
}
