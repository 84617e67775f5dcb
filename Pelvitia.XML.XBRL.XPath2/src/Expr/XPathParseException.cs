/*
 * Records an XPath syntax or name-resolution error as a code, a zero-based character position, an
 * XPath error QName and an optional wrapped exception. The message is built in two steps: the
 * code-specific text is resolved first and then placed, together with the one-based position, into
 * the MESSAGE_TEMPLATE message. The static constructor fills the code-to-QName table that the
 * constructor reads to set the initial QName. After construction, setException and setQNameValue
 * can attach a cause and replace that QName. XPathParseMessages names the message resource file
 * for the shared resolver.
 */
using System;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{

    /// <summary>
    /// Exception indicating a syntax error when an XPath expression is parsed.
    /// Instances of this class is generated inside when
    /// XPath2Expression.createExpression() is called or
    /// an <see cref="ExprContext"/> is attached to the expression, which
    /// references unknown qualified names (for schema element, schema attribute,
    /// type and functions) or which is syntactically incorrect for XPath2.0.
    /// </summary>
    ///
    /// <seealso cref="XPathExprException"/>
    /// <seealso cref="ExprContext"/>
    [Serializable]
    public class XPathParseException : Exception, Pelvitia.XML.XBRL.Xsc.Common.NestedException
    {
        private const long serialVersionUID = 4036328121535759600L;

        /// <summary>
        /// Code 0 is the outer template that wraps the code-specific text and the position. It is
        /// private and not an error code of its own, and its QName slot is null.
        /// </summary>
        private const int MESSAGE_TEMPLATE = 0;

        /// <summary>
        /// The codes index m_qnames and the message resolver. The values 18 and 25 have no
        /// constant, so their table slots stay null.
        /// </summary>
        public const int ILLEGAL_CHARACTER = 1;
        public const int MISSING_QUOTE = 2;
        public const int UNRECOGNIZED_OPERATOR_NAME = 3;
        public const int UNEXPECTED_END_OF_EXPRESSION = 4;
        public const int UNEXPECTED_TOKEN_IN_IF_EXPR = 5;
        public const int UNEXPECTED_TOKEN_IN_QUANTIFIED_EXPR = 6;
        public const int UNEXPECTED_TOKEN_IN_FOR_EXPR = 7;
        public const int UNRECOGNIZED_AXIS = 8;
        public const int NODE_TEST_EXPECTED = 9;
        public const int RPAR_EXPECTED = 10;
        public const int RSQB_EXPECTED = 11;
        public const int INVALID_NUMBER_AS_DOUBLE = 12;
        public const int INVALID_NUMBER_AS_INTEGER = 13;
        public const int INVALID_NUMBER_AS_DECIMAL = 14;
        public const int UNEXPECTED_TOKEN = 15;
        public const int ELEMENT_QNAME_EXPANSION_ERROR = 16;
        public const int UNDEFINED_PREFIX = 17;
        /// <summary>
        /// The numbering jumps from 17 to 19 here.
        /// </summary>
        public const int UNEXPECTED_TOKEN_IN_CASTABLE_EXPR = 19;
        public const int UNEXPECTED_TOKEN_IN_SCHEMA_ELEMENT = 20;
        public const int UNEXPECTED_TOKEN_IN_SCHEMA_ATTRIBUTE = 21;
        public const int UNEXPECTED_TOKEN_IN_INSTANCE_OF_EXPR = 22;
        public const int UNEXPECTED_TOKEN_IN_ELEMENT_TEST = 23;
        public const int UNEXPECTED_TOKEN_IN_ATTRIBUTE_TEST = 24;
        /// <summary>
        /// The numbering jumps from 24 to 26 here.
        /// </summary>
        public const int UNEXPECTED_TOKEN_IN_DOCUMENT_NODE_TEST	= 26;
        public const int QNAME_NOT_ATOMIC_SIMPLE_TYPE = 27;
        public const int UNEXPECTED_TOKEN_IN_TREAT_AS_EXPR = 28;
        /// <summary>
        /// This code has no QName in the table. A QName can be supplied afterwards through
        /// setQNameValue, and the cause through setException.
        /// </summary>
        public const int XPATH_EXCEPTION = 29;
        public const int FUNCTION_QNAME_EXPANSION_ERROR = 30;
        public const int ATTRIBUTE_QNAME_EXPANSION_ERROR = 31;
        public const int LITERAL_QNAME_EXPANSION_ERROR = 32;
        public const int TYPE_QNAME_EXPANSION_ERROR = 33;
        public const int VARIABLE_QNAME_EXPANSION_ERROR = 34;
        public const int ELEM_DECL_NOT_FOUND = 35;
        public const int TYPE_DECL_NOT_FOUND = 36;
        public const int ATTR_DECL_NOT_FOUND = 37;
        public const int UNEXPECTED_TOKEN_IN_QNAME_CONSTRUCTION = 38;
        /// <summary>
        /// Must be one more than the highest code (38). Otherwise the lookup m_qnames[code] in the
        /// constructor throws IndexOutOfRangeException.
        /// </summary>
        private const int N_ERROR_CODES = 39;

        private readonly int m_code;
        /// <summary>
        /// This is a zero-based offset into the expression text. Only the message shows it
        /// one-based.
        /// </summary>
        private readonly int m_pos;

        /// <summary>
        /// Stays null unless setException is called.
        /// </summary>
        private System.Exception m_exception;
        /// <summary>
        /// Starts as m_qnames[code] and can be replaced by setQNameValue, so it may differ from the
        /// table entry.
        /// </summary>
        private Pelvitia.XML.XBRL.XPath2.DM.AtomicQNameValue m_qname;

        private static readonly Pelvitia.XML.XBRL.Xsc.Common.MessageResolver m_msgs;
        private static Pelvitia.XML.XBRL.XPath2.DM.AtomicQNameValue[] m_qnames;

        static XPathParseException()
        {
            // Both statics are assigned here before any instance exists, because the instance
            // constructor calls m_msgs twice in its base initializer and then reads m_qnames.
            m_msgs = new XPathParseMessages();
            m_qnames = new Pelvitia.XML.XBRL.XPath2.DM.AtomicQNameValue[N_ERROR_CODES];

            m_qnames[MESSAGE_TEMPLATE] = null;
            m_qnames[ILLEGAL_CHARACTER] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[MISSING_QUOTE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[UNRECOGNIZED_OPERATOR_NAME] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[UNEXPECTED_END_OF_EXPRESSION] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[UNEXPECTED_TOKEN_IN_IF_EXPR] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[UNEXPECTED_TOKEN_IN_QUANTIFIED_EXPR] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[UNEXPECTED_TOKEN_IN_FOR_EXPR] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[UNRECOGNIZED_AXIS] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[NODE_TEST_EXPECTED] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[RPAR_EXPECTED] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[RSQB_EXPECTED] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[INVALID_NUMBER_AS_DOUBLE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[INVALID_NUMBER_AS_INTEGER] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[INVALID_NUMBER_AS_DECIMAL] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[UNEXPECTED_TOKEN] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            // All QName-expansion and undefined-prefix errors map to XPST0081. The integer code
            // says which kind of name failed.
            m_qnames[ELEMENT_QNAME_EXPANSION_ERROR] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0081;
            m_qnames[UNDEFINED_PREFIX] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0081;
            m_qnames[UNEXPECTED_TOKEN_IN_CASTABLE_EXPR] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[UNEXPECTED_TOKEN_IN_SCHEMA_ELEMENT] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[UNEXPECTED_TOKEN_IN_SCHEMA_ATTRIBUTE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[UNEXPECTED_TOKEN_IN_INSTANCE_OF_EXPR] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[UNEXPECTED_TOKEN_IN_ELEMENT_TEST] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[UNEXPECTED_TOKEN_IN_ATTRIBUTE_TEST] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[UNEXPECTED_TOKEN_IN_DOCUMENT_NODE_TEST] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            // This is the only code mapped to XPST0051.
            m_qnames[QNAME_NOT_ATOMIC_SIMPLE_TYPE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0051;
            m_qnames[UNEXPECTED_TOKEN_IN_TREAT_AS_EXPR] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0003;
            m_qnames[XPATH_EXCEPTION] = null;
            m_qnames[FUNCTION_QNAME_EXPANSION_ERROR] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0081;
            m_qnames[ATTRIBUTE_QNAME_EXPANSION_ERROR] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0081;
            m_qnames[LITERAL_QNAME_EXPANSION_ERROR] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0081;
            m_qnames[TYPE_QNAME_EXPANSION_ERROR] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0081;
            m_qnames[VARIABLE_QNAME_EXPANSION_ERROR] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0081;
            // All three declaration-not-found codes share XPST0008.
            m_qnames[ELEM_DECL_NOT_FOUND] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0008;
            m_qnames[TYPE_DECL_NOT_FOUND] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0008;
            m_qnames[ATTR_DECL_NOT_FOUND] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0008;
            // This is the only parse code mapped to XPTY0004, a type error rather than a static
            // one.
            m_qnames[UNEXPECTED_TOKEN_IN_QNAME_CONSTRUCTION] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
        }

        /// <summary>
        /// Returns the code indicating the error encountered.
        /// </summary>
        public virtual int Code
        {
            get
            {
                return m_code;
            }

        }
        /// <summary>
        /// Returns the position of the substring in the XPath expression
        /// which could not be parsed according to the exception.
        /// </summary>
        internal virtual int Position
        {
            get
            {
                return m_pos;
            }

        }
        /// <summary>
        /// If this exception is thrown by a wrapping
        /// runtime method (e.g. a user defined function),
        /// this method will return the original exception
        /// in question.
        /// </summary>
        public virtual System.Exception Exception
        {
            get
            {
                return m_exception;
            }

        }
        /// <summary>
        /// Returns the error code in the QName format defined
        /// for the XPath and XQuery error codes.
        /// </summary>
        public virtual Pelvitia.XML.XBRL.XPath2.DM.AtomicQNameValue QNameValue
        {
            get
            {
                return m_qname;
            }

        }
        /// <summary>
        /// The inner getMessage fills the code's template from the texts, and the outer one
        /// combines that text with pos + 1. For example, an error at offset 0 is shown as position
        /// 1 while Position still returns 0.
        /// </summary>
        internal XPathParseException(int code, string[] texts, int pos)
            : base(m_msgs.getMessage(MESSAGE_TEMPLATE,
            new string[]{ m_msgs.getMessage(code, texts),
                            Convert.ToString(pos + 1)}))
        {
            m_code = code;
            m_pos = pos;
            // For codes 0, 18, 25 and 29 this leaves m_qname null.
            m_qname = m_qnames[code];
        }

        internal virtual void setException(System.Exception exc)
        {
            m_exception = exc;
        }

        /// <summary>
        /// This overrides the QName that the constructor took from the code table.
        /// </summary>
        internal virtual void setQNameValue(Pelvitia.XML.XBRL.XPath2.DM.AtomicQNameValue qname)
        {
            m_qname = qname;
        }
    }

    /// <summary>
    /// Supplies the parse message resource file name through the FileName override. The lookup
    /// itself is done by the MessageResolver base.
    /// </summary>
    internal sealed class XPathParseMessages :
        Pelvitia.XML.XBRL.Xsc.Common.MessageResolver
    {
        override protected  string FileName
        {
            get
            {
                return XPathParseExceptionXMsgXml;
            }

        }
        private const string XPathParseExceptionXMsgXml = "XPathParseExceptionXMsg.xml";

        /// <summary>
        /// Passes a null CultureInfo on, leaving the choice of culture to the base constructor.
        /// </summary>
        internal XPathParseMessages() : this(null)
        {
        }
        internal XPathParseMessages(System.Globalization.CultureInfo locale) : base(locale)
        {
        }
    }
}
