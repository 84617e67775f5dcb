using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xsc.Common;

namespace Pelvitia.XML.XBRL.XPath2.Sax
{
	/// <summary>
	/// A failure of XMLProcessor while a document is loaded into the data model.
	/// </summary>
	[Serializable()]
	public class XPathXMLProcessorException : XPathException
	{
		/// <summary>
		/// An exception raised inside a handler, with its message.
		/// </summary>
		public const int WRAPPED_EXCEPTION = 1;
		/// <summary>
		/// The XML parser's message.
		/// </summary>
		public const int PARSE_ERROR = 2;
		/// <summary>
		/// A parse failure without a cause.
		/// </summary>
		public const int LOAD_ERROR = 3;

		private static readonly MessageResolver m_msgs = new XPathXMLProcessorMessages();

		public XPathXMLProcessorException(int code, string[] texts, ItemIterator itemIter, Exception exc)
			: base(code, m_msgs.getMessage(code, texts), null, itemIter, exc)
		{
		}
	}

	/// <summary>
	/// Looks up the messages of XPathXMLProcessorException by code in its message file.
	/// </summary>
	internal sealed class XPathXMLProcessorMessages : MessageResolver
	{
		protected override string FileName
		{
			get
			{
				return "XPathXMLProcessorExceptionXMsg.xml";
			}
		}

		internal XPathXMLProcessorMessages()
			: base(null)
		{
		}
	}
}
