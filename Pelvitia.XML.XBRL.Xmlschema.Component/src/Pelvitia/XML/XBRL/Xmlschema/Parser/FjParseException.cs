namespace Pelvitia.XML.XBRL.Xmlschema.Parser
{
	using System;

	/// <summary>
	/// An error met while a schema document is read, with its message code and the place in the
	/// document. The parser hands it to the error handler inside an XmlException.
	/// </summary>
	[Serializable]
	public class FjParseException : Exception
	{
		// Codes 0x1190-0x11ff are the warning forms of the schema messages; codes of the XML
		// well-formedness range (0x1300-0x14ff) are fatal.
		private const int WARNING_FIRST = 0x1190;
		private const int WARNING_LAST = 0x11ff;
		private const int FATAL_FIRST = 0x1300;
		private const int FATAL_LAST = 0x14ff;

		private readonly short m_code;
		private string m_publicId;
		private string m_systemId;
		private int m_lineNumber = DocumentEvents.DSAX_EXCEPTION_LINE_NUMBER_NOT_AVAILABLE;
		private int m_columnNumber = DocumentEvents.DSAX_EXCEPTION_COLUMN_NUMBER_NOT_AVAILABLE;

		private static readonly Pelvitia.XML.XBRL.Xmlschema.Helpers.FjXmlMessage m_message = new Pelvitia.XML.XBRL.Xmlschema.Helpers.FjXmlMessage();

		/// <summary>Without a message text, the text of the code is used.</summary>
		public FjParseException(short code, string message, Exception exception) : base(message ?? m_message.getMessage(code, null), exception)
		{
			m_code = code;
		}

		public short Code
		{
			get { return m_code; }
		}

		public bool Warning
		{
			get { return m_code >= WARNING_FIRST && m_code <= WARNING_LAST; }
		}

		public bool FatalError
		{
			get { return m_code >= FATAL_FIRST && m_code <= FATAL_LAST; }
		}

		public string PublicId
		{
			get { return m_publicId; }
			set { m_publicId = value; }
		}

		public string SystemId
		{
			get { return m_systemId; }
			set { m_systemId = value; }
		}

		public int LineNumber
		{
			get { return m_lineNumber; }
			set { m_lineNumber = value; }
		}

		public int ColumnNumber
		{
			get { return m_columnNumber; }
			set { m_columnNumber = value; }
		}
	}
}
