namespace Pelvitia.XML.XBRL.XWand.Processor
{
	using System;
	using System.Runtime.Serialization;
	using Pelvitia.XML.XBRL.Support;

	/// <summary>
	/// An error, warning or message found while processing XBRL documents. The code selects the
	/// message text; the replacement strings fill it, and the supplement objects carry the nodes
	/// or data model objects concerned. It is passed to the XBRLErrorHandler, which decides
	/// whether it is thrown.
	/// </summary>
	[Serializable]
	public class XBRLProcessorException : Exception
	{
		private static readonly MessageResolver m_mesResolver = new Pelvitia.XML.XBRL.XWand.Processor.Mes.XBRLProcessorMessages();

		public const int LINE_NUM_UNKNOWN = -1;
		public const int COL_NUM_UNKNOWN = -1;

		public const int ERROR_UNKNOWN = 0;
		/// <summary>
		/// The message is the text given to the constructor.
		/// </summary>
		public const int ERROR_USER_DEFINED = 1;
		public const int CATASTROPHIC_ERROR_UNKNOWN_CAUSE = 0x5001;
		public const int DATAMODEL_ERROR_WHILE_BUILDING = 39321;
		public const int ERROR_SYSTEM_ID_MISMATCH = 12894;
		public const int ERROR_SYSTEM_ID_MISMATCH_XML_SCHEMA = 12895;
		public const int ERROR_SYSTEM_ID_MISMATCH_LINKBASE = 12896;
		public const int ERROR_ROLE_TYPE_WITHOUT_ID = 12838;
		public const int ERROR_ARCROLE_TYPE_WITHOUT_ID = 12839;
		public const int ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE = 12840;
		public const int ERROR_INVALID_NODE = 12841;
		public const int ERROR_INVALID_LINK_TYPE_LINKBASE = 12842;

		private int m_code = ERROR_USER_DEFINED;
		private string[] m_params = new string[0];
		/// <summary>
		/// Supplement objects are often XmlNodes, which cannot be serialized.
		/// </summary>
		[NonSerialized]
		private object[] m_suppleObjs = new object[0];
		private string m_publicId;
		private string m_systemId;
		private int m_lineNumber = LINE_NUM_UNKNOWN;
		private int m_columnNumber = COL_NUM_UNKNOWN;

		public XBRLProcessorException(string message) : base(message)
		{
		}

		public XBRLProcessorException(int code, string[] params_Renamed, object[] suppleObjs)
			: this(code, params_Renamed, suppleObjs, null)
		{
		}

		public XBRLProcessorException(int code, string[] params_Renamed, object[] suppleObjs, Exception cause)
			: base(null, cause)
		{
			m_code = code;
			m_params = params_Renamed == null ? new string[0] : params_Renamed;
			m_suppleObjs = suppleObjs == null ? new object[0] : suppleObjs;
		}

		public XBRLProcessorException(int code, string[] params_Renamed, object[] suppleObjs, string publicId, string systemId)
			: this(code, params_Renamed, suppleObjs, publicId, systemId, LINE_NUM_UNKNOWN, COL_NUM_UNKNOWN, null)
		{
		}

		public XBRLProcessorException(int code, string[] params_Renamed, object[] suppleObjs, string publicId, string systemId, int lineNumber, int columnNumber)
			: this(code, params_Renamed, suppleObjs, publicId, systemId, lineNumber, columnNumber, null)
		{
		}

		public XBRLProcessorException(int code, string[] params_Renamed, object[] suppleObjs, string publicId, string systemId, int lineNumber, int columnNumber, Exception cause)
			: this(code, params_Renamed, suppleObjs, cause)
		{
			m_publicId = publicId;
			m_systemId = systemId;
			m_lineNumber = lineNumber;
			m_columnNumber = columnNumber;
		}

		protected XBRLProcessorException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_code = info.GetInt32("code");
			m_params = (string[]) info.GetValue("params", typeof(string[]));
			m_publicId = info.GetString("publicId");
			m_systemId = info.GetString("systemId");
			m_lineNumber = info.GetInt32("line");
			m_columnNumber = info.GetInt32("column");
			m_suppleObjs = new object[0];
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("code", m_code);
			info.AddValue("params", m_params);
			info.AddValue("publicId", m_publicId);
			info.AddValue("systemId", m_systemId);
			info.AddValue("line", m_lineNumber);
			info.AddValue("column", m_columnNumber);
		}

		public virtual int Code
		{
			get { return m_code; }
		}

		public virtual string[] Params
		{
			get { return m_params; }
		}

		public virtual object[] SupplementObjects
		{
			get { return m_suppleObjs; }
		}

		public virtual string PublicId
		{
			get { return m_publicId; }
		}

		public virtual string SystemId
		{
			get { return m_systemId; }
		}

		public virtual int LineNumber
		{
			get { return m_lineNumber; }
		}

		public virtual int ColumnNumber
		{
			get { return m_columnNumber; }
		}

		/// <summary>
		/// The text of the code with the replacement strings put in; a user-defined exception
		/// shows the text it was made with.
		/// </summary>
		public virtual string Description
		{
			get
			{
				if (m_code == ERROR_USER_DEFINED)
					return base.Message;
				return m_mesResolver.getMessage(m_code, m_params);
			}
		}

		/// <summary>
		/// The description followed by the document and, when known, the line and column:
		/// "desc (file.xml, line=12, column=5)".
		/// </summary>
		public override string Message
		{
			get
			{
				string s = Description;
				if (m_systemId != null)
				{
					s = s + " (" + Pelvitia.XML.XBRL.XWand.Util.Utils.toUnescapedURIString(m_systemId);
					if (m_lineNumber >= 0 && m_columnNumber >= 0)
						s = s + ", line=" + m_lineNumber + ", column=" + m_columnNumber;
					s = s + ")";
				}
				return s;
			}
		}

		public override string ToString()
		{
			string s = Message;
			return s != null ? s : base.ToString();
		}
	}
}
