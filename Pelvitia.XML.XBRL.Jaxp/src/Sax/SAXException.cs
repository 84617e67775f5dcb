using System;

namespace Pelvitia.XML.XBRL.Sax
{
	/// <summary>
	/// The processor's name for the SAX exception: the same type as org.xml.sax.SAXException.
	/// </summary>
	[Serializable]
	public class SAXException : org.xml.sax.SAXException
	{
		public SAXException()
		{
		}

		public SAXException(string message) : base(message)
		{
		}

		public SAXException(Exception e) : base(e)
		{
		}

		public SAXException(string message, Exception e) : base(message, e)
		{
		}
	}
}
