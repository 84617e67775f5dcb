/*
 * Defines the exception that schema rules and value checks throw, carrying a short message code
 * and optional arguments. Each constructor builds the message text once, by looking the code up in
 * one shared FjXmlMessage and filling the arguments into that text. The Exception-taking
 * constructor wraps any other failure as INTERNAL, with the cause's message as the text argument
 * and the cause kept as the inner exception.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Util
{
	using System;
	using FjXmlMessage = Pelvitia.XML.XBRL.Xmlschema.Helpers.FjXmlMessage;

	/// <summary>
	/// Raised when a schema document or a value breaks an XML Schema rule. The code selects the
	/// message text of FiXmlErrorMessage; its {n} places are filled with the given strings.
	/// </summary>
	[Serializable]
	public class XMLSchemaException : Exception
	{
		// Error codes named after the message they select (see FiXmlErrorMessage_en).
		public const short INTERNAL = 5893;
		/// <summary>
		/// Some codes have more than one name here (6187, 5931, 6021, 6006 and 6019 each have two),
		/// so ErrorCode cannot tell which name was used when the exception was thrown.
		/// </summary>
		public const short SCERR5895 = 5895;
		public const short SCERR5929 = 5929;
		public const short SCERR5931 = 5931;
		public const short SCERR5984 = 5984;
		public const short SCERR6120 = 6120;
		public const short SCERR6135 = 6135;
		public const short SCERR6136 = 6136;
		public const short SCERR6137 = 6137;
		public const short SCERR6166 = 6166;
		public const short SCERR6174 = 6174;
		public const short SCERR6187 = 6187;

		public const short SCH0002 = 6175;
		public const short SCH0003 = 5970;
		public const short SCH0009 = 6034;
		public const short SCH0012 = 6032;
		public const short SCH0015 = 6173;
		public const short SCH0019 = 6187;
		public const short SCH0021 = 6172;
		public const short SCH0031 = 6058;
		public const short SCH0032 = 6059;
		public const short SCH0038 = 6081;
		public const short SCH0039 = 6082;

		public const short SC_P_ATTR_MULTIPED_ERR = 5904;
		public const short SC_P_ATTR_MULTIPED_NS_ERR = 5908;
		public const short SC_P_COMPLEXTYPE_ANYTYPE_ERR = 6127;
		public const short SC_P_DERIVATION_PERMIT_ERR = 5957;
		public const short SC_P_ENUM_NOTATION_ERR = 5889;
		public const short SC_P_EXIST_ATTRGROUPDEF_ERR = 5925;
		public const short SC_P_EXIST_ATTRGROUPDEF_NS_ERR = 5926;
		public const short SC_P_ITS_NSCONSTRT_ERR = 5968;
		public const short SC_P_REDEFINE_IRREGULAR_ERR = 6095;
		public const short SC_P_REDEFINE_IRREGULAR_NS_ERR = 6096;
		public const short SC_P_REDEFINE_SIMPLETYPENOTEQUAL_ERR = 6098;
		public const short SC_P_REQUIRED_NOTFIND_ERR = 5946;
		public const short SC_P_RESTRICTION_ATTR_NOMATCH_ERR = 5961;
		public const short SC_P_RESTRICTION_ATTR_NOMATCH_NS_ERR = 5962;
		public const short SC_P_RESTRICTION_LIST_NG = 6144;
		public const short SC_P_RESTRICTION_UNION_NG = 6163;
		public const short SC_P_RESTRICTION_WILD_ERR = 5967;
		public const short SC_P_WILDCARD_BASE_ERR = 5943;
		public const short SC_S_RESTRICTION_UNKNOWNTYPE_ERR = 6134;

		public const short XSE_ATTR_VALUE_DATATYPE_UNINCOMPATIBLE = 5931;
		public const short XSE_ATTR_VALUE_EMPTY = 5932;
		public const short XSE_COMPLEX_CONTENT_INCOMPATIBLE = 6000;
		public const short XSE_DEFAULT_ONLY_FOR_ZERO_MINOCURS = 5999;
		public const short XSE_ELEMENT_CONTENT_INVALID = 6120;
		public const short XSE_ELEMENT_CONTENT_TAG_INCOMPATIBLE = 6021;
		public const short XSE_ELEMENT_MORE_THAN_ONE_CONTENT_SPECIFIED = 6021;
		public const short XSE_ELEMENT_MUTUALLY_EXCLUSIVE_ATTR_TOGETHER = 6014;
		public const short XSE_ELM_MAXOCCURS_ILLEGAL_VALUE = 6063;
		public const short XSE_ELM_MAXOCCURS_IMPROPER = 6062;
		public const short XSE_ELM_MINOCCURS_ILLEGAL_VALUE = 6084;
		public const short XSE_ELM_MINOCCURS_IMPROPER = 6083;
		public const short XSE_ELM_NO_REF_ATTRS_CHILD = 6005;
		public const short XSE_ELM_NO_REF_ATTRS_CHILD2 = 6006;
		public const short XSE_FIXED_DEFAULT_TOGETHER = 6002;
		public const short XSE_FORM_INCORRECT = 6003;
		public const short XSE_INCOMPATIBLE_ATTR_TOGETHER = 6006;
		public const short XSE_INIT_VALUE_CONSTRAINT_VALUE_DATATYPE_INCOMPATIBLE = 6020;
		public const short XSE_NOTATION_NOT_ALLOWED = 6019;
		public const short XSE_NOT_ALLOWED_ATTR = 5929;
		public const short XSW_E_TYPE_NOTATION_ELEMENT = 6019;

		private static readonly FjXmlMessage m_message = new FjXmlMessage();

		private readonly short m_errorCode;
		private readonly object[] m_args;

		/// <summary>
		/// With no arguments, format returns the code's text as it is, and getArguments returns
		/// null.
		/// </summary>
		public XMLSchemaException(int errorCode) : this(errorCode, (object[]) null)
		{
		}

		/// <summary>
		/// The int code is narrowed to short both for the lookup and for ErrorCode, so only codes
		/// within the short range keep their value.
		/// </summary>
		public XMLSchemaException(int errorCode, object[] args) : base(format((short) errorCode, args))
		{
			m_errorCode = (short) errorCode;
			m_args = args;
		}

		/// <summary>
		/// The single string fills place {0} of the message.
		/// </summary>
		public XMLSchemaException(int errorCode, string arg) : this(errorCode, new object[] { arg })
		{
		}

		/// <summary>Reports an unexpected failure as an internal error (INTERNAL) caused by it.</summary>
		public XMLSchemaException(Exception cause) : base(format(INTERNAL, new object[] { cause.Message }), cause)
		{
			// m_args stays null in this form even though the message holds the cause's text, so
			// getArguments returns null here.
			m_errorCode = INTERNAL;
		}

		/// <summary>The code of the message this exception carries.</summary>
		public virtual short ErrorCode
		{
			get { return m_errorCode; }
		}

		/// <summary>
		/// Returns the stored array itself; the message was formatted in the constructor, so
		/// changing the array afterwards does not change Message.
		/// </summary>
		public virtual object[] getArguments()
		{
			return m_args;
		}

		private static string format(short code, object[] args)
		{
			// The text is looked up with a null second argument, the same call FjParseException
			// makes when it has no message text.
			string text = m_message.getMessage(code, null);
			// Without arguments, string.Format is not called, so any {n} places or braces stay in
			// the text literally.
			if (args == null || args.Length == 0)
			{
				return text;
			}
			try
			{
				// For example, a text "{0} is not allowed" with arguments { "id" } gives "id is
				// not allowed". Surplus arguments are ignored, while a place with no matching
				// argument raises the FormatException caught below.
				return string.Format(text, args);
			}
			catch (FormatException)
			{
				// A message with fewer places than strings, or a broken place, is shown as it is.
				return text;
			}
		}
	}
}
