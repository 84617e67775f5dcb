/*
 * Raises data-model errors under numeric codes. Each code selects a message through a shared
 * resolver whose FileName names an XML message file, and a QName from a static table filled once
 * from XPathErrors. The fullest constructor hands the code, the resolved message, the QName, an
 * optional item iterator and an inner exception to XPathException. The shorter constructors pass
 * null for the parts they omit.
 */
using System;
using Pelvitia.XML.XBRL.Xsc.Common;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
    [Serializable()]
    public class XPathDataModelException : XPathException
    {
        public const int PREFIX_NOT_BOUND = 0;
        public const int INSTANTIATING_DECIMAL_WITH_NaN_OR_INF = 1;
        public const int INSTANTIATING_INTEGER_WITH_NaN_OR_INF = 2;
        public const int TYPE_GENERALIZATION_ERROR = 3;
        public const int DATATYPE_VALIDATION_ERROR = 4;
        public const int SEQUENCE_TO_BOOLEAN = 5;
        public const int ATOMIC_TO_BOOLEAN_ERROR = 6;
        public const int INVALID_YEARMONTH_DURARION = 7;
        public const int INVALID_DAYTIME_DURARION = 8;
        public const int CAST_VALIDATION_ERROR = 9;
        public const int CAST_ERROR = 10;
        public const int CAST_NOT_SUPPORTED = 11;
        public const int DATETIME_ORDER_EQUIVOCAL = 12;
        public const int DURATION_ORDER_EQUIVOCAL = 13;
        public const int INVALID_OPERAND = 14;
        public const int NaN_OPERAND = 15;
        public const int OVERFLOW_UNDERFLOW_IN_DURATION_OPERATION = 16;
        public const int INVALID_TIMEZONE_VALUE = 17;
        public const int DIVISION_BY_ZERO = 18;
        public const int OVERFLOW_UNDERFLOW_IN_NUMERIC_OPERATION = 19;
        /// <summary>
        /// Sizes m_qnames: every code constant above must stay below 20, or looking it up in the
        /// table fails.
        /// </summary>
        private const int N_ERROR_CODES = 20;
        /// <summary>
        /// The same codes under the names of their error QNames.
        /// </summary>
        public const int FORG0001 = CAST_VALIDATION_ERROR;
        public const int FOAR0001 = DIVISION_BY_ZERO;
        public const int FOAR0002 = OVERFLOW_UNDERFLOW_IN_NUMERIC_OPERATION;
        public const int FODC0002 = INSTANTIATING_DECIMAL_WITH_NaN_OR_INF;
        public const int FODC0003 = INSTANTIATING_INTEGER_WITH_NaN_OR_INF;

        private static readonly MessageResolver m_msgs = new XPathDataModelMessages();
        /// <summary>
        /// Indexed by code. Codes the static constructor does not fill, such as PREFIX_NOT_BOUND or
        /// DATETIME_ORDER_EQUIVOCAL, stay null and pass a null QName to the base.
        /// </summary>
        private static AtomicQNameValue[] m_qnames = new AtomicQNameValue[N_ERROR_CODES];

        public XPathDataModelException(int code, string[] texts) : this(code, texts, null, null)
        {
        }

        public XPathDataModelException(int code, string[] texts, ItemIterator itemIter) : this(code, texts, itemIter, null)
        {
        }

        /// <summary>
        /// The message and the QName are both looked up from the code before the base constructor
        /// runs, so a code outside 0 to 19 cannot index m_qnames and construction throws instead.
        /// </summary>
        public XPathDataModelException(int code, string[] texts, ItemIterator itemIter, Exception exc):
            base(code, m_msgs.getMessage(code, texts), m_qnames[code], itemIter, exc)
        {
        }
        /// <summary>
        /// Reading the XPathErrors fields here runs that class's static constructor first.
        /// CAST_VALIDATION_ERROR and CAST_ERROR share FORG0001, and CAST_NOT_SUPPORTED and
        /// INVALID_OPERAND share XPTY0004.
        /// </summary>
        static XPathDataModelException()
        {
            m_qnames[CAST_VALIDATION_ERROR] = XPathErrors.QNAME_FORG0001;
            m_qnames[CAST_ERROR] = XPathErrors.QNAME_FORG0001;
            m_qnames[CAST_NOT_SUPPORTED] = XPathErrors.QNAME_XPTY0004;
            m_qnames[SEQUENCE_TO_BOOLEAN] = XPathErrors.QNAME_FORG0006;
            m_qnames[INVALID_OPERAND] = XPathErrors.QNAME_XPTY0004;
            m_qnames[NaN_OPERAND] = XPathErrors.QNAME_FOCA0005;
            m_qnames[OVERFLOW_UNDERFLOW_IN_DURATION_OPERATION] = XPathErrors.QNAME_FODT0002;
            m_qnames[INVALID_TIMEZONE_VALUE] = XPathErrors.QNAME_FODT0003;
            m_qnames[DIVISION_BY_ZERO] = XPathErrors.QNAME_FOAR0001;
            m_qnames[OVERFLOW_UNDERFLOW_IN_NUMERIC_OPERATION] = XPathErrors.QNAME_FOAR0002;
        }
    }
    internal sealed class XPathDataModelMessages : MessageResolver
    {
        protected override string FileName
        {
            get
            {
                return "XPathDataModelExceptionXMsg.xml";
            }
        }

        /// <summary>
        /// The cast selects the CultureInfo overload; what a null culture means is decided inside
        /// MessageResolver.
        /// </summary>
        internal XPathDataModelMessages()
            : this((System.Globalization.CultureInfo)null)
        {
        }

        internal XPathDataModelMessages(System.Globalization.CultureInfo locale)
            : base(locale)
        {
        }
    }
}
