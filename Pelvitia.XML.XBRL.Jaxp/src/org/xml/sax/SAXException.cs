using System;

namespace org.xml.sax
{
	/// <summary>
	/// The SAX error or warning (port of org.xml.sax.SAXException). It may wrap another exception,
	/// which is then its InnerException; Pelvitia.XML.XBRL.Sax.SAXException derives from it, so a
	/// catch of this type takes both.
	/// </summary>
	[Serializable]
	public class SAXException : Exception
	{
		public SAXException()
		{
		}

		public SAXException(string message) : base(message)
		{
		}

		/// <summary>
		/// Wraps the exception; the message is that of the wrapped exception.
		/// </summary>
		public SAXException(Exception e) : base(e != null ? e.Message : null, e)
		{
		}

		public SAXException(string message, Exception e) : base(message, e)
		{
		}

		/// <summary>
		/// The wrapped exception, or null.
		/// </summary>
		public virtual Exception getException()
		{
			return InnerException;
		}

		public virtual string getMessage()
		{
			return Message;
		}
	}
}
