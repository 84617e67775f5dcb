/*
 * Carries an XPath evaluation error as an integer code, a message text, an XPath error QName, the
 * offending item sequence and an optional inner exception. The static constructor fills the
 * code-to-QName table and the message resolver that the instance constructors read, so both exist
 * before any exception is built. The code-only constructor looks up the QName by code and forwards
 * to the full constructor, which resolves the message from the code and its texts. `report` does
 * not throw: it hands the exception to the context's error handler, so callers such as
 * XPathDataModelHelper can report an error and go on with an empty result.
 */
using System;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    /// <summary>
    /// Exception class indicating that the <see cref="ExprContext"/> has found a problem
    /// when evaluating an XPath expression (XPath2Expression).
    /// </summary>
    public class XPathExprException : Pelvitia.XML.XBRL.XPath2.DM.XPathException
    {
        /// <summary>
        /// Each code is both an index into m_qnames and the key passed to the message resolver. The
        /// codes run without gaps from 0 to 49. A new code needs a QName assigned in the static
        /// constructor, or its slot stays null, and N_ERROR_CODES must grow with it.
        /// </summary>
        public const int ERROR_FUNCTION_CALL						= 0;
        public const int ITEM_NOT_A_NODE							= 1;
        public const int FUNCTION_NOT_FOUND							= 2;
        public const int VARIABLE_NOT_DEFINED						= 3;
        public const int SEQUENCE_TYPE_MISMATCH_ITEM_TYPE			= 4;
        public const int FUNCTION_CALL_WITH_TOO_FEW_ARGUMENTS		= 5;
        public const int FUNCTION_CALL_WITH_TOO_MANY_ARGUMENTS		= 6;
        public const int TOO_MANY_ITEMS_IN_ITEM_SEQUENCE			= 7;
        public const int TOO_FEW_ITEMS_IN_ITEM_SEQUENCE				= 8;
        public const int CAST_ERROR									= 9;
        public const int ATOMIC_TYPE_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE	= 10;
        public const int ATTRIBUTE_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE		= 11;
        public const int COMMENT_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE		= 12;
        public const int DOCUMENT_NODE_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE	= 13;
        public const int ELEMENT_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE		= 14;
        public const int NODE_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE			= 15;
        public const int NUMERIC_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE		= 16;
        public const int PI_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE			= 17;
        public const int SCHEMA_ATTRIBUTE_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE	= 18;
        public const int SCHEMA_ELEMENT_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE	= 19;
        public const int TEXT_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE			= 20;
        public const int QUANTITY_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE		= 21;
        public const int SCALAR_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE		= 22;
        public const int INVALID_COMBINATION_OF_OPERANDS				= 23;
        public const int INVALID_ARGUMENT_TYPE						= 24;
        public const int INVALID_UNARY_OPERAND						= 25;
        public const int INVALID_REGEXP								= 26;
        public const int REGEXP_MATCHES_ZERO_LENGTH_STRING			= 27;
        public const int INVALID_REPLACEMENT_STRING					= 28;
        public const int TYPED_VALUE_OF_ELEMENT_ONLY_CONTEXT_ELEM	= 29;
        public const int INVALID_REGEXP_FLAGS						= 30;
        public const int CONTEXT_ITEM_UNDEFINED						= 31;
        public const int UNSUPPORTED_COLLATION						= 32;
        public const int NODE_WITH_NO_TYPED_VALUE					= 33;
        public const int NaN_OPERAND							    = 34;
        public const int OVERFLOW_UNDERFLOW							= 35;
        public const int INVALID_QNAME_LEXICAL_VALUE				= 36;
        public const int UNRESOLVABLE_QNAME							= 37;
        public const int INVALID_TIMEZONE_VALUE						= 38;
        public const int BASE_URI_UNDEFINED_IN_CONTEXT				= 39;
        public const int INVALID_BASE_URI							= 40;
        public const int INVALID_RELATIVE_URI						= 41;
        public const int TIMEZONE_CONFLICT							= 42;
        public const int ZERO_OR_ONE_ERROR							= 43;
        public const int ONE_OR_MORE_ERROR							= 44;
        public const int EXACTLY_ONE_ERROR							= 45;
        public const int DOC_FUNCTION_INVALID_ARGUMENT				= 46;
        public const int COLLECTION_FUNCTION_INVALID_ARGUMENT		= 47;
        public const int COLLECTION_FUNCTION_NO_DEFAULT_COLLECTION	= 48;
        public const int DIVISION_BY_ZERO							= 49;
        /// <summary>
        /// This is the length of m_qnames, so it must be one more than the highest code (49). A
        /// code equal to or above it makes the lookup in the code-based constructor throw
        /// IndexOutOfRangeException.
        /// </summary>
        private const int N_ERROR_CODES								= 50;

        /// <summary>
        /// A null slot, as for ERROR_FUNCTION_CALL, CAST_ERROR and OVERFLOW_UNDERFLOW, means the
        /// code alone attaches no QName. In that case the QName has to come from the qname
        /// constructor or from setQNameValue.
        /// </summary>
        private static Pelvitia.XML.XBRL.XPath2.DM.AtomicQNameValue[] m_qnames;
        /// <summary>
        /// This constructor picks the QName from m_qnames[code] before the message is resolved. For
        /// example, effectiveBooleanValueOf passes INVALID_ARGUMENT_TYPE (24) with the texts
        /// {"boolean", functions namespace URI}, which yields the QName FORG0006 and the inner
        /// data-model exception as the cause.
        /// </summary>
        protected internal XPathExprException(int code, string[] texts,
            Pelvitia.XML.XBRL.XPath2.DM.ItemIterator itemIter, Exception exc) :
            this(code, texts, m_qnames[code], itemIter, exc)
        {
        }

        /// <summary>
        /// One resolver is shared by every instance and built once in the static constructor.
        /// </summary>
        private static readonly Pelvitia.XML.XBRL.Xsc.Common.MessageResolver m_msgs;
        static XPathExprException()
        {
            // The resolver is assigned first because the instance constructors call
            // m_msgs.getMessage inside their base initializer.
            m_msgs = new XPathExprMessages();
            m_qnames = new Pelvitia.XML.XBRL.XPath2.DM.AtomicQNameValue[N_ERROR_CODES];
            // Code 0 is the code that the qname/description constructor uses, and that constructor
            // supplies its own QName, so no default is stored here.
            m_qnames[ERROR_FUNCTION_CALL] = null;
            m_qnames[ITEM_NOT_A_NODE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0020;
            m_qnames[FUNCTION_NOT_FOUND] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0017;
            m_qnames[VARIABLE_NOT_DEFINED] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0008;
            m_qnames[SEQUENCE_TYPE_MISMATCH_ITEM_TYPE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            // The too-few and too-many argument codes share XPST0017 with FUNCTION_NOT_FOUND. Only
            // the integer code tells these three cases apart.
            m_qnames[FUNCTION_CALL_WITH_TOO_FEW_ARGUMENTS] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0017;
            m_qnames[FUNCTION_CALL_WITH_TOO_MANY_ARGUMENTS] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPST0017;
            // Many codes map to XPTY0004. stringValueOf and numericValueOf in XPathDataModelHelper
            // catch by this QName, so any of these codes raised during their conversion is
            // reported to the context and turned into a null result instead of being thrown.
            m_qnames[TOO_MANY_ITEMS_IN_ITEM_SEQUENCE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            m_qnames[TOO_FEW_ITEMS_IN_ITEM_SEQUENCE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            m_qnames[CAST_ERROR] = null;
            m_qnames[ATOMIC_TYPE_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            m_qnames[ATTRIBUTE_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            m_qnames[COMMENT_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            m_qnames[DOCUMENT_NODE_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            m_qnames[ELEMENT_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            m_qnames[NODE_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            m_qnames[NUMERIC_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            m_qnames[PI_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            m_qnames[SCHEMA_ATTRIBUTE_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            m_qnames[SCHEMA_ELEMENT_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            m_qnames[TEXT_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            m_qnames[QUANTITY_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            m_qnames[SCALAR_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            m_qnames[INVALID_COMBINATION_OF_OPERANDS] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            // FORG0006 is the same QName that effectiveBooleanValueOf checks on the data-model
            // exception before it rewraps it with this code.
            m_qnames[INVALID_ARGUMENT_TYPE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FORG0006;
            m_qnames[INVALID_UNARY_OPERAND] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004;
            m_qnames[INVALID_REGEXP] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FORX0002;
            m_qnames[REGEXP_MATCHES_ZERO_LENGTH_STRING] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FORX0003;
            m_qnames[INVALID_REPLACEMENT_STRING] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FORX0004;
            // typedValueOf raises this code when an element's schema type is a complex type with
            // element-only content. It shares FOTY0012 with NODE_WITH_NO_TYPED_VALUE.
            m_qnames[TYPED_VALUE_OF_ELEMENT_ONLY_CONTEXT_ELEM] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FOTY0012;
            m_qnames[INVALID_REGEXP_FLAGS] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FORX0001;
            m_qnames[CONTEXT_ITEM_UNDEFINED] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPDY0002;
            m_qnames[UNSUPPORTED_COLLATION] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FOCH0002;
            m_qnames[NODE_WITH_NO_TYPED_VALUE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FOTY0012;
            m_qnames[NaN_OPERAND] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FOCA0005;
            m_qnames[OVERFLOW_UNDERFLOW] = null;
            m_qnames[INVALID_QNAME_LEXICAL_VALUE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FOCA0002;
            m_qnames[UNRESOLVABLE_QNAME] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FONS0004;
            m_qnames[INVALID_TIMEZONE_VALUE] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FODT0003;
            m_qnames[BASE_URI_UNDEFINED_IN_CONTEXT] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FONS0005;
            m_qnames[INVALID_BASE_URI] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FORG0002;
            m_qnames[INVALID_RELATIVE_URI] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FORG0002;
            m_qnames[TIMEZONE_CONFLICT] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FORG0008;
            m_qnames[ZERO_OR_ONE_ERROR] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FORG0003;
            m_qnames[ONE_OR_MORE_ERROR] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FORG0004;
            m_qnames[EXACTLY_ONE_ERROR] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FORG0005;
            m_qnames[DOC_FUNCTION_INVALID_ARGUMENT] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FODC0005;
            m_qnames[COLLECTION_FUNCTION_INVALID_ARGUMENT] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FODC0004;
            m_qnames[COLLECTION_FUNCTION_NO_DEFAULT_COLLECTION] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FODC0002;
            m_qnames[DIVISION_BY_ZERO] = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FOAR0001;
        }
        /// <summary>
        /// The message text is resolved from the code and the texts filled into its template. The
        /// qname may be null, and no check is made against m_qnames here.
        /// </summary>
        internal XPathExprException(int code, string[] texts,
            Pelvitia.XML.XBRL.XPath2.DM.AtomicQNameValue qname,
            Pelvitia.XML.XBRL.XPath2.DM.ItemIterator itemIter, Exception exc)
            : base(code, m_msgs.getMessage(code, texts),
            qname, itemIter, exc)
        {
        }
        /// <summary>
        /// The caller's description is used as the message as given, without a lookup. The code is
        /// fixed at ERROR_FUNCTION_CALL, whose table slot is null, so the QName comes only from the
        /// qname argument, and no inner exception is attached.
        /// </summary>
        protected internal XPathExprException(
            Pelvitia.XML.XBRL.XPath2.DM.AtomicQNameValue qname,
            string desc, Pelvitia.XML.XBRL.XPath2.DM.ItemIterator itemIter)
            : base(ERROR_FUNCTION_CALL, desc, qname, itemIter, null)
        {
        }

        private void setMessage(string message)
        {
            m_message = message;
        }
        /// <summary>
        /// This writes m_qname directly and replaces whatever QName the code table or the
        /// constructor chose.
        /// </summary>
        internal void setQNameValue(Pelvitia.XML.XBRL.XPath2.DM.AtomicQNameValue qname)
        {
            m_qname = qname;
        }
        /// <summary>
        /// Reports this exception to the registered error handler of the context.
        /// </summary>
        /// <param name="context">
        /// The context handling this exception.
        /// </param>
        public virtual void report(ExprContext context)
        {
            // With a null context, or with a context whose ErrorHandler is null, this does
            // nothing. The one-argument stringValueOf and numericValueOf pass null, so there a
            // multi-item sequence produces a null result without the error going to any handler.
            if (context != null)
            {
                ExprErrorHandler handler;
                // ErrorHandler is read once into a local, so the same handler is tested and
                // called.
                if ((handler = context.ErrorHandler) != null)
                    handler.error(this);
            }
        }
    }
    /// <summary>
    /// Supplies the message resource file name through the FileName override. Resolving codes to
    /// text is left to the MessageResolver base.
    /// </summary>
    internal sealed class XPathExprMessages :
        Pelvitia.XML.XBRL.Xsc.Common.MessageResolver
    {
        override protected string FileName
        {
            get
            {
                return XPathExprExceptionXMsgXml;
            }
        }
        private const string XPathExprExceptionXMsgXml = "XPathExprExceptionXMsg.xml";

        /// <summary>
        /// Passes a null CultureInfo to the base constructor, which leaves the choice of culture to
        /// it.
        /// </summary>
        internal XPathExprMessages() : this(null)
        {
        }
        internal XPathExprMessages(System.Globalization.CultureInfo locale)
            : base(locale)
        {
        }
    }
}
